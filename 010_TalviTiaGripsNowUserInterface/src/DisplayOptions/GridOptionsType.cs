/*
 * Describes how a data grid is shown, in a form XmlSerializer can read and write: a title, a list
 * of column options, a show-grid flag, a placement in a TableLayoutPanel and a row limit. It holds
 * settings only and has no behaviour of its own. ViewGrid and MaxRows use Specified flags raised
 * by their setters, while Title, ColumnOptionsCollection and Position are left out of the XML when
 * null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    using System.Xml.Serialization;

    [Serializable, System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [XmlType(TypeName = "GridOptionsType")]

    public class GridOptionsType
    {
        #region set title
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlElement(ElementName = "Title", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        public System.String __Title;

        [XmlIgnore]
        public System.String Title
        {
            get
            {
                return __Title;
            }
            set
            {
                __Title = value;
            }
        }
        #endregion

        #region set column options
        /// <summary>
        /// XmlElement on a collection writes each item as its own ColumnOptions element directly
        /// inside this type, with no wrapping element.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlElement(Type = typeof(GridColumnOptionType), ElementName = "ColumnOptions", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public GridColumnOptionTypeCollection __ColumnOptionsCollection;

        [XmlIgnore]
        public GridColumnOptionTypeCollection ColumnOptionsCollection
        {
            get
            {
                // Created on first read so callers can add columns without a null check; once
                // read, the collection is non-null and is serialized.
                if (object.Equals(__ColumnOptionsCollection, null))
                {
                    __ColumnOptionsCollection = new GridColumnOptionTypeCollection();
                }
                return __ColumnOptionsCollection;
            }
            set
            {
                __ColumnOptionsCollection = value;
            }
        }
        #endregion

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlElement(ElementName = "ViewGrid", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "boolean")]
        public System.Boolean __ViewGrid;

        [XmlIgnore]
        public System.Boolean ViewGrid
        {
            get
            {
                return __ViewGrid;
            }
            set
            {
                this.__ViewGrid = value;
                this.__ViewGridSpecified = true;
            }
        }

        /// <summary>
        /// Only the ViewGrid setter or direct field access raises this flag, as no public property
        /// exposes it; XmlSerializer sets it when ViewGrid is read from XML.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public System.Boolean __ViewGridSpecified;

        #region set Position
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlElement(Type = typeof(PositioningType), ElementName = "Position", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public PositioningType __Position;

        [XmlIgnore]
        public PositioningType Position
        {
            get
            {
                // A lazily created PositioningType has Column and Row flagged at 0, so reading
                // Position alone places the grid in the top-left cell.
                if (object.Equals(__Position, null))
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
        #endregion

        #region set MaxRows
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlElement(ElementName = "MaxRows", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        public System.Int32 __MaxRows;

        [XmlIgnore]
        public System.Int32 MaxRows
        {
            get
            {
                return __MaxRows;
            }
            set
            {
                this.__MaxRows = value;
                // Flags MaxRows as present so it is serialized, including an assigned 0.
                this.__MaxRowsSpecified = true;
            }
        }

        [XmlIgnore]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __MaxRowsSpecified;

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public bool MaxRowsSpecified
        {
            get
            {
                return __MaxRowsSpecified;
            }
            set
            {
                __MaxRowsSpecified = value;
            }
        }
        #endregion

    }
}
