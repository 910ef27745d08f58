/*
 * Carries country and currency reference data, plus blocked-country request and response shapes,
 * as serializable objects for XmlSerializer and binary serialization. GlobalConfiguration stores
 * concrete Country and Currency arrays. Its interface-typed twin properties read those same arrays
 * and, on write, pass each element through Converter, so the stored arrays keep their concrete
 * element types. XmlIgnore keeps the twins out of XML. OptionalField lets binary streams that lack
 * these fields still deserialize, leaving the fields at their defaults.
 */
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces.Data;
using System.Xml.Serialization;
using System.Linq;

namespace TalviTia.GripsNow.Interfaces
{

    [System.SerializableAttribute()]
    public class GlobalConfiguration : IGlobalConfiguration
    {

        /// <summary>
        /// Shared backing store for both Countries and CountriesI, so whichever property was set
        /// last decides its contents.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private Country[] CountriesField;

        [System.Runtime.Serialization.OptionalField()]
        private Currency[] CurrenciesField;

        public Country[] Countries
        {
            get
            {
                return this.CountriesField;
            }
            set
            {
                this.CountriesField = value;
            }
        }

        public Currency[] Currencies
        {
            get
            {
                return this.CurrenciesField;
            }
            set
            {
                this.CurrenciesField = value;
            }
        }

        /// <summary>
        /// XmlSerializer cannot serialize interface-typed members, so this view is ignored and only
        /// Countries appears in XML.
        /// </summary>
        [XmlIgnore]
        public ICountry[] CountriesI
        {
            get
            {
                // Returns the Country[] itself through array covariance, so writing an element
                // that is not a Country into the returned array throws ArrayTypeMismatchException.
                return this.CountriesField;
            }
            set
            {
                // A null value is ignored and the current array is kept, unlike the Countries
                // setter, which stores null.
                if (!object.Equals(value, null))
                {
                    // Builds a new array with one Converter.ConvertCountry result per input
                    // element, in input order; an empty input yields an empty array.
                    this.CountriesField = new List<ICountry>(value).ConvertAll(Converter.ConvertCountry).ToArray();
                }
            }
        }

        [XmlIgnore]
        public ICurrency[] CurrenciesI
        {
            get
            {
                return this.CurrenciesField;
            }
            set
            {
                // Same rules as CountriesI: null leaves CurrenciesField unchanged, and any other
                // array is replaced by a new array of converted elements.
                if (!object.Equals(value, null))
                {
                    this.CurrenciesField = new List<ICurrency>(value).ConvertAll(Converter.ConvertCurrency).ToArray();
                }
            }
        }


    }

    [System.SerializableAttribute()]
    public class Country : ICountry
    {

        [System.Runtime.Serialization.OptionalField()]
        private string AlpCode3Field;

        [System.Runtime.Serialization.OptionalField()]
        private string AlpCode2Field;

        [System.Runtime.Serialization.OptionalField()]
        private string NameField;

        [System.Runtime.Serialization.OptionalField()]
        private int CountryCodeField;

        public string AlpCode3
        {
            get
            {
                return this.AlpCode3Field;
            }
            set
            {
                this.AlpCode3Field = value;
            }
        }

        public string AlpCode2
        {
            get
            {
                return this.AlpCode2Field;
            }
            set
            {
                this.AlpCode2Field = value;
            }
        }


        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }

        public int CountryCode
        {
            get
            {
                return this.CountryCodeField;
            }
            set
            {
                this.CountryCodeField = value;
            }
        }

        /// <summary>
        /// Default Display string
        /// </summary>
        public override string ToString()
        {
            // Joins code and name, so CountryCode 12 and Name "Abc" give "12 - Abc"; a null Name
            // gives "12 - ".
            return CountryCode + " - " + Name;
        }
    }


    [System.SerializableAttribute()]
    public class BlockedCountriesRequestType : IBlockedCountriesRequest
    {

        /// <summary>
        /// Not marked OptionalField, so a binary stream must contain it; when never set it is 0.
        /// </summary>
        private int BlockedCountriesRequestField;

        public int BlockedCountriesRequest
        {
            get
            {
                return this.BlockedCountriesRequestField;
            }
            set
            {
                this.BlockedCountriesRequestField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    public class BlockedCountryResponse
    {
        [System.Runtime.Serialization.OptionalField()]
        private BlockedCountry[] BlockedCountryField;

        /// <summary>
        /// XmlElement on an array writes each entry as a repeated BlockedCountry element directly
        /// under the response, with no wrapping array element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(typeof(BlockedCountry))]
        public BlockedCountry[] BlockedCountry
        {
            get
            {
                return this.BlockedCountryField;
            }
            set
            {
                this.BlockedCountryField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    public class BlockedCountry
    {

        /// <summary>
        /// OptionalField, so a stream without this value yields CountryCode 0.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private int CountryCodeField;

        public int CountryCode
        {
            get
            {
                return this.CountryCodeField;
            }
            set
            {
                this.CountryCodeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    public class Currency : ICurrency
    {

        [System.Runtime.Serialization.OptionalField()]
        private string NameField;

        /// <summary>
        /// Integer code held separately from the string CurrencyCode; nothing here checks that the
        /// two agree.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private int CurrencyIsoCodeField;

        [System.Runtime.Serialization.OptionalField()]
        private string CurrencyCodeField;

        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }

        public int CurrencyIsoCode
        {
            get
            {
                return this.CurrencyIsoCodeField;
            }
            set
            {
                this.CurrencyIsoCodeField = value;
            }
        }

        public string CurrencyCode
        {
            get
            {
                return this.CurrencyCodeField;
            }
            set
            {
                this.CurrencyCodeField = value;
            }
        }
    }
}
