/*
 * Parses the 20-character DIC form into a DIC instance, and is tried by DIC.parse for the CYRONIA
 * and ALL types. The two-digit prefix decides whether the national id that follows is one or two
 * digits long, and sets the ECB, STN-expected, ETFS and unsafe flags. The string must then parse
 * as a number and pass a Verhoeff check. Fixed positions are then read out: refund rule at 2–3,
 * national id from 4, store after it up to position 10, and serial at 11–18. Length, prefix and
 * content failures return false with an error code. An unlisted national id throws instead, so
 * DIC.parse tries no further parsers.
 */
using System;
using System.Globalization;
using CyroNia.common.util;

namespace CyroNia.common.dic
{
    internal class DIC20Parser
    {
        #region Methods

        #region Methods (public & internal)

        internal static bool tryParse(DIC dic, string strDIC, out DICNotValidException.Error error)
        {
            // A wrong length returns INVALID_LENGTH, so DIC.parse can go on to try
            // LegacyDICParser.
            if (strDIC.Length != 20)
            {
                error = DICNotValidException.Error.INVALID_LENGTH;
                return false;
            }

            bool bUnsafe = false;
            bool bETFS = false;
            int nationalIdLength;
            bool bECB, bSTNExpected;

            // Odd prefixes (05, 07, 11, 13, 15) use a two-digit national id and even prefixes (06,
            // 08, 12, 14, 16) use a one-digit id. ECB is set for 11–16, STN-expected for 07 and
            // 08, ETFS for 11 and 12, and unsafe for 13 and 14.
            if (strDIC.Substring(0, 2).Equals("05"))
            {
                nationalIdLength = 2;
                bECB = false;
                bSTNExpected = false;
            }
            else if (strDIC.Substring(0, 2).Equals("06"))
            {
                nationalIdLength = 1;
                bECB = false;
                bSTNExpected = false;
            }
            else if (strDIC.Substring(0, 2).Equals("07"))
            {
                nationalIdLength = 2;
                bECB = false;
                bSTNExpected = true;
            }
            else if (strDIC.Substring(0, 2).Equals("08"))
            {
                nationalIdLength = 1;
                bECB = false;
                bSTNExpected = true;
            }
            else if (strDIC.Substring(0, 2).Equals("11"))
            {
                nationalIdLength = 2;
                bECB = true;
                bSTNExpected = false;
                bETFS = true;
            }
            else if (strDIC.Substring(0, 2).Equals("12"))
            {
                nationalIdLength = 1;
                bECB = true;
                bSTNExpected = false;
                bETFS = true;
            }
            else if (strDIC.Substring(0, 2).Equals("13"))
            {
                nationalIdLength = 2;
                bECB = true;
                bSTNExpected = false;
                bUnsafe = true;
            }
            else if (strDIC.Substring(0, 2).Equals("14"))
            {
                nationalIdLength = 1;
                bECB = true;
                bSTNExpected = false;
                bUnsafe = true;
            }
            else if (strDIC.Substring(0, 2).Equals("15"))
            {
                nationalIdLength = 2;
                bECB = true;
                bSTNExpected = false;
            }
            else if (strDIC.Substring(0, 2).Equals("16"))
            {
                nationalIdLength = 1;
                bECB = true;
                bSTNExpected = false;
            }
            else
            {
                error = DICNotValidException.Error.INVALID_PREFIX;
                return false;
            }

            try
            {
                // Parsing as decimal rejects strings that are not numeric at all; a decimal holds
                // 20 digits, which a long could not.
                decimal.Parse(strDIC, NumberStyles.Any);
            }
            catch (FormatException)
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }

            if (!VerhoeffCheck.isValid(strDIC))
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }
            DICTokenizer tok = new DICTokenizer(strDIC);
            // The national id starts at position 4 after the prefix and the refund rule, for
            // example "33" for "05xx33…" or "3" for "06xx3…".
            String nationalID = strDIC.Substring(4, nationalIdLength);

