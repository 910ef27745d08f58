/*
 * Declares a SOAP client and the data types for a certificate and card-data encryption service.
 * Each public method packs its arguments, in parameter order, into an object array for
 * SoapHttpClientProtocol.Invoke. Invoke serialises a wrapped document/literal request in the Ns
 * namespace and returns the response parts; element 0 is the result. CardData and the two enums
 * are the XML shapes exchanged, all bound to the same namespace. A new client targets the
 * configured address, and setting Url afterwards redirects later calls.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace CyroNia.common.Certif
{
    /// <summary>
    /// SOAP client of the Certif card-crypt web service (document/literal). The address comes from
    /// the setting gbParsingUtils_grCertif_CertifWsService unless Url is set.
    /// </summary>
    [WebServiceBinding(Name = "CertifWsServiceSoapBinding", Namespace = CertifWsService.Ns)]
    public class CertifWsService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used by the binding, every request and response wrapper and each serialised type, so a
        /// change here must keep all of them in line with the service.
        /// </summary>
        internal const string Ns = "http://certif.cyronia.com/";

        public CertifWsService()
        {
            Url = Properties.Settings.Default.gbParsingUtils_grCertif_CertifWsService;
        }

        /// <summary>
        /// The empty first argument sends an empty SOAPAction. Parameters and return are
        /// unqualified elements, so child elements carry no namespace.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getCertificate([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] string keyset)
        {
            // Invoke returns the response parts as an array; element 0 is the "return" element,
            // cast to the declared type.
            return (string)Invoke("getCertificate", new object[] { keyset })[0];
        }

        /// <summary>
        /// operationSpecified decides whether the operation element is written at all; with false
        /// it is left out of the request.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CardData cryptFile([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] CardData data,
            [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] cryptOperation operation,
            [XmlIgnore] bool operationSpecified)
        {
            return (CardData)Invoke("cryptFile", new object[] { data, operation, operationSpecified })[0];
        }

        /// <summary>
        /// Same parameters and result shape as cryptFile, sent as the cryptFileOaep operation.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CardData cryptFileOaep([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] CardData data,
            [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] cryptOperation operation,
            [XmlIgnore] bool operationSpecified)
        {
            return (CardData)Invoke("cryptFileOaep", new object[] { data, operation, operationSpecified })[0];
        }

        /// <summary>
        /// Same parameters and result shape as cryptFile, sent as the cryptCc operation.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CardData cryptCc([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] CardData data,
            [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] cryptOperation operation,
            [XmlIgnore] bool operationSpecified)
        {
            return (CardData)Invoke("cryptCc", new object[] { data, operation, operationSpecified })[0];
        }

        /// <summary>
        /// Takes and returns a plain string rather than CardData.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recryptAst([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] string file)
        {
            return (string)Invoke("recryptAst", new object[] { file })[0];
        }
    }

    /// <summary>
    /// Payload of the crypt operations. Each field is an unqualified child element, and a null
    /// string field is left out of the XML.
    /// </summary>
    [XmlType(Namespace = CertifWsService.Ns)]
    public class CardData
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string encrypted;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hash;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keyName;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keySet;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string plain;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mask;

        /// <summary>
        /// IsNullable writes a null value as an element marked xsi:nil instead of dropping it.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public bool? valid;

        /// <summary>
        /// A non-nullable enum, so it is always serialised; a new CardData sends NONE unless set.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public handlingRestrictionSimpleType handlingRestriction;
    }

    /// <summary>
    /// Member names are sent as the element text, so renaming a member changes the value on the
    /// wire.
    /// </summary>
    [XmlType(Namespace = CertifWsService.Ns)]
    public enum cryptOperation
    {
        ENCRYPT,
        DECRYPT,
        RECRYPT
    }

    [XmlType(Namespace = CertifWsService.Ns)]
    public enum handlingRestrictionSimpleType
    {
        NONE,
        PCI_DSS
    }
}
