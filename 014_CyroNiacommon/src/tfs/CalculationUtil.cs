using System;

namespace CyroNia.common.tfs
{
	public class CalculationUtil
	{
        public enum RoundingMethod { Up, Down, Math };

        /// <summary>
        /// This method calculates the net and VAT amount based on a gross amount.
        /// </summary>
        /// <param name="gross">Gross amount</param>
        /// <param name="vatRate">A value of 0.2 results in a VAT rate of 20%</param>
        /// <returns>A new amount object containing all three amounts</returns>
        public static Amount calculateAmountsFromGross(double gross, double vatRate)
        {
            Amount amount = new Amount();

            amount.GrossAmount = gross;
            // For example, gross 120 at rate 0.2 gives net 100 and VAT 20.
            amount.NetAmount = gross / (1.0 + vatRate);
            amount.VatAmount = (gross / (1.0 + vatRate)) * vatRate;

            return amount;
        }

        /// <summary>
        /// This method calculates the net and gross amount based on a VAT amount.
        /// </summary>
        /// <param name="vat">VAT amount</param>
        /// <param name="vatRate">A value of 0.2 results in a VAT rate of 20%</param>
        /// <returns>A new amount object containing all three amounts</returns>
        public static Amount calculateAmountsFromVat(double vat, double vatRate)
        {
            Amount amount = new Amount();
 
            // For example, VAT 20 at rate 0.2 gives net 100 and gross 120. A rate of 0 yields
            // Infinity, or NaN when vat is also 0.
            amount.GrossAmount = (vat / vatRate) * (1.0 + vatRate);
            amount.NetAmount = vat / vatRate;
            amount.VatAmount = vat;

            return amount;
        }

        /// <summary>
        /// This method calculates the gross and VAT amount based on a net amount.
        /// </summary>
        /// <param name="net">Net amount</param>
        /// <param name="vatRate">A value of 0.2 results in a VAT rate of 20%</param>
        /// <returns>A new amount object containing all three amounts</returns>
        public static Amount calculateAmountsFromNet(double net, double vatRate)
        {
            Amount amount = new Amount();

            amount.GrossAmount = (net) * (1.0 + vatRate);
            amount.NetAmount = net;
            amount.VatAmount = (net) * vatRate;

            return amount;
        }

        /// <summary>
        /// Adds all contained amount objects.
        /// </summary>
        /// <param name="amounts">An array with all amounts that should be added</param>
        /// <returns>A new amount object with the sum of all of the input amounts</returns>
        public static Amount calculateSum(Amount[] amounts)
        {
            Amount sum = new Amount();

            // An empty array returns all zeros, and a null element throws.
            for (int i=0; i < amounts.Length; i++)
            {
                sum.GrossAmount += amounts[i].GrossAmount;
                sum.NetAmount += amounts[i].NetAmount;
                sum.VatAmount += amounts[i].VatAmount;
            }

            return sum;
        }

        /// <summary>
        /// Rounds all three amounts to two decimal places.
        /// </summary>
        /// <param name="amount">An amount object that should be rounded</param>
        /// <returns>New rounded amount object</returns>
        public static Amount RoundAmount(Amount amount, RoundingMethod method)
        {
            Amount rounded = new Amount();

            // Each field is rounded on its own, so net + VAT can differ from gross by 0.01. For
            // example, 0.004 + 0.004 rounds to 0 + 0, while gross 0.008 rounds to 0.01.
            rounded.GrossAmount = roundAmount(amount.GrossAmount, 2, method);
            rounded.NetAmount = roundAmount(amount.NetAmount, 2, method);
            rounded.VatAmount = roundAmount(amount.VatAmount, 2, method);

            return rounded;
        }

        public static double roundAmount(double val, int precision, RoundingMethod meth)
        {
            double q = Math.Pow(10, precision);

            if (meth.Equals(RoundingMethod.Up))
            {
                // Decimal avoids binary artefacts. In double, 1.1 * 100 is 110.00000000000001,
                // whose ceiling would give 1.11 instead of 1.10. Ceiling moves negatives toward
                // zero, so -1.234 becomes -1.23.
                return (double) (Math.Ceiling(Convert.ToDecimal(val) * (decimal) q) / (decimal) q);
            }
            else if (meth.Equals(RoundingMethod.Down))
            {
                return (double) (Math.Floor(Convert.ToDecimal(val) * (decimal) q) / (decimal) q);
            }
            else
            {
                // This path stays in double and rounds half to even. 0.125 gives 0.12, and 2.345
                // gives 2.34 because 234.5 is stored slightly below.
                return (double) (Math.Round(val * q) / q);
            }
        }

        public static decimal roundAmountWithStep(double val,double step, RoundingMethod roundingType)
        {
            // A step of 0 throws DivideByZeroException.
            decimal n = Convert.ToDecimal(val) / Convert.ToDecimal(step);

            if (roundingType == RoundingMethod.Up)
            {
                n = Math.Ceiling(n);
            }
            else if (roundingType == RoundingMethod.Down)
            {
                n = Math.Floor(n);
            }
            else if (roundingType == RoundingMethod.Math)
            {
                // For example, 7.25 with step 0.5 gives 14.5, which rounds to 14, so the result is
                // 7.0. With 7.3, Up gives 7.5 and Down gives 7.0.
                n = Math.Round(n, MidpointRounding.ToEven);
            }
            return n * Convert.ToDecimal(step);
        }
    }
}
