/*
 * Holds credit card data: expiry year and month, cardholder, company, and the card number in
 * plain, masked, encrypted and hashed forms with a key ID. It raises PropertyChanged when a setter
 * stores a new value. Each setter compares the old and new value first and returns quietly when
 * they match, so listeners see a notification only when the setter finds a change. XML
 * serialization writes it as a CreditCard element, and PaymentInformation holds one instance.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;
using System.ComponentModel;

namespace TalviTia.GripsNow.Interfaces {
	[Serializable()]
	[XmlType("CreditCard")]
	public class CreditCardInformation : ICreditCardInformation {
		#region
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Invokes the handlers only when at least one is subscribed. Each setter passes its
		/// property name as a string literal, so renaming a property needs that literal changed
		/// too.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region ICreditCardInformation Members



		[System.Runtime.Serialization.OptionalField()]
		private int ExpirationYearField;

		[System.Runtime.Serialization.OptionalField()]
		private int ExpirationMonthField;
	
		[System.Runtime.Serialization.OptionalField()]
		private string CardholderNameField;
		[System.Runtime.Serialization.OptionalField()]
		private string CreditCardNumberField;
		[System.Runtime.Serialization.OptionalField()]
		private string CreditCardCompanyField;

		[System.Runtime.Serialization.OptionalField()]
		private string CreditCardNumberMaskedField;

		[System.Runtime.Serialization.OptionalField()]
		private string CreditCardNumberEncryptedField;

		[System.Runtime.Serialization.OptionalField()]
		private string CreditCardNumberHashedField;

		[System.Runtime.Serialization.OptionalField()]
		private string KeyIdField;


		public int ExpirationYear {
			get {
				return this.ExpirationYearField;
			}
			set
			{
				// Integers compare by value, so setting the same year again raises no event. No
				// range check is made, and ExpirationMonth follows the same pattern.
				if (!ExpirationYearField.Equals(value))
				{
					this.ExpirationYearField = value;
					RaisePropertyChanged("ExpirationYear");
				}
			}
		}

		public int ExpirationMonth {
			get {
				return this.ExpirationMonthField;
			}
			set
			{
				if (!ExpirationMonthField.Equals(value))
				{
					this.ExpirationMonthField = value;
					RaisePropertyChanged("ExpirationMonth");
				}
			}
		}



		public string CardholderName {
			get {
				return this.CardholderNameField;
			}
			set
			{
				// Strings are compared by reference, not by content. Equal text held in a
				// different string instance still counts as a change and raises the event; only
				// the very same instance, or null replacing null, is skipped. Every string setter
				// here follows this rule.
				if (!Object.ReferenceEquals(CardholderNameField, value))
				{
					this.CardholderNameField = value;
					RaisePropertyChanged("CardholderName");
				}
			}
		}

		public string CreditCardNumber {
			get {
				return this.CreditCardNumberField;
			}
			set {
				if (!Object.ReferenceEquals(CreditCardNumberField, value))
				{
					this.CreditCardNumberField = value;
					RaisePropertyChanged("CreditCardNumber");
				}
			}
		}

		public string CreditCardCompany {
			get {
				return this.CreditCardCompanyField;
			}
			set {
				if (!Object.ReferenceEquals(CreditCardCompanyField, value))
				{
					this.CreditCardCompanyField = value;
					RaisePropertyChanged("CreditCardCompany");
				}
			}
		}

		public string CreditCardNumberMasked {
			get { return CreditCardNumberMaskedField; }
			set
			{
				if (!Object.ReferenceEquals(CreditCardNumberMaskedField, value))
				{
					CreditCardNumberMaskedField = value;
					RaisePropertyChanged("CreditCardNumberMasked");
				}
			}
		}

		/// <summary>
		/// Stored and announced like the other strings; the class does not encrypt, hash or mask
		/// anything itself, so callers must fill these forms and KeyId consistently.
		/// </summary>
		public string CreditCardNumberEncrypted
		{
			get { return CreditCardNumberEncryptedField; }
			set
			{
				if (!Object.ReferenceEquals(CreditCardNumberEncryptedField, value))
				{
					CreditCardNumberEncryptedField = value;
					RaisePropertyChanged("CreditCardNumberEncrypted");
				}
			}
		}

		public string CreditCardNumberHashed
		{
			get { return CreditCardNumberHashedField; }
			set
			{
				if (!Object.ReferenceEquals(CreditCardNumberHashedField, value))
				{
					CreditCardNumberHashedField = value;
					RaisePropertyChanged("CreditCardNumberHashed");
				}
			}
		}

		public string KeyId
		{
			get { return KeyIdField; }
			set
			{
				if (!Object.ReferenceEquals(KeyIdField, value))
				{
					KeyIdField = value;
					RaisePropertyChanged("KeyId");
				}
			}
		}

		#endregion
	}
}
