/*
 * Holds per-control settings read from XML for grid columns and applies them to DataGridView
 * columns. ControlOptions groups one settings object per column kind: button, text box, check box
 * and combo box. The XmlSerializer reads and writes the public double-underscore fields. The
 * XmlIgnore'd properties are the API the code uses, and for nested objects they create an empty
 * instance on first read. Each options class has a SetOptions method that copies only the
 * configured values onto a column of its own kind and returns that same instance, and a null
 * column passes straight through. Combo box items are stored as strings and converted to the
 * column's value type just before they are bound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    #pragma warning disable 1591

    using System.Xml.Serialization;


    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "ControlOptions")]
    public class ControlOptions
    {

        /// <summary>
        /// Serialized backing field for the button settings. Code should read it through
        /// ButtonOptions, which replaces a null field with a default instance.
        /// </summary>
        [XmlElement(Type = typeof(ButtonOptionsType), ElementName = "ButtonOptions", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ButtonOptionsType __ButtonOptions;


        [XmlIgnore()]
        public ButtonOptionsType ButtonOptions
        {
            // Creating the instance on first read lets SetTypeProperties call
            // ButtonOptions.SetOptions without a null check. Assigning null through the setter
            // only makes the next read build a fresh default object; the other three option
            // properties behave the same way.
            get
            {
                if (this.__ButtonOptions == null)
                {
                    this.__ButtonOptions = new ButtonOptionsType();
                }
                return this.__ButtonOptions;
            }
            set { this.__ButtonOptions = value; }
        }

        [XmlElement(Type = typeof(TextBoxOptionsType), ElementName = "TextBoxOptions", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public TextBoxOptionsType __TextBoxOptions;


        [XmlIgnore()]
        public TextBoxOptionsType TextBoxOptions
        {
            get
            {
                if (this.__TextBoxOptions == null)
                {
                    this.__TextBoxOptions = new TextBoxOptionsType();
                }
                return this.__TextBoxOptions;
            }
            set { this.__TextBoxOptions = value; }
        }

        [XmlElement(Type = typeof(CheckBoxOptionsType), ElementName = "CheckBoxOptions", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CheckBoxOptionsType __CheckBoxOptions;


        [XmlIgnore()]
        public CheckBoxOptionsType CheckBoxOptions
        {
            get
            {
                if (this.__CheckBoxOptions == null)
                {
                    this.__CheckBoxOptions = new CheckBoxOptionsType();
                }
                return this.__CheckBoxOptions;
            }
            set { this.__CheckBoxOptions = value; }
        }

        [XmlElement(Type = typeof(ComboBoxOptionsType), ElementName = "ComboBoxOptions", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ComboBoxOptionsType __ComboBoxOptions;


        [XmlIgnore()]
        public ComboBoxOptionsType ComboBoxOptions
        {
            get
            {
                if (this.__ComboBoxOptions == null)
                {
                    this.__ComboBoxOptions = new ComboBoxOptionsType();
                }
                return this.__ComboBoxOptions;
            }
            set { this.__ComboBoxOptions = value; }
        }

    }
    /// <summary>
    /// Check box column settings: the strings a cell stores for the checked, unchecked and
    /// indeterminate states.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "CheckBoxOptionsType")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CheckBoxOptionsType
    {

        [XmlElement(ElementName = "TrueValue", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __TrueValue;

        [XmlIgnore()]
        public string TrueValue
        {
            get { return this.__TrueValue; }
            set { this.__TrueValue = value; }
        }

        [XmlElement(ElementName = "FalseValue", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __FalseValue;

        [XmlIgnore()]
        public string FalseValue
        {
            get { return this.__FalseValue; }
            set { this.__FalseValue = value; }
        }

        [XmlElement(ElementName = "DisableValue", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __DisableValue;

        [XmlIgnore()]
        public string DisableValue
        {
            get { return this.__DisableValue; }
            set { this.__DisableValue = value; }
        }

        /// <summary>
        /// TrueValue and FalseValue start as empty strings, which SetOptions treats as "not
        /// configured". DisableValue stays null, which SetOptions treats the same way.
        /// </summary>
        public CheckBoxOptionsType()
            : base()
        {
            TrueValue = string.Empty;
            FalseValue = string.Empty;
        }

        //Set the Options from XML
        public DataGridViewCheckBoxColumn SetOptions(DataGridViewCheckBoxColumn column)
        {
            // Each value is written only when non-empty, so a state missing from the XML keeps the
            // column's own default. For example, TrueValue "Y" with an empty FalseValue sets only
            // column.TrueValue.
            if (!object.Equals(column, null))
            {
                if (!string.IsNullOrEmpty(DisableValue))
                {
                    // DisableValue feeds the column's indeterminate state; there is no separate
                    // disabled setting.
                    column.IndeterminateValue = DisableValue;
                }
                if (!string.IsNullOrEmpty(FalseValue))
                {
                    column.FalseValue = FalseValue;
                }
                if (!string.IsNullOrEmpty(TrueValue))
                {
                    column.TrueValue = TrueValue;
                }
            }
            return column;
        }

    }
    /// <summary>
    /// Combo box settings with two alternative sources: an inline list of Items from the XML, or
    /// named DataSource, DisplayMember and ValueMember strings.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "ComboBoxOptionsType")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ComboBoxOptionsType
    {

        [XmlElement(ElementName = "DataSource", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __DataSource;

        [XmlIgnore()]
        public string DataSource
        {
            get { return this.__DataSource; }
            set { this.__DataSource = value; }
        }

        [XmlElement(ElementName = "DisplayMember", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __DisplayMember;

        [XmlIgnore()]
        public string DisplayMember
        {
            get { return this.__DisplayMember; }
            set { this.__DisplayMember = value; }
        }

        [XmlElement(ElementName = "ValueMember", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __ValueMember;

        [XmlIgnore()]
        public string ValueMember
        {
            get { return this.__ValueMember; }
            set { this.__ValueMember = value; }
        }

        /// <summary>
        /// Each Items element in the XML becomes one ItemElement in this collection; the
        /// attribute's Type names the element class for the serializer.
        /// </summary>
        [XmlElement(Type = typeof(ItemElement), ElementName = "Items", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ItemElementCollection __ItemsCollection;

        [XmlIgnore()]
        public ItemElementCollection ItemsCollection
        {
            get
            {
                if (this.__ItemsCollection == null)
                {
                    this.__ItemsCollection = new ItemElementCollection();
                }
                return this.__ItemsCollection;
            }
            set { this.__ItemsCollection = value; }
        }

        public ComboBoxOptionsType()
            : base()
        {
        }

        //Set the options from XML
        public DataGridViewComboBoxColumn SetOptions(DataGridViewComboBoxColumn column, Type valueType)
        {
            if (!object.Equals(column, null))
            {

                // Reading ItemsCollection creates an empty collection when none was deserialized,
                // so Count can be read safely. When inline items exist they take precedence, and
                // the DataSource, DisplayMember and ValueMember strings are not used.
                if (ItemsCollection.Count > 0)
                {
                    // ValueMember is pointed at ObjValue, which ItemElement.ConvertValueTo fills
                    // from the string Value, so the conversion call comes before the binding.
                    // valueType is the type the caller passes; SetTypeProperties passes the
                    // replaced column's ValueType.
                    ItemsCollection.ConvertValueTo(valueType);
                    column.Items.AddRange(ItemsCollection.ToArray());
                    column.DataSource = ItemsCollection;
                    // These member names are ItemElement property names: the cell stores the
                    // converted ObjValue and shows Text.
                    column.ValueMember = "ObjValue";
                    column.DisplayMember = "Text";
                }
                else
                {
                    // Without inline items, each named binding setting is applied only when
                    // non-empty; otherwise the column keeps what it already has.
                    if (!string.IsNullOrEmpty(DataSource))
                    {
                        column.DataSource = DataSource;
                    }
                    if (!string.IsNullOrEmpty(DisplayMember))
                    {
                        column.DisplayMember = DisplayMember;
                    }
                    if (!string.IsNullOrEmpty(ValueMember))
                    {
                        column.ValueMember = ValueMember;
                    }
                }
            }
            return column;
        }
    }
    /// <summary>
    /// One combo box entry. Text is the label, Value is the raw string from the XML, and ObjValue
    /// is that string converted to a column's value type.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "ItemElement")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ItemElement
    {

        [XmlElement(ElementName = "Text", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Text;

        [XmlElement(ElementName = "Value", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Value;

        [XmlIgnore()]
        public string Text
        {
            get { return this.__Text; }
            set { this.__Text = value; }
        }

        [XmlIgnore()]
        public string Value
        {
            get { return this.__Value; }
            set { this.__Value = value; }
        }

        /// <summary>
        /// Both strings start empty, so an item whose XML omits Text or Value shows an empty label
        /// and passes an empty string to the conversion, rather than null.
        /// </summary>
        public ItemElement()
            : base()
        {
            Text = string.Empty;
            Value = string.Empty;
        }

        /// <summary>
        /// Not serialized; it is set only at run time, through ConvertValueTo or the setter.
        /// </summary>
        [XmlIgnore()]
        private Object __ObjValue;
        [XmlIgnore()]
        public Object ObjValue
        {
            get { return __ObjValue; }
            set { __ObjValue = value; }
        }

        //Convert the Type of String Parameter to the Type of ComboBox's ValueMemeber
        public void ConvertValueTo(Type type)
        {
            // The result replaces any earlier ObjValue. Calling this again with another type
            // re-derives it from the unchanged string Value.
            ObjValue = TypeChecker.TryConvert(Value, type);
        }

        //OverRide the ToString Method to display the Text Property alongwith Combox Item
        public override string ToString()
        {
            // Wherever the item object itself is displayed, for example through column.Items, the
            // user sees the configured label rather than the class name.
            return Text;
        }
    }
    /// <summary>
    /// Text box settings; only the maximum input length is configurable.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "TextBoxOptionsType")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class TextBoxOptionsType
    {

        [XmlElement(ElementName = "MaxInputLength", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __MaxInputLength;

        [XmlIgnore()]
        public int MaxInputLength
        {
            get { return this.__MaxInputLength; }
            // Assigning through the property also raises the flag that SetOptions checks before
            // writing the length.
            set { this.__MaxInputLength = value; this.__MaxInputLengthSpecified = true; }
        }

        /// <summary>
        /// Guard read by SetOptions. Clearing it stops MaxInputLength from being written to the
        /// column.
        /// </summary>
        [XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __MaxInputLengthSpecified;

        public TextBoxOptionsType()
            : base()
        {
            // The flag starts true, so a new instance already passes the check in SetOptions with
            // whatever MaxInputLength holds, which is 0 until something sets it.
            __MaxInputLengthSpecified = true;
        }

        //Set Options from the XML
        public DataGridViewTextBoxColumn SetOptions(DataGridViewTextBoxColumn column)
        {
            // Both a non-null column and a raised flag are needed; otherwise the column is
            // returned untouched.
            if (!object.Equals(column, null) && __MaxInputLengthSpecified)
            {
                column.MaxInputLength = MaxInputLength;
            }
            return column;
        }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "ButtonOptionsType")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ButtonOptionsType
    {

        [XmlElement(ElementName = "Text", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __Text;

        [XmlIgnore()]
        public string Text
        {
            get { return this.__Text; }
            set { this.__Text = value; }
        }

        [XmlElement(ElementName = "ToolTipText", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __ToolTipText;

        [XmlIgnore()]
        public string ToolTipText
        {
            get { return this.__ToolTipText; }
            set { this.__ToolTipText = value; }
        }

        /// <summary>
        /// Text and ToolTipText start empty, and SetOptions skips empty strings. A button column
        /// therefore keeps its own caption and tooltip unless the XML supplies them.
        /// </summary>
        public ButtonOptionsType()
            : base()
        {
            Text = string.Empty;
            ToolTipText = string.Empty;
        }

        //Set the Options from the XML
        public DataGridViewButtonColumn SetOptions(DataGridViewButtonColumn column)
        {
            if (!object.Equals(column, null))
            {

                // column.Text is the button column's default caption. The tooltip is checked
                // independently, so either one can be configured alone.
                if (!string.IsNullOrEmpty(Text))
                {
                    column.Text = Text;
                }
                if (!string.IsNullOrEmpty(ToolTipText))
                {
                    column.ToolTipText = ToolTipText;
                }
            }
            return column;
        }
    }


    #pragma warning restore 1591
}
