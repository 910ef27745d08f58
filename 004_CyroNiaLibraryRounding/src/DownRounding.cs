/*
 * Rounds toward negative infinity at the given precision. 12.349 at precision 2 becomes 12.34,
 * -1.25 at precision 1 becomes -1.3, and 1299 at precision -2 becomes 1200.
 */
using System;

namespace CyroNia.Library.Rounding
{
    public class DownRounding : IRounding
    {
        public decimal Round(decimal amount, int precision)
        {
            decimal result;
            if (precision >= 0)
            {
                decimal b1 = (decimal)Math.Pow(10, precision);
                result = Math.Floor(amount * b1);
                result = result / b1;
            }
            else
            {
                decimal b1 = (decimal)Math.Pow(10, Math.Abs(precision));
                result = Math.Floor(amount / b1);
                result = result * b1;
            }
            return result;
        }
    }
}
