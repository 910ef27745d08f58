/*
 * Validates a 20-digit ITRS code beginning with "20" and fills the given DIC with its VRO number,
 * refund rule, identity and fixed Singapore settings. Format failures return false with an error
 * code. A VRO number or refund rule below 1 instead throws DICNotValidException, after the DIC
 * fields have already been set.
 */
using System;
using System.Globalization;
using CyroNia.common.util;

namespace CyroNia.common.dic
{
    class DICParserItrs
    {

        internal static bool tryParse(DIC dic, String strDIC, out DICNotValidException.Error error)
        {

            if (strDIC.Length != 20)
            {
                error = DICNotValidException.Error.INVALID_LENGTH;
                return false;
            }

            String germanPrefix = strDIC.Substring(0, 2);
            // The VRO number is read before the numeric check; a non-numeric VRO field returns false.
            short vroNr;
            if (!short.TryParse(strDIC.Substring(2, 2), out vroNr))
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }
            // Layout: prefix 0–1, VRO 2–3, refund rule 4–5, then a 13-digit block at 6–18 split
            // into store number (6–10) and transaction id (11–18), with the Luhn check at 19.
            String refundRule = strDIC.Substring(4, 2);
            String data6 = strDIC.Substring(6, 13);
            String storenr = data6.Substring(0, 5);
            String transactionID = data6.Substring(5, 8);

            try
            {
                decimal.Parse(strDIC, NumberStyles.Any);
            }
            catch (FormatException)
            {
                error = DICNotValidException.Error.INVALID_CONTENT;
                return false;
            }

            if (!germanPrefix.Equals("20"))
            {
                error = DICNotValidException.Error.INVALID_PREFIX;
                return false;
            }

            if (!LuhnCheck.isValid(strDIC))
            {
                error = DICNotValidException.Error.INVALID_CHECKDIGIT;
                return false;
            }

            // The country is fixed to the ISO 3166 entry for SGP, whatever the code contains.
            short country = Iso3166.get("SGP");

            dic.setVroNr(vroNr);
            dic.setCountry(country);
            dic.setArea(0);
            dic.setRefundRule(Convert.ToInt16(refundRule));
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
            if (dic.getRefundRule() < 1)
            {
                throw new DICNotValidException(DICNotValidException.Error.INVALID_REFUNDRULE);
            }

            // Only VRO 1 splits the block. For example, "20" "01" "03" "12345" "87654321" plus a
            // check digit gives store 12345 and transaction 87654321. Other VROs store all 13
            // digits as one number.
            if (vroNr == 1)
            {
                dic.setIdentity(Convert.ToInt64(transactionID), Convert
                                                    .ToInt32(storenr), 0, DIC.Type.ITRS);
            }
            else
            {
                dic.setIdentity(Convert.ToInt64(data6), 0, 0, DIC.Type.ITRS);

            }

            error = DICNotValidException.Error.UNDEFINED;
            return true;
        }

    }
}
