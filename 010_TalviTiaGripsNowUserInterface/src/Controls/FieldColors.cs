/*
 * Colors input fields by their state and keeps a required-field marker on each field's label in
 * step. ResetControl reads the GrFieldInfo held in a control's Tag. It adds or removes the "*" on
 * the label that GrFieldInfo found beside the control, then picks white or silver. The other
 * setters paint a fixed state color on a control or a grid cell style. GrFieldInfo also sets a
 * control's tab stop and the visibility of the control and its label through SetVisibility. The
 * static ShowOptionalInDifferentColor switch is shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;


namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    /// all colors
    /// </summary>
    public class FieldColors
    {
        /// <summary>
        /// ResetControl reads the backing field at each call, so a change affects only controls
        /// reset afterwards.
        /// </summary>
        public static bool ShowOptionalInDifferentColor { get { return showOptionalInDifferentColor; } set { showOptionalInDifferentColor = value; } }
        public static bool showOptionalInDifferentColor = false;
        /// <summary>
        /// White is used for mandatory fields and is also the default for optional fields, for
        /// controls without a GrFieldInfo tag, and in SetControl.
        /// </summary>
        private static readonly Color Mandatory = Color.White;
        private static readonly Color Optional = Color.Silver;
        private static readonly Color Invalid = Color.LightPink;
        private static readonly Color Disabled = SystemColors.Control;
        private static readonly Color TextForeColor = SystemColors.ControlText;

        public static void ResetControl(Control c)
        {
            // Disabled controls and read-only text boxes are skipped entirely and keep whatever
            // colors and label text they already have.
            if (!(c == null) && !IgnoreField(c))
            {
                GrFieldInfo gr = c.Tag as GrFieldInfo;
                if (gr != null)
                {
                    if (gr.Mandatory)
                    {
                        gr.AddMandatorySuffix();
                    }
                    else
                    {
                        gr.RemoveMandatorySuffix();
                    }

                    // Example: an optional, non-selectable field turns silver only while
                    // ShowOptionalInDifferentColor is true. A selectable optional field stays
                    // white either way, so only non-selectable optional fields are set apart.
                    if (gr.Mandatory)
                    {
                        SetMandatoryColor(c);
                    }
                    else
                    {
                        if (showOptionalInDifferentColor)
                        {
                            if (!gr.IsSelectable)
                            {
                                SetOptionalColor(c);
                            }
                            else
                            {
                                SetMandatoryColor(c);
                            }
                        }
                        else
                        {
                            SetMandatoryColor(c);
                        }
                    }
                }
                else
                {
                    // A control whose Tag is null or not a GrFieldInfo is treated as a plain field
                    // and painted white.
                    SetMandatoryColor(c);
                }
            }
        }

        private static bool IgnoreField(Control c)
        {
            if (!c.Enabled)
            {
                return true;
            }
            return c is TextBox && (c as TextBox).ReadOnly;
        }

        /// <summary>
        /// Unlike ResetControl, this ignores the Tag and the enabled state: the control always
        /// becomes a tab stop and turns white.
        /// </summary>
        public static void SetControl(Control c)
        {
            if (c != null)
            {
                c.TabStop = true;
                SetMandatoryColor(c);
            }
        }


        public static void SetInvalidColor(Control c)
        {
            if (c != null)
            {
                c.BackColor = Invalid;
                c.ForeColor = TextForeColor;
            }
        }

        public static void SetDisabledColor(Control c)
        {
            if (c != null)
            {
                c.BackColor = Disabled;
                c.ForeColor = TextForeColor;
            }
        }

        public static void SetMandatoryColor(Control c)
        {
            if (c != null)
            {
                c.BackColor = Mandatory;
                c.ForeColor = TextForeColor;
            }
        }

        public static void SetOptionalColor(Control c)
        {
            if (c != null)
            {
                c.BackColor = Optional;
                c.ForeColor = TextForeColor;
            }
        }

        /// <summary>
        /// Selection colors are set as well, so a selected grid cell keeps the state color instead
        /// of the grid's highlight. This overload leaves SelectionForeColor unchanged.
        /// </summary>
        public static void SetInvalidColor(DataGridViewCellStyle c)
        {
            if (c != null)
            {
                c.BackColor = Invalid;
                c.SelectionBackColor = Invalid;
                c.ForeColor = TextForeColor;
            }
        }
        /// <summary>
        /// Only the back colors change here; the fore colors stay as they were.
        /// </summary>
        public static void SetDisabledColor(DataGridViewCellStyle c)
        {
            if (c != null)
            {
                c.BackColor = Disabled;
                c.SelectionBackColor = Disabled;
            }
        }

        public static void SetMandatoryColor(DataGridViewCellStyle c)
        {
            if (c != null)
            {
                c.BackColor = Mandatory;
                c.SelectionBackColor = Mandatory;
                c.ForeColor = TextForeColor;
                c.SelectionForeColor = TextForeColor;
            }
        }

        public static void SetOptionalColor(DataGridViewCellStyle c)
        {
            if (c != null)
            {
                c.BackColor = Optional;
                c.SelectionBackColor = Optional;
                c.ForeColor = TextForeColor;
                c.SelectionForeColor = TextForeColor;
            }
        }
    }

    /// <summary>
    /// contains information about one field
    /// </summary>
    public class GrFieldInfo
    {
        /// <summary>
        /// True by default; SetVisibility copies this to both the control and its label.
        /// </summary>
        private bool isVisible = true;
        private const string MandatorySuffix = "*";

        private Label fieldLabel;
        private bool mandatory;
        private bool isSelectable;
        private Control owner;
        private TableLayoutPanel tlp;

        /// <summary>
        /// fetch label (to the left of the control
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="tlp"></param>
        public GrFieldInfo(Control owner, TableLayoutPanel tlp)
        {
            if (tlp != null && owner != null)
            {
                TableLayoutPanelCellPosition p = tlp.GetCellPosition(owner);
                // The label is looked up one column before the control in reading order. With the
                // control in column 3, the label is looked up in column 2, or in column 4 when the
                // panel is right-to-left.
                int xoffset = 1;
                if(tlp.RightToLeft.Equals(RightToLeft.Yes))
                {
                    xoffset=-1;
                }
                // The cast leaves fieldLabel null when the neighbouring cell holds something other
                // than a Label, and the suffix methods then do nothing.
                fieldLabel = FindControls.GetByPosition(tlp, p.Column - xoffset, p.Row) as Label;
            }

            this.owner = owner;
            this.tlp = tlp;
        }

        /// <summary>
        /// Leaves owner and label null, so SetVisibility and the suffix methods have no effect and
        /// only the flags are usable.
        /// </summary>
        public GrFieldInfo()
        {
        }

        public bool Mandatory { get { return mandatory; } set { mandatory = value; } }
        public bool IsSelectable { get { return isSelectable; } set { isSelectable = value; } }
        public bool IsVisible { get { return isVisible; } set { isVisible = value; } }

        /// <summary>
        /// The EndsWith check stops repeated calls from stacking markers, so ResetControl can run
        /// any number of times.
        /// </summary>
        public void AddMandatorySuffix()
        {
            if (fieldLabel != null && !fieldLabel.Text.EndsWith(MandatorySuffix))
            {
                fieldLabel.Text += MandatorySuffix;
            }
        }

        public void RemoveMandatorySuffix()
        {
            if (fieldLabel != null && fieldLabel.Text.EndsWith(MandatorySuffix))
            {
                // Strips only the trailing marker: "Name*" has length 5, so Remove(4, 1) gives
                // "Name".
                fieldLabel.Text = fieldLabel.Text.Remove(fieldLabel.Text.Length - MandatorySuffix.Length, MandatorySuffix.Length);
            }
        }

        /// <summary>
        /// When showOptionalFields is false, every field is a tab stop and no label carries the
        /// marker. Otherwise, fields that are neither mandatory nor selectable leave the tab order,
        /// and the marker follows Mandatory.
        /// </summary>
        public void SetVisibility(bool showOptionalFields)
        {
            if (owner != null)
            {
                if (!showOptionalFields)
                {
                    owner.TabStop = true;
                    RemoveMandatorySuffix();
                }
                else
                {
                    if (!mandatory && !IsSelectable)
                    {
                        owner.TabStop = false;
                    }
                    else
                    {
                        owner.TabStop = true;
                    }
                    if (mandatory)
                    {
                        AddMandatorySuffix();
                    }
                    else
                    {
                        RemoveMandatorySuffix();
                    }
                }
                owner.Visible = IsVisible;
                // Each call resets the control's width to 100, whatever it was before.
                owner.Width = 100;
            }
            if (fieldLabel != null)
            {
                fieldLabel.Visible = IsVisible;
            }
        }
    }
}
