/*
 * Computes a Luhn sum over a string of digits and treats a number as valid when that sum is a
 * multiple of ten.
 */
using System;


namespace CyroNia.common.util
{
    /// <summary>
    /// Class that provides utility methods to validate numbers with the Luhn Check.
    /// </summary>
    public class LuhnCheck
    {
        public static int getCheckDigit(string s)
        {
            s = s.Trim();
            int size = s.Length;
            int[] digit = new int[size];
            int i;
            for (i = 0; i < size; i++)
                digit[i] = int.Parse(s.Substring(i, i + 1 - i));
            int j = 0;


            // Working from the rightmost digit, digits alternate between being added as they are
            // and being doubled, with 9 subtracted when a double exceeds 9. For example,
            // "79927398713" sums to 70 and returns 0.
            while (size > 0)
            {
                j += digit[size - 1];
                size--;
                if (size > 0)
                {
                    int k = 2 * digit[size - 1];
                    j += ((k <= 9) ? k : (k - 9));
                    size--;
                }
            }
            return (10 - j % 10) % 10;
        }

        public static bool isValid(string s)
        {
            // Only the FormatException from a non-digit character becomes false; the exception
            // from a null argument propagates.
            try
            {
                return (LuhnCheck.getCheckDigit(s) == 0);
            }
            catch (FormatException e)
            {
                return false;
            }
        }
    }
}
