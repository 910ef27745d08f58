/*
 * Holds one transaction's detail record as a flat set of private fields, each exposed through a
 * public get/set property, with no validation, conversion or derived values anywhere in the class.
 * The Serializable mark lets .NET formatters copy the fields directly, while XmlSerializer goes
 * through the public properties; both routes end on the same backing fields. The class declares no
 * constructor, so the implicit parameterless one that XmlSerializer needs is present. No call
 * order is needed: any property can be read or written at any time, and a member that is never set
 * keeps its type's default.
 */
namespace TalviTia.GripsNow.Interfaces
{
	using System.Xml.Serialization;
	///<summary>
	///TFS DataModel Detail
	///</summary>	
	[System.SerializableAttribute()]
		
	#pragma warning disable 1591

	public class TFSTransactionDetail : global::TalviTia.GripsNow.Interfaces.Data.ITFSTransactionDetail
	{
		
		/// <summary>
		/// OptionalField lets formatter deserialization accept a stream that lacks this field,
		/// which then keeps its default, 0 for this long; the same mark repeats on every field down
		/// to VATRefundOperatorIDField.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private long TFSTransactionIDField;
		
		/// <summary>
		/// Active is a nullable int in this class, so never-set (null) is distinct from 0; the
		/// ext-info, receipt and row classes use a plain int for Active instead.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> ActiveField;
		
		/// <summary>
		/// This date and ArrivalDateUTCField further down are separate fields, and nothing in the
		/// class converts one into the other, so each has to be set on its own.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<System.DateTime> ArrivalDateField;
		
		/// <summary>
		/// Bank transfer, bank cheque and card refund details sit side by side as independent
		/// values; the class does not choose among them or require any of them to be filled.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankAccountNumberField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankAddressField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankAddress2Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankAddress3Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankCodeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankCountryField;
		
		/// <summary>
		/// CreationDate is nullable, unlike UpdateDateField, which is a plain DateTime and reads
		/// DateTime.MinValue until assigned.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<System.DateTime> CreationDateField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<System.DateTime> DebitCCExpDateField;
		
		/// <summary>
		/// The debit card number is kept in four separate strings: this one plus the plain, hashed
		/// and masked fields further down. None is computed from another inside this class, so code
		/// that fills or clears one must handle the others itself to keep them consistent.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string DebitCCNumberEncryptedField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<System.DateTime> DepartureDateField;
				
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string DocIdentifierDelimitedCodeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RefundCCNumberEncryptedField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RefundCCTypeField;
		
		/// <summary>
		/// Backing field shared by the Sentence and SentenceI properties; writing through either
		/// one changes what both return.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string SentenceField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopAddress1Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopAddress2Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopCityField;
		
		/// <summary>
		/// A plain long, so a missing shop code reads as 0 rather than null.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private long ShopCodeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopCountryField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopName1Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopName2Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopStateField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShopZipField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ThirdPersonAddressField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ThirdPersonAddress2Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ThirdPersonAddress3Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristAddressField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristAddress2Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristAddress3Field;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristCityField;
		
		/// <summary>
		/// Text form of the final destination country;
		/// TouristCountryOfFinalDestinationNumISOCodeField holds a numeric code on its own and is
		/// not kept in step with this string.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristCountryOfFinalDestinationField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristCountryOfResidenceField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristEmailField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristFirstNameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristGenderField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristLastNameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristMobilePhoneField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristPassportField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristPassportIssuedByField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristStateField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TouristZipField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.DateTime UpdateDateField;
				
		/// <summary>
		/// Nullable int: null means no code was given, whereas 0 is stored and returned as a real
		/// value.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> TouristCountryNumISOCodeField;
		
		/// <summary>
		/// Plain counterpart of the encrypted, hashed and masked debit card strings; assigning it
		/// changes none of them.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string DebitCCNumberField;
		
		/// <summary>
		/// Refund card number in plain form; like the debit card, its encrypted, hashed and masked
		/// variants are separate fields with no link to this one.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RefundCCNumberField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string DebitCCNumberHashedField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RefundCCNumberHashedField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string DebitCCNumberMaskedField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RefundCCNumberMaskedField;
				
		/// <summary>
		/// Numeric country code for the bank account, stored independently of the BankCountry
		/// string; the two can disagree without any check here.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> BankAccountCountryIsoCodeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string GripsSolutionField;
				
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> DeskCodeField;
		
