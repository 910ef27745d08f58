namespace TalviTia.GripsNow.UserInterface
{
    partial class DetailedAmountsBlock
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grAmounts = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvDAmounts = new TalviTia.GripsNow.UserInterface.GRDataGridView();
            this.PLU = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodDetailDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitGrossAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitNetAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitVATAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GrossAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NetAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VATRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Quantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VATAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsLuxury = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Refundable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DeleteRow = new System.Windows.Forms.DataGridViewButtonColumn();
            this.GoodDescriptionCB = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.detailedAmountsListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.ReceiptBlock = new TalviTia.GripsNow.UserInterface.Controls.ReceiptBlock();
            this.UnitNet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitOfMeasureCB = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.PurchasePaymentMethod = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MeasurementUnit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.grAmounts.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDAmounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailedAmountsListBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // grAmounts
            // 
            this.grAmounts.Controls.Add(this.tableLayoutPanel1);
            this.grAmounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grAmounts.Location = new System.Drawing.Point(2, 2);
            this.grAmounts.Name = "grAmounts";
            this.grAmounts.Size = new System.Drawing.Size(597, 295);
            this.grAmounts.TabIndex = 1;
            this.grAmounts.TabStop = false;
            this.grAmounts.Text = global::TalviTia.GripsNow.UserInterface.UILocals.HeaderDetailedAmounts;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.ReceiptBlock, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgvDAmounts, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.button1, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(591, 276);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // dgvDAmounts
            // 
            this.dgvDAmounts.AllowUserToAddRows = false;
            this.dgvDAmounts.AllowUserToDeleteRows = false;
            this.dgvDAmounts.AutoGenerateColumns = false;
            this.dgvDAmounts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDAmounts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDAmounts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDAmounts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PLU,
            this.GoodDescription,
            this.GoodDetailDescription,
            this.GoodID,
            this.UnitGrossAmount,
            this.UnitNetAmount,
            this.UnitVATAmount,
            this.GrossAmount,
            this.NetAmount,
            this.UnitNet,
            this.VATRate,
            this.Quantity,
            this.ReceiptDate,
            this.ReceiptNumber,
            this.VATAmount,
            this.IsLuxury,
            this.GoodDescriptionCB,
            this.Refundable,
            this.DeleteRow,
            this.UnitQuantity,
            this.UnitOfMeasureCB,
            this.PurchasePaymentMethod});
            this.tableLayoutPanel1.SetColumnSpan(this.dgvDAmounts, 2);
            this.dgvDAmounts.Cursor = System.Windows.Forms.Cursors.Default;
            this.dgvDAmounts.DataSource = this.detailedAmountsListBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDAmounts.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDAmounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDAmounts.Location = new System.Drawing.Point(3, 3);
            this.dgvDAmounts.MaxRows = -1;
            this.dgvDAmounts.Name = "dgvDAmounts";
            this.dgvDAmounts.RowHeadersWidth = 50;
            this.dgvDAmounts.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDAmounts.Size = new System.Drawing.Size(585, 241);
            this.dgvDAmounts.TabIndex = 0;
            this.dgvDAmounts.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellValueChanged);
            this.dgvDAmounts.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellLeave);
            this.dgvDAmounts.Enter += new System.EventHandler(this.dgvDAmounts_Enter);
            this.dgvDAmounts.ClearRowTriggered += new TalviTia.GripsNow.UserInterface.GRDataGridView.ClearRowTriggeredEventHandler(this.dgvDAmounts_ClearRowTriggered);
            this.dgvDAmounts.Leave += new System.EventHandler(this.dgvDAmounts_Leave);
            this.dgvDAmounts.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvDAmounts_RowsAdded);
            this.dgvDAmounts.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvAmounts_DataError);
            this.dgvDAmounts.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellEnter);
            this.dgvDAmounts.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvDAmounts_CellPainting);
            this.dgvDAmounts.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_RowEnter);
            this.dgvDAmounts.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvDAmounts_CellValidating);
            this.dgvDAmounts.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvDAmounts_CellFormatting);
            this.dgvDAmounts.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellContentClick);
            this.dgvDAmounts.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellContentDoubleClick);
            this.dgvDAmounts.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvDAmounts_CellMouseUp);
            // 
            // detailedAmountsListBindingSource
            // 
            this.detailedAmountsListBindingSource.DataSource = new TalviTia.GripsNow.UserInterface.DetailedAmountsList(0);
            this.detailedAmountsListBindingSource.AllowNew = true;
            this.detailedAmountsListBindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.detailedAmountsListBindingSource_DataError);
            // 
            // PLU
            // 
            this.PLU.DataPropertyName = "ProductCode";
            this.PLU.HeaderText = "PLU";
            this.PLU.Name = "PLU";
            this.PLU.Visible = false;
            // 
            // GoodDescription
            // 
            this.GoodDescription.DataPropertyName = "GoodDescription";
            this.GoodDescription.HeaderText = "GoodDescription";
            this.GoodDescription.MaxInputLength = 50;
            this.GoodDescription.Name = "GoodDescription";
            this.GoodDescription.Visible = false;
            // 
            // IsLuxury
            // 
            this.IsLuxury.HeaderText = "IsLuxury";
            this.IsLuxury.DataPropertyName = "IsLuxury";
            this.IsLuxury.Name = "IsLuxury";
            this.IsLuxury.Visible = false;
            this.IsLuxury.ReadOnly = false;
            // 
            // GoodDescriptionCB
            // 
            this.GoodDescriptionCB.DataPropertyName = "GoodDescription";
            this.GoodDescriptionCB.HeaderText = "GoodDescription";
            this.GoodDescriptionCB.Name = "GoodDescriptionCB";
            this.GoodDescriptionCB.Visible = false;
            this.GoodDescriptionCB.CellTemplate.Value = "";
            // 
            // GoodDetailDescription
            // 
            this.GoodDetailDescription.DataPropertyName = "GoodDetailDescription";
            this.GoodDetailDescription.HeaderText = "GoodDetailDescription";
            this.GoodDetailDescription.MaxInputLength = 50;
            this.GoodDetailDescription.Name = "GoodDetailDescription";
            this.GoodDetailDescription.Visible = false;
            // 
            // GoodID
            // 
            this.GoodID.DataPropertyName = "GoodID";
            this.GoodID.HeaderText = "GoodID";
            this.GoodID.Name = "GoodID";
            this.GoodID.Visible = false;
            // 
            // UnitGrossAmount
            // 
            this.UnitGrossAmount.DataPropertyName = "UnitGrossAmount";
            this.UnitGrossAmount.HeaderText = "UnitGrossAmount";
            this.UnitGrossAmount.Name = "UnitGrossAmount";
            this.UnitGrossAmount.Visible = false;
            // 
            // UnitNetAmount
            // 
            this.UnitNetAmount.DataPropertyName = "UnitNetAmount";
            this.UnitNetAmount.HeaderText = "UnitNetAmount";
            this.UnitNetAmount.Name = "UnitNetAmount";
            this.UnitNetAmount.Visible = false;
            // 
            // UnitVATAmount
            // 
            this.UnitVATAmount.DataPropertyName = "UnitVATAmount";
            this.UnitVATAmount.HeaderText = "UnitVATAmount";
            this.UnitVATAmount.Name = "UnitVATAmount";
            this.UnitVATAmount.Visible = false;
            // 
            // GrossAmount
            // 
            this.GrossAmount.DataPropertyName = "GrossAmount";
            this.GrossAmount.HeaderText = "GrossAmount";
            this.GrossAmount.Name = "GrossAmount";
            this.GrossAmount.Visible = false;
            // 
            // NetAmount
            // 
            this.NetAmount.DataPropertyName = "NetAmount";
            this.NetAmount.HeaderText = "NetAmount";
            this.NetAmount.Name = "NetAmount";
            this.NetAmount.Visible = false;
            // 
            // VATRate
            // 
            this.VATRate.DataPropertyName = "VATRate";
            this.VATRate.HeaderText = "VATRate";
            this.VATRate.Name = "VATRate";
            this.VATRate.Visible = false;
            // 
            // Quantity
            // 
            this.Quantity.DataPropertyName = "Quantity";
            this.Quantity.HeaderText = "Quantity";
            this.Quantity.Name = "Quantity";
            this.Quantity.Visible = false;
            // 
            // ReceiptDate
            // 
            this.ReceiptDate.DataPropertyName = "ReceiptDate";
            this.ReceiptDate.HeaderText = "ReceiptDate";
            this.ReceiptDate.Name = "ReceiptDate";
            this.ReceiptDate.Visible = false;
            // 
            // ReceiptNumber
            // 
            this.ReceiptNumber.DataPropertyName = "ReceiptNumber";
            this.ReceiptNumber.HeaderText = "ReceiptNumber";
            this.ReceiptNumber.Name = "ReceiptNumber";
            this.ReceiptNumber.Visible = false;
            // 
            // VATAmount
            // 
            this.VATAmount.DataPropertyName = "VATAmount";
            this.VATAmount.HeaderText = "VATAmount";
            this.VATAmount.Name = "VATAmount";
            this.VATAmount.Visible = false;
            // 
            // Refundable
            // 
            this.Refundable.DataPropertyName = "Refundable";
            this.Refundable.HeaderText = "Refundable";
            this.Refundable.Name = "Refundable";
            this.Refundable.Visible = false;
            this.Refundable.TrueValue = true;
            this.Refundable.FalseValue = false;
            // 
            // UnitNet
            // 
            this.UnitNet.DataPropertyName = "UnitNet";
            this.UnitNet.HeaderText = "UnitNet";
            this.UnitNet.Name = "UnitNet";
            this.UnitNet.Visible = false;
            // 
            // UnitOfMeasureCB
            // 
            this.UnitOfMeasureCB.DataPropertyName = "MeasurementUnit";
            this.UnitOfMeasureCB.HeaderText = "MeasurementUnit";
            this.UnitOfMeasureCB.Name = "MeasurementUnit";
            this.UnitOfMeasureCB.Visible = false;
            // 
            // DeleteRow
            // 
            this.DeleteRow.HeaderText = "DeleteRow";
            this.DeleteRow.Name = "DeleteRow";
            this.DeleteRow.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DeleteRow.Visible = false;
            // 
            // UnitQuantity
            // 
            this.UnitQuantity.DataPropertyName = "UnitQuantity";
            this.UnitQuantity.HeaderText = "UnitQuantity";
            this.UnitQuantity.Name = "UnitQuantity";
            this.UnitQuantity.Visible = false;
            // 
            // MeasurementUnit
            // 
            this.MeasurementUnit.DataPropertyName = "MeasurementUnit";
            this.MeasurementUnit.HeaderText = "UnitOfMeasure";
            this.MeasurementUnit.Name = "MeasurementUnit";
            this.MeasurementUnit.Visible = false;
            // 
            // PurchasePaymentMethod
            // 
            this.PurchasePaymentMethod.DataPropertyName = "PurchasePaymentMethod";
            this.PurchasePaymentMethod.HeaderText = "PurchasePaymentMethod";
            this.PurchasePaymentMethod.Name = "PurchasePaymentMethod";
            this.PurchasePaymentMethod.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(485, 250);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(103, 23);
            this.button1.TabIndex = 1;
            this.button1.TabStop = false;
            this.button1.Text = "add row";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ReceiptBlock
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.ReceiptBlock, 2);
            this.ReceiptBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReceiptBlock.Location = new System.Drawing.Point(3, 3);
            this.ReceiptBlock.Name = "ReceiptBlock";
            this.ReceiptBlock.Size = new System.Drawing.Size(585, 45);
            this.ReceiptBlock.TabIndex = 0;
            this.ReceiptBlock.Visible = false;
            this.ReceiptBlock.ReceiptSearchRequest += new Controls.ReceiptRequestEventHandler(this.ReceiptBlock_ReceiptBlockRequest);
            // 
            // DetailedAmountsBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grAmounts);
            this.Name = "DetailedAmountsBlock";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(601, 299);
            this.grAmounts.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDAmounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailedAmountsListBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grAmounts;
        private System.Windows.Forms.BindingSource detailedAmountsListBindingSource;
        private GRDataGridView dgvDAmounts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridViewTextBoxColumn PLU;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodDetailDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodID;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitGrossAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitNetAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitVATAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn GrossAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn NetAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn VATRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Quantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn VATAmount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsLuxury;
        private System.Windows.Forms.DataGridViewComboBoxColumn GoodDescriptionCB;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Refundable;
        private System.Windows.Forms.DataGridViewButtonColumn DeleteRow;
        public Controls.ReceiptBlock ReceiptBlock;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitNet;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitQuantity;
        private System.Windows.Forms.DataGridViewComboBoxColumn UnitOfMeasureCB;
        private System.Windows.Forms.DataGridViewComboBoxColumn PurchasePaymentMethod;
        private System.Windows.Forms.DataGridViewComboBoxColumn MeasurementUnit;
    }
}
