/*
 * Wraps a single check box that fills the control. It forwards the box's Checked state and
 * re-raises its CheckedChanged with this control as sender, so handlers see the field rather than
 * the inner box.
 */
using System;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Field control with a check box that switches contingency issuing on and off.
    /// </summary>
    public class ContingencyIssuing : Control
    {
        private readonly CheckBox checkBox = new CheckBox();

        /// <summary>
        /// Starts with an empty delegate so it can be raised without a null check.
        /// </summary>
        public event EventHandler CheckedChanged = delegate { };

        public ContingencyIssuing()
        {
            checkBox.Dock = DockStyle.Fill;
            checkBox.Text = UILocals.gbContingencyIssuing;
            checkBox.CheckedChanged += delegate(object sender, EventArgs e) { CheckedChanged(this, e); };
            Controls.Add(checkBox);
            // The height follows the check box's preferred height, so the field fits one line.
            Height = checkBox.PreferredSize.Height;
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public bool IsMandatory { get; set; }

        public bool Checked
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }
    }
}
