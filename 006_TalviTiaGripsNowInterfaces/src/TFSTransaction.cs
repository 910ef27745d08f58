using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces {
    /// <summary>
    /// Serializable lets the runtime formatters write the private fields directly, bypassing the
    /// setters. DebuggerStepThrough makes the debugger step over these accessors instead of into
    /// them, so a breakpoint is needed to stop inside a setter. XmlType with AnonymousType set
    /// marks the type as anonymous for XmlSerializer's schema mapping.
    /// </summary>
    [Serializable, DebuggerStepThrough]
    [DesignerCategoryAttribute("code"), XmlType(AnonymousType = true)]
    public class TFSTransaction : INotifyPropertyChanged, ITFSTransaction {

        /// <summary>
        /// OptionalField tells a formatter that honours it not to fail when a stream lacks this
        /// field. The field is then left at its default: 0 for numbers, null for nullable values,
        /// strings and arrays, and DateTime.MinValue for plain dates. The same marking is repeated
        /// on every field down to TravellerFeeVATRateField.
        /// </summary>
        [OptionalField]
        private long TFSTransactionIDField;

        /// <summary>
        /// A plain int, so a record that never set Active and one that set it to 0 look the same.
        /// The Nullable fields below can tell "not set" (null) apart from 0.
        /// </summary>
        [OptionalField]
        private int ActiveField;

        [OptionalField]
        private string CampaignCodeField;

        /// <summary>
        /// Non-nullable, so a missing creation date reads as DateTime.MinValue rather than null.
        /// </summary>
        [OptionalField]
        private System.DateTime CreationDateField;

        /// <summary>
        /// Nullable&lt;int&gt; keeps null as a separate state from 0; equality in the setter treats
        /// two nulls as equal and null against any number as different.
        /// </summary>
        [OptionalField]
        private Nullable<int> CustomsStatusField;

        [OptionalField]
        private Nullable<long> DeskIDField;

        [OptionalField]
        private Nullable<int> DocIdentifierChequeIDField;

        [OptionalField]
        private string DocIdentifierNumericCodeField;

        [OptionalField]
        private Nullable<int> EarlyRefundTypeField;

        /// <summary>
        /// The four Fee fields are independent decimals; nothing in this class derives net or VAT
        /// from gross, so callers must keep them consistent themselves.
        /// </summary>
        [OptionalField]
        private decimal FeeGrossAmountField;

        [OptionalField]
        private decimal FeeNetAmountField;

        [OptionalField]
        private decimal FeeVatAmountField;

        [OptionalField]
        private decimal FeeVatRateField;

        [OptionalField]
        private Nullable<int> IssuedStatusField;

        [OptionalField]
        private string IssuingCurrencyAlpISoCodeField;

        [OptionalField]
        private System.DateTime IssuingDateField;

        [OptionalField]
        private string ISTReferenceIDField;

        [OptionalField]
        private int PaymentMethodField;

        [OptionalField]
        private Nullable<int> PaymentStatusField;

        [OptionalField]
        private Nullable<System.DateTime> PoxDateField;

        [OptionalField]
        private string PromotionCodeField;

        [OptionalField]
        private System.DateTime PurchaseDateField;

        [OptionalField]
        private string RefundCurrencyIsoCodeField;

        [OptionalField]
        private Nullable<long> RefundRuleField;

        [OptionalField]
        private Nullable<long> ReplacedByTransactionIDField;

        [OptionalField]
        private Nullable<long> ServiceIDField;

        [OptionalField]
        private Nullable<long> ShopCodeField;

        [OptionalField]
        private Nullable<int> ShopCountryNumIsoCodeField;

        /// <summary>
        /// ShopID is a plain long while ShopCode above is Nullable&lt;long&gt;, so an unset ShopID
        /// reads as 0 and cannot be told apart from an explicit 0.
        /// </summary>
        [OptionalField]
        private long ShopIDField;

        [OptionalField]
        private string ShopInvoiceNumberField;

        [OptionalField]
        private Nullable<long> ShopOperatorIDField;

        [OptionalField]
        private string StoreTransactionNumberField;

        [OptionalField]
        private Nullable<System.DateTime> TFSTransactionExpirationDateField;

        [OptionalField]
        private Nullable<int> TFSTransactionTypeField;

        [OptionalField]
        private string TokenField;

        [OptionalField]
        private Nullable<int> TokenTypeField;

        /// <summary>
        /// The Total amount fields are stored as given; no property here sums row values into them
        /// or checks one against another.
        /// </summary>
        [OptionalField]
        private decimal TotalDebitAmountField;

        [OptionalField]
        private decimal TotalDebitFeeField;

        [OptionalField]
        private decimal TotalGrossAmountField;

        [OptionalField]
        private decimal TotalNetAmountField;

        [OptionalField]
        private decimal TotalRefundAmountField;

        [OptionalField]
        private decimal TotalVatAmountField;

        [OptionalField]
        private string TourGuideNumberField;

        [OptionalField]
        private Nullable<long> TouristIDField;

        [OptionalField]
        private int VATRoundingPerRowField;

        [OptionalField]
        private string VoidReasonField;

        [OptionalField]
        private System.DateTime UpdateDateField;

        /// <summary>
        /// A single nested object reference, null until assigned; TFSTransactionDetailI writes into
        /// this same field.
        /// </summary>
        [OptionalField]
        private TFSTransactionDetail TFSTransactionDetailField;

        [OptionalField()]
        private Nullable<long> TFSRefundTransactionIDField;

        /// <summary>
        /// Reference to an array that stays null until assigned; TFSTransactionExtInfoI replaces it
        /// with a freshly built array when given a non-null value.
        /// </summary>
        [OptionalField()]
        private TFSTransactionExtInfo[] TFSTransactionExtInfoField;

        /// <summary>
        /// Refund rows share the TFSTransactionRow element type with the rows further down, but
        /// they live in a separate field, and no I-suffixed property writes to this one.
        /// </summary>
        [OptionalField()]
        private TFSTransactionRow[] TFSTransactionRefundRowField;

        /// <summary>
        /// The UTC date fields are nullable while IssuingDate, PurchaseDate and PoxDate keep their
        /// own separate values; no code here keeps the local and UTC variants in step.
        /// </summary>
        [OptionalField()]
        private Nullable<System.DateTime> IssuingDateUTCField;

        [OptionalField()]
        private TFSDocument[] TFSTransactionDocumentField;

        [OptionalField()]
        private TFSTransactionRow[] TFSTransactionRowField;

        [OptionalField()]
        private Nullable<System.DateTime> PurchaseDateUTCField;

        [OptionalField()]
        private Nullable<System.DateTime> PoxDateUTCField;

        [OptionalField()]
        private string RefundKeyIDField;

        [OptionalField()]
        private string DebitKeyIDField;

        [OptionalField()]
        private string CreatorTraitField;

        [OptionalField()]
        private string ApprovalSetIDField;

        [OptionalField()]
        private Nullable<int> RefundMutableField;

        [OptionalField()]
        private Nullable<int> IsIdentityCheckedField;

        [OptionalField()]
        private string LoyaltyCardIdField;

        [OptionalField()]
        private string MNAIDField;

        [OptionalField()]
        private string SaleAssistantCodeField;

        [OptionalField()]
        private string CASReferenceIDField;

        [OptionalField()]
        private Nullable<int> RiskScoreField;

        /// <summary>
        /// Version is a plain int that only changes when a caller assigns it; nothing in this class
        /// increments it.
        /// </summary>
        [OptionalField()]
        private int VersionField;

        [OptionalField()]
        private Nullable<decimal> TotalExportGrossAmountField;

        /// <summary>
        /// Enum-typed fields default to the enum's zero value when absent from the stream, which is
        /// not the same as "unknown" unless the enum defines it so.
        /// </summary>
        [OptionalField()]
        private AutorefundStatus AutorefundStatusField;

        [OptionalField()]
        private Nullable<bool> IsAutorefundableField;

        [OptionalField()]
        private Nullable<System.DateTime> AutorefundableTimestampField;

        [OptionalField()]
        private string AutorefundReferenceIDField;

        [OptionalField()]
        private Nullable<long> TouristMembershipIDField;

        [OptionalField()]
        private Nullable<bool> TouristMembershipIsElectronicTFSField;

        [OptionalField()]
        private Nullable<decimal> DebitAmountField;

        [OptionalField()]
        private Nullable<decimal> TotalPaymentField;

        [OptionalField()]
        private Nullable<decimal> VatOffDiscountField;

        [OptionalField()]
        private WhoDebitsTravellerFeeVATAmount WhoDebitsTravellerFeeVATAmountField;

        [OptionalField()]
        private Nullable<decimal> TravellerFeeGrossAmountField;

        [OptionalField()]
        private Nullable<decimal> TravellerFeeNetAmountField;

        [OptionalField()]
        private Nullable<decimal> TravellerFeeVATAmountField;

        [OptionalField()]
        private Nullable<decimal> TravellerFeeVATRateField;

        /// <summary>
        /// The last three fields carry no OptionalField marking and their properties raise no
        /// PropertyChanged, so UI bindings are not told about changes to them.
        /// </summary>
        private string HashContextField;

        private string HashIDField;

        private long TFSTransactionStatusIDField;

        /// <summary>
        /// Value-type setters compare with Equals before assigning. Example: with TFSTransactionID
        /// already 42, setting 42 again stores nothing and raises no event; setting 43 stores it
        /// and raises one PropertyChanged("TFSTransactionID").
        /// </summary>
        public long TFSTransactionID {
            get {
                return this.TFSTransactionIDField;
            }
            set {
                // The store happens before RaisePropertyChanged, so a handler that reads
                // TFSTransactionID already sees the new value.
                if ((this.TFSTransactionIDField.Equals(value) != true)) {
                    this.TFSTransactionIDField = value;
                    this.RaisePropertyChanged("TFSTransactionID");
                }
            }
        }

        public int Active {
            get {
                return this.ActiveField;
            }
            set {
                if ((this.ActiveField.Equals(value) != true)) {
                    this.ActiveField = value;
                    this.RaisePropertyChanged("Active");
                }
            }
        }

        /// <summary>
        /// String setters compare by reference, not by content. Two separate string instances
        /// holding the same characters count as different, so the event fires even though the text
        /// is unchanged. Null replaced by null counts as equal and raises nothing.
        /// </summary>
        public string CampaignCode {
            get {
                return this.CampaignCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CampaignCodeField, value) != true)) {
                    this.CampaignCodeField = value;
                    this.RaisePropertyChanged("CampaignCode");
                }
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only and ignores Kind. Assigning a value with the same
        /// ticks but a different Kind is treated as no change, so the stored Kind stays as it was
        /// and no event is raised.
        /// </summary>
        public System.DateTime CreationDate {
            get {
                return this.CreationDateField;
            }
            set {
                if ((this.CreationDateField.Equals(value) != true)) {
                    this.CreationDateField = value;
                    this.RaisePropertyChanged("CreationDate");
                }
            }
        }

        /// <summary>
        /// Nullable&lt;int&gt;.Equals: null against null is equal, null against 5 differs, 5
        /// against 5 is equal. Clearing a set value to null therefore raises the event once;
        /// clearing it again does not.
        /// </summary>
        public Nullable<int> CustomsStatus {
            get {
                return this.CustomsStatusField;
            }
            set {
                if ((this.CustomsStatusField.Equals(value) != true)) {
                    this.CustomsStatusField = value;
                    this.RaisePropertyChanged("CustomsStatus");
                }
            }
        }

        public Nullable<long> DeskID {
            get {
                return this.DeskIDField;
            }
            set {
                if ((this.DeskIDField.Equals(value) != true)) {
                    this.DeskIDField = value;
                    this.RaisePropertyChanged("DeskID");
                }
            }
        }

        public Nullable<int> DocIdentifierChequeID {
            get {
                return this.DocIdentifierChequeIDField;
            }
            set {
                if ((this.DocIdentifierChequeIDField.Equals(value) != true)) {
                    this.DocIdentifierChequeIDField = value;
                    this.RaisePropertyChanged("DocIdentifierChequeID");
                }
            }
        }

        public string DocIdentifierNumericCode {
            get {
                return this.DocIdentifierNumericCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.DocIdentifierNumericCodeField, value) != true)) {
                    this.DocIdentifierNumericCodeField = value;
                    this.RaisePropertyChanged("DocIdentifierNumericCode");
                }
            }
        }

        public Nullable<int> EarlyRefundType {
            get {
                return this.EarlyRefundTypeField;
            }
            set {
                if ((this.EarlyRefundTypeField.Equals(value) != true)) {
                    this.EarlyRefundTypeField = value;
                    this.RaisePropertyChanged("EarlyRefundType");
                }
            }
        }

        /// <summary>
        /// decimal.Equals compares numeric value, not scale. With the field at 1.0m, assigning
        /// 1.00m counts as equal, so nothing is stored and the field keeps 1.0m; formatting it
        /// later shows one decimal place, not two.
        /// </summary>
        public decimal FeeGrossAmount {
            get {
                return this.FeeGrossAmountField;
            }
            set {
                if ((this.FeeGrossAmountField.Equals(value) != true)) {
                    this.FeeGrossAmountField = value;
                    this.RaisePropertyChanged("FeeGrossAmount");
                }
            }
        }

        public decimal FeeNetAmount {
            get {
                return this.FeeNetAmountField;
            }
            set {
                if ((this.FeeNetAmountField.Equals(value) != true)) {
                    this.FeeNetAmountField = value;
                    this.RaisePropertyChanged("FeeNetAmount");
                }
            }
        }

        public decimal FeeVatAmount {
            get {
                return this.FeeVatAmountField;
            }
            set {
                if ((this.FeeVatAmountField.Equals(value) != true)) {
                    this.FeeVatAmountField = value;
                    this.RaisePropertyChanged("FeeVatAmount");
                }
            }
        }

        /// <summary>
        /// Any decimal is accepted here, including negative or very large rates; the setter checks
        /// only for change, not range.
        /// </summary>
        public decimal FeeVatRate {
            get {
                return this.FeeVatRateField;
            }
            set {
                if ((this.FeeVatRateField.Equals(value) != true)) {
                    this.FeeVatRateField = value;
                    this.RaisePropertyChanged("FeeVatRate");
                }
            }
        }

        public Nullable<int> IssuedStatus {
            get {
                return this.IssuedStatusField;
            }
            set {
                if ((this.IssuedStatusField.Equals(value) != true)) {
                    this.IssuedStatusField = value;
                    this.RaisePropertyChanged("IssuedStatus");
                }
            }
        }

        /// <summary>
        /// Stored exactly as given; no case folding or length check is applied, so "eur" and "EUR"
        /// are different values here.
        /// </summary>
        public string IssuingCurrencyAlpISoCode {
            get {
                return this.IssuingCurrencyAlpISoCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.IssuingCurrencyAlpISoCodeField, value) != true)) {
                    this.IssuingCurrencyAlpISoCodeField = value;
                    this.RaisePropertyChanged("IssuingCurrencyAlpISoCode");
                }
            }
        }

        public System.DateTime IssuingDate {
            get {
                return this.IssuingDateField;
            }
            set {
                if ((this.IssuingDateField.Equals(value) != true)) {
                    this.IssuingDateField = value;
                    this.RaisePropertyChanged("IssuingDate");
                }
            }
        }

        public string ISTReferenceID {
            get {
                return this.ISTReferenceIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ISTReferenceIDField, value) != true)) {
                    this.ISTReferenceIDField = value;
                    this.RaisePropertyChanged("ISTReferenceID");
                }
            }
        }

        /// <summary>
        /// PaymentMethod is a plain int with no mapping or validation in this class; any int is
        /// stored.
        /// </summary>
        public int PaymentMethod {
            get {
                return this.PaymentMethodField;
            }
            set {
                if ((this.PaymentMethodField.Equals(value) != true)) {
                    this.PaymentMethodField = value;
                    this.RaisePropertyChanged("PaymentMethod");
                }
            }
        }

        public Nullable<int> PaymentStatus {
            get {
                return this.PaymentStatusField;
            }
            set {
                if ((this.PaymentStatusField.Equals(value) != true)) {
                    this.PaymentStatusField = value;
                    this.RaisePropertyChanged("PaymentStatus");
                }
            }
        }

        /// <summary>
        /// For two non-null Nullable&lt;DateTime&gt; values the comparison again uses ticks only,
        /// so a Kind-only change does not replace the stored value.
        /// </summary>
        public Nullable<System.DateTime> PoxDate {
            get {
                return this.PoxDateField;
            }
            set {
                if ((this.PoxDateField.Equals(value) != true)) {
                    this.PoxDateField = value;
                    this.RaisePropertyChanged("PoxDate");
                }
            }
        }

        public string PromotionCode {
            get {
                return this.PromotionCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PromotionCodeField, value) != true)) {
                    this.PromotionCodeField = value;
                    this.RaisePropertyChanged("PromotionCode");
                }
            }
        }

        public System.DateTime PurchaseDate {
            get {
                return this.PurchaseDateField;
            }
            set {
                if ((this.PurchaseDateField.Equals(value) != true)) {
                    this.PurchaseDateField = value;
                    this.RaisePropertyChanged("PurchaseDate");
                }
            }
        }

        public string RefundCurrencyIsoCode {
            get {
                return this.RefundCurrencyIsoCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.RefundCurrencyIsoCodeField, value) != true)) {
                    this.RefundCurrencyIsoCodeField = value;
                    this.RaisePropertyChanged("RefundCurrencyIsoCode");
                }
            }
        }

        /// <summary>
        /// RefundRule is held as a nullable long only; nothing in this class looks it up or applies
        /// it.
        /// </summary>
        public Nullable<long> RefundRule {
            get {
                return this.RefundRuleField;
            }
            set {
                if ((this.RefundRuleField.Equals(value) != true)) {
                    this.RefundRuleField = value;
                    this.RaisePropertyChanged("RefundRule");
                }
            }
        }

        /// <summary>
        /// Holds only an id. Setting it does not change Active or any other field of this record.
        /// </summary>
        public Nullable<long> ReplacedByTransactionID {
            get {
                return this.ReplacedByTransactionIDField;
            }
            set {
                if ((this.ReplacedByTransactionIDField.Equals(value) != true)) {
                    this.ReplacedByTransactionIDField = value;
                    this.RaisePropertyChanged("ReplacedByTransactionID");
                }
            }
        }

        public Nullable<long> ServiceID {
            get {
                return this.ServiceIDField;
            }
            set {
                if ((this.ServiceIDField.Equals(value) != true)) {
                    this.ServiceIDField = value;
                    this.RaisePropertyChanged("ServiceID");
                }
            }
        }

        public Nullable<long> ShopCode {
            get {
                return this.ShopCodeField;
            }
            set {
                if ((this.ShopCodeField.Equals(value) != true)) {
                    this.ShopCodeField = value;
                    this.RaisePropertyChanged("ShopCode");
                }
            }
        }

        public Nullable<int> ShopCountryNumIsoCode {
            get {
                return this.ShopCountryNumIsoCodeField;
            }
            set {
                if ((this.ShopCountryNumIsoCodeField.Equals(value) != true)) {
                    this.ShopCountryNumIsoCodeField = value;
                    this.RaisePropertyChanged("ShopCountryNumIsoCode");
                }
            }
        }

        /// <summary>
        /// Like other plain value setters, assigning 0 to a record whose ShopID was never set is a
        /// no-op and raises no event.
        /// </summary>
        public long ShopID {
            get {
                return this.ShopIDField;
            }
            set {
                if ((this.ShopIDField.Equals(value) != true)) {
                    this.ShopIDField = value;
                    this.RaisePropertyChanged("ShopID");
                }
            }
        }

        public string ShopInvoiceNumber {
            get {
                return this.ShopInvoiceNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ShopInvoiceNumberField, value) != true)) {
                    this.ShopInvoiceNumberField = value;
                    this.RaisePropertyChanged("ShopInvoiceNumber");
                }
            }
        }

        public Nullable<long> ShopOperatorID {
            get {
                return this.ShopOperatorIDField;
            }
            set {
                if ((this.ShopOperatorIDField.Equals(value) != true)) {
                    this.ShopOperatorIDField = value;
                    this.RaisePropertyChanged("ShopOperatorID");
                }
            }
        }

        public string StoreTransactionNumber {
            get {
                return this.StoreTransactionNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.StoreTransactionNumberField, value) != true)) {
                    this.StoreTransactionNumberField = value;
                    this.RaisePropertyChanged("StoreTransactionNumber");
                }
            }
        }

        /// <summary>
        /// Only stored; no property here compares it with the current time or marks the record
        /// expired.
        /// </summary>
        public Nullable<System.DateTime> TFSTransactionExpirationDate {
            get {
                return this.TFSTransactionExpirationDateField;
            }
            set {
                if ((this.TFSTransactionExpirationDateField.Equals(value) != true)) {
                    this.TFSTransactionExpirationDateField = value;
                    this.RaisePropertyChanged("TFSTransactionExpirationDate");
                }
            }
        }

        public Nullable<int> TFSTransactionType {
            get {
                return this.TFSTransactionTypeField;
            }
            set {
                if ((this.TFSTransactionTypeField.Equals(value) != true)) {
                    this.TFSTransactionTypeField = value;
                    this.RaisePropertyChanged("TFSTransactionType");
                }
            }
        }

        /// <summary>
        /// Stored as given, even when empty; the reference comparison decides whether
        /// PropertyChanged fires.
        /// </summary>
        public string Token {
            get {
                return this.TokenField;
            }
            set {
                if ((object.ReferenceEquals(this.TokenField, value) != true)) {
                    this.TokenField = value;
                    this.RaisePropertyChanged("Token");
                }
            }
        }

        public Nullable<int> TokenType {
            get {
                return this.TokenTypeField;
            }
            set {
                if ((this.TokenTypeField.Equals(value) != true)) {
                    this.TokenTypeField = value;
                    this.RaisePropertyChanged("TokenType");
                }
            }
        }

        /// <summary>
        /// TotalDebitAmount is a plain decimal, while DebitAmount further down is a separate
        /// nullable decimal; the two are never synchronised here.
        /// </summary>
        public decimal TotalDebitAmount {
            get {
                return this.TotalDebitAmountField;
            }
            set {
                if ((this.TotalDebitAmountField.Equals(value) != true)) {
                    this.TotalDebitAmountField = value;
                    this.RaisePropertyChanged("TotalDebitAmount");
                }
            }
        }

        public decimal TotalDebitFee {
            get {
                return this.TotalDebitFeeField;
            }
            set {
                if ((this.TotalDebitFeeField.Equals(value) != true)) {
                    this.TotalDebitFeeField = value;
                    this.RaisePropertyChanged("TotalDebitFee");
                }
            }
        }

        public decimal TotalGrossAmount {
            get {
                return this.TotalGrossAmountField;
            }
            set {
                if ((this.TotalGrossAmountField.Equals(value) != true)) {
                    this.TotalGrossAmountField = value;
                    this.RaisePropertyChanged("TotalGrossAmount");
                }
            }
        }

        public decimal TotalNetAmount {
            get {
                return this.TotalNetAmountField;
            }
            set {
                if ((this.TotalNetAmountField.Equals(value) != true)) {
                    this.TotalNetAmountField = value;
                    this.RaisePropertyChanged("TotalNetAmount");
                }
            }
        }

        public decimal TotalRefundAmount {
            get {
                return this.TotalRefundAmountField;
            }
            set {
                if ((this.TotalRefundAmountField.Equals(value) != true)) {
                    this.TotalRefundAmountField = value;
                    this.RaisePropertyChanged("TotalRefundAmount");
                }
            }
        }

        public decimal TotalVatAmount {
            get {
                return this.TotalVatAmountField;
            }
            set {
                if ((this.TotalVatAmountField.Equals(value) != true)) {
                    this.TotalVatAmountField = value;
                    this.RaisePropertyChanged("TotalVatAmount");
                }
            }
        }

        public string TourGuideNumber {
            get {
                return this.TourGuideNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.TourGuideNumberField, value) != true)) {
                    this.TourGuideNumberField = value;
                    this.RaisePropertyChanged("TourGuideNumber");
                }
            }
        }

        public Nullable<long> TouristID {
            get {
                return this.TouristIDField;
            }
            set {
                if ((this.TouristIDField.Equals(value) != true)) {
                    this.TouristIDField = value;
                    this.RaisePropertyChanged("TouristID");
                }
            }
        }

        /// <summary>
        /// Stored as an int flag only; no rounding is performed anywhere in this class.
        /// </summary>
        public int VATRoundingPerRow {
            get {
                return this.VATRoundingPerRowField;
            }
            set {
                if ((this.VATRoundingPerRowField.Equals(value) != true)) {
                    this.VATRoundingPerRowField = value;
                    this.RaisePropertyChanged("VATRoundingPerRow");
                }
            }
        }

        public string VoidReason {
            get {
                return this.VoidReasonField;
            }
            set {
                if ((object.ReferenceEquals(this.VoidReasonField, value) != true)) {
                    this.VoidReasonField = value;
                    this.RaisePropertyChanged("VoidReason");
                }
            }
        }

        /// <summary>
        /// Nothing in the setters updates UpdateDate automatically when other properties change;
        /// callers must set it themselves.
        /// </summary>
        public System.DateTime UpdateDate {
            get {
                return this.UpdateDateField;
            }
            set {
                if ((this.UpdateDateField.Equals(value) != true)) {
                    this.UpdateDateField = value;
                    this.RaisePropertyChanged("UpdateDate");
                }
            }
        }

        /// <summary>
        /// Compared by reference. Changing properties inside the existing detail object raises
        /// nothing here; only assigning a different instance, or null, does.
        /// </summary>
        public TFSTransactionDetail TFSTransactionDetail {
            get {
                return this.TFSTransactionDetailField;
            }
            set {
                if ((object.ReferenceEquals(this.TFSTransactionDetailField, value) != true)) {
                    this.TFSTransactionDetailField = value;
                    this.RaisePropertyChanged("TFSTransactionDetail");
                }
            }
        }

        public Nullable<long> TFSRefundTransactionID {
            get {
                return this.TFSRefundTransactionIDField;
            }
            set {
                if ((this.TFSRefundTransactionIDField.Equals(value) != true)) {
                    this.TFSRefundTransactionIDField = value;
                    this.RaisePropertyChanged("TFSRefundTransactionID");
                }
            }
        }

        /// <summary>
        /// Array setters compare references. Replacing elements inside the current array, or
        /// assigning the same array instance again after editing it, raises no PropertyChanged.
        /// </summary>
        public TFSTransactionExtInfo[] TFSTransactionExtInfo {
            get {
                return this.TFSTransactionExtInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.TFSTransactionExtInfoField, value) != true)) {
                    this.TFSTransactionExtInfoField = value;
                    this.RaisePropertyChanged("TFSTransactionExtInfo");
                }
            }
        }

        /// <summary>
        /// Assigning null clears the refund rows and raises the event if an array was stored
        /// before.
        /// </summary>
        public TFSTransactionRow[] TFSTransactionRefundRow {
            get {
                return this.TFSTransactionRefundRowField;
            }
            set {
                if ((object.ReferenceEquals(this.TFSTransactionRefundRowField, value) != true)) {
                    this.TFSTransactionRefundRowField = value;
                    this.RaisePropertyChanged("TFSTransactionRefundRow");
                }
            }
        }

        /// <summary>
        /// Independent of IssuingDate; setting either one leaves the other untouched.
        /// </summary>
        public Nullable<System.DateTime> IssuingDateUTC {
            get {
                return this.IssuingDateUTCField;
            }
            set {
                if ((this.IssuingDateUTCField.Equals(value) != true)) {
                    this.IssuingDateUTCField = value;
                    this.RaisePropertyChanged("IssuingDateUTC");
                }
            }
        }

        /// <summary>
        /// Document array stored by reference; callers that keep the array they assigned can still
        /// change its contents afterwards without notifying anyone.
        /// </summary>
        public TFSDocument[] TFSTransactionDocument {
            get {
                return this.TFSTransactionDocumentField;
            }
            set {
                if ((object.ReferenceEquals(this.TFSTransactionDocumentField, value) != true)) {
                    this.TFSTransactionDocumentField = value;
                    this.RaisePropertyChanged("TFSTransactionDocument");
                }
            }
        }

        /// <summary>
        /// Backs the same field as TFSTransactionRowI; setting here raises PropertyChanged, while
        /// setting through TFSTransactionRowI does not.
        /// </summary>
        public TFSTransactionRow[] TFSTransactionRow {
            get {
                return this.TFSTransactionRowField;
            }
            set {
                if ((object.ReferenceEquals(this.TFSTransactionRowField, value) != true)) {
                    this.TFSTransactionRowField = value;
                    this.RaisePropertyChanged("TFSTransactionRow");
                }
            }
        }

        public Nullable<System.DateTime> PurchaseDateUTC {
            get {
                return this.PurchaseDateUTCField;
            }
            set {
                if ((this.PurchaseDateUTCField.Equals(value) != true)) {
                    this.PurchaseDateUTCField = value;
                    this.RaisePropertyChanged("PurchaseDateUTC");
                }
            }
        }

        public Nullable<System.DateTime> PoxDateUTC {
            get {
                return this.PoxDateUTCField;
            }
            set {
                if ((this.PoxDateUTCField.Equals(value) != true)) {
                    this.PoxDateUTCField = value;
                    this.RaisePropertyChanged("PoxDateUTC");
                }
            }
        }

        /// <summary>
        /// Same reference-compare pattern as the other string properties, written in a different
        /// brace layout.
        /// </summary>
        public string RefundKeyID
        {
            get
            {
                return this.RefundKeyIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RefundKeyIDField, value) != true))
                {
                    this.RefundKeyIDField = value;
                    this.RaisePropertyChanged("RefundKeyID");
                }
            }
        }

        public string DebitKeyID
        {
            get
            {
                return this.DebitKeyIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DebitKeyIDField, value) != true))
                {
                    this.DebitKeyIDField = value;
                    this.RaisePropertyChanged("DebitKeyID");
                }
            }
        }

        public string CreatorTrait
        {
            get
            {
                return this.CreatorTraitField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CreatorTraitField, value) != true))
                {
                    this.CreatorTraitField = value;
                    this.RaisePropertyChanged("CreatorTrait");
                }
            }
        }

        public string ApprovalSetID
        {
            get
            {
                return this.ApprovalSetIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ApprovalSetIDField, value) != true))
                {
                    this.ApprovalSetIDField = value;
                    this.RaisePropertyChanged("ApprovalSetID");
                }
            }
        }

        /// <summary>
        /// A nullable int rather than a bool, so callers can tell null apart from 0 and any other
        /// number.
        /// </summary>
        public Nullable<int> RefundMutable
        {
            get
            {
                return this.RefundMutableField;
            }
            set
            {
                if ((this.RefundMutableField.Equals(value) != true))
                {
                    this.RefundMutableField = value;
                    this.RaisePropertyChanged("RefundMutable");
                }
            }
        }

        /// <summary>
        /// Also a nullable int; the class sets no meaning for values other than those callers
        /// assign.
        /// </summary>
        public Nullable<int> IsIdentityChecked
        {
            get
            {
                return this.IsIdentityCheckedField;
            }
            set
            {
                if ((this.IsIdentityCheckedField.Equals(value) != true))
                {
                    this.IsIdentityCheckedField = value;
                    this.RaisePropertyChanged("IsIdentityChecked");
                }
            }
        }

        public string LoyaltyCardId
        {
            get
            {
                return this.LoyaltyCardIdField;
            }
            set
            {
                if ((object.ReferenceEquals(this.LoyaltyCardIdField, value) != true))
                {
                    this.LoyaltyCardIdField = value;
                    this.RaisePropertyChanged("LoyaltyCardId");
                }
            }
        }

        public string MNAID
        {
            get
            {
                return this.MNAIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.MNAIDField, value) != true))
                {
                    this.MNAIDField = value;
                    this.RaisePropertyChanged("MNAID");
                }
            }
        }

        public string SaleAssistantCode
        {
            get
            {
                return this.SaleAssistantCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SaleAssistantCodeField, value) != true))
                {
                    this.SaleAssistantCodeField = value;
                    this.RaisePropertyChanged("SaleAssistantCode");
                }
            }
        }

        public string CASReferenceID
        {
            get
            {
                return this.CASReferenceIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CASReferenceIDField, value) != true))
                {
                    this.CASReferenceIDField = value;
                    this.RaisePropertyChanged("CASReferenceID");
                }
            }
        }

        /// <summary>
        /// No range is enforced; any int or null is stored.
        /// </summary>
        public Nullable<int> RiskScore
        {
            get
            {
                return this.RiskScoreField;
            }
            set
            {
                if ((this.RiskScoreField.Equals(value) != true))
                {
                    this.RiskScoreField = value;
                    this.RaisePropertyChanged("RiskScore");
                }
            }
        }

        public int Version
        {
            get
            {
                return this.VersionField;
            }
            set
            {
                if ((this.VersionField.Equals(value) != true))
                {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }

        public Nullable<decimal> TotalExportGrossAmount
        {
            get
            {
                return this.TotalExportGrossAmountField;
            }
            set
            {
                if ((this.TotalExportGrossAmountField.Equals(value) != true))
                {
                    this.TotalExportGrossAmountField = value;
                    this.RaisePropertyChanged("TotalExportGrossAmount");
                }
            }
        }

        /// <summary>
        /// Equals on an enum compares the underlying numeric values, so assigning the value already
        /// stored raises no event.
        /// </summary>
        public AutorefundStatus AutorefundStatus
        {
            get
            {
                return this.AutorefundStatusField;
            }
            set
            {
                if ((this.AutorefundStatusField.Equals(value) != true))
                {
                    this.AutorefundStatusField = value;
                    this.RaisePropertyChanged("AutorefundStatus");
                }
            }
        }

        /// <summary>
        /// Nullable&lt;bool&gt; has three states; assigning false to a null field counts as a
        /// change and raises the event.
        /// </summary>
        public Nullable<bool> IsAutorefundable
        {
            get
            {
                return this.IsAutorefundableField;
            }
            set
            {
                if ((this.IsAutorefundableField.Equals(value) != true))
                {
                    this.IsAutorefundableField = value;
                    this.RaisePropertyChanged("IsAutorefundable");
                }
            }
        }

        /// <summary>
        /// Only a stored value; setting IsAutorefundable does not stamp this time.
        /// </summary>
        public Nullable<System.DateTime> AutorefundableTimestamp
        {
            get
            {
                return this.AutorefundableTimestampField;
            }
            set
            {
                if ((this.AutorefundableTimestampField.Equals(value) != true))
                {
                    this.AutorefundableTimestampField = value;
                    this.RaisePropertyChanged("AutorefundableTimestamp");
                }
            }
        }

        public string AutorefundReferenceID
        {
            get
            {
                return this.AutorefundReferenceIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AutorefundReferenceIDField, value) != true))
                {
                    this.AutorefundReferenceIDField = value;
                    this.RaisePropertyChanged("AutorefundReferenceID");
                }
            }
        }

        public Nullable<long> TouristMembershipID
        {
            get
            {
                return this.TouristMembershipIDField;
            }
            set
            {
                if ((this.TouristMembershipIDField.Equals(value) != true))
                {
                    this.TouristMembershipIDField = value;
                    this.RaisePropertyChanged("TouristMembershipID");
                }
            }
        }

        public Nullable<bool> TouristMembershipIsElectronicTFS
        {
            get
            {
                return this.TouristMembershipIsElectronicTFSField;
            }
            set
            {
                if ((this.TouristMembershipIsElectronicTFSField.Equals(value) != true))
                {
                    this.TouristMembershipIsElectronicTFSField = value;
                    this.RaisePropertyChanged("TouristMembershipIsElectronicTFS");
                }
            }
        }

        /// <summary>
        /// Separate from TotalDebitAmount; no property keeps the two in step.
        /// </summary>
        public Nullable<decimal> DebitAmount
        {
            get
            {
                return this.DebitAmountField;
            }
            set
            {
                if ((this.DebitAmountField.Equals(value) != true))
                {
                    this.DebitAmountField = value;
                    this.RaisePropertyChanged("DebitAmount");
                }
            }
        }

        public Nullable<decimal> TotalPayment
        {
            get
            {
                return this.TotalPaymentField;
            }
            set
            {
                if ((this.TotalPaymentField.Equals(value) != true))
                {
                    this.TotalPaymentField = value;
                    this.RaisePropertyChanged("TotalPayment");
                }
            }
        }

        /// <summary>
        /// Stored as given; no total is reduced by this amount inside this class.
        /// </summary>
        public Nullable<decimal> VatOffDiscount
        {
            get
            {
                return this.VatOffDiscountField;
            }
            set
            {
                if ((this.VatOffDiscountField.Equals(value) != true))
                {
                    this.VatOffDiscountField = value;
                    this.RaisePropertyChanged("VatOffDiscount");
                }
            }
        }

        /// <summary>
        /// Enum compared through Equals like AutorefundStatus; its default is the enum's zero
        /// value.
        /// </summary>
        public WhoDebitsTravellerFeeVATAmount WhoDebitsTravellerFeeVATAmount
        {
            get
            {
                return this.WhoDebitsTravellerFeeVATAmountField;
            }
            set
            {
                if ((this.WhoDebitsTravellerFeeVATAmountField.Equals(value) != true))
                {
                    this.WhoDebitsTravellerFeeVATAmountField = value;
                    this.RaisePropertyChanged("WhoDebitsTravellerFeeVATAmount");
                }
            }
        }

        /// <summary>
        /// The four TravellerFee values are independent nullables; the class never computes gross
        /// from net plus VAT or the reverse.
        /// </summary>
        public Nullable<decimal> TravellerFeeGrossAmount
        {
            get
            {
                return this.TravellerFeeGrossAmountField;
            }
            set
            {
                if ((this.TravellerFeeGrossAmountField.Equals(value) != true))
                {
                    this.TravellerFeeGrossAmountField = value;
                    this.RaisePropertyChanged("TravellerFeeGrossAmount");
                }
            }
        }

        public Nullable<decimal> TravellerFeeNetAmount
        {
            get
            {
                return this.TravellerFeeNetAmountField;
            }
            set
            {
                if ((this.TravellerFeeNetAmountField.Equals(value) != true))
                {
                    this.TravellerFeeNetAmountField = value;
                    this.RaisePropertyChanged("TravellerFeeNetAmount");
                }
            }
        }

        public Nullable<decimal> TravellerFeeVATAmount
        {
            get
            {
                return this.TravellerFeeVATAmountField;
            }
            set
            {
                if ((this.TravellerFeeVATAmountField.Equals(value) != true))
                {
                    this.TravellerFeeVATAmountField = value;
                    this.RaisePropertyChanged("TravellerFeeVATAmount");
                }
            }
        }

        /// <summary>
        /// Last notifying property; everything after it either manages the event or bypasses it.
        /// </summary>
        public Nullable<decimal> TravellerFeeVATRate
        {
            get
            {
                return this.TravellerFeeVATRateField;
            }
            set
            {
                if ((this.TravellerFeeVATRateField.Equals(value) != true))
                {
                    this.TravellerFeeVATRateField = value;
                    this.RaisePropertyChanged("TravellerFeeVATRate");
                }
            }
        }

        /// <summary>
        /// Holds the combined delegate for every subscriber; null when no one is subscribed.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized on an instance accessor locks on this object. Concurrent subscribe and
            // unsubscribe calls therefore cannot lose each other's updates, and any outside code
            // that locks the same instance will contend with them.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns a new delegate and never changes the existing
                // invocation list. Combining with a null field simply returns the added handler.
                this.propertyChangedField = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this.propertyChangedField, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove takes out the last matching occurrence of the handler. Removing
                // a handler that is not attached leaves the field unchanged; removing the only one
                // leaves null.
                this.propertyChangedField = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this.propertyChangedField, value)));
            }
        }

        /// <summary>
        /// Protected so that a derived type can raise the same event for its own members.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check. An unsubscribe on another
            // thread between the check and the call then cannot turn the reference null, because
            // delegates are immutable and the local keeps the list that was current.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null))
            {
                // Handlers run synchronously on the thread that called the setter, after the field
                // was stored. If a handler throws, the exception reaches the setter's caller while
                // the new value stays in place.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// XmlIgnore keeps these interface views out of XML serialization, so each value is written
        /// once, under its concrete property.
        /// </summary>
        [XmlIgnore]
        public ITFSTransactionDetail TFSTransactionDetailI
        {
            // Returns the stored object itself, not a copy, seen through the interface.
            get { return this.TFSTransactionDetailField; }
            // The as cast yields null for any ITFSTransactionDetail that is not a
            // TFSTransactionDetail, so assigning another implementation clears the detail. No
            // PropertyChanged is raised either way.
            set { this.TFSTransactionDetailField = value as TFSTransactionDetail; }
        }

        [XmlIgnore]
        public ITFSTransactionExtInfo[] TFSTransactionExtInfoI
        {
            // Returns the stored array itself through array covariance. Writing an element of a
            // different ITFSTransactionExtInfo type into that array throws
            // ArrayTypeMismatchException.
            get { return this.TFSTransactionExtInfoField; }
            set {
                // A null value is ignored and the previous array stays, so this property cannot
                // clear the field; assigning null to TFSTransactionExtInfo does that.
                if (!Equals(value, null))
                {
                    // Copies the input into a list, passes each element through
                    // Converter.ConvertTFSTransactionExtInfo in order, and stores the result as a
                    // new array. Example: three input items give a new three-element array; an
                    // empty input gives an empty array. No PropertyChanged is raised.
                    this.TFSTransactionExtInfoField = new List<ITFSTransactionExtInfo>(value).ConvertAll(Converter.ConvertTFSTransactionExtInfo).ToArray();
                }
            }
        }

        [XmlIgnore]
        public ITFSTransactionRow[] TFSTransactionRowI
        {
            // Same covariant view as the ext-info getter, with the same ArrayTypeMismatchException
            // risk when writing elements.
            get { return this.TFSTransactionRowField; }
            set {
                // As above, null is skipped, leaving any existing rows in place.
                if (!Equals(value, null))
                {
                    // Each row is converted through Converter.ConvertTFSTransactionRow into a new
                    // array that replaces the old one. TFSTransactionRefundRowField is not
                    // touched, and no event is raised.
                    this.TFSTransactionRowField = new List<ITFSTransactionRow>(value).ConvertAll(Converter.ConvertTFSTransactionRow).ToArray();
                }
            }
        }

        /// <summary>
        /// Explicit interface implementation: callers holding an ITFSTransaction see a plain int,
        /// while callers holding the class see the nullable property. Reading through the interface
        /// returns 0 whenever the field holds no value. Setting through the interface always stores
        /// a value and raises no PropertyChanged.
        /// </summary>
        int ITFSTransaction.DocIdentifierChequeID
        {
            // A record whose DocIdentifierChequeID was never set, or was set to null, reads as
            // the default int through ITFSTransaction.
            get { return DocIdentifierChequeIDField.GetValueOrDefault(); }
            set { DocIdentifierChequeIDField = value; }
        }

        /// <summary>
        /// Plain store with no comparison and no notification; bindings do not hear about changes.
        /// </summary>
        public string HashContext
        {
            get { return this.HashContextField; }
            set { this.HashContextField = value; }
        }

        /// <summary>
        /// Same plain pattern as HashContext; the class never derives it from HashContext or any
        /// other field.
        /// </summary>
        public string HashID
        {
            get { return this.HashIDField; }
            set { this.HashIDField = value; }
        }

        /// <summary>
        /// A long defaulting to 0, set directly with no change event, unlike the other status-like
        /// properties above.
        /// </summary>
        public long TFSTransactionStatusID
        {
            get { return this.TFSTransactionStatusIDField; }
            set { this.TFSTransactionStatusIDField = value; }
        }
    }
}
