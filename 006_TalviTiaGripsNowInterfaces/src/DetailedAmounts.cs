/*
 * Extends Amounts with per-item detail, serialized as DetailedAmounts: unit gross, VAT and net
 * amounts, good ID and descriptions, product code, measurement unit and purchase payment method.
 * As in the base class, every setter stores the value as given. Nothing relates the unit amounts
 * to the totals or the quantity in Amounts.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces {
	[Serializable()]
	[XmlType("DetailedAmounts")]
	public class DetailedAmounts : Amounts, IDetailedAmounts {
		#region IDetailedAmounts Members





		/// <summary>
		/// Only the unit amounts are kept here; for example, a unit gross of 12.00 with quantity 3
		/// is not turned into a gross of 36.00 by this class.
		/// </summary>
		[System.Runtime.Serialization.OptionalField()]
		private decimal UnitGrossAmountField;

		[System.Runtime.Serialization.OptionalField()]
		private decimal UnitVATAmountField;

		[System.Runtime.Serialization.OptionalField()]
		private decimal UnitNetAmountField;

		[System.Runtime.Serialization.OptionalField()]
		private string GoodDetailDescriptionField;

		[System.Runtime.Serialization.OptionalField()]
		private string GoodDescriptionField;

		[System.Runtime.Serialization.OptionalField()]
		private long GoodIDField;

		[System.Runtime.Serialization.OptionalField()]
		private decimal UnitQuantityField;

		[System.Runtime.Serialization.OptionalField()]
		private string MeasurementUnitField;

		[System.Runtime.Serialization.OptionalField()]
		private string ProductCodeField;

		[System.Runtime.Serialization.OptionalField()]
		private string PurchasePaymentMethodField;



		public string ProductCode {
			get {
				return this.ProductCodeField;
			}
			set {
				this.ProductCodeField = value;
			}
		}

		public decimal UnitGrossAmount {
			get {
				return this.UnitGrossAmountField;
			}
			set {
				this.UnitGrossAmountField = value;
			}
		}

		public string PurchasePaymentMethod {
			get { return PurchasePaymentMethodField; }
			set { PurchasePaymentMethodField = value; }
		}

		public decimal UnitVATAmount {
			get {
				return this.UnitVATAmountField;
			}
			set {
				this.UnitVATAmountField = value;
			}
		}

		public decimal UnitNetAmount {
			get {
				return this.UnitNetAmountField;
			}
			set {
				this.UnitNetAmountField = value;
			}
		}

		public string GoodDetailDescription {
			get {
				return this.GoodDetailDescriptionField;
			}
			set {
				this.GoodDetailDescriptionField = value;
			}
		}

		public string GoodDescription {
			get {
				return this.GoodDescriptionField;
			}
			set {
				this.GoodDescriptionField = value;
			}
		}

		public long GoodID {
			get {
				return this.GoodIDField;
			}
			set {
				this.GoodIDField = value;
			}
		}

		/// <summary>
		/// This declaration hides Amounts.UnitQuantity with its own field. A value set through an
		/// Amounts-typed reference is therefore invisible through a DetailedAmounts-typed one, and
		/// the reverse.
		/// </summary>
		public decimal UnitQuantity {
			get {
				return this.UnitQuantityField;
			}
			set {
				this.UnitQuantityField = value;
			}
		}

		/// <summary>
		/// Held apart from the base Measure property; the two are stored independently.
		/// </summary>
		public string MeasurementUnit {
			get {
				return this.MeasurementUnitField;
			}
			set {
				this.MeasurementUnitField = value;
			}
		}

		#endregion
	}
}
