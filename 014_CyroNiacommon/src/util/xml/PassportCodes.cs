using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;

namespace CyroNia.common.util.xml
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes", IsNullable = false)]
    public class Passports
    {
        
        private System.Collections.Generic.List<Passport> passportField;
        
        private string versionField;
        
        private System.DateTime updateDateField;
        
        private PassportsDocumentType documentTypeField;
        
        public Passports()
        {
            this.documentTypeField = PassportsDocumentType.external;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Passport")]
        public virtual System.Collections.Generic.List<Passport> Passport
        {
            get
            {
                return this.passportField;
            }
            set
            {
                this.passportField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public virtual System.DateTime UpdateDate
        {
            get
            {
                return this.updateDateField;
            }
            set
            {
                this.updateDateField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(PassportsDocumentType.external)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual PassportsDocumentType DocumentType
        {
            get
            {
                return this.documentTypeField;
            }
            set
            {
                this.documentTypeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes", IsNullable = true)]
    public class Passport
    {
        
        private string codeField;
        
        private PassportCodeType codeTypeField;
        
        private string nameField;
        
        private short mnaCodeField;
        
        private short iso3166CountryCodeField;
        
        private System.Collections.Generic.List<PassportCountryName> passportCountryNameField = new System.Collections.Generic.List<PassportCountryName>();
        
        public Passport()
        {
            this.codeTypeField = PassportCodeType.ICAOPassportCode;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PassportCountryName")]
        public virtual System.Collections.Generic.List<PassportCountryName> PassportCountryName
        {
            get
            {
                return this.passportCountryNameField;
            }
            set
            {
                this.passportCountryNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MnaCode")]
        public virtual short MNACode
        {
            get
            {
                return this.mnaCodeField;
            }
            set
            {
                this.mnaCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Iso3166Code")]
        public virtual short Iso3166Code
        {
            get
            {
                return this.iso3166CountryCodeField;
            }
            set
            {
                this.iso3166CountryCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(PassportCodeType.ICAOPassportCode)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual PassportCodeType CodeType
        {
            get
            {
                return this.codeTypeField;
            }
            set
            {
                this.codeTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/PassportCodes", IsNullable = true)]
    public class PassportCountryName
    {
        
        private string languageField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                this.languageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public virtual string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
