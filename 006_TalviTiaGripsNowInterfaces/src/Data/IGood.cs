using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// A good that can be sold at a desk. It carries its VAT rate both as a decimal value and as an
    /// enum identifier.
    /// </summary>
    public interface IGood
    {
        /// <summary>
        /// The description.
        /// </summary>
        String Description { get; set; }

        /// <summary>
        /// The good identifier.
        /// </summary>
        long GoodID { get; set; }

        /// <summary>
        /// The VAT rate.
        /// </summary>
        decimal VATRate { get; set; }

        /// <summary>
        /// The VAT rate identifier.
        /// </summary>
        int VatEnumID { get; set; }

        /// <summary>
        /// Good's luxury state (eg. true if luxury else false if not)
        /// </summary>
        Boolean IsLuxury { get; set; }

        /// <summary>
        /// The default good indicator.
        /// </summary>
        bool IsDefault { get; }
    }
}
