using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// One receipt line of a purchase. Gross, net and VAT are separate fields, so nothing here
    /// keeps them consistent with each other.
    /// </summary>
    public interface IAmounts
    {
        /// <summary>
        /// The gross amount
        /// </summary>
        decimal GrossAmount { get; set; }

        /// <summary>
        /// The net amount
        /// </summary>
        decimal NetAmount { get; set; }

        /// <summary>
        /// The quantity
        /// </summary>
        int Quantity { get; set; }

        /// <summary>
        /// The receipt date
        /// </summary>
        DateTime ReceiptDate { get; set; }

        /// <summary>
        /// The receipt number
        /// </summary>
        String ReceiptNumber { get; set; }

        /// <summary>
        /// The VAT amount
        /// </summary>
        decimal VATAmount { get; set; }

        /// <summary>
        /// The VAT rate
        /// </summary>
        decimal VATRate { get; set; }

        /// <summary>
        /// Whether the given purchase is refundable or not
        /// </summary>
        Boolean Refundable { get; set; }
    }
}
