/*
 * Gathers everything for one cheque request: cheque details, tourist, shop and payment
 * information, free text, culture, date format, invoice and guide numbers, purchase date, identity
 * flag, transaction type, assistant code, creator trait and custom parameters. Each nested part
 * has a concrete property that XML serialization uses and an XmlIgnore interface view for
 * IChequeRequest callers; both read and write the same field. Custom parameters live in a List
 * that code edits through CustomParameterList, while CustomParameters turns that list into an
 * array for serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;
using System.Linq;

namespace TalviTia.GripsNow.Interfaces {
	[Serializable()]
	public class ChequeRequest : IChequeRequest {





		/// <summary>
		/// Starts as an empty list, so CustomParameters and callers adding through
		/// CustomParameterList have a list to work on.
		/// </summary>
		[System.Runtime.Serialization.OptionalField()]
		private List<ExtInfo> CustomParametersField = new List<ExtInfo>();

		/// <summary>
		/// Hands out the live list, so adding to it changes what CustomParameters returns;
		/// XmlIgnore leaves XML to the array property.
		/// </summary>
		[XmlIgnore]
		public List<ExtInfo> CustomParameterList {
			get { return CustomParametersField; }
			set { CustomParametersField = value; }
		}



		[System.Runtime.Serialization.OptionalField()]
		private ChequeDetails ChequeDetailsField;

		[System.Runtime.Serialization.OptionalField()]
		private TouristDetails TouristInfoField;

		[System.Runtime.Serialization.OptionalField()]
		private ShopInformation ShopInfoField;

		[System.Runtime.Serialization.OptionalField()]
		private PaymentInformation PaymentInfoField;

		[System.Runtime.Serialization.OptionalField()]
		private string FreeTextField;

		[System.Runtime.Serialization.OptionalField()]
		private string DateFormatField;

		[System.Runtime.Serialization.OptionalField()]
		private string CultureField;

		[System.Runtime.Serialization.OptionalField()]
		private string ShopInvoiceNumberField;

		[System.Runtime.Serialization.OptionalField()]
		private string TourGuideNumberField;

		[System.Runtime.Serialization.OptionalField()]
		private DateTime PurchaseDateField;

		[System.Runtime.Serialization.OptionalField()]
		private bool IsIdentityCheckedField;

		[System.Runtime.Serialization.OptionalField()]
		private string TransactionTypeField;

		[System.Runtime.Serialization.OptionalField()]
		private string SalesAssistantCodeField;

		[System.Runtime.Serialization.OptionalField()]
		private string CreatorTraitField;


		#region IChequeRequest Members

		public ChequeDetails ChequeDetails {
			get {
				return this.ChequeDetailsField;
			}
			set {
				this.ChequeDetailsField = value;
			}
		}

		[XmlIgnore]
		public IChequeDetails ChequeDetailsI {
			get {
				return ChequeDetailsField;
			}
			// The as cast stores null for any IChequeDetails that is not a ChequeDetails, dropping
			// the value without an error; TouristInfoI, ShopInfoI and PaymentInfoI behave the same
			// way.
			set {
				ChequeDetailsField = value as ChequeDetails;
			}
		}

		public TouristDetails TouristInfo {
			get {
				return TouristInfoField;
			}
			set {
				this.TouristInfoField = value;
			}
		}

		[XmlIgnore]
		public ITouristDetails TouristInfoI {
			get {
				return TouristInfoField;
			}
			set {
				TouristInfoField = value as TouristDetails;
			}
		}

		public ShopInformation ShopInfo {
			get {
				return ShopInfoField;
			}
			set {
				this.ShopInfoField = value;
			}
		}

		[XmlIgnore]
		public IShopInformation ShopInfoI {
			get {
				return ShopInfoField;
			}
			set {
				this.ShopInfoField = value as ShopInformation;
			}
		}

		public PaymentInformation PaymentInfo {
			get {
				return PaymentInfoField;
			}
			set {
				this.PaymentInfoField = value;
			}
		}

		[XmlIgnore]
		public IPaymentInformation PaymentInfoI {
			get {
				return PaymentInfoField;
			}
			set {
				PaymentInfoField = value as PaymentInformation;
			}
		}

		public string FreeText {
			get {
				return FreeTextField;
			}
			set {
				FreeTextField = value;
			}
		}

		public string DateFormat {
			get {
				return DateFormatField;
			}
			set {
				DateFormatField = value;
			}
		}

		public string Culture {
			get {
				return this.CultureField;
			}
			set {
				this.CultureField = value;
			}
		}

		public string ShopInvoiceNumber {
			get {
				return this.ShopInvoiceNumberField;
			}
			set {
				this.ShopInvoiceNumberField = value;
			}
		}

		public string TourGuideNumber {
			get {
				return this.TourGuideNumberField;
			}
			set {
				this.TourGuideNumberField = value;
			}
		}

		/// <summary>
		/// Stored unchanged, with no kind adjustment, unlike Amounts.ReceiptDate.
		/// </summary>
		public DateTime PurchaseDate {
			get {
				return this.PurchaseDateField;
			}
			set {
				this.PurchaseDateField = value;
			}
		}

		public bool IsIdentityChecked {
			get {
				return this.IsIdentityCheckedField;
			}
			set {
				this.IsIdentityCheckedField = value;
			}
		}

		public string TransactionType {
			get {
				return this.TransactionTypeField;
			}
			set {
				this.TransactionTypeField = value;
			}
		}

		public string SalesAssistantCode {
			get {
				return this.SalesAssistantCodeField;
			}
			set {
				this.SalesAssistantCodeField = value;
			}
		}

		public string CreatorTrait {
			get {
				return this.CreatorTraitField;
			}
			set {
				this.CreatorTraitField = value;
			}
		}

		public ExtInfo[] CustomParameters {
			get {
				// An empty list yields null rather than an empty array, so XML serialization
				// writes no element for it. Otherwise a copy is returned, and changes to that
				// array do not reach the list.
				if (CustomParametersField.Count.Equals(0))
					return null;

				return this.CustomParametersField.ToArray();
			}
			set {
				// Copies the given items into a new list that replaces the old one; a null value
				// makes the List constructor throw ArgumentNullException.
				CustomParametersField = new List<ExtInfo>(value);
			}


		}
	}
	#endregion
}
