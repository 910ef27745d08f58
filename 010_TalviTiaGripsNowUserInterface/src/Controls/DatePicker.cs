using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    /// Short-format date picker with a check box. IsMandatory is only stored here; nothing in this
    /// class enforces it.
    /// </summary>
    public class DatePicker : DateTimePicker
    {
        #region Properties

        /// <summary>
        /// Get or Set if control value is mandatory
        /// </summary>
        [Category("Advanced")]
        public bool IsMandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }

        #endregion

        #region Fields
        private bool _mandatory;
        #endregion

        #region Constructors
        public DatePicker()
        {
            InitializeComponent();
        }

        #endregion

        #region Overidden Methods

        /// <summary>
        /// Disposes designer components before the base picker.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IDisposable Members

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DatePicker
            // 
            this.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ShowCheckBox = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
