/*
 * Validates a 20-digit approval slip code and, only on success, writes its CAS id and 15-digit
 * identity into the given DIC. Checks run in a fixed order: length, CAS id, all-numeric, leading
 * '4', then Luhn. The first failure sets the out error and returns false; success sets UNDEFINED.
 */
using System;
using System.Globalization;
using CyroNia.common.util;

namespace CyroNia.common.dic
{
    class DICParserApprovalSlip
    {
        internal static bool tryParse(DIC dic, String strDIC, out DICNotValidException.Error error)
        {

            if (strDIC.Length != 20)
            {
                error = DICNotValidException.Error.INVALID_LENGTH;
                return false;
            }

            String germanPrefix = strDIC.Substring(0, 1);
            // This conversion runs before the numeric check, so non-digits here return
            // false with INVALID_CONTENT.
            short casId;
            if (!short.TryParse(strDIC.Substring(1, 3), NumberStyles.Integer, CultureInfo.CurrentCulture, out casId))
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }
            // Layout: prefix at 0, CAS id at 1–3, identity at 4–18 and Luhn check digit at 19. For
            // example, "4" + "012" + 15 digits + check gives casId 12.
            String casField = strDIC.Substring(4, 15);

            try
            {
                decimal.Parse(strDIC, NumberStyles.Any);
            }
            catch (FormatException)
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }

            if (!germanPrefix.Equals("4"))
            {
                error = DICNotValidException.Error.INVALID_PREFIX;
                return false;
            }

            // A failed Luhn check is reported here as INVALID_CONTENT.
            if (!LuhnCheck.isValid(strDIC))
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }

            dic.setCasId(casId);
            dic.setIdentity(Convert.ToInt64(casField), 0, 0, DIC.Type.APPROVAL_SLIP);
            dic.setVroNr(0);
            error = DICNotValidException.Error.UNDEFINED;
            return true;
        }

    }
}
