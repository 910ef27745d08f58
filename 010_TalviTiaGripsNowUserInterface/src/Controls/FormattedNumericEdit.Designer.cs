namespace TalviTia.GripsNow.UserInterface.Controls
{
    partial class FormattedNumericEdit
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
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(80, 20);
            this.Leave += new System.EventHandler(this.NumericEditLeave);
            this.TextChanged += new System.EventHandler(this.NumericEditTextChanged);
            this.Enter += new System.EventHandler(this.NumericEditEnter);
            this.ResumeLayout(false);
        }
    }
}
