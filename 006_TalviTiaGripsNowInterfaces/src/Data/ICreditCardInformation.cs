using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Card data for a refund or consolidation. The plain CreditCardNumber is marked as unused, and
    /// the number is carried encrypted, masked and hashed instead.
    /// </summary>
    public interface ICreditCardInformation
    {
        /// <summary>
        /// The cardholder's name
        /// </summary>
        String CardholderName { get; set; }

        /// <summary>
        /// The credit card company
        /// </summary>
        String CreditCardCompany { get; set; }

        /// <summary>
        /// The credit card number
        /// </summary>
        /// <remarks>
        /// No longer in use
        /// </remarks>
        String CreditCardNumber { get; set; }

        /// <summary>
        /// The expiration month
        /// </summary>
        int ExpirationMonth { get; set; }

        /// <summary>
        /// The expiration year
        /// </summary>
        int ExpirationYear { get; set; }

        /// <summary>
        /// The credit card number encrypted with the PGP:Communications-Air3-ECC-sign public key
        /// </summary>
        String CreditCardNumberEncrypted { get; set; }

        /// <summary>
        /// The identifier key used for the encryption
        /// </summary>
        String KeyId { get; set; }
        
        /// <summary>
        /// The masked credit card number
        /// </summary>
        String CreditCardNumberMasked { get; set; }

         /// <summary>
        /// the hashed credit card number
        /// </summary>
        String CreditCardNumberHashed { get; set; }
    }
}
