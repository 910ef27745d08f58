/*
 * Validates an international bank account number in three steps. The first two characters select a
 * country entry from a fixed table. Everything after the first four characters must match that
 * entry's pattern in full. The number must then pass the mod-97 check. checkIban chains
 * getIbanCountry, getIbanDescr and validateChecksum, and validateChecksum uses replaceChars and
 * modulo on decimal strings. The table is built once, when the class is first used, and each entry
 * resolves its country through Iso3166.
 */
using System;
using System.Text.RegularExpressions;
using CyroNia.common.util;

namespace CyroNia.common.bank
{
	public class IBAN
	{
		/**
		* http://www.edifactchina.com/edifact_sample/UN200202/BANSTA/BANSTA_C420_D_02B_BANK_STAT_STATEMENT_BY_CHANGES_EXAMPLE1.TXT
		*/
		private static Iban[] ibanMap = new Iban[] {
			new Iban("AD", "\\d{8}[a-zA-Z0-9]{12}", 0, 4, 4, 0, 12, 0),
			new Iban("AL", "\\d{8}[a-zA-Z0-9]{16}", 0, 8, 0, 0, 16, 0),
			new Iban("AT", "\\d{16}", 0, 5, 0, 0, 11, 0),
			new Iban("BA", "\\d{16}", 0, 3, 3, 0, 8, 2),
			new Iban("BE", "\\d{12}", 0, 3, 0, 0, 7, 2),
			new Iban("BG", "[A-Z]{4}\\d{6}[a-zA-Z0-9]{8}", 0, 4, 4, 2, 8, 0),
			new Iban("CH", "\\d{5}[a-zA-Z0-9]{12}", 0, 5, 0, 0, 12, 0),
			new Iban("CY", "\\d{8}[a-zA-Z0-9]{16}", 0, 3, 5, 0, 16, 0),
			new Iban("CZ", "\\d{20}", 0, 4, 0, 0, 16, 0),
			new Iban("DE", "\\d{18}", 0, 8, 0, 0, 10, 0),
			new Iban("DK", "\\d{14}", 0, 4, 0, 0, 9, 1),
			new Iban("EE", "\\d{16}", 0, 2, 0, 2, 11, 1),
			new Iban("ES", "\\d{20}", 0, 4, 4, 2, 10, 0),
			new Iban("FI", "\\d{14}", 0, 6, 0, 0, 7, 1),
			new Iban("FO", "\\d{14}", 0, 4, 0, 0, 9, 1),
			new Iban("FR", "\\d{10}[a-zA-Z0-9]{11}\\d\\d", 0, 5, 5, 0, 11, 2),
			new Iban("GB", "[A-Z]{4}\\d{14}", 0, 4, 6, 0, 8, 0),
			new Iban("GI", "[A-Z]{4}[a-zA-Z0-9]{15}", 0, 4, 0, 0, 15, 0),
			new Iban("GL", "\\d{14}", 0, 4, 0, 0, 9, 1),
			new Iban("GR", "\\d{7}[a-zA-Z0-9]{16}", 0, 3, 4, 0, 16, 0),
			new Iban("HR", "\\d{17}", 0, 7, 0, 0, 10, 0),
			new Iban("HU", "\\d{24}", 0, 3, 4, 1, 15, 1),
			new Iban("IE", "[A-Z]{4}\\d{14}", 0, 4, 6, 0, 8, 0),
			new Iban("IL", "\\d{19}", 0, 3, 3, 0, 13, 0),
			new Iban("IS", "\\d{22}", 0, 4, 0, 2, 16, 0),
			new Iban("IT", "[A-Z]\\d{10}[a-zA-Z0-9]{12}", 1, 5, 5, 0, 12, 0),
			new Iban("LI", "\\d{5}[a-zA-Z0-9]{12}", 0, 5, 0, 0, 12, 0),
			new Iban("LT", "\\d{16}", 0, 5, 0, 0, 11, 0),
			new Iban("LU", "\\d{3}[a-zA-Z0-9]{13}", 0, 3, 0, 0, 13, 0),
			new Iban("LV", "[A-Z]{4}[a-zA-Z0-9]{13}", 0, 4, 0, 0, 13, 0),
			new Iban("MC", "\\d{10}[a-zA-Z0-9]{11}\\d\\d", 0, 5, 5, 0, 11, 2),
			new Iban("ME", "\\d{18}", 0, 3, 0, 0, 13, 2),
			new Iban("MK", "\\d{3}[a-zA-Z0-9]{10}\\d\\d", 0, 3, 0, 0, 10, 2),
			new Iban("MT", "[A-Z]{4}\\d{5}[a-zA-Z0-9]{18}", 0, 4, 5, 0, 18, 0),
			new Iban("MU", "[A-Z]{4}\\d{19}[A-Z]{3}", 0, 4, 4, 0, 15, 3),
			new Iban("NL", "[A-Z]{4}\\d{10}", 0, 4, 0, 0, 10, 0),
			new Iban("NO", "\\d{11}", 0, 4, 0, 0, 6, 1),
			new Iban("PL", "\\d{8}[a-zA-Z0-9]{16}", 0, 8, 0, 0, 16, 0),
			new Iban("PT", "\\d{21}", 0, 4, 4, 0, 11, 2),
			new Iban("RO", "[A-Z]{4}[a-zA-Z0-9]{16}", 0, 4, 0, 0, 16, 0),
			new Iban("RS", "\\d{18}", 0, 3, 0, 0, 13, 2),
			new Iban("SA", "\\d{2}[a-zA-Z0-9]{18}", 0, 2, 0, 0, 18, 0),
			new Iban("SE", "\\d{20}", 0, 3, 0, 0, 16, 1),
			new Iban("SI", "\\d{15}", 0, 5, 0, 0, 8, 2),
			new Iban("SK", "\\d{20}", 0, 4, 0, 0, 16, 0),
			new Iban("SM", "[A-Z]\\d{10}[a-zA-Z0-9]{12}", 1, 5, 5, 0, 12, 0),
			new Iban("TN", "\\d{20}", 0, 2, 3, 0, 13, 2),
			new Iban("TR", "\\d{5}[a-zA-Z0-9]{17}", 0, 5, 0, 1, 16, 0)
		};