		/// <summary>
		/// Paired by name with RefundDateUTCField, but the two are independent and neither is
		/// derived from the other.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<System.DateTime> RefundDateField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> RefundPointNumberField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankChequeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankChequeFirstNameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankChequeLastNameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankChequeAddressField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankChequeZipField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankChequeCityField;
		
		/// <summary>
		/// Nullable int, so an absent cheque country reads as null rather than 0.
		/// </summary>
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> BankChequeCountryCodeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankAccountHolderField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RefundCCHolderField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string DebitCCHolderField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string BankNameField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string VATRefundOperatorIDField;

		/// <summary>
		/// From here to ArrivalDateUTCField the fields carry no OptionalField mark, so
		/// binary-formatter deserialization expects them in the stream instead of quietly leaving
		/// them at their defaults as it does for the fields above.
		/// </summary>
		private int? TouristPassportNumIsoCodeField;

		/// <summary>
		/// A separate string from TouristMobilePhoneField; setting one leaves the other as it was.
		/// </summary>
		private string TouristPhoneField;

		private int? TouristCountryOfFinalDestinationNumISOCodeField;

		private string ShopVATRegistrationNumberField;

		/// <summary>
		/// Holds whatever DateTime is assigned; no conversion to UTC happens on the way in.
		/// </summary>
		private System.Nullable<System.DateTime> RefundDateUTCField;

		private string OriginatorField;

		private string OriginatorIPAddressField;

		private string FlightNumberField;

		private System.Nullable<System.DateTime> DepartureDateUTCField;

		private System.Nullable<System.DateTime> ArrivalDateUTCField;

		/// <summary>
		/// XmlSerializer normally writes elements in property declaration order, so these
		/// properties come before TFSTransactionID in the produced XML, and moving them changes
		/// that element order.
		/// </summary>
		public string VATRefundOperatorID
		{
			get
			{
				return this.VATRefundOperatorIDField;
			}
			// Stores the value as given, null and empty strings included, with no trimming or
			// length check; every setter in this class behaves the same way.
			set
			{
				this.VATRefundOperatorIDField = value;
			}
		}

		public string TouristPhone
		{
			get
			{
				return this.TouristPhoneField;
			}
			set
			{
				this.TouristPhoneField = value;
			}
		}

		public int? TouristPassportNumIsoCode
		{
			get
			{
				return this.TouristPassportNumIsoCodeField;
			}
			set
			{
				this.TouristPassportNumIsoCodeField = value;
			}
		}

		public int? TouristCountryOfFinalDestinationNumISOCode
		{
			get
			{
				return this.TouristCountryOfFinalDestinationNumISOCodeField;
			}
			set
			{
				this.TouristCountryOfFinalDestinationNumISOCodeField = value;
			}
		}

		public string ShopVATRegistrationNumber
		{
			get
			{
				return this.ShopVATRegistrationNumberField;
			}
			set
			{
				this.ShopVATRegistrationNumberField = value;
			}
		}

		/// <summary>
		/// The setter neither converts to UTC nor checks DateTime.Kind, so a local value placed
		/// here stays local.
		/// </summary>
		public System.Nullable<System.DateTime> RefundDateUTC
		{
			get
			{
				return this.RefundDateUTCField;
			}
			set
			{
				this.RefundDateUTCField = value;
			}
		}

		public string Originator
		{
			get
			{
				return this.OriginatorField;
			}
			set
			{
				this.OriginatorField = value;
			}
		}

		public string OriginatorIPAddress
		{
			get
			{
				return this.OriginatorIPAddressField;
			}
			set
			{
				this.OriginatorIPAddressField = value;
			}
		}

		public string FlightNumber
		{
			get
			{
				return this.FlightNumberField;
			}
			set
			{
				this.FlightNumberField = value;
			}
		}
		
		/// <summary>
		/// Independent of DepartureDate; setting one leaves the other unchanged.
		/// </summary>
		public System.Nullable<System.DateTime> DepartureDateUTC
		{
			get
			{
				return this.DepartureDateUTCField;
			}
			set
			{
				this.DepartureDateUTCField = value;
			}
		}
		
		public System.Nullable<System.DateTime> ArrivalDateUTC
		{
			get
			{
				return this.ArrivalDateUTCField;
			}
			set
			{
				this.ArrivalDateUTCField = value;
			}
		}

