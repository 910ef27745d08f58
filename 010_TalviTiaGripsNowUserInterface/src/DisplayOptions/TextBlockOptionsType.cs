/*
 * TextBlockOptionsType is an XML-serializable settings object for a text block. It holds the
 * block's field options and its position, and each property creates its backing object the first
 * time it is read.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), XmlType(TypeName = "TextBlockOptionsType"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class TextBlockOptionsType
    {
        [XmlIgnore()]
        public FieldOptionsTypeCollection FieldsCollection
        {
            get
            {
                // Reading the property never gives null. After null is assigned, the next read
                // creates a new empty collection.
                if (__FieldsCollection == null)
                {
                    __FieldsCollection = new FieldOptionsTypeCollection();
                }
                return __FieldsCollection;
            }
            set
            {
                __FieldsCollection = value;
            }
        }

        /// <summary>
        /// Each FieldOptionsType is written as its own repeated "Fields" element, with no wrapping
        /// element.
        /// </summary>
        [XmlElement(Type = typeof(FieldOptionsType), ElementName = "Fields", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public FieldOptionsTypeCollection __FieldsCollection;

        [XmlIgnore()]
        public PositioningType Position
        {
            get
            {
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
        /// This field stays null until Position is first read or a Position element is
        /// deserialized. While it is null, no Position element is written.
        /// </summary>
        [XmlElement(Type = typeof(PositioningType), ElementName = "Position", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified), EditorBrowsable(EditorBrowsableState.Advanced)]
        public PositioningType __Position;
    }
}
