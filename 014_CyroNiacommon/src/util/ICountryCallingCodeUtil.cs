/*
 * Declares lookups between countries and telephone calling codes, by calling code, alpha-3 or
 * numeric country code, plus splitting and joining phone numbers.
 */
using System.Collections.Generic;
using CyroNia.common.token;
using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	public interface ICountryCallingCodeUtil
	{
		CountryCallingCodes GetCodes();
		List<Countries> GetCountryByCountryCallingCode(short countryCallingCode);
		List<CountryCallingCode> GetCodes(string countryAlpha3IsoCode);
		List<CountryCallingCode> GetCodes(short countryCode);
		PhoneNumber SplitPhoneNumber(string phoneNumber);
		PhoneNumber SplitPhoneNumber(Token mobilePhoneToken);
		string MergePhoneNumber(short countryCallingCode, string phoneNumber);
	}
}
