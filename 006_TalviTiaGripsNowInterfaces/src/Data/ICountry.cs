using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Contains country codes, names etc.
    /// </summary>
    public interface ICountry
    {
        /// <summary>
        /// The two character code of the country.
        /// </summary>
        String AlpCode2 { get; set; }

        /// <summary>
        /// The three character code of the country.
        /// </summary>
        String AlpCode3 { get; set; }

        /// <summary>
        /// The numeric iso code of the country.
        /// </summary>
        int CountryCode { get; set; }

        /// <summary>
        /// The name of the country.
        /// </summary>
        String Name { get; set; }
    }
}
