/*
 * Holds one traveller fee as gross, net and VAT amounts plus the VAT rate, each set on its own
 * rather than derived from the others.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITravellerFee
    {
        /// <inheritdoc />
        decimal GrossAmount
        {
            get;
            set;
        }

        /// <inheritdoc />
        decimal NetAmount
        {
            get;
            set;
        }

        /// <inheritdoc />
        decimal VatAmount
        {
            get;
            set;
        }

        /// <inheritdoc />
        decimal VatRate
        {
            get;
            set;
        }
    }
}
