using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    /// The control base for all the fields-block controls.
    /// </summary>
    public class BlockControlBase : System.Windows.Forms.UserControl
    {
        private TalviTia.GripsNow.UserInterface.DisplayOptions.TextBlockOptionsType options;

        private System.Windows.Forms.TableLayoutPanel tlp;

        private bool showOptionalFields = false;
        /// <summary>
        /// Starts with an empty delegate so OnInvalidEntry can raise the event with no subscribers
        /// and no null check.
        /// </summary>
        private EventHandler<InvalidEntryEventArgs> invalidEntry = delegate { };

        public event EventHandler<InvalidEntryEventArgs> InvalidEntry
        {
            add
            {
                invalidEntry += value;
            }

            remove
            {
                invalidEntry -= value;
            }
        }

        /// <summary>
        /// Removes this handler before adding it so calling this repeatedly for the same options
        /// subscribes only once.
        /// </summary>
        public void SetInvalidEntryEvent(TextBlockOptionsType options)
        {
            try
            {
                options.FieldsCollection.InvalidEntry -= OnInvalidEntry;
            }
            catch (Exception) { }

            options.FieldsCollection.InvalidEntry += this.OnInvalidEntry;
        }

        /// <summary>
        /// Relays invalid-entry notifications from the fields collection to this block's own
        /// subscribers.
        /// </summary>
        public void OnInvalidEntry(object sender, InvalidEntryEventArgs e)
        {
            invalidEntry(sender, e);
        }

#region "Properties"

        /// <summary>
        /// The options object that this block control will use to arrange the control.
        /// </summary>
        /// <value> The property
        /// stores the option object.
        ///  </value>
        public TalviTia.GripsNow.UserInterface.DisplayOptions.TextBlockOptionsType Options
        {
            get
            {
                return options;
            }
            set
            {
                options = value;
            }
        }
        /// <summary>
        /// The tablelayout panael of the control.
        /// </summary>
        /// <value>
        ///  This property holds information about the table layout of the control.
        /// </value>
        /// <see cref="System.Windows.Forms.TableLayoutPanel"/>
        public System.Windows.Forms.TableLayoutPanel Tlp
        {
            get
            {
                return tlp;
            }
            set
            {
                tlp = value;
            }
        }
        
        /// <summary>
        /// Determines whether to show the optional fields or not.
        /// </summary>
        /// <value>
        /// true: displays the compulsory field and the optional field
        /// false: displays only the compulsory fields
        /// </value>
        public bool ShowOptionalFields
        {
            get
            {
                return showOptionalFields;
            }
            set
            {
                showOptionalFields = value;
            }
        }
        #endregion
        /// <summary>
        /// Sets the focus to the control
        /// </summary>
        /// <returns>
        /// true:the focus is set.
        /// false:the focus cannot be set.
        /// </returns>
        public virtual bool SelectFirstControl()
        {
            if (!Object.Equals(this.Tlp, null) && !Object.Equals(this.Tlp, null))
            {
                for (int i = 0; i < this.Tlp.RowCount; i++)
                {
                    Control control = FindControls.GetByPosition(this.Tlp, 1, i);
                    if (control != null)
                    {
                        // With optional fields hidden only mandatory or selectable fields qualify;
                        // visibility is not checked on this path.
                        if (!ShowOptionalFields)
                        {
                            GrFieldInfo grfieldInfo = control.Tag as GrFieldInfo;
                            if (!Object.Equals(grfieldInfo, null))
                            {
                                if (grfieldInfo.Mandatory || grfieldInfo.IsSelectable)
                                {
                                    control.Focus();
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            // With optional fields shown, any visible control tagged with
                            // GrFieldInfo qualifies, even when it cannot take focus.
                            if (!Object.Equals(control.Tag, null) && (control.Tag is GrFieldInfo) && control.Visible)
                            {
                                if (control.CanFocus)
                                    control.Focus();
                                if (control.CanSelect)
                                    control.Select();
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Calculates the Minimum height of the control
        /// taking into consideration the maximum rows possible.
        /// </summary>
        public virtual int GetMinHeight()
        {
            int minheight = 0;
            if (!Object.Equals(this.Tlp, null))
            {
                foreach (Control control in this.Tlp.Controls)
                {
                    TableLayoutPanelCellPosition tlpcp = tlp.GetCellPosition(control);
                    if (control.Visible)
                    {
                        if (tlpcp.Column.Equals(0))
                        {
                            minheight++;
                        }
                    }
                }
            }
            return 20 + (27 * minheight);
        }
        /// <summary>
        /// Sets the minimum height of the control.
        /// </summary>
        public virtual void SetMinHeigth()
        {
            // Keeps the current minimum width and shrinks or grows the control to exactly the
            // minimum size.
            int height = GetMinHeight();
            this.MinimumSize = new Size(this.MinimumSize.Width, height);
            this.Size = this.MinimumSize;
        }
        /// <summary>
        /// Gets the minimum size of the control.
        /// </summary>
        public virtual System.Drawing.Size GetMinSize()
        {
            return new Size(this.MinimumSize.Width, this.GetMinHeight());
        }
        /// <summary>
        /// Gets the field value using the Fieldname.
        /// </summary>
        public virtual object GetFieldValue(string fieldName)
        {
            object value = null;
            if (!Object.Equals(this.Tlp, null) && this.Tlp.Controls.ContainsKey(fieldName))
            {
                value = this.Tlp.Controls[fieldName].Text;
            }
            return value;
        }
        /// <summary>
        /// Writes only into empty or whitespace-only fields unless overrideOld is true; a null
        /// value clears the field.
        /// </summary>
        public virtual void SetFieldValue(string fieldName, object value, bool overrideOld)
        {
            if (!Object.Equals(this.Tlp, null) && this.Tlp.Controls.ContainsKey(fieldName))
            {
                if (String.IsNullOrEmpty(this.Tlp.Controls[fieldName].Text.Trim()) || overrideOld)
                {
                    if(object.Equals(value,null))
                    {
                        this.Tlp.Controls[fieldName].Text = String.Empty;
                    }
                    else
                    {
                        this.Tlp.Controls[fieldName].Text = value.ToString();
                    }

                }
            }
        }
    }
}
