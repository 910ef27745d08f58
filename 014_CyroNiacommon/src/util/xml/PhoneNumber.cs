using System;

namespace CyroNia.common.util.xml
{
    /// <summary>
    /// Holds a phone number split into its country calling code and the local subscriber part.
    /// </summary>
    public class PhoneNumber
    {
        /// <summary>
        /// Country Calling Code
        /// </summary>
        public Int16 CountryCallingCode { get; set; }
        /// <summary>
        /// Subscriber Number (local part of the phone number)
        /// </summary>
        public String SubscriberNumber { get; set; }
    }
}
