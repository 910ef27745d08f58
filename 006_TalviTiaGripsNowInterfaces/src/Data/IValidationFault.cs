/*
 * Wraps a validation failure as an array of validation details.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IValidationFault
    {
        /// <inheritdoc cref="ValidationFault.Details" />
        IValidationDetail[] DetailsI
        {
            get;
            set;
        }
    }
}
