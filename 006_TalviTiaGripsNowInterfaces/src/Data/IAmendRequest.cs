using System;
using System.Collections.Generic;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Interface for an amend request.
    /// Access to single cheques or to transaction groups that belong to the same cheque.
    /// If accessing transactions only and the ChequeRequest is given, only cheque general
    /// fields can be set or unset. 
    /// </summary>
    public interface IAmendRequest
    {
        /// <summary>
        /// Access by openCheque data.
        /// NB: Do not use if accessing by transaction IDs. 
        /// If accessing by transaction IDs to amend general cheque values override fields in the ChequeRequest
        /// </summary>
        IChequeRequest ChequeRequestI { get; set; }

        /// <summary>
        /// List of document IDs to amend a complete merchant cheque.
        /// If defined, ignore parameter TransactionIDs
        /// </summary>
        String[] NumericDocIDs { get; set; }

        /// <summary>
        /// List of transactions IDs to amend with a unique merchant cheqye
        /// </summary>
        long[] TransactionIDs { get; set; }
    }
}
