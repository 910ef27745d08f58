/*
 * Carries the outcome of a transaction search: a count and an array of result items. Each item
 * holds tourist details, transaction ID, state, refund and gross amounts, issue date, a delimited
 * document identifier and a cheque number. TransactionSearchResult exposes the items twice. One is
 * a concrete array for serializers; the other is an XmlIgnore interface view that reads the same
 * array and, on write, rebuilds it through Converter.
 */
using System.Collections.Generic;
using System.Linq;
using TalviTia.GripsNow.Interfaces.Data;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces
{
    [System.SerializableAttribute()]
    public class TransactionSearchResult : ITransactionSearchResult
    {

        [System.Runtime.Serialization.OptionalField()]
        private TransactionSearchResultItem[] ItemsField;

        /// <summary>
        /// Stored separately from Items; nothing here sets it from Items.Length, so the two can
        /// differ and Count can be nonzero while Items is null.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private int CountField;

        public TransactionSearchResultItem[] Items
        {
            get
            {
                return this.ItemsField;
            }
            set
            {
                this.ItemsField = value;
            }
        }

        public int Count
        {
            get
            {
                return this.CountField;
            }
            set
            {
                this.CountField = value;
            }
        }

        /// <summary>
        /// XmlSerializer cannot handle interface members, so this view stays out of XML and Items
        /// carries the data.
        /// </summary>
        [XmlIgnore]
        public ITransactionSearchResultItem[] ItemsI
        {
            get
            {
                // Hands back the TransactionSearchResultItem[] itself via array covariance, so
                // assigning a different ITransactionSearchResultItem into it throws
                // ArrayTypeMismatchException.
                return this.ItemsField;
            }
            set
            {
                // Null is ignored and the current items are kept; Items, by contrast, accepts
                // null.
                if (!object.Equals(value, null))
                {
                    // Builds a fresh array with one converted item per input element, in order, so
                    // replacing entries in the caller's array afterwards does not change this one.
                    this.ItemsField = new List<ITransactionSearchResultItem>(value).ConvertAll(Converter.ConvertTransactionSearchResultItem).ToArray();
                }
            }
        }
    }

    [System.SerializableAttribute()]
    public class TransactionSearchResultItem : ITransactionSearchResultItem
    {

        [System.Runtime.Serialization.OptionalField()]
        private string TouristPassportNumberField;

        [System.Runtime.Serialization.OptionalField()]
        private string TouristLastNameField;

        [System.Runtime.Serialization.OptionalField()]
        private string TouristFirstNameField;

        /// <summary>
        /// Long identifier; 0 when unset or missing from a binary stream.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private long TfsTransactionIdField;

        [System.Runtime.Serialization.OptionalField()]
        private string StateField;

        /// <summary>
        /// RefundAmount and TotalGrossAmount are independent decimals; nothing here checks that the
        /// refund does not exceed the gross amount.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private decimal RefundAmountField;

        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime IssueDateField;

        /// <summary>
        /// Held as one string as received; this class does not split or parse it.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private string DelimitedDocIdentifierField;

        [System.Runtime.Serialization.OptionalField()]
        private long ChequeNumberField;

        /// <summary>
        /// Lacks OptionalField, so unlike the other item fields it must be present when a binary
        /// stream is deserialized.
        /// </summary>
        private decimal TotalGrossAmountField;



        public decimal TotalGrossAmount
        {
            get
            {
                return this.TotalGrossAmountField;
            }
            set
            {
                this.TotalGrossAmountField = value;
            }
        }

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

        public long TfsTransactionId
        {
            get
            {
                return this.TfsTransactionIdField;
            }
            set
            {
                this.TfsTransactionIdField = value;
            }
        }

        public string State
        {
            get
            {
                return this.StateField;
            }
            set
            {
                this.StateField = value;
            }
        }

        public decimal RefundAmount
        {
            get
            {
                return this.RefundAmountField;
            }
            set
            {
                this.RefundAmountField = value;
            }
        }

        public System.DateTime IssueDate
        {
            get
            {
                return this.IssueDateField;
            }
            set
            {
                this.IssueDateField = value;
            }
        }

        public string DelimitedDocIdentifier
        {
            get
            {
                return this.DelimitedDocIdentifierField;
            }
            set
            {
                this.DelimitedDocIdentifierField = value;
            }
        }

        public long ChequeNumber
        {
            get
            {
                return this.ChequeNumberField;
            }
            set
            {
                this.ChequeNumberField = value;
            }
        }
    }
}
