/*
 * Supplies the machine-readable-zone helpers the identity document parsers use: ICAO 9303 check
 * digits, country lookup through a Passport table and Iso3166, sex and name decoding, and track
 * length checks. Every broken rule throws a plain Exception with a formatted message, which the
 * parsers turn into InvalidIdentityDocumentException.
 */
using System;
using System.Globalization;
using CyroNia.common.Resources;
using CyroNia.common.util;

namespace CyroNia.common.helper {
	public class IdentityHelper : IIdentityHelper {
		/// <summary>
		/// Weights repeat 7, 3, 1. A '&lt;' counts 0, digits count their value and A–Z count 10–35;
		/// the sum mod 10 is the check digit. For example, "520727" gives 35+6+0+49+6+7 = 103, so
		/// "3". An empty string gives "0", and lowercase letters throw.
		/// </summary>
		public string CalcCheckdigit(string txt)
		{
			int index = 0;
			var result = 0;
			foreach (char c in txt) {
				result += GetWeight(index)*GetNum(c);
				index++;
			}
			return (result%10).ToString(CultureInfo.InvariantCulture);
		}

		public Iso3166.CountryProperties Country(short? country)
		{
			Iso3166.CountryProperties result = Iso3166.getProperties(country);
			if (result == null) {
				throw new Exception(string.Format(ErrorMessages.InvalidCountry, country));
			}
			return result;
		}

		public short? CountryCode(Passport passport, string passportCode)
		{
			short? result = null;
			// A known code yields its ISO 3166 number, or else its non-zero MNA code. An unknown
			// code, or one with both values zero, throws.
			if (passport.Exists(passportCode) && passport.Get(passportCode).Iso3166Code != 0) {
				result = passport.Get(passportCode).Iso3166Code;
			}
			else if (passport.Exists(passportCode) && passport.Get(passportCode).MNACode != 0) {
				result = passport.Get(passportCode).MNACode;
			}
			else {
				throw new Exception(string.Format(ErrorMessages.InvalidCountryCode, passportCode));
			}
			return result;
		}

		public Gender? GetGender(string gender)
		{
			if (gender.Equals("M")) {
				return Gender.MALE;
			}
			if (gender.Equals("F")) {
				return Gender.FEMALE;
			}
			return null;
		}

		public string Name(string name, bool isLastName)
		{
			// The surname is before the first "<<" and the given names after it, with single '<'
			// turned into spaces. For example, "SMITH<<JOHN<PAUL<<<" gives "SMITH" and "JOHN
			// PAUL". Without "<<", the whole field is the surname and the given names are empty.
			int index = name.IndexOf("<<", StringComparison.Ordinal);
			if (index == -1) {
				index = 0;
				isLastName = !isLastName;
			}
			return (isLastName
					? name.Substring(0, index).Trim(new[] { '<' }).Replace("<", " ")
					: name.Substring(index, name.Length - index).Replace("<", " "))
				.Trim();
		}

		public string ValidateTrack(string track, int trackLength)
		{
			if (track == null) {
				track = "";
			}
			string parsedTrack = track.Replace("\n", "").Replace("\r", "").Replace(" ", "").Trim();
			// A null track becomes empty and so fails here. The message reports the expected
			// length.
			if (parsedTrack.Length != trackLength) {
				throw new Exception(string.Format(ErrorMessages.InvalidTrackLength, trackLength));
			}
			return parsedTrack;
		}

		public void ValidateCheckDigit(string checkdigit, string checkDigitValue, string checkDigitName)
		{
			if (!checkdigit.Equals(CalcCheckdigit(checkDigitValue))) {
				throw new Exception(string.Format(ErrorMessages.IncorrectCheckDigit, checkDigitName));
			}
		}

		private static int GetNum(char c)
		{
			if (c == '<') {
				return 0;
			}
			if (c >= '0' && c <= '9') {
				return c - '0';
			}
			if (c >= 'A' && c <= 'Z') {
				return c - 'A' + 10;
			}
			throw new Exception(string.Format(ErrorMessages.InvalidCharacter, c));
		}

		private static int GetWeight(int i)
		{
			switch (i%3) {
				case 0:
					return 7;
				case 1:
					return 3;
				default:
					return 1;
			}
		}
	}
}
