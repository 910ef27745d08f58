/*
 * Extension-info row with its own ID, linked to a transaction through TFSTransactionID and holding
 * one ExtInfo string.
 */
using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITFSTransactionExtInfo
    {
        int Active { get; set; }
        DateTime CreationDate { get; set; }
        String ExtInfo { get; set; }
        long TFSTransactionExtInfoID { get; set; }
        long TFSTransactionID { get; set; }
        DateTime UpdateDate { get; set; }
    }
}
