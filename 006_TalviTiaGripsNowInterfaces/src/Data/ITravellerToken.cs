/*
 * A traveller token with a type and three string forms of its value: one for lookup, one for
 * display and one masked.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITravellerToken
    {
        /// <inheritdoc />
        string TokenType
        {
            get;
            set;
        }

        /// <inheritdoc />
        string TokenLookupValue
        {
            get;
            set;
        }

        /// <inheritdoc />
        string TokenDisplayValue
        {
            get;
            set;
        }

        /// <inheritdoc />
        string TokenMaskedValue
        {
            get;
            set;
        }
    }
}
