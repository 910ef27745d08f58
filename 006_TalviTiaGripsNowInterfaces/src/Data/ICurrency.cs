using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Describes a currency, its qualities and the relation to GIC.
    /// </summary>
    public interface ICurrency
    {
        /// <summary>
        /// The alphanumeric (= Alpha SO) code of the currency.
        /// </summary>
        String CurrencyCode { get; set; }

        /// <summary>
        /// The numeric ISO code of the currency.
        /// </summary>
        int CurrencyIsoCode { get; set; }

        /// <summary>
        /// The name of the currency.
        /// </summary>
        String Name { get; set; }
    }
}
