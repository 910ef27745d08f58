/*
 * Carries XML settings for one menu item, matched by name, and applies its visible and enabled
 * flags. SetOptions changes an item only when its Name equals the configured Name, and returns the
 * same item so one item can be passed through several option entries.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [XmlType(TypeName = "ToolStripButtonsOptionsType")]
    [Serializable, EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ToolStripButtonsOptionsType
    {
        #region set name

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlElement(ElementName = "Name", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        public string __Name;

        [XmlIgnore]
        public string Name
        {
            get
            {
                return __Name;
            }
            set
            {
                __Name = value;
            }
        }
        #endregion

        #region set enabled
        /// <summary>
        /// Has no Specified flag, so an entry whose XML omits Enabled or Visible keeps false and
        /// disables or hides its matching item.
        /// </summary>
        [XmlElement(ElementName = "Enabled", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __Enabled;

        [XmlIgnore]
        public bool Enabled
        {
            get
            {
                return __Enabled;
            }
            set
            {
                __Enabled = value;
            }
        }
        #endregion

        #region set visible
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlElement(ElementName = "Visible", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool __Visible;

        [XmlIgnore]
        public bool Visible
        {
            get
            {
                return __Visible;
            }
            set
            {
                __Visible = value;
            }
        }
        #endregion

        public ToolStripButtonsOptionsType()
        {
            this.Name = string.Empty;
        }

        public ToolStripMenuItem SetOptions(ToolStripMenuItem button)
        {
            // String.Equals compares ordinally and case-sensitively, so "Save" does not match
            // "save"; a null item or a different name leaves the item unchanged.
            if (!object.Equals(button, null) && button.Name.Equals(this.Name))
            {
                button.Visible = this.__Visible;
                button.Enabled = this.__Enabled;
            }
            return button;
        }
    }
}
