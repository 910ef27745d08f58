/*
 * Holds fields read from a passport track and normalizes the passport number when it is assigned.
 * validatePassportNr then checks the stored number through PassportValidation, so the value it
 * checks can differ from what was assigned.
 */
using System;
using System.Text.RegularExpressions;

namespace CyroNia.common.passport
{
    public class PassportData
    {
        #region members

        private String _number;
        public enum Gender { MALE = 0, FEMALE = 1 };

        #endregion

        #region properties

        public Nullable<int> country { get; set; }
        public String countryStr { get; set; }
        public String dateOfBirth { get; set; }
        public String expiration { get; set; }
        public String firstname { get; set; }
        public Nullable<Gender> gender { get; set; }
        public String lastname { get; set; }
        public String number { get { return _number; }
            // The setter strips characters, then trims and upper-cases, so "c 12-34'S5" is stored
            // as "C12345". A null value makes Regex.Replace throw ArgumentNullException.
            set { _number = ReplaceSpecialCharacter(value).Trim().ToUpper(); }
        }
        public String type { get; set; }
        public String nationality { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Returns true or throws PassportDataException; it never returns false.
        /// </summary>
        public bool validatePassportNr()
        {
            Nullable<short> countryNr = null;
            if (country != null)
                Convert.ToInt16(country);
            return PassportValidation.validatePassportNr(countryNr, number);
        }

        #endregion

        #region private methods
        private static String ReplaceSpecialCharacter(String input)
        {
            // Drops every character outside a-z, A-Z and 0-9, and also an s or S directly after an
            // apostrophe or double quote.
            const String pattern = @"(?:[^a-z0-9]|(?<=['\""])s)";
            return Regex.Replace(input, pattern,
                    "", RegexOptions.IgnoreCase
                    | RegexOptions.Compiled
                    | RegexOptions.CultureInvariant);
        }

        #endregion

    }

    public class PassportDataException : System.Exception
    {
        public PassportDataException(string s):base(s)
        {
        }
    }
}
