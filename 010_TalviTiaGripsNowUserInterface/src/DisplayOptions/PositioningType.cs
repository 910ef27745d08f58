/*
 * Stores where a control goes in a TableLayoutPanel, namely its column, row and optional spans,
 * and places it there. Each value has a Specified flag raised by its setter. The constructor
 * pre-flags Column and Row, so a fresh object means cell 0,0 and writes both values to XML.
 * SetPosition adds the control at the stored cell, derives a tab index from the cell and applies
 * only the spans that were flagged.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    using TalviTia.GripsNow.UserInterface.Controls;

    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "PositioningType")]
    [Serializable, System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class PositioningType
    {

        #region set Column
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Column", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        public System.Int32 __Column;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore()]
        public bool __ColumnSpecified;

        [XmlIgnore]
        public System.Int32 Column
        {
            get
            {
                return __Column;
            }
            set
            {
                __Column = value;
                __ColumnSpecified = true;
            }
        }
        #endregion

        #region set Row
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Row", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        public System.Int32 __Row;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore()]
        public bool __RowSpecified;

        [XmlIgnore]
        public System.Int32 Row
        {
            get
            {
                return __Row;
            }
            set
            {
                __Row = value;
                __RowSpecified = true;
            }
        }

        #endregion

        #region set Colspan
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Colspan", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        public System.Int32 __Colspan;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore()]
        public bool __ColspanSpecified;

        [XmlIgnore]
        public System.Int32 Colspan
        {
            get
            {
                return __Colspan;
            }
            set
            {
                __Colspan = value;
                __ColspanSpecified = true;
            }
        }
        #endregion

        #region set Rowspan
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Rowspan", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        public System.Int32 __Rowspan;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore()]
        public bool __RowspanSpecified;

        [XmlIgnore]
        public System.Int32 Rowspan
        {
            get
            {
                return __Rowspan;
            }
            set
            {
                __Rowspan = value;
                __RowspanSpecified = true;
            }
        }
        #endregion

        /// <summary>
        /// Column and Row are serialized even at their default of 0; Colspan and Rowspan stay
        /// absent until assigned.
        /// </summary>
        public PositioningType()
        {
            // default values
            __ColumnSpecified = true;
            __RowSpecified = true;
        }

        [XmlIgnore]
        public bool ColumnSpecified
        {
            get
            {
                return __ColumnSpecified;
            }
            set
            {
                __ColumnSpecified = value;
            }
        }

        [XmlIgnore]
        public bool RowspanSpecified
        {
            get
            {
                return __RowspanSpecified;
            }
            set
            {
                __RowspanSpecified = value;
            }
        }

        [XmlIgnore]
        public bool ColspanSpecified
        {
            get
            {
                return __ColspanSpecified;
            }
            set
            {
                __ColspanSpecified = value;
            }
        }

        [XmlIgnore]
        public bool RowSpecified
        {
            get
            {
                return __RowSpecified;
            }
            set
            {
                __RowSpecified = value;
            }
        }

        public void SetPosition(TableLayoutPanel tlp, Control ctrl)
        {
            if (!object.Equals(tlp, null) && !object.Equals(ctrl, null))
            {
                // The panel itself is made visible as part of placing any control in it.
                tlp.Visible = true;
                // Column and Row are used whether or not their flags are set; unassigned values
                // are 0.
                tlp.Controls.Add(ctrl, this.Column, this.Row);
                // Tab index grows with row and column: Row 2, Column 1 gives 3 * 2 = 6. Different
                // cells can share a value, since Row 0, Column 1 and Row 1, Column 0 both give 2.
                ctrl.TabIndex = (Row + 1) * (Column + 1);

                // Spans that were never set are not applied, so the panel keeps its existing span
                // for the control.
                if (this.ColspanSpecified)
                {
                    tlp.SetColumnSpan(ctrl, this.Colspan);
                }
                if (this.RowspanSpecified)
                {
                    tlp.SetRowSpan(ctrl, this.Rowspan);
                }
                // Fill docking makes the control take up its whole cell, or the whole spanned
                // area.
                ctrl.Dock = DockStyle.Fill;
            }
        }
    }
}
