/*
 * Maps the 13.03 request and reply XML onto plain classes for XmlSerializer. Nothing here runs
 * logic of its own, and each class is bound by XmlType to one shared XML namespace, so element
 * names and that namespace must match the wire text exactly. A request is a GRIPSMXRequest root
 * with Header and Message, where Message carries a single operation in Item whose element name is
 * picked through ItemElementName. A reply is a GRIPSMXResponse root whose Message.Item becomes
 * whichever mapped type matches the element found, Error included. Optional value fields are
 * paired with XmlIgnore'd Specified flags that decide whether they are written.
 */
using System;
using System.Xml.Serialization;

// The GRIPS MX 13.03 message classes as SClient1303 and HttpClient use them (XmlSerializer);
// only the members the clients read or write.
namespace TalviTia.GripsNow.SocketClient.GMX.V1303
{
    /// <summary>
    /// [Serializable] matters only to runtime serializers, not to XmlSerializer. What XmlSerializer
    /// needs is the implicit public parameterless constructor and the public read/write properties
    /// that each class here has.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    [XmlRoot("GRIPSMXRequest", Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03", IsNullable = false)]
    public class GRIPSMXRequestType
    {
        /// <summary>
        /// A null Header or Message is left out of the XML rather than written as an empty element.
        /// </summary>
        public HeaderRequestType Header { get; set; }
        public RequestMessageType Message { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class HeaderRequestType
    {
        public OperationType Operation { get; set; }
        /// <summary>
        /// TransmissionDate has no Specified flag, so it is written on each request. XmlSerializer
        /// writes a DateTime in xs:dateTime form whose suffix follows its Kind: Utc gives Z, Local
        /// gives the local offset, and Unspecified gives none.
        /// </summary>
        public DateTime TransmissionDate { get; set; }
        public HeaderRequestTypeSender Sender { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class HeaderRequestTypeSender
    {
        public string SenderID { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// SenderSpecificData is a wrapper object, so parameters end up nested as
        /// Sender/SenderSpecificData/parameter. A null list writes no SenderSpecificData element.
        /// </summary>
        public SpecificDataListType SenderSpecificData { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class SpecificDataListType
    {
        [XmlElement("parameter")]
        public SpecificDataListTypeParameter[] parameter { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class SpecificDataListTypeParameter
    {
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class RequestMessageType
    {
        /// <summary>
        /// Fifteen element names share this one slot. For most of them Item's runtime type would
        /// decide the name, but DeskConfigurationReq, GetCertificateReq, GetStatusReq and
        /// GlobalConfigurationReq all carry a ClientIdentificationType, so XmlChoiceIdentifier
        /// makes ItemElementName decide. Set Item and ItemElementName together. A
        /// ClientIdentificationType with ItemElementName naming GetStatusReq is written as
        /// &lt;GetStatusReq&gt;. A selector naming an element mapped to a different type makes
        /// serialization fail. Element names differ from type names: CalculateRefundReq comes from
        /// GetTotalsRequestType, and CreateTFSFormReq comes from ChequeRequestType.
        /// </summary>
        [XmlElement("BlockedCountriesReq", typeof(BlockedCountriesReqType))]
        [XmlElement("CalculateRefundReq", typeof(GetTotalsRequestType))]
        [XmlElement("ChangeTFSFormReq", typeof(ChangeChequeRequestType))]
        [XmlElement("ConfirmTFSFormReq", typeof(ConfirmationRequestType))]
        [XmlElement("CreateTFSFormReq", typeof(ChequeRequestType))]
        [XmlElement("DeskConfigurationReq", typeof(ClientIdentificationType))]
        [XmlElement("GetCertificateReq", typeof(ClientIdentificationType))]
        [XmlElement("GetChildshopsReq", typeof(GetShopsRequestType))]
        [XmlElement("GetCondensedTredReq", typeof(TredRequestType))]
        [XmlElement("GetStatusReq", typeof(ClientIdentificationType))]
        [XmlElement("GlobalConfigurationReq", typeof(ClientIdentificationType))]
        [XmlElement("ReissueReq", typeof(ReIssueRequestType))]
        [XmlElement("SearchReq", typeof(SearchRequestType))]
        [XmlElement("TravellerReq", typeof(TravellerIdentificationRequestType))]
        [XmlElement("VoidTFSFormReq", typeof(VoidRequestType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        /// <summary>
        /// XmlIgnore keeps the selector itself out of the XML. On reading, the serializer fills it
        /// from the element name it met, so a reader can tell GetStatusReq from
        /// GlobalConfigurationReq although both yield a ClientIdentificationType.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType1 ItemElementName { get; set; }
    }

    /// <summary>
    /// Replies are read into this root. The document element must be GRIPSMXResponse in the schema
    /// namespace, otherwise XmlSerializer.Deserialize throws InvalidOperationException rather than
    /// returning a partly filled object.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    [XmlRoot("GRIPSMXResponse", Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03", IsNullable = false)]
    public class GRIPSMXResponseType
    {
        /// <summary>
        /// Only Operation is mapped in the reply header. Any other header elements are skipped,
        /// since XmlSerializer ignores unknown elements by default.
        /// </summary>
        public HeaderResponseType Header { get; set; }
        public ResponseMessageType Message { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class HeaderResponseType
    {
        public OperationType Operation { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ResponseMessageType
    {
        /// <summary>
        /// No choice identifier is needed here because the twelve element names map to twelve
        /// different types, so the element read decides Item's runtime type. A reader has to test
        /// that type; an ErrorMessageResponseType means the server answered with Error instead of a
        /// result. An element outside this list is ignored and leaves Item null.
        /// </summary>
        [XmlElement("BlockedCountries", typeof(BlockedCountriesListType))]
        [XmlElement("CalculateRefundResp", typeof(GetTotalsResponseType))]
        [XmlElement("Childshops", typeof(ShopListType))]
        [XmlElement("CondensedTred", typeof(CondensedTredTableResultType))]
        [XmlElement("ConfirmTFSFormResp", typeof(ConfirmChequeResponseType))]
        [XmlElement("Error", typeof(ErrorMessageResponseType))]
        [XmlElement("GlobalConfiguration", typeof(GlobalConfigurationType))]
        [XmlElement("RenderedTFSForm", typeof(RenderedChequeType))]
        [XmlElement("SearchResp", typeof(SearchResponseType))]
        [XmlElement("TFSForm", typeof(ChequeResponseType))]
        [XmlElement("Traveller", typeof(TravellerResponseType))]
        [XmlElement("VoidTFSFormResp", typeof(VoidResponseType))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ErrorMessageResponseType
    {
        /// <summary>
        /// Both fields are plain strings, so the error code is kept exactly as sent, with no
        /// numeric parsing.
        /// </summary>
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }

    #region shop identification

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ClientIdentificationType
    {
        /// <summary>
        /// ShopCountryCode travels as text. The shop itself is identified through Item, whose
        /// single mapping allows only null or a ClientShopIdentificationType.
        /// </summary>
        public string ShopCountryCode { get; set; }

        /// <summary>
        /// Even with one XmlElement, Item is typed as object. Assigning any other type makes
        /// serialization throw InvalidOperationException. On reading, Item is a
        /// ClientShopIdentificationType, or null when the element is missing.
        /// </summary>
        [XmlElement("ClientShopIdentification", typeof(ClientShopIdentificationType))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ClientShopIdentificationType
    {
        /// <summary>
        /// ShopID and DeskID are longs and would otherwise always be written, even as 0, so each is
        /// emitted only when its Specified flag is true. For example, ShopID = 1234 with
        /// ShopIDSpecified = true and DeskIDSpecified = false gives
        /// &lt;ShopID&gt;1234&lt;/ShopID&gt; and no DeskID element. On reading, a flag turns true
        /// only when its element is present.
        /// </summary>
        public long ShopID { get; set; }
        /// <summary>
        /// XmlIgnore stops the flag from becoming an element of its own. The serializer still finds
        /// it through the &lt;Member&gt;Specified naming convention, so renaming either property
        /// breaks the pairing.
        /// </summary>
        [XmlIgnore]
        public bool ShopIDSpecified { get; set; }
        public long DeskID { get; set; }
        [XmlIgnore]
        public bool DeskIDSpecified { get; set; }
    }

    #endregion

    #region cheque request

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ChequeRequestType
    {
        /// <summary>
        /// This type serves both CreateTFSFormReq and the TFSForm nested in ChangeTFSFormReq, so a
        /// change here alters both requests.
        /// </summary>
        public ClientIdentificationType ShopInfo { get; set; }
        /// <summary>
        /// ServiceID has no Specified flag, so it is written whenever the request is, as 0 if never
        /// set.
        /// </summary>
        public long ServiceID { get; set; }
        public string ShopInvoiceNumber { get; set; }
        public string TourGuideNumber { get; set; }
        public string SalesAssistantCode { get; set; }
        public string FreeText { get; set; }
        /// <summary>
        /// PurchaseDetails has no XmlElement, so it is written as a wrapper with one child per
        /// receipt named after the item type:
        /// &lt;PurchaseDetails&gt;&lt;ReceiptType&gt;…&lt;/ReceiptType&gt;&lt;/PurchaseDetails&gt;.
        /// A null array writes no wrapper.
        /// </summary>
        public ReceiptType[] PurchaseDetails { get; set; }
        /// <summary>
        /// RefundTarget, Traveller, TravellerIdentifier, VATOff and CustomParameters are references
        /// and are left out of the XML when null.
        /// </summary>
        public RefundTargetRequestType RefundTarget { get; set; }
        public TravellerRequestType Traveller { get; set; }
        public TravellerIdentifierType TravellerIdentifier { get; set; }
        public VATOffRequestType VATOff { get; set; }
        public CustomParameterListType CustomParameters { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CustomParameterListType
    {
        /// <summary>
        /// Each entry is its own &lt;cp&gt; element directly under CustomParameters. It holds Key
        /// and Value as child elements, not attributes as in the sender parameter list.
        /// </summary>
        [XmlElement("cp")]
        public CustomParameterListTypeCP[] cp { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CustomParameterListTypeCP
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ReceiptType
    {
        public string ReceiptNumber { get; set; }
        /// <summary>
        /// If ReceiptDateTimeSpecified is left false, the receipt goes out with no date element
        /// instead of DateTime.MinValue.
        /// </summary>
        public DateTime ReceiptDateTime { get; set; }
        [XmlIgnore]
        public bool ReceiptDateTimeSpecified { get; set; }
        /// <summary>
        /// PurchaseItems nests the same way as PurchaseDetails: a PurchaseItems wrapper with one
        /// PurchaseItemType child per item. PurchasePaymentMethods is a list object whose entries
        /// sit directly inside it.
        /// </summary>
        public PurchaseItemType[] PurchaseItems { get; set; }
        public PurchasePaymentMethodListType PurchasePaymentMethods { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class PurchaseItemType
    {
        public string ProductCode { get; set; }
        public string GoodDescription { get; set; }
        public string GoodDetailDescription { get; set; }
        /// <summary>
        /// The amount fields come in two kinds. Quantity, UnitQuantity, GrossAmount, NetAmount,
        /// VATAmount and the three unit amounts are sent only when their Specified flag is set. For
        /// example, a line with GrossAmount = 12.40 but GrossAmountSpecified left false goes out
        /// with no GrossAmount element.
        /// </summary>
        public int Quantity { get; set; }
        [XmlIgnore]
        public bool QuantitySpecified { get; set; }
        public decimal UnitQuantity { get; set; }
        [XmlIgnore]
        public bool UnitQuantitySpecified { get; set; }
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// VATRate has no Specified flag and is written even when 0, so a zero rate and an unset
        /// rate look the same on the wire.
        /// </summary>
        public decimal VATRate { get; set; }
        public decimal GrossAmount { get; set; }
        [XmlIgnore]
        public bool GrossAmountSpecified { get; set; }
        public decimal NetAmount { get; set; }
        [XmlIgnore]
        public bool NetAmountSpecified { get; set; }
        public decimal VATAmount { get; set; }
        [XmlIgnore]
        public bool VATAmountSpecified { get; set; }
        public decimal UnitGrossAmount { get; set; }
        [XmlIgnore]
        public bool UnitGrossAmountSpecified { get; set; }
        public decimal UnitNetAmount { get; set; }
        [XmlIgnore]
        public bool UnitNetAmountSpecified { get; set; }
        public decimal UnitVATAmount { get; set; }
        [XmlIgnore]
        public bool UnitVATAmountSpecified { get; set; }
        /// <summary>
        /// SpecialTaxes has no XmlElement, so a non-null array would be written inside a
        /// SpecialTaxes wrapper element; null writes nothing.
        /// </summary>
        public SpecialTaxType[] SpecialTaxes { get; set; }
    }

    /// <summary>
    /// The clients only ever send no special taxes (SpecialTaxes = null).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class SpecialTaxType
    {
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class PurchasePaymentMethodListType
    {
        /// <summary>
        /// XmlElement makes the PaymentMethod entries unwrapped siblings inside
        /// PurchasePaymentMethods.
        /// </summary>
        [XmlElement("PaymentMethod")]
        public PurchasePaymentMethodListTypePaymentMethod[] PaymentMethod { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class RefundTargetRequestType
    {
        /// <summary>
        /// RefundMethodID takes a RefundMethodIdType value as a long, so
        /// (long)RefundMethodIdType.BankCheque sends 3. It has no Specified flag, so a target built
        /// without setting it sends 0, which matches no member of that enum.
        /// </summary>
        public long RefundMethodID { get; set; }
        /// <summary>
        /// CreditCard, BankAccount and BankCheque are independent references. Each one that is not
        /// null is written, whatever RefundMethodID holds.
        /// </summary>
        public CreditCardRequestType CreditCard { get; set; }
        public BankAccountType BankAccount { get; set; }
        public BankChequeType BankCheque { get; set; }
        /// <summary>
        /// With CashInStoreSpecified false, the CashInStore element is omitted entirely rather than
        /// sent as false.
        /// </summary>
        public bool CashInStore { get; set; }
        [XmlIgnore]
        public bool CashInStoreSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CreditCardRequestType
    {
        /// <summary>
        /// The card travels as an encrypted number, a masked form and KeyId. This class does no
        /// encryption or masking; it only carries the strings it is given.
        /// </summary>
        public string CreditCardNumberEncrypted { get; set; }
        public string CreditCardNumberMasked { get; set; }
        public string KeyId { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class BankAccountType
    {
        /// <summary>
        /// BankAccountType is also used by RefundTargetResponseType, so its fields must fit both
        /// request and reply.
        /// </summary>
        public string AccountHolder { get; set; }
        public string AccountNumber { get; set; }
        public string BankAddress { get; set; }
        public string BankCode { get; set; }
        public string BankName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class BankChequeType
    {
        /// <summary>
        /// BankChequeType is shared the same way between RefundTargetRequestType and
        /// RefundTargetResponseType.
        /// </summary>
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string Town { get; set; }
        public string CountryCode { get; set; }
        public string CurrencyCode { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TravellerRequestType
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// DateOfBirth goes out only with DateOfBirthSpecified set. IsIdentityChecked has no flag
        /// and is written on each traveller, as false by default.
        /// </summary>
        public DateTime DateOfBirth { get; set; }
        [XmlIgnore]
        public bool DateOfBirthSpecified { get; set; }
        public string Email { get; set; }
        public string StatusOfResidence { get; set; }
        public bool IsIdentityChecked { get; set; }
        /// <summary>
        /// Address, Passport and TravelDetails use request-only types. The reply reads into
        /// separate types that add name fields such as CountryName.
        /// </summary>
        public AddressRequestType Address { get; set; }
        public PassportRequestType Passport { get; set; }
        public TravelDetailsRequestType TravelDetails { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class AddressRequestType
    {
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string Town { get; set; }
        public string CountryCode { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class PassportRequestType
    {
        public string PassportNumber { get; set; }
        public string PassportCountryCode { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TravelDetailsRequestType
    {
        /// <summary>
        /// ArrivalDate and DepartureDate each need their Specified flag to be sent. The reply type
        /// TravelDetailsResponseType has no such flags.
        /// </summary>
        public DateTime ArrivalDate { get; set; }
        [XmlIgnore]
        public bool ArrivalDateSpecified { get; set; }
        public DateTime DepartureDate { get; set; }
        [XmlIgnore]
        public bool DepartureDateSpecified { get; set; }
        public string FinalDestinationCountryCode { get; set; }
        public string PortOfEntry { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TravellerIdentifierType
    {
        /// <summary>
        /// This type is sent in cheque, traveller and search requests and read back in cheque
        /// replies. All three values are strings passed exactly as given.
        /// </summary>
        public string IdentifierLookupValue { get; set; }
        public string IdentifierMaskedValue { get; set; }
        public string IdentifierDisplayValue { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class VATOffRequestType
    {
        /// <summary>
        /// ShopTakesRisk has no flag and is written on every VATOff block. ExpirationMonth and
        /// ExpirationYear need their flags: month 7 with ExpirationMonthSpecified = true writes
        /// &lt;ExpirationMonth&gt;7&lt;/ExpirationMonth&gt;, and with the flag false nothing is
        /// written.
        /// </summary>
        public bool ShopTakesRisk { get; set; }
        public string CreditCardCompany { get; set; }
        public int ExpirationMonth { get; set; }
        [XmlIgnore]
        public bool ExpirationMonthSpecified { get; set; }
        public int ExpirationYear { get; set; }
        [XmlIgnore]
        public bool ExpirationYearSpecified { get; set; }
        /// <summary>
        /// A non-null TravellerFee writes all four decimals, since none of them has a Specified
        /// flag.
        /// </summary>
        public TravellerFeeType TravellerFee { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TravellerFeeType
    {
        public decimal Gross { get; set; }
        public decimal Net { get; set; }
        public decimal VAT { get; set; }
        public decimal VATRate { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ChangeChequeRequestType
    {
        /// <summary>
        /// The identifier list and the replacement TFSForm travel side by side. Each
        /// NumericDocIdentifier string becomes a repeated sibling element inside
        /// NumericDocIdentifierList.
        /// </summary>
        public NumericDocIdentifierListType NumericDocIdentifierList { get; set; }

        /// <summary>
        /// Item accepts only a ChequeRequestType, written as TFSForm; any other non-null type makes
        /// serialization throw InvalidOperationException.
        /// </summary>
        [XmlElement("TFSForm", typeof(ChequeRequestType))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class NumericDocIdentifierListType
    {
        [XmlElement("NumericDocIdentifier")]
        public string[] NumericDocIdentifier { get; set; }
    }

    #endregion

    #region other requests

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class GetTotalsRequestType
    {
        /// <summary>
        /// This is sent as CalculateRefundReq and reuses ReceiptType, so receipts are built the
        /// same way as for a new cheque, including the Specified flags on their amounts.
        /// </summary>
        public ClientIdentificationType ShopInfo { get; set; }
        public long ServiceID { get; set; }
        public ReceiptType[] PurchaseDetails { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ReIssueRequestType
    {
        /// <summary>
        /// ReIssueRequestType and VoidRequestType have identical members. Which operation is sent
        /// (ReissueReq or VoidTFSFormReq) depends on the class used and on ItemElementName, and the
        /// two must agree. TotalGrossAmount has no flag and is sent even when 0.
        /// </summary>
        public ClientIdentificationType ShopInfo { get; set; }
        public string NumericDocIdentifier { get; set; }
        public decimal TotalGrossAmount { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class VoidRequestType
    {
        public ClientIdentificationType ShopInfo { get; set; }
        public string NumericDocIdentifier { get; set; }
        public decimal TotalGrossAmount { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ConfirmationRequestType
    {
        public ClientIdentificationType ShopInfo { get; set; }
        public string NumericDocIdentifier { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TravellerIdentificationRequestType
    {
        public ClientIdentificationType ShopInfo { get; set; }
        /// <summary>
        /// The traveller is looked up by TravellerIdentifier alone; this type has no name or
        /// passport fields.
        /// </summary>
        public TravellerIdentifierType TravellerIdentifier { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class SearchRequestType
    {
        /// <summary>
        /// Every criterion is optional. Strings and TravellerIdentifier are left out when null,
        /// while ResponseObject and both issue dates are sent only when their flags are true. For
        /// example, FromIssueDateTimeSpecified = true with ToIssueDateTimeSpecified = false sends a
        /// lower bound only.
        /// </summary>
        public ClientIdentificationType ShopInfo { get; set; }
        public TransactionResponseGroupType ResponseObject { get; set; }
        [XmlIgnore]
        public bool ResponseObjectSpecified { get; set; }
        public DateTime FromIssueDateTime { get; set; }
        [XmlIgnore]
        public bool FromIssueDateTimeSpecified { get; set; }
        public DateTime ToIssueDateTime { get; set; }
        [XmlIgnore]
        public bool ToIssueDateTimeSpecified { get; set; }
        public string NumericDocIdentifier { get; set; }
        public TravellerIdentifierType TravellerIdentifier { get; set; }
        public string TravellerFirstName { get; set; }
        public string TravellerLastName { get; set; }
        public string TravellerPassportNumber { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TredRequestType
    {
        /// <summary>
        /// The shop country goes here as a string, whereas Domain.TredRequest carries
        /// ShopCountryIsoCode as an int.
        /// </summary>
        public string ShopCountryCode { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class BlockedCountriesReqType
    {
        public ClientIdentificationType ShopInfo { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class GetShopsRequestType
    {
        public ClientIdentificationType ShopInfo { get; set; }
        public string GripsSolution { get; set; }
    }

    #endregion

    #region cheque response

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ChequeResponseType
    {
        /// <summary>
        /// This reply type is used for TFSForm both directly in Message and inside SearchResp.
        /// Fields missing from the reply keep their defaults, so an absent IssueDateTime reads as
        /// DateTime.MinValue.
        /// </summary>
        public string DelimitedDocIdentifier { get; set; }
        public string NumericDocIdentifier { get; set; }
        public DateTime IssueDateTime { get; set; }
        public TransactionTypeType TransactionType { get; set; }
        public string ShopInvoiceNumber { get; set; }
        public string TourGuideNumber { get; set; }
        public string FreeText { get; set; }
        public ShopDataType Shop { get; set; }
        /// <summary>
        /// PurchaseDetails reuses the request's ReceiptType, so after reading, its Specified flags
        /// show which optional amounts the reply actually contained.
        /// </summary>
        public ReceiptType[] PurchaseDetails { get; set; }
        public TotalAmountsType TotalAmounts { get; set; }
        public TravellerResponseType Traveller { get; set; }
        public TravellerIdentifierType TravellerIdentifier { get; set; }
        public CustomParameterListType CustomParameters { get; set; }
        /// <summary>
        /// Print is a list of repeated var elements, each with Key and Value as child elements.
        /// </summary>
        public PrintType Print { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ShopDataType
    {
        /// <summary>
        /// ClientIdentification reuses the request-side type, so its Item is a
        /// ClientShopIdentificationType or null here too.
        /// </summary>
        public ClientIdentificationType ClientIdentification { get; set; }
        public string ShopCode { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string PostalCode { get; set; }
        public string Town { get; set; }
        public string TaxRegistrationNumber { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TotalAmountsType
    {
        /// <summary>
        /// No amount here has a Specified flag, so an element missing from the reply reads as 0,
        /// indistinguishable from a real zero. For example, a reply with GrossAmount 100 and no
        /// AdminCharge gives AdminCharge = 0.
        /// </summary>
        public decimal GrossAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal VATAmount { get; set; }
        public decimal RefundAmount { get; set; }
        public decimal AdminCharge { get; set; }
        public decimal ServiceFee { get; set; }
        public decimal ETAmount { get; set; }
        public decimal ICTAmount { get; set; }
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// VATOffAmounts and AmountsPerVATRateList stay null when absent. The per-rate entries are
        /// unwrapped AmountsPerVATRate siblings inside the list element.
        /// </summary>
        public VATOffAmountsType VATOffAmounts { get; set; }
        public AmountsPerVATRateListType AmountsPerVATRateList { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class VATOffAmountsType
    {
        public decimal DebitAmount { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class AmountsPerVATRateListType
    {
        [XmlElement("AmountsPerVATRate")]
        public AmountsPerVATRateType[] AmountsPerVATRate { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class AmountsPerVATRateType
    {
        public decimal VATRate { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal VATAmount { get; set; }
        public decimal RefundAmount { get; set; }
    }

    /// <summary>
    /// One traveller type serves ChequeResponse.Traveller, Message.Traveller and
    /// TxTravellerList.Traveller.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TravellerResponseType
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime DateOfBirth { get; set; }
        /// <summary>
        /// The reader sets DateOfBirthSpecified only when DateOfBirth was present, so a false flag
        /// means no date came, not a real date of DateTime.MinValue.
        /// </summary>
        [XmlIgnore]
        public bool DateOfBirthSpecified { get; set; }
        public string Email { get; set; }
        public string StatusOfResidence { get; set; }
        public AddressResponseType Address { get; set; }
        public PassportResponseType Passport { get; set; }
        public TravelDetailsResponseType TravelDetails { get; set; }
        /// <summary>
        /// The reply's refund target has no RefundMethodID, only the target parts the reply fills
        /// in.
        /// </summary>
        public RefundTargetResponseType RefundTarget { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class AddressResponseType
    {
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string Town { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// CountryName comes only in replies; the request address carries just CountryCode.
        /// </summary>
        public string CountryName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class PassportResponseType
    {
        public string PassportNumber { get; set; }
        public string PassportCountryCode { get; set; }
        public string PassportCountryName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TravelDetailsResponseType
    {
        /// <summary>
        /// Unlike the request type, these dates have no Specified flags, so a missing ArrivalDate
        /// or DepartureDate reads as DateTime.MinValue.
        /// </summary>
        public DateTime ArrivalDate { get; set; }
        public DateTime DepartureDate { get; set; }
        public string FinalDestinationCountryCode { get; set; }
        public string FinalDestinationCountryName { get; set; }
        public string PortOfEntry { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class RefundTargetResponseType
    {
        public CreditCardResponseType CreditCard { get; set; }
        public BankAccountType BankAccount { get; set; }
        public BankChequeType BankCheque { get; set; }
        public bool CashInStore { get; set; }
        /// <summary>
        /// After reading, CashInStoreSpecified tells whether the reply contained CashInStore at
        /// all, separating a sent false from an absent value.
        /// </summary>
        [XmlIgnore]
        public bool CashInStoreSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CreditCardResponseType
    {
        public string CardholderName { get; set; }
        /// <summary>
        /// Only a display form of the card number comes back, next to the cardholder name.
        /// </summary>
        public string CreditCardNumberDisplay { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class PrintType
    {
        [XmlElement("var")]
        public PrintTypeVar[] var { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class PrintTypeVar
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    #endregion

    #region other responses

    /// <summary>
    /// mimetype is the media type as text (e.g. "application/pdf"), which is what the clients
    /// hand on as IMimeObject.MimeType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class RenderedChequeType
    {
        public string mimetype { get; set; }
        public string NumericDocIdentifier { get; set; }
        public decimal TotalGrossAmount { get; set; }
        public decimal TotalRefundAmount { get; set; }
        /// <summary>
        /// BinaryData holds the document as element text, with Encoding and Compression attributes
        /// describing how to turn that text back into bytes. This class does no decoding itself.
        /// </summary>
        public RenderedChequeTypeBinaryData BinaryData { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class RenderedChequeTypeBinaryData
    {
        /// <summary>
        /// Attribute names are matched case-sensitively, so these read only attributes spelled
        /// Encoding and Compression. Domain.RenderedChequeBinaryData maps the lowercase spellings
        /// instead.
        /// </summary>
        [XmlAttribute]
        public string Encoding { get; set; }
        [XmlAttribute]
        public string Compression { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class GetTotalsResponseType
    {
        /// <summary>
        /// CalculateRefundResp carries only totals, read through the same TotalAmountsType as a
        /// cheque reply, zero-for-missing rule included.
        /// </summary>
        public TotalAmountsType TotalAmounts { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class VoidResponseType
    {
        /// <summary>
        /// None of these members has a Specified flag, so omitted amounts read as 0 and omitted
        /// dates as DateTime.MinValue.
        /// </summary>
        public string NumericDocIdentifier { get; set; }
        public decimal TotalGrossAmount { get; set; }
        public decimal TotalRefundAmount { get; set; }
        public DateTime IssueDateTime { get; set; }
        public DateTime VoidDateTime { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ConfirmChequeResponseType
    {
        public string NumericDocIdentifier { get; set; }
        public DateTime ConfirmationDateTime { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class SearchResponseType
    {
        /// <summary>
        /// A search reply holds one of four shapes, and the element read decides Item's runtime
        /// type. For example, an Overviews element yields a ChequeOverviewsType whose Overview
        /// array has one entry per Overview element.
        /// </summary>
        [XmlElement("TFSForm", typeof(ChequeResponseType))]
        [XmlElement("Overviews", typeof(ChequeOverviewsType))]
        [XmlElement("Traveller", typeof(TravellerResponseType))]
        [XmlElement("TravellerList", typeof(TxTravellerListType))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ChequeOverviewsType
    {
        [XmlElement("Overview")]
        public ChequeOverviewType[] Overview { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ChequeOverviewType
    {
        public string DelimitedDocIdentifier { get; set; }
        public string NumericDocIdentifier { get; set; }
        public DateTime IssueDateTime { get; set; }
        /// <summary>
        /// Status is kept as the text sent; no enum conversion happens here.
        /// </summary>
        public string Status { get; set; }
        public decimal TotalGrossAmount { get; set; }
        public decimal TotalRefundAmount { get; set; }
        public string TravellerFirstName { get; set; }
        public string TravellerLastName { get; set; }
        public string TravellerCountryCode { get; set; }
        public string PassportNumber { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class TxTravellerListType
    {
        /// <summary>
        /// TravellerList holds repeated Traveller siblings of the same TravellerResponseType used
        /// for single travellers.
        /// </summary>
        [XmlElement("Traveller")]
        public TravellerResponseType[] Traveller { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CondensedTredTableResultType
    {
        /// <summary>
        /// Ranges is wrapped, so the XML reads
        /// &lt;Ranges&gt;&lt;Range&gt;…&lt;/Range&gt;&lt;/Ranges&gt;, and each Range gives
        /// PrefixFrom and PrefixTo as strings.
        /// </summary>
        [XmlArrayItem("Range")]
        public CondensedTredRangeType[] Ranges { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CondensedTredRangeType
    {
        public string PrefixFrom { get; set; }
        public string PrefixTo { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class GlobalConfigurationType
    {
        /// <summary>
        /// Only the country list of the global configuration is mapped; other configuration
        /// elements are skipped on reading.
        /// </summary>
        public CountriesType Countries { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CountriesType
    {
        [XmlElement("Country")]
        public CountryType[] Country { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class CountryType
    {
        public string CountryCode { get; set; }
        public string Name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class BlockedCountriesListType
    {
        /// <summary>
        /// The codes arrive as repeated CountryCode siblings directly inside BlockedCountries, with
        /// no wrapper of their own.
        /// </summary>
        [XmlElement("CountryCode")]
        public string[] CountryCode { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ShopListType
    {
        [XmlElement("ShopResponse")]
        public ShopResponseType[] ShopResponse { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public class ShopResponseType
    {
        public string ShopCode { get; set; }
        public string ShopName { get; set; }
        /// <summary>
        /// ShopInformation reuses ClientIdentificationType, so shop and desk IDs come with
        /// Specified flags that show whether each was present.
        /// </summary>
        public ClientIdentificationType ShopInformation { get; set; }
    }

    #endregion

    /// <summary>
    /// RefundTargetRequestType.RefundMethodID values.
    /// </summary>
    public enum RefundMethodIdType
    {
        /// <summary>
        /// The numbers matter because they are sent as the long RefundMethodID, so renumbering a
        /// member changes what goes on the wire. For example, CashInStore is 6 and is written as
        /// &lt;RefundMethodID&gt;6&lt;/RefundMethodID&gt;.
        /// </summary>
        CreditCard = 1,
        InsurancePostalCheque = 2,
        BankCheque = 3,
        NoRefund = 4,
        BankTransfer = 5,
        CashInStore = 6,
    }
}
