using System;
using System.Text.RegularExpressions;
using CyroNia.common.util;


namespace CyroNia.common.bank
{
	public class BIC
	{
		/// <summary>
		/// Four letters for the bank, two for the country, two letters or digits for the location
		/// and an optional three for the branch, so 8 or 11 characters.
		/// </summary>
		private const string BIC_REGEX = "^([a-zA-Z]){4}([a-zA-Z]){2}([0-9a-zA-Z]){2}([0-9a-zA-Z]{3})?$";

		public static BankAccountValidation.Error[] checkBic(string bic)
		{

			Match m = Regex.Match(bic, BIC_REGEX);
			if (!m.Success)
			{
				return new BankAccountValidation.Error[] { BankAccountValidation.Error.INVALID_BIC };
			}
			// A well-formed BIC is still rejected if its country letters are not a known ISO 3166
			// code.
			if (getCountry(bic) == null)
			{
				return new BankAccountValidation.Error[] { BankAccountValidation.Error.INVALID_BIC };
			}
			return new BankAccountValidation.Error[] { };
		}

		/// <summary>
		/// Get the country properties from BIC.
		/// </summary>
		/// <param name="bic">Must not be null.</param>
		/// <returns><see cref="Iso3166.CountryProperties"/> for the country code in BIC, null if BIC is not known</returns>
		public static Iso3166.CountryProperties getCountry(string bic)
		{
			// Characters 5 and 6 hold the country; a string shorter than 6 characters throws here.
			String countryCode = bic.Substring(4, 2);
			return Iso3166.getProperties(countryCode, Iso3166.Namespace.ISO3166);
		}
	}
}
