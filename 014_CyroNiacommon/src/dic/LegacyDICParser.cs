/*
 * Checks a 16-digit legacy document id and decodes it into a DIC. tryParse validates length,
 * digits and the Verhoeff check of the country part. It then maps the GR country code to ISO
 * country, area and currency through GrCountry. It writes these, with store and serial number,
 * into the given DIC. On failure it returns false with the reason in error. Refund rule, VAT list
 * and vatoff mode get fixed values.
 */
using System;
using System.Globalization;
using CyroNia.common.util;

namespace CyroNia.common.dic
{
    /// <summary>
    /// The 16-digit document id that preceded the 20-digit one: a three-digit GR country code
    /// (two digits and their Verhoeff check digit), a five-digit store and an eight-digit serial
    /// number, as getFormatted groups it (495.12345.00000042).
    /// </summary>
    internal class LegacyDICParser
    {
        internal static bool tryParse(DIC dic, string strDIC, out DICNotValidException.Error error)
        {
            // A null strDIC is not handled and throws NullReferenceException here.
            if (strDIC.Length != 16)
            {
                error = DICNotValidException.Error.INVALID_LENGTH;
                return false;
            }

            long number;
            // Rejects signs, spaces and non-digits; 16 digits always fit in a long.
            if (!long.TryParse(strDIC, NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                error = DICNotValidException.Error.INVALID_CHARACTER;
                return false;
            }

            string grCountry = strDIC.Substring(0, 3);
            // The check digit is the third character, and the country code kept below is all three
            // digits, check digit included.
            if (!VerhoeffCheck.isValid(grCountry))
            {
                error = DICNotValidException.Error.INVALID_CHECKDIGIT;
                return false;
            }

            short grCode = short.Parse(grCountry, CultureInfo.InvariantCulture);
            short isoCountry;
            try
            {
                // An unknown code arrives as ArgumentException from GrCountry and becomes
                // INVALID_CONTENT.
                isoCountry = GrCountry.getIsoCode(grCode);
            }
            catch (ArgumentException)
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }

            // The DIC is changed only after every check has passed, so a failed parse leaves it
            // untouched.
            dic.setCountry(isoCountry);
            dic.setArea(GrCountry.getAreaCode(grCode));
            dic.setRefundRule(0);
            dic.setVatEnumerations(new sbyte[] { });
            dic.setEuro(GrCountry.getCurrency(grCode) == "EUR");
            dic.setVatoffMode(DIC.VATOFF_NO);
            // "4951234500000042" gives serial 42 from the last eight digits and store 12345 from
            // digits four to eight.
            dic.setIdentity(long.Parse(strDIC.Substring(8, 8), CultureInfo.InvariantCulture),
                int.Parse(strDIC.Substring(3, 5), CultureInfo.InvariantCulture), 0, null);
            error = DICNotValidException.Error.UNDEFINED;
            return true;
        }
    }
}
