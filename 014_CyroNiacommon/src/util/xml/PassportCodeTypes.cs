/*
 * Two enums that XmlSerializer reads and writes by member name in the PassportCodes namespace: a
 * passport document type and a passport code kind.
 */
namespace CyroNia.common.util.xml
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes")]
    public enum PassportsDocumentType
    {
        external
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes")]
    public enum PassportCodeType
    {
        ICAOPassportCode,
        GBCode
    }
}
