/*
 * Defines serializable data carriers for refund cheques, shop, desk and issuing-centre
 * configuration, and void, reissue and tourist-eligibility requests and results. Most classes
 * expose each private field twice. A concrete-typed public property is the one XmlSerializer
 * writes. An interface-typed property marked XmlIgnore reads and writes the same field, because
 * XmlSerializer cannot handle interface-typed members. Those interface setters either downcast
 * with `as` or rebuild arrays through Converter, so values cross between the interface and
 * concrete views without copies kept in sync by hand. Apart from a few "was set" flags,
 * ShopData.GetShopInfo, ShopResponse.GetShopInfo and the ToString overrides, the classes only
 * store what they are given.
 */
using System;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Holds one cheque's data. XmlSerializer writes the concrete-typed properties, while RefundI,
    /// ShopI and TouristI give interface access to the same three fields. Nothing here validates or
    /// derives a value; every property is a plain read and write of its field.
    /// </summary>
    [Serializable]
    public class Cheque : ICheque
    {
        /// <summary>
        /// A field marked OptionalField may be missing from a stream read by runtime (binary)
        /// deserialization. It then keeps its default: null for references, zero for numbers,
        /// DateTime.MinValue for the dates.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private RefundDetails RefundField;

        [System.Runtime.Serialization.OptionalField]
        private TouristDetails TouristField;

        [System.Runtime.Serialization.OptionalField]
        private System.DateTime IssueDateField;

        [System.Runtime.Serialization.OptionalField]
        private string DocIdentifierDelimitedCodeField;

        [System.Runtime.Serialization.OptionalField]
        private string DocIdentifierNumericCodeField;

        [System.Runtime.Serialization.OptionalField]
        private long TransactionIDField;

        [System.Runtime.Serialization.OptionalField]
        private ShopData ShopField;

        [System.Runtime.Serialization.OptionalField]
        private string FreeTextField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopInvoiceNumberField;

        [System.Runtime.Serialization.OptionalField]
        private string TourGuideNumberField;

        [System.Runtime.Serialization.OptionalField]
        private PaymentInformation PaymentInfoField;

        [System.Runtime.Serialization.OptionalField]
        private string TransactionTypeField;

        [System.Runtime.Serialization.OptionalField]
        private Print PrintField;

        [System.Runtime.Serialization.OptionalField]
        private ExtInfo[] CustomParametersField;

        [System.Runtime.Serialization.OptionalField]
        private int ChequeIDField;

        [System.Runtime.Serialization.OptionalField]
        private System.DateTime PurchaseDateField;

        /// <summary>
        /// Unlike its neighbours, this field has no OptionalField, so runtime deserialization
        /// expects it to be present in the stream.
        /// </summary>
        private DetailedAmounts[] AmountsField;

        [System.Runtime.Serialization.OptionalField]
        private string StatusField;

        public string Status
        {
            get { return StatusField; }
            set { StatusField = value; }
        }

        /// <summary>
        /// Each array element is written as a DetailedAmount element inside the Amounts element,
        /// instead of an element named after the item type.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("DetailedAmount")]
        public DetailedAmounts[] Amounts
        {
            get { return AmountsField; }
            set { AmountsField = value; }
        }
        /// <summary>
        /// XmlIgnore keeps this value out of XML while the field still takes part in runtime
        /// serialization. Obsolete makes any caller get a compiler warning.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [Obsolete("NoLonger used in API")]
        public System.DateTime PurchaseDate
        {
            get { return PurchaseDateField; }
            set { PurchaseDateField = value; }
        }

        public ExtInfo[] CustomParameters
        {
            get { return CustomParametersField; }
            set { CustomParametersField = value; }
        }

        /// <summary>
        /// Excluded from XML in the same way as PurchaseDate. The field still travels through
        /// runtime serialization, defaulting to zero.
        /// </summary>
        [Obsolete("NoLonger used in API")]
        [System.Xml.Serialization.XmlIgnore()]
        public int ChequeID
        {
            get { return ChequeIDField; }
            set { ChequeIDField = value; }
        }

        /// <summary>
        /// Refund and RefundI share RefundField. This concrete-typed one is the property XML goes
        /// through.
        /// </summary>
        public RefundDetails Refund
        {
            get { return RefundField; }
            set { RefundField = value; }
        }

        public TouristDetails Tourist
        {
            get { return TouristField; }
            set { TouristField = value; }
        }

        public System.DateTime IssueDate
        {
            get { return IssueDateField; }
            set { IssueDateField = value; }
        }

        public string DocIdentifierDelimitedCode
        {
            get { return DocIdentifierDelimitedCodeField; }
            set { DocIdentifierDelimitedCodeField = value; }
        }

        public string DocIdentifierNumericCode
        {
            get { return DocIdentifierNumericCodeField; }
            set { DocIdentifierNumericCodeField = value; }
        }

        public long TransactionID
        {
            get { return TransactionIDField; }
            set { TransactionIDField = value; }
        }

        /// <summary>
        /// Shares ShopField with ShopI. XML writes the shop through this property as a ShopData.
        /// </summary>
        public ShopData Shop
        {
            get { return ShopField; }
            set { ShopField = value; }
        }

        public string FreeText
        {
            get { return FreeTextField; }
            set { FreeTextField = value; }
        }

        public string ShopInvoiceNumber
        {
            get { return ShopInvoiceNumberField; }
            set { ShopInvoiceNumberField = value; }
        }

        public string TourGuideNumber
        {
            get { return TourGuideNumberField; }
            set { TourGuideNumberField = value; }
        }
        public PaymentInformation PaymentInfo
        {
            get { return PaymentInfoField; }
            set { PaymentInfoField = value; }
        }

        public string TransactionType
        {
            get { return TransactionTypeField; }
            set { TransactionTypeField = value; }
        }

        public Print Print
        {
            get { return PrintField; }
            set { PrintField = value; }
        }

        /// <summary>
        /// The setter downcasts with `as`. Any IRefundDetails that is not a RefundDetails (or a
        /// subclass) is stored as null, replacing whatever was there. For example, assigning
        /// another implementation of the interface leaves both RefundI and Refund returning null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IRefundDetails RefundI
        {
            get { return RefundField; }
            set { RefundField = value as RefundDetails; }
        }

        /// <summary>
        /// Same `as` rule as RefundI. Only a ShopData survives assignment; any other IShopData
        /// clears Shop to null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IShopData ShopI
        {
            get { return ShopField; }
            set { ShopField = value as ShopData; }
        }

        /// <summary>
        /// Same `as` rule. Only a TouristDetails survives; any other ITouristDetails clears Tourist
        /// to null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ITouristDetails TouristI
        {
            get { return TouristField; }
            set { TouristField = value as TouristDetails; }
        }
    }

    /// <summary>
    /// Holds refund totals plus a per-VAT-rate breakdown. XmlType("Refund") gives the type the name
    /// Refund in XML. The totals are stored as given and are never computed from RefundPerVAT, so
    /// keeping them consistent is up to the caller.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("Refund")]
    public class RefundDetails : IRefundDetails
    {
        [System.Runtime.Serialization.OptionalField]
        private RefundPerVATRate[] RefundPerVATField;

        [System.Runtime.Serialization.OptionalField]
        private decimal TotalFeeAmountField;
        [System.Runtime.Serialization.OptionalField]
        private decimal TotalDebitAmountField;
        [System.Runtime.Serialization.OptionalField]
        private decimal TotalGrossAmountField;

        [System.Runtime.Serialization.OptionalField]
        private decimal TotalRefundAmountField;

        [System.Runtime.Serialization.OptionalField]
        private string RefundCurrencyCodeField;

        [System.Runtime.Serialization.OptionalField]
        private decimal AdminChargeField;
        [System.Runtime.Serialization.OptionalField]
        private VatOffResult VatOffField;

        /// <summary>
        /// The five totals from here down, and the TotalNetAmount flag, lack OptionalField. Runtime
        /// deserialization therefore expects them in the stream.
        /// </summary>
        private decimal TotalETAmountField;

        private decimal TotalICTAmountField;

        private decimal TotalTaxAmountField;

        private decimal TotalVATAmountField;

        private decimal TotalNetAmountField;

        /// <summary>
        /// Records whether TotalNetAmount was ever assigned, so a caller can tell an explicit zero
        /// from the default zero.
        /// </summary>
        private bool TotalNetAmountIsSetField;


        /// <summary>
        /// Kept for runtime serialization but excluded from XML. Obsolete flags remaining callers
        /// at compile time.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [Obsolete("NoLonger used in API")]
        public string RefundCurrencyCode
        {
            get { return RefundCurrencyCodeField; }
            set { RefundCurrencyCodeField = value; }
        }

        public decimal AdminCharge
        {
            get { return AdminChargeField; }
            set { AdminChargeField = value; }
        }

        public VatOffResult VatOff
        {
            get { return VatOffField; }
            set { VatOffField = value; }
        }

        public RefundPerVATRate[] RefundPerVAT
        {
            get { return RefundPerVATField; }
            set { RefundPerVATField = value; }
        }

        public decimal TotalFeeAmount
        {
            get { return TotalFeeAmountField; }
            set { TotalFeeAmountField = value; }
        }
        public decimal TotalDebitAmount
        {
            get { return TotalDebitAmountField; }
            set { TotalDebitAmountField = value; }
        }

        public decimal TotalGrossAmount
        {
            get { return TotalGrossAmountField; }
            set { TotalGrossAmountField = value; }
        }

        public decimal TotalRefundAmount
        {
            get { return TotalRefundAmountField; }
            set { TotalRefundAmountField = value; }
        }

        public decimal TotalETAmount
        {
            get { return TotalETAmountField; }
            set { TotalETAmountField = value; }
        }

        public decimal TotalICTAmount
        {
            get { return TotalICTAmountField; }
            set { TotalICTAmountField = value; }
        }

        public decimal TotalTaxAmount
        {
            get { return TotalTaxAmountField; }
            set { TotalTaxAmountField = value; }
        }
        /// <summary>
        /// The getter returns the concrete RefundPerVATRate array typed as an interface array,
        /// through array covariance. It is the same array, so storing a different IRefundPerVATRate
        /// implementation into one of its slots throws ArrayTypeMismatchException.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IRefundPerVATRate[] RefundPerVATI
        {
            get { return RefundPerVATField; }
            set
            {
                // A null assignment is ignored and the previous array stays; to clear it, set
                // RefundPerVAT to null instead. Otherwise every element passes through
                // Converter.ConvertRefundPerVATRate into a new array in the same order. For
                // example, three interface items become a fresh three-element RefundPerVATRate
                // array.
                if (value != null)
                    RefundPerVATField = new List<IRefundPerVATRate>(value).ConvertAll(Converter.ConvertRefundPerVATRate).ToArray();
            }
        }

        /// <summary>
        /// Excluded from XML; the value exists only in memory and in runtime serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public decimal TotalVATAmount
        {
            get { return TotalVATAmountField; }
            set { TotalVATAmountField = value; }
        }

        /// <summary>
        /// Excluded from XML like TotalVATAmount. The getter returns the stored value whether or
        /// not TotalNetAmountIsSet is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public decimal TotalNetAmount
        {
            get
            {
                return TotalNetAmountField;
            }
            set
            {
                TotalNetAmountField = value;
                // The flag is raised for any value, zero included. Assigning TotalNetAmount = 0
                // therefore makes TotalNetAmountIsSet true while the amount reads the same as an
                // unset one.
                TotalNetAmountIsSetField = true;
            }
        }

        /// <summary>
        /// The flag can be written directly. Setting it to false after an assignment lowers only
        /// the flag, and the stored TotalNetAmount value stays.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool TotalNetAmountIsSet
        {
            get { return TotalNetAmountIsSetField; }
            set { TotalNetAmountIsSetField = value; }
        }
    }

    /// <summary>
    /// Carries four of the same values Cheque has: FreeText, PurchaseDate, TourGuideNumber and
    /// ShopInvoiceNumber. Here PurchaseDate is neither obsolete nor excluded, so it is written to
    /// XML.
    /// </summary>
    [Serializable()]
    public class AdditionalData : IAdditionalData
    {
        [System.Runtime.Serialization.OptionalField]
        private string FreeTextField;

        [System.Runtime.Serialization.OptionalField]
        private System.DateTime PurchaseDateField;

        [System.Runtime.Serialization.OptionalField]
        private string TourGuideNumberField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopInvoiceNumberField;

        public string FreeText
        {
            get { return FreeTextField; }
            set { FreeTextField = value; }
        }

        public System.DateTime PurchaseDate
        {
            get { return PurchaseDateField; }
            set { PurchaseDateField = value; }
        }

        public string TourGuideNumber
        {
            get { return TourGuideNumberField; }
            set { TourGuideNumberField = value; }
        }

        public string ShopInvoiceNumber
        {
            get { return ShopInvoiceNumberField; }
            set { ShopInvoiceNumberField = value; }
        }
    }

    #region Shop
    /// <summary>
    /// Shop configuration serialized under the XML type name Shop. It implements no interface and
    /// has no interface-typed accessors. Its VAT rates are plain decimals, unlike the VATRate
    /// objects in DeskConfiguration.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Shop")]
    public class ShopType
    {
        [System.Runtime.Serialization.OptionalField]
        private Service[] ServicesField;

        [System.Runtime.Serialization.OptionalField]
        private decimal[] VATRatesField;

        [System.Runtime.Serialization.OptionalField]
        private ShopData DetailsField;

        [System.Runtime.Serialization.OptionalField]
        private Good[] GoodsField;

        [System.Runtime.Serialization.OptionalField]
        private LogicalBlock[] LogicalBlocksField;

        [System.Runtime.Serialization.OptionalField]
        private Desk DeskField;

        [System.Runtime.Serialization.OptionalField]
        private VatOffConfiguration VatOffField;


        public Desk Desk
        {
            get { return this.DeskField; }
            set { this.DeskField = value; }
        }

        public VatOffConfiguration VatOff
        {
            get { return this.VatOffField; }
            set { this.VatOffField = value; }
        }

        public Service[] Services
        {
            get { return this.ServicesField; }
            set { this.ServicesField = value; }
        }

        /// <summary>
        /// The property name VatRates, not the field name VATRatesField, is what XmlSerializer uses
        /// for the element.
        /// </summary>
        public decimal[] VatRates
        {
            get { return this.VATRatesField; }
            set { this.VATRatesField = value; }
        }
        public ShopData Details
        {
            get { return this.DetailsField; }
            set { this.DetailsField = value; }
        }
        public Good[] Goods
        {
            get { return this.GoodsField; }
            set { this.GoodsField = value; }
        }

        public LogicalBlock[] LogicalBlocks
        {
            get { return this.LogicalBlocksField; }
            set { this.LogicalBlocksField = value; }
        }
    }
    #endregion

    /// <summary>
    /// Serialized under the XML type name Configuration. None of its fields is marked
    /// OptionalField, so runtime deserialization expects all three.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("Configuration")]
    public class IssuingCenter : IIssuingCenter
    {
        private string IDField;

        private string NameField;

        /// <summary>
        /// Backing list shared by Shops and ShopConfigurations. Both properties read and replace
        /// this one field.
        /// </summary>
        private System.Collections.Generic.List<IShopResponse> ShopsField;



        /// <summary>
        /// XmlSerializer can't write a list of an interface type; ShopConfigurations carries it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<IShopResponse> Shops
        {
            get { return this.ShopsField; }
            set { this.ShopsField = value; }
        }

        /// <summary>
        /// Shops as XML: each shop is written as a ShopConfiguration element under Shops.
        /// </summary>
        [System.Xml.Serialization.XmlArray("Shops")]
        [System.Xml.Serialization.XmlArrayItemAttribute("ShopConfiguration")]
        public ShopResponse[] ShopConfigurations
        {
            // Builds a new array on every read by casting each list element to ShopResponse. A
            // null element stays null, and an element of any other IShopResponse implementation
            // throws InvalidCastException. Editing the returned array does not change Shops;
            // assign the property back to store changes.
            get { return this.ShopsField == null ? null : this.ShopsField.ConvertAll(s => (ShopResponse)s).ToArray(); }
            // The setter copies the array's elements into a new list, so later edits to the passed
            // array do not reach Shops. Assigning null sets Shops to null.
            set { this.ShopsField = value == null ? null : new System.Collections.Generic.List<IShopResponse>(value); }
        }

        public string Name
        {
            get { return NameField; }
            set { NameField = value; }
        }

        /// <summary>
        /// Exposes IDField under the name IssuingCenterId, which is also the XML element name.
        /// </summary>
        public string IssuingCenterId
        {
            get { return IDField; }
            set { IDField = value; }
        }
    }

    /// <summary>
    /// Full shop and desk record, including identifiers, names, address, country code, VAT
    /// registration number and a 24-hour flag. GetShopInfo extracts the identity subset as a
    /// separate object.
    /// </summary>
    [Serializable()]
    public class ShopData : IShopData
    {
        [System.Runtime.Serialization.OptionalField]
        private string ShopLegacyIDField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopZipField;

        [System.Runtime.Serialization.OptionalField]
        private long ShopIDField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopName2Field;

        [System.Runtime.Serialization.OptionalField]
        private string DeskLegacyIDField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopName1Field;

        [System.Runtime.Serialization.OptionalField]
        private long DeskIDField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopCityField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopAddress2Field;

        [System.Runtime.Serialization.OptionalField]
        private int ShopCountryCodeField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopAddress1Field;

        [System.Runtime.Serialization.OptionalField]
        private string ShopCodeField;

        [System.Runtime.Serialization.OptionalField]
        private string VatRegNumberField;


        /// <summary>
        /// Unlike the other fields of this class, it has no OptionalField, so runtime
        /// deserialization expects it. XML writes it under the property name Is24HrShop.
        /// </summary>
        private bool is24hoursShop;

        public bool Is24HrShop
        {
            get { return this.is24hoursShop; }
            set { this.is24hoursShop = value; }
        }
        public string ShopLegacyID
        {
            get { return this.ShopLegacyIDField; }
            set { this.ShopLegacyIDField = value; }
        }

        public string ShopZip
        {
            get { return this.ShopZipField; }
            set { this.ShopZipField = value; }
        }

        public long ShopID
        {
            get { return this.ShopIDField; }
            set { this.ShopIDField = value; }
        }

        public string ShopName2
        {
            get { return this.ShopName2Field; }
            set { this.ShopName2Field = value; }
        }

        public string DeskLegacyID
        {
            get { return this.DeskLegacyIDField; }
            set { this.DeskLegacyIDField = value; }
        }

        public string ShopName1
        {
            get { return this.ShopName1Field; }
            set { this.ShopName1Field = value; }
        }

        public long DeskID
        {
            get { return this.DeskIDField; }
            set { this.DeskIDField = value; }
        }

        public string ShopCity
        {
            get { return this.ShopCityField; }
            set { this.ShopCityField = value; }
        }


        public string ShopAddress2
        {
            get { return this.ShopAddress2Field; }
            set { this.ShopAddress2Field = value; }
        }

        public int ShopCountryCode
        {
            get { return this.ShopCountryCodeField; }
            set { this.ShopCountryCodeField = value; }
        }

        public string ShopAddress1
        {
            get { return this.ShopAddress1Field; }
            set { this.ShopAddress1Field = value; }
        }

        public string ShopCode
        {
            get { return this.ShopCodeField; }
            set { this.ShopCodeField = value; }
        }

        public string VatRegNumber
        {
            get { return this.VatRegNumberField; }
            set { this.VatRegNumberField = value; }
        }

        /// <summary>
        /// Builds a new ShopInformation on every call, holding only the five identifying values:
        /// DeskID, DeskLegacyID, ShopCountryCode, ShopID and ShopLegacyID. Names, address, ShopCode
        /// and VatRegNumber are not carried over. Changing the result does not affect this
        /// ShopData.
        /// </summary>
        public IShopInformation GetShopInfo()
        {
            IShopInformation shopInfo = new ShopInformation();
            shopInfo.DeskID = this.DeskID;
            shopInfo.DeskLegacyID = this.DeskLegacyID;
            shopInfo.ShopCountryCode = this.ShopCountryCode;
            shopInfo.ShopID = this.ShopID;
            shopInfo.ShopLegacyID = this.ShopLegacyID;
            return shopInfo;
        }

        /// <summary>
        /// Joins code and first name with " - ". For example, ShopCode "S01" and ShopName1 "Main"
        /// give "S01 - Main". Concatenation treats a null part as empty, so a null name gives "S01
        /// - ".
        /// </summary>
        public override string ToString()
        {
            return this.ShopCode + " - " + this.ShopName1;
        }
    }

    /// <summary>
    /// Lighter shop entry with a ShopInformation plus code and first name. IssuingCenter writes
    /// instances of this class as its ShopConfiguration elements.
    /// </summary>
    [Serializable()]
    public class ShopResponse : IShopResponse
    {

        [System.Runtime.Serialization.OptionalField]
        private ShopInformation ShopInformationField;

        [System.Runtime.Serialization.OptionalField]
        private string ShopName1Field;

        [System.Runtime.Serialization.OptionalField]
        private string ShopCodeField;

        public ShopInformation ShopInformation
        {
            get { return this.ShopInformationField; }
            set { this.ShopInformationField = value; }
        }

        public string ShopName1
        {
            get { return this.ShopName1Field; }
            set { this.ShopName1Field = value; }
        }

        public string ShopCode
        {
            get { return this.ShopCodeField; }
            set { this.ShopCodeField = value; }
        }

        /// <summary>
        /// Returns the stored instance itself, possibly null, rather than building a copy as
        /// ShopData.GetShopInfo does. Edits to the result therefore change this ShopResponse.
        /// </summary>
        public ShopInformation GetShopInfo()
        {
            return ShopInformation;
        }

        /// <summary>
        /// Same "code - name" format as ShopData.ToString, with null parts rendered empty.
        /// </summary>
        public override string ToString()
        {
            return this.ShopCode + " - " + this.ShopName1;
        }
    }

    /// <summary>
    /// Carries a single parent shop identifier. It implements no interface and has no XML
    /// attributes beyond the defaults.
    /// </summary>
    [Serializable()]
    public class ShopRequest
    {
        [System.Runtime.Serialization.OptionalField]
        private long ParentShopIDField;

        public long ParentShopID
        {
            get { return ParentShopIDField; }
            set { ParentShopIDField = value; }
        }
    }

    /// <summary>
    /// One VAT rate's slice of a refund. The amounts are stored independently, and no relation
    /// between them is enforced. For example, NetAmount 100, VATAmount 24 and GrossAmount 130 are
    /// accepted as given.
    /// </summary>
    [Serializable()]
    public class RefundPerVATRate : IRefundPerVATRate
    {
        [System.Runtime.Serialization.OptionalField]
        private decimal NetAmountField;

        [System.Runtime.Serialization.OptionalField]
        private decimal VATAmountField;

        [System.Runtime.Serialization.OptionalField]
        private decimal GrossAmountField;

        [System.Runtime.Serialization.OptionalField]
        private decimal VatRateField;

        [System.Runtime.Serialization.OptionalField]
        private decimal RefundAmountField;

        public decimal NetAmount
        {
            get { return this.NetAmountField; }
            set { this.NetAmountField = value; }
        }

        public decimal VATAmount
        {
            get { return this.VATAmountField; }
            set { this.VATAmountField = value; }
        }

        public decimal GrossAmount
        {
            get { return this.GrossAmountField; }
            set { this.GrossAmountField = value; }
        }

        public decimal VatRate
        {
            get { return this.VatRateField; }
            set { this.VatRateField = value; }
        }

        public decimal RefundAmount
        {
            get { return this.RefundAmountField; }
            set { this.RefundAmountField = value; }
        }
    }

    /// <summary>
    /// Carries binary Content together with Encoding and MimeType labels as plain strings. Nothing
    /// here encodes, decodes or checks Content against them. Transaction identifiers and totals
    /// travel alongside the content.
    /// </summary>
    [Serializable()]
    public class MimeObject : IMimeObject
    {
        [System.Runtime.Serialization.OptionalField]
        private byte[] ContentField;

        [System.Runtime.Serialization.OptionalField]
        private string EncodingField;

        [System.Runtime.Serialization.OptionalField]
        private string MimeTypeField;

        [System.Runtime.Serialization.OptionalField]
        private string NumericDocIdentifierField;

        [System.Runtime.Serialization.OptionalField]
        private long TransactionIDField;

        [System.Runtime.Serialization.OptionalField]
        private decimal TotalGrossAmountField;

        [System.Runtime.Serialization.OptionalField]
        private decimal TotalRefundAmountField;

        public decimal TotalGrossAmount
        {
            get { return TotalGrossAmountField; }
            set { TotalGrossAmountField = value; }
        }
        public decimal TotalRefundAmount
        {
            get { return TotalRefundAmountField; }
            set { TotalRefundAmountField = value; }
        }


        public byte[] Content
        {
            get { return ContentField; }
            set { ContentField = value; }
        }

        public string Encoding
        {
            get { return EncodingField; }
            set { EncodingField = value; }
        }

        public string MimeType
        {
            get { return MimeTypeField; }
            set { MimeTypeField = value; }
        }

        public string NumericDocIdentifier
        {
            get { return NumericDocIdentifierField; }
            set { NumericDocIdentifierField = value; }
        }
        public long TransactionID
        {
            get { return TransactionIDField; }
            set { TransactionIDField = value; }
        }
    }

    /// <summary>
    /// Carries a total, a shop, a transaction identifier and a document identifier for a reissue
    /// request. ShopInfo and ShopI share one field.
    /// </summary>
    [System.Serializable()]
    public class ReIssueRequest : IReIssueRequest
    {
        [System.Runtime.Serialization.OptionalField]
        private decimal TotalGrossAmountField;

        [System.Runtime.Serialization.OptionalField]
        private ShopInformation ShopField;

        [System.Runtime.Serialization.OptionalField]
        private long TransactionIDField;

        /// <summary>
        /// Exposed publicly only as NumericDocIdentifier.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private string DocIdentifierField;

        public decimal TotalGrossAmount
        {
            get { return this.TotalGrossAmountField; }
            set { this.TotalGrossAmountField = value; }
        }


        public ShopInformation ShopInfo
        {
            get { return this.ShopField; }
            set { this.ShopField = value; }
        }

        public long TransactionID
        {
            get { return this.TransactionIDField; }
            set { this.TransactionIDField = value; }
        }

        public string NumericDocIdentifier
        {
            get { return this.DocIdentifierField; }
            set { this.DocIdentifierField = value; }
        }

        /// <summary>
        /// Excluded from XML. The setter's `as` stores only a ShopInformation; any other
        /// IShopInformation clears ShopInfo to null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IShopInformation ShopI
        {
            get { return this.ShopField; }
            set { this.ShopField = value as ShopInformation; }
        }
    }

    /// <summary>
    /// Two inputs: a shop country code and a card number prefix. Both default to 0 and null when
    /// not set.
    /// </summary>
    [System.Serializable()]
    public class TouristEligibleRequest : ITouristEligibleRequest
    {
        [System.Runtime.Serialization.OptionalField]
        private int ShopCountryCodeField;

        [System.Runtime.Serialization.OptionalField]
        private string CardNumberPrefixField;

        public int ShopCountryCode
        {
            get { return this.ShopCountryCodeField; }
            set { this.ShopCountryCodeField = value; }
        }

        public string CardNumberPrefix
        {
            get { return this.CardNumberPrefixField; }
            set { this.CardNumberPrefixField = value; }
        }
    }

    /// <summary>
    /// Pair of a tourist country code and an eligibility flag. The flag defaults to false when it
    /// is never set or is missing from a stream.
    /// </summary>
    [System.Serializable()]
    public class TouristEligibleData : ITouristEligibleData
    {

        [System.Runtime.Serialization.OptionalField]
        private int TouristCountryCodeField;

        [System.Runtime.Serialization.OptionalField]
        private bool IsTouristEligibleField;

        public int TouristCountryCode
        {
            get { return this.TouristCountryCodeField; }
            set { this.TouristCountryCodeField = value; }
        }

        public bool IsTouristEligible
        {
            get { return this.IsTouristEligibleField; }
            set { this.IsTouristEligibleField = value; }
        }
    }

    /// <summary>
    /// Several public properties share fields here. DocIdentifier and NumericDocIdentifier both use
    /// DocIdentifierField, and Shop, ShopInfo and ShopI all use ShopField.
    /// </summary>
    [System.Serializable()]
    public class VoidRequest : IVoidRequest
    {

        [System.Runtime.Serialization.OptionalField]
        private decimal TotalGrossAmountField;

        [System.Runtime.Serialization.OptionalField]
        private ShopInformation ShopField;

        [System.Runtime.Serialization.OptionalField]
        private long TransactionIDField;

        [System.Runtime.Serialization.OptionalField]
        private string DocIdentifierField;

        /// <summary>
        /// The obsolete name is excluded from XML, so the shared value is written once, under
        /// NumericDocIdentifier. Setting either property changes both.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [Obsolete("NoLonger used in API")]
        public string DocIdentifier
        {
            get { return this.DocIdentifierField; }
            set { this.DocIdentifierField = value; }
        }

        public decimal TotalGrossAmount
        {
            get { return this.TotalGrossAmountField; }
            set { this.TotalGrossAmountField = value; }
        }
        /// <summary>
        /// Obsolete alias of ShopInfo over the same field. XmlIgnore keeps the shop from being
        /// written twice.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [Obsolete("NoLonger used in API")]
        public ShopInformation Shop
        {
            get { return this.ShopField; }
            set { this.ShopField = value; }
        }

        public ShopInformation ShopInfo
        {
            get { return this.ShopField; }
            set { this.ShopField = value; }
        }

        public long TransactionID
        {
            get { return this.TransactionIDField; }
            set { this.TransactionIDField = value; }
        }
        public string NumericDocIdentifier
        {
            get { return this.DocIdentifierField; }
            set { this.DocIdentifierField = value; }
        }

        /// <summary>
        /// Same `as` rule as the other ShopI accessors: a non-ShopInformation value leaves Shop and
        /// ShopInfo null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IShopInformation ShopI
        {
            get { return this.ShopField; }
            set { this.ShopField = value as ShopInformation; }
        }
    }
    /// <summary>
    /// Outcome of a void request, with result code and message, amounts, void and issue dates, and
    /// identifiers. The dates read DateTime.MinValue when they are never set.
    /// </summary>
    [System.Serializable()]
    public class VoidResult : IVoidResult
    {

        [System.Runtime.Serialization.OptionalField]
        private string ResultMessageField;

        [System.Runtime.Serialization.OptionalField]
        private bool VoidSuccessfulField;

        [System.Runtime.Serialization.OptionalField]
        private int ResultCodeField;

        [System.Runtime.Serialization.OptionalField]
        private decimal TotalRefundAmountField;

        [System.Runtime.Serialization.OptionalField]
        private decimal TotalGrossAmountField;

        [System.Runtime.Serialization.OptionalField]
        private DateTime VoidDateField;

        [System.Runtime.Serialization.OptionalField]
        private DateTime IssueDateField;

        [System.Runtime.Serialization.OptionalField]
        private long TransactionIDField;

        [System.Runtime.Serialization.OptionalField]
        private string NumericDocIdentifierField;

        public string ResultMessage
        {
            get { return this.ResultMessageField; }
            set { this.ResultMessageField = value; }
        }

        /// <summary>
        /// Excluded from XML and obsolete. XML carries ResultCode and ResultMessage but not this
        /// flag, which still travels through runtime serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.Obsolete("NoLonger used in API")]
        public bool VoidSuccessful
        {
            get { return this.VoidSuccessfulField; }
            set { this.VoidSuccessfulField = value; }
        }

        public int ResultCode
        {
            get { return this.ResultCodeField; }
            set { this.ResultCodeField = value; }
        }

        public decimal TotalRefundAmount
        {
            get { return this.TotalRefundAmountField; }
            set { this.TotalRefundAmountField = value; }
        }
        public decimal TotalGrossAmount
        {
            get { return this.TotalGrossAmountField; }
            set { this.TotalGrossAmountField = value; }
        }

        public System.DateTime VoidDate
        {
            get { return this.VoidDateField; }
            set { this.VoidDateField = value; }
        }
        public System.DateTime IssueDate
        {
            get { return this.IssueDateField; }
            set { this.IssueDateField = value; }
        }

        public long TransactionID
        {
            get { return this.TransactionIDField; }
            set { this.TransactionIDField = value; }
        }

        public string NumericDocIdentifier
        {
            get { return this.NumericDocIdentifierField; }
            set { this.NumericDocIdentifierField = value; }
        }
    }

    /// <summary>
    /// Desk-level configuration with services, VATRate objects, the shop, goods, logical blocks,
    /// VAT-off settings and two feature flags. Unlike ShopType, it implements an interface, with
    /// converting interface-typed accessors over the same arrays.
    /// </summary>
    [Serializable()]
    public class DeskConfiguration : IDeskConfiguration
    {
        [System.Runtime.Serialization.OptionalField]
        private Service[] ServicesField;

        [System.Runtime.Serialization.OptionalField]
        private VATRate[] VATRatesField;

        [System.Runtime.Serialization.OptionalField]
        private ShopData ShopField;

        [System.Runtime.Serialization.OptionalField]
        private Good[] GoodsField;

        [System.Runtime.Serialization.OptionalField]
        private LogicalBlock[] LogicalBlocksField;

        [System.Runtime.Serialization.OptionalField]
        private bool IsEtfsEnabledField;

        [System.Runtime.Serialization.OptionalField]
        private bool IsXtfsOnlyEnabledField;

        [System.Runtime.Serialization.OptionalField]
        private VatOffConfiguration VatOffField;

        /// <summary>
        /// Records that IsEtfsEnabled was assigned. It is raised only by that setter, including
        /// when deserialization calls it, and nothing in this class lowers it again. It has no
        /// OptionalField, so runtime deserialization expects it in the stream.
        /// </summary>
        private bool IsETFSEnabledFieldSpecified;

        /// <summary>
        /// Read-only and excluded from XML. It lets a caller tell an explicit false from the
        /// default false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsETFSEnabledSpecified
        {
            get
            {
                return this.IsETFSEnabledFieldSpecified;
            }
        }

        public bool IsEtfsEnabled
        {
            get
            {
                return this.IsEtfsEnabledField;
            }
            set
            {
                // The flag is raised for either value. For example, a new DeskConfiguration given
                // IsEtfsEnabled = false reports IsETFSEnabledSpecified true and IsEtfsEnabled
                // false.
                this.IsETFSEnabledFieldSpecified = true;
                this.IsEtfsEnabledField = value;
            }
        }

        /// <summary>
        /// Has no companion "specified" flag, so an explicit false cannot be told from the default.
        /// </summary>
        public bool IsXtfsOnlyEnabled
        {
            get
            {
                return this.IsXtfsOnlyEnabledField;
            }
            set
            {
                this.IsXtfsOnlyEnabledField = value;
            }
        }

        public VatOffConfiguration VatOff
        {
            get { return this.VatOffField; }
            set { this.VatOffField = value; }
        }

        public Service[] Services
        {
            get { return this.ServicesField; }
            set { this.ServicesField = value; }
        }

        public VATRate[] VATRates
        {
            get { return this.VATRatesField; }
            set { this.VATRatesField = value; }
        }

        public ShopData Shop
        {
            get { return this.ShopField; }
            set { this.ShopField = value; }
        }

        public Good[] Goods
        {
            get { return this.GoodsField; }
            set { this.GoodsField = value; }
        }

        public LogicalBlock[] LogicalBlocks
        {
            get { return this.LogicalBlocksField; }
            set { this.LogicalBlocksField = value; }
        }

        /// <summary>
        /// Same pattern as RefundPerVATI. The getter returns the stored Good array through
        /// covariance, a null assignment is ignored, and otherwise each element is converted by
        /// Converter.ConvertGood into a new array in the same order.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IGood[] GoodsI
        {
            get { return this.GoodsField; }
            set
            {
                if (value != null)
                    GoodsField = new List<IGood>(value).ConvertAll(Converter.ConvertGood).ToArray();
            }
        }

        /// <summary>
        /// Same pattern. Null is ignored, and each element goes through
        /// Converter.ConvertLogicalBlock into a new array in order.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ILogicalBlock[] LogicalBlocksI
        {
            get { return this.LogicalBlocksField; }
            set
            {
                if (value != null)
                    LogicalBlocksField = new List<ILogicalBlock>(value).ConvertAll(Converter.ConvertLogicalBlock).ToArray();
            }
        }

        /// <summary>
        /// Same pattern. Null is ignored, and each element goes through Converter.ConvertService
        /// into a new array in order.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IService[] ServicesI
        {
            get { return this.ServicesField; }
            set
            {
                if (value != null)
                    ServicesField = new List<IService>(value).ConvertAll((Converter.ConvertService)).ToArray();
            }
        }
        /// <summary>
        /// Excluded from XML. The `as` downcast stores only a ShopData; any other IShopData clears
        /// Shop to null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public IShopData ShopI
        {
            get { return this.ShopField; }
            set { this.ShopField = value as ShopData; }
        }

        /// <summary>
        /// Read-only interface view of VatOffField, returning the same instance. Assign through
        /// VatOff to change it.
        /// </summary>
        public IVatOffConfiguration VatOffConfigI
        {
            get { return VatOffField; }
        }
    }
}
