/*
 * Maps two-digit codes from 1 to 99 to a currency and to a packed value, area times 1000 plus the
 * country code Iso3166 reports, and back again. The static constructor fills two parallel 100-slot
 * arrays once, and a slot left at 0 or null is unassigned. Forward lookups accept the bare code or
 * a three-digit form with a trailing Verhoeff check digit, which getTwoDigitCode normalizes.
 * getGrCode searches the arrays in reverse and can append that digit.
 */
using System;

namespace CyroNia.common.util
{
	

		/**
		* Mapping of CountryCode-Codes used internally to ISO 3166
		* Name,
		* Area,
		* Currency and
		* GR-Code.
		*/
		sealed class GrCountry 
		{

		/// <summary>
		/// Slot 69 holds 1000 plus the code Iso3166 gives DNK, so this returns that code and
		/// getAreaCode returns 1.
		/// </summary>
		public static short getIsoCode(short nGrCode)
		{
			// 1000 = offset for area code
			short isoCode = (short) (isoCodes[getTwoDigitCode(nGrCode)] % 1000);
			// Unassigned slots hold 0, so a well-formed but unused code such as 51 is rejected
			// here.
			if (isoCode == 0)
			{
				throw new ArgumentException("" + nGrCode);
			}
			return isoCode;
		}

		public static short getAreaCode(short nGrCode)
		{
			// 1000 = offset for area code
			short code = isoCodes[getTwoDigitCode(nGrCode)];
			if (code == 0)
			{
				throw new ArgumentException("" + nGrCode);
			}
			// Integer division drops the country part; the shown table stores only areas 0 and 1.
			return (short) (code / 1000);
		}

		public static string getCurrency(short nGrCode)
		{
			string currency = currencyCodes[getTwoDigitCode(nGrCode)];
			if (currency == null)
			{
				throw new ArgumentException("" + nGrCode);
			}
			return currency;
		}

		public static short getGrCode(short nIsoCode, short nArea, string strCurrency, bool bWithCheckDigit)
		{
			// Area must be 0 or 1, and a given currency must be exactly three characters; null
			// means any currency.
			if (nIsoCode < 1 || nIsoCode > 999 || nArea < 0 || nArea > 1 || (strCurrency != null && strCurrency.Length != 3))
			{
				throw new ArgumentException();
			}

			// Normalized through Iso3166 just as the constructor's values were, so both sides
			// compare the same code. An unknown code makes get return null, and .Value then throws
			// InvalidOperationException.
			nIsoCode = Iso3166.get(nIsoCode).Value;
			int nAlternatives = 0;
			short nGrCode = 0;

			for (short nGr = 0; nGr < isoCodes.Length; nGr++)
			{	
				// With a currency, the first slot matching country, area and currency returns at
				// once; without one, matches are only counted.
				if (isoCodes[nGr] == (nArea * 1000 + nIsoCode))
				{
					if (strCurrency == null)
					{
						nAlternatives++;
						nGrCode = nGr;
						continue;
					}
					if (strCurrency.Equals(currencyCodes[nGr]))
					{
						if (bWithCheckDigit)
						nGr = Convert.ToInt16(VerhoeffCheck.appendCheckDigit("" + nGr));
						return nGr;
					}
				}
			}
			// Without a currency, this succeeds only when exactly one slot matched: DNK with area
			// 0 matches only 45, with area 1 only 69. With a currency, reaching here means nothing
			// matched.
			if (nAlternatives == 1)
			{
				if (bWithCheckDigit)
				nGrCode = Convert.ToInt16(VerhoeffCheck.appendCheckDigit("" + nGrCode));
				return nGrCode;
			}
			else
			{
				throw new ArgumentException("no GR country code found for country/area/currency=" + nIsoCode + "/" + nArea + "/" + strCurrency);
			}
		}

		/// <summary>
		/// Accepts a bare two-digit code from 1 to 99, or a three-digit code whose last digit is a
		/// valid Verhoeff check digit, which is then dropped: 496 becomes 49.
		/// </summary>
		private static short getTwoDigitCode(short nGrCode)
		{
			// Three-digit values pass only when their Verhoeff check holds; 0, negatives and
			// values above 999 always fail.
			if (nGrCode < 1 || nGrCode > 999 || (nGrCode > 99 && !VerhoeffCheck.isValid("" + nGrCode)))
			{
				throw new ArgumentException("" + nGrCode);
			}
			if (nGrCode > 99)
			{
				nGrCode /= 10;
			}
			return nGrCode;
		}

