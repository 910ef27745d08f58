/*
 * Receipt row linked to a transaction through TFSTransactionID, with receipt number, date, gross,
 * net and VAT amounts and rate, all non-nullable, unlike the row record's amounts.
 */
using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITFSTransactionReceipt
    {
        int Active { get; set; }
        DateTime CreationDate { get; set; }
        DateTime ReceiptDate { get; set; }
        decimal ReceiptGrossAmount { get; set; }
        decimal ReceiptNetAmount { get; set; }
        String ReceiptNumber { get; set; }
        decimal ReceiptVatAmount { get; set; }
        decimal ReceiptVatRate { get; set; }
        long TFSTransactionID { get; set; }
        long TFSTransactionReceiptID { get; set; }
        DateTime UpdateDate { get; set; }

    }
}
