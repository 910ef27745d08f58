namespace I1Console
{
    partial class FEG_cfg
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEG_cfg));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.Confirm = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.topConfig1 = new TopConfig();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.i1IntegrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.i1SimpleSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.i1AdvancedSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShMenu1 = new System.Windows.Forms.ToolStripSeparator();
            this.ShMenu2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Inv1 = new System.Windows.Forms.ToolStripSeparator();
            this.Inv2 = new System.Windows.Forms.ToolStripMenuItem();
            this.InvoiceNmb = new System.Windows.Forms.ToolStripTextBox();
            this.MinAm1 = new System.Windows.Forms.ToolStripSeparator();
            this.MinAm2 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.topConfig1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(642, 612);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel3.Controls.Add(this.Confirm, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.Cancel, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 580);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(636, 29);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // Confirm
            // 
            this.Confirm.BackColor = System.Drawing.Color.LightGreen;
            this.Confirm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Confirm.Location = new System.Drawing.Point(3, 3);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new System.Drawing.Size(203, 23);
            this.Confirm.TabIndex = 0;
            this.Confirm.Text = "Confirm";
            this.Confirm.UseVisualStyleBackColor = false;
            this.Confirm.Click += new System.EventHandler(this.Confirm_Click);
            // 
            // Cancel
            // 
            this.Cancel.BackColor = System.Drawing.Color.LightCoral;
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cancel.Location = new System.Drawing.Point(428, 3);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(205, 23);
            this.Cancel.TabIndex = 1;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = false;
            // 
            // topConfig1
            // 
            this.topConfig1.Location = new System.Drawing.Point(3, 3);
            this.topConfig1.Name = "topConfig1";
            this.topConfig1.Size = new System.Drawing.Size(499, 74);
            this.topConfig1.TabIndex = 5;
            this.topConfig1.MyEvent += new System.EventHandler(this.MyEventHandler);
            this.topConfig1.Load += new System.EventHandler(this.topConfig1_Load);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 83);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(636, 491);
            this.panel1.TabIndex = 6;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.i1IntegrationToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(642, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // i1IntegrationToolStripMenuItem
            // 
            this.i1IntegrationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.i1SimpleSetupToolStripMenuItem,
            this.i1AdvancedSetupToolStripMenuItem,
            this.ShMenu1,
            this.ShMenu2,
            this.Inv1,
            this.Inv2,
            this.MinAm1,
            this.MinAm2});
            this.i1IntegrationToolStripMenuItem.Name = "i1IntegrationToolStripMenuItem";
            this.i1IntegrationToolStripMenuItem.Size = new System.Drawing.Size(89, 20);
            this.i1IntegrationToolStripMenuItem.Text = "I1 Integration";
            // 
            // i1SimpleSetupToolStripMenuItem
            // 
            this.i1SimpleSetupToolStripMenuItem.Name = "i1SimpleSetupToolStripMenuItem";
            this.i1SimpleSetupToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.i1SimpleSetupToolStripMenuItem.Text = "I1 Simple Setup";
            this.i1SimpleSetupToolStripMenuItem.Click += new System.EventHandler(this.i1SimpleSetupToolStripMenuItem_Click);
            // 
            // i1AdvancedSetupToolStripMenuItem
            // 
            this.i1AdvancedSetupToolStripMenuItem.Name = "i1AdvancedSetupToolStripMenuItem";
            this.i1AdvancedSetupToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.i1AdvancedSetupToolStripMenuItem.Text = "I1 Advanced setup";
            this.i1AdvancedSetupToolStripMenuItem.Click += new System.EventHandler(this.i1AdvancedSetupToolStripMenuItem_Click);
            // 
            // ShMenu1
            // 
            this.ShMenu1.Name = "ShMenu1";
            this.ShMenu1.Size = new System.Drawing.Size(219, 6);
            this.ShMenu1.Visible = false;
            // 
            // ShMenu2
            // 
            this.ShMenu2.CheckOnClick = true;
            this.ShMenu2.Name = "ShMenu2";
            this.ShMenu2.Size = new System.Drawing.Size(222, 22);
            this.ShMenu2.Text = "Show Menu in I1 UI";
            this.ShMenu2.ToolTipText = "Show Menubar in the I1 user interface  used to issue a form";
            this.ShMenu2.Visible = false;
            this.ShMenu2.CheckedChanged += new System.EventHandler(this.ShMenu2_CheckedChanged);
            // 
            // Inv1
            // 
            this.Inv1.Name = "Inv1";
            this.Inv1.Size = new System.Drawing.Size(219, 6);
            this.Inv1.Visible = false;
            // 
            // Inv2
            // 
            this.Inv2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InvoiceNmb});
            this.Inv2.Name = "Inv2";
            this.Inv2.Size = new System.Drawing.Size(222, 22);
            this.Inv2.Text = "Invoice Number";
            this.Inv2.Visible = false;
            // 
            // InvoiceNmb
            // 
            this.InvoiceNmb.Name = "InvoiceNmb";
            this.InvoiceNmb.Size = new System.Drawing.Size(100, 23);
            this.InvoiceNmb.ToolTipText = "Next form issued will have this invoice number";
            this.InvoiceNmb.Leave += new System.EventHandler(this.InvoiceNmb_Leave);
            this.InvoiceNmb.TextChanged += new System.EventHandler(this.InvoiceNmb_TextChanged);
            // 
            // MinAm1
            // 
            this.MinAm1.Name = "MinAm1";
            this.MinAm1.Size = new System.Drawing.Size(219, 6);
            this.MinAm1.Visible = false;
            // 
            // MinAm2
            // 
            this.MinAm2.CheckOnClick = true;
            this.MinAm2.Name = "MinAm2";
            this.MinAm2.Size = new System.Drawing.Size(222, 22);
            this.MinAm2.Text = "Minimum amount/VAT rate";
            this.MinAm2.ToolTipText = "Verify the minimum amout reached for each VAT rate";
            this.MinAm2.Visible = false;
            this.MinAm2.CheckedChanged += new System.EventHandler(this.MinAm2_CheckedChanged);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // FEG_cfg
            // 
            this.AcceptButton = this.Confirm;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(642, 612);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEG_cfg";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "I1 Configuration";
            this.Load += new System.EventHandler(this.FEG_cfg_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem i1IntegrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem i1SimpleSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem i1AdvancedSetupToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button Confirm;
        private System.Windows.Forms.Button Cancel;
        private TopConfig topConfig1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator Inv1;
        private System.Windows.Forms.ToolStripMenuItem Inv2;
        private System.Windows.Forms.ToolStripTextBox InvoiceNmb;
        private System.Windows.Forms.ToolStripMenuItem ShMenu2;
        private System.Windows.Forms.ToolStripSeparator ShMenu1;
        private System.Windows.Forms.ToolStripSeparator MinAm1;
        private System.Windows.Forms.ToolStripMenuItem MinAm2;
    }
}
