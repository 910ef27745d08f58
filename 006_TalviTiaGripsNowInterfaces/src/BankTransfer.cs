/*
 * Carries bank transfer details: bank address, name and code, account number and account holder,
 * all as strings stored without checks. PaymentInformation holds it; XML serialization reads the
 * public properties and runtime formatters read the private fields.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces
{

	[Serializable()]
	public class BankTransfer : IBankTransfer
	{
		#region IBankTransfer Members





		[System.Runtime.Serialization.OptionalField()]
		private string BankAddressField;

		[System.Runtime.Serialization.OptionalField()]
		private string BankNameField;

		[System.Runtime.Serialization.OptionalField()]
		private string BankCodeField;

		[System.Runtime.Serialization.OptionalField()]
		private string AccountNumberField;

		[System.Runtime.Serialization.OptionalField()]
		private string AccountHolderField;


		public string BankAddress
		{
			get
			{
				return this.BankAddressField;
			}
			set
			{
				this.BankAddressField = value;
			}
		}

		public string BankName
		{
			get
			{
				return this.BankNameField;
			}
			set
			{
				this.BankNameField = value;
			}
		}

		public string BankCode
		{
			get
			{
				return this.BankCodeField;
			}
			set
			{
				this.BankCodeField = value;
			}
		}

		/// <summary>
		/// Stored as given; no format or check-digit test is made here, so empty or null values
		/// pass through.
		/// </summary>
		public string AccountNumber
		{
			get
			{
				return this.AccountNumberField;
			}
			set
			{
				this.AccountNumberField = value;
			}
		}

		public string AccountHolder
		{
			get
			{
				return this.AccountHolderField;
			}
			set
			{
				this.AccountHolderField = value;
			}
		}

		#endregion
	}
}
