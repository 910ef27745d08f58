using System.Collections.Generic;

namespace CyroNia.common.util.xml
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/common/languages")]
    [System.Xml.Serialization.XmlRootAttribute("languages", Namespace = "http://www.cyronia.com/XMLSchemas/common/languages", IsNullable = false)]
    public class Languages
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("language")]
        public List<Language> language;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/common/languages")]
    public class Language
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public List<LanguageName> name;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string alpha3;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/common/languages")]
    public class LanguageName
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string language;

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
}
