using System.Xml.Serialization;

namespace CyroNia.common.crypt
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.talvitia.com/XMLSchemas")]
    [XmlRootAttribute("cryptConfig", Namespace = "http://www.talvitia.com/XMLSchemas", IsNullable = false)]
    public class CryptConfig
    {
        public string certificateFile;

        public string keystoreDir;

        public bool useCryptWebservice;

        public string wsdlUrl;
    }
}
