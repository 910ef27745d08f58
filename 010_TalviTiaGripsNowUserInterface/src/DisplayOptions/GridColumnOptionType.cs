/*
 * Describes how one grid column should look and behave, as read from an XML layout, and turns that
 * description into a configured DataGridView column. A caller builds the control with CreateColumn
 * according to ColumnType. It then passes the new column together with the column it replaces to
 * SetColumnOptions. That method first applies the type-specific ControlOptions and copies
 * identity, binding and style from the old column, then writes the display settings from the XML.
 * Most value-type settings carry a Specified flag that their property setters raise, so only
 * settings actually given are written. SetDefaultValue fills one cell of a row, and Validate hands
 * its check to DataValidation.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml.Schema;

#pragma warning disable 1591

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable]
    [XmlType(TypeName = "GridColumnOptionType")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class GridColumnOptionType
    {

        /// <summary>
        /// Column identifier. Its ToString() is the key SetDefaultValue uses to find the row's
        /// cell, so it must match the grid column's Name.
        /// </summary>
        [XmlElement(ElementName = "ColumnName", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public ColumnName __ColumnName;

        [XmlIgnore()]
        public ColumnName ColumnName
        {
            get { return this.__ColumnName; }
            set { this.__ColumnName = value; this.__ColumnNameSpecified = true; }
        }

        /// <summary>
        /// Presence flag named by the XmlSerializer Specified pattern for __ColumnName. The
        /// property setter raises it, and the constructor sets it too.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __ColumnNameSpecified;

        [XmlElement(ElementName = "Index", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "int")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __Index;

        /// <remarks/>
        [XmlIgnore()]
        public int Index
        {
            get { return this.__Index; }
            set { this.__Index = value; this.__IndexSpecified = true; }
        }

        /// <summary>
        /// Read through IndexSpecified. When it is false, SetColumnOptions leaves the column's
        /// DisplayIndex as it is.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __IndexSpecified;

        /// <summary>
        /// Header has no flag; SetColumnOptions treats an empty or missing header as "keep the
        /// header copied from the old column".
        /// </summary>
        [XmlElement(ElementName = "Header", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __Header;

        /// <remarks/>
        [XmlIgnore()]
        public string Header
        {
            get { return this.__Header; }
            set { this.__Header = value; }
        }

        [XmlElement(ElementName = "ReadOnly", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "boolean")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __ReadOnly;

        /// <remarks/>
        [XmlIgnore()]
        public bool ReadOnly
        {
            get { return this.__ReadOnly; }
            set { this.__ReadOnly = value; this.__ReadOnlySpecified = true; }
        }

        /// <summary>
        /// The flag is what lets ReadOnly = false be applied deliberately. Without it, false could
        /// not be told apart from "not configured", and SetColumnOptions writes ReadOnly only when
        /// this is true.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __ReadOnlySpecified;

        [XmlElement(ElementName = "Visible", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "boolean")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __Visible;

        /// <remarks/>
        [XmlIgnore()]
        public bool Visible
        {
            get { return this.__Visible; }
            set { this.__Visible = value; this.__VisibleSpecified = true; }
        }

        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __VisibleSpecified;

        [XmlElement(ElementName = "Width", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "int")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __Width;

        /// <remarks/>
        [XmlIgnore()]
        public int Width
        {
            get { return this.__Width; }
            set { this.__Width = value; this.__WidthSpecified = true; }
        }

        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __WidthSpecified;

        [XmlElement(ElementName = "Frozen", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "boolean")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __Frozen;

        [XmlIgnore()]
        public bool Frozen
        {
            get { return this.__Frozen; }
            set { this.__Frozen = value; this.__FrozenSpecified = true; }
        }

        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __FrozenSpecified;

        /// <summary>
        /// Kept as text and converted to the cell's ValueType only when SetDefaultValue writes it.
        /// An empty value switches SetDefaultValue to its first-item fallback for the VAT rate and
        /// measurement unit columns.
        /// </summary>
        [XmlElement(ElementName = "DefaultValue", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __DefaultValue;

        [XmlIgnore()]
        public string DefaultValue
        {
            get { return this.__DefaultValue; }
            set { this.__DefaultValue = value; }
        }

        /// <summary>
        /// Selects both the column class in CreateColumn and the options branch in
        /// SetTypeProperties. The two must agree for the cast in SetTypeProperties to succeed.
        /// </summary>
        [XmlElement(ElementName = "ColumnType", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public ColumnType __ColumnType;

        [XmlIgnore()]
        public ColumnType ColumnType
        {
            get { return this.__ColumnType; }
            set { this.__ColumnType = value; this.__ColumnTypeSpecified = true; }
        }

        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __ColumnTypeSpecified;

        [XmlElement(Type = typeof(ControlOptions), ElementName = "ControlOptions", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public ControlOptions __ControlOptions;


        [XmlIgnore()]
        public ControlOptions ControlOptions
        {
            get
            {
                if (this.__ControlOptions == null)
                {
                    this.__ControlOptions = new ControlOptions();
                }
                return this.__ControlOptions;
            }
            set { this.__ControlOptions = value; }
        }

        [XmlElement(Type = typeof(DataValidationType), ElementName = "DataValidation", IsNullable = false, Form = XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public DataValidationType __DataValidation;

        [XmlIgnore()]
        public DataValidationType DataValidation
        {
            // Created on demand so Validate can call DataValidation.Validate without a null check.
            get
            {
                if (this.__DataValidation == null)
                {
                    this.__DataValidation = new DataValidationType();
                }
                return this.__DataValidation;
            }
            set { this.__DataValidation = value; }
        }

        private int ColumnWidthFiel;
        /// <remarks/>
        public int ColumnWidth
        {
            get { return this.ColumnWidthFiel; }
            set { this.ColumnWidthFiel = value; }
        }

        /// <summary>
        /// ColumnName and ColumnType count as specified from the start, so both are treated as
        /// present even before anything assigns them.
        /// </summary>
        public GridColumnOptionType()
            : base()
        {
            this.__ColumnNameSpecified = true;
            this.__ColumnTypeSpecified = true;
        }

        [XmlIgnore]
        public bool ReadOnlySpecified
        {
            get { return __ReadOnlySpecified; }
            set { __ReadOnlySpecified = value; }
        }

        [XmlIgnore]
        public bool VisibleSpecified
        {
            get { return __VisibleSpecified; }
            set { __VisibleSpecified = value; }
        }

        [XmlIgnore]
        public bool IndexSpecified
        {
            get { return __IndexSpecified; }
            set { __IndexSpecified = value; }
        }

        [XmlIgnore]
        public bool WidthSpecified
        {
            get { return __WidthSpecified; }
            set { __WidthSpecified = value; }
        }

        [XmlIgnore]
        public bool FrozenSpecified
        {
            get { return __FrozenSpecified; }
            set { __FrozenSpecified = value; }
        }

        [XmlIgnore]
        public bool ColumnTypeSpecified
        {
            get { return __ColumnTypeSpecified; }
            set { __ColumnTypeSpecified = value; }
        }

        /// <summary>
        /// Derived rather than stored: true exactly when DefaultValue is non-empty. It has no
        /// setter and is read by Validate.
        /// </summary>
        [XmlIgnore]
        public bool DefaultValueSpecified
        {
            get { return (!string.IsNullOrEmpty(DefaultValue)); }
        }

        //Default値をDgvにセットする
        public void SetDefaultValue(DataGridViewRow dgvr, DataGridView dgv)
        {
            // A null row is ignored. A non-empty DefaultValue is written into this column's cell;
            // an empty one only preselects the first item of the VAT rate or measurement unit
            // combo box.
            if (!object.Equals(dgvr, null))
            {
                if (!string.IsNullOrEmpty(DefaultValue))
                {
                    try
                    {
                        // The cell is looked up by column name. A name missing from the grid makes
                        // the indexer throw, and the catch below passes that on.
                        DataGridViewCell Cell = dgvr.Cells[ColumnName.ToString()];
                        if (!object.Equals(Cell, null))
                        {
                            if (Cell is DataGridViewComboBoxCell)
                            {
                                bool HasDefaultValue = false;
                                DataGridViewComboBoxCell CB = Cell as DataGridViewComboBoxCell;
                                // The foreach casts every item to DataItem, so this combo box's
                                // items must be DataItem objects or the loop throws
                                // InvalidCastException.
                                foreach (DataItem itm in CB.Items)
                                {
                                    string val = itm.Value.ToString();
                                    // Whole decimals are compared in integer form. With a dot as
                                    // decimal separator, 5.00m gives "5.00" from ToString but "5"
                                    // after this step, so a DefaultValue of "5" matches; 2.5m
                                    // fails the Math.Round test and stays "2.5". A whole decimal
                                    // beyond the Int32 range makes Convert.ToInt32 throw
                                    // OverflowException.
                                    if (itm.Value is decimal)
                                    {
                                        decimal? Num = itm.Value as decimal?;
                                        if (!object.Equals(Num, null) && Num.Value == Math.Round(Num.Value))
                                            val = Convert.ToInt32(itm.Value).ToString();
                                    }

                                    // string.Equals is an exact, case-sensitive comparison, and
                                    // the first matching item ends the search.
                                    if (DefaultValue.Equals(val))
                                    {
                                        HasDefaultValue = true;
                                        break;
                                    }
                                }
                                // A default that is not among the items is treated as a
                                // configuration error and raised with the column name in the
                                // message.
                                if (!HasDefaultValue)
                                {
                                    throw new Exception(string.Format(UILocals.ExInvalidConfigurationInvalidDefaultValue, ColumnName));
                                }
                                try
                                {
                                    // Converts the text to the cell's ValueType, which
                                    // CloneCellProperties copied from the old column. If the
                                    // conversion throws, for example because ValueType is null or
                                    // the text is not a valid number, the raw string is stored
                                    // instead.
                                    Cell.Value = Convert.ChangeType(DefaultValue, Cell.ValueType);
                                }
                                catch (Exception)
                                {
                                    Cell.Value = DefaultValue;


                                }
                            }
                            else
                            {
                                try
                                {
                                    // Non-combo cells take the same convert-or-keep-the-string
                                    // path without checking the value against any list.
                                    Cell.Value = Convert.ChangeType(DefaultValue, Cell.ValueType);
                                }
                                catch (Exception)
                                {
                                    Cell.Value = DefaultValue;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // ex.ToString() does not change the outcome; every exception from the
                        // block, including the invalid-default one, reaches the caller.
                        ex.ToString();
                        // Rethrows with the original stack trace.
                        throw;
                    }
                }

                else
                {

                    // This lookup is outside any try block, so a missing column name throws
                    // straight to the caller. dgv is used only in this branch and must not be null
                    // here.
                    DataGridViewCell Cell = dgvr.Cells[ColumnName.ToString()];
                    if (!object.Equals(Cell, null))
                    {
                        // Columns[name] yields null when the grid has no such column, so the index
                        // comparison runs only when a VAT rate column exists and matches only the
                        // cell in it.
                        if (Cell is DataGridViewComboBoxCell && !object.Equals(dgv.Columns[ColumnName.VATRate.ToString()], null) && Cell.ColumnIndex == dgv.Columns[ColumnName.VATRate.ToString()].Index)
                        {
                            //First Cell in VAT Combobox is empty,Remove the Blank value
                            DataGridViewComboBoxCell CB = Cell as DataGridViewComboBoxCell;
                            if(CB.Items.Count>0)
                            {
                                // The as-cast leaves itm null for any other item type, and then
                                // the cell is left unchanged. Otherwise the first item's Value is
                                // assigned without conversion.
                                DataItem itm = CB.Items[0] as DataItem;
                                if (!object.Equals(itm, null))
                                {
                                    Cell.Value = itm.Value;
                                }
                            }
                        }
                        // Likewise for the measurement unit column, when it exists in the grid.
                        if (Cell is DataGridViewComboBoxCell && !object.Equals(dgv.Columns[ColumnName.MeasurementUnit.ToString()], null) && Cell.ColumnIndex == dgv.Columns[ColumnName.MeasurementUnit.ToString()].Index)
                        {
                            //First Cell in Measurement Unit Combobox is empty,Remove the Blank value
                            DataGridViewComboBoxCell CB = Cell as DataGridViewComboBoxCell;
                            if (CB.Items.Count > 0)
                            {
                                DataItem itm = CB.Items[0] as DataItem;
                                if (!object.Equals(itm, null))
                                {
                                    Cell.Value = itm.Value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set the Column Values from XML File
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public DataGridViewColumn SetColumnOptions(DataGridViewColumn column, DataGridViewColumn Oldcolumn)
        {
            // A null column is returned with nothing applied. SetTypeProperties runs first because
            // it copies Name and HeaderText from Oldcolumn. The XML Header then overrides the
            // copied header, and the IsLuxury check depends on the copied Name.
            if (!object.Equals(column, null))
            {
                SetTypeProperties(column, Oldcolumn);
                if (this.IndexSpecified)
                {
                    column.DisplayIndex = this.Index;
                }
                if (!string.IsNullOrEmpty(this.Header))
                {
                    column.HeaderText = this.Header;
                }
                if (this.ReadOnlySpecified)
                {
                    column.ReadOnly = this.ReadOnly;
                }

                //IsLuxury Control Should be Read only Always
                if (column.Name.Equals(ColumnName.IsLuxury.ToString()))
                {
                    // This runs after the ReadOnly setting, so the XML cannot make the IsLuxury
                    // column editable.
                    column.ReadOnly = true;
                }

                // Visible, Width and Frozen are written only when their Specified flags are
                // raised; otherwise the new column keeps its own values.
                if (this.VisibleSpecified)
                {
                    column.Visible = this.Visible;
                }
                if (this.WidthSpecified)
                {
                    column.Width = this.Width;
                }
                if (this.FrozenSpecified)
                {
                    column.Frozen = this.Frozen;
                }
            }
            return column;
        }

        /// <summary>
        /// Maps ColumnType to a fresh, unconfigured column. Any value not listed falls back to a
        /// text box column, so every call returns a column.
        /// </summary>
        public DataGridViewColumn CreateColumn()
        {
            switch (ColumnType)
            {
                case ColumnType.TextBox:
                    return new DataGridViewTextBoxColumn();
                case ColumnType.Button:
                    return new DataGridViewButtonColumn();
                case ColumnType.CheckBox:
                    return new DataGridViewCheckBoxColumn();
                case ColumnType.ComboBox:
                    return new DataGridViewComboBoxColumn();
                default:
                    return new DataGridViewTextBoxColumn();
            }
        }


        //Validate the Type of the control with specified value
        public bool Validate(DataGridView cell)
        {
            // Returns true without validating when the grid argument is null or no default value
            // is configured. Only otherwise is DataValidation asked.
            return (object.Equals(cell, null) || DefaultValueSpecified == false ||
                    DataValidation.Validate(cell));
        }

        public void SetTypeProperties(DataGridViewColumn column, DataGridViewColumn oldCol)
        {
            // column must be of the class that matches ColumnType, as CreateColumn builds it.
            // Otherwise the as-cast yields null, SetOptions returns that null, and
            // CloneCellProperties dereferences it. Because SetOptions returns the instance it was
            // given, the settings land on the caller's column.
            switch (ColumnType)
            {
                case ColumnType.TextBox:
                    column = ControlOptions.TextBoxOptions.SetOptions(column as DataGridViewTextBoxColumn);
                    break;
                case ColumnType.Button:
                    column = ControlOptions.ButtonOptions.SetOptions(column as DataGridViewButtonColumn);
                    break;
                case ColumnType.CheckBox:
                    column = ControlOptions.CheckBoxOptions.SetOptions(column as DataGridViewCheckBoxColumn);
                    break;
                case ColumnType.ComboBox:
                    // The inline combo items are converted to the old column's ValueType, so their
                    // values take the same type as the column being replaced.
                    column = ControlOptions.ComboBoxOptions.SetOptions(column as DataGridViewComboBoxColumn, oldCol.ValueType);
                    break;
            }
            // This runs whatever the ColumnType, including values the switch does not handle, so
            // the new column takes over the old column's identity and binding. oldCol must not be
            // null.
            CloneCellProperties(column, oldCol);
        }

        /// <summary>
        /// Copies what ties a column to its grid and data: the Name that cell lookups and the
        /// IsLuxury check rely on, the header, DataPropertyName, default cell style, sort mode, and
        /// the ValueType that SetDefaultValue converts to.
        /// </summary>
        public static void CloneCellProperties(DataGridViewColumn column, DataGridViewColumn oldCol)
        {
            column.Name = oldCol.Name;
            column.HeaderText = oldCol.HeaderText;
            column.DataPropertyName = oldCol.DataPropertyName;
            column.DefaultCellStyle = oldCol.DefaultCellStyle;
            column.SortMode = oldCol.SortMode;
            column.ValueType = oldCol.ValueType;
        }


    }
}
#pragma warning restore 1591