		/// <summary>
		/// Non-nullable, so a detail that was never assigned an ID reports 0; the ext-info, receipt
		/// and row classes expose a property with this same name and type.
		/// </summary>
		public long TFSTransactionID {
			get {
				return this.TFSTransactionIDField;
			}
			set {
				this.TFSTransactionIDField = value;
			}
		}

		/// <summary>
		/// Returns null until set, so comparisons must allow for it: Active == 1 is false both when
		/// the value is 0 and when it is null.
		/// </summary>
		public System.Nullable<int> Active {
			get {
				return this.ActiveField;
			}
			set {
				this.ActiveField = value;
			}
		}
		
		public System.Nullable<System.DateTime> ArrivalDate {
			get {
				return this.ArrivalDateField;
			}
			set {
				this.ArrivalDateField = value;
			}
		}
		
		public string BankAccountNumber {
			get {
				return this.BankAccountNumberField;
			}
			set {
				this.BankAccountNumberField = value;
			}
		}
		
		public string BankAddress {
			get {
				return this.BankAddressField;
			}
			set {
				this.BankAddressField = value;
			}
		}
		
		public string BankAddress2 {
			get {
				return this.BankAddress2Field;
			}
			set {
				this.BankAddress2Field = value;
			}
		}
		
		public string BankAddress3 {
			get {
				return this.BankAddress3Field;
			}
			set {
				this.BankAddress3Field = value;
			}
		}
		
		public string BankCode {
			get {
				return this.BankCodeField;
			}
			set {
				this.BankCodeField = value;
			}
		}
		
		public string BankCountry {
			get {
				return this.BankCountryField;
			}
			set {
				this.BankCountryField = value;
			}
		}
		
		/// <summary>
		/// Null means no creation date was recorded; the ext-info, receipt and row classes use a
		/// non-nullable CreationDate instead.
		/// </summary>
		public System.Nullable<System.DateTime> CreationDate {
			get {
				return this.CreationDateField;
			}
			set {
				this.CreationDateField = value;
			}
		}
		
		public System.Nullable<System.DateTime> DebitCCExpDate {
			get {
				return this.DebitCCExpDateField;
			}
			set {
				this.DebitCCExpDateField = value;
			}
		}
		
		/// <summary>
		/// Holds whatever string is assigned; no encryption or decryption takes place in this
		/// property.
		/// </summary>
		public string DebitCCNumberEncrypted {
			get {
				return this.DebitCCNumberEncryptedField;
			}
			set {
				this.DebitCCNumberEncryptedField = value;
			}
		}
		
		public System.Nullable<System.DateTime> DepartureDate {
			get {
				return this.DepartureDateField;
			}
			set {
				this.DepartureDateField = value;
			}
		}
		
		public string DocIdentifierDelimitedCode {
			get {
				return this.DocIdentifierDelimitedCodeField;
			}
			set {
				this.DocIdentifierDelimitedCodeField = value;
			}
		}
		
		public string RefundCCNumberEncrypted {
			get {
				return this.RefundCCNumberEncryptedField;
			}
			set {
				this.RefundCCNumberEncryptedField = value;
			}
		}
		
		public string RefundCCType {
			get {
				return this.RefundCCTypeField;
			}
			set {
				this.RefundCCTypeField = value;
			}
		}
		
		/// <summary>
		/// Serialized by XmlSerializer under this name; SentenceI exposes the same field without
		/// taking part in XML.
		/// </summary>
		public string Sentence {
			get {
				return this.SentenceField;
			}
			set {
				this.SentenceField = value;
			}
		}
		
		public string ShopAddress1 {
			get {
				return this.ShopAddress1Field;
			}
			set {
				this.ShopAddress1Field = value;
			}
		}
		
		public string ShopAddress2 {
			get {
				return this.ShopAddress2Field;
			}
			set {
				this.ShopAddress2Field = value;
			}
		}
		
		public string ShopCity {
			get {
				return this.ShopCityField;
			}
			set {
				this.ShopCityField = value;
			}
		}
		
		/// <summary>
		/// A plain long, so an unassigned shop code reads 0 and cannot be told apart from an
		/// explicit 0.
		/// </summary>
		public long ShopCode {
			get {
				return this.ShopCodeField;
			}
			set {
				this.ShopCodeField = value;
			}
		}
		
