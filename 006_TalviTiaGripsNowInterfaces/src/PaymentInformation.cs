/*
 * Collects the payment method for a request, serialized as PaymentInfo: a credit card, a bank
 * cheque, a bank transfer and a cash-in-store flag. Nothing here makes these options exclusive, so
 * several can be set at once and readers decide which one applies. The XmlIgnore interface views
 * share the concrete fields.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;


namespace TalviTia.GripsNow.Interfaces
{

	[Serializable()]
	[XmlType("PaymentInfo")]
	public class PaymentInformation : IPaymentInformation
	{
		#region IPaymentInformation Members




		[System.Runtime.Serialization.OptionalField()]
		private CreditCardInformation CreditCardField;

		[System.Runtime.Serialization.OptionalField()]
		private bool CashInStoreField;

		[System.Runtime.Serialization.OptionalField()]
		private BankCheque BankChequeField;

		[System.Runtime.Serialization.OptionalField()]
		private BankTransfer BankTransferField;

		public CreditCardInformation CreditCard
		{
			get
			{
				return this.CreditCardField;
			}
			set
			{
				this.CreditCardField = value;
			}
		}

		public BankCheque BankCheque
		{
			get
			{
				return this.BankChequeField;
			}
			set
			{
				this.BankChequeField = value;
			}
		}

		public BankTransfer BankTransfer
		{
			get
			{
				return this.BankTransferField;
			}
			set
			{
				this.BankTransferField = value;
			}
		}

		public bool CashInStore
		{
			get
			{
				return this.CashInStoreField;
			}
			set
			{
				this.CashInStoreField = value;
			}
		}

		[XmlIgnore]
		public IBankCheque BankChequeI
		{
			get
			{
				return BankChequeField;
			}
			set
			{
				// The as cast stores null for any IBankCheque that is not a BankCheque, without an
				// error; BankTransferI and CreditCardI do the same.
				this.BankChequeField = value as BankCheque;
			}
		}

		[XmlIgnore]
		public IBankTransfer BankTransferI
		{
			get
			{
				return BankTransferField;
			}
			set
			{
				this.BankTransferField = value as BankTransfer; ;
			}
		}

		[XmlIgnore]
		public ICreditCardInformation CreditCardI
		{
			get
			{
				return CreditCardField;
			}
			set
			{
				this.CreditCardField = value as CreditCardInformation;
			}
		}

		#endregion
	}
}
