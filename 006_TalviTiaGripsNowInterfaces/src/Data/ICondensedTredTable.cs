using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Concatenation of the ranges and country. Ranges are sorted by number
    /// </summary>
    public interface ICondensedTredTable
    {
        /// <summary>
        /// All of the ranges.
        /// </summary>
        Range[] Range { get; set; }

        /// <summary>
        /// Country Code
        /// </summary>
        Int32 CountryCode { get; set; }
    }
}
