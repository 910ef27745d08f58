/*
 * A flat transaction search filter that names the shop by country code and ID instead of a shop
 * information object. The tourist is given by name, passport or card number.
 */
using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITransactionSearchParameters
    {
        string CreditCardNumber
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
        /// Both date bounds are value types, so a bound that is never set is DateTime.MinValue, not
        /// null.
        /// </summary>
        DateTime FromIssueDate
        {
            get;
            set;
        }

        int ShopCountryCode
        {
            get;
            set;
        }

        long ShopID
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

        string NumericDocIdentifier
        {
            get;
            set;
        }
    }
}
