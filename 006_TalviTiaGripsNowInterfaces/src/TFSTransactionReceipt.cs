/*
 * Holds one receipt of a transaction: its number, date, gross, net and VAT amounts, VAT rate,
 * status and timestamps, each behind a public property. Every property passes values straight
 * through except ReceiptDate, whose setter relabels the incoming DateTime as local time. The
 * decimal amounts are stored independently and nothing checks that they agree: setting net to 100
 * and VAT to 24 leaves gross at whatever was assigned, not 124.
 */
namespace TalviTia.GripsNow.Interfaces
{
	using System;
    using System.Xml.Serialization;
    [System.SerializableAttribute()]
    
		#pragma warning disable 1591
	
	public class TFSTransactionReceipt : global::TalviTia.GripsNow.Interfaces.Data.ITFSTransactionReceipt
	{
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TFSTransactionReceiptIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ActiveField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreationDateField;

        /// <summary>
        /// Formatter deserialization writes this field directly and bypasses the ReceiptDate
        /// setter, so a value stored this way keeps whatever Kind it was stored with.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ReceiptDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ReceiptGrossAmountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ReceiptNetAmountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReceiptNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ReceiptVatAmountField;

        /// <summary>
        /// No scale is fixed here: the class does not say whether a rate is held as 24 or 0.24, and
        /// it never uses the rate to compute an amount.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ReceiptVatRateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.DateTime UpdateDateField;
		
        [System.Runtime.Serialization.OptionalFieldAttribute()]
		private long TFSTransactionIDField;

        public long TFSTransactionReceiptID {
            get {
                return this.TFSTransactionReceiptIDField;
            }
            set {
                this.TFSTransactionReceiptIDField = value;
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

        /// <summary>
        /// Unlike ReceiptDate, this setter keeps the incoming Kind unchanged.
        /// </summary>
        public System.DateTime CreationDate {
            get {
                return this.CreationDateField;
            }
            set {
                this.CreationDateField = value;
            }
        }

        public System.DateTime ReceiptDate {
            get {
                return this.ReceiptDateField;
            }
            set {
                // SpecifyKind changes only the Kind flag, not the clock time: a value of 08:30
                // marked Utc is stored as 08:30 marked Local, with no shift by the local offset.
                this.ReceiptDateField = DateTime.SpecifyKind(value, DateTimeKind.Local);
            }
        }

        public decimal ReceiptGrossAmount {
            get {
                return this.ReceiptGrossAmountField;
            }
            set {
                this.ReceiptGrossAmountField = value;
            }
        }

        public decimal ReceiptNetAmount {
            get {
                return this.ReceiptNetAmountField;
            }
            set {
                this.ReceiptNetAmountField = value;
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

        public decimal ReceiptVatAmount {
            get {
                return this.ReceiptVatAmountField;
            }
            set {
                this.ReceiptVatAmountField = value;
            }
        }

        public decimal ReceiptVatRate {
            get {
                return this.ReceiptVatRateField;
            }
            set {
                this.ReceiptVatRateField = value;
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
