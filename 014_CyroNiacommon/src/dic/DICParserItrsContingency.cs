/*
 * Validates a 20-digit ITRS contingency code beginning with "21", with eight zeros after the VRO
 * number. On success it fills the given DIC with the VRO, a transaction id and fixed Singapore
 * settings. Format failures return false with an error code, while a VRO below 1 throws
 * DICNotValidException after the fields were already written.
 */
using System;
using System.Globalization;
using CyroNia.common.util;

namespace CyroNia.common.dic
{
    class DICParserItrsContingency
    {
        internal static bool tryParse(DIC dic, String strDIC, out DICNotValidException.Error error)
        {

            if (strDIC.Length != 20)
            {
                error = DICNotValidException.Error.INVALID_LENGTH;
                return false;
            }

            String germanPrefix = strDIC.Substring(0, 2);
            // A VRO field that does not parse as a number is reported as INVALID_CONTENT.
            short vroNr;
            if (!short.TryParse(strDIC.Substring(2, 2), out vroNr))
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }
            String zeros = strDIC.Substring(4, 8);
            // The id spans 9–18 and overlaps the zero block at 4–11. Once that block is checked,
            // the id's first three digits are always 0. Position 19 holds the Luhn check digit.
            String transactionId = strDIC.Substring(9, 10);

            try
            {
                decimal.Parse(strDIC, NumberStyles.Any);
            }
            catch (FormatException)
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }

            if (!germanPrefix.Equals("21"))
            {
                error = DICNotValidException.Error.INVALID_PREFIX;
                return false;
            }
            // A non-zero block is reported as INVALID_LENGTH.
            if (!zeros.Equals("00000000"))
            {
                error = DICNotValidException.Error.INVALID_LENGTH;
                return false;
            }
            if (!LuhnCheck.isValid(strDIC))
            {
                error = DICNotValidException.Error.INVALID_CHECKDIGIT;
                return false;
            }

            short country = Iso3166.get("SGP");

            dic.setVroNr(vroNr);
            dic.setCountry(country);
            dic.setArea(0);
            // No refund rule is read or set for this code type.
            dic.setVatEnumerations(new sbyte[0]);
            dic.setRefundMutable(false);
            dic.setEuro(false);
            dic.setECB(true);
            dic.setEtfsEnabled(true);
            dic.setSTNExpected(false);
            dic.setUnsafe(false);
            dic.setVatoffMode(0);

            if (vroNr < 1)
            {
                throw new DICNotValidException(DICNotValidException.Error.INVALID_VRO);
            }

            dic.setIdentity(Convert.ToInt64(transactionId), 0, 0, DIC.Type.CONTINGENCY);

            error = DICNotValidException.Error.UNDEFINED;
            return true;
        }
    }
}