		public string ShopCountry {
			get {
				return this.ShopCountryField;
			}
			set {
				this.ShopCountryField = value;
			}
		}
		
		public string ShopName1 {
			get {
				return this.ShopName1Field;
			}
			set {
				this.ShopName1Field = value;
			}
		}
		
		public string ShopName2 {
			get {
				return this.ShopName2Field;
			}
			set {
				this.ShopName2Field = value;
			}
		}
		
		public string ShopState {
			get {
				return this.ShopStateField;
			}
			set {
				this.ShopStateField = value;
			}
		}
		
		public string ShopZip {
			get {
				return this.ShopZipField;
			}
			set {
				this.ShopZipField = value;
			}
		}
		
		public string ThirdPersonAddress {
			get {
				return this.ThirdPersonAddressField;
			}
			set {
				this.ThirdPersonAddressField = value;
			}
		}
		
		public string ThirdPersonAddress2 {
			get {
				return this.ThirdPersonAddress2Field;
			}
			set {
				this.ThirdPersonAddress2Field = value;
			}
		}
		
		public string ThirdPersonAddress3 {
			get {
				return this.ThirdPersonAddress3Field;
			}
			set {
				this.ThirdPersonAddress3Field = value;
			}
		}
		
		public string TouristAddress {
			get {
				return this.TouristAddressField;
			}
			set {
				this.TouristAddressField = value;
			}
		}
		
		public string TouristAddress2 {
			get {
				return this.TouristAddress2Field;
			}
			set {
				this.TouristAddress2Field = value;
			}
		}
		
		public string TouristAddress3 {
			get {
				return this.TouristAddress3Field;
			}
			set {
				this.TouristAddress3Field = value;
			}
		}
		
		public string TouristCity {
			get {
				return this.TouristCityField;
			}
			set {
				this.TouristCityField = value;
			}
		}
		
		public string TouristCountryOfFinalDestination {
			get {
				return this.TouristCountryOfFinalDestinationField;
			}
			set {
				this.TouristCountryOfFinalDestinationField = value;
			}
		}
		
		public string TouristCountryOfResidence {
			get {
				return this.TouristCountryOfResidenceField;
			}
			set {
				this.TouristCountryOfResidenceField = value;
			}
		}
		
		public string TouristEmail {
			get {
				return this.TouristEmailField;
			}
			set {
				this.TouristEmailField = value;
			}
		}
		
		public string TouristFirstName {
			get {
				return this.TouristFirstNameField;
			}
			set {
				this.TouristFirstNameField = value;
			}
		}
		
		public string TouristGender {
			get {
				return this.TouristGenderField;
			}
			set {
				this.TouristGenderField = value;
			}
		}
		
		public string TouristLastName {
			get {
				return this.TouristLastNameField;
			}
			set {
				this.TouristLastNameField = value;
			}
		}
		
		public string TouristMobilePhone {
			get {
				return this.TouristMobilePhoneField;
			}
			set {
				this.TouristMobilePhoneField = value;
			}
		}
		
		public string TouristPassport {
			get {
				return this.TouristPassportField;
			}
			set {
				this.TouristPassportField = value;
			}
		}
		
		public string TouristPassportIssuedBy {
			get {
				return this.TouristPassportIssuedByField;
			}
			set {
				this.TouristPassportIssuedByField = value;
			}
		}
		
		public string TouristState {
			get {
				return this.TouristStateField;
			}
			set {
				this.TouristStateField = value;
			}
		}
		
		public string TouristZip {
			get {
				return this.TouristZipField;
			}
			set {
				this.TouristZipField = value;
			}
		}
		
		/// <summary>
		/// Reads DateTime.MinValue until set, and since the setter keeps the incoming Kind, a value
		/// read back may be Local, Utc or Unspecified.
		/// </summary>
		public System.DateTime UpdateDate {
			get {
				return this.UpdateDateField;
			}
			set {
				this.UpdateDateField = value;
			}
		}

		public System.Nullable<int> TouristCountryNumISOCode {
			get {
				return this.TouristCountryNumISOCodeField;
			}
			set {
				this.TouristCountryNumISOCodeField = value;
			}
		}
		
		public string DebitCCNumber {
			get {
				return this.DebitCCNumberField;
			}
			set {
				this.DebitCCNumberField = value;
			}
		}
		
