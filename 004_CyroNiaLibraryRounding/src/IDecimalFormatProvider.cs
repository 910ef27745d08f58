/*
 * Returns a decimal carrying a given number of decimal places.
 */
namespace CyroNia.Library.Rounding
{
    public interface IDecimalFormatProvider
    {
        decimal Format(decimal valueTobeFormatted, int pricision);
    }
}
