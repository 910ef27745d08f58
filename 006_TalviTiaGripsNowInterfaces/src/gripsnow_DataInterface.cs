/*
 * Defines the serializable data containers these interfaces exchange: telephone-style prefix
 * ranges, country eligibility checks, validation faults, transactions with their search criteria
 * and result sets, key/value extension entries, and VAT-off configuration, data, results and
 * traveller fees. Most types implement an interface from the Data namespace and pair each
 * concrete-typed property, which XmlSerializer writes, with an XmlIgnore'd interface-typed twin
 * over the same backing field. Twins for single objects downcast on set, and twins for arrays
 * rebuild the array through Converter methods. Five types raise PropertyChanged from their
 * setters, with handlers kept in a private delegate under synchronized add and remove. No member
 * validates or computes anything; every value lives in the instance's own fields.
 */
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Holds an array of Tred rows and nothing else; unlike the other containers it implements no
    /// Data interface, so it is passed around only by its concrete type.
    /// </summary>
    [System.SerializableAttribute()]
    public class TredTable
    {
        
        /// <summary>
        /// OptionalField lets version-tolerant serialization read a stream that lacks this field,
        /// leaving the array null instead of failing; the same attribute on later fields has the
        /// same effect.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Tred[] TredRowsField;
        
        /// <summary>
        /// The getter hands out the stored array itself and the setter keeps the caller's array, so
        /// changing an element through either reference changes what this table holds.
        /// </summary>
        public Tred[] TredRows
        {
            get
            {
                return this.TredRowsField;
            }
            set
            {
                this.TredRowsField = value;
            }
        }
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Pairs one country code with a list of prefix ranges. The public property is named Range
    /// while its field is RangeRowsField, and that property name is what XmlSerializer uses for the
    /// element.
    /// </summary>
    public class CondensedTredTable : TalviTia.GripsNow.Interfaces.Data.ICondensedTredTable
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Range[] RangeRowsField;
        
        /// <summary>
        /// Returns and stores the array reference directly, with no copy; a null assignment is kept
        /// as null.
        /// </summary>
        public Range[] Range
        {
            get
            {
                return this.RangeRowsField;
            }
            set
            {
                this.RangeRowsField = value;
            }
        }
        
        /// <summary>
        /// A plain int with no range check; an instance that was never set reports zero.
        /// </summary>
        public int CountryCode
        {
            get
            {
                return this.CountryCodeField;
            }
            set
            {
                this.CountryCodeField = value;
            }
        }
    }

    /// <summary>
    /// Holds a from and a to prefix as strings. Nothing compares them or requires From to sort
    /// before To, so any ordering or emptiness rule must be applied by whoever fills or reads the
    /// range.
    /// </summary>
    public class Range
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefixToField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefixFromField;
        
        public string PrefixTo
        {
            get
            {
                return this.PrefixToField;
            }
            set
            {
                this.PrefixToField = value;
            }
        }
        
        public string PrefixFrom
        {
            get
            {
                return this.PrefixFromField;
            }
            set
            {
                this.PrefixFromField = value;
            }
        }
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// One prefix range row with its own numeric identifier and country code, the per-row form of
    /// what CondensedTredTable groups under a single country code.
    /// </summary>
    [System.SerializableAttribute()]
    public class Tred : TalviTia.GripsNow.Interfaces.Data.ITred
    {
        
        /// <summary>
        /// A long identifier; zero is both the default for a new row and the value left by a stream
        /// that omits the field.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TredIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefixToField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefixFromField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CountryCodeField;
        
        public long TredID
        {
            get
            {
                return this.TredIDField;
            }
            set
            {
                this.TredIDField = value;
            }
        }
        
        /// <summary>
        /// Stored as text, so leading zeros in a prefix survive; a numeric type would drop them.
        /// </summary>
        public string PrefixTo
        {
            get
            {
                return this.PrefixToField;
            }
            set
            {
                this.PrefixToField = value;
            }
        }
        
        public string PrefixFrom
        {
            get
            {
                return this.PrefixFromField;
            }
            set
            {
                this.PrefixFromField = value;
            }
        }
        
        public int CountryCode
        {
            get
            {
                return this.CountryCodeField;
            }
            set
            {
                this.CountryCodeField = value;
            }
        }
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Carries the two country codes to be compared in an eligibility request. Both default to zero
    /// and neither setter checks its value.
    /// </summary>
    [System.SerializableAttribute()]
    public class TouristCountryEligibilityRequest : TalviTia.GripsNow.Interfaces.Data.ITouristCountryEligibilityRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TouristCountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ShopCountryCodeField;
        
        public int TouristCountryCode
        {
            get
            {
                return this.TouristCountryCodeField;
            }
            set
            {
                this.TouristCountryCodeField = value;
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
    }

    /// <summary>
    /// Carries the answer to the request above as one flag. A new or partly deserialized result
    /// reads false, so the default cannot be told apart from an explicit "not eligible".
    /// </summary>
    [System.SerializableAttribute()]
    public class TouristCountryEligibilityResult : TalviTia.GripsNow.Interfaces.Data.ITouristCountryEligibilityResult
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTouristCountryEligibleField;
        
        public bool IsTouristCountryEligible
        {
            get
            {
                return this.IsTouristCountryEligibleField;
            }
            set
            {
                this.IsTouristCountryEligibleField = value;
            }
        }
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Collects validation details into one fault object. Details is the serialized array, and
    /// DetailsI exposes the same storage through the interface type.
    /// </summary>
    [System.SerializableAttribute()]
    public class ValidationFault : TalviTia.GripsNow.Interfaces.Data.IValidationFault
    {           
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValidationDetail[] DetailsField;
        
        /// <summary>
        /// Getter and setter share the backing field with DetailsI, so a value set through either
        /// one is seen through both.
        /// </summary>
        public ValidationDetail[] Details
        {
            get
            {
                return this.DetailsField;
            }
            set
            {
                this.DetailsField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this twin out of the XML so each detail is written once, through
        /// Details. The getter returns the ValidationDetail[] array typed as IValidationDetail[]
        /// through array covariance, so storing an element of another class into that returned
        /// array throws ArrayTypeMismatchException.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.IValidationDetail[] DetailsI
        {
            get
            {
                return this.DetailsField;
            }
            set
            {
                // A null assignment is ignored and the previous array stays in place, unlike the
                // Details setter, which stores null.
                if (!object.Equals(value, null))
                {
                    // The caller's array is not kept. List copies it, ConvertAll maps each element
                    // in order through Converter.ConvertValidationDetail, and ToArray yields a new
                    // ValidationDetail array. Replacing slots in the caller's array later does not
                    // reach this object. For example, three input entries produce a three-entry
                    // array, and an empty input produces an empty array, not null.
                    this.DetailsField = new System.Collections.Generic.List<TalviTia.GripsNow.Interfaces.Data.IValidationDetail>(value).ConvertAll<ValidationDetail>(Converter.ConvertValidationDetail).ToArray();
                }
            }
        }
    }

    /// <summary>
    /// One validation message as three independent strings. Nothing requires any of them to be set
    /// or non-empty.
    /// </summary>
    [System.SerializableAttribute()]
    public class ValidationDetail : TalviTia.GripsNow.Interfaces.Data.IValidationDetail
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TagField;
        
        public string Key
        {
            get
            {
                return this.KeyField;
            }
            set
            {
                this.KeyField = value;
            }
        }
        
        public string Message
        {
            get
            {
                return this.MessageField;
            }
            set
            {
                this.MessageField = value;
            }
        }
        
        public string Tag
        {
            get
            {
                return this.TagField;
            }
            set
            {
                this.TagField = value;
            }
        }
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Aggregates one transaction: payment, shop, tourist, refund, an overview and two amount
    /// arrays, plus extra data. Every part has a concrete-typed property for serialization and,
    /// except AdditionalData, an XmlIgnore'd interface-typed twin over the same field.
    /// </summary>
    [System.SerializableAttribute()]
    public class Transaction : TalviTia.GripsNow.Interfaces.Data.ITransaction
    {
        /// <summary>
        /// Unlike the other fields of this class it carries no OptionalField attribute, so
        /// version-tolerant deserialization does not treat its absence as allowed the way it does
        /// for the others.
        /// </summary>
        private PaymentInformation PaymentInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ShopData ShopDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TouristDetails TouristInformationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RefundDetails RefundDetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TransactionOverview OverviewField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DetailedAmounts[] DetailedAmountsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Amounts[] BasicAmountsField;

        /// <summary>
        /// The field name differs from the property names AdditionalData and AdditionalDataI, but
        /// both properties read and write this one field.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AdditionalData AddDataFields;

        /// <summary>
        /// The setter comes before the getter here; the order has no effect on behavior.
        /// </summary>
        public AdditionalData AdditionalData
        {
            set
            {
                this.AddDataFields = value;
            }
            get
            {
                return this.AddDataFields;
            }
        }
        
        public PaymentInformation PaymentInformation
        {
            get
            {
                return this.PaymentInformationField;
            }
            set
            {
                this.PaymentInformationField = value;
            }
        }
        
        public ShopData ShopData
        {
            get
            {
                return this.ShopDataField;
            }
            set
            {
                this.ShopDataField = value;
            }
        }
        
        public TouristDetails TouristInformation
        {
            get
            {
                return this.TouristInformationField;
            }
            set
            {
                this.TouristInformationField = value;
            }
        }
        
        public RefundDetails RefundDetails
        {
            get
            {
                return this.RefundDetailsField;
            }
            set
            {
                this.RefundDetailsField = value;
            }
        }
        
        public TransactionOverview Overview
        {
            get
            {
                return this.OverviewField;
            }
            set
            {
                this.OverviewField = value;
            }
        }

        /// <summary>
        /// Stores the array reference as given, with no copy and no element conversion; compare
        /// DetailedAmountsI below, which builds a new array.
        /// </summary>
        public DetailedAmounts[] DetailedAmounts
        {
            get
            {
                return this.DetailedAmountsField;
            }
            set
            {
                this.DetailedAmountsField = value;
            }
        }
        
        public Amounts[] BasicAmounts
        {
            get
            {
                return this.BasicAmountsField;
            }
            set
            {
                this.BasicAmountsField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the interface twin out of the XML so the payment data is written only
        /// once, through PaymentInformation.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.IPaymentInformation PaymentInformationI
        {
            get
            {
                return this.PaymentInformationField;
            }
            set
            {
                // The as cast stores null when value is null or is an IPaymentInformation
                // implemented by any class other than PaymentInformation, so assigning such an
                // object clears the field without an exception.
                this.PaymentInformationField = value as PaymentInformation;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.IShopData ShopDataI
        {
            get
            {
                return this.ShopDataField;
            }
            set
            {
                // Same as-cast rule: any IShopData that is not a ShopData instance leaves the
                // field null.
                this.ShopDataField = value as ShopData;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.ITouristDetails TouristInformationI
        {
            get
            {
                return this.TouristInformationField;
            }
            set
            {
                this.TouristInformationField = value as TouristDetails;
            }
        }

        /// <summary>
        /// Uses the concrete AdditionalData type, so it adds no conversion. XmlIgnore only prevents
        /// the same data from being serialized a second time next to AdditionalData.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public AdditionalData AdditionalDataI
        {
            get
            {
                return this.AddDataFields;
            }
            set
            {
                this.AddDataFields = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.IRefundDetails RefundDetailsI
        {
            get
            {
                return this.RefundDetailsField;
            }
            set
            {
                // Same as-cast rule: a non-RefundDetails implementation or null clears the refund
                // details.
                this.RefundDetailsField = value as RefundDetails;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.ITransactionOverview OverviewI
        {
            get
            {
                return this.OverviewField;
            }
            set
            {
                this.OverviewField = value as TransactionOverview;
            }
        }

        /// <summary>
        /// The getter returns the stored DetailedAmounts array typed as IDetailedAmounts[], the
        /// same array object, so writes into its slots change this transaction and must be
        /// DetailedAmounts instances.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.IDetailedAmounts[] DetailedAmountsI
        {
            get
            {
                return this.DetailedAmountsField;
            }
            set
            {
                // A null assignment leaves the existing array untouched, while DetailedAmounts =
                // null clears it.
                if (!object.Equals(value, null))
                {
                    // Builds a fresh DetailedAmounts array by mapping each element through
                    // Converter.ConvertDetailedAmounts in input order, so the result has the same
                    // length as the input.
                    this.DetailedAmountsField = new System.Collections.Generic.List<TalviTia.GripsNow.Interfaces.Data.IDetailedAmounts>(value).ConvertAll<DetailedAmounts>(Converter.ConvertDetailedAmounts).ToArray();
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.IAmounts[] BasicAmountsI
        {
            get
            {
                return this.BasicAmountsField;
            }
            set
            {
                if (!object.Equals(value, null))
                {
                    // Same pattern for the basic amounts: null input is ignored, and otherwise a
                    // new Amounts array of equal length is built through Converter.ConvertAmounts.
                    this.BasicAmountsField = new System.Collections.Generic.List<TalviTia.GripsNow.Interfaces.Data.IAmounts>(value).ConvertAll<Amounts>(Converter.ConvertAmounts).ToArray();
                }
            }
        }
    }

    /// <summary>
    /// Summary row for one transaction, with tourist name, country, document identifiers, status,
    /// issue date and gross and refund totals, held as flat values with no links to the Transaction
    /// parts.
    /// </summary>
    [System.SerializableAttribute()]
    public class TransactionOverview : TalviTia.GripsNow.Interfaces.Data.ITransactionOverview
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TouristCountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TouristLastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TouristFirstNameField;
        
        /// <summary>
        /// Decimal amounts are kept exactly as set; no rounding, sign check or relation to
        /// TotalRefundAmount is applied.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal TotalGrossAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TransactionIDField;
        
        /// <summary>
        /// Both document identifiers are plain strings, so any format or delimiter rule has to be
        /// applied by callers.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DelimitedDocIdentifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumericDocIdentifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PassportNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatusField;
        
        /// <summary>
        /// A non-nullable DateTime, so an unset or omitted issue date reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime IssueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal TotalRefundAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransactionTypeField;
        
        public int TouristCountryCode
        {
            get
            {
                return this.TouristCountryCodeField;
            }
            set
            {
                this.TouristCountryCodeField = value;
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
        
        public long TransactionID
        {
            get
            {
                return this.TransactionIDField;
            }
            set
            {
                this.TransactionIDField = value;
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
        
        public string PassportNumber
        {
            get
            {
                return this.PassportNumberField;
            }
            set
            {
                this.PassportNumberField = value;
            }
        }
        
        public string Status
        {
            get
            {
                return this.StatusField;
            }
            set
            {
                this.StatusField = value;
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

        public decimal TotalRefundAmount
        {
            get
            {
                return this.TotalRefundAmountField;
            }
            set
            {
                this.TotalRefundAmountField = value;
            }
        }
        
        /// <summary>
        /// Marked Obsolete, so code that uses it gets a compiler warning, and XmlIgnore drops it
        /// from XML output. Its field still carries OptionalField and is part of version-tolerant
        /// binary serialization.
        /// </summary>
        [System.Obsolete("NoLonger used in API")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string TransactionType
        {
            get
            {
                return this.TransactionTypeField;
            }
            set
            {
                this.TransactionTypeField = value;
            }
        }
    }

    /// <summary>
    /// Result set holding transactions and cheques side by side as two independent arrays; nothing
    /// ties the entries of one array to the other, and their lengths may differ.
    /// </summary>
    [System.SerializableAttribute()]
    public class TransactionResultItem : TalviTia.GripsNow.Interfaces.Data.ITransactionResultItem
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Transaction[] TransactionsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Cheque[] ChequesField;

        public Transaction[] Transactions
        {
            get
            {
                return this.TransactionsField;
            }
            set
            {
                this.TransactionsField = value;
            }
        }

        public Cheque[] Cheques
        {
            get
            {
                return this.ChequesField;
            }
            set
            {
                this.ChequesField = value;
            }
        }

        /// <summary>
        /// XmlIgnore'd interface view of Transactions. The getter returns the same Transaction
        /// array typed as ITransaction[].
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.ITransaction[] TransactionsI
        {
            get
            {
                return this.TransactionsField;
            }
            set
            {
                // Null is ignored here and the previous transactions remain, whereas assigning
                // null to Transactions clears them.
                if (!object.Equals(value, null))
                {
                    // Each ITransaction is mapped in order through Converter.ConvertTransaction
                    // into a new Transaction array; for example, two inputs yield a two-entry
                    // array.
                    this.TransactionsField = new System.Collections.Generic.List<TalviTia.GripsNow.Interfaces.Data.ITransaction>(value).ConvertAll<Transaction>(Converter.ConvertTransaction).ToArray();
                }
            }
        }

        /// <summary>
        /// The interface twin of Cheques is named ChequeI. It shares ChequesField, so both
        /// properties always see the same array.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.ICheque[] ChequeI
        {
            get
            {
                return this.ChequesField;
            }
            set
            {
                if (!object.Equals(value, null))
                {
                    // Builds a new Cheque array through Converter.ConvertCheque; a null input
                    // leaves the stored cheques unchanged.
                    this.ChequesField = new System.Collections.Generic.List<TalviTia.GripsNow.Interfaces.Data.ICheque>(value).ConvertAll<Cheque>(Converter.ConvertCheque).ToArray();
                }
            }
        }
    }

    /// <summary>
    /// Search criteria for transactions: tourist names and passport number, a transaction
    /// identifier, an issue-date window, card number, document identifier, shop and traveller
    /// token, plus the response groups wanted back. Value-typed criteria default to zero, false or
    /// DateTime.MinValue, so the type itself cannot tell an unset value from a zero or false one.
    /// </summary>
    [System.SerializableAttribute()]
    public class TransactionSearchItem : TalviTia.GripsNow.Interfaces.Data.ITransactionSearchItem
    {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TransactionResponseGroup[] ResponseGroupsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TouristPassportNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TouristLastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TouristFirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TransactionIDField;
        
        /// <summary>
        /// ToIssueDate and FromIssueDate are stored independently; no setter checks that From is on
        /// or before To.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ToIssueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FromIssueDateField;
        
        /// <summary>
        /// A bool that defaults to false; it is kept like every other criterion, and nothing in
        /// this class applies it.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExactMatchField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumericDocIdentifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ShopInformation ShopInformationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TravellerToken TouristTokenField;

        /// <summary>
        /// Unlike the neighbouring fields it has no OptionalField attribute, and its property uses
        /// the short accessor form without this.
        /// </summary>
        private int ShopCountryCodeField;
		
        public int ShopCountryCode
        {
            get { return ShopCountryCodeField; }
            set { ShopCountryCodeField = value; }
        }

        public TransactionResponseGroup[] ResponseGroups
        {
            get
            {
                return this.ResponseGroupsField;
            }
            set
            {
                this.ResponseGroupsField = value;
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
        
        public long TransactionID
        {
            get
            {
                return this.TransactionIDField;
            }
            set
            {
                this.TransactionIDField = value;
            }
        }
        
        public System.DateTime ToIssueDate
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
        
        public System.DateTime FromIssueDate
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
        
        /// <summary>
        /// XmlElement renames the element, so this property is written and read as ShopInfo rather
        /// than ShopInformation; changing the name breaks existing XML in both directions.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ShopInfo")]
        public ShopInformation ShopInformation
        {
            get
            {
                return this.ShopInformationField;
            }
            set
            {
                this.ShopInformationField = value;
            }
        }

        /// <summary>
        /// Serialized under the element name TravellerToken, the type name, not the property name
        /// TouristToken.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TravellerToken")]
        public TravellerToken TouristToken
        {
            get
            {
                return this.TouristTokenField;
            }
            set
            {
                this.TouristTokenField = value;
            }
        }

        /// <summary>
        /// Interface twin of ShopInformation. The as cast stores null for null or for any
        /// IShopInformation that is not a ShopInformation.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.IShopInformation ShopInformationI
        {
            get
            {
                return this.ShopInformationField;
            }
            set
            {
                this.ShopInformationField = value as ShopInformation;
            }
        }

        /// <summary>
        /// Interface twin of TouristToken with the same as-cast rule, so a foreign ITravellerToken
        /// implementation clears the token.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TalviTia.GripsNow.Interfaces.Data.ITravellerToken TouristTokenI
        {
            get
            {
                return this.TouristTokenField;
            }
            set
            {
                this.TouristTokenField = value as TravellerToken;
            }
        }
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Key/value pair that notifies listeners on change. XmlType names it cp in XML, and both
    /// members are written as XML attributes rather than child elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("cp")]
    public class ExtInfo : System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueField;

        /// <summary>
        /// Holds the combined delegate of all subscribers; it is null while nobody is subscribed.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

        /// <summary>
        /// XmlAttribute writes Key as an attribute named Key on the cp element instead of as a
        /// nested element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("Key")]
        public string Key
        {
            get
            {
                return this.KeyField;
            }
            set
            {
                // Strings are compared by reference, not content. Assigning an equal but separate
                // string instance therefore still stores it and raises PropertyChanged, while
                // assigning the same instance again raises nothing.
                if ((object.ReferenceEquals(this.KeyField, value) != true))
                {
                    this.KeyField = value;
                    this.RaisePropertyChanged("Key");
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("Value")]
        public string Value
        {
            get
            {
                return this.ValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ValueField, value) != true))
                {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Custom add and remove accessors manage propertyChangedHandler directly instead of
        /// letting the compiler generate them.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized makes this instance accessor lock on the object itself, so concurrent
            // subscribes and unsubscribes on one instance cannot lose each other's updates.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns value alone when the field is null, so the first
                // subscriber needs no special case.
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChangedHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove returns null once the last handler is removed, which puts the
                // object back into the no-subscriber state that RaisePropertyChanged checks for.
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChangedHandler, value)));
            }
        }
        
        /// <summary>
        /// Protected, so derived classes can raise the event for their own properties with the same
        /// null check.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a concurrent unsubscribe between the
            // null check and the call cannot turn the call into a null dereference.
            System.ComponentModel.PropertyChangedEventHandler e = this.propertyChangedHandler;
            if ((e != null))
            {
                e(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// VAT-off settings: traveller fee, handling of unsupported cards, notification amounts and
    /// phone number, card-holder-name use and a flag for hiding the card block. XmlType gives it
    /// the XML type name VatOff, the same name VatOffData and VatOffResult use.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("VatOff")]
    public class VatOffConfiguration : TalviTia.GripsNow.Interfaces.Data.IVatOffConfiguration
    {
        /// <summary>
        /// Initialized when the object is created, so a new instance returns a non-null string
        /// until something assigns null.
        /// </summary>
        private string useCardHolderName = string.Empty;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TravellerFeeConfiguration TravellerFeeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotSupportedCardBehaviourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VatOffPlusNotificationAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal NotificationAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotificationPhoneNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HideCreditCardBlockField;

        /// <summary>
        /// Subscriber list for PropertyChanged; UseCardHolderName and HideCreditCardBlock never
        /// call RaisePropertyChanged, so only the other settable properties notify.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

        /// <summary>
        /// Plain accessor with no change notification, unlike most setters in this class.
        /// </summary>
        public string UseCardHolderName
        {
            get { return useCardHolderName; }
            set { useCardHolderName = value; }
        }

        public TravellerFeeConfiguration TravellerFee
        {
            get
            {
                return this.TravellerFeeField;
            }
            set
            {
                // Reference comparison: assigning the same TravellerFeeConfiguration object again
                // raises nothing, while assigning a different object with identical contents
                // raises TravellerFee.
                if ((object.ReferenceEquals(this.TravellerFeeField, value) != true))
                {
                    this.TravellerFeeField = value;
                    this.RaisePropertyChanged("TravellerFee");
                }
            }
        }
        
        public string NotSupportedCardBehaviour
        {
            get
            {
                return this.NotSupportedCardBehaviourField;
            }
            set
            {
                if ((object.ReferenceEquals(this.NotSupportedCardBehaviourField, value) != true))
                {
                    this.NotSupportedCardBehaviourField = value;
                    this.RaisePropertyChanged("NotSupportedCardBehaviour");
                }
            }
        }
        
        public decimal VatOffPlusNotificationAmount
        {
            get
            {
                return this.VatOffPlusNotificationAmountField;
            }
            set
            {
                // Decimal Equals ignores scale. If the field holds 1.0m and 1.00m is assigned,
                // Equals returns true, so no event fires and the field keeps 1.0m, which still
                // prints as 1.0.
                if ((this.VatOffPlusNotificationAmountField.Equals(value) != true))
                {
                    this.VatOffPlusNotificationAmountField = value;
                    this.RaisePropertyChanged("VatOffPlusNotificationAmount");
                }
            }
        }
        
        public decimal NotificationAmount
        {
            get
            {
                return this.NotificationAmountField;
            }
            set
            {
                // Same decimal rule: the event is raised only when the numeric value actually
                // changes, not when only the scale differs.
                if ((this.NotificationAmountField.Equals(value) != true))
                {
                    this.NotificationAmountField = value;
                    this.RaisePropertyChanged("NotificationAmount");
                }
            }
        }
        
        public string NotificationPhoneNumber
        {
            get
            {
                return this.NotificationPhoneNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.NotificationPhoneNumberField, value) != true))
                {
                    this.NotificationPhoneNumberField = value;
                    this.RaisePropertyChanged("NotificationPhoneNumber");
                }
            }
        }

        /// <summary>
        /// Stored without a change check or event, so listeners are not told when this flag flips.
        /// </summary>
        public bool HideCreditCardBlock
        {
            get
            {
                return this.HideCreditCardBlockField;
            }
            set
            {
                this.HideCreditCardBlockField = value;
            }
        }

        /// <summary>
        /// Same synchronized add and remove over propertyChangedHandler as in ExtInfo.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChangedHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChangedHandler, value)));
            }
        }
        
        /// <summary>
        /// Copies the handler before testing and invoking it, so an unsubscribe on another thread
        /// cannot cause a null call.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler e = this.propertyChangedHandler;
            if ((e != null))
            {
                e(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #region IVatOffConfiguration Members

        /// <summary>
        /// Read-only interface view of TravellerFee that returns the same object through the public
        /// property.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.Data.ITravellerFeeConfiguration TravellerFeeI
        {
            get { return this.TravellerFee; }
        }

        #endregion
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// VAT-off data for a sale: whether the shop carries the risk, and the traveller fee. It shares
    /// the XML type name VatOff with the configuration and result classes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("VatOff")]
    public class VatOffData : TalviTia.GripsNow.Interfaces.Data.IVatOffData
    {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShopTakesRiskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TravellerFee TravellerFeeField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

        public bool ShopTakesRisk
        {
            get
            {
                return this.ShopTakesRiskField;
            }
            set
            {
                // Bool Equals: assigning the current value raises nothing, and only a real flip
                // raises ShopTakesRisk.
                if ((this.ShopTakesRiskField.Equals(value) != true))
                {
                    this.ShopTakesRiskField = value;
                    this.RaisePropertyChanged("ShopTakesRisk");
                }
            }
        }

        public TravellerFee TravellerFee
        {
            get
            {
                return this.TravellerFeeField;
            }
            set
            {
                // Reference check as elsewhere; replacing the fee with a different object raises
                // TravellerFee even if its amounts are equal.
                if ((object.ReferenceEquals(this.TravellerFeeField, value) != true))
                {
                    this.TravellerFeeField = value;
                    this.RaisePropertyChanged("TravellerFee");
                }
            }
        }

        /// <summary>
        /// Subscriber management identical to the other notifying classes: synchronized add and
        /// remove over one delegate field.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChangedHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChangedHandler, value)));
            }
        }
        
        /// <summary>
        /// Same copy-then-check pattern before invoking subscribers.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler e = this.propertyChangedHandler;
            if ((e != null))
            {
                e(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #region IVatOffData Members

        /// <summary>
        /// Explicit interface implementation, reachable only through an IVatOffData reference;
        /// XmlIgnore keeps it out of the XML alongside TravellerFee.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        TalviTia.GripsNow.Interfaces.Data.ITravellerFee TalviTia.GripsNow.Interfaces.Data.IVatOffData.TravellerFeeI
        {
            get
            {
                return this.TravellerFeeField;
            }
            set
            {
                // A direct cast: null is stored as null, and any ITravellerFee of another class
                // throws InvalidCastException. This setter writes the field directly, so no
                // TravellerFee change event is raised.
                this.TravellerFeeField = (TalviTia.GripsNow.Interfaces.TravellerFee)value;
            }
        }

        #endregion
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// VAT-off outcome: discount, an optional limit date, the traveller fee and a total payment,
    /// with change notification on every property except TotalPayment.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("VatOff")]
    public class VatOffResult : TalviTia.GripsNow.Interfaces.Data.IVatOffResult
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VatOffDiscountField;
        
        /// <summary>
        /// Nullable, so a result can carry no limit date at all, unlike the non-nullable DateTime
        /// fields of TransactionOverview, which read MinValue when unset.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> PoxLimitDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TravellerFee TravellerFeeField;
        
        /// <summary>
        /// No OptionalField attribute and no change notification; its setter stores the value
        /// silently.
        /// </summary>
        private decimal TotalPaymentField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        /// <summary>
        /// Plain setter; listeners on PropertyChanged are not told when the total payment changes.
        /// </summary>
        public decimal TotalPayment
        {
            get
            {
                return this.TotalPaymentField;
            }
            set
            {
                this.TotalPaymentField = value;
            }
        }
        
        public decimal VatOffDiscount
        {
            get
            {
                return this.VatOffDiscountField;
            }
            set
            {
                // Decimal value comparison: an event fires only when the discount's numeric value
                // changes, not its scale.
                if ((this.VatOffDiscountField.Equals(value) != true))
                {
                    this.VatOffDiscountField = value;
                    this.RaisePropertyChanged("VatOffDiscount");
                }
            }
        }
        
        public System.Nullable<System.DateTime> PoxLimitDate
        {
            get
            {
                return this.PoxLimitDateField;
            }
            set
            {
                // Nullable Equals treats two nulls as equal and null versus a date as different.
                // DateTime equality compares ticks only, so assigning the same instant with a
                // different Kind raises nothing and the old Kind is kept.
                if ((this.PoxLimitDateField.Equals(value) != true))
                {
                    this.PoxLimitDateField = value;
                    this.RaisePropertyChanged("PoxLimitDate");
                }
            }
        }
        
        public TravellerFee TravellerFee
        {
            get
            {
                return this.TravellerFeeField;
            }
            set
            {
                // Reference comparison for the fee object, so raising the event depends on object
                // identity, not on its amounts.
                if ((object.ReferenceEquals(this.TravellerFeeField, value) != true))
                {
                    this.TravellerFeeField = value;
                    this.RaisePropertyChanged("TravellerFee");
                }
            }
        }

        /// <summary>
        /// Same synchronized subscription accessors as the other notifying types here.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChangedHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChangedHandler, value)));
            }
        }
        
        /// <summary>
        /// Raises PropertyChanged through a local copy of the handler, so the null check and the
        /// call see the same delegate.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler e = this.propertyChangedHandler;
            if ((e != null))
            {
                e(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #region IVatOffResult Members

        /// <summary>
        /// Getter-only interface view; it returns the object held in TravellerFee, so changes made
        /// through it are visible in this result.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.Data.ITravellerFee TravellerFeeI
        {
            get { return this.TravellerFee; }
        }

        #endregion
    }
}
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Fee charged to the traveller, held as gross, net, VAT amount and VAT rate. It implements
    /// INotifyPropertyChanged directly, with one event per changed property.
    /// </summary>
    [System.SerializableAttribute()]
    public class TravellerFee : System.ComponentModel.INotifyPropertyChanged, TalviTia.GripsNow.Interfaces.Data.ITravellerFee
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal GrossAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal NetAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VatAmountField;
        
        /// <summary>
        /// The setters enforce no relation among the four values: gross is not checked to equal net
        /// plus VAT, and the rate is not checked against the amounts, so each is stored as given.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VatRateField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

        public decimal GrossAmount
        {
            get
            {
                return this.GrossAmountField;
            }
            set
            {
                // Decimal Equals compares value, not scale. Setting 10.00m over 10m therefore
                // raises nothing, and the field keeps 10.
                if ((this.GrossAmountField.Equals(value) != true))
                {
                    this.GrossAmountField = value;
                    this.RaisePropertyChanged("GrossAmount");
                }
            }
        }
        
        public decimal NetAmount
        {
            get
            {
                return this.NetAmountField;
            }
            set
            {
                if ((this.NetAmountField.Equals(value) != true))
                {
                    this.NetAmountField = value;
                    this.RaisePropertyChanged("NetAmount");
                }
            }
        }
        
        public decimal VatAmount
        {
            get
            {
                return this.VatAmountField;
            }
            set
            {
                if ((this.VatAmountField.Equals(value) != true))
                {
                    this.VatAmountField = value;
                    this.RaisePropertyChanged("VatAmount");
                }
            }
        }
        
        public decimal VatRate
        {
            get
            {
                return this.VatRateField;
            }
            set
            {
                // The rate goes through the same decimal check, with no range limit, so zero and
                // negative rates are stored as given.
                if ((this.VatRateField.Equals(value) != true))
                {
                    this.VatRateField = value;
                    this.RaisePropertyChanged("VatRate");
                }
            }
        }

        /// <summary>
        /// Synchronized add and remove lock on this instance while the combined delegate is
        /// rebuilt.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChangedHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.propertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChangedHandler, value)));
            }
        }
        
        /// <summary>
        /// Protected helper used by the four setters. It copies the handler so that an unsubscribe
        /// racing with a change cannot cause a null call, and it does nothing when no one is
        /// subscribed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler e = this.propertyChangedHandler;
            if ((e != null))
            {
                e(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
