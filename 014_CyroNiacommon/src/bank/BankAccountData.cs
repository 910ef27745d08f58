/*
 * Mutable holder of one bank account's fields, where null means absent; the bank validation
 * normalizes these fields in place and may derive bankCountryNr from IBAN or BIC.
 */
using System;


namespace CyroNia.common.bank
{

	/// <summary>
	/// A class holding bank account data.
	/// </summary>
	public class BankAccountData
	{

		public String accountNr;
		public String bankAddress;
		public String bankCity;
		public short? bankCountryNr;
		public String bankName;
		public String bankZip;
		public String bic;
		public String clearingNr;
		public String currency;
		public String iban;
		public String ownerCity;
		public short? ownerCountry;
		public String ownerFirstname;
		public String ownerLastname;
		public String ownerZip;
		public BankAccountType? type;

	}
}
