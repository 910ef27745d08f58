namespace TalviTia.GripsNow.UserInterface
{
    partial class Configuration
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tbShopAddress = new System.Windows.Forms.TextBox();
            this.tbShopname = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbShopCity = new System.Windows.Forms.TextBox();
            this.labCity = new System.Windows.Forms.Label();
            this.tbShopZip = new System.Windows.Forms.TextBox();
            this.tbShopCountry = new System.Windows.Forms.TextBox();
            this.labCountry = new System.Windows.Forms.Label();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.labBaudRate = new System.Windows.Forms.Label();
            this.labParity = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpShopInformation = new System.Windows.Forms.TabPage();
            this.tpPrinterOptions = new System.Windows.Forms.TabPage();
            this.tpCountryfavorites = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.cbStopBits = new System.Windows.Forms.ComboBox();
            this.labStopBits = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.DataBits = new System.Windows.Forms.ComboBox();
            this.cbParity = new System.Windows.Forms.ComboBox();
            this.labDataBits = new System.Windows.Forms.Label();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.rbGDI = new System.Windows.Forms.RadioButton();
            this.rbEpson = new System.Windows.Forms.RadioButton();
            this.tbStar = new System.Windows.Forms.RadioButton();
            this.rbPCL = new System.Windows.Forms.RadioButton();
            this.rbPort = new System.Windows.Forms.RadioButton();
            this.cbPrintPort = new System.Windows.Forms.ComboBox();
            this.BaudRate = new System.Windows.Forms.ComboBox();
            this.rbPrinter = new System.Windows.Forms.RadioButton();
            this.cbPrinterName = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbUseLocalLayout = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbCountryFavorits = new System.Windows.Forms.ListBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tbDeskID = new System.Windows.Forms.TextBox();
            this.tbShopID = new System.Windows.Forms.TextBox();
            this.labPassword = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.cbMSRBaudrate = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cbMSRPort = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.label16 = new System.Windows.Forms.Label();
            this.tbMSRPrefix = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.tbMSRSuffix = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.label14 = new System.Windows.Forms.Label();
            this.tbBCPrefix = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbBCSuffix = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.gbInvoiceConfig = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.tbInvoiceSuffix = new System.Windows.Forms.TextBox();
            this.tbInvoicePrefix = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.tbInvoiceNumber = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cbInvoiceDelimiter = new System.Windows.Forms.ComboBox();
            this.tabTpLocalGoods = new System.Windows.Forms.TabPage();
            this.lShopId = new System.Windows.Forms.Label();
            this.localGoodsGV = new TalviTia.GripsNow.UserInterface.GRDataGridView();
            this.goodButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbPdfComponent = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.gbContingencyIssuing = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel17 = new System.Windows.Forms.TableLayoutPanel();
            this.lContingencyIssuingPrefix = new System.Windows.Forms.Label();
            this.tbContingencyIssuingPrefix = new System.Windows.Forms.TextBox();
            this.tpIntegration = new System.Windows.Forms.TabPage();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this.lPOSServer_Address = new System.Windows.Forms.Label();
            this.tbPOSServer_Address = new System.Windows.Forms.TextBox();
            this.lPOSServer_Port = new System.Windows.Forms.Label();
            this.tbPOSServer_Port = new System.Windows.Forms.TextBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.label36 = new System.Windows.Forms.Label();
            this.tbShopProperty_BrandID = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.tbShopProperty_StoreID = new System.Windows.Forms.TextBox();
            this.gbPassportReader = new System.Windows.Forms.GroupBox();
            this.cbPassportReaderTokenLookup = new System.Windows.Forms.CheckBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel19 = new System.Windows.Forms.TableLayoutPanel();
            this.label38 = new System.Windows.Forms.Label();
            this.tbProxyIP = new System.Windows.Forms.TextBox();
            this.tbProxyPort = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.cbProxyDefault = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this.label32 = new System.Windows.Forms.Label();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel14 = new System.Windows.Forms.TableLayoutPanel();
            this.lLanguage = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.lRestartWarning = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.cbDefaultGood = new System.Windows.Forms.ComboBox();
            this.btnImportGoods = new System.Windows.Forms.Button();
            this.tabAdvanced = new System.Windows.Forms.TabPage();
            this.grAdvancedSettings = new System.Windows.Forms.GroupBox();
            this.chkDetailDescriptionVisible = new System.Windows.Forms.CheckBox();
            this.lblMaxMessages = new System.Windows.Forms.Label();
            this.txtMaxLog = new System.Windows.Forms.TextBox();
            this.btnSwitch = new System.Windows.Forms.Button();
            this.dgvPortEntry = new System.Windows.Forms.DataGridView();
            this.btnPortDelete = new System.Windows.Forms.Button();
            this.btnPortDown = new System.Windows.Forms.Button();
            this.btnPortUp = new System.Windows.Forms.Button();
            this.btnStatusDelete = new System.Windows.Forms.Button();
            this.btnStatusDown = new System.Windows.Forms.Button();
            this.btnStatusUp = new System.Windows.Forms.Button();
            this.dgvStatusResidence = new System.Windows.Forms.DataGridView();
            this.gbPortofEntry = new System.Windows.Forms.GroupBox();
            this.chkConfirmDeletePrompt = new System.Windows.Forms.CheckBox();
            this.grConfirmBox = new System.Windows.Forms.GroupBox();
            this.lblConnType = new System.Windows.Forms.Label();
            this.cbHttpTcpType = new System.Windows.Forms.ComboBox();
            this.gbQuantityBase = new System.Windows.Forms.GroupBox();
            this.cbQuantityBaseCalculation = new System.Windows.Forms.ComboBox();
            this.pnlKrShop = new System.Windows.Forms.Panel();
            this.cbKrShop = new System.Windows.Forms.ComboBox();
            this.lblKrShop = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpShopInformation.SuspendLayout();
            this.tpPrinterOptions.SuspendLayout();
            this.tpCountryfavorites.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.gbInvoiceConfig.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            this.tabTpLocalGoods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.localGoodsGV)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbContingencyIssuing.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            this.tpIntegration.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.tableLayoutPanel18.SuspendLayout();
            this.gbPassportReader.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tableLayoutPanel19.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            this.gbGeneral.SuspendLayout();
            this.tableLayoutPanel14.SuspendLayout();
            this.tabAdvanced.SuspendLayout();
            this.grAdvancedSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPortEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatusResidence)).BeginInit();
            this.gbPortofEntry.SuspendLayout();
            this.grConfirmBox.SuspendLayout();
            this.gbQuantityBase.SuspendLayout();
            this.pnlKrShop.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpShopInformation);
            this.tabControl1.Controls.Add(this.tpPrinterOptions);
            this.tabControl1.Controls.Add(this.tpCountryfavorites);
            this.tabControl1.Controls.Add(this.tabTpLocalGoods);
            this.tabControl1.Controls.Add(this.tpIntegration);
            this.tabControl1.Controls.Add(this.tabAdvanced);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 28);
            this.tabControl1.Size = new System.Drawing.Size(700, 528);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.TabIndex = 0;
            // 
            // tpShopInformation
            // 
            this.tpShopInformation.Controls.Add(this.pnlKrShop);
            this.tpShopInformation.Controls.Add(this.gbInvoiceConfig);
            this.tpShopInformation.Controls.Add(this.groupBox4);
            this.tpShopInformation.Controls.Add(this.groupBox5);
            this.tpShopInformation.Location = new System.Drawing.Point(4, 22);
            this.tpShopInformation.Padding = new System.Windows.Forms.Padding(6);
            this.tpShopInformation.Size = new System.Drawing.Size(692, 502);
            this.tpShopInformation.AutoScroll = true;
            this.tpShopInformation.UseVisualStyleBackColor = true;
            this.tpShopInformation.Name = "tpShopInformation";
            this.tpShopInformation.TabIndex = 0;
            // 
            // pnlKrShop
            // 
            this.pnlKrShop.Controls.Add(this.lblKrShop);
            this.pnlKrShop.Controls.Add(this.cbKrShop);
            this.pnlKrShop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlKrShop.Height = 30;
            this.pnlKrShop.Name = "pnlKrShop";
            this.pnlKrShop.TabIndex = 0;
            // 
            // lblKrShop
            // 
            this.lblKrShop.Location = new System.Drawing.Point(3, 8);
            this.lblKrShop.AutoSize = true;
            this.lblKrShop.Text = "Receipt numbering";
            this.lblKrShop.Visible = false;
            this.lblKrShop.Name = "lblKrShop";
            this.lblKrShop.TabIndex = 0;
            // 
            // cbKrShop
            // 
            this.cbKrShop.Location = new System.Drawing.Point(173, 4);
            this.cbKrShop.Size = new System.Drawing.Size(200, 21);
            this.cbKrShop.Items.AddRange(new object[] {"None", "Obrora", "Galleria"});
            this.cbKrShop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKrShop.Visible = false;
            this.cbKrShop.Name = "cbKrShop";
            this.cbKrShop.TabIndex = 1;
            this.cbKrShop.SelectedIndexChanged += new System.EventHandler(this.cbKrShop_SelectedIndexChanged);
            // 
            // gbInvoiceConfig
            // 
            this.gbInvoiceConfig.Controls.Add(this.tableLayoutPanel13);
            this.gbInvoiceConfig.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbInvoiceConfig.Height = 128;
            this.gbInvoiceConfig.Name = "gbInvoiceConfig";
            this.gbInvoiceConfig.TabIndex = 1;
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.Controls.Add(this.label28, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.tbInvoicePrefix, 1, 0);
            this.tableLayoutPanel13.Controls.Add(this.label29, 0, 1);
            this.tableLayoutPanel13.Controls.Add(this.cbInvoiceDelimiter, 1, 1);
            this.tableLayoutPanel13.Controls.Add(this.label19, 0, 2);
            this.tableLayoutPanel13.Controls.Add(this.tbInvoiceNumber, 1, 2);
            this.tableLayoutPanel13.Controls.Add(this.label30, 0, 3);
            this.tableLayoutPanel13.Controls.Add(this.tbInvoiceSuffix, 1, 3);
            this.tableLayoutPanel13.ColumnCount = 2;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel13.RowCount = 4;
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.TabIndex = 0;
            this.tableLayoutPanel13.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel13_Paint);
            // 
            // label28
            // 
            this.label28.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label28.Name = "label28";
            this.label28.TabIndex = 0;
            // 
            // tbInvoicePrefix
            // 
            this.tbInvoicePrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbInvoicePrefix.Name = "tbInvoicePrefix";
            this.tbInvoicePrefix.TabIndex = 1;
            this.tbInvoicePrefix.TextChanged += new System.EventHandler(this.InvoiceConfig_TextChanged);
            // 
            // label29
            // 
            this.label29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label29.Name = "label29";
            this.label29.TabIndex = 2;
            // 
            // cbInvoiceDelimiter
            // 
            this.cbInvoiceDelimiter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbInvoiceDelimiter.Items.AddRange(new object[] {"-", "/", "."});
            this.cbInvoiceDelimiter.Name = "cbInvoiceDelimiter";
            this.cbInvoiceDelimiter.TabIndex = 3;
            this.cbInvoiceDelimiter.SelectedIndexChanged += new System.EventHandler(this.cbInvoiceDelimiter_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label19.Name = "label19";
            this.label19.TabIndex = 4;
            // 
            // tbInvoiceNumber
            // 
            this.tbInvoiceNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbInvoiceNumber.Name = "tbInvoiceNumber";
            this.tbInvoiceNumber.TabIndex = 5;
            this.tbInvoiceNumber.TextChanged += new System.EventHandler(this.InvoiceConfig_TextChanged);
            // 
            // label30
            // 
            this.label30.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label30.Name = "label30";
            this.label30.TabIndex = 6;
            // 
            // tbInvoiceSuffix
            // 
            this.tbInvoiceSuffix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbInvoiceSuffix.Name = "tbInvoiceSuffix";
            this.tbInvoiceSuffix.TabIndex = 7;
            this.tbInvoiceSuffix.TextChanged += new System.EventHandler(this.InvoiceConfig_TextChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tableLayoutPanel3);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Height = 154;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabIndex = 2;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tbShopname, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label6, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tbShopAddress, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.label7, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.tbShopZip, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.labCity, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.tbShopCity, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.labCountry, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.tbShopCountry, 1, 4);
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label5.Name = "label5";
            this.label5.TabIndex = 0;
            // 
            // tbShopname
            // 
            this.tbShopname.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopname.ReadOnly = true;
            this.tbShopname.Name = "tbShopname";
            this.tbShopname.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label6.Name = "label6";
            this.label6.TabIndex = 2;
            // 
            // tbShopAddress
            // 
            this.tbShopAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopAddress.ReadOnly = true;
            this.tbShopAddress.Name = "tbShopAddress";
            this.tbShopAddress.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Name = "label7";
            this.label7.TabIndex = 4;
            // 
            // tbShopZip
            // 
            this.tbShopZip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopZip.ReadOnly = true;
            this.tbShopZip.Name = "tbShopZip";
            this.tbShopZip.TabIndex = 5;
            // 
            // labCity
            // 
            this.labCity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labCity.Name = "labCity";
            this.labCity.TabIndex = 6;
            // 
            // tbShopCity
            // 
            this.tbShopCity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopCity.ReadOnly = true;
            this.tbShopCity.Name = "tbShopCity";
            this.tbShopCity.TabIndex = 7;
            // 
            // labCountry
            // 
            this.labCountry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labCountry.Name = "labCountry";
            this.labCountry.TabIndex = 8;
            // 
            // tbShopCountry
            // 
            this.tbShopCountry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopCountry.ReadOnly = true;
            this.tbShopCountry.Name = "tbShopCountry";
            this.tbShopCountry.TabIndex = 9;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tableLayoutPanel2);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Height = 154;
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabIndex = 3;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tbShopID, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tbDeskID, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.tbUsername, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.labPassword, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tbPassword, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.btnSwitch, 1, 4);
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            // 
            // tbShopID
            // 
            this.tbShopID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopID.ReadOnly = true;
            this.tbShopID.Name = "tbShopID";
            this.tbShopID.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            // 
            // tbDeskID
            // 
            this.tbDeskID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDeskID.ReadOnly = true;
            this.tbDeskID.Name = "tbDeskID";
            this.tbDeskID.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            // 
            // tbUsername
            // 
            this.tbUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbUsername.ReadOnly = true;
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.TabIndex = 5;
            this.tbUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbUsername_KeyUp);
            // 
            // labPassword
            // 
            this.labPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labPassword.Name = "labPassword";
            this.labPassword.TabIndex = 6;
            // 
            // tbPassword
            // 
            this.tbPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPassword.ReadOnly = true;
            this.tbPassword.UseSystemPasswordChar = true;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.TabIndex = 7;
            this.tbPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbPassword_KeyUp);
            // 
            // btnSwitch
            // 
            this.btnSwitch.AutoSize = true;
            this.btnSwitch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnSwitch.Text = "Switch shop";
            this.btnSwitch.Name = "btnSwitch";
            this.btnSwitch.TabIndex = 8;
            this.btnSwitch.Click += new System.EventHandler(this.btnSwitch_Click);
            // 
            // tpPrinterOptions
            // 
            this.tpPrinterOptions.Controls.Add(this.gbPassportReader);
            this.tpPrinterOptions.Controls.Add(this.groupBox8);
            this.tpPrinterOptions.Controls.Add(this.groupBox9);
            this.tpPrinterOptions.Controls.Add(this.groupBox7);
            this.tpPrinterOptions.Controls.Add(this.groupBox3);
            this.tpPrinterOptions.Controls.Add(this.groupBox6);
            this.tpPrinterOptions.Location = new System.Drawing.Point(4, 22);
            this.tpPrinterOptions.Padding = new System.Windows.Forms.Padding(6);
            this.tpPrinterOptions.Size = new System.Drawing.Size(692, 502);
            this.tpPrinterOptions.AutoScroll = true;
            this.tpPrinterOptions.UseVisualStyleBackColor = true;
            this.tpPrinterOptions.Name = "tpPrinterOptions";
            this.tpPrinterOptions.TabIndex = 1;
            // 
            // gbPassportReader
            // 
            this.gbPassportReader.Controls.Add(this.cbPassportReaderTokenLookup);
            this.gbPassportReader.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPassportReader.Height = 50;
            this.gbPassportReader.Name = "gbPassportReader";
            this.gbPassportReader.TabIndex = 0;
            // 
            // cbPassportReaderTokenLookup
            // 
            this.cbPassportReaderTokenLookup.Location = new System.Drawing.Point(10, 20);
            this.cbPassportReaderTokenLookup.AutoSize = true;
            this.cbPassportReaderTokenLookup.Name = "cbPassportReaderTokenLookup";
            this.cbPassportReaderTokenLookup.TabIndex = 0;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tableLayoutPanel8);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox8.Height = 76;
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabIndex = 1;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.tbBCPrefix, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.label14, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.tbBCSuffix, 1, 1);
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // label13
            // 
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label13.Name = "label13";
            this.label13.TabIndex = 0;
            // 
            // tbBCPrefix
            // 
            this.tbBCPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbBCPrefix.Name = "tbBCPrefix";
            this.tbBCPrefix.TabIndex = 1;
            // 
            // label14
            // 
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label14.Name = "label14";
            this.label14.TabIndex = 2;
            // 
            // tbBCSuffix
            // 
            this.tbBCSuffix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbBCSuffix.Name = "tbBCSuffix";
            this.tbBCSuffix.TabIndex = 3;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.tableLayoutPanel10);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox9.Height = 76;
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabIndex = 2;
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.Controls.Add(this.label17, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.tbMSRPrefix, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.label16, 0, 1);
            this.tableLayoutPanel10.Controls.Add(this.tbMSRSuffix, 1, 1);
            this.tableLayoutPanel10.ColumnCount = 2;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel10.RowCount = 2;
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.TabIndex = 0;
            // 
            // label17
            // 
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label17.Name = "label17";
            this.label17.TabIndex = 0;
            // 
            // tbMSRPrefix
            // 
            this.tbMSRPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMSRPrefix.Name = "tbMSRPrefix";
            this.tbMSRPrefix.TabIndex = 1;
            // 
            // label16
            // 
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label16.Name = "label16";
            this.label16.TabIndex = 2;
            // 
            // tbMSRSuffix
            // 
            this.tbMSRSuffix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMSRSuffix.Name = "tbMSRSuffix";
            this.tbMSRSuffix.TabIndex = 3;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tableLayoutPanel7);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox7.Height = 76;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabIndex = 3;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.Controls.Add(this.label12, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.cbMSRPort, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.label15, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.cbMSRBaudrate, 1, 1);
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label12.Name = "label12";
            this.label12.TabIndex = 0;
            // 
            // cbMSRPort
            // 
            this.cbMSRPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbMSRPort.Name = "cbMSRPort";
            this.cbMSRPort.TabIndex = 1;
            // 
            // label15
            // 
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label15.Name = "label15";
            this.label15.TabIndex = 2;
            // 
            // cbMSRBaudrate
            // 
            this.cbMSRBaudrate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbMSRBaudrate.Name = "cbMSRBaudrate";
            this.cbMSRBaudrate.TabIndex = 3;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Height = 50;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.label20, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbPdfComponent, 1, 0);
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label20
            // 
            this.label20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label20.Name = "label20";
            this.label20.TabIndex = 0;
            // 
            // cbPdfComponent
            // 
            this.cbPdfComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPdfComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPdfComponent.Name = "cbPdfComponent";
            this.cbPdfComponent.TabIndex = 1;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tableLayoutPanel4);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox6.Width = 340;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabIndex = 5;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Controls.Add(this.rbPrinter, 0, 0);
            this.tableLayoutPanel4.SetColumnSpan(this.rbPrinter, 2);
            this.tableLayoutPanel4.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.cbPrinterName, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.rbPort, 0, 2);
            this.tableLayoutPanel4.SetColumnSpan(this.rbPort, 2);
            this.tableLayoutPanel4.Controls.Add(this.label8, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.cbPrintPort, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.BaudRate, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.labDataBits, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.DataBits, 1, 5);
            this.tableLayoutPanel4.Controls.Add(this.label11, 0, 6);
            this.tableLayoutPanel4.Controls.Add(this.cbParity, 1, 6);
            this.tableLayoutPanel4.Controls.Add(this.labStopBits, 0, 7);
            this.tableLayoutPanel4.Controls.Add(this.cbStopBits, 1, 7);
            this.tableLayoutPanel4.Controls.Add(this.cbUseLocalLayout, 0, 8);
            this.tableLayoutPanel4.SetColumnSpan(this.cbUseLocalLayout, 2);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel5, 0, 9);
            this.tableLayoutPanel4.SetColumnSpan(this.tableLayoutPanel5, 2);
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowCount = 11;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // rbPrinter
            // 
            this.rbPrinter.AutoSize = true;
            this.rbPrinter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbPrinter.Name = "rbPrinter";
            this.rbPrinter.TabIndex = 0;
            this.rbPrinter.CheckedChanged += new System.EventHandler(this.cbPrintPort_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label9.Name = "label9";
            this.label9.TabIndex = 1;
            // 
            // cbPrinterName
            // 
            this.cbPrinterName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPrinterName.Name = "cbPrinterName";
            this.cbPrinterName.TabIndex = 2;
            // 
            // rbPort
            // 
            this.rbPort.AutoSize = true;
            this.rbPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbPort.Name = "rbPort";
            this.rbPort.TabIndex = 3;
            this.rbPort.CheckedChanged += new System.EventHandler(this.cbPrintPort_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label8.Name = "label8";
            this.label8.TabIndex = 4;
            // 
            // cbPrintPort
            // 
            this.cbPrintPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPrintPort.Name = "cbPrintPort";
            this.cbPrintPort.TabIndex = 5;
            this.cbPrintPort.SelectedIndexChanged += new System.EventHandler(this.cbPrintPort_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            // 
            // BaudRate
            // 
            this.BaudRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaudRate.Name = "BaudRate";
            this.BaudRate.TabIndex = 7;
            // 
            // labDataBits
            // 
            this.labDataBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labDataBits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labDataBits.Name = "labDataBits";
            this.labDataBits.TabIndex = 8;
            // 
            // DataBits
            // 
            this.DataBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataBits.Name = "DataBits";
            this.DataBits.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label11.Name = "label11";
            this.label11.TabIndex = 10;
            // 
            // cbParity
            // 
            this.cbParity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbParity.Name = "cbParity";
            this.cbParity.TabIndex = 11;
            // 
            // labStopBits
            // 
            this.labStopBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labStopBits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labStopBits.Name = "labStopBits";
            this.labStopBits.TabIndex = 12;
            // 
            // cbStopBits
            // 
            this.cbStopBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbStopBits.Name = "cbStopBits";
            this.cbStopBits.TabIndex = 13;
            // 
            // cbUseLocalLayout
            // 
            this.cbUseLocalLayout.AutoSize = true;
            this.cbUseLocalLayout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbUseLocalLayout.Name = "cbUseLocalLayout";
            this.cbUseLocalLayout.TabIndex = 14;
            this.cbUseLocalLayout.CheckedChanged += new System.EventHandler(this.cbUseLocalLayout_CheckedChanged);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.Controls.Add(this.rbEpson, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tbStar, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.rbGDI, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.rbPCL, 1, 1);
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.TabIndex = 15;
            // 
            // rbEpson
            // 
            this.rbEpson.AutoSize = true;
            this.rbEpson.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbEpson.Name = "rbEpson";
            this.rbEpson.TabIndex = 0;
            // 
            // tbStar
            // 
            this.tbStar.AutoSize = true;
            this.tbStar.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbStar.Name = "tbStar";
            this.tbStar.TabIndex = 1;
            // 
            // rbGDI
            // 
            this.rbGDI.AutoSize = true;
            this.rbGDI.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbGDI.Name = "rbGDI";
            this.rbGDI.TabIndex = 2;
            // 
            // rbPCL
            // 
            this.rbPCL.AutoSize = true;
            this.rbPCL.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbPCL.Name = "rbPCL";
            this.rbPCL.TabIndex = 3;
            // 
            // tpCountryfavorites
            // 
            this.tpCountryfavorites.Controls.Add(this.groupBox2);
            this.tpCountryfavorites.Location = new System.Drawing.Point(4, 22);
            this.tpCountryfavorites.Padding = new System.Windows.Forms.Padding(6);
            this.tpCountryfavorites.Size = new System.Drawing.Size(692, 502);
            this.tpCountryfavorites.AutoScroll = true;
            this.tpCountryfavorites.UseVisualStyleBackColor = true;
            this.tpCountryfavorites.Name = "tpCountryfavorites";
            this.tpCountryfavorites.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbCountryFavorits);
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabIndex = 0;
            // 
            // lbCountryFavorits
            // 
            this.lbCountryFavorits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCountryFavorits.IntegralHeight = false;
            this.lbCountryFavorits.Name = "lbCountryFavorits";
            this.lbCountryFavorits.TabIndex = 0;
            this.lbCountryFavorits.SelectedIndexChanged += new System.EventHandler(this.lbCountryFavorits_SelectedIndexChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnAdd);
            this.panel3.Controls.Add(this.btnDelete);
            this.panel3.Controls.Add(this.btnUp);
            this.panel3.Controls.Add(this.btnDown);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Width = 110;
            this.panel3.Name = "panel3";
            this.panel3.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(10, 4);
            this.btnAdd.Size = new System.Drawing.Size(90, 28);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(10, 38);
            this.btnDelete.Size = new System.Drawing.Size(90, 28);
            this.btnDelete.Enabled = false;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(10, 72);
            this.btnUp.Size = new System.Drawing.Size(90, 28);
            this.btnUp.Name = "btnUp";
            this.btnUp.TabIndex = 2;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(10, 106);
            this.btnDown.Size = new System.Drawing.Size(90, 28);
            this.btnDown.Name = "btnDown";
            this.btnDown.TabIndex = 3;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // tabTpLocalGoods
            // 
            this.tabTpLocalGoods.Controls.Add(this.localGoodsGV);
            this.tabTpLocalGoods.Controls.Add(this.goodButton);
            this.tabTpLocalGoods.Controls.Add(this.btnImportGoods);
            this.tabTpLocalGoods.Controls.Add(this.label34);
            this.tabTpLocalGoods.Controls.Add(this.cbDefaultGood);
            this.tabTpLocalGoods.Location = new System.Drawing.Point(4, 22);
            this.tabTpLocalGoods.Padding = new System.Windows.Forms.Padding(6);
            this.tabTpLocalGoods.Size = new System.Drawing.Size(692, 502);
            this.tabTpLocalGoods.AutoScroll = true;
            this.tabTpLocalGoods.UseVisualStyleBackColor = true;
            this.tabTpLocalGoods.Name = "tabTpLocalGoods";
            this.tabTpLocalGoods.TabIndex = 3;
            // 
            // localGoodsGV
            // 
            this.localGoodsGV.Location = new System.Drawing.Point(6, 6);
            this.localGoodsGV.Size = new System.Drawing.Size(680, 446);
            this.localGoodsGV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.localGoodsGV.AllowUserToAddRows = false;
            this.localGoodsGV.Name = "localGoodsGV";
            this.localGoodsGV.TabIndex = 0;
            this.localGoodsGV.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.LocalGoodsGvCellValidating);
            // 
            // goodButton
            // 
            this.goodButton.Location = new System.Drawing.Point(6, 462);
            this.goodButton.Size = new System.Drawing.Size(110, 28);
            this.goodButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.goodButton.Name = "goodButton";
            this.goodButton.TabIndex = 1;
            this.goodButton.Click += new System.EventHandler(this.goodButton_Click);
            // 
            // btnImportGoods
            // 
            this.btnImportGoods.Location = new System.Drawing.Point(122, 462);
            this.btnImportGoods.Size = new System.Drawing.Size(110, 28);
            this.btnImportGoods.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnImportGoods.Text = "Import...";
            this.btnImportGoods.Name = "btnImportGoods";
            this.btnImportGoods.TabIndex = 2;
            this.btnImportGoods.Click += new System.EventHandler(this.btnImportGoods_Click);
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(250, 469);
            this.label34.AutoSize = true;
            this.label34.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label34.Text = "Default good";
            this.label34.Name = "label34";
            this.label34.TabIndex = 3;
            // 
            // cbDefaultGood
            // 
            this.cbDefaultGood.Location = new System.Drawing.Point(350, 466);
            this.cbDefaultGood.Size = new System.Drawing.Size(250, 21);
            this.cbDefaultGood.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbDefaultGood.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultGood.Name = "cbDefaultGood";
            this.cbDefaultGood.TabIndex = 4;
            // 
            // tpIntegration
            // 
            this.tpIntegration.Controls.Add(this.groupBox11);
            this.tpIntegration.Controls.Add(this.gbContingencyIssuing);
            this.tpIntegration.Controls.Add(this.groupBox13);
            this.tpIntegration.Controls.Add(this.groupBox12);
            this.tpIntegration.Location = new System.Drawing.Point(4, 22);
            this.tpIntegration.Padding = new System.Windows.Forms.Padding(6);
            this.tpIntegration.Size = new System.Drawing.Size(692, 502);
            this.tpIntegration.AutoScroll = true;
            this.tpIntegration.UseVisualStyleBackColor = true;
            this.tpIntegration.Name = "tpIntegration";
            this.tpIntegration.TabIndex = 4;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.tableLayoutPanel19);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox11.Height = 102;
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.TabIndex = 0;
            // 
            // tableLayoutPanel19
            // 
            this.tableLayoutPanel19.Controls.Add(this.label21, 0, 0);
            this.tableLayoutPanel19.Controls.Add(this.tbProxyIP, 1, 0);
            this.tableLayoutPanel19.Controls.Add(this.label31, 0, 1);
            this.tableLayoutPanel19.Controls.Add(this.tbProxyPort, 1, 1);
            this.tableLayoutPanel19.Controls.Add(this.cbProxyDefault, 0, 2);
            this.tableLayoutPanel19.SetColumnSpan(this.cbProxyDefault, 2);
            this.tableLayoutPanel19.ColumnCount = 2;
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel19.RowCount = 3;
            this.tableLayoutPanel19.Name = "tableLayoutPanel19";
            this.tableLayoutPanel19.TabIndex = 0;
            // 
            // label21
            // 
            this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label21.Name = "label21";
            this.label21.TabIndex = 0;
            // 
            // tbProxyIP
            // 
            this.tbProxyIP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbProxyIP.Name = "tbProxyIP";
            this.tbProxyIP.TabIndex = 1;
            // 
            // label31
            // 
            this.label31.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label31.Name = "label31";
            this.label31.TabIndex = 2;
            // 
            // tbProxyPort
            // 
            this.tbProxyPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbProxyPort.Name = "tbProxyPort";
            this.tbProxyPort.TabIndex = 3;
            // 
            // cbProxyDefault
            // 
            this.cbProxyDefault.AutoSize = true;
            this.cbProxyDefault.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbProxyDefault.Name = "cbProxyDefault";
            this.cbProxyDefault.TabIndex = 4;
            // 
            // gbContingencyIssuing
            // 
            this.gbContingencyIssuing.Controls.Add(this.tableLayoutPanel17);
            this.gbContingencyIssuing.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbContingencyIssuing.Height = 50;
            this.gbContingencyIssuing.Name = "gbContingencyIssuing";
            this.gbContingencyIssuing.TabIndex = 1;
            // 
            // tableLayoutPanel17
            // 
            this.tableLayoutPanel17.Controls.Add(this.lContingencyIssuingPrefix, 0, 0);
            this.tableLayoutPanel17.Controls.Add(this.tbContingencyIssuingPrefix, 1, 0);
            this.tableLayoutPanel17.ColumnCount = 2;
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel17.RowCount = 1;
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            this.tableLayoutPanel17.TabIndex = 0;
            // 
            // lContingencyIssuingPrefix
            // 
            this.lContingencyIssuingPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lContingencyIssuingPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lContingencyIssuingPrefix.Name = "lContingencyIssuingPrefix";
            this.lContingencyIssuingPrefix.TabIndex = 0;
            // 
            // tbContingencyIssuingPrefix
            // 
            this.tbContingencyIssuingPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbContingencyIssuingPrefix.Name = "tbContingencyIssuingPrefix";
            this.tbContingencyIssuingPrefix.TabIndex = 1;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.tableLayoutPanel18);
            this.groupBox13.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox13.Height = 76;
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.TabIndex = 2;
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.Controls.Add(this.label36, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.tbShopProperty_BrandID, 1, 0);
            this.tableLayoutPanel18.Controls.Add(this.label37, 0, 1);
            this.tableLayoutPanel18.Controls.Add(this.tbShopProperty_StoreID, 1, 1);
            this.tableLayoutPanel18.ColumnCount = 2;
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel18.RowCount = 2;
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            this.tableLayoutPanel18.TabIndex = 0;
            // 
            // label36
            // 
            this.label36.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label36.Text = "Brand ID";
            this.label36.Name = "label36";
            this.label36.TabIndex = 0;
            // 
            // tbShopProperty_BrandID
            // 
            this.tbShopProperty_BrandID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopProperty_BrandID.Name = "tbShopProperty_BrandID";
            this.tbShopProperty_BrandID.TabIndex = 1;
            // 
            // label37
            // 
            this.label37.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label37.Text = "Store ID";
            this.label37.Name = "label37";
            this.label37.TabIndex = 2;
            // 
            // tbShopProperty_StoreID
            // 
            this.tbShopProperty_StoreID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbShopProperty_StoreID.Name = "tbShopProperty_StoreID";
            this.tbShopProperty_StoreID.TabIndex = 3;
            this.tbShopProperty_StoreID.Leave += new System.EventHandler(this.tbShopProperty_StoreID_Leave);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.tableLayoutPanel16);
            this.groupBox12.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox12.Height = 76;
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.TabIndex = 3;
            // 
            // tableLayoutPanel16
            // 
            this.tableLayoutPanel16.Controls.Add(this.lPOSServer_Address, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this.tbPOSServer_Address, 1, 0);
            this.tableLayoutPanel16.Controls.Add(this.lPOSServer_Port, 0, 1);
            this.tableLayoutPanel16.Controls.Add(this.tbPOSServer_Port, 1, 1);
            this.tableLayoutPanel16.ColumnCount = 2;
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel16.RowCount = 2;
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            this.tableLayoutPanel16.TabIndex = 0;
            // 
            // lPOSServer_Address
            // 
            this.lPOSServer_Address.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lPOSServer_Address.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lPOSServer_Address.Name = "lPOSServer_Address";
            this.lPOSServer_Address.TabIndex = 0;
            // 
            // tbPOSServer_Address
            // 
            this.tbPOSServer_Address.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPOSServer_Address.Name = "tbPOSServer_Address";
            this.tbPOSServer_Address.TabIndex = 1;
            // 
            // lPOSServer_Port
            // 
            this.lPOSServer_Port.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lPOSServer_Port.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lPOSServer_Port.Name = "lPOSServer_Port";
            this.lPOSServer_Port.TabIndex = 2;
            // 
            // tbPOSServer_Port
            // 
            this.tbPOSServer_Port.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPOSServer_Port.Name = "tbPOSServer_Port";
            this.tbPOSServer_Port.TabIndex = 3;
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.Controls.Add(this.groupBox1);
            this.tabAdvanced.Controls.Add(this.groupBox10);
            this.tabAdvanced.Controls.Add(this.gbPortofEntry);
            this.tabAdvanced.Controls.Add(this.gbQuantityBase);
            this.tabAdvanced.Controls.Add(this.grConfirmBox);
            this.tabAdvanced.Controls.Add(this.grAdvancedSettings);
            this.tabAdvanced.Controls.Add(this.gbGeneral);
            this.tabAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabAdvanced.Padding = new System.Windows.Forms.Padding(6);
            this.tabAdvanced.Size = new System.Drawing.Size(692, 502);
            this.tabAdvanced.AutoScroll = true;
            this.tabAdvanced.UseVisualStyleBackColor = true;
            this.tabAdvanced.Text = "Advanced";
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.TabIndex = 5;
            // 
            // groupBox1 (nothing reads or fills it: kept hidden)
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel9);
            this.groupBox1.Controls.Add(this.tableLayoutPanel11);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Size = new System.Drawing.Size(10, 10);
            this.groupBox1.Visible = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabIndex = 0;
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.Controls.Add(this.label18, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.textBox1, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.label22, 0, 1);
            this.tableLayoutPanel9.Controls.Add(this.textBox2, 1, 1);
            this.tableLayoutPanel9.Controls.Add(this.label23, 0, 2);
            this.tableLayoutPanel9.Controls.Add(this.textBox3, 1, 2);
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel9.RowCount = 3;
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.TabIndex = 0;
            // 
            // label18
            // 
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label18.Name = "label18";
            this.label18.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 1;
            // 
            // label22
            // 
            this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label22.Name = "label22";
            this.label22.TabIndex = 2;
            // 
            // textBox2
            // 
            this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox2.Name = "textBox2";
            this.textBox2.TabIndex = 3;
            // 
            // label23
            // 
            this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label23.Name = "label23";
            this.label23.TabIndex = 4;
            // 
            // textBox3
            // 
            this.textBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox3.Name = "textBox3";
            this.textBox3.TabIndex = 5;
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.Controls.Add(this.label24, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.textBox4, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.textBox5, 1, 1);
            this.tableLayoutPanel11.ColumnCount = 2;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel11.RowCount = 2;
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.TabIndex = 1;
            // 
            // label24
            // 
            this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label24.Name = "label24";
            this.label24.TabIndex = 0;
            // 
            // textBox4
            // 
            this.textBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox4.Name = "textBox4";
            this.textBox4.TabIndex = 1;
            // 
            // textBox5
            // 
            this.textBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox5.Name = "textBox5";
            this.textBox5.TabIndex = 2;
            // 
            // groupBox10 (nothing reads or fills it: kept hidden)
            // 
            this.groupBox10.Controls.Add(this.tableLayoutPanel12);
            this.groupBox10.Controls.Add(this.tableLayoutPanel15);
            this.groupBox10.Controls.Add(this.tableLayoutPanel6);
            this.groupBox10.Controls.Add(this.label38);
            this.groupBox10.Controls.Add(this.label39);
            this.groupBox10.Location = new System.Drawing.Point(0, 0);
            this.groupBox10.Size = new System.Drawing.Size(10, 10);
            this.groupBox10.Visible = false;
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabIndex = 1;
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.Controls.Add(this.label25, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.textBox6, 1, 0);
            this.tableLayoutPanel12.Controls.Add(this.label26, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this.textBox7, 1, 1);
            this.tableLayoutPanel12.Controls.Add(this.label27, 0, 2);
            this.tableLayoutPanel12.Controls.Add(this.textBox8, 1, 2);
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel12.RowCount = 3;
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.TabIndex = 0;
            // 
            // label25
            // 
            this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label25.Name = "label25";
            this.label25.TabIndex = 0;
            // 
            // textBox6
            // 
            this.textBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox6.Name = "textBox6";
            this.textBox6.TabIndex = 1;
            // 
            // label26
            // 
            this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label26.Name = "label26";
            this.label26.TabIndex = 2;
            // 
            // textBox7
            // 
            this.textBox7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox7.Name = "textBox7";
            this.textBox7.TabIndex = 3;
            // 
            // label27
            // 
            this.label27.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label27.Name = "label27";
            this.label27.TabIndex = 4;
            // 
            // textBox8
            // 
            this.textBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox8.Name = "textBox8";
            this.textBox8.TabIndex = 5;
            // 
            // tableLayoutPanel15
            // 
            this.tableLayoutPanel15.Controls.Add(this.label32, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.textBox9, 1, 0);
            this.tableLayoutPanel15.Controls.Add(this.label33, 0, 1);
            this.tableLayoutPanel15.Controls.Add(this.textBox10, 1, 1);
            this.tableLayoutPanel15.Controls.Add(this.checkBox1, 0, 2);
            this.tableLayoutPanel15.SetColumnSpan(this.checkBox1, 2);
            this.tableLayoutPanel15.ColumnCount = 2;
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel15.RowCount = 3;
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.tableLayoutPanel15.TabIndex = 1;
            // 
            // label32
            // 
            this.label32.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label32.Name = "label32";
            this.label32.TabIndex = 0;
            // 
            // textBox9
            // 
            this.textBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox9.Name = "textBox9";
            this.textBox9.TabIndex = 1;
            // 
            // label33
            // 
            this.label33.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label33.Name = "label33";
            this.label33.TabIndex = 2;
            // 
            // textBox10
            // 
            this.textBox10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox10.Name = "textBox10";
            this.textBox10.TabIndex = 3;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 4;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.Controls.Add(this.labBaudRate, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.labParity, 0, 1);
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.TabIndex = 2;
            // 
            // labBaudRate
            // 
            this.labBaudRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labBaudRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labBaudRate.Name = "labBaudRate";
            this.labBaudRate.TabIndex = 0;
            // 
            // labParity
            // 
            this.labParity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labParity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labParity.Name = "labParity";
            this.labParity.TabIndex = 1;
            // 
            // label38
            // 
            this.label38.Name = "label38";
            this.label38.TabIndex = 3;
            // 
            // label39
            // 
            this.label39.Name = "label39";
            this.label39.TabIndex = 4;
            // 
            // gbPortofEntry
            // 
            this.gbPortofEntry.Controls.Add(this.dgvPortEntry);
            this.gbPortofEntry.Controls.Add(this.btnPortUp);
            this.gbPortofEntry.Controls.Add(this.btnPortDown);
            this.gbPortofEntry.Controls.Add(this.btnPortDelete);
            this.gbPortofEntry.Controls.Add(this.dgvStatusResidence);
            this.gbPortofEntry.Controls.Add(this.btnStatusUp);
            this.gbPortofEntry.Controls.Add(this.btnStatusDown);
            this.gbPortofEntry.Controls.Add(this.btnStatusDelete);
            this.gbPortofEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPortofEntry.Text = "Port of entry / Status of residence";
            this.gbPortofEntry.Size = new System.Drawing.Size(680, 204);
            this.gbPortofEntry.Name = "gbPortofEntry";
            this.gbPortofEntry.TabIndex = 2;
            // 
            // dgvPortEntry
            // 
            this.dgvPortEntry.Location = new System.Drawing.Point(10, 20);
            this.dgvPortEntry.Size = new System.Drawing.Size(320, 140);
            this.dgvPortEntry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.dgvPortEntry.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPortEntry.Name = "dgvPortEntry";
            this.dgvPortEntry.TabIndex = 0;
            this.dgvPortEntry.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPortEntry_CellValueChanged);
            this.dgvPortEntry.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvPortEntry_RowsAdded);
            this.dgvPortEntry.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvPortEntry_RowsRemoved);
            // 
            // btnPortUp
            // 
            this.btnPortUp.Location = new System.Drawing.Point(10, 168);
            this.btnPortUp.Size = new System.Drawing.Size(70, 26);
            this.btnPortUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPortUp.Text = "Up";
            this.btnPortUp.Name = "btnPortUp";
            this.btnPortUp.TabIndex = 1;
            this.btnPortUp.Click += new System.EventHandler(this.btnPortUp_Click);
            // 
            // btnPortDown
            // 
            this.btnPortDown.Location = new System.Drawing.Point(86, 168);
            this.btnPortDown.Size = new System.Drawing.Size(70, 26);
            this.btnPortDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPortDown.Text = "Down";
            this.btnPortDown.Name = "btnPortDown";
            this.btnPortDown.TabIndex = 2;
            this.btnPortDown.Click += new System.EventHandler(this.btnPortDown_Click);
            // 
            // btnPortDelete
            // 
            this.btnPortDelete.Location = new System.Drawing.Point(162, 168);
            this.btnPortDelete.Size = new System.Drawing.Size(70, 26);
            this.btnPortDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPortDelete.Text = "Delete";
            this.btnPortDelete.Name = "btnPortDelete";
            this.btnPortDelete.TabIndex = 3;
            this.btnPortDelete.Click += new System.EventHandler(this.btnPortDelete_Click);
            // 
            // dgvStatusResidence
            // 
            this.dgvStatusResidence.Location = new System.Drawing.Point(350, 20);
            this.dgvStatusResidence.Size = new System.Drawing.Size(320, 140);
            this.dgvStatusResidence.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.dgvStatusResidence.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvStatusResidence.Name = "dgvStatusResidence";
            this.dgvStatusResidence.TabIndex = 4;
            this.dgvStatusResidence.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvStatusResidence_CellValueChanged);
            this.dgvStatusResidence.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvStatusResidence_RowsAdded);
            this.dgvStatusResidence.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvStatusResidence_RowsRemoved);
            // 
            // btnStatusUp
            // 
            this.btnStatusUp.Location = new System.Drawing.Point(350, 168);
            this.btnStatusUp.Size = new System.Drawing.Size(70, 26);
            this.btnStatusUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnStatusUp.Text = "Up";
            this.btnStatusUp.Name = "btnStatusUp";
            this.btnStatusUp.TabIndex = 5;
            this.btnStatusUp.Click += new System.EventHandler(this.btnStatusUp_Click);
            // 
            // btnStatusDown
            // 
            this.btnStatusDown.Location = new System.Drawing.Point(426, 168);
            this.btnStatusDown.Size = new System.Drawing.Size(70, 26);
            this.btnStatusDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnStatusDown.Text = "Down";
            this.btnStatusDown.Name = "btnStatusDown";
            this.btnStatusDown.TabIndex = 6;
            this.btnStatusDown.Click += new System.EventHandler(this.btnStatusDown_Click);
            // 
            // btnStatusDelete
            // 
            this.btnStatusDelete.Location = new System.Drawing.Point(502, 168);
            this.btnStatusDelete.Size = new System.Drawing.Size(70, 26);
            this.btnStatusDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnStatusDelete.Text = "Delete";
            this.btnStatusDelete.Name = "btnStatusDelete";
            this.btnStatusDelete.TabIndex = 7;
            this.btnStatusDelete.Click += new System.EventHandler(this.btnStatusDelete_Click);
            // 
            // gbQuantityBase
            // 
            this.gbQuantityBase.Controls.Add(this.cbQuantityBaseCalculation);
            this.gbQuantityBase.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbQuantityBase.Height = 50;
            this.gbQuantityBase.Text = "Quantity base";
            this.gbQuantityBase.Name = "gbQuantityBase";
            this.gbQuantityBase.TabIndex = 3;
            // 
            // cbQuantityBaseCalculation
            // 
            this.cbQuantityBaseCalculation.Location = new System.Drawing.Point(10, 19);
            this.cbQuantityBaseCalculation.Size = new System.Drawing.Size(150, 21);
            this.cbQuantityBaseCalculation.Items.AddRange(new object[] {"Line", "Unit"});
            this.cbQuantityBaseCalculation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQuantityBaseCalculation.Name = "cbQuantityBaseCalculation";
            this.cbQuantityBaseCalculation.TabIndex = 0;
            this.cbQuantityBaseCalculation.SelectedIndexChanged += new System.EventHandler(this.cbQuantityBaseCalculation_SelectedIndexChanged);
            // 
            // grConfirmBox
            // 
            this.grConfirmBox.Controls.Add(this.chkConfirmDeletePrompt);
            this.grConfirmBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.grConfirmBox.Height = 48;
            this.grConfirmBox.Text = "Delete confirmation";
            this.grConfirmBox.Name = "grConfirmBox";
            this.grConfirmBox.TabIndex = 4;
            // 
            // chkConfirmDeletePrompt
            // 
            this.chkConfirmDeletePrompt.Location = new System.Drawing.Point(10, 20);
            this.chkConfirmDeletePrompt.AutoSize = true;
            this.chkConfirmDeletePrompt.Text = "Ask before deleting a row";
            this.chkConfirmDeletePrompt.Name = "chkConfirmDeletePrompt";
            this.chkConfirmDeletePrompt.TabIndex = 0;
            // 
            // grAdvancedSettings
            // 
            this.grAdvancedSettings.Controls.Add(this.chkDetailDescriptionVisible);
            this.grAdvancedSettings.Controls.Add(this.lblMaxMessages);
            this.grAdvancedSettings.Controls.Add(this.txtMaxLog);
            this.grAdvancedSettings.Controls.Add(this.lblConnType);
            this.grAdvancedSettings.Controls.Add(this.cbHttpTcpType);
            this.grAdvancedSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.grAdvancedSettings.Height = 112;
            this.grAdvancedSettings.Text = "Advanced settings";
            this.grAdvancedSettings.Name = "grAdvancedSettings";
            this.grAdvancedSettings.TabIndex = 5;
            // 
            // chkDetailDescriptionVisible
            // 
            this.chkDetailDescriptionVisible.Location = new System.Drawing.Point(10, 20);
            this.chkDetailDescriptionVisible.AutoSize = true;
            this.chkDetailDescriptionVisible.Text = "Show detail description";
            this.chkDetailDescriptionVisible.Name = "chkDetailDescriptionVisible";
            this.chkDetailDescriptionVisible.TabIndex = 0;
            this.chkDetailDescriptionVisible.CheckedChanged += new System.EventHandler(this.chkDetailDescriptionVisible_CheckedChanged);
            // 
            // lblMaxMessages
            // 
            this.lblMaxMessages.Location = new System.Drawing.Point(10, 54);
            this.lblMaxMessages.AutoSize = true;
            this.lblMaxMessages.Text = "Max. log messages";
            this.lblMaxMessages.Name = "lblMaxMessages";
            this.lblMaxMessages.TabIndex = 1;
            // 
            // txtMaxLog
            // 
            this.txtMaxLog.Location = new System.Drawing.Point(176, 51);
            this.txtMaxLog.Size = new System.Drawing.Size(100, 20);
            this.txtMaxLog.Name = "txtMaxLog";
            this.txtMaxLog.TabIndex = 2;
            // 
            // lblConnType
            // 
            this.lblConnType.Location = new System.Drawing.Point(10, 84);
            this.lblConnType.AutoSize = true;
            this.lblConnType.Text = "Connection type";
            this.lblConnType.Name = "lblConnType";
            this.lblConnType.TabIndex = 3;
            // 
            // cbHttpTcpType
            // 
            this.cbHttpTcpType.Location = new System.Drawing.Point(176, 81);
            this.cbHttpTcpType.Size = new System.Drawing.Size(150, 21);
            this.cbHttpTcpType.Items.AddRange(new object[] {"TCP SSL", "HTTPS"});
            this.cbHttpTcpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHttpTcpType.Name = "cbHttpTcpType";
            this.cbHttpTcpType.TabIndex = 4;
            this.cbHttpTcpType.SelectedIndexChanged += new System.EventHandler(this.cbConnectionType_SelectedIndexChanged);
            // 
            // gbGeneral
            // 
            this.gbGeneral.Controls.Add(this.tableLayoutPanel14);
            this.gbGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbGeneral.Height = 76;
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.TabIndex = 6;
            // 
            // tableLayoutPanel14
            // 
            this.tableLayoutPanel14.Controls.Add(this.lLanguage, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this.cbLanguage, 1, 0);
            this.tableLayoutPanel14.Controls.Add(this.lRestartWarning, 0, 1);
            this.tableLayoutPanel14.SetColumnSpan(this.lRestartWarning, 2);
            this.tableLayoutPanel14.ColumnCount = 2;
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel14.RowCount = 2;
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            this.tableLayoutPanel14.TabIndex = 0;
            // 
            // lLanguage
            // 
            this.lLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lLanguage.Name = "lLanguage";
            this.lLanguage.TabIndex = 0;
            // 
            // cbLanguage
            // 
            this.cbLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.TabIndex = 1;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // lRestartWarning
            // 
            this.lRestartWarning.AutoSize = true;
            this.lRestartWarning.ForeColor = System.Drawing.Color.Red;
            this.lRestartWarning.Visible = false;
            this.lRestartWarning.Name = "lRestartWarning";
            this.lRestartWarning.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lShopId);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Height = 28;
            this.panel2.Name = "panel2";
            this.panel2.TabIndex = 1;
            // 
            // lShopId
            // 
            this.lShopId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lShopId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lShopId.Name = "lShopId";
            this.lShopId.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Width = 28;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabIndex = 1;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox2.Width = 28;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Size = new System.Drawing.Size(700, 44);
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(510, 9);
            this.btnSave.Size = new System.Drawing.Size(85, 26);
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.Name = "btnSave";
            this.btnSave.TabIndex = 0;
            this.btnSave.Click += new System.EventHandler(this.BtnSaveClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(605, 9);
            this.btnCancel.Size = new System.Drawing.Size(85, 26);
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // Configuration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(716, 638);
            this.Name = "Configuration";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Configuration_FormClosing);
            this.Load += new System.EventHandler(this.Configuration_Load);
            this.pnlKrShop.ResumeLayout(false);
            this.pnlKrShop.PerformLayout();
            this.gbQuantityBase.ResumeLayout(false);
            this.gbQuantityBase.PerformLayout();
            this.grConfirmBox.ResumeLayout(false);
            this.grConfirmBox.PerformLayout();
            this.gbPortofEntry.ResumeLayout(false);
            this.gbPortofEntry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatusResidence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPortEntry)).EndInit();
            this.grAdvancedSettings.ResumeLayout(false);
            this.grAdvancedSettings.PerformLayout();
            this.tabAdvanced.ResumeLayout(false);
            this.tabAdvanced.PerformLayout();
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            this.tableLayoutPanel19.ResumeLayout(false);
            this.tableLayoutPanel19.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.gbPassportReader.ResumeLayout(false);
            this.gbPassportReader.PerformLayout();
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel18.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.tpIntegration.ResumeLayout(false);
            this.tpIntegration.PerformLayout();
            this.tableLayoutPanel17.ResumeLayout(false);
            this.tableLayoutPanel17.PerformLayout();
            this.gbContingencyIssuing.ResumeLayout(false);
            this.gbContingencyIssuing.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.localGoodsGV)).EndInit();
            this.tabTpLocalGoods.ResumeLayout(false);
            this.tabTpLocalGoods.PerformLayout();
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            this.gbInvoiceConfig.ResumeLayout(false);
            this.gbInvoiceConfig.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tpCountryfavorites.ResumeLayout(false);
            this.tpCountryfavorites.PerformLayout();
            this.tpPrinterOptions.ResumeLayout(false);
            this.tpPrinterOptions.PerformLayout();
            this.tpShopInformation.ResumeLayout(false);
            this.tpShopInformation.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
