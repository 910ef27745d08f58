/*
 * Declares helpers for identity document data: check digit calculation and validation, country
 * lookup, gender and name conversion, track validation.
 */
using CyroNia.common.util;

namespace CyroNia.common.helper {
	public interface IIdentityHelper {
		string CalcCheckdigit(string txt);
		Iso3166.CountryProperties Country(short? country);
		short? CountryCode(Passport passport, string passportCode);
		Gender? GetGender(string gender);
		string Name(string name, bool isLastName);
		string ValidateTrack(string track, int trackLength);
		void ValidateCheckDigit(string checkdigit, string checkDigitValue, string checkDigitName);
	}
}
