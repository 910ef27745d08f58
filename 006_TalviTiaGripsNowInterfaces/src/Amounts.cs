/*
 * Holds one line of receipt amounts for XML and runtime serialization: VAT rate, gross, VAT and
 * net amounts, receipt date and number, quantity, unit quantity and measure. Every setter stores
 * the value it is given, except ReceiptDate. Nothing checks that the gross, net and VAT amounts
 * agree with each other or with the rate. ChequeDetails carries an array of these, and
 * DetailedAmounts extends the class with per-unit fields.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces {
	[Serializable()]
	public class Amounts : IAmounts {
		#region IAmounts Members



		/// <summary>
		/// OptionalField lets runtime formatters deserialize a stream that lacks this field,
		/// leaving the default instead of failing; the same holds for every field marked this way
		/// in these classes.
		/// </summary>
		[System.Runtime.Serialization.OptionalField()]
		private decimal VATRateField;

		[System.Runtime.Serialization.OptionalField()]
		private decimal GrossAmountField;

		[System.Runtime.Serialization.OptionalField()]
		private decimal VATAmountField;

		[System.Runtime.Serialization.OptionalField()]
		private decimal NetAmountField;

		[System.Runtime.Serialization.OptionalField()]
		private DateTime ReceiptDateField;

		[System.Runtime.Serialization.OptionalField()]
		private string ReceiptNumberField;

		[System.Runtime.Serialization.OptionalField()]
		private int QuantityField;

		[System.Runtime.Serialization.OptionalField()]
		private bool isLuxury;

		[System.Runtime.Serialization.OptionalField()]
		private string measure;

		[System.Runtime.Serialization.OptionalField()]
		private decimal unitQuantityField;


		public decimal VATRate {
			get {
				return this.VATRateField;
			}
			set {
				this.VATRateField = value;
			}
		}

		public decimal GrossAmount {
			get {
				return this.GrossAmountField;
			}
			set {
				this.GrossAmountField = value;
			}
		}

		public decimal VATAmount {
			get {
				return this.VATAmountField;
			}
			set {
				this.VATAmountField = value;
			}
		}

		public decimal NetAmount {
			get {
				return this.NetAmountField;
			}
			set {
				this.NetAmountField = value;
			}
		}

		public DateTime ReceiptDate {
			get {
				return this.ReceiptDateField;
			}
			// SpecifyKind only relabels the value as Local and does not convert the clock time, so
			// a Utc value keeps its hours and minutes.
			set {
				this.ReceiptDateField = DateTime.SpecifyKind(value,DateTimeKind.Local);
			}
		}

		public string ReceiptNumber {
			get {
				return this.ReceiptNumberField;
			}
			set {
				this.ReceiptNumberField = value;
			}
		}

		public int Quantity {
			get {
				return this.QuantityField;
			}
			set {
				this.QuantityField = value;
			}
		}

		/// <summary>
		/// Starts true, so a new instance counts as refundable; XmlIgnore keeps it out of XML,
		/// though runtime formatters still write this field.
		/// </summary>
		private bool refundable = true;

		[XmlIgnore]
		public bool Refundable {
			get {
				return refundable;
			}
			set {
				refundable = value;
			}
		}

		public bool IsLuxury {
			get {
				return this.isLuxury;
			}
			set {
				this.isLuxury = value;
			}
		}

		public string Measure {
			get {
				return this.measure;
			}
			set {
				this.measure = value;
			}
		}

		public decimal UnitQuantity {
			get {
				return this.unitQuantityField;
			}
			set {
				this.unitQuantityField = value;
			}
		}

		#endregion
	}
}
