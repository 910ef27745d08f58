using System;
using System.Windows.Forms;


namespace TalviTia.GripsNow.UserInterface
{
	partial class POSUI
	{

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(POSUI));
			this.tlpUI = new System.Windows.Forms.TableLayoutPanel();
			this.ToolBar = new System.Windows.Forms.ToolStrip();
			this.toolcmdNewCheque = new System.Windows.Forms.ToolStripButton();
			this.toolcmdPrintCheque = new System.Windows.Forms.ToolStripButton();
			this.toolcmdEditCheque = new System.Windows.Forms.ToolStripButton();
			this.toolcmdAmendCheque = new System.Windows.Forms.ToolStripButton();
			this.toolcmdVoidCheque = new System.Windows.Forms.ToolStripButton();
			this.toolcmdReprintCheque = new System.Windows.Forms.ToolStripButton();
			this.toolcmdCalculateRefund = new System.Windows.Forms.ToolStripButton();
			this.toolcmdCustomerSearch = new System.Windows.Forms.ToolStripButton();
			this.toolcmdChequeSearch = new System.Windows.Forms.ToolStripButton();
			this.toolcmdPreviousCheque = new System.Windows.Forms.ToolStripButton();
			this.toolcmdPreviousCustomer = new System.Windows.Forms.ToolStripButton();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdNewCheque = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdNewChequePrevCustomer = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.cmdPrintCheque = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdReprintCheque = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdEditCheque = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdVoidLastIssuedChequeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdAmendCheque = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdVoidCheque = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdCalculateRefund = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdGripsMXReport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.cmdDownloadConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdGetDeskConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdGetGlobalConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdGetTred = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdGetBlockedCountries = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdExit = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdPreviousCustomer = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdPreviousCheque = new System.Windows.Forms.ToolStripMenuItem();
			this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdChequeSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdCustomerSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.wizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdWizardNext = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdWizardPrevious = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdWizardCancel = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdConfigure = new System.Windows.Forms.ToolStripMenuItem();
			this.cmdAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripTextBoxStatus = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripTextBoxNumericDocId = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripTextBoxTotalRefAmount = new System.Windows.Forms.ToolStripTextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.MainPanel = new System.Windows.Forms.Panel();
			this.bwTotals = new System.ComponentModel.BackgroundWorker();
			this.TotalsTimer = new System.Windows.Forms.Timer(this.components);
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.labState = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsState = new System.Windows.Forms.ToolStripStatusLabel();
			this.pBottomToolBar = new System.Windows.Forms.Panel();
			this.btnResetMSR = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.CCReaderTimer = new System.Windows.Forms.Timer(this.components);
			this.FormPanel = new System.Windows.Forms.Panel();
			this.refundAmounts = new TalviTia.GripsNow.UserInterface.Controls.RefundAmounts();
			this.OverLayPanel = new System.Windows.Forms.Panel();
			this.detailedAmountsBlock = new TalviTia.GripsNow.UserInterface.DetailedAmountsBlock();
			this.nordicdetailedAmountsBlock = new TalviTia.GripsNow.UserInterface.NordicBlock();
			this.touristBlock = new TalviTia.GripsNow.UserInterface.TouristBlock();
			this.serviceBlock = new TalviTia.GripsNow.UserInterface.ServiceBlock();
			this.ToolBar.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.MainPanel.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.pBottomToolBar.SuspendLayout();
			this.FormPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpUI
			// 
			this.tlpUI.ColumnCount = 2;
			this.tlpUI.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpUI.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpUI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpUI.Location = new System.Drawing.Point(0, 0);
			this.tlpUI.Margin = new System.Windows.Forms.Padding(6);
			this.tlpUI.Name = "tlpUI";
			this.tlpUI.RowCount = 3;
			this.tlpUI.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUI.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUI.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpUI.Size = new System.Drawing.Size(1698, 793);
			this.tlpUI.TabIndex = 0;
			// 
			// ToolBar
			// 
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.ToolBar.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolcmdNewCheque,
            this.toolcmdPrintCheque,
            this.toolcmdEditCheque,
            this.toolcmdAmendCheque,
            this.toolcmdVoidCheque,
            this.toolcmdReprintCheque,
            this.toolcmdCalculateRefund,
            this.toolcmdCustomerSearch,
            this.toolcmdChequeSearch,
            this.toolcmdPreviousCheque,
            this.toolcmdPreviousCustomer});
			this.ToolBar.Location = new System.Drawing.Point(1698, 47);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
			this.ToolBar.Size = new System.Drawing.Size(38, 1096);
			this.ToolBar.Stretch = true;
			this.ToolBar.TabIndex = 1;
			this.ToolBar.Text = "ToolBar";
			// 
			// toolcmdNewCheque
			// 
			this.toolcmdNewCheque.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdNewCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.newCheque;
			this.toolcmdNewCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdNewCheque.Name = "toolcmdNewCheque";
			this.toolcmdNewCheque.Size = new System.Drawing.Size(33, 36);
			this.toolcmdNewCheque.Text = "New Cheque";
			this.toolcmdNewCheque.Click += new System.EventHandler(this.cmdNewCheque_Click);
			// 
			// toolcmdPrintCheque
			// 
			this.toolcmdPrintCheque.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdPrintCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.printer;
			this.toolcmdPrintCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdPrintCheque.Name = "toolcmdPrintCheque";
			this.toolcmdPrintCheque.Size = new System.Drawing.Size(33, 36);
			this.toolcmdPrintCheque.Text = "Print Cheque";
			this.toolcmdPrintCheque.Click += new System.EventHandler(this.cmdPrintCheque_Click);
			// 
			// toolcmdEditCheque
			// 
			this.toolcmdEditCheque.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdEditCheque.Enabled = false;
			this.toolcmdEditCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.document_edit;
			this.toolcmdEditCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdEditCheque.Name = "toolcmdEditCheque";
			this.toolcmdEditCheque.Size = new System.Drawing.Size(33, 36);
			this.toolcmdEditCheque.Text = "Edit Cheque";
			this.toolcmdEditCheque.Click += new System.EventHandler(this.cmdEditCheque_Click);
			// 
			// toolcmdAmendCheque
			// 
			this.toolcmdAmendCheque.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdAmendCheque.Image = ((System.Drawing.Image)(resources.GetObject("toolcmdAmendCheque.Image")));
			this.toolcmdAmendCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdAmendCheque.Name = "toolcmdAmendCheque";
			this.toolcmdAmendCheque.Size = new System.Drawing.Size(33, 36);
			this.toolcmdAmendCheque.Text = "Consolidate Cheques";
			this.toolcmdAmendCheque.Click += new System.EventHandler(this.cmdAmendCheque_Click);
			// 
			// toolcmdVoidCheque
			// 
			this.toolcmdVoidCheque.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdVoidCheque.Enabled = false;
			this.toolcmdVoidCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.voidCheque;
			this.toolcmdVoidCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdVoidCheque.Name = "toolcmdVoidCheque";
			this.toolcmdVoidCheque.Size = new System.Drawing.Size(33, 36);
			this.toolcmdVoidCheque.Text = "Void Cheque";
			this.toolcmdVoidCheque.Click += new System.EventHandler(this.cmdVoidCheque_Click);
			// 
			// toolcmdReprintCheque
			// 
			this.toolcmdReprintCheque.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdReprintCheque.Enabled = false;
			this.toolcmdReprintCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.printer_new;
			this.toolcmdReprintCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdReprintCheque.Name = "toolcmdReprintCheque";
			this.toolcmdReprintCheque.Size = new System.Drawing.Size(33, 36);
			this.toolcmdReprintCheque.Text = "Reprint last issued cheque";
			this.toolcmdReprintCheque.Click += new System.EventHandler(this.cmdReprintCheque_Click);
			// 
			// toolcmdCalculateRefund
			// 
			this.toolcmdCalculateRefund.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdCalculateRefund.Image = global::TalviTia.GripsNow.UserInterface.UILocals.calculateRefund;
			this.toolcmdCalculateRefund.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdCalculateRefund.Name = "toolcmdCalculateRefund";
			this.toolcmdCalculateRefund.Size = new System.Drawing.Size(33, 36);
			this.toolcmdCalculateRefund.Text = "Calculate Refund";
			this.toolcmdCalculateRefund.Click += new System.EventHandler(this.cmdCalculateRefund_Click);
			// 
			// toolcmdCustomerSearch
			// 
			this.toolcmdCustomerSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdCustomerSearch.Image = global::TalviTia.GripsNow.UserInterface.UILocals.customersearch;
			this.toolcmdCustomerSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdCustomerSearch.Name = "toolcmdCustomerSearch";
			this.toolcmdCustomerSearch.Size = new System.Drawing.Size(33, 36);
			this.toolcmdCustomerSearch.Text = "Detailed Customer Search";
			this.toolcmdCustomerSearch.Click += new System.EventHandler(this.cmdSearchCustomer_Click);
			// 
			// toolcmdChequeSearch
			// 
			this.toolcmdChequeSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdChequeSearch.Image = global::TalviTia.GripsNow.UserInterface.UILocals.chequesearch;
			this.toolcmdChequeSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdChequeSearch.Name = "toolcmdChequeSearch";
			this.toolcmdChequeSearch.Size = new System.Drawing.Size(33, 36);
			this.toolcmdChequeSearch.Text = "Detailed Cheque Search";
			this.toolcmdChequeSearch.Click += new System.EventHandler(this.cmdSearchCheque_Click);
			// 
			// toolcmdPreviousCheque
			// 
			this.toolcmdPreviousCheque.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdPreviousCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.prevCheque;
			this.toolcmdPreviousCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdPreviousCheque.Name = "toolcmdPreviousCheque";
			this.toolcmdPreviousCheque.Size = new System.Drawing.Size(33, 36);
			this.toolcmdPreviousCheque.Text = "Previous Cheque";
			this.toolcmdPreviousCheque.Click += new System.EventHandler(this.cmdPreviousCheque_Click);
			// 
			// toolcmdPreviousCustomer
			// 
			this.toolcmdPreviousCustomer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolcmdPreviousCustomer.Image = global::TalviTia.GripsNow.UserInterface.UILocals.PrevCustomer;
			this.toolcmdPreviousCustomer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolcmdPreviousCustomer.Name = "toolcmdPreviousCustomer";
			this.toolcmdPreviousCustomer.Size = new System.Drawing.Size(33, 36);
			this.toolcmdPreviousCustomer.Text = "Previous Customer";
			this.toolcmdPreviousCustomer.Click += new System.EventHandler(this.cmdPreviousCustomer_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.wizardToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.toolStripTextBoxStatus,
            this.toolStripTextBoxNumericDocId,
            this.toolStripTextBoxTotalRefAmount});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(12, 4, 0, 4);
			this.menuStrip1.Size = new System.Drawing.Size(1736, 47);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdNewCheque,
            this.cmdNewChequePrevCustomer,
            this.toolStripMenuItem2,
            this.cmdPrintCheque,
            this.cmdReprintCheque,
            this.cmdEditCheque,
            this.cmdVoidLastIssuedChequeToolStripMenuItem,
            this.cmdAmendCheque,
            this.cmdVoidCheque,
            this.cmdCalculateRefund,
            this.cmdGripsMXReport,
            this.toolStripMenuItem3,
            this.cmdDownloadConfig,
            this.cmdExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(64, 39);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// cmdNewCheque
			// 
			this.cmdNewCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.newCheque;
			this.cmdNewCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdNewCheque.Name = "cmdNewCheque";
			this.cmdNewCheque.Size = new System.Drawing.Size(473, 40);
			this.cmdNewCheque.Text = "&New";
			this.cmdNewCheque.Click += new System.EventHandler(this.cmdNewCheque_Click);
			this.cmdNewCheque.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdNewChequePrevCustomer
			// 
			this.cmdNewChequePrevCustomer.Enabled = false;
			this.cmdNewChequePrevCustomer.Image = global::TalviTia.GripsNow.UserInterface.UILocals.newChequePrevCustomer;
			this.cmdNewChequePrevCustomer.Name = "cmdNewChequePrevCustomer";
			this.cmdNewChequePrevCustomer.Size = new System.Drawing.Size(473, 40);
			this.cmdNewChequePrevCustomer.Text = "Ne&w Cheque for previous Traveller";
			this.cmdNewChequePrevCustomer.Visible = false;
			this.cmdNewChequePrevCustomer.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(470, 6);
			// 
			// cmdPrintCheque
			// 
			this.cmdPrintCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.printer;
			this.cmdPrintCheque.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdPrintCheque.Name = "cmdPrintCheque";
			this.cmdPrintCheque.Size = new System.Drawing.Size(473, 40);
			this.cmdPrintCheque.Text = "&Print";
			this.cmdPrintCheque.Click += new System.EventHandler(this.cmdPrintCheque_Click);
			this.cmdPrintCheque.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdReprintCheque
			// 
			this.cmdReprintCheque.Enabled = false;
			this.cmdReprintCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.printer_new;
			this.cmdReprintCheque.Name = "cmdReprintCheque";
			this.cmdReprintCheque.Size = new System.Drawing.Size(473, 40);
			this.cmdReprintCheque.Text = "&Reprint last issued cheque";
			this.cmdReprintCheque.Click += new System.EventHandler(this.cmdReprintCheque_Click);
			this.cmdReprintCheque.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdEditCheque
			// 
			this.cmdEditCheque.Enabled = false;
			this.cmdEditCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.document_edit;
			this.cmdEditCheque.Name = "cmdEditCheque";
			this.cmdEditCheque.Size = new System.Drawing.Size(473, 40);
			this.cmdEditCheque.Text = "&Edit Cheque";
			this.cmdEditCheque.Click += new System.EventHandler(this.cmdEditCheque_Click);
			this.cmdEditCheque.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdVoidLastIssuedChequeToolStripMenuItem
			// 
			this.cmdVoidLastIssuedChequeToolStripMenuItem.Name = "cmdVoidLastIssuedChequeToolStripMenuItem";
			this.cmdVoidLastIssuedChequeToolStripMenuItem.Size = new System.Drawing.Size(473, 40);
			this.cmdVoidLastIssuedChequeToolStripMenuItem.Text = "&Void last issued cheque";
			this.cmdVoidLastIssuedChequeToolStripMenuItem.Click += new System.EventHandler(this.cmdVoidLastIssuedChequeToolStripMenuItem_Click);
			// 
			// cmdAmendCheque
			// 
			this.cmdAmendCheque.Name = "cmdAmendCheque";
			this.cmdAmendCheque.Size = new System.Drawing.Size(473, 40);
			this.cmdAmendCheque.Text = "&Consolidate Cheques";
			this.cmdAmendCheque.Click += new System.EventHandler(this.cmdAmendCheque_Click);
			this.cmdAmendCheque.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdVoidCheque
			// 
			this.cmdVoidCheque.Enabled = false;
			this.cmdVoidCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.voidCheque;
			this.cmdVoidCheque.Name = "cmdVoidCheque";
			this.cmdVoidCheque.Size = new System.Drawing.Size(473, 40);
			this.cmdVoidCheque.Text = "&Void Cheque";
			this.cmdVoidCheque.Click += new System.EventHandler(this.cmdVoidCheque_Click);
			this.cmdVoidCheque.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdCalculateRefund
			// 
			this.cmdCalculateRefund.Image = global::TalviTia.GripsNow.UserInterface.UILocals.calculateRefund;
			this.cmdCalculateRefund.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdCalculateRefund.Name = "cmdCalculateRefund";
			this.cmdCalculateRefund.Size = new System.Drawing.Size(473, 40);
			this.cmdCalculateRefund.Text = "&CalculateRefund";
			this.cmdCalculateRefund.Click += new System.EventHandler(this.cmdCalculateRefund_Click);
			this.cmdCalculateRefund.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdGripsMXReport
			// 
			this.cmdGripsMXReport.Name = "cmdGripsMXReport";
			this.cmdGripsMXReport.Size = new System.Drawing.Size(473, 40);
			this.cmdGripsMXReport.Text = "GripsMX Reports";
			this.cmdGripsMXReport.Click += new System.EventHandler(this.gripsMXReportsToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(470, 6);
			// 
			// cmdDownloadConfig
			// 
			this.cmdDownloadConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdGetDeskConfig,
            this.cmdGetGlobalConfig,
            this.cmdGetTred,
            this.cmdGetBlockedCountries});
			this.cmdDownloadConfig.Name = "cmdDownloadConfig";
			this.cmdDownloadConfig.Size = new System.Drawing.Size(473, 40);
			this.cmdDownloadConfig.Text = "Download Config";
			// 
			// cmdGetDeskConfig
			// 
			this.cmdGetDeskConfig.Name = "cmdGetDeskConfig";
			this.cmdGetDeskConfig.Size = new System.Drawing.Size(289, 40);
			this.cmdGetDeskConfig.Text = "Desk Config";
			this.cmdGetDeskConfig.Click += new System.EventHandler(this.cmdGetDeskConfig_Click);
			// 
			// cmdGetGlobalConfig
			// 
			this.cmdGetGlobalConfig.Name = "cmdGetGlobalConfig";
			this.cmdGetGlobalConfig.Size = new System.Drawing.Size(289, 40);
			this.cmdGetGlobalConfig.Text = "Global Config";
			this.cmdGetGlobalConfig.Click += new System.EventHandler(this.cmdGetGlobalConfig_Click);
			// 
			// cmdGetTred
			// 
			this.cmdGetTred.Name = "cmdGetTred";
			this.cmdGetTred.Size = new System.Drawing.Size(289, 40);
			this.cmdGetTred.Text = "Tred";
			this.cmdGetTred.Click += new System.EventHandler(this.cmdGetTred_Click);
			// 
			// cmdGetBlockedCountries
			// 
			this.cmdGetBlockedCountries.Name = "cmdGetBlockedCountries";
			this.cmdGetBlockedCountries.Size = new System.Drawing.Size(289, 40);
			this.cmdGetBlockedCountries.Text = "Blocked Countries";
			this.cmdGetBlockedCountries.Click += new System.EventHandler(this.cmdGetBlockedCountries_Click);
			// 
			// cmdExit
			// 
			this.cmdExit.Name = "cmdExit";
			this.cmdExit.Size = new System.Drawing.Size(473, 40);
			this.cmdExit.Text = "E&xit";
			this.cmdExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			this.cmdExit.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdPreviousCustomer,
            this.cmdPreviousCheque});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(69, 39);
			this.editToolStripMenuItem.Text = "&Edit";
			// 
			// cmdPreviousCustomer
			// 
			this.cmdPreviousCustomer.Image = global::TalviTia.GripsNow.UserInterface.UILocals.PrevCustomer;
			this.cmdPreviousCustomer.Name = "cmdPreviousCustomer";
			this.cmdPreviousCustomer.Size = new System.Drawing.Size(285, 40);
			this.cmdPreviousCustomer.Text = "Previous Traveller";
			this.cmdPreviousCustomer.Click += new System.EventHandler(this.cmdPreviousCustomer_Click);
			this.cmdPreviousCustomer.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdPreviousCheque
			// 
			this.cmdPreviousCheque.Image = global::TalviTia.GripsNow.UserInterface.UILocals.prevCheque;
			this.cmdPreviousCheque.Name = "cmdPreviousCheque";
			this.cmdPreviousCheque.Size = new System.Drawing.Size(285, 40);
			this.cmdPreviousCheque.Text = "Previous Cheque";
			this.cmdPreviousCheque.Click += new System.EventHandler(this.cmdPreviousCheque_Click);
			this.cmdPreviousCheque.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// searchToolStripMenuItem
			// 
			this.searchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdChequeSearch,
            this.cmdCustomerSearch});
			this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
			this.searchToolStripMenuItem.Size = new System.Drawing.Size(101, 39);
			this.searchToolStripMenuItem.Text = "&Search";
			// 
			// cmdChequeSearch
			// 
			this.cmdChequeSearch.Image = global::TalviTia.GripsNow.UserInterface.UILocals.chequesearch;
			this.cmdChequeSearch.Name = "cmdChequeSearch";
			this.cmdChequeSearch.Size = new System.Drawing.Size(364, 40);
			this.cmdChequeSearch.Text = "Detailed Cheque Search";
			this.cmdChequeSearch.Click += new System.EventHandler(this.cmdSearchCheque_Click);
			this.cmdChequeSearch.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdCustomerSearch
			// 
			this.cmdCustomerSearch.Image = global::TalviTia.GripsNow.UserInterface.UILocals.customersearch;
			this.cmdCustomerSearch.Name = "cmdCustomerSearch";
			this.cmdCustomerSearch.Size = new System.Drawing.Size(364, 40);
			this.cmdCustomerSearch.Text = "Detailed Traveller Search";
			this.cmdCustomerSearch.Click += new System.EventHandler(this.cmdSearchCustomer_Click);
			this.cmdCustomerSearch.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// wizardToolStripMenuItem
			// 
			this.wizardToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdWizardNext,
            this.cmdWizardPrevious,
            this.cmdWizardCancel});
			this.wizardToolStripMenuItem.Name = "wizardToolStripMenuItem";
			this.wizardToolStripMenuItem.Size = new System.Drawing.Size(104, 39);
			this.wizardToolStripMenuItem.Text = "Wizard";
			// 
			// cmdWizardNext
			// 
			this.cmdWizardNext.Name = "cmdWizardNext";
			this.cmdWizardNext.Size = new System.Drawing.Size(184, 40);
			this.cmdWizardNext.Text = "&Next";
			this.cmdWizardNext.Click += new System.EventHandler(this.cmdWizardNext_Click);
			this.cmdWizardNext.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdWizardPrevious
			// 
			this.cmdWizardPrevious.Name = "cmdWizardPrevious";
			this.cmdWizardPrevious.Size = new System.Drawing.Size(184, 40);
			this.cmdWizardPrevious.Text = "&Previous";
			this.cmdWizardPrevious.Click += new System.EventHandler(this.cmdWizardPrevious_Click);
			this.cmdWizardPrevious.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// cmdWizardCancel
			// 
			this.cmdWizardCancel.Name = "cmdWizardCancel";
			this.cmdWizardCancel.Size = new System.Drawing.Size(184, 40);
			this.cmdWizardCancel.Text = "&Cancel";
			this.cmdWizardCancel.Click += new System.EventHandler(this.cmdNewCheque_Click);
			this.cmdWizardCancel.EnabledChanged += new System.EventHandler(this.UpdateCmd_EnabledChanged);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdConfigure,
            this.cmdAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(79, 39);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// cmdConfigure
			// 
			this.cmdConfigure.Name = "cmdConfigure";
			this.cmdConfigure.Size = new System.Drawing.Size(199, 40);
			this.cmdConfigure.Text = "&Configure";
			this.cmdConfigure.Click += new System.EventHandler(this.configureToolStripMenuItem_Click);
			// 
			// cmdAbout
			// 
			this.cmdAbout.Name = "cmdAbout";
			this.cmdAbout.Size = new System.Drawing.Size(199, 40);
			this.cmdAbout.Text = "&About...";
			this.cmdAbout.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// toolStripTextBoxStatus
			// 
			this.toolStripTextBoxStatus.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripTextBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.toolStripTextBoxStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.toolStripTextBoxStatus.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripTextBoxStatus.Name = "toolStripTextBoxStatus";
			this.toolStripTextBoxStatus.ReadOnly = true;
			this.toolStripTextBoxStatus.Size = new System.Drawing.Size(0, 39);
			// 
			// toolStripTextBoxNumericDocId
			// 
			this.toolStripTextBoxNumericDocId.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripTextBoxNumericDocId.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.toolStripTextBoxNumericDocId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.toolStripTextBoxNumericDocId.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripTextBoxNumericDocId.Name = "toolStripTextBoxNumericDocId";
			this.toolStripTextBoxNumericDocId.ReadOnly = true;
			this.toolStripTextBoxNumericDocId.Size = new System.Drawing.Size(0, 39);
			this.toolStripTextBoxNumericDocId.DoubleClick += new System.EventHandler(this.toolStripTextBoxNumericDocId_DoubleClick);
			// 
			// toolStripTextBoxTotalRefAmount
			// 
			this.toolStripTextBoxTotalRefAmount.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripTextBoxTotalRefAmount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.toolStripTextBoxTotalRefAmount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.toolStripTextBoxTotalRefAmount.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripTextBoxTotalRefAmount.Name = "toolStripTextBoxTotalRefAmount";
			this.toolStripTextBoxTotalRefAmount.ReadOnly = true;
			this.toolStripTextBoxTotalRefAmount.Size = new System.Drawing.Size(0, 39);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Image = global::TalviTia.GripsNow.UserInterface.UILocals.Logotype_TalviTia_RGB_60;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(6);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(1096, 115);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.pictureBox2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 47);
			this.panel1.Margin = new System.Windows.Forms.Padding(6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1698, 115);
			this.panel1.TabIndex = 4;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Right;
			this.pictureBox2.Image = global::TalviTia.GripsNow.UserInterface.UILocals.Logotype_Tax_Free_RGB_60;
			this.pictureBox2.Location = new System.Drawing.Point(1096, 0);
			this.pictureBox2.Margin = new System.Windows.Forms.Padding(6);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(602, 115);
			this.pictureBox2.TabIndex = 4;
			this.pictureBox2.TabStop = false;
			// 
			// MainPanel
			// 
			this.MainPanel.Controls.Add(this.tlpUI);
			this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainPanel.Location = new System.Drawing.Point(0, 162);
			this.MainPanel.Margin = new System.Windows.Forms.Padding(6);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(1698, 793);
			this.MainPanel.TabIndex = 0;
			// 
			// bwTotals
			// 
			this.bwTotals.WorkerSupportsCancellation = true;
			this.bwTotals.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwTotals_DoWork);
			this.bwTotals.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwTotals_RunWorkerCompleted);
			// 
			// TotalsTimer
			// 
			this.TotalsTimer.Interval = 1500;
			this.TotalsTimer.Tick += new System.EventHandler(this.TotalsTimer_Tick);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labState,
            this.tsState});
			this.statusStrip1.Location = new System.Drawing.Point(0, 1143);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Padding = new System.Windows.Forms.Padding(2, 0, 28, 0);
			this.statusStrip1.Size = new System.Drawing.Size(1736, 32);
			this.statusStrip1.TabIndex = 7;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// labState
			// 
			this.labState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labState.Name = "labState";
			this.labState.Size = new System.Drawing.Size(90, 27);
			this.labState.Text = "Status:";
			this.labState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tsState
			// 
			this.tsState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsState.Name = "tsState";
			this.tsState.Size = new System.Drawing.Size(1585, 27);
			this.tsState.Spring = true;
			this.tsState.Text = "...";
			this.tsState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pBottomToolBar
			// 
			this.pBottomToolBar.Controls.Add(this.btnResetMSR);
			this.pBottomToolBar.Controls.Add(this.btnNext);
			this.pBottomToolBar.Controls.Add(this.btnPrevious);
			this.pBottomToolBar.Controls.Add(this.btnCancel);
			this.pBottomToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pBottomToolBar.Location = new System.Drawing.Point(0, 1065);
			this.pBottomToolBar.Margin = new System.Windows.Forms.Padding(6);
			this.pBottomToolBar.Name = "pBottomToolBar";
			this.pBottomToolBar.Size = new System.Drawing.Size(1698, 78);
			this.pBottomToolBar.TabIndex = 8;
			// 
			// btnResetMSR
			// 
			this.btnResetMSR.Location = new System.Drawing.Point(24, 12);
			this.btnResetMSR.Margin = new System.Windows.Forms.Padding(6);
			this.btnResetMSR.Name = "btnResetMSR";
			this.btnResetMSR.Size = new System.Drawing.Size(150, 44);
			this.btnResetMSR.TabIndex = 3;
			this.btnResetMSR.TabStop = false;
			this.btnResetMSR.Text = "Reset &MSR";
			this.btnResetMSR.UseVisualStyleBackColor = true;
			this.btnResetMSR.Click += new System.EventHandler(this.btnResetMSR_Click);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Location = new System.Drawing.Point(1532, 12);
			this.btnNext.Margin = new System.Windows.Forms.Padding(6);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(150, 44);
			this.btnNext.TabIndex = 0;
			this.btnNext.Text = "&Next";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.cmdWizardNext_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrevious.Enabled = false;
			this.btnPrevious.Location = new System.Drawing.Point(1166, 12);
			this.btnPrevious.Margin = new System.Windows.Forms.Padding(6);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(150, 44);
			this.btnPrevious.TabIndex = 1;
			this.btnPrevious.Text = "&Previous";
			this.btnPrevious.UseVisualStyleBackColor = true;
			this.btnPrevious.Visible = false;
			this.btnPrevious.Click += new System.EventHandler(this.cmdWizardPrevious_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(1370, 12);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(150, 44);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.cmdNewCheque_Click);
			// 
			// CCReaderTimer
			// 
			this.CCReaderTimer.Enabled = true;
			this.CCReaderTimer.Interval = 5000;
			this.CCReaderTimer.Tick += new System.EventHandler(this.CCReaderTimer_Tick);
			// 
			// FormPanel
			// 
			this.FormPanel.Controls.Add(this.MainPanel);
			this.FormPanel.Controls.Add(this.panel1);
			this.FormPanel.Controls.Add(this.refundAmounts);
			this.FormPanel.Controls.Add(this.pBottomToolBar);
			this.FormPanel.Controls.Add(this.ToolBar);
			this.FormPanel.Controls.Add(this.menuStrip1);
			this.FormPanel.Controls.Add(this.statusStrip1);
			this.FormPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FormPanel.Location = new System.Drawing.Point(0, 0);
			this.FormPanel.Margin = new System.Windows.Forms.Padding(6);
			this.FormPanel.Name = "FormPanel";
			this.FormPanel.Size = new System.Drawing.Size(1736, 1175);
			this.FormPanel.TabIndex = 9;
			// 
			// refundAmounts
			// 
			this.refundAmounts.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.refundAmounts.IsChangeable = false;
			this.refundAmounts.Location = new System.Drawing.Point(0, 955);
			this.refundAmounts.Margin = new System.Windows.Forms.Padding(12);
			this.refundAmounts.Name = "refundAmounts";
			this.refundAmounts.Options = null;
			this.refundAmounts.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.refundAmounts.RefundDetails = null;
			this.refundAmounts.ShowOptionalFields = false;
			this.refundAmounts.Size = new System.Drawing.Size(1698, 110);
			this.refundAmounts.TabIndex = 0;
			this.refundAmounts.TabStop = false;
			this.refundAmounts.VatOffConfig = null;
			this.refundAmounts.VatOffVisible = true;
			this.refundAmounts.SetStatus += new TalviTia.GripsNow.Input.TokenInput.SetStatusEventHandler(this.serviceBlock_SetStatus);
			// 
			// OverLayPanel
			// 
			this.OverLayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OverLayPanel.Location = new System.Drawing.Point(0, 0);
			this.OverLayPanel.Margin = new System.Windows.Forms.Padding(6);
			this.OverLayPanel.Name = "OverLayPanel";
			this.OverLayPanel.Size = new System.Drawing.Size(1736, 1175);
			this.OverLayPanel.TabIndex = 9;
			// 
			// detailedAmountsBlock
			// 
			this.detailedAmountsBlock.ContainsLuxuryGoods = false;
			this.detailedAmountsBlock.ContainsStandardGoods = false;
			this.detailedAmountsBlock.DisplayAddRowButton = true;
			this.detailedAmountsBlock.Goods = null;
			this.detailedAmountsBlock.Location = new System.Drawing.Point(399, 0);
			this.detailedAmountsBlock.Margin = new System.Windows.Forms.Padding(6);
			this.detailedAmountsBlock.Name = "detailedAmountsBlock";
			this.detailedAmountsBlock.Padding = new System.Windows.Forms.Padding(2);
			this.detailedAmountsBlock.Size = new System.Drawing.Size(601, 299);
			this.detailedAmountsBlock.SurpressUpdate = false;
			this.detailedAmountsBlock.TabIndex = 5;
			this.detailedAmountsBlock.Title = UILocals.HeaderDetailedAmounts;
			this.detailedAmountsBlock.AmountChanged += new TalviTia.GripsNow.UserInterface.Controls.AmountChangedEventHandler(this.amountsBlock_AmountChanged);
			this.detailedAmountsBlock.ReceiptBlockRequest += new TalviTia.GripsNow.UserInterface.Controls.ReceiptRequestEventHandler(this.amountsBlock_ReceiptSearchRequest);
			// 
			// nordicdetailedAmountsBlock
			// 
			this.nordicdetailedAmountsBlock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nordicdetailedAmountsBlock.Location = new System.Drawing.Point(399, 0);
			this.nordicdetailedAmountsBlock.Name = "nordicBlock";
			this.nordicdetailedAmountsBlock.Padding = new System.Windows.Forms.Padding(2);
			this.nordicdetailedAmountsBlock.Size = new System.Drawing.Size(601, 299);
			this.nordicdetailedAmountsBlock.TabIndex = 6;
			this.nordicdetailedAmountsBlock.Title = "Amounts";
			this.nordicdetailedAmountsBlock.ContainsLuxuryGoods = false;
			this.nordicdetailedAmountsBlock.ContainsStandardGoods = false;
			this.nordicdetailedAmountsBlock.DisplayAddRowButton = true;
			this.nordicdetailedAmountsBlock.Goods = null;
			this.nordicdetailedAmountsBlock.Margin = new System.Windows.Forms.Padding(6);
			this.nordicdetailedAmountsBlock.SurpressUpdate = false;
			this.nordicdetailedAmountsBlock.AmountChanged += new TalviTia.GripsNow.UserInterface.Controls.AmountChangedEventHandler(this.amountsBlock_AmountChanged);
			this.nordicdetailedAmountsBlock.AmountChanged += new TalviTia.GripsNow.UserInterface.Controls.AmountChangedEventHandler(this.amountsBlock_AmountChanged);
			this.nordicdetailedAmountsBlock.ReceiptBlockRequest += new TalviTia.GripsNow.UserInterface.Controls.ReceiptRequestEventHandler(this.amountsBlock_ReceiptSearchRequest);
			// 
			// touristBlock
			// 
			this.touristBlock.ContingencyIssuingPrefix = null;
			this.touristBlock.IsContingencyIssuing = false;
			this.touristBlock.Location = new System.Drawing.Point(0, 0);
			this.touristBlock.Margin = new System.Windows.Forms.Padding(6);
			this.touristBlock.MinimumSize = new System.Drawing.Size(254, 162);
			this.touristBlock.Name = "touristBlock";
			this.touristBlock.Options = null;
			this.touristBlock.Padding = new System.Windows.Forms.Padding(2);
			this.touristBlock.PortsOfEntry = null;
			this.touristBlock.ShowCustomerSearch = true;
			this.touristBlock.ShowOptionalFields = false;
			this.touristBlock.Size = new System.Drawing.Size(260, 328);
			this.touristBlock.StatiOfResidence = null;
			this.touristBlock.TabIndex = 0;
			// 
			// serviceBlock
			// 
			this.serviceBlock.Location = new System.Drawing.Point(399, 0);
			this.serviceBlock.Margin = new System.Windows.Forms.Padding(6);
			this.serviceBlock.MinimumSize = new System.Drawing.Size(250, 209);
			this.serviceBlock.Name = "serviceBlock";
			this.serviceBlock.Options = null;
			this.serviceBlock.Padding = new System.Windows.Forms.Padding(2);
			this.serviceBlock.SelectedShopResponse = null;
			this.serviceBlock.ShowOptionalFields = false;
			this.serviceBlock.Size = new System.Drawing.Size(250, 210);
			this.serviceBlock.TabIndex = 3;
			this.serviceBlock.VatOffConfig = null;
			this.serviceBlock.SetStatus += new TalviTia.GripsNow.Input.TokenInput.SetStatusEventHandler(this.serviceBlock_SetStatus);
			// 
			// POSUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1736, 1175);
			this.Controls.Add(this.FormPanel);
			this.Controls.Add(this.OverLayPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Margin = new System.Windows.Forms.Padding(6);
			this.MinimumSize = new System.Drawing.Size(786, 717);
			this.Name = "POSUI";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "POSUI";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.POSUI_FormClosing);
			this.Load += new System.EventHandler(this.POSUI_Load);
			this.Shown += new System.EventHandler(this.POSUI_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.POSUI_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.POSUI_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.POSUI_KeyUp);
			this.ToolBar.ResumeLayout(false);
			this.ToolBar.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.MainPanel.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.pBottomToolBar.ResumeLayout(false);
			this.FormPanel.ResumeLayout(false);
			this.FormPanel.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
