using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The countries and currencies shared by all desks.
    /// </summary>
    public interface IGlobalConfiguration
    {
        /// <summary>
        /// The array of countries.
        /// </summary>
        ICountry[] CountriesI { get; set; }

        /// <summary>
        /// The array of currencies.
        /// </summary>
        ICurrency[] CurrenciesI { get; set; }
    }
}
