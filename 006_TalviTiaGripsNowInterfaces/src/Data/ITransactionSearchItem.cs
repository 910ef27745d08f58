/*
 * Describes one transaction search. The tourist can be given by token, name, passport or card
 * number, along with an issue-date range, a document identifier or transaction ID, the shop, and
 * the response groups to return. Every member is a plain settable property, so how fields combine
 * or are ignored is decided by the code that reads them.
 */
using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITransactionSearchItem
    {
        ITravellerToken TouristTokenI
        {
            get;
            set;
        }

        bool ExactMatch
        {
            get;
            set;
        }

        /// <summary>
        /// Both date bounds are non-nullable, so an unset bound reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        DateTime FromIssueDate
        {
            get;
            set;
        }

        /// <summary>
        /// The Transaction UID. Following the structure [BasketID/CashierID/Date(yyyy-MM-dd)/TransTimeSecondsOfDay].
        /// Must be unique for all transactions in the context of the Shop
        /// </summary>
        string NumericDocIdentifier
        {
            get;
            set;
        }

        TransactionResponseGroup[] ResponseGroups
        {
            get;
            set;
        }

        IShopInformation ShopInformationI
        {
            get;
            set;
        }

        DateTime ToIssueDate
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

        string TouristPassportNumber
        {
            get;
            set;
        }

        long TransactionID
        {
            get;
            set;
        }

        string CreditCardNumber
        {
            get;
            set;
        }
    }
}
