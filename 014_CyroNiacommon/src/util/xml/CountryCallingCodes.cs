using System.Collections.Generic;

namespace CyroNia.common.util.xml
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/CountryCallingCodes")]
    [System.Xml.Serialization.XmlRootAttribute("CountryCallingCodes", Namespace = "http://www.cyronia.com/XMLSchemas/CountryCallingCodes", IsNullable = false)]
    public class CountryCallingCodes
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CountryCallingCode")]
        public List<CountryCallingCode> CountryCallingCode;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/CountryCallingCodes")]
    public class CountryCallingCode
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short CallingCode;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Countries")]
        public List<Countries> Countries;
    }

    /// <summary>
    /// One country reached by a calling code; Country carries at least its numeric code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/CountryCallingCodes")]
    public class Countries
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CountryAlpha3IsoCode;

        /// <remarks/>
        public Country Country;
    }
}