		public string RefundCCNumber {
			get {
				return this.RefundCCNumberField;
			}
			set {
				this.RefundCCNumberField = value;
			}
		}
		
		/// <summary>
		/// No hashing is done here; the property stores the string it receives, and assigning
		/// DebitCCNumber does not update it.
		/// </summary>
		public string DebitCCNumberHashed {
			get {
				return this.DebitCCNumberHashedField;
			}
			set {
				this.DebitCCNumberHashedField = value;
			}
		}
		
		public string RefundCCNumberHashed {
			get {
				return this.RefundCCNumberHashedField;
			}
			set {
				this.RefundCCNumberHashedField = value;
			}
		}
		
		/// <summary>
		/// No masking is applied here; this value changes only when assigned directly.
		/// </summary>
		public string DebitCCNumberMasked {
			get {
				return this.DebitCCNumberMaskedField;
			}
			set {
				this.DebitCCNumberMaskedField = value;
			}
		}
		
		public string RefundCCNumberMasked {
			get {
				return this.RefundCCNumberMaskedField;
			}
			set {
				this.RefundCCNumberMaskedField = value;
			}
		}
		
		/// <summary>
		/// Nullable, so an absent code reads as null; nothing here checks it against BankCountry.
		/// </summary>
		public System.Nullable<int> BankAccountCountryIsoCode {
			get {
				return this.BankAccountCountryIsoCodeField;
			}
			set {
				this.BankAccountCountryIsoCodeField = value;
			}
		}
		
		public string GripsSolution {
			get {
				return this.GripsSolutionField;
			}
			set {
				this.GripsSolutionField = value;
			}
		}

		public System.Nullable<int> DeskCode {
			get {
				return this.DeskCodeField;
			}
			set {
				this.DeskCodeField = value;
			}
		}
		
		/// <summary>
		/// Independent of RefundDateUTC; setting one leaves the other unchanged.
		/// </summary>
		public System.Nullable<System.DateTime> RefundDate {
			get {
				return this.RefundDateField;
			}
			set {
				this.RefundDateField = value;
			}
		}
		
		public System.Nullable<int> RefundPointNumber {
			get {
				return this.RefundPointNumberField;
			}
			set {
				this.RefundPointNumberField = value;
			}
		}
		
		public string BankCheque {
			get {
				return this.BankChequeField;
			}
			set {
				this.BankChequeField = value;
			}
		}
		
		public string BankChequeFirstName {
			get {
				return this.BankChequeFirstNameField;
			}
			set {
				this.BankChequeFirstNameField = value;
			}
		}
		
		public string BankChequeLastName {
			get {
				return this.BankChequeLastNameField;
			}
			set {
				this.BankChequeLastNameField = value;
			}
		}
		
		public string BankChequeAddress {
			get {
				return this.BankChequeAddressField;
			}
			set {
				this.BankChequeAddressField = value;
			}
		}
		
		public string BankChequeZip {
			get {
				return this.BankChequeZipField;
			}
			set {
				this.BankChequeZipField = value;
			}
		}
		
		public string BankChequeCity {
			get {
				return this.BankChequeCityField;
			}
			set {
				this.BankChequeCityField = value;
			}
		}
		
		public System.Nullable<int> BankChequeCountryCode {
			get {
				return this.BankChequeCountryCodeField;
			}
			set {
				this.BankChequeCountryCodeField = value;
			}
		}
		
		public string BankAccountHolder {
			get {
				return this.BankAccountHolderField;
			}
			set {
				this.BankAccountHolderField = value;
			}
		}
		
		public string RefundCCHolder {
			get {
				return this.RefundCCHolderField;
			}
			set {
				this.RefundCCHolderField = value;
			}
		}
		
		public string DebitCCHolder {
			get {
				return this.DebitCCHolderField;
			}
			set {
				this.DebitCCHolderField = value;
			}
		}
		
		public string BankName {
			get {
				return this.BankNameField;
			}
			set {
				this.BankNameField = value;
			}
		}

		/// <summary>
		/// Alias of Sentence over the same SentenceField. XmlIgnore makes XmlSerializer skip it on
		/// output and input, so the value appears in XML once, under Sentence, rather than twice.
		/// </summary>
		[XmlIgnoreAttribute()]
		public string SentenceI {
			get {
				return this.SentenceField;
			}
			set {
				this.SentenceField = value;
			}
		}
	}
}
#pragma warning restore 1591
