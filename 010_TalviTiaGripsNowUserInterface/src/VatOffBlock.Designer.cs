namespace TalviTia.GripsNow.UserInterface
{
    partial class VatOffBlock
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox grVatOff;
        private System.Windows.Forms.TableLayoutPanel tlpVatOff;
        private System.Windows.Forms.Label labCardNumber;
        private System.Windows.Forms.Label labExpirationDate;
        private System.Windows.Forms.Label labCardScheme;
        public System.Windows.Forms.TextBox VatOffCardNumber;
        private System.Windows.Forms.TextBox VatOffCardScheme;
        private TalviTia.GripsNow.UserInterface.Controls.CCExpirationDate VatOffExpirationDate;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grVatOff = new System.Windows.Forms.GroupBox();
            this.tlpVatOff = new System.Windows.Forms.TableLayoutPanel();
            this.labCardNumber = new System.Windows.Forms.Label();
            this.labExpirationDate = new System.Windows.Forms.Label();
            this.labCardScheme = new System.Windows.Forms.Label();
            this.VatOffCardNumber = new System.Windows.Forms.TextBox();
            this.VatOffCardScheme = new System.Windows.Forms.TextBox();
            this.VatOffExpirationDate = new TalviTia.GripsNow.UserInterface.Controls.CCExpirationDate();
            this.grVatOff.SuspendLayout();
            this.tlpVatOff.SuspendLayout();
            this.SuspendLayout();
            // 
            // grVatOff
            // 
            this.grVatOff.Controls.Add(this.tlpVatOff);
            this.grVatOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grVatOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grVatOff.Location = new System.Drawing.Point(2, 2);
            this.grVatOff.Name = "grVatOff";
            this.grVatOff.Size = new System.Drawing.Size(253, 100);
            this.grVatOff.TabIndex = 2;
            this.grVatOff.TabStop = false;
            this.grVatOff.Text = "VatOff parameter";
            // 
            // tlpVatOff
            // 
            this.tlpVatOff.ColumnCount = 2;
            this.tlpVatOff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpVatOff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpVatOff.Controls.Add(this.labCardNumber, 0, 0);
            this.tlpVatOff.Controls.Add(this.labExpirationDate, 0, 2);
            this.tlpVatOff.Controls.Add(this.labCardScheme, 0, 1);
            this.tlpVatOff.Controls.Add(this.VatOffCardNumber, 1, 0);
            this.tlpVatOff.Controls.Add(this.VatOffCardScheme, 1, 1);
            this.tlpVatOff.Controls.Add(this.VatOffExpirationDate, 1, 2);
            this.tlpVatOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpVatOff.Location = new System.Drawing.Point(3, 16);
            this.tlpVatOff.Name = "tlpVatOff";
            this.tlpVatOff.RowCount = 3;
            this.tlpVatOff.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpVatOff.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpVatOff.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpVatOff.Size = new System.Drawing.Size(247, 81);
            this.tlpVatOff.TabIndex = 1;
            // 
            // labCardNumber
            // 
            this.labCardNumber.AutoSize = true;
            this.labCardNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCardNumber.Location = new System.Drawing.Point(3, 0);
            this.labCardNumber.Name = "labCardNumber";
            this.labCardNumber.Size = new System.Drawing.Size(80, 13);
            this.labCardNumber.TabIndex = 1;
            this.labCardNumber.Text = "Card Number";
            // 
            // labExpirationDate
            // 
            this.labExpirationDate.AutoSize = true;
            this.labExpirationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labExpirationDate.Location = new System.Drawing.Point(3, 52);
            this.labExpirationDate.Name = "labExpirationDate";
            this.labExpirationDate.Size = new System.Drawing.Size(94, 13);
            this.labExpirationDate.TabIndex = 4;
            this.labExpirationDate.Text = "Expiration Date";
            // 
            // labCardScheme
            // 
            this.labCardScheme.AutoSize = true;
            this.labCardScheme.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCardScheme.Location = new System.Drawing.Point(3, 26);
            this.labCardScheme.Name = "labCardScheme";
            this.labCardScheme.Size = new System.Drawing.Size(82, 13);
            this.labCardScheme.TabIndex = 3;
            this.labCardScheme.Text = "Card Scheme";
            // 
            // VatOffCardNumber
            // 
            this.VatOffCardNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VatOffCardNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VatOffCardNumber.Location = new System.Drawing.Point(103, 3);
            this.VatOffCardNumber.MinimumSize = new System.Drawing.Size(136, 20);
            this.VatOffCardNumber.Name = "VatOffCardNumber";
            this.VatOffCardNumber.Size = new System.Drawing.Size(141, 20);
            this.VatOffCardNumber.TabIndex = 1;
            this.VatOffCardNumber.Leave += new System.EventHandler(this.CreditCardNumber_Leave);
            this.VatOffCardNumber.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // VatOffCardScheme
            // 
            this.VatOffCardScheme.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VatOffCardScheme.Location = new System.Drawing.Point(103, 29);
            this.VatOffCardScheme.Name = "VatOffCardScheme";
            this.VatOffCardScheme.ReadOnly = true;
            this.VatOffCardScheme.Size = new System.Drawing.Size(141, 20);
            this.VatOffCardScheme.TabIndex = 5;
            this.VatOffCardScheme.TabStop = false;
            // 
            // VatOffExpirationDate
            // 
            this.VatOffExpirationDate.DateDisplayFormat = "MM/yy";
            this.VatOffExpirationDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VatOffExpirationDate.Location = new System.Drawing.Point(103, 55);
            this.VatOffExpirationDate.Name = "VatOffExpirationDate";
            this.VatOffExpirationDate.Size = new System.Drawing.Size(141, 20);
            this.VatOffExpirationDate.TabIndex = 6;
            this.VatOffExpirationDate.Value = new System.DateTime(((long)(0)));
            this.VatOffExpirationDate.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // VatOffBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grVatOff);
            this.MinimumSize = new System.Drawing.Size(257, 104);
            this.Name = "VatOffBlock";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(257, 104);
            this.grVatOff.ResumeLayout(false);
            this.tlpVatOff.ResumeLayout(false);
            this.tlpVatOff.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
