/*
 * FieldOptionsTypeCollection holds the FieldOptionsType entries for one block of input controls.
 * It applies those options to a TableLayoutPanel and validates the controls in a container.
 * SetAllOptions updates each field's control, sets the tab order by row, and rejects settings that
 * hide a mandatory field. ValidateAll runs each visible field's own Validate in a fixed key order
 * and raises InvalidEntry for each failure. It then checks every DateTimeEdit in the control tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class FieldOptionsTypeCollection : System.Collections.ArrayList
    {
        public FieldOptionsType Add(FieldOptionsType obj)
        {
            this.Add(((object)(obj)));
            return obj;
        }

        public new FieldOptionsType Add()
        {
            return Add(new FieldOptionsType());
        }

        public void Insert(int index, FieldOptionsType obj)
        {
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(FieldOptionsType obj)
        {
            this.Remove(((object)(obj)));
        }

        public new FieldOptionsType this[int index]
        {
            get
            {
                return ((FieldOptionsType)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event EventHandler<InvalidEntryEventArgs> InvalidEntry = delegate { };

        public void SetAllOptions(TableLayoutPanel tlp, bool showOptionalFields)
        {
            //update color settings first
            FieldColors.ShowOptionalInDifferentColor = showOptionalFields;

            //check integrity of field/optiontype options
            bool check = true;
            // Drops the first three characters of the panel name, so "tlpAbc" gives "Abc". A name
            // shorter than three characters throws ArgumentOutOfRangeException.
            string blockName = tlp.Name.Substring(3);
            List<string> missingFields = new List<string>();

            foreach (FieldOptionsType opt in this)
            {
                opt.UpdateControl(tlp, showOptionalFields);

                // A field whose Visible is explicitly false while its validation is mandatory
                // could never be filled in, so it is recorded as a settings error.
                if (opt.VisibleSpecified && !opt.Visible && opt.DataValidation.Mandatory)
                {
                    check = false;
                    missingFields.Add(opt.Field.ToString());
                }
            }

            //set taborder
            foreach (Control ctrl in tlp.Controls)
            {
                if (!(ctrl is Label))
                {
                    TableLayoutPanelCellPosition p = tlp.GetCellPosition(ctrl);

                    // Every non-Label control gets its row number as TabIndex, so tabbing goes top
                    // to bottom. Controls in the same row share an index.
                    ctrl.TabIndex = p.Row;
                }
            }

            // Thrown only after every control is updated and the tab order is set. The field list
            // keeps a trailing separator, so fields A and B give "A, B, ".
            if (!check)
            {
                string fieldNames = "";
                foreach (string name in missingFields)
                {
                    fieldNames += name + ", ";
                }
                string msg = string.Format("DisplayOptionLoader: Incorrect settings in uioptions.xml found. block: {0},  field: {1}", blockName, fieldNames);
                throw new Exception(msg);
            }
        }

        public bool ValidateAll(Control container)
        {
            Dictionary<string, FieldOptionsType> fOptsDict = new Dictionary<string, FieldOptionsType>();

            foreach (FieldOptionsType opt in this)
            {
                // A field with no Visible setting counts as visible. Two such options with the
                // same Index and Field make Dictionary.Add throw ArgumentException.
                if (opt.Visible || !opt.VisibleSpecified)
                {
                    fOptsDict.Add(opt.Index + "-" + opt.Field.ToString(), opt);
                }
            }

            string[] validFieldNames = new string[fOptsDict.Keys.Count];
            fOptsDict.Keys.CopyTo(validFieldNames, 0);

            // Keys are sorted as strings and then reversed. For example, "2-A" and "10-B" sort as
            // "10-B", "2-A" and run as "2-A", "10-B". So the numbers are compared as text, not as
            // numbers.
            Array.Sort(validFieldNames);

            Array.Reverse(validFieldNames);

            bool retVal = true;

            // A null container skips all checks and returns true.
            if (!Equals(container, null))
            {
                foreach (string key in validFieldNames)
                {
                    FieldOptionsType opt = fOptsDict[key];

                    if (opt.Visible || !opt.VisibleSpecified)
                    {
                        bool fOptRetVal = opt.Validate(container);
                        if (!fOptRetVal)
                        {
                            InvalidEntry(this, new InvalidEntryEventArgs(opt.Field.ToString()));
                        }
                        // The &= keeps going after a failure, so every field is validated and
                        // every InvalidEntry is raised.
                        retVal &= fOptRetVal;
                    }
                }
                retVal &= CheckDateTime(container);
            }

            return retVal;
        }

        /// <summary>
        /// Walks the whole control tree recursively. Only a visible DateTimeEdit with non-empty
        /// text that is not a valid date fails, so an empty date field passes here.
        /// </summary>
        private static bool CheckDateTime(Control container)
        {
            bool retVal = true;
            foreach (Control ctrl in container.Controls)
            {
                DateTimeEdit dt = ctrl as DateTimeEdit;
                if (!Equals(dt, null))
                {
                    if (dt.Visible && !string.IsNullOrEmpty(dt.Text) && !dt.isValidDateTime)
                    {
                        FieldColors.SetInvalidColor(ctrl);
                        // The walk goes on after a failure so that every invalid date control is
                        // colored.
                        retVal = false;
                    }
                }

                if (ctrl.Controls.Count > 0)
                {
                    retVal &= CheckDateTime(ctrl);
                }
            }
            return retVal;
        }

        public void ResetValidation(Control container, bool showOptionalFields)
        {
            if (!Equals(container, null))
            {
                foreach (FieldOptionsType opt in this)
                {
                    opt.Reset(container, showOptionalFields);
                }
            }
        }

        public void SetAllDisabled(Control container)
        {
            if (!Equals(container, null))
            {
                foreach (FieldOptionsType opt in this)
                {
                    opt.SetAllDisabled(container);
                }
            }
        }

        /// <summary>
        /// Returns false for a null control or one whose Name is not a Field enum name. For a valid
        /// name the result comes from the first entry's GetFieldInfo, and an empty collection gives
        /// true.
        /// </summary>
        public bool SetVisible(Control ctrl)
        {
            if (!Equals(ctrl, null) && isValidField(ctrl.Name))
            {
                foreach (FieldOptionsType opt in this)
                {
                    return opt.GetFieldInfo(ctrl).IsVisible;
                }

                return true;
            }

            return false;
        }

        private static bool isValidField(string name)
        {
            // The name must match a Field enum name exactly, with case. The list is rebuilt on
            // each call.
            List<string> l = new List<string>(Enum.GetNames(typeof(Field)));
            return l.Contains(name);
        }
    }
}
