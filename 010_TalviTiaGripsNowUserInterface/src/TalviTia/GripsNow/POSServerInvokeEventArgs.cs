/*
 * Event data carrying whether mandatory fields have values, an HTTP method, an operation name and
 * an XML document. All are set by the constructor, and the public setters let handlers change
 * them.
 */
using System;
using System.Xml;

namespace TalviTia.GripsNow
{
    public class POSServerInvokeEventArgs : EventArgs
    {
        public POSServerInvokeEventArgs(bool mandatoryFieldsHasValue, string httpMethod, string operationName, XmlDocument doc)
        {
            MandatoryFieldsHasValue = mandatoryFieldsHasValue;
            HttpMethod = httpMethod;
            OperationName = operationName;
            Document = doc;
        }

        public bool MandatoryFieldsHasValue { get; set; }
        public string HttpMethod { get; set; }
        public string OperationName { get; set; }
        public XmlDocument Document { get; set; }        
    }
}
