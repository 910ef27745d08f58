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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/MNARegions")]
    [System.Xml.Serialization.XmlRootAttribute("MNARegions", Namespace = "http://www.cyronia.com/XMLSchemas/MNARegions", IsNullable = false)]
    public class MNARegions
    {

        private List<Region> regionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Region")]
        public List<Region> Region
        {
            get
            {
                return this.regionField;
            }
            set
            {
                this.regionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/MNARegions")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cyronia.com/XMLSchemas/MNARegions", IsNullable = true)]
    public class Region
    {

        private short regioncodeField;

        private short countrycodeField;

        private bool countrycodeFieldSpecified;

        private string zipcode_prefixField;

        private bool zipcode_prefixFieldSpecified;

        private int zipcode_fromField;

        private bool zipcode_fromFieldSpecified;

        private int zipcode_tillField;

        private bool zipcode_tillFieldSpecified;

        /// <remarks/>
        public short regioncode
        {
            get
            {
                return this.regioncodeField;
            }
            set
            {
                this.regioncodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short countrycode
        {
            get
            {
                return this.countrycodeField;
            }
            set
            {
                this.countrycodeField = value;
                this.countrycodeSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countrycodeSpecified
        {
            get
            {
                return this.countrycodeFieldSpecified;
            }
            set
            {
                this.countrycodeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zipcode_prefix
        {
            get
            {
                return this.zipcode_prefixField;
            }
            set
            {
                this.zipcode_prefixField = value;
                this.zipcode_prefixSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zipcode_prefixSpecified
        {
            get
            {
                return this.zipcode_prefixFieldSpecified;
            }
            set
            {
                this.zipcode_prefixFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int zipcode_from
        {
            get
            {
                return this.zipcode_fromField;
            }
            set
            {
                this.zipcode_fromField = value;
                this.zipcode_fromSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zipcode_fromSpecified
        {
            get
            {
                return this.zipcode_fromFieldSpecified;
            }
            set
            {
                this.zipcode_fromFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int zipcode_till
        {
            get
            {
                return this.zipcode_tillField;
            }
            set
            {
                this.zipcode_tillField = value;
                this.zipcode_tillSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zipcode_tillSpecified
        {
            get
            {
                return this.zipcode_tillFieldSpecified;
            }
            set
            {
                this.zipcode_tillFieldSpecified = value;
            }
        }
    }

}
