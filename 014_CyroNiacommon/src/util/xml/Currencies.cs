using System.Collections.Generic;

namespace CyroNia.common.util.xml
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/common/languages")]
    [System.Xml.Serialization.XmlRootAttribute("currencies", Namespace = "http://www.cyronia.com/XMLSchemas/common/languages", IsNullable = false)]
    public class Currencies
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("currency")]
        public List<Currency> currency;
    }
}
