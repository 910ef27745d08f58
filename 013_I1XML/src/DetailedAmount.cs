/*
 * Holds the figures and descriptive fields of one purchased item or receipt line as a plain data
 * object with no logic. Each public property ending in 1 reads and writes the private field with
 * the same name minus that suffix, with no checks or conversion.
 */
using System;

namespace I1XML
{
	/// <summary>
	/// Internal, so only code in this assembly can create or fill it.
	/// </summary>
	internal class DetailedAmount
	{
		/// <summary>
		/// The amount fields are independent: nothing here keeps NetAmount plus VATAmount equal to
		/// GrossAmount, or unit amounts times quantity equal to the totals.
		/// </summary>
		public decimal VATRate1
		{
			get { return VATRate; }
			set { VATRate = value; }
		} private decimal VATRate;

		public decimal GrossAmount1
		{
			get { return GrossAmount; }
			set { GrossAmount = value; }
		} private decimal GrossAmount;

		public decimal UnitGrossAmount1
		{
			get { return UnitGrossAmount; }
			set { UnitGrossAmount = value; }
		} private decimal UnitGrossAmount;

		/// <summary>
		/// Fractional quantity, unlike the whole-number Quantity1 further down.
		/// </summary>
		public decimal UnitQuantity1
		{
			get { return UnitQuantity; }
			set { UnitQuantity = value; }
		} private decimal UnitQuantity;

		public decimal NetAmount1
		{
			get { return NetAmount; }
			set { NetAmount = value; }
		} private decimal NetAmount;

		public decimal UnitNetAmount1
		{
			get { return UnitNetAmount; }
			set { UnitNetAmount = value; }
		} private decimal UnitNetAmount;

		public decimal VATAmount1
		{
			get { return VATAmount; }
			set { VATAmount = value; }
		} private decimal VATAmount;

		public decimal UnitVATAmount1
		{
			get { return UnitVATAmount; }
			set { UnitVATAmount = value; }
		} private decimal UnitVATAmount;

		public string Measure1
		{
			get { return Measure; }
			set { Measure = value; }
		} private string Measure;

		public string MeasurementUnit1
		{
			get { return MeasurementUnit; }
			set { MeasurementUnit = value; }
		} private string MeasurementUnit;

		public long GoodID1
		{
			get { return GoodID; }
			set { GoodID = value; }
		} private long GoodID;

        /// <summary>
        /// Backed by lowercase isLuxury, the one field here that breaks the naming pattern.
        /// </summary>
        public bool IsLuxury1
        {
            get { return isLuxury; }
            set { isLuxury = value; }
        } private bool isLuxury;

        public bool Refundable1
        {
            get { return Refundable; }
            set { Refundable = value; }
        } private bool Refundable;

		public int Quantity1
		{
			get { return Quantity; }
			set { Quantity = value; }
		} private int Quantity;

		public string GoodDescription1
		{
			get { return GoodDescription; }
			set { GoodDescription = value; }
		} private string GoodDescription;

		public string PurchasePaymentMethod1
		{
			get { return PurchasePaymentMethod; }
			set { PurchasePaymentMethod = value; }
		} private string PurchasePaymentMethod;

		public string DetailedGoodDescription1
		{
			get { return DetailedGoodDescription; }
			set { DetailedGoodDescription = value; }
		} private string DetailedGoodDescription;

		public string ReceiptNumber1
		{
			get { return ReceiptNumber; }
			set { ReceiptNumber = value; }
		}
		private string ReceiptNumber;

		public string ProductCode1
		{
			get { return ProductCode; }
			set { ProductCode = value; }
		} private string ProductCode;

		/// <summary>
		/// When unset, this returns DateTime.MinValue and unset decimals return 0, so a missing
		/// value cannot be told apart from a real zero here.
		/// </summary>
		public DateTime ReceiptDate1
		{
			get { return ReceiptDate; }
			set { ReceiptDate = value; }
		} private DateTime ReceiptDate;

		public DetailedAmount() { }
	}
}
