using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;

namespace CyroNia.common.util.xml
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/iso3166")]
    [System.Xml.Serialization.XmlRootAttribute("iso3166", Namespace = "http://www.cyronia.com/XMLSchemas/iso3166", IsNullable = false)]
    public class Iso3166
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("country", Order = 0)]
        public List<Country> country;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/iso3166")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/iso3166", IsNullable = true)]
    public class Country
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("name", Order = 0)]
        public List<CountryName> name;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short code;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codeSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short parentCode;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool parentCodeSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("iso3166-2")]
        public string iso31662;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short mnaCode;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mnaCodeSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string passportCode;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool passportCodeSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string alpha2;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string alpha3;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool inactive;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inactiveSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int phoneCode;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool phoneCodeSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isEU;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isEUSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string currency;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/iso3166")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/iso3166", IsNullable = true)]
    public class CountryName
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string language;

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
}
