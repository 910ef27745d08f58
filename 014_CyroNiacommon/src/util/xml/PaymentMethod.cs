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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/common/paymentMethod")]
    [System.Xml.Serialization.XmlRootAttribute("paymentMethods", Namespace = "http://www.cyronia.com/XMLSchemas/common/paymentMethod", IsNullable = false)]
    public class PaymentMethods
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("paymentMethod", Order=0)]
        public List<PaymentMethod> paymentMethod;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/common/paymentMethod")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/common/paymentMethod", IsNullable = true)]
    public class PaymentMethod
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string description;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool inactive;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inactiveSpecified;
    }

}
