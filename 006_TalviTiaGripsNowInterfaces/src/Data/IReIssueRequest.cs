using System;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Reissues a cheque, identified by both its printed number and its transaction ID.
    /// </summary>
    public interface IReIssueRequest
    {
        /// <summary>
        /// Numeric identifier of the cheque to reissue (printed - sent to tourist)
        /// </summary>
        String NumericDocIdentifier { get; set; }

        /// <summary>
        /// Shop information attributes.
        /// </summary>
        IShopInformation ShopI { get; set; }

        /// <summary>
        /// Set to 0 if no amount is to be attracted,
        /// set to actual gross amount if an amount is to be attracted.
        /// </summary>
        decimal TotalGrossAmount { get; set; }

        /// <summary>
        /// Transaction ID of the cheque to be reissued
        /// </summary>
        long TransactionID { get; set; }
    }
}
