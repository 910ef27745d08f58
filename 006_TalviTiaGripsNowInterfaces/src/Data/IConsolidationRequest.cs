using System;
using System.Collections.Generic;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Merges transactions into one target cheque. Give either NumericDocIDs or TransactionIDs, not
    /// both.
    /// </summary>
    public interface IConsolidationRequest
    {
        /// <summary>
        /// Credit Card. Set to null to leave as is.
        /// </summary>
        ICreditCardInformation CreditCardI { get; set; }

        /// <summary>
        /// The ID of the service for the target cheque.
        /// </summary>
        long NewServiceID { get; set; }

        /// <summary>
        /// List of document IDs to consolidate. Specify this list instead of the TransactionIDs,
        /// if you want to consolidate complete cheques.
        /// </summary>
        String[] NumericDocIDs { get; set; }

        /// <summary>
        /// List of transaction IDs to consolidate. Specify this list instead of the NumericDocIDs,
        /// if you want to consolidate a sub set of the transactions on a cheque. All transactions must be on the same cheque.
        /// </summary>
        long[] TransactionIDs { get; set; }

        /// <summary>
        /// Shop information; set to null to leave as is.
        /// </summary>
        IShopInformation ShopI { get; set; }
    }
}
