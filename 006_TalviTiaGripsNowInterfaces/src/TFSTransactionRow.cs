/*
 * Holds one line item of a transaction: the good's ID and descriptions, quantity, unit prices, row
 * amounts, VAT rate and amount, an export gross amount, and the receipt number and date for the
 * line. Each private field is exposed through a pass-through property, except ReceiptDate, whose
 * setter relabels non-null values as local time. Most amounts and the quantity are nullable, so an
 * unset value reads null. RowVatRate, Active, the two long IDs and the two timestamps are plain
 * value types that read 0 or DateTime.MinValue until set. No property is computed from another.
 */
namespace TalviTia.GripsNow.Interfaces
{
	using System.Xml.Serialization;
    [System.SerializableAttribute()]
    	
		#pragma warning disable 1591
	
	public class TFSTransactionRow : global::TalviTia.GripsNow.Interfaces.Data.ITFSTransactionRow
	{
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TFSTransactionRowIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ActiveField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreationDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GoodDescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GoodDetailDescriptionField;

        /// <summary>
        /// Nullable long: null means no good is referenced, which is distinct from an ID of 0.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long? GoodIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal? RowGrossAmountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal? RowNetAmountField;

        /// <summary>
        /// Nothing here multiplies quantity by a unit price: with quantity 3 and UnitGrossPrice 10,
        /// RowGrossAmount stays whatever was assigned rather than becoming 30.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? RowQuantityField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal? RowVatAmountField;

        /// <summary>
        /// The only non-nullable amount among the row fields; a row whose rate was never set reads
        /// 0, which cannot be told apart from an explicit zero rate.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal RowVatRateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal? UnitGrossPriceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal? UnitNetPriceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal? UnitVatAmountField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UpdateDateField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TFSTransactionIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReceiptNumberField;

        /// <summary>
        /// Formatter deserialization fills this field directly without running the setter, so a
        /// deserialized value keeps the Kind it was stored with.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ReceiptDateField;

        /// <summary>
        /// Separate from RowGrossAmountField; neither is derived from the other.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> RowExportGrossAmountField;

        public string ReceiptNumber
        {
            get
            {
                return this.ReceiptNumberField;
            }
            set
            {
                this.ReceiptNumberField = value;
            }
        }

        /// <summary>
        /// Accepts null, unlike the non-nullable ReceiptDate on the receipt class.
        /// </summary>
        public System.Nullable<System.DateTime> ReceiptDate
        {
            get
            {
                return this.ReceiptDateField;
            }
            set
            {
                this.ReceiptDateField = value;
                // Nullable<DateTime>.Equals(null) is true exactly when no date is present, so this
                // branch runs only for a non-null value and value.Value cannot throw. A null input
                // leaves the field null; 08:30 marked Utc becomes 08:30 marked Local, with the
                // clock time unchanged.
                if (!ReceiptDateField.Equals(null))
                    this.ReceiptDateField = System.DateTime.SpecifyKind(value.Value, System.DateTimeKind.Local);
            }
        }

        /// <summary>
        /// Stored as given; it is not derived from RowGrossAmount or any VAT value.
        /// </summary>
        public System.Nullable<decimal> RowExportGrossAmount
        {
            get
            {
                return this.RowExportGrossAmountField;
            }
            set
            {
                this.RowExportGrossAmountField = value;
            }
        }

        public long TFSTransactionRowID {
            get {
                return this.TFSTransactionRowIDField;
            }
            set {
                this.TFSTransactionRowIDField = value;
            }
        }

        public int Active {
            get {
                return this.ActiveField;
            }
            set {
                this.ActiveField = value;
            }
        }

        public System.DateTime CreationDate {
            get {
                return this.CreationDateField;
            }
            set {
                this.CreationDateField = value;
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

        public string GoodDetailDescription {
            get {
                return this.GoodDetailDescriptionField;
            }
            set {
                this.GoodDetailDescriptionField = value;
            }
        }

        public long? GoodID {
            get {
                return this.GoodIDField;
            }
            set {
                this.GoodIDField = value;
            }
        }

        public decimal? RowGrossAmount
        {
            get {
                return this.RowGrossAmountField;
            }
            set {
                this.RowGrossAmountField = value;
            }
        }

        public decimal? RowNetAmount
        {
            get {
                return this.RowNetAmountField;
            }
            set {
                this.RowNetAmountField = value;
            }
        }

        /// <summary>
        /// Nullable, so a row with no quantity reads null; nothing here rejects zero or negative
        /// counts.
        /// </summary>
        public int? RowQuantity {
            get {
                return this.RowQuantityField;
            }
            set {
                this.RowQuantityField = value;
            }
        }

        public decimal? RowVatAmount {
            get {
                return this.RowVatAmountField;
            }
            set {
                this.RowVatAmountField = value;
            }
        }

        public decimal RowVatRate {
            get {
                return this.RowVatRateField;
            }
            set {
                this.RowVatRateField = value;
            }
        }

        public decimal? UnitGrossPrice {
            get {
                return this.UnitGrossPriceField;
            }
            set {
                this.UnitGrossPriceField = value;
            }
        }

        public decimal? UnitNetPrice {
            get {
                return this.UnitNetPriceField;
            }
            set {
                this.UnitNetPriceField = value;
            }
        }

        public decimal? UnitVatAmount {
            get {
                return this.UnitVatAmountField;
            }
            set {
                this.UnitVatAmountField = value;
            }
        }

        public System.DateTime UpdateDate {
            get {
                return this.UpdateDateField;
            }
            set {
                this.UpdateDateField = value;
            }
        }

        /// <summary>
        /// Plain long with the same name and type as on the detail, ext-info and receipt classes; a
        /// row that is never assigned one reports 0.
        /// </summary>
        public long TFSTransactionID {
            get {
                return this.TFSTransactionIDField;
            }
            set {
                this.TFSTransactionIDField = value;
            }
        }
	}
}
#pragma warning restore 1591
