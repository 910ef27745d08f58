/*
 * Flat record of a stored transaction: status and ID, dates, shop and desk references, fee and
 * total amounts and string codes, with one nested detail record and arrays of row and
 * extension-info records, each of which carries its own TFSTransactionID.
 */
using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITFSTransaction
    {
        /// <summary>
        /// Active is an int, not a bool, so this contract puts no limit on its values.
        /// </summary>
        int Active { get; set; }
        String CampaignCode { get; set; }
        DateTime CreationDate { get; set; }
        /// <summary>
        /// DeskID and the other nullable members can be absent, so check HasValue first, because
        /// reading Value on null throws InvalidOperationException.
        /// </summary>
        long? DeskID { get; set; }
        int DocIdentifierChequeID { get; set; }
        String DocIdentifierNumericCode { get; set; }
        decimal FeeGrossAmount { get; set; }
        decimal FeeNetAmount { get; set; }
        decimal FeeVatAmount { get; set; }
        decimal FeeVatRate { get; set; }
        String HashContext { get; set; }
        String HashID { get; set; }
        String IssuingCurrencyAlpISoCode { get; set; }
        DateTime IssuingDate { get; set; }
        String ISTReferenceID { get; set; }
        int PaymentMethod { get; set; }
        DateTime? PoxDate { get; set; }
        String PromotionCode { get; set; }
        DateTime PurchaseDate { get; set; }
        long? RefundRule { get; set; }
        /// <summary>
        /// ReplacedByTransactionID is a long? of the same type as TFSTransactionID, and null is
        /// distinct from 0.
        /// </summary>
        long? ReplacedByTransactionID { get; set; }
        long? ServiceID { get; set; }
        int? ShopCountryNumIsoCode { get; set; }
        long ShopID { get; set; }
        String ShopInvoiceNumber { get; set; }
        long? ShopOperatorID { get; set; }
        String StoreTransactionNumber { get; set; }
        ITFSTransactionDetail TFSTransactionDetailI { get; set; }
        DateTime? TFSTransactionExpirationDate { get; set; }
        ITFSTransactionExtInfo[] TFSTransactionExtInfoI { get; set; }
        long TFSTransactionID { get; set; }
        ITFSTransactionRow[] TFSTransactionRowI { get; set; }
        long TFSTransactionStatusID { get; set; }
        decimal TotalDebitAmount { get; set; }
        decimal TotalDebitFee { get; set; }
        decimal TotalGrossAmount { get; set; }
        decimal TotalNetAmount { get; set; }
        decimal TotalRefundAmount { get; set; }
        decimal TotalVatAmount { get; set; }
        long? TouristID { get; set; }
        DateTime UpdateDate { get; set; }
        /// <summary>
        /// VATRoundingPerRow is also an int rather than a bool, so the contract does not limit it
        /// to two values.
        /// </summary>
        int VATRoundingPerRow { get; set; }
        String VoidReason { get; set; }

    }
}
