/*
 * Rounds a decimal; the implementations here treat negative precision as places left of the point.
 */
namespace CyroNia.Library.Rounding
{
    public interface IRounding
    {
        decimal Round(decimal amount, int precision);
    }
}
