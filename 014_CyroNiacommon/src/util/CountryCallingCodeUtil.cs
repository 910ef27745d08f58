/*
 * Loads the country calling code table from XML through an IXmlReader and sorts it once,
 * numerically descending by calling code. Lookups map calling codes to countries and countries to
 * codes. Phone numbers are normalized to bare digits, split into calling code and subscriber part
 * against the sorted table, or merged into the "M+" form.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CyroNia.common.token;
using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	public class CountryCallingCodeUtil : ICountryCallingCodeUtil
	{
		#region implementing ICountryCallingCodeUtil.

		private CountryCallingCodes countryCallingCodes;
		private IXmlReader<CountryCallingCodes> xmlReader;

		public CountryCallingCodeUtil()
		{
			xmlReader = new XmlReader<CountryCallingCodes>();
			Init();
		}

		public CountryCallingCodeUtil(IXmlReader<CountryCallingCodes> xmlReader)
		{
			this.xmlReader = xmlReader;
			Init();
		}

		private void Init()
		{
			countryCallingCodes = xmlReader.Read();
			// Descending order makes the first prefix match the longest: a code that is a prefix
			// of another is numerically smaller, so for example 49 is tried before 4.
			countryCallingCodes.CountryCallingCode.Sort(new CountryCallingCodeComparer());
		}

		public CountryCallingCodes GetCodes()
		{
			return countryCallingCodes;
		}

		public List<Countries> GetCountryByCountryCallingCode(short countryCallingCode)
		{
			// If no entry has the code, Find returns null and reading Countries throws
			// NullReferenceException.
			return countryCallingCodes.CountryCallingCode.Find(
				x => x.CallingCode == countryCallingCode).Countries;
		}

		public List<CountryCallingCode> GetCodes(string countryAlpha3IsoCode)
		{
			return countryCallingCodes.CountryCallingCode.FindAll (
				delegate (CountryCallingCode x) {
					return x.Countries.Exists(
						y => y.CountryAlpha3IsoCode == countryAlpha3IsoCode
					);
				}
			);
		}

		public List<CountryCallingCode> GetCodes(short countryCode)
		{
			return countryCallingCodes.CountryCallingCode.FindAll (
				delegate (CountryCallingCode x) {
					return x.Countries.Exists(
						y => y.Country.code == countryCode
					);
				}
			);
		}

		public PhoneNumber SplitPhoneNumber(string phoneNumber)
		{
			// Normalization runs first, so "M+49 170 1234567" is matched as "491701234567".
			string pn = validatePhoneNumber(phoneNumber);

			foreach (CountryCallingCode cccItem in countryCallingCodes.CountryCallingCode)
			{
				if (pn.StartsWith(cccItem.CallingCode.ToString()))
				{
					var result = new PhoneNumber();
					result.CountryCallingCode = cccItem.CallingCode;
					result.SubscriberNumber = pn.Substring(cccItem.CallingCode.ToString().Length);
					return result;
				}
			}
			// Null means no calling code in the table prefixes the number.
			return null;
		}

		public PhoneNumber SplitPhoneNumber(Token mobilePhoneToken)
		{
			if (mobilePhoneToken.tokenType != TokenType.MOBILE_PHONE)
				throw new Exception("Provided token is no mobile phone token.");
            return SplitPhoneNumber(mobilePhoneToken.tokenValues.phone);
		}

		public string MergePhoneNumber(short countryCallingCode, string phoneNumber)
		{
			// The calling code must exist in the loaded table, and the subscriber part must be
			// digits only.
			if (!countryCallingCodes.CountryCallingCode.Exists (x => x.CallingCode == countryCallingCode)) {
				throw new Exception ("Country calling code " + countryCallingCode +
					" does not exist in configuration.");
			}
			if (! Regex.IsMatch(phoneNumber, @"^[0-9]+$")) {
				throw new Exception (string.Format (
					"Phone number contains invalid character. Only digits are allowed - {0}", phoneNumber));
			}
			// For example code 49 and "1701234567" give "M+491701234567"; it is then normalized
			// only to check its length.
			var number = "M+" + countryCallingCode + phoneNumber;
			validatePhoneNumber (number);
			return number;
		}

        internal static string validatePhoneNumber(string phoneNumber)
		{
			// Strips 'M', '.', '-', '+' and whitespace; anything left that is not a digit is
			// rejected.
			string result = Regex.Replace(phoneNumber, @"[M\.\-\+\s]", "");
			if (! Regex.IsMatch(result, @"^[0-9]+$")) {
				throw new Exception ("Phone number contains invalid character. Only numbers are allowed - " + result);
			}
			// A leading international "00" is dropped before the length check.
			if (result.StartsWith("00", StringComparison.InvariantCulture)) {
				result = result.Remove(0, 2);
			}
			// Accepts 8 to 15 digits inclusive.
			if (result.Length < 8 || result.Length > 15) {
				throw new Exception("phone number must be more than 8 digits and less than 15 digits long");
			}
			return result;
		}

		#endregion
	}

	internal class CountryCallingCodeComparer : IComparer<CountryCallingCode>
	{
		public int Compare(CountryCallingCode x, CountryCallingCode y)
		{
			// Larger codes sort first; the comparer never returns 0, even for equal codes.
			if (x.CallingCode <= y.CallingCode)
				return 1;
			else
				return -1;
		}
	}
}
