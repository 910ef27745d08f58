/*
 * Holds the fields read from an identity document track. Only the document number is normalized
 * when assigned: it loses every character outside A–Z and 0–9 and is then uppercased.
 */
using System;
using System.Text.RegularExpressions;
using CyroNia.common.helper;

namespace CyroNia.common.IdentityDocument {
	public class IdentityDocument {
		public int? CountryISOCode { get; set; }
		public string CountryICAOCode { get; set; }
		public string DateOfBirth { get; set; }
		public string ExpirationDate { get; set; }
		public string FirstName { get; set; }
		public Gender? Gender { get; set; }
		public string LastName { get; set; }
		public string Type { get; set; }
		public string NationalityICAOCode { get; set; }
		public int? NationalityISOCode { get; set; }

		private string number;

		public string Number {
			get { return number; }
			set {
				number = ReplaceSpecialCharacter(value).Trim().ToUpper();
			}
		}


		private static string ReplaceSpecialCharacter(string input)
		{
			// Removes each character that is not an ASCII letter or digit, plus an s or S right
			// after an apostrophe or double quote. For example, "AB'S-12" becomes "AB12". A null
			// value throws from Regex.Replace.
			return Regex.Replace(input, @"(?:[^a-z0-9]|(?<=['\""])s)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
		}
	}
}
