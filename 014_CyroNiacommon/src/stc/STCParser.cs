/*
 * Parses an STC string into an STC object. The input is either a plain digit string or a text form
 * "[area/]store-desk.number", and the text form is first rewritten into one zero-padded digit
 * string. That digit string must be 18, 20 or 22 characters long. A 22-character string also
 * carries a country code, which GrCountry resolves into country, area and currency. The last 18
 * digits must pass a Luhn check and are then cut into the fields handed to the STC setters. Every
 * rejection is an STCNotValidException carrying one of its reason codes.
 */
using System;
using System.Text.RegularExpressions;
using CyroNia.common.util;

namespace CyroNia.common.stc
{
    public sealed class STCParser
    {
        static readonly DecimalFormat numberFormatter4 = new DecimalFormat("{0:0000}");
        static readonly DecimalFormat numberFormatter6 = new DecimalFormat("{0:000000}");
        /// <summary>
        /// The pattern accepts an optional area code of 1 to 3 digits followed by '/', then three
        /// groups of 1 to 6 digits separated by '-' and by '.' or ','. Whitespace is allowed around
        /// each separator. It is anchored at both ends, so a match always covers the whole trimmed
        /// string.
        /// </summary>
        static readonly Regex stcPattern = new Regex("^(?:(\\d{1,3})\\s*/\\s*){0,1}(\\d{1,6})\\s*-\\s*(\\d{1,6})\\s*[\\.,]\\s*(\\d{1,6})$");

        /// <summary>
        /// Only the static parse is used, so no instances are created.
        /// </summary>
        private STCParser()
        {
        }

        public static STC parse(string strSTC, DateTime? parseDate)
        {
            // Null, empty and whitespace-only input all fail here before any trimming or matching.
            if (strSTC == null || strSTC.Trim().Length == 0)
            {
                throw new STCNotValidException(STCNotValidException.MISSING_ARGUMENT);
            }
            strSTC = strSTC.Trim();
            // check is true when the string contains any non-digit. A digit-only string skips the
            // pattern and is taken as an already composed STC.
            bool check = new Regex("^\\d+$").Matches(strSTC).Count == 0;
            if (check && stcPattern.Matches(strSTC).Count == 0)
            {
                throw new STCNotValidException(STCNotValidException.UNFORMAT_FAILED);
            }
            if (check)
            {
                string areaCode;
                // Because the pattern is anchored, replacing its single match with "$1" leaves
                // just group 1. An area group that did not match yields "", so no area prefix is
                // added.
                areaCode = stcPattern.Replace(strSTC, "$1", 1);
                if (areaCode.Length != 0)
                {
                    // For example, "12" becomes "0012" and "123" becomes "0123".
                    areaCode = numberFormatter4.FormatLong(Int32.Parse(areaCode));
                }
                string store;
                store = stcPattern.Replace(strSTC, "$2", 1);
                string desk;
                desk = stcPattern.Replace(strSTC, "$3", 1);
                string nr;
                nr = stcPattern.Replace(strSTC, "$4", 1);
                Int32 iStore = Convert.ToInt32(store);
                Int32 iDesk = Convert.ToInt32(desk);
                Int32 iNr = Convert.ToInt32(nr);
                // Example: "123/45-6.789" becomes "0123" + "000045" + "000006" + "000789", which
                // is 22 digits. Without an area code the result is 18 digits.
                strSTC = areaCode + numberFormatter6.FormatLong(iStore) + numberFormatter6.FormatLong(iDesk) + numberFormatter6.FormatLong(iNr);
            }
            short? isoCode = null;
            short? areaCode2 = null;
            string currency = null;
            // Prefixing an 18-digit string with "00" makes it 20 digits, so the 20-digit branch
            // below handles both lengths.
            if (strSTC.Length == 18)
            {
                strSTC = "00" + strSTC;
            }
            if (strSTC.Length == 20)
            {
                if (!strSTC.Substring(0, 2).Equals("00"))
                {
                    throw new STCNotValidException(STCNotValidException.INVALID_CONTENT);
                }
            }
            else if (strSTC.Length == 22)
            {
                // In a 22-digit string the first character must be '0', and the next three
                // characters form the country code, which must be at least 100. An area code below
                // 100 in the text form (for example "12" becoming "0012", which reads as 12) is
                // therefore rejected here.
                string countryCode;
                countryCode = strSTC.Substring(0, 1);
                if (!countryCode.Equals("0"))
                {
                    throw new STCNotValidException(STCNotValidException.INVALID_CONTENT);
                }
                else
                {
                    try
                    {
                        short cc;
                        cc = Convert.ToInt16(strSTC.Substring(1, 3));
                        if (cc < 100)
                        {
                            throw new STCNotValidException(STCNotValidException.INVALID_CONTENT);
                        }
                        isoCode = GrCountry.getIsoCode(cc);
                        areaCode2 = GrCountry.getAreaCode(cc);
                        currency = GrCountry.getCurrency(cc);
                    }
                    catch (Exception)
                    {
                        // Any failure in this block becomes INVALID_CONTENT: non-digit characters,
                        // the cc < 100 check, or an exception from a GrCountry lookup.
                        throw new STCNotValidException(STCNotValidException.INVALID_CONTENT);
                    }
                }
            }
            else
            {
                // Any length other than 18, 20 or 22 ends up here.
                throw new STCNotValidException(STCNotValidException.INVALID_LENGTH);
            }
            string data;
            // Every accepted length ends in the same 18-digit block. The prefix is only used for
            // the country lookup, and for 20-digit input country, area and currency stay null.
            data = strSTC.Substring(strSTC.Length - 18);
            if (!LuhnCheck.isValid(data))
            {
                throw new STCNotValidException(STCNotValidException.INVALID_CONTENT);
            }
            STC stc;
            stc = new STC(parseDate);
            try
            {
                stc.setCountry(isoCode);
                stc.setArea(areaCode2);
                stc.setCurrency(currency);
                // The 18 digits are sliced as follows: characters 0–5 are the store, 6–7 the desk,
                // 8–11 the date and 12–16 the number. Character 17 is read only by the Luhn check.
                stc.setStore(getInt(data, 0, 6));
                stc.setDesk(getInt(data, 6, 2));
                stc.setDate(getInt(data, 8, 4));
                stc.setNumber(getInt(data, 12, 5));
            }
            catch (ArgumentException ae)
            {
                // An ArgumentException thrown by an STC setter is reported as INVALID_CONTENT,
                // with the original exception kept as the cause.
                throw new STCNotValidException(STCNotValidException.INVALID_CONTENT, ae);
            }
            return stc;
        }

        private static int getInt(string strSTC, int start, int len)
        {
            return Int32.Parse(strSTC.Substring(start, len));
        }
    }

    /// <summary>
    /// Wraps a .NET composite format string so that numbers are padded the same way on every call.
    /// </summary>
    public class DecimalFormat
    {
        private string format;
        public DecimalFormat(string s)
        {
            this.format = s;
        }
        public string FormatLong(int i)
        {
            // For example, "{0:000000}" with 45 gives "000045". Values with more digits than the
            // pattern are not cut, but the regex limits input to 6 digits.
            return string.Format(format, i);
        }
    }
}
