/*
 * Applies rounding rules to a tax-free form, changing its amounts in place.
 */
namespace CyroNia.Library.Rounding
{
    public interface IRoundingEngine
    {
        void Process(TaxFreeForm form);
    }
}
