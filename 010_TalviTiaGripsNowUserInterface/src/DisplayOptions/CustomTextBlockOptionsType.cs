/*
 * CustomTextBlockOptionsType is an XML-serializable settings object for a custom text block. It
 * holds scalar settings, a list of field options and a position. Each scalar setting pairs a
 * public property with a raw __ field that the XmlSerializer writes, plus a __…Specified flag. The
 * serializer writes the element only when that flag is true, and sets the flag when it reads the
 * element. The property setters raise the flag, so any value assigned through a property is
 * written out. The two object-valued properties create their backing object on first read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), XmlType(TypeName = "CustomTextBlockOptionsType"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CustomTextBlockOptionsType
    {
        /// <summary>
        /// The property is hidden from XML so the element is written only once, through
        /// __XmlVersion.
        /// </summary>
        [XmlIgnore()]
        public string XmlVersion
        {
            get
            {
                return this.__XmlVersion;
            }
            set
            {
                this.__XmlVersion = value;
                // The flag is set even when the value is null. Because __XmlVersion is nullable in
                // XML, a null assigned here is written as a nil element instead of being left out.
                this.__XmlVersionSpecified = true;
            }
        }

        /// <summary>
        /// Assigning this field directly leaves __XmlVersionSpecified unchanged, so the value is
        /// written only if the flag was already true.
        /// </summary>
        [XmlElement(ElementName = "XmlVersion", IsNullable = true, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __XmlVersion;

        /// <summary>
        /// The XmlSerializer pairs this field with __XmlVersion by the "Specified" suffix on the
        /// member name.
        /// </summary>
        [XmlIgnore(), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __XmlVersionSpecified;

        [XmlIgnore()]
        public string XmlEncoding
        {
            get
            {
                return this.__XmlEncoding;
            }
            set
            {
                this.__XmlEncoding = value;
                this.__XmlEncodingSpecified = true;
            }
        }

        [XmlElement(ElementName = "XmlEncoding", IsNullable = true, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __XmlEncoding;

        [XmlIgnore(), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __XmlEncodingSpecified;

        [XmlIgnore()]
        public string RootElementName
        {
            get
            {
                return this.__RootElementName;
            }
            set
            {
                this.__RootElementName = value;
                this.__RootElementNameSpecified = true;
            }
        }

        [XmlElement(ElementName = "RootElementName", IsNullable = true, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __RootElementName;

        [XmlIgnore(), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __RootElementNameSpecified;

        [XmlIgnore()]
        public string HttpMethod
        {
            get
            {
                return this.__HttpMethod;
            }
            set
            {
                this.__HttpMethod = value;
                this.__HttpMethodSpecified = true;
            }
        }

        [XmlElement(ElementName = "HttpMethod", IsNullable = true, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __HttpMethod;

        [XmlIgnore(), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __HttpMethodSpecified;

        [XmlIgnore()]
        public string OperationName
        {
            get
            {
                return this.__OperationName;
            }
            set
            {
                this.__OperationName = value;
                this.__OperationNameSpecified = true;
            }
        }

        [XmlElement(ElementName = "OperationName", IsNullable = true, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __OperationName;

        [XmlIgnore(), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __OperationNameSpecified;

        [XmlIgnore()]
        public bool Visible
        {
            get
            {
                return this.__Visible;
            }
            set
            {
                this.__Visible = value;
                // Without this flag a false Visible value could not be told apart from a setting
                // that was never given, since false is also the bool default.
                this.__VisibleSpecified = true;
            }
        }

        /// <summary>
        /// Not nullable, so when the flag is true the element always carries a true or false value.
        /// </summary>
        [XmlElement(ElementName = "Visible", IsNullable = false, DataType = "boolean", Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __Visible;

        [XmlIgnore(), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __VisibleSpecified;

        [XmlIgnore()]
        public Size Size
        {
            get
            {
                return this.__Size;
            }
            set
            {
                this.__Size = value;
                // Size is a value type, so this flag is the only sign that a Size was supplied
                // rather than left at its default empty value.
                this.__SizeSpecified = true;
            }
        }

        [XmlElement(ElementName = "Size", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.Drawing.Size __Size;

        [XmlIgnore(), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __SizeSpecified;

        [XmlIgnore()]
        public CustomFieldOptionsTypeCollection FieldsCollection
        {
            get
            {
                // The getter never returns null. After null is assigned through the setter, the
                // next read creates a new empty collection.
                if (__FieldsCollection == null)
                {
                    __FieldsCollection = new CustomFieldOptionsTypeCollection();
                }
                return __FieldsCollection;
            }
            set
            {
                __FieldsCollection = value;
            }
        }

        /// <summary>
        /// XmlElement on a collection writes each item as its own repeated "Fields" element, with
        /// no wrapping element around them.
        /// </summary>
        [XmlElement(Type = typeof(CustomFieldOptionsType), ElementName = "Fields", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public CustomFieldOptionsTypeCollection __FieldsCollection;

        [XmlIgnore()]
        public PositioningType Position
        {
            get
            {
                // Created on first read like FieldsCollection, so callers can set position members
                // without a null check.
                if (__Position == null)
                {
                    __Position = new PositioningType();
                }
                return __Position;
            }
            set
            {
                __Position = value;
            }
        }

        /// <summary>
        /// This field can still be null when Position was never read, and then no Position element
        /// is written.
        /// </summary>
        [XmlElement(Type = typeof(PositioningType), ElementName = "Position", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public PositioningType __Position;
    }
}
