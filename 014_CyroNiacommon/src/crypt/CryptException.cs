using System;

namespace CyroNia.common.crypt
{
    /// <summary>
    /// Signals encryption or decryption failures.
    /// </summary>
    public class CryptException:Exception
    {

        /// <summary>
        /// Constructor with an inner exception.
        /// </summary>
        /// <param name="message">Exception Message</param>
        /// <param name="e">Inner exception object</param>
        public CryptException(string message, Exception e)
            : base(message, e)
        {
        }

        /// <summary>
        /// Message-only form; InnerException stays null, so no underlying cause is carried.
        /// </summary>
        public CryptException(string message) : base(message) { }
    }
}