            // getIsoCountry throws for unlisted ids, and this happens before any setter runs on
            // dic.
            short isoCountry = getIsoCountry(nationalID);
            dic.setCountry(isoCountry);
            dic.setArea(getArea(nationalID));
            dic.setRefundRule(tok.getInt(2, 2));
            dic.setVatEnumerations(new sbyte[] { });
            // Only France gets a mutable refund.
            dic.setRefundMutable(isoCountry == Iso3166.get("FRA"));
            dic.setEuro(isEuroCountry(isoCountry));
            dic.setECB(bECB);
            dic.setEtfsEnabled(bETFS);
            dic.setSTNExpected(bSTNExpected);
            dic.setUnsafe(bUnsafe);
            // Italy with a refund rule from 80 to 99 allows VAT through web only when an STN is
            // present; every other case is VATOFF_NO.
            if (isoCountry == Iso3166.get("ITA")
                && dic.getRefundRule() >= 80
                && dic.getRefundRule() <= 99)
            {
                dic.setVatoffMode(DIC.VATOFF_MAYBE);
            }
            else
            {
                dic.setVatoffMode(DIC.VATOFF_NO);
            }
            // The store fills the digits between the national id and position 11, and the serial
            // is always positions 11–18. With prefix "05" the store is positions 6–10 (5 digits,
            // at most 99999). With "06" it is positions 5–10 (6 digits, at most 999999). Both stay
            // within the namespace-0 limits in setIdentity (store ≤ 999999, serial ≤ 99999999).
            dic.setIdentity(tok.getInt(11, 8), tok.getInt(4 + nationalIdLength, 7 - nationalIdLength), 0, null);
            error = DICNotValidException.Error.UNDEFINED;
            return true;
        }

        #endregion

        #region Methods (private)

        /// <summary>
        /// Only the two-digit ids "69" and "70" give area 1; every other id gives 0.
        /// </summary>
        private static short getArea(string dicCountry)
        {
            if (dicCountry.Equals("69"))
                return 1;
            if (dicCountry.Equals("70"))
                return 1;
            return 0;
        }

        /// <summary>
        /// The one-digit ids "3" and "4" can only be reached with even prefixes, and the two-digit
        /// ids only with odd prefixes. A one-digit id such as "5" matches nothing and throws.
        /// </summary>
        private static short getIsoCountry(string dicCountry)
        {
            if (dicCountry.Equals("3"))
                return Iso3166.get("ITA");
            if (dicCountry.Equals("4"))
                return Iso3166.get("DEU");
            if (dicCountry.Equals("16"))
                return Iso3166.get("CAN");
            if (dicCountry.Equals("21"))
                return Iso3166.get("MAR");
            if (dicCountry.Equals("27"))
                return Iso3166.get("ZAF");
            if (dicCountry.Equals("28"))
                return Iso3166.get("LTU");
            if (dicCountry.Equals("29"))
                return Iso3166.get("LVA");
            if (dicCountry.Equals("30"))
                return Iso3166.get("GRC");
            if (dicCountry.Equals("31"))
                return Iso3166.get("NLD");
            if (dicCountry.Equals("32"))
                return Iso3166.get("BEL");
            if (dicCountry.Equals("33"))
                return Iso3166.get("FRA");
            if (dicCountry.Equals("34"))
                return Iso3166.get("ESP");
            if (dicCountry.Equals("35"))
                return Iso3166.get("HRV");
            if (dicCountry.Equals("36"))
                return Iso3166.get("HUN");
            if (dicCountry.Equals("37"))
                return Iso3166.get("EST");
            if (dicCountry.Equals("38"))
                return Iso3166.get("SVN");
            if (dicCountry.Equals("40"))
                return Iso3166.get("ROU");
            if (dicCountry.Equals("41"))
                return Iso3166.get("CHE");
            if (dicCountry.Equals("42"))
                return Iso3166.get("CZE");
            if (dicCountry.Equals("43"))
                return Iso3166.get("AUT");
            if (dicCountry.Equals("44"))
                return Iso3166.get("GBR");
            if (dicCountry.Equals("45"))
                return Iso3166.get("DNK");
            if (dicCountry.Equals("46"))
                return Iso3166.get("SWE");
            if (dicCountry.Equals("47"))
                return Iso3166.get("NOR");
            if (dicCountry.Equals("48"))
                return Iso3166.get("POL");
            if (dicCountry.Equals("50"))
                return Iso3166.get("SVK");
            if (dicCountry.Equals("52"))
                return Iso3166.get("MEX");
            if (dicCountry.Equals("54"))
                return Iso3166.get("ARG");
            if (dicCountry.Equals("61"))
                return Iso3166.get("AUS");
            if (dicCountry.Equals("65"))
                return Iso3166.get("SGP");
            if (dicCountry.Equals("69"))
                return Iso3166.get("DNK"); // Greenland
            if (dicCountry.Equals("70"))
                return Iso3166.get("PRT"); // Azores
            if (dicCountry.Equals("71"))
                return Iso3166.get("PRT"); // mainland
            if (dicCountry.Equals("72"))
                return Iso3166.get("LUX");
            if (dicCountry.Equals("73"))
                return Iso3166.get("IRL");
            if (dicCountry.Equals("74"))
                return Iso3166.get("ISL");
            if (dicCountry.Equals("75"))
                return Iso3166.get("ALB");
            if (dicCountry.Equals("76"))
                return Iso3166.get("MLT");
            if (dicCountry.Equals("77"))
                return Iso3166.get("CYP");
            if (dicCountry.Equals("78"))
                return Iso3166.get("FIN");
            if (dicCountry.Equals("79"))
                return Iso3166.get("BGR");
            if (dicCountry.Equals("82"))
                return Iso3166.get("KOR");
            if (dicCountry.Equals("90"))
                return Iso3166.get("TUR");
            if (dicCountry.Equals("96"))
                return Iso3166.get("LBN");
            if (dicCountry.Equals("81"))
                return Iso3166.get("JPN");
            if (dicCountry.Equals("59"))
                return Iso3166.get("URY");

            // Unlisted ids throw INVALID_CONTENT instead of returning false.
            throw new DICNotValidException(DICNotValidException.Error.INVALID_CONTENT);
        }

        private static bool isEuroCountry(short isoCountry)
        {
            isoCountry = Iso3166.get(isoCountry).Value;

            // Twelve countries count as euro countries, and the result becomes dic's euro flag.
            if (isoCountry == Iso3166.get("AUT")
                || isoCountry == Iso3166.get("BEL")
                || isoCountry == Iso3166.get("DEU")
                || isoCountry == Iso3166.get("GRC")
                || isoCountry == Iso3166.get("ESP")
                || isoCountry == Iso3166.get("FRA")
                || isoCountry == Iso3166.get("IRL")
                || isoCountry == Iso3166.get("ITA")
                || isoCountry == Iso3166.get("LUX")
                || isoCountry == Iso3166.get("NLD")
                || isoCountry == Iso3166.get("PRT")
                || isoCountry == Iso3166.get("FIN"))
                    return true;

            return false;
        }
        #endregion

        #endregion

        #region Inner classes

        /// <summary>
        /// Reads fixed-position numeric fields out of the DIC string.
        /// </summary>
        internal class DICTokenizer
        {
            #region Fields and properties

            internal readonly string strDIC;

            #endregion

            #region Constructors

            internal DICTokenizer(string strDIC)
            {
                this.strDIC = strDIC.Trim();
            }

            #endregion

            #region Methods

            internal virtual int getInt(int start, int len)
            {
                // The length expression reduces to len, so this is the integer value of characters
                // start to start+len-1. The field must fit in an int, which the fields of at most
                // 8 digits used here always do.
                return int.Parse(strDIC.Substring(start, start+len-start));
            }

            #endregion
        }

        #endregion

    }
}
