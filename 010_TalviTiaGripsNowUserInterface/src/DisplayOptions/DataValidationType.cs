/*
 * Holds one field's validation rules read from XML and applies them to text. The rules are a
 * mandatory flag, a selectable flag, a regular expression and a maximum length. Both Validate
 * overloads turn a WinForms control or grid cell into a string and pass it to ValidateData, which
 * combines the rules with a logical AND. When the result is false, they paint the control or cell
 * with the invalid colour. Mandatory, IsSelectable and MaxLength each pair a serialized field with
 * a Specified flag that the public setter raises, and ValidateData uses Mandatory and MaxLength
 * only while their flags are set.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable]
    [XmlType(TypeName = "DataValidationType")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class DataValidationType
    {
        #region set mandatory
        /// <summary>
        /// Serialized value behind Mandatory; XmlSerializer writes it only while
        /// __MandatorySpecified is true, and sets that flag when the element is read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Mandatory", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "boolean")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.Boolean __Mandatory;

        [XmlIgnore]
        public System.Boolean Mandatory
        {
            get
            {
                return __Mandatory;
            }
            set
            {
                this.__Mandatory = value;
                // Raising the flag makes an assigned value, even false, count in ValidateData and
                // be written on serialization.
                this.__MandatorySpecified = true;
            }

        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public System.Boolean __MandatorySpecified;

        [XmlIgnore]
        public System.Boolean MandatorySpecified
        {
            get
            {
                return __MandatorySpecified;
            }
            set
            {
                __MandatorySpecified = value;
            }
        }
        #endregion

        #region set IsSelectable
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "IsSelectable", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "boolean")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.Boolean __IsSelectable;

        [XmlIgnore]
        public System.Boolean IsSelectable
        {
            get
            {
                return __IsSelectable;
            }
            set
            {
                this.__IsSelectable = value;
                this.__IsSelectableSpecified = true;
            }

        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public System.Boolean __IsSelectableSpecified;

        [XmlIgnore]
        public System.Boolean IsSelectableSpecified
        {
            get
            {
                return __IsSelectableSpecified;
            }
            set
            {
                __IsSelectableSpecified = value;
            }
        }
        #endregion

        #region set validation
        /// <summary>
        /// Has no Specified flag: a null pattern is left out of the XML, and a null or empty
        /// pattern turns the regular expression check off.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Validation", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string")]
        public System.String __Validation;

        [XmlIgnore]
        public System.String Validation
        {
            get
            {
                return __Validation;
            }
            set
            {
                __Validation = value;
            }
        }
        #endregion	

        #region set MaxLength
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MaxLength", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        public System.Int32 __MaxLength;

        [XmlIgnore]
        public System.Int32 MaxLength
        {
            get
            {
                return __MaxLength;
            }
            set
            {
                __MaxLength = value;
                // MaxLength limits input only after this flag is set, so an unset default of 0
                // never rejects a value.
                __MaxLengthSpecified = true;
            }
        }
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore()]
        public bool __MaxLengthSpecified;

        [XmlIgnore]
        public System.Boolean MaxLengthSpecified
        {
            get
            {
                return __MaxLengthSpecified;
            }
            set
            {
                __MaxLengthSpecified = value;
            }
        }

        #endregion

        public bool Validate(Control ctrl)
        {
            bool isValid = true;
            // A null control counts as valid and nothing is coloured.
            if (!object.Equals(ctrl, null))
            {
                isValid &= ValidateData(ctrl.Text);
                if (!isValid)
                {
                    // Only a failure changes the colour; a valid result leaves the control's
                    // current colour as it is.
                    Controls.FieldColors.SetInvalidColor(ctrl);
                }
            }
            return isValid;
        }

        public bool Validate(DataGridViewCell cell)
        {
            bool isValid = true;
            if (!object.Equals(cell, null))
            {
                // A null value is passed on as a null string, so it fails only when the field is
                // mandatory.
                if (object.Equals(cell.Value, null))
                {
                    isValid &= ValidateData((string)cell.Value);
                }
                else if (cell.Value is DateTime)
                {
                    // Dates skip the pattern, length and mandatory rules; only DateTime.MinValue
                    // is treated as no entry and rejected.
                    isValid &= !cell.Value.Equals(DateTime.MinValue);
                }
                else
                {
                    // Any other value is checked through its ToString text.
                    isValid &= ValidateData(cell.Value.ToString());
                }
                if (!isValid)
                {
                    Controls.FieldColors.SetInvalidColor(cell.Style);
                }
            }
            return isValid;
        }

        public bool ValidateData(string data)
        {
            bool isValid = true;
            // Mandatory counts only when flagged, so a true written straight into __Mandatory
            // without its flag is ignored.
            if (MandatorySpecified && Mandatory)
            {
                isValid &= !string.IsNullOrEmpty(data);
            }
            // Null or empty data skips the pattern and length rules, so an optional empty field
            // passes: with Mandatory unset, data "" gives true.
            if (!string.IsNullOrEmpty(data))
            {
                if (!string.IsNullOrEmpty(Validation))
                {
                    // A new Regex is built from the pattern on every call; a malformed pattern
                    // makes the constructor throw ArgumentException.
                    var reg = new Regex(Validation);

                    // IsMatch succeeds when the pattern matches anywhere in the data: "12a" passes
                    // "\d+" but fails "^\d+$".
                    isValid &= reg.IsMatch(data);
                }
                if (MaxLengthSpecified)
                {
                    // With MaxLength 5, "abcde" passes and "abcdef" fails.
                    isValid &= data.Length <= MaxLength;
                }
            }
            return isValid;
        }
    }
}