		/*
		* returns array of error codes, if array has 0 items then
		* validation succeeded
		*/
		public static BankAccountValidation.Error[] checkIban(String iban)
		{
			// Every failure folds into a single INVALID_IBAN entry, so callers get either an empty
			// array or exactly one error. This includes exceptions from a null or too-short input
			// (Substring) and from number parsing in modulo.
			try
			{
				String country = getIbanCountry(iban);
				Iban ibanDescr = getIbanDescr(country);
				// Null means the country has no entry in ibanMap; for example, a number starting
				// with "US" is rejected here.
				if (ibanDescr == null)
				{
					return new BankAccountValidation.Error[] { BankAccountValidation.Error.INVALID_IBAN };
				}
				// The pattern describes the BBAN, so it must match everything after the country
				// and check digits exactly.
				Match m = Regex.Match(iban.Substring(4), "\\A(?:" + ibanDescr.regex + ")\\z");
				if (!m.Success)
				{
					return new BankAccountValidation.Error[] { BankAccountValidation.Error.INVALID_IBAN };
				}
				// The checksum runs last, so the arithmetic only sees strings whose length and
				// character classes already fit the country.
				if (!validateChecksum(iban))
				{
					return new BankAccountValidation.Error[] { BankAccountValidation.Error.INVALID_IBAN };
				}
			}
			catch (Exception)
			{
				return new BankAccountValidation.Error[] { BankAccountValidation.Error.INVALID_IBAN };
			}

			return new BankAccountValidation.Error[0];
		}

		/*
		* check as described on
		* http://de.wikipedia.org/wiki/International_Bank_Account_Number
		*/
		private static Boolean validateChecksum(String iban)
		{
			// Moves the country code and check digits to the end; for example, "AB12CDEF" becomes
			// "CDEFAB12" before letters are converted.
			String s = iban.Substring(4) + iban.Substring(0, 4);
			s = replaceChars(s);
			// Only a remainder of exactly 1 passes; any other remainder fails the mod-97 check.
			return (1 == modulo(s, 97));
		}

