/*
 * Returns the IRounding for a lower-case method name, or null.
 */
namespace CyroNia.Library.Rounding
{
    public interface IRoundingFactory
    {
        IRounding CreateInstance(string roundingMethod);
    }
}
