/*
 * Links one configured field to the WinForms control whose Name equals the field's string form,
 * and uses the field's XML settings to lay out, mark and check that control. UpdateControl is the
 * setup pass: it finds the control inside a TableLayoutPanel and stores a new GrFieldInfo in its
 * Tag with visibility, mandatory and selectable flags. It then optionally swaps the control into
 * another row, caps text length and pushes the mandatory flag into custom picker controls.
 * Validate, Reset and SetAllDisabled look the control up again and read that Tag, so they see the
 * configured flags only after UpdateControl has run. Field, Index and Visible use setter-raised
 * Specified flags, while DataValidation and GoodsType count as present when non-null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    using TalviTia.GripsNow.UserInterface.Controls;

    [Serializable]
    [XmlType(TypeName = "FieldOptionsType")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class FieldOptionsType
    {
        #region set Field
        /// <summary>
        /// Its ToString form is the control name that every method searches for.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Field", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Field __Field;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore()]
        public bool __FieldSpecified;

        [XmlIgnore]
        public Field Field
        {
            get
            {
                return __Field;
            }
            set
            {
                __Field = value;
                __FieldSpecified = true;
            }
        }
        #endregion

        #region set Index
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Index", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "int")]
        public Int32 __Index;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore]
        public bool __IndexSpecified;

        [XmlIgnore]
        public int Index
        {
            get
            {
                return __Index;
            }
            set
            {
                __Index = value;
                __IndexSpecified = true;
            }
        }
        #endregion

        #region set Visibility
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Visible", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "boolean")]
        public Boolean __Visible;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore()]
        public bool __VisibleSpecified;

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
                __VisibleSpecified = true;
            }
        }
        #endregion

        #region set DataValidation
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(DataValidationType), ElementName = "DataValidation", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public DataValidationType __DataValidation;

        [XmlIgnore]
        public DataValidationType DataValidation
        {
            get
            {
                // Reading this property creates an empty DataValidationType when none was loaded,
                // which also makes DataValidationSpecified true; the methods below test
                // DataValidationSpecified first so that reading doesn't happen by accident.
                if (object.Equals(__DataValidation, null))
                {
                    __DataValidation = new DataValidationType();
                }
                return __DataValidation;
            }
            set
            {
                __DataValidation = value;
            }
        }
        #endregion

        #region set GoodsType
        /// <summary>
        /// GoodsTypeSpecified below reads only whether this reference is null and does not consult
        /// __GoodsTypeSpecified.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(GoodsTypeOfTypeItem), ElementName = "GoodsType", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public GoodsTypeOfTypeItem __GoodsType;
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnore]
        public bool __GoodsTypeSpecified;
        #endregion

        #region set UnitOfMeasurement
        /// <summary>
        /// Serialized under the element name UnitQuantity.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(MeasurementTypeOfTypeItem), ElementName = "UnitQuantity", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public MeasurementTypeOfTypeItem __UnitOfMeasureType;
        #endregion

        public FieldOptionsType()
        {
            // Field is marked present from construction, so it is serialized even when never
            // assigned.
            __FieldSpecified = true;
        }
        
        [XmlIgnore]
        public bool IndexSpecified
        {
            get
            {
                return __IndexSpecified;
            }
            set
            {
                __IndexSpecified = value;
            }
        }

        [XmlIgnore]
        public bool VisibleSpecified
        {
            get
            {
                return __VisibleSpecified;
            }
            set
            {
                __VisibleSpecified = value;
            }
        }

        [XmlIgnore]
        public bool DataValidationSpecified
        {
            get
            {
                return !object.Equals(__DataValidation, null);
            }
        }

        [XmlIgnore]
        public bool GoodsTypeSpecified
        {
            get
            {
                return !object.Equals(__GoodsType, null);
            }
        }

        public void UpdateControl(TableLayoutPanel tlp, bool showOptionalFields)
        {
            // A control that isn't found, or whose name matches more than once, makes the whole
            // update do nothing.
            var ctrl = FindControlByName(tlp, this.Field.ToString());

            if (!object.Equals(ctrl, null))
            {
                // Must run before the later steps, because GetFieldInfo reads the GrFieldInfo
                // stored here in the Tag.
                SetGrFieldInfo(tlp, ctrl);

                if (IndexSpecified)
                {
                    // Index is the target row in the panel; SetInNewRow swaps the control and its
                    // label with whatever occupies that row.
                    SetInNewRow(tlp, ctrl, Index);
                }
                // Visibility is handed to the GrFieldInfo just stored, together with the caller's
                // switch for showing optional fields.
                GetFieldInfo(ctrl).SetVisibility(showOptionalFields);
                // The length cap is copied onto text boxes so typing stops at the same limit
                // ValidateData enforces; a SearchableTextBox gets it on its inner TextBox.
                if (DataValidationSpecified && DataValidation.MaxLengthSpecified)
                {
                    if (!Object.Equals((ctrl as TextBox), null))
                    {
                        (ctrl as TextBox).MaxLength = DataValidation.MaxLength;
                    }
                    if (!Object.Equals((ctrl as SearchableTextBox), null))
                    {
                        (ctrl as SearchableTextBox).TextBox.MaxLength = DataValidation.MaxLength;
                    }
                }

                // The first matching type in this chain receives the mandatory flag from
                // GrFieldInfo; other control types get none.
                if (ctrl is AdvancedItemPicker) (ctrl as AdvancedItemPicker).IsMandatory = GetFieldInfo(ctrl).Mandatory;

                else if (ctrl is NumericItemPicker) (ctrl as NumericItemPicker).IsMandatory = GetFieldInfo(ctrl).Mandatory;

                else if (ctrl is InvoiceNumberEdit) (ctrl as InvoiceNumberEdit).Mandatory = GetFieldInfo(ctrl).Mandatory;

                else if (ctrl is ContingencyIssuing) (ctrl as ContingencyIssuing).IsMandatory = GetFieldInfo(ctrl).Mandatory;

                else if (ctrl is DateTimeEdit) (ctrl as DateTimeEdit).IsMandatory = GetFieldInfo(ctrl).Mandatory;
            }
        }

        public GrFieldInfo GetFieldInfo(Control ctrl)
        {
            GrFieldInfo gfi = null;
            if (!object.Equals(ctrl, null))
            {
                gfi = ctrl.Tag as GrFieldInfo;
            }
            // Never returns null: with no GrFieldInfo in the Tag a new default one is returned,
            // but it isn't stored, so changes made to it are lost.
            if (object.Equals(gfi, null))
            {
                gfi = new Controls.GrFieldInfo();
            }
            return gfi;
        }

        public bool Validate(Control container)
        {
            // Custom controls run their own validity test first; a failure paints the control
            // invalid and returns false without running the DataValidation rules.
            var ctrl = FindControlByName(container, this.Field.ToString());

            if (ctrl is AdvancedItemPicker && !(ctrl as AdvancedItemPicker).IsValidated())
            {
                FieldColors.SetInvalidColor(ctrl);
                return false;
            }
            else if (ctrl is NumericItemPicker && !(ctrl as NumericItemPicker).IsValidated())
            {
                FieldColors.SetInvalidColor(ctrl);
                return false;
            }
            else if (ctrl is InvoiceNumberEdit && !(ctrl as InvoiceNumberEdit).EntryValid())
            {
                FieldColors.SetInvalidColor(ctrl);
                return false;
            }
            else if (ctrl is DateTimeEdit && !(ctrl as DateTimeEdit).isValidDateTime)
            {
                FieldColors.SetInvalidColor(ctrl);
                return false;
            }
            // A missing control, or a field without DataValidation, counts as valid; otherwise the
            // rules run on the control's Text, including for a custom control that passed its own
            // test.
            return (object.Equals(ctrl, null) || !DataValidationSpecified || DataValidation.Validate(ctrl));
        }

        public void Reset(Control container, bool showOptionalFields)
        {
            Control ctrl = FindControlByName(container, this.Field.ToString());

            if (!object.Equals(ctrl, null))
            {
                // Reapplies visibility for the current optional-fields setting and restores normal
                // colours, for example after an earlier failed Validate.
                GetFieldInfo(ctrl).SetVisibility(showOptionalFields);
                FieldColors.ResetControl(ctrl);
            }
        }

        public void SetAllDisabled(Control container)
        {
            Control ctrl = FindControlByName(container, this.Field.ToString());

            if (!object.Equals(ctrl, null))
            {
                GrFieldInfo gfi = ctrl.Tag as GrFieldInfo;
                // Removing the suffix and the tab stop needs the GrFieldInfo set by UpdateControl;
                // without it only the disabled colour is applied.
                if (!object.Equals(gfi, null))
                {
                    gfi.RemoveMandatorySuffix();
                    ctrl.TabStop = false;
                }
            }
            Controls.FieldColors.SetDisabledColor(ctrl);
        }


        #region Helper Function

        private static Control FindControlByName(Control tlp, string name)
        {
            if (!object.Equals(tlp, null))
            {
                // Searches all nested children and requires exactly one match, so zero matches and
                // duplicate names both give null.
                var res = tlp.Controls.Find(name, true);

                if (res.Length.Equals(1))
                {
                    return res[0];
                }
            }
            return null;
        }

        private void SetGrFieldInfo(TableLayoutPanel tlp, Control ctrl)
        {
            if (!object.Equals(ctrl, null) && !object.Equals(tlp, null))
            {

                // A new GrFieldInfo replaces any earlier one in the Tag on each call, so flags
                // from a previous UpdateControl don't carry over.
                var gfi = new Controls.GrFieldInfo(ctrl, tlp);

                // Visible overrides the GrFieldInfo default only when the XML set it.
                if (VisibleSpecified)
                {
                    gfi.IsVisible = Visible;
                }

                if (DataValidationSpecified)
                {
                    if (DataValidation.MandatorySpecified && DataValidation.Mandatory)
                    {
                        gfi.Mandatory = true;
                    }

                    bool isSelectable;
                    // When IsSelectable is absent it follows the mandatory result: with Mandatory
                    // true and IsSelectable unset, IsSelectable becomes true.
                    if (DataValidation.IsSelectableSpecified)
                        isSelectable = DataValidation.IsSelectable;
                    else
                        isSelectable = gfi.Mandatory;

                    gfi.IsSelectable = isSelectable;
                }
                else
                {
                    // Without rules the field is neither mandatory nor selectable, whatever the
                    // GrFieldInfo constructor set.
                    gfi.Mandatory = false;
                    gfi.IsSelectable = false;
                }

                ctrl.Tag = gfi;
            }
        }

        private static void SetInNewRow(TableLayoutPanel tlp, Control ctrl, int newRow)
        {
            if (!object.Equals(ctrl, null) && !object.Equals(tlp, null))
            {
                // Layout is suspended so the four SetRow calls lead to a single layout pass at
                // ResumeLayout.
                tlp.SuspendLayout();
                int oldRow = tlp.GetRow(ctrl);
                if (oldRow != newRow)
                {
                    // Labels are expected in column 0 and controls in column 1. For ctrl in row 2
                    // and newRow 5, the row-5 label and control move to row 2, and the row-2 label
                    // and ctrl move to row 5.
                    Control ctrlLabel = FindControls.GetByPosition(tlp, 0, newRow);
                    Control ctrlControl = FindControls.GetByPosition(tlp, 1, newRow);
                    Control newRowLabelCtrl = FindControls.GetByPosition(tlp, 0, oldRow);

                    // If any of the three cells is empty no row changes, so an Index pointing at
                    // an unfilled row has no effect.
                    if (!object.Equals(ctrlControl, null) && !object.Equals(ctrlLabel, null) && !object.Equals(newRowLabelCtrl, null))
                    {
                        tlp.SetRow(ctrlLabel, oldRow);
                        tlp.SetRow(ctrlControl, oldRow);

                        tlp.SetRow(newRowLabelCtrl, newRow);
                        tlp.SetRow(ctrl, newRow);
                    }
                }
                tlp.ResumeLayout();
            }
        }
        #endregion
    }
}
