namespace TalviTia.GripsNow.UserInterface
{
    partial class NumericItemPicker
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericItemPickerKeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumericItemPickerKeyUp);
            this.DropDownClosed += new System.EventHandler(this.NumericItemPickerDropDownClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericItemPickerKeyDown);
            this.TextChanged += new System.EventHandler(this.NumericItemPickerTextChanged);
            this.ResumeLayout(false);
        }
    }
}
