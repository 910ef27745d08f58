using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// This is the summary view of one transaction, holding the figures and tourist fields a list
    /// or void screen needs without loading the full ITransaction.
    /// </summary>
    public interface ITransactionOverview
    {
        /// <summary>
        /// The Delimited DocID in the [BasketID/CashierID/Date(Shortdate)/TransTimeSecondsOfDay] oder from the backend
        /// </summary>
        string DelimitedDocIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// The Transaction UID. Following the structure [BasketID/CashierID/Date(yyyy-MM-dd)/TransTimeSecondsOfDay]. Must be unique for all transactions in the context of the Shop
        /// </summary>
        string NumericDocIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// TotalGrossAmount is the purchase total, while TotalRefundAmount below is what goes back
        /// to the tourist, so the two are not interchangeable.
        /// </summary>
        decimal TotalGrossAmount
        {
            get;
            set;
        }

        int TouristCountryCode
        {
            get;
            set;
        }

        string TouristFirstName
        {
            get;
            set;
        }

        string TouristLastName
        {
            get;
            set;
        }

        long TransactionID
        {
            get;
            set;
        }

        string PassportNumber
        {
            get;
            set;
        }

        string Status
        {
            get;
            set;
        }

        /// <summary>
        /// IssueDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        DateTime IssueDate
        {
            get;
            set;
        }

        decimal TotalRefundAmount
        {
            get;
            set;
        }
    }
}