		/*
		* returns null if country is unknown
		*/
		private static Iban getIbanDescr(String country)
		{
			// Linear scan with case-sensitive equality; the first matching entry wins.
			foreach (Iban ibanDescr in ibanMap)
			{
			if (ibanDescr.country.Equals(country))
				{
				return ibanDescr;
				}
			}
			return null;
		}

		public static Iso3166.CountryProperties getCountry(String iban)
		{
			try
			{
				// Any exception, such as a null or one-character input, yields null, and an
				// unknown code also yields null from Iso3166.getProperties.
				String sCountry = iban.Substring(0, 2).ToUpper();
				return Iso3166.getProperties(sCountry);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static String getIbanCountry(String iban)
		{
			return iban.Substring(0, 2).ToUpper();
		}

		/*
		* replaces the letters A-Z by the numbers 10-35
		*/
		private static String replaceChars(String sIBAN)
		{
			// Each letter becomes two digits, so no new letters appear and the replacement order
			// does not matter; for example, "GB" becomes "1611". Only uppercase letters are
			// converted: any other letter makes Int32.Parse in modulo throw, which checkIban
			// reports as INVALID_IBAN.
			for (int c1 = 'A'; c1 <= 'Z'; c1++)
			{
					int number = c1 - 'A' + 10;
				sIBAN = sIBAN.Replace(((char)c1).ToString(), number.ToString());
			}
			return sIBAN;
		}

		/*
		* calculates modulo 97, number can only be as long as java int
		* (32bit/10digits)
		*/
		private static int modulo(String sModulus, int iTeiler)
		{
			// Long division on a decimal string: digits are appended to the running remainder
			// until the value reaches the divisor, then only the remainder is kept, so each parsed
			// value stays below ten times the divisor. Tracing "3214" mod 97: "3" and "32" stay
			// below 97; "321" leaves 30; "30" plus "4" is 304, which leaves 13; iPointer ends at
			// 4, nothing is appended, and 13 is returned.
			String sTeilErgebnis = "";
			String sErgebnis = "";
			int iPointer = 0;
			int iGanzZahl;

			for (int i = 0; i <= sModulus.Length - 1; i++)
			{
				iGanzZahl = Int32.Parse(sTeilErgebnis + sModulus.Substring(iPointer, i + 1 - iPointer));
				if (iGanzZahl >= iTeiler)
				{
					int iRestEinheit = iGanzZahl / iTeiler;
					sTeilErgebnis = (iGanzZahl - (iRestEinheit * iTeiler)).ToString();
					sErgebnis += iRestEinheit;
					iPointer = (i + 1);
				}
				else
				{
					if (!sErgebnis.Equals(""))
					{
						sErgebnis += "0";
					}
				}
			}
			// Digits after the last reduction stay below the divisor, so they are appended to form
			// the final remainder.
			if (iPointer <= sModulus.Length)
			{
				sTeilErgebnis += sModulus.Substring(iPointer);
			}

			return Int32.Parse(sTeilErgebnis);

		}

		/// <summary>
		/// One country's format: its two-letter code, the pattern for everything after the first
		/// four characters, and six short values passed positionally from ibanMap.
		/// </summary>
		private class Iban
		{
			public Iban(String country, String regex, short c1, short bank, short branch, short c2, short number, short c3)
			{
				this.country = country;
				this.regex = regex;
				// Every country in ibanMap must be known to Iso3166; otherwise getProperties
				// returns null, reading Code throws, and the table cannot be built.
				countryCode = Iso3166.getProperties(country).Code;

				this.c1 = c1;
				this.c2 = c2;
				this.c3 = c3;
				this.bank = bank;
				this.branch = branch;
				this.number = number;
			}

			public String country;
			public String regex;
			public short countryCode;
			public short c1;
			public short c2;
			public short c3;
			public short bank;
			public short branch;
			public short number;
		}
	}
}
