using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The refund is paid as a bank cheque. The alternative address fields apply only while
    /// UseAlternativeAddress is true.
    /// </summary>
    public interface IBankCheque
    {
        /// <summary>
        /// The city for the alternative address
        /// </summary>
        String AlternativeAddressCity { get; set; }

        /// <summary>
        /// The country for the alternative address
        /// </summary>
        int AlternativeAddressCountryCode { get; set; }

        /// <summary>
        /// The street for the alternative address
        /// </summary>
        String AlternativeAddressStreet { get; set; }

        /// <summary>
        /// The ZIP for the alternative address
        /// </summary>
        String AlternativeAddressZip { get; set; }

        /// <summary>
        /// The currency in which the bank cheque is issued
        /// </summary>
        String Currency { get; set; }

        /// <summary>
        /// Indicates whether the alternative address should be used or not
        /// </summary>
        Boolean UseAlternativeAddress { get; set; }

    }
}
