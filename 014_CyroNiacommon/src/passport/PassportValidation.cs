/*
 * Parses an 88-character passport OCR track, laid out as two 44-character lines, into a
 * PassportData, and separately validates bare passport numbers. Parsing strips line breaks and
 * spaces, then checks the length and the leading P. It slices fields from fixed positions and then
 * verifies five check digits over the second line, throwing PassportDataException at the first
 * failure. Country lookup, name splitting and check-digit arithmetic all go through one shared
 * static IdentityHelper.
 */
using System;
using CyroNia.common.helper;
using CyroNia.common.util;
using System.Text.RegularExpressions;

namespace CyroNia.common.passport
{
    [Obsolete("Use the new IdentityDocumentFactory to create a Passport data parser.")]
    public static class PassportValidation
    {
        private static readonly IdentityHelper identityHelper = new IdentityHelper();

        [Obsolete("Use the new IdentityDocumentFactory to create a Passport data parser.")]
        public static PassportData parsePassportOcr(String track)
        {
            PassportData passport = new PassportData();
            CyroNia.common.util.Passport util = new CyroNia.common.util.Passport();

            String s = "";
            Nullable<short> iso3166CountryCode = null;
            if (track == null)
            {
                track = "";
            }
            // CR, LF and spaces are removed before the length test, so a two-line track with
            // breaks or padding still counts 88 characters. Null becomes empty and fails with
            // length 0.
            track = track.Replace("\n", "").Replace("\r", "").Replace(" ", "");
            track = track.Trim();

            // check length
            if (track.Length != 88)
            {
                throw new PassportDataException("illegal track length (" + track.Length + ")");
            }
            // check start character P
            if (!track.StartsWith("P", StringComparison.Ordinal))
            {
                throw new PassportDataException("illegal track data");
            }

            // A filler '<' at position 1 trims to an empty type.
            passport.type = track.Substring(1, 1).Trim(new Char[] { '<' });
            // Characters 2-4 hold the country code with fillers dropped, so "D<<" is looked up as
            // "D".
            s = track.Substring(2, 3);
            s = s.Replace("<", "");
            iso3166CountryCode = identityHelper.CountryCode(util, s);
            passport.country = (int)identityHelper.Country(iso3166CountryCode).Code;
            passport.countryStr = identityHelper.Country(iso3166CountryCode).Alpha3;
            passport.lastname = identityHelper.Name(track.Substring(5, 39), true);
            passport.firstname = identityHelper.Name(track.Substring(5, 39), false);
            passport.number = track.Substring(44, 9).Trim(new Char[] { '<' });
            passport.nationality = track.Substring(54, 3);
            passport.dateOfBirth = track.Substring(57, 6);
            String genderStr = Convert.ToString(identityHelper.GetGender(track.Substring(64, 1)));
            if (!String.IsNullOrEmpty(genderStr))
                passport.gender = (PassportData.Gender)Enum.Parse(typeof(PassportData.Gender), genderStr);
            passport.expiration = track.Substring(65, 6);

            // CheckDigit
            String sCheck = track.Substring(44, 44);
            // These are offsets within the second line: 9 follows the number, 19 the birth date,
            // 27 the expiry, 42 the 14 characters at 28-41, and 43 is the composite digit. Every
            // field is already assigned by now, so a bad digit discards the whole result.
            String cd1 = sCheck.Substring(9, 1);
            String cd2 = sCheck.Substring(19, 1);
            String cd3 = sCheck.Substring(27, 1);
            String cd4 = sCheck.Substring(42, 1);
            // A filler here is compared as "0".
            if (cd4.Equals("<"))
                cd4 = "0";
            String cd5 = sCheck.Substring(43, 1);


            if (!cd1.Equals(identityHelper.CalcCheckdigit(sCheck.Substring(0, 9))))
                throw new PassportDataException("incorrect checkdigit 1");
            if (!cd2.Equals(identityHelper.CalcCheckdigit(sCheck.Substring(13, 6))))
                throw new PassportDataException("incorrect checkdigit 2");
            if (!cd3.Equals(identityHelper.CalcCheckdigit(sCheck.Substring(21, 6))))
                throw new PassportDataException("incorrect checkdigit 3");
            if (!cd4.Equals(identityHelper.CalcCheckdigit(sCheck.Substring(28, 14))))
                throw new PassportDataException("incorrect checkdigit 4");
            // The composite digit covers offsets 0-9, 13-19 and 21-42, each field together with
            // its own digit, and skips nationality and sex.
            if (!cd5.Equals(identityHelper.CalcCheckdigit(sCheck.Substring(0, 10) + sCheck.Substring(13, 7) + sCheck.Substring(21, 22))))
                throw new PassportDataException("incorrect checkdigit 5");

            return passport;
        }

        public static bool validatePassportNr(short countryNr, String passportNr)
        {
            return validatePassportNr((short?)countryNr, passportNr);
        }
        /// <summary>
        /// Null becomes empty and fails as too short. After trimming, 3 to 9 characters of
        /// uppercase A-Z and 0-9 return true. Anything else throws, for example "ab1234" fails as
        /// illegal characters.
        /// </summary>
        public static bool validatePassportNr(Nullable<short> countryNr, String passportNr)
        {
            if (passportNr == null)
                passportNr = "";
            passportNr = passportNr.Trim();
            if (passportNr.Length < 3)
            {
                throw new PassportDataException("passport-nr too short");
            }
            if (passportNr.Length > 9)
            {
                throw new PassportDataException("passport-nr too long");
            }

            if (!Regex.IsMatch(passportNr, @"^[A-Z0-9]*$"))
            {
                throw new PassportDataException("illegal characters in passport-nr");
            }
            return true;
        }
    }
}
