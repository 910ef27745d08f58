using System;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Echoes the confirmed identifier, so the caller can match the response to its request.
    /// </summary>
    public interface IConfirmationResponse
    {
        /// <summary>
        /// The time when the confirmation took place
        /// </summary>
        DateTime ConfirmationTime { get; set; }

        /// <summary>
        /// The cheque numeric identifier
        /// </summary>
        String NumericDocIdentifier { get; set; }
    }
}
