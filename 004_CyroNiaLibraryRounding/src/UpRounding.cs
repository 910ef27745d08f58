/*
 * Rounds toward positive infinity at the given precision. 12.341 at precision 2 becomes 12.35, and
 * -1250 at precision -2 becomes -1200.
 */
using System;

namespace CyroNia.Library.Rounding
{
    public class UpRounding : IRounding
    {
        public decimal Round(decimal amount, int precision)
        {
            decimal result;
            if (precision >= 0)
            {
                decimal b1 = (decimal)Math.Pow(10, precision);
                result = Math.Ceiling(amount * b1);
                result = result / b1;
            }
            else
            {
                decimal b1 = (decimal)Math.Pow(10, Math.Abs(precision));
                result = Math.Ceiling(amount / b1);
                result = result * b1;
            }
            return result;
        }
    }
}