		private static void _init(int grCountry, String currency, short? isoCountry, int area)
		{
			currencyCodes[grCountry] = currency;
			// isoCountry comes from Iso3166.get(String), which throws Iso3166Exception for an
			// unknown code, so a bad entry fails the type's initialization.
			isoCodes[grCountry] = (short) (isoCountry + 1000 * area).Value;
		}

		/// <summary>
		/// Indexed directly by the two-digit code. Static field initializers run before the static
		/// constructor, so both arrays exist when _init writes to them.
		/// </summary>
		private static readonly string[] currencyCodes = new string[100];
		private static readonly short[] isoCodes = new short[100];

		static GrCountry()
		{
			// ISO-Names
			// http://www.xe.com/symbols.php
			_init(16, "CAD", (short?) Iso3166.get("CAN"), 0);
			_init(21, "MAD", (short?) Iso3166.get("MAR"), 0);
			_init(27, "ZAR", (short?) Iso3166.get("ZAF"), 0);
			_init(28, "LTL", (short?) Iso3166.get("LTU"), 0);
			_init(29, "LVL", (short?) Iso3166.get("LVA"), 0);

			// Several slots share "EUR", so only the packed country and area value tells them
			// apart.
			_init(30, "EUR", (short?) Iso3166.get("GRC"), 0);
			_init(31, "EUR", (short?) Iso3166.get("NLD"), 0);
			_init(32, "EUR", (short?) Iso3166.get("BEL"), 0);
			_init(33, "EUR", (short?) Iso3166.get("FRA"), 0);
			_init(34, "EUR", (short?) Iso3166.get("ESP"), 0);
			_init(35, "HRK", (short?) Iso3166.get("HRV"), 0);
			_init(36, "HUF", (short?) Iso3166.get("HUN"), 0);
			_init(37, "EEK", (short?) Iso3166.get("EST"), 0); // Estonian Kroon...
			_init(38, "SIT", (short?) Iso3166.get("SVN"), 0); // Slovenian Tolar
			_init(39, "EUR", (short?) Iso3166.get("ITA"), 0);
			_init(40, "ROL", (short?) Iso3166.get("ROU"), 0);
			_init(41, "CHF", (short?) Iso3166.get("CHE"), 0);
			_init(42, "CZK", (short?) Iso3166.get("CZE"), 0);
			_init(43, "EUR", (short?) Iso3166.get("AUT"), 0);
			_init(44, "GBP", (short?) Iso3166.get("GBR"), 0);
			_init(45, "DKK", (short?) Iso3166.get("DNK"), 0);
			_init(46, "SEK", (short?) Iso3166.get("SWE"), 0);
			_init(47, "NOK", (short?) Iso3166.get("NOR"), 0);
			_init(48, "PLN", (short?) Iso3166.get("POL"), 0);
			_init(49, "EUR", (short?) Iso3166.get("DEU"), 0);
			_init(50, "SKK", (short?) Iso3166.get("SVK"), 0); // Slovakian Koruna
			_init(52, "MXN", (short?) Iso3166.get("MEX"), 0);
			_init(54, "ARS", (short?) Iso3166.get("ARG"), 0);
			_init(61, "AUD", (short?) Iso3166.get("AUS"), 0);
			_init(65, "SGD", (short?) Iso3166.get("SGP"), 0);
			// extended CountryCodes for DK (old version Greenland)
			_init(69, "DKK", (short?) Iso3166.get("DNK"), 1);
			// extended CountryCodes for Azores
			_init(70, "EUR", (short?) Iso3166.get("PRT"), 1);
			_init(71, "EUR", (short?) Iso3166.get("PRT"), 0);
			_init(72, "EUR", (short?) Iso3166.get("LUX"), 0);

			_init(73, "EUR", (short?) Iso3166.get("IRL"), 0);
			_init(74, "ISK", (short?) Iso3166.get("ISL"), 0);

			_init(75, "ALL", (short?) Iso3166.get("ALB"), 0);
			_init(76, "MTL", (short?) Iso3166.get("MLT"), 0);
			_init(77, "CYP", (short?) Iso3166.get("CYP"), 0);
			_init(78, "EUR", (short?) Iso3166.get("FIN"), 0);
			_init(79, "BGN", (short?) Iso3166.get("BGR"), 0);
			// SouthKorea
			_init(82, "KRW", (short?) Iso3166.get("KOR"), 0);
			// Turkey
			_init(90, "TRY", (short?) Iso3166.get("TUR"), 0);
			// Lebanon
			_init(96, "LBP", (short?) Iso3166.get("LBN"), 0);
		}


		}
	
}
