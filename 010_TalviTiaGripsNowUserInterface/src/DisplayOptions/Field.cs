namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	using System;
	using System.Xml.Serialization;

	/// <summary>
	/// A list of valid data provider fields.
	/// </summary>
	[Serializable]
	public enum Field
	{
		/// <summary>Contingency issuing</summary>
		[XmlEnum(Name = "ContingencyIssuing")]ContingencyIssuing,
		
		/// <summary>Issuing date</summary>
		[XmlEnum(Name = "IssuingDate")]IssuingDate,
		
		/// <summary>Card number</summary>
		[XmlEnum(Name = "CardNumber")]CardNumber,
		
		/// <summary>Token search</summary>
		[XmlEnum(Name = "TokenSearch")]TokenSearch,
		
		/// <summary>First name</summary>
		[XmlEnum(Name = "FirstName")]FirstName,
		
		/// <summary>Last name</summary>
		[XmlEnum(Name = "LastName")]LastName,
		
		/// <summary>Passport</summary>
		[XmlEnum(Name = "Passport")]Passport,
		
		/// <summary>Issued by</summary>
		[XmlEnum(Name = "IssuedBy")]IssuedBy,
		
		/// <summary>Customer search</summary>
		[XmlEnum(Name = "CustomerSearch")]CustomerSearch,
		
		/// <summary>Arrival date</summary>
		[XmlEnum(Name = "ArrivalDate")]ArrivalDate,
		
		/// <summary>Departure date</summary>
		[XmlEnum(Name = "DepartureDate")]DepartureDate,
		
		/// <summary>Street</summary>
		[XmlEnum(Name = "Street")]Street,
		
		/// <summary>City</summary>
		[XmlEnum(Name = "City")]City,
		
		/// <summary>Zip code</summary>
		[XmlEnum(Name = "ZipCode")]ZipCode,
		
		/// <summary>Country</summary>
		[XmlEnum(Name = "Country")]Country,
		
		/// <summary>Shop</summary>
		[XmlEnum(Name = "Shop")]Shop,
		
		/// <summary>Service</summary>
		[XmlEnum(Name = "Service")]Service,
		
		/// <summary>Final destination</summary>
		[XmlEnum(Name = "FinalDestination")]FinalDestination,
		
		/// <summary>Purchase date</summary>
		[XmlEnum(Name = "PurchaseDate")]PurchaseDate,
		
		/// <summary>Refund method</summary>
		[XmlEnum(Name = "RefundMethod")]RefundMethod,
		
		/// <summary>Account holder</summary>
		[XmlEnum(Name = "AccountHolder")]AccountHolder,
		
		/// <summary>Account</summary>
		[XmlEnum(Name = "Account")]Account,
		
		/// <summary>Code</summary>
		[XmlEnum(Name = "Code")]Code,
		
		/// <summary>Bank name</summary>
		[XmlEnum(Name = "BankName")]BankName,
		
		/// <summary>Bank address</summary>
		[XmlEnum(Name = "BankAddress")]BankAddress,
		
		/// <summary>Credit card holder</summary>
		[XmlEnum(Name = "CreditCardHolder")]CreditCardHolder,
		
		/// <summary>Credit card number</summary>
		[XmlEnum(Name = "CreditCardNumber")]CreditCardNumber,
		
		/// <summary>Credit card company</summary>
		[XmlEnum(Name = "CreditCardCompany")]CreditCardCompany,
		
		/// <summary>Expiration month</summary>
		[XmlEnum(Name = "ExpirationMonth")]ExpirationMonth,
		
		/// <summary>Expiration year</summary>
		[XmlEnum(Name = "ExpirationYear")]ExpirationYear,
		
		/// <summary>Email address</summary>
		[XmlEnum(Name = "EmailAddress")]EmailAddress,
		
		/// <summary>Tour guide number</summary>
		[XmlEnum(Name = "TourGuideNumber")]TourGuideNumber,
		
		/// <summary>Invoice number</summary>
		[XmlEnum(Name = "InvoiceNumber")]InvoiceNumber,
		
		/// <summary>Free text</summary>
		[XmlEnum(Name = "FreeText")]FreeText,
		
		/// <summary>Total charge amount</summary>
		[XmlEnum(Name = "TotalChargeAmount")]TotalChargeAmount,
		
		/// <summary>Total purchase amount</summary>
		[XmlEnum(Name = "TotalPurchaseAmount")]TotalPurchaseAmount,
		
		/// <summary>Total netto purchase amount</summary>
		[XmlEnum(Name = "TotalNetPurchaseAmount")]TotalNetPurchaseAmount,
		
		/// <summary>Total refund amount</summary>
		[XmlEnum(Name = "TotalRefundAmount")]TotalRefundAmount,
		
		/// <summary>Total VAT amount</summary>
		[XmlEnum(Name = "TotalVATAmount")]TotalVATAmount,
		
		/// <summary>VatOff card number</summary>
		[XmlEnum(Name = "VatOffCardNumber")]VatOffCardNumber,
		
		/// <summary>VatOff card scheme</summary>
		[XmlEnum(Name = "VatOffCardScheme")]VatOffCardScheme,
		
		/// <summary>VatOff Expiration Date</summary>
		[XmlEnum(Name = "VatOffExpirationDate")]VatOffExpirationDate,
		
		/// <summary>Customer date of birth</summary>
		[XmlEnum(Name = "DateOfBirth")]DateOfBirth,

                #region @@@ MULTICHEQUE
                /// <summary>
                /// These members follow DateOfBirth without explicit values, so each takes the next
                /// integer in declaration order. Inserting a member above them renumbers every
                /// later one for any code that stores or compares the numeric value.
                /// </summary>
                [XmlEnum(Name = "Token")]Token,
                [XmlEnum(Name = "DocId")]DocId,
                [XmlEnum(Name = "FromIssueDate")]FromIssueDate,
                [XmlEnum(Name = "ToIssueDate")]ToIssueDate,
                /// <summary>
                /// PassportNumber has its own XML name, separate from Passport, so configuration
                /// files must use whichever name the reading code expects; the two are never
                /// interchangeable.
                /// </summary>
                [XmlEnum(Name = "PassportNumber")]PassportNumber,
                /// <summary>
                /// The XmlEnum name is the text stored in the configuration XML. Renaming the
                /// member alone keeps files readable, but changing the Name string makes existing
                /// files fail to deserialize that value.
                /// </summary>
                [XmlEnum(Name = "PortOfEntry")]PortOfEntry,
                [XmlEnum(Name = "StatusOfResidence")]StatusOfResidence,
                #endregion


                /// <summary>
                /// New members go at the end of the enum, which keeps the integer values of all
                /// earlier fields unchanged.
                /// </summary>
                [XmlEnum(Name = "TotalVATOffDiscountAmount")]TotalVATOffDiscountAmount,
                /// <summary>
                /// This is the last member, so appending after it is the only change that leaves
                /// every existing integer value in place.
                /// </summary>
                [XmlEnum(Name = "TotalVATOffPayment")] TotalVATOffPayment
	}
}
