/*
 * Bundles the criteria for a transaction search: tourist passport and names, shop ID and country
 * code, an issue-date range, credit card number, a numeric document identifier and an exact-match
 * flag. Nothing here filters or validates; it only stores what callers set. Unset value fields
 * keep their defaults, so 0, false or DateTime.MinValue cannot be told apart from a value that was
 * deliberately chosen.
 */
using System;
using TalviTia.GripsNow.Interfaces.Data;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces
{
    [System.SerializableAttribute()]
    public class TransactionSearchParameters : ITransactionSearchParameters
    {
        [System.Runtime.Serialization.OptionalField()]
        private string TouristPassportNumberField;

        [System.Runtime.Serialization.OptionalField()]
        private string TouristLastNameField;

        [System.Runtime.Serialization.OptionalField()]
        private string TouristFirstNameField;

        [System.Runtime.Serialization.OptionalField()]
        private long ShopIDField;

        [System.Runtime.Serialization.OptionalField()]
        private int ShopCountryCodeField;

        /// <summary>
        /// Paired with FromIssueDate to form the range; nothing checks that FromIssueDate is not
        /// later than ToIssueDate, and an unset value is DateTime.MinValue.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private DateTime ToIssueDateField;

        /// <summary>
        /// Like ToIssueDate, this is a struct and can never be null, so absence shows only as
        /// DateTime.MinValue.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private DateTime FromIssueDateField;

        /// <summary>
        /// False when unset, so callers wanting exact matching must set it explicitly.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private bool ExactMatchField;

        /// <summary>
        /// Kept as a string, so leading zeros or separators survive as entered; no format or length
        /// check is done.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private string CreditCardNumberField;

        /// <summary>
        /// Stored as a string, so any text is accepted unchanged, digits or not.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private string NumericDocIdentifierField;

        /// <summary>
        /// All three tourist strings are null when unset; no trimming or case change happens here.
        /// </summary>
        public string TouristPassportNumber
        {
            get
            {
                return this.TouristPassportNumberField;
            }
            set
            {
                this.TouristPassportNumberField = value;
            }
        }

        public string TouristLastName
        {
            get
            {
                return this.TouristLastNameField;
            }
            set
            {
                this.TouristLastNameField = value;
            }
        }

        public string TouristFirstName
        {
            get
            {
                return this.TouristFirstNameField;
            }
            set
            {
                this.TouristFirstNameField = value;
            }
        }

        public long ShopID
        {
            get
            {
                return this.ShopIDField;
            }
            set
            {
                this.ShopIDField = value;
            }
        }

        public int ShopCountryCode
        {
            get
            {
                return this.ShopCountryCodeField;
            }
            set
            {
                this.ShopCountryCodeField = value;
            }
        }

        public DateTime ToIssueDate
        {
            get
            {
                return this.ToIssueDateField;
            }
            set
            {
                this.ToIssueDateField = value;
            }
        }

        public DateTime FromIssueDate
        {
            get
            {
                return this.FromIssueDateField;
            }
            set
            {
                this.FromIssueDateField = value;
            }
        }

        public bool ExactMatch
        {
            get
            {
                return this.ExactMatchField;
            }
            set
            {
                this.ExactMatchField = value;
            }
        }

        public string CreditCardNumber
        {
            get
            {
                return this.CreditCardNumberField;
            }
            set
            {
                this.CreditCardNumberField = value;
            }
        }

        public string NumericDocIdentifier
        {
            get
            {
                return this.NumericDocIdentifierField;
            }
            set
            {
                this.NumericDocIdentifierField = value;
            }
        }

    }
}
