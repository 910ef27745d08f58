/*
 * Describes one validation problem as three strings, a key, a message and a tag, each settable on
 * its own.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IValidationDetail
    {
        /// <inheritdoc cref="IValidationDetail.Key" />
        string Key
        {
            get;
            set;
        }

        /// <inheritdoc cref="IValidationDetail.Message" />
        string Message
        {
            get;
            set;
        }

        /// <inheritdoc cref="IValidationDetail.Tag" />
        string Tag
        {
            get;
            set;
        }
    }
}
