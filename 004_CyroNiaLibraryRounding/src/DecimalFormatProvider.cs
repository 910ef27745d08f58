/*
 * Fixes a decimal's scale to the requested number of places by formatting it with the N format and
 * parsing it back.
 */
using System.Globalization;

namespace CyroNia.Library.Rounding
{
    public class DecimalFormatProvider : IDecimalFormatProvider
    {
        public decimal Format(decimal valueTobeFormatted, int pricision)
        {
            // Copies the current culture's separators, grouping and negative settings so that
            // decimal.Parse, which uses the current culture, reads the string back.
            NumberFormatInfo numberFormat = new NumberFormatInfo();

            numberFormat.NumberDecimalDigits = pricision;
            numberFormat.NumberDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            numberFormat.NumberGroupSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
            numberFormat.NumberGroupSizes = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSizes;
            numberFormat.NumberNegativePattern = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberNegativePattern;
            numberFormat.NegativeSign = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
            // With comma grouping and a point separator, 1234.5 at precision 2 becomes "1,234.50"
            // and returns 1234.50.
            string stringFormatted = valueTobeFormatted.ToString("N", numberFormat);
            return decimal.Parse(stringFormatted);
        }
    }
}
