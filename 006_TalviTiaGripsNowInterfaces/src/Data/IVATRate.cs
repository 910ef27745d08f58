/*
 * Pairs a decimal VAT rate with the integer VatEnumID that identifies it.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IVATRate
    {
        decimal VatRate
        {
            get;
            set;
        }

        int VatEnumID
        {
            get;
            set;
        }
    }
}
