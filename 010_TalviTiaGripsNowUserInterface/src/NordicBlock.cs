/*
 * Provides an amount-entry panel with up to four boxes, one per VAT rate, plus a detailed-amounts
 * grid bound to a DetailedAmountsList. N_LoadVATs assigns each rate from the first column data
 * source to a label and box pair and records the rate-to-box mapping. N_SetAmounts and
 * N_SetAmountsNordicGrid turn box and grid contents into the IDetailedAmounts list exposed by
 * N_GetNordicAmounts. Grid edits pass through CellValueChanged, which fills good data,
 * recalculates net, VAT and gross amounts from the edited value and the row's VAT rate, and raises
 * AmountChanged. EntriesValid checks the boxes first and then, when FormIsLoaded is set, every
 * grid row that carries an amount. The static FormIsLoaded and FormIsLoadedNordic flags, together
 * with the static amount boxes, are shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CyroNia.Library.Rounding;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;
using System.Reflection;
using log4net;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Implements IBlockControl. Simple amounts are typed into the four static NumericEdit boxes.
	/// Itemised amounts go into dgvDAmounts, whose panel is shown only when FormIsLoadedNordic is
	/// set and the grid is requested, either by options.ViewGrid or by the showGrid argument of
	/// N_LoadVATs.
	/// </summary>
	public class NordicBlock : UserControl, IBlockControl
	{
		/// <summary>
		/// Set by N_LoadVATs to the number of data items in the first column data source. It bounds
		/// the loops in N_LoadVATs and N_SetAmounts, which act on the first four rates only.
		/// </summary>
		private int ratesCount;
		/// <summary>
		/// Static, so one value is shared by all instances. Clear and EntriesValid touch the grid
		/// only while it is set.
		/// </summary>
		private static bool formIsLoaded;
		/// <summary>
		/// Reset to false at the start of each grid scan in EntriesValid. It is then set when any
		/// visible IsLuxury cell is checked.
		/// </summary>
		private bool containsLuxuryGoods;
		/// <summary>
		/// Set alongside containsLuxuryGoods in EntriesValid. An unchecked or null IsLuxury cell
		/// counts as standard.
		/// </summary>
		private bool containsStandardGoods;
		/// <summary>
		/// Maps each loaded rate value to its amount box. N_SetNordicAmounts looks boxes up by
		/// item.VATRate, and EntriesValid walks the map. Because Dictionary.Add throws on an
		/// existing key, two data items with equal values would make N_LoadVATs throw.
		/// </summary>
		private readonly Dictionary<Decimal, TextBox> vatRatesDecimal = new Dictionary<Decimal, TextBox>();
		/// <summary>
		/// Receives the label text ("&lt;rate&gt; %") of each rate that N_LoadVATs shows. Unlike
		/// vatRatesDecimal, it is not cleared at the start of that method.
		/// </summary>
		private readonly List<string> vatRatesList = new List<string>();
		/// <summary>
		/// Set through the Goods property, which puts a blank-description entry at index 0. The
		/// combo column, RowsAdded, ReadGoodDescriptions and ValidateCurrentCell all search this
		/// list.
		/// </summary>
		private List<IGood> goods;
		private CurrencyManager myCurrencyManager;
		/// <summary>
		/// Supplied by the public LoadOptions. While it is null most grid setup is skipped, and
		/// GridMaxRows returns -1.
		/// </summary>
		private GridOptionsType options;
		/// <summary>
		/// Re-entrancy guard. It is set while the handlers write cells themselves, so that
		/// CellValueChanged ignores those writes instead of recursing.
		/// </summary>
		private bool isSelfEditingCell;
		/// <summary>
		/// While true, RowsAdded stamps no defaults, CellEnter starts no edit, CellLeave commits
		/// nothing, CellValueChanged does nothing, Replace returns -1 and OnAmountChanged stays
		/// silent. The DetailedAmounts setter raises it around its bulk load; SurpressUpdate
		/// exposes it.
		/// </summary>
		private bool surpressdefault;
		/// <summary>
		/// Last list given to UpdateColumnDataSources. AddGoodDescription extends its
		/// GoodDescription entry with descriptions that arrive in loaded data.
		/// </summary>
		private List<ColumnDataSource> _cdsList = null;
		/// <summary>
		/// Result list of N_SetAmounts and N_SetAmountsNordicGrid. Each of them replaces it with a
		/// new list before filling it.
		/// </summary>
		private List<IDetailedAmounts> dAmounts = new List<IDetailedAmounts>();
		/// <summary>
		/// Selects which of the two duplicate checks CheckUniqueReceiptNumber runs.
		/// </summary>
		private bool valUniqueReceiptNumbers;
		/// <summary>
		/// When set, RowEnter copies the receipt number and date from the row above into blank
		/// cells.
		/// </summary>
		private bool preFillReceiptDetails;
		/// <summary>
		/// Chooses date-time formats instead of date formats for the ReceiptDate column. It also
		/// makes a receipt date mandatory in EntriesValid.
		/// </summary>
		private bool is24HourShop;
		/// <summary>
		/// Set when CellValidating rejects a date, so that the next CellEnter leaves the invalid
		/// colour in place instead of painting the cell mandatory.
		/// </summary>
		private bool dateError = false;
		/// <summary>
		/// Set by the public LoadOptions. The private LoadOptions, CalculateItemAmounts,
		/// AddReceiptBlockSearchResults and EntriesValid read desk, shop and UI options from it.
		/// </summary>
		private POSUI posui;

		/// <summary>
		/// Static and shared by all instances. It gates grid visibility in N_LoadVATs and in the
		/// DetailedAmounts property, and gates the grid part of EnableFields, DisableFields and
		/// N_SetAmounts.
		/// </summary>
		private static bool formIsLoadedNordic;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblEDandIssuingVat2;
		private System.Windows.Forms.Label lblEDandIssuingVat3;
		private System.Windows.Forms.Label lblEDandIssuingVat1;
		private System.Windows.Forms.Label lblEDandIssuingVat0;
		/// <summary>
		/// The four amount boxes are static, so the static getNordicAmount reads them without an
		/// instance. Each NordicBlock makes its own; the fields hold the newest block's.
		/// </summary>
		private static NumericEdit tbEDandIssuingCrossAmountVAT3 = new NumericEdit();
		private static NumericEdit tbEDandIssuingCrossAmountVAT1 = new NumericEdit();
		private static NumericEdit tbEDandIssuingCrossAmountVAT2 = new NumericEdit();
		private static NumericEdit tbEDandIssuingCrossAmountVAT0 = new NumericEdit();
		private System.Windows.Forms.GroupBox groupBoxBasicAmounts;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tblLayoutPanelNordicGrid;
		private System.Windows.Forms.GroupBox grAmounts;
		private System.Windows.Forms.BindingSource nordicdetailedAmountsListBindingSource;
		private GRDataGridView dgvDAmounts;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.DataGridViewTextBoxColumn PLU;
		private System.Windows.Forms.DataGridViewTextBoxColumn GoodDescription;
		private System.Windows.Forms.DataGridViewTextBoxColumn GoodDetailDescription;
		private System.Windows.Forms.DataGridViewTextBoxColumn GoodID;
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
		public TalviTia.GripsNow.UserInterface.Controls.ReceiptBlock ReceiptBlock;


        #region Nordic
        /// <summary>
        /// Builds the controls. Labels sit in column 0 and boxes in column 1 of tableLayoutPanel1,
        /// rows 0 to 3 in VAT0 to VAT3 order. All four boxes share one Leave handler, which tells
        /// them apart by sender. Every grid column starts hidden; the column options decide what is
        /// shown. The binding source starts with an empty DetailedAmountsList and AllowNew, so
        /// AddNew works from the first call. The static boxes are created again here, so the static
        /// fields point at this instance's boxes from now on.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblEDandIssuingVat2 = new System.Windows.Forms.Label();
            this.lblEDandIssuingVat3 = new System.Windows.Forms.Label();
            this.lblEDandIssuingVat1 = new System.Windows.Forms.Label();
            this.lblEDandIssuingVat0 = new System.Windows.Forms.Label();
            this.groupBoxBasicAmounts = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            tbEDandIssuingCrossAmountVAT0 = new NumericEdit();
            tbEDandIssuingCrossAmountVAT1 = new NumericEdit();
            tbEDandIssuingCrossAmountVAT2 = new NumericEdit();
            tbEDandIssuingCrossAmountVAT3 = new NumericEdit();
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grAmounts = new System.Windows.Forms.GroupBox();
            this.tblLayoutPanelNordicGrid = new System.Windows.Forms.TableLayoutPanel();
            this.dgvDAmounts = new TalviTia.GripsNow.UserInterface.GRDataGridView();
            this.PLU = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodDetailDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodID = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.nordicdetailedAmountsListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.ReceiptBlock = new TalviTia.GripsNow.UserInterface.Controls.ReceiptBlock();
            this.groupBoxBasicAmounts.SuspendLayout();
            this.grAmounts.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDAmounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nordicdetailedAmountsListBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblEDandIssuingVat2
            // 
            this.lblEDandIssuingVat2.AutoSize = true;
            this.lblEDandIssuingVat2.Location = new System.Drawing.Point(3, 52);
            this.lblEDandIssuingVat2.Name = "lblEDandIssuingVat2";
            this.lblEDandIssuingVat2.Size = new System.Drawing.Size(89, 13);
            this.lblEDandIssuingVat2.TabIndex = 80;
            this.lblEDandIssuingVat2.Text = "VAT Rate 20%";
            // 
            // lblEDandIssuingVat3
            // 
            this.lblEDandIssuingVat3.AutoSize = true;
            this.lblEDandIssuingVat3.Location = new System.Drawing.Point(3, 78);
            this.lblEDandIssuingVat3.Name = "lblEDandIssuingVat3";
            this.lblEDandIssuingVat3.Size = new System.Drawing.Size(89, 13);
            this.lblEDandIssuingVat3.TabIndex = 79;
            this.lblEDandIssuingVat3.Text = "VAT Rate 20%";
            // 
            // lblEDandIssuingVat1
            // 
            this.lblEDandIssuingVat1.AutoSize = true;
            this.lblEDandIssuingVat1.Location = new System.Drawing.Point(3, 26);
            this.lblEDandIssuingVat1.Name = "lblEDandIssuingVat1";
            this.lblEDandIssuingVat1.Size = new System.Drawing.Size(89, 13);
            this.lblEDandIssuingVat1.TabIndex = 78;
            this.lblEDandIssuingVat1.Text = "VAT Rate 20%";
            // 
            // lblEDandIssuingVat0
            // 
            this.lblEDandIssuingVat0.AutoSize = true;
            this.lblEDandIssuingVat0.Location = new System.Drawing.Point(3, 0);
            this.lblEDandIssuingVat0.Name = "lblEDandIssuingVat0";
            this.lblEDandIssuingVat0.Size = new System.Drawing.Size(89, 13);
            this.lblEDandIssuingVat0.TabIndex = 77;
            this.lblEDandIssuingVat0.Text = "VAT Rate 10%";
            // 
            // grAmounts
            // 
            this.grAmounts.Controls.Add(this.tableLayoutPanel1);
            this.grAmounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grAmounts.Location = new System.Drawing.Point(2, 2);
            this.grAmounts.Name = "grAmounts";
            this.grAmounts.Size = new System.Drawing.Size(597, 295);
            this.grAmounts.TabIndex = 3;
            this.grAmounts.TabStop = false;
            this.grAmounts.Text = UILocals.HeaderDetailedAmounts;
            //
            // groupBoxBasicAmounts
            //
            this.groupBoxBasicAmounts.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxBasicAmounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBasicAmounts.Location = new System.Drawing.Point(0, 0);
            this.groupBoxBasicAmounts.Name = "groupBoxBasicAmounts";
            this.groupBoxBasicAmounts.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxBasicAmounts.Size = new System.Drawing.Size(203, 145);
            this.groupBoxBasicAmounts.TabIndex = 4;
            this.groupBoxBasicAmounts.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(tbEDandIssuingCrossAmountVAT3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblEDandIssuingVat3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblEDandIssuingVat2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(tbEDandIssuingCrossAmountVAT2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(tbEDandIssuingCrossAmountVAT0, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblEDandIssuingVat1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(tbEDandIssuingCrossAmountVAT1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblEDandIssuingVat0, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(193, 122);
            this.tableLayoutPanel1.TabIndex = 81;
            // 
            // tbEDandIssuingCrossAmountVAT3
            // 
            tbEDandIssuingCrossAmountVAT3.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            tbEDandIssuingCrossAmountVAT3.Dock = System.Windows.Forms.DockStyle.Fill;
            tbEDandIssuingCrossAmountVAT3.DoubleValue = 0D;
            tbEDandIssuingCrossAmountVAT3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            tbEDandIssuingCrossAmountVAT3.IntValue = 0;
            tbEDandIssuingCrossAmountVAT3.Location = new System.Drawing.Point(98, 81);
            tbEDandIssuingCrossAmountVAT3.Name = "tbEDandIssuingCrossAmountVAT3";
            tbEDandIssuingCrossAmountVAT3.Size = new System.Drawing.Size(92, 20);
            tbEDandIssuingCrossAmountVAT3.TabIndex = 13;
            tbEDandIssuingCrossAmountVAT3.Text = "0";
            tbEDandIssuingCrossAmountVAT3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbEDandIssuingCrossAmountVAT3.TextFormat = "";
            tbEDandIssuingCrossAmountVAT3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbEDandIssuingCrossAmountVAT3_KeyDown);
            tbEDandIssuingCrossAmountVAT3.Leave += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT0_Leave);
            tbEDandIssuingCrossAmountVAT3.Enter += new System.EventHandler(this.ValidationControl_Enter);
            tbEDandIssuingCrossAmountVAT3.Click += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT3_Click);
            // 
            // tbEDandIssuingCrossAmountVAT2
            // 
            tbEDandIssuingCrossAmountVAT2.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            tbEDandIssuingCrossAmountVAT2.Dock = System.Windows.Forms.DockStyle.Fill;
            tbEDandIssuingCrossAmountVAT2.DoubleValue = 0D;
            tbEDandIssuingCrossAmountVAT2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            tbEDandIssuingCrossAmountVAT2.IntValue = 0;
            tbEDandIssuingCrossAmountVAT2.Location = new System.Drawing.Point(98, 55);
            tbEDandIssuingCrossAmountVAT2.Name = "tbEDandIssuingCrossAmountVAT2";
            tbEDandIssuingCrossAmountVAT2.Size = new System.Drawing.Size(92, 20);
            tbEDandIssuingCrossAmountVAT2.TabIndex = 12;
            tbEDandIssuingCrossAmountVAT2.Text = "0";
            tbEDandIssuingCrossAmountVAT2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbEDandIssuingCrossAmountVAT2.TextFormat = "";
            tbEDandIssuingCrossAmountVAT2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbEDandIssuingCrossAmountVAT2_KeyDown);
            tbEDandIssuingCrossAmountVAT2.Leave += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT0_Leave);
            tbEDandIssuingCrossAmountVAT2.Enter += new System.EventHandler(this.ValidationControl_Enter);
            tbEDandIssuingCrossAmountVAT2.Click += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT2_Click);
            // 
            // tbEDandIssuingCrossAmountVAT0
            // 
            tbEDandIssuingCrossAmountVAT0.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            tbEDandIssuingCrossAmountVAT0.Dock = System.Windows.Forms.DockStyle.Fill;
            tbEDandIssuingCrossAmountVAT0.DoubleValue = 0D;
            tbEDandIssuingCrossAmountVAT0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            tbEDandIssuingCrossAmountVAT0.IntValue = 0;
            tbEDandIssuingCrossAmountVAT0.Location = new System.Drawing.Point(98, 3);
            tbEDandIssuingCrossAmountVAT0.Name = "tbEDandIssuingCrossAmountVAT0";
            tbEDandIssuingCrossAmountVAT0.Size = new System.Drawing.Size(92, 20);
            tbEDandIssuingCrossAmountVAT0.TabIndex = 10;
            tbEDandIssuingCrossAmountVAT0.Text = "0";
            tbEDandIssuingCrossAmountVAT0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbEDandIssuingCrossAmountVAT0.TextFormat = "";
            tbEDandIssuingCrossAmountVAT0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbEDandIssuingCrossAmountVAT0_KeyDown);
            tbEDandIssuingCrossAmountVAT0.Leave += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT0_Leave);
            tbEDandIssuingCrossAmountVAT0.Enter += new System.EventHandler(this.ValidationControl_Enter);
            tbEDandIssuingCrossAmountVAT0.Click += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT0_Click);
            // 
            // tbEDandIssuingCrossAmountVAT1
            // 
            tbEDandIssuingCrossAmountVAT1.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            tbEDandIssuingCrossAmountVAT1.Dock = System.Windows.Forms.DockStyle.Fill;
            tbEDandIssuingCrossAmountVAT1.DoubleValue = 0D;
            tbEDandIssuingCrossAmountVAT1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            tbEDandIssuingCrossAmountVAT1.IntValue = 0;
            tbEDandIssuingCrossAmountVAT1.Location = new System.Drawing.Point(98, 29);
            tbEDandIssuingCrossAmountVAT1.Name = "tbEDandIssuingCrossAmountVAT1";
            tbEDandIssuingCrossAmountVAT1.Size = new System.Drawing.Size(92, 20);
            tbEDandIssuingCrossAmountVAT1.TabIndex = 11;
            tbEDandIssuingCrossAmountVAT1.Text = "0";
            tbEDandIssuingCrossAmountVAT1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbEDandIssuingCrossAmountVAT1.TextFormat = "";
            tbEDandIssuingCrossAmountVAT1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbEDandIssuingCrossAmountVAT1_KeyDown);
            tbEDandIssuingCrossAmountVAT1.Leave += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT0_Leave);
            tbEDandIssuingCrossAmountVAT1.Enter += new System.EventHandler(this.ValidationControl_Enter);
            tbEDandIssuingCrossAmountVAT1.Click += new System.EventHandler(this.tbEDandIssuingCrossAmountVAT1_Click);
            // 
            // tblLayoutPanelNordicGrid
            // 
            this.tblLayoutPanelNordicGrid.ColumnCount = 2;
            this.tblLayoutPanelNordicGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayoutPanelNordicGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayoutPanelNordicGrid.Controls.Add(this.ReceiptBlock, 0, 0);
            this.tblLayoutPanelNordicGrid.Controls.Add(this.dgvDAmounts, 0, 1);
            this.tblLayoutPanelNordicGrid.Controls.Add(this.button1, 1, 2);
            this.tblLayoutPanelNordicGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.tblLayoutPanelNordicGrid.Location = new System.Drawing.Point(0, 0);
            this.tblLayoutPanelNordicGrid.Name = "tableLayoutPanel2";
            this.tblLayoutPanelNordicGrid.Padding = new System.Windows.Forms.Padding(0);
            this.tblLayoutPanelNordicGrid.RowCount = 2;
            this.tblLayoutPanelNordicGrid.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayoutPanelNordicGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayoutPanelNordicGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblLayoutPanelNordicGrid.Size = new System.Drawing.Size(694, 180);
            this.tblLayoutPanelNordicGrid.Visible = false;
            this.tblLayoutPanelNordicGrid.TabIndex = 82;
            // 
            // dgvDAmounts
            // 
            this.dgvDAmounts.AllowUserToAddRows = false;
            this.dgvDAmounts.AllowUserToDeleteRows = false;
            this.dgvDAmounts.AutoGenerateColumns = false;
            this.dgvDAmounts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDAmounts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDAmounts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDAmounts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PLU,
            this.GoodDescription,
            this.GoodDetailDescription,
            this.GoodID,
            this.GrossAmount,
            this.NetAmount,
            this.VATRate,
            this.Quantity,
            this.ReceiptDate,
            this.ReceiptNumber,
            this.VATAmount,
            this.IsLuxury,
            this.GoodDescriptionCB,
            this.Refundable,
            this.DeleteRow});
            this.tableLayoutPanel1.SetColumnSpan(this.dgvDAmounts, 2);
            this.dgvDAmounts.Cursor = System.Windows.Forms.Cursors.Default;
            this.dgvDAmounts.DataSource = this.nordicdetailedAmountsListBindingSource;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDAmounts.DefaultCellStyle = dataGridViewCellStyle3;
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
            this.dgvDAmounts.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(dgvAmounts_DataError);
            this.dgvDAmounts.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellEnter);
            this.dgvDAmounts.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvDAmounts_CellPainting);
            this.dgvDAmounts.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_RowEnter);
            this.dgvDAmounts.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvDAmounts_CellValidating);
            this.dgvDAmounts.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvDAmounts_CellFormatting);
            this.dgvDAmounts.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellContentClick);
            this.dgvDAmounts.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDAmounts_CellContentDoubleClick);
            this.dgvDAmounts.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvDAmounts_CellParsing);
            // 
            // nordicdetailedAmountsListBindingSource
            // 
            this.nordicdetailedAmountsListBindingSource.DataSource = new TalviTia.GripsNow.UserInterface.DetailedAmountsList(0);
            this.nordicdetailedAmountsListBindingSource.AllowNew = true;
            this.nordicdetailedAmountsListBindingSource.DataError += new BindingManagerDataErrorEventHandler(nordicdetailedAmountsListBindingSource_DataError);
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
            this.GoodDescriptionCB.CellTemplate.Value = string.Empty;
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
            // DeleteRow
            // 
            this.DeleteRow.HeaderText = "DeleteRow";
            this.DeleteRow.Name = "DeleteRow";
            this.DeleteRow.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DeleteRow.Visible = false;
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
            this.ReceiptBlock.TabIndex = 2;
            this.ReceiptBlock.Visible = false;
            this.ReceiptBlock.ReceiptSearchRequest += new TalviTia.GripsNow.UserInterface.Controls.ReceiptRequestEventHandler(ReceiptBlock_ReceiptBlockRequest);
            // 
            // NordicBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxBasicAmounts);
            this.Controls.Add(this.tblLayoutPanelNordicGrid);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "NordicBlock";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Size = new System.Drawing.Size(203, 145);
            this.grAmounts.ResumeLayout(false);
            this.groupBoxBasicAmounts.ResumeLayout(false);
            this.tblLayoutPanelNordicGrid.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDAmounts)).EndInit();
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nordicdetailedAmountsListBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// components owns the binding source, which was created with it. Child controls are
        /// disposed by base.Dispose.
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

#region Properties
		/// <summary>
		/// Raised through OnAmountChanged, except in AddReceiptBlockSearchResults, which invokes it
		/// directly.
		/// </summary>
		public event AmountChangedEventHandler AmountChanged;
		public event ReceiptRequestEventHandler ReceiptBlockRequest;
		/// <summary>
		/// Starts as an empty delegate, so it can be invoked without a null check; the InvalidEntry
		/// accessors add to it and remove from it.
		/// </summary>
		private EventHandler<InvalidEntryEventArgs> invalidEntry = delegate { };
		/// <summary>
		/// N_SetAmounts reads the VAT rate back from this label by removing " %" and converting the
		/// rest. Text set here must keep that "&lt;number&gt; %" form, or that case fails to
		/// convert.
		/// </summary>
		public void N_SetLblEDandIssuingVat0Text(string value)
		{
			lblEDandIssuingVat0.Text = value;
		}

		public event EventHandler<InvalidEntryEventArgs> InvalidEntry
		{
			add { invalidEntry += value; }
			remove { invalidEntry -= value; }
		}

		/// <summary>
		/// Exposes dgvDAmounts. The handlers below use Grid and dgvDAmounts interchangeably.
		/// </summary>
		[Category("GripsProperties")]
		public DataGridView Grid
		{
			get { return dgvDAmounts; }
		}
		public static bool FormIsLoaded
		{
			get { return formIsLoaded; }
			set { formIsLoaded = value; }
		}

		public static bool FormIsLoadedNordic
		{
			get { return formIsLoadedNordic; }
			set { formIsLoadedNordic = value; }
		}

		/// <summary>
		/// With no options this is -1, so the row-filling loop in Clear adds nothing.
		/// </summary>
		public int GridMaxRows
		{
			get { return options != null ? options.MaxRows : -1; }
		}

		/// <summary>
		/// Raised with an empty string to clear a message shown earlier, and with localized text to
		/// report a problem.
		/// </summary>
		public event EventHandler<UserNotificationEventArgs> UserNotification;
		protected readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// InitializeComponent must run first, because it creates the static boxes that the
		/// following lines blank and set to the "n" format.
		/// </summary>
		public NordicBlock()
		{
			InitializeComponent();
			tbEDandIssuingCrossAmountVAT0.Text = "";
			tbEDandIssuingCrossAmountVAT1.Text = "";
			tbEDandIssuingCrossAmountVAT2.Text = "";
			tbEDandIssuingCrossAmountVAT3.Text = "";
			tbEDandIssuingCrossAmountVAT0.TextFormat = "n";
			tbEDandIssuingCrossAmountVAT1.TextFormat = "n";
			tbEDandIssuingCrossAmountVAT2.TextFormat = "n";
			tbEDandIssuingCrossAmountVAT3.TextFormat = "n";
			oldValues.Clear();
			dgvDAmounts.AutoGenerateColumns = false;

			// The currency manager is taken once from the binding source created in
			// InitializeComponent.
			if (nordicdetailedAmountsListBindingSource != null)
			{
				myCurrencyManager = (CurrencyManager)nordicdetailedAmountsListBindingSource.CurrencyManager;
			}

			// Column headers and the button caption are set from UILocals.
			ResetUI();
		}

		#region Methods Private
		/// <summary>
		/// Only the text columns get headers here. GoodDescriptionCB copies its header from
		/// GoodDescription in CheckPLUVisibility.
		/// </summary>
		public void ResetUI()
		{
			GoodDescription.HeaderText = UILocals.colGoodDescription;
			GoodDetailDescription.HeaderText = UILocals.colGoodDetailDescription;
			GoodID.HeaderText = UILocals.colGoodID;
			GrossAmount.HeaderText = UILocals.colGrossAmount;
			NetAmount.HeaderText = UILocals.colNetAmount;
			PLU.HeaderText = UILocals.colPLU;
			Quantity.HeaderText = UILocals.colQuantity;
			ReceiptDate.HeaderText = UILocals.colReceiptDate;
			ReceiptNumber.HeaderText = UILocals.colReceiptNumber;
			VATAmount.HeaderText = UILocals.colVATAmount;
			VATRate.HeaderText = UILocals.colVATRate;
			Refundable.HeaderText = UILocals.colRefundable;
			DeleteRow.HeaderText = UILocals.colDeleteRow;
			IsLuxury.HeaderText = UILocals.colIsLuxury;
			button1.Text = UILocals.BtnAddRow;
		}

		public void SetMinHeigth()
		{
		}
#endregion

		#region IGlobalBlock Members
		/// <summary>
		/// The caption of the amounts group box.
		/// </summary>
		[Category("GripsProperties")]
		public string Title
		{
			get { return groupBoxBasicAmounts.Text; }
			set { groupBoxBasicAmounts.Text = value; }
		}

		/// <summary>
		/// Returns the live list, not a copy. N_SetAmounts first replaces dAmounts and then appends
		/// through this property, so callers should read it after that call.
		/// </summary>
		public List<IDetailedAmounts> N_GetNordicAmounts
		{
			get { return dAmounts; }
		}

		/// <summary>
		/// Read-only here; it changes only in N_LoadVATs.
		/// </summary>
		public int RatesCount
		{
			get { return ratesCount; }
		}


		public bool DisplayAddRowButton
		{
			get { return button1.Visible; }
			set { button1.Visible = value; }
		}

		/// <summary>
		/// The setter changes the caller's list. When the first good has a non-empty description, a
		/// new Good with an empty description is inserted at index 0. For example, ["Shoes"]
		/// becomes ["", "Shoes"], and passing that list in again adds nothing more.
		/// CheckPLUVisibility then rebuilds the PLU and description columns for the new list.
		/// </summary>
		public List<IGood> Goods
		{
			get { return goods; }
			set
			{
				goods = value;
				if (!Equals(goods, null) && goods.Count > 0 && goods[0].Description != string.Empty)
				{
					goods.Insert(0, new Good());

					goods[0].Description = string.Empty;
				}

				CheckPLUVisibility();
			}
		}

		/// <summary>
		/// Exposes surpressdefault. Setting it to true mutes the grid handlers and AmountChanged
		/// until it is cleared.
		/// </summary>
		public bool SurpressUpdate
		{
			get { return surpressdefault; }
			set { surpressdefault = value; }
		}

		/// <summary>
		/// Shows or hides all four pairs regardless of RatesCount, so it can show pairs that
		/// N_LoadVATs hid.
		/// </summary>
		public void N_VisibleFields(bool value)
		{
			lblEDandIssuingVat0.Visible = value;
			lblEDandIssuingVat1.Visible = value;
			lblEDandIssuingVat2.Visible = value;
			lblEDandIssuingVat3.Visible = value;
			tbEDandIssuingCrossAmountVAT0.Visible = value;
			tbEDandIssuingCrossAmountVAT2.Visible = value;
			tbEDandIssuingCrossAmountVAT3.Visible = value;
			tbEDandIssuingCrossAmountVAT1.Visible = value;
		}

		/// <summary>
		/// The boxes are always enabled. The grid becomes editable, with the mandatory colour, only
		/// when FormIsLoadedNordic is set.
		/// </summary>
		public void EnableFields()
		{
			tbEDandIssuingCrossAmountVAT0.Enabled = true;
			tbEDandIssuingCrossAmountVAT2.Enabled = true;
			tbEDandIssuingCrossAmountVAT3.Enabled = true;
			tbEDandIssuingCrossAmountVAT1.Enabled = true;
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT0);
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT2);
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT3);
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT1);
			if (FormIsLoadedNordic)
			{
				dgvDAmounts.ReadOnly = false;
				FieldColors.SetMandatoryColor(dgvDAmounts.DefaultCellStyle);
				dgvDAmounts.Refresh();
				button1.Enabled = true;
			}
		}

		/// <summary>
		/// Clearing CurrentCell ends any edit in progress before the grid turns read-only.
		/// </summary>
		public void DisableFields()
		{
			tbEDandIssuingCrossAmountVAT0.Enabled = false;
			tbEDandIssuingCrossAmountVAT2.Enabled = false;
			tbEDandIssuingCrossAmountVAT3.Enabled = false;
			tbEDandIssuingCrossAmountVAT1.Enabled = false;
			FieldColors.SetDisabledColor(tbEDandIssuingCrossAmountVAT0);
			FieldColors.SetDisabledColor(tbEDandIssuingCrossAmountVAT2);
			FieldColors.SetDisabledColor(tbEDandIssuingCrossAmountVAT3);
			FieldColors.SetDisabledColor(tbEDandIssuingCrossAmountVAT1);
			if (FormIsLoadedNordic)
			{
				dgvDAmounts.ReadOnly = true;
				FieldColors.SetDisabledColor(dgvDAmounts.DefaultCellStyle);
				dgvDAmounts.CurrentCell = null;
				dgvDAmounts.Refresh();
				button1.Enabled = false;
			}
		}


		/// <summary>
		/// Created or emptied in Clear when FormIsLoaded is set. AddReceiptBlockSearchResults calls
		/// Exists on it, so it relies on that call having created the list.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<DetailedAmounts> ReceiptBlockSearchResults { get; set; }

		/// <summary>
		/// Empties the boxes and forgets their last values, so the next Leave of a box counts any
		/// text as a change. With FormIsLoaded set, it also resets the grid panel height to 138 and
		/// empties the binding source. It then tries to add GridMaxRows blank rows; for example,
		/// MaxRows 5 gives five rows, each numbered and defaulted by RowsAdded. Errors from Clear
		/// and AddNew are ignored.
		/// </summary>
		public void Clear()
		{
			tbEDandIssuingCrossAmountVAT0.Clear();
			tbEDandIssuingCrossAmountVAT2.Clear();
			tbEDandIssuingCrossAmountVAT3.Clear();
			tbEDandIssuingCrossAmountVAT1.Clear();
			oldValues.Clear();
			if (FormIsLoaded)
			{
				tblLayoutPanelNordicGrid.Size = new Size(tblLayoutPanelNordicGrid.Size.Width, 138);

				// The binding source is emptied only when it holds a DetailedAmountsList.
				if (!Equals(nordicdetailedAmountsListBindingSource.DataSource, null) &&
				    nordicdetailedAmountsListBindingSource.DataSource.GetType().Equals(typeof (DetailedAmountsList)))
				{
					try
					{
						nordicdetailedAmountsListBindingSource.Clear();
					}
					catch
					{
					}
				}
				for (int i = 0; i < GridMaxRows; i++)
				{
					try
					{
						nordicdetailedAmountsListBindingSource.AddNew();
					}
					catch
					{
					}
				}
				// Drops the current cell and scrolls back to the first row, so no cell starts in
				// edit mode.
				dgvDAmounts.CurrentCell = null;
				if (dgvDAmounts.DisplayedRowCount(false) > 0)
				{
					dgvDAmounts.FirstDisplayedScrollingRowIndex = 0;
				}

				if (ReceiptBlockSearchResults == null)
				{
					ReceiptBlockSearchResults = new List<DetailedAmounts>();
				}
				else
				{
					ReceiptBlockSearchResults.Clear();
				}
			}
		}

		/// <summary>
		/// Does nothing beyond storing posui when Options is null. The InvalidEntry handler is
		/// removed before it is added, so repeated calls leave one subscription. The ReceiptDate
		/// column gets the date-time format for 24-hour shops and the date format otherwise.
		/// CurrencyFormat is applied last, and its setter ignores an unchanged value.
		/// </summary>
		public void LoadOptions(POSUI posui, GridOptionsType Options, bool valUniqueReceiptNumbers, bool preFillReceiptDetails, bool is24HourShop, string currencyFormat)
		{
			this.posui = posui;
			if (!Equals(Options, null))
			{
				options = Options;

				try
				{
					options.ColumnOptionsCollection.InvalidEntry -= OnInvalidEntry;
				}
				catch
				{
				}

				options.ColumnOptionsCollection.InvalidEntry += OnInvalidEntry;
				LoadOptions();
				LoadOptions();
				this.valUniqueReceiptNumbers = valUniqueReceiptNumbers;
				this.preFillReceiptDetails = preFillReceiptDetails;
				this.is24HourShop = is24HourShop;
				if (is24HourShop)
				{
					dgvDAmounts.Columns[ReceiptDate.Name].DefaultCellStyle.Format = UILocals.DateTimeFormat;
				}
				else
				{
					dgvDAmounts.Columns[ReceiptDate.Name].DefaultCellStyle.Format = UILocals.DateFormat;
				}

				this.CurrencyFormat = currencyFormat;
			}
		}

		/// <summary>
		/// Applies the column options to the grid inside SuspendLayout and ResumeLayout. It gives
		/// GoodDescriptionCB the width of GoodDescription, applies MaxRows when specified, and
		/// reconfigures the PLU and description columns. It stamps default values onto existing
		/// rows, shows the detail description column when the desk asks for it, and finally sets
		/// column widths.
		/// </summary>
		private void LoadOptions()
		{
			dgvDAmounts.SuspendLayout();

			if (!Equals(options, null))
			{
				options.ColumnOptionsCollection.SetGridOptions(dgvDAmounts);
					GoodDescriptionCB.Width = dgvDAmounts.Columns[GoodDescription.Name].Width;

				if (options.MaxRowsSpecified)
				{
					dgvDAmounts.MaxRows = options.MaxRows;
				}

				CheckPLUVisibility();

				for (int i = 0; i < dgvDAmounts.Rows.Count; i++)
				{
					options.ColumnOptionsCollection.SetDefaultValues(dgvDAmounts.Rows[i], dgvDAmounts);
				}
				// posui must already be set; the public LoadOptions assigns it before calling
				// here.
				if (posui.DeskInfo.DetailDescriptionVisible)
					dgvDAmounts.Columns[GoodDetailDescription.Name].Visible = true;

				options.ColumnOptionsCollection.SetColumnWidths(dgvDAmounts);
			}
			dgvDAmounts.ResumeLayout(true);
		}

		/// <summary>
		/// Relays the column option collection's InvalidEntry to this control's subscribers, with
		/// the original sender.
		/// </summary>
		public void OnInvalidEntry(object sender, InvalidEntryEventArgs e)
		{
			invalidEntry(sender, e);
		}

		/// <summary>
		/// Reading the property also updates the grid panel's visibility, so the getter has a side
		/// effect. The setter replaces the grid contents while surpressdefault is true. In that
		/// time new rows get no defaults and no AmountChanged is raised.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DetailedAmountsList DetailedAmounts
		{
			get
			{
				if (!Equals(options, null))
				{
					tblLayoutPanelNordicGrid.Visible = FormIsLoadedNordic && options.ViewGrid;
				}
				return nordicdetailedAmountsListBindingSource.DataSource as DetailedAmountsList;
			}
			set
			{
				nordicdetailedAmountsListBindingSource.Clear();
				surpressdefault = true;
				// Each item's description is first added to the GoodDescription data source, so
				// the combo can display it.
				foreach (DetailedAmounts item in value)
				{
					AddGoodDescription(item);

					// Items with no receipt number, description or product code are dropped. Blank
					// placeholder rows such as those made by Clear are therefore not carried over.
					if (!Equals(item.ReceiptNumber, null)
							|| !Equals(item.GoodDescription, null) || !Equals(item.ProductCode, null))
						nordicdetailedAmountsListBindingSource.Add(item);
				}
				surpressdefault = false;

				if (!Equals(options, null))
				{
					tblLayoutPanelNordicGrid.Visible = FormIsLoadedNordic && options.ViewGrid;
				}
			}
		}

		/// <summary>
		/// Does nothing for a blank description or before UpdateColumnDataSources has stored a
		/// list. A new description is appended as a data item whose text and value are both the
		/// description. The data source is re-applied when the "GoodDescription" column is a combo
		/// column.
		/// </summary>
		private void AddGoodDescription(DetailedAmounts detAm)
		{
			if (string.IsNullOrEmpty(detAm.GoodDescription)) return;
			if (_cdsList == null) return;

			foreach (ColumnDataSource cds in _cdsList)
			{
				if (((ColumnName)cds.ColumnName).Equals(ColumnName.GoodDescription))
				{
					List<DataItem> dataItems = cds.DataItems;
					if (!dataItems.Exists(di => detAm.GoodDescription.Equals(di.Text)))
					{
						cds.DataItems.Add(new DataItem(detAm.GoodDescription, detAm.GoodDescription));
						DataGridViewColumn dgcol = dgvDAmounts.Columns["GoodDescription"];
						DataGridViewComboBoxColumn cbo = dgcol as DataGridViewComboBoxColumn;
						if (!Equals(cbo, null))
						{
							cds.SetColumnDataSource(cbo);
						}
					}
				}
			}
		}

		/// <summary>
		/// GoodDescriptionCB starts hidden, and the rest runs only with a non-empty goods list and
		/// options. PLU is shown unless its option explicitly sets Visible to false. If the
		/// description option asks for a TextBox column the method stops there. Otherwise the combo
		/// takes the text column's position, header and width, binds to goods by Description, and
		/// replaces the text column. Both columns are bound to the same "GoodDescription" property.
		/// </summary>
		private void CheckPLUVisibility()
		{
			GoodDescriptionCB.Visible = false;
			if (!Equals(goods, null) && goods.Count > 0 && !Equals(options, null))
			{
				if (!Equals(PLU, null))
				{
					PLU.Visible = false;
					bool bIsFalse = false;
					GridColumnOptionType gotGridColumnOption = options.ColumnOptionsCollection.GetOptionsFor(ColumnName.PLU);
					if (!Equals(gotGridColumnOption, null))
						bIsFalse = gotGridColumnOption.VisibleSpecified && !gotGridColumnOption.Visible;
					if (!bIsFalse)
						PLU.Visible = true;
				}

				if (!Equals(GoodDescriptionCB, null))
				{
					DataGridViewColumn dgcol = dgvDAmounts.Columns[GoodDescription.Name];
					GridColumnOptionType columnOptionType = options.ColumnOptionsCollection.GetOptionsFor(ColumnName.GoodDescription);
					if (!Equals(dgcol, null))
					{
						if (!Equals(columnOptionType, null) && columnOptionType.ColumnTypeSpecified &&
						    columnOptionType.ColumnType == ColumnType.TextBox)
						{
							return;
						}

						GoodDescriptionCB.DisplayIndex = dgcol.DisplayIndex;
						GoodDescriptionCB.HeaderText = dgcol.HeaderText;
						GoodDescriptionCB.Width = dgcol.Width;
						GoodDescriptionCB.DataSource = goods;
						GoodDescriptionCB.DisplayMember = "Description";
						GoodDescriptionCB.ValueMember = "Description";
						GoodDescriptionCB.CellTemplate.Value = goods[0].Description;
						GoodDescriptionCB.DefaultCellStyle.NullValue = string.Empty;
						GoodDescriptionCB.CellTemplate.Value = string.Empty;
						dgcol.Visible = false;
						GoodDescriptionCB.Visible = true;
					}
				}
			}
		}

		#region Events
		/// <summary>
		/// Lets pending window messages run before AddNew. The new row is then numbered and
		/// defaulted by RowsAdded.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			Application.DoEvents();
			nordicdetailedAmountsListBindingSource.AddNew();
		}
		
		/// <summary>
		/// Binding errors are absorbed here and not reported.
		/// </summary>
		private void nordicdetailedAmountsListBindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
		{
			e.ToString();
		}

		/// <summary>
		/// A click in the delete column removes the row, after a yes/no prompt when
		/// DetailedAmountsBlock.DeleteConfirmation is true. The prompt shows the 1-based row
		/// number, so row index 2 appears as row 3.
		/// </summary>
		private void dgvDAmounts_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex > -1)
			{
				if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(DeleteRow.Name) && e.RowIndex > -1)
				{
					if (DetailedAmountsBlock.DeleteConfirmation.GetValueOrDefault() && DetailedAmountsBlock.DeleteConfirmation.HasValue)
					{
						YesNoMessageBox yesNoMessageBox = new YesNoMessageBox
						{
							Text = UILocals.MsgCaptionConfirmation,
							Content =
							{
								Text = string.Format(UILocals.MsgDeleteRowMsgBox, e.RowIndex + 1)
							}
						};

						if (yesNoMessageBox.ShowDialog() == DialogResult.Yes)
							DeleteRowEntry(e);
					}
					else
					{
						DeleteRowEntry(e);
					}
				}
				// A checkbox change stays in edit until committed. EndEdit commits it at once, so
				// CellValueChanged and AmountChanged follow the click.
				if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(Refundable.Name))
				{
					dgvDAmounts.EndEdit();
				}
			}
		}

		/// <summary>
		/// Removing the grid row also removes its bound item. Headers are then renumbered so they
		/// stay consecutive, and totals are refreshed through AmountChanged.
		/// </summary>
		private void DeleteRowEntry(DataGridViewCellEventArgs e)
		{
			dgvDAmounts.Rows.RemoveAt(e.RowIndex);
			UpdateRowHeaders();
			OnAmountChanged();
		}

		/// <summary>
		/// Numbers rows from 1 in grid order. For example, deleting the second of three rows leaves
		/// headers 1 and 2.
		/// </summary>
		public void UpdateRowHeaders()
		{
			int i = 1;
			foreach (DataGridViewRow row in dgvDAmounts.Rows)
			{
				row.HeaderCell.Value = (i++).ToString();
			}
		}

		/// <summary>
		/// Double-clicks on the Refundable checkbox are committed the same way as single clicks.
		/// </summary>
		private void dgvDAmounts_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex > -1 && dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(Refundable.Name))
			{
				dgvDAmounts.EndEdit();
			}
		}


		/// <summary>
		/// Empty text in the Quantity cell is stored as 0, and empty text in ReceiptDate as
		/// DateTime.MinValue, so clearing a cell never fails type conversion.
		/// </summary>
		private void dgvDAmounts_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(Quantity.Name) && !Equals(e, null) && !Equals(e.Value, null) &&
			    string.IsNullOrEmpty(e.Value.ToString()))
			{
				e.Value = 0;
				e.ParsingApplied = true;
			}

			if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(ReceiptDate.Name) && !Equals(e, null) && !Equals(e.Value, null) &&
			    string.IsNullOrEmpty(e.Value.ToString()))
			{
				e.Value = DateTime.MinValue;
				e.ParsingApplied = true;
			}
		}

		/// <summary>
		/// DateTime.MinValue is the "no date" marker used by parsing, DataError and RowEnter. Here
		/// it, null and DBNull are shown as an empty cell.
		/// </summary>
		private void dgvDAmounts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(ReceiptDate.Name))
			{
				if (Equals(e.Value, null) || DBNull.Value.Equals(e.Value))
				{
					e.Value = null;
					e.FormattingApplied = true;
				}
				else if (((DateTime) e.Value).Equals(DateTime.MinValue))
				{
					e.Value = null;
					e.FormattingApplied = true;
				}
			}
		}

		/// <summary>
		/// Checks the current cell rather than e.ColumnIndex. Leaving the combo column restores the
		/// IsLuxury cell colour. A non-empty ReceiptDate must match one of the '|'-separated
		/// formats in UILocals: date-time formats for 24-hour shops, date formats otherwise. On
		/// failure the cell is coloured invalid, the user is told the expected format, and e.Cancel
		/// keeps focus in the cell. Empty text passes without parsing.
		/// </summary>
		private void dgvDAmounts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			dateError = false;
			if (dgvDAmounts.CurrentCell.OwningColumn.Name.Equals(GoodDescriptionCB.Name))
			{
				FieldColors.SetMandatoryColor(dgvDAmounts.CurrentRow.Cells[IsLuxury.Name].Style);
			}

			if (dgvDAmounts.CurrentCell.OwningColumn.Name.Equals(ReceiptDate.Name))
			{
				OnUserNotification(string.Empty);
				if (!string.IsNullOrEmpty((string)e.FormattedValue))
				{

					DateTime dt;
					if (is24HourShop)
					{
						// A null provider makes TryParseExact use the current culture.
						if (!DateTime.TryParseExact(e.FormattedValue.ToString(), UILocals.DateTimeValidations.Split('|'), null,
							DateTimeStyles.RoundtripKind, out dt))
						{
							FieldColors.SetInvalidColor(dgvDAmounts.CurrentCell.Style);
							dgvDAmounts.Update();
							OnUserNotification(string.Format(UILocals.InvalidDate, UILocals.DateTimeFormat));
							e.Cancel = true;
							dateError = true;
							return;
						}

						// The parsed DateTime is written back, so the cell holds a typed date
						// rather than the entered text.
						dgvDAmounts.CurrentCell.Value = dt;
						FieldColors.SetMandatoryColor(dgvDAmounts.CurrentCell.Style);
					}
					else
					{
						if (!DateTime.TryParseExact(e.FormattedValue.ToString(), UILocals.DateValidations.Split('|'), null,
							DateTimeStyles.RoundtripKind, out dt))
						{
							FieldColors.SetInvalidColor(dgvDAmounts.CurrentCell.Style);
							dgvDAmounts.Update();
							OnUserNotification(string.Format(UILocals.InvalidDate, UILocals.DateFormat));
							e.Cancel = true;
							dateError = true;
							return;
						}

						dgvDAmounts.CurrentCell.Value = dt;
						FieldColors.SetMandatoryColor(dgvDAmounts.CurrentCell.Style);
					}
				}
			}
		}

		public bool ContainsLuxuryGoods
		{
			get { return containsLuxuryGoods; }
			set { containsLuxuryGoods = value; }
		}

		public bool ContainsStandardGoods
		{
			get { return containsStandardGoods; }
			set { containsStandardGoods = value; }
		}
		/// <summary>
		/// Skips raising when nobody has subscribed.
		/// </summary>
		private void OnUserNotification(string text)
		{
			if (!Equals(UserNotification, null))
			{
				UserNotification(this, new UserNotificationEventArgs(text));
			}
		}

		/// <summary>
		/// Needs preFillReceiptDetails, a row above the entered one, and a receipt number in that
		/// row. Only blank cells are filled: for the number, null, DBNull or an empty string; for
		/// the date, null, DBNull or DateTime.MinValue. For example, if row 0 holds "A12" with a
		/// date, entering an empty row 1 copies both. isSelfEditingCell keeps these writes out of
		/// CellValueChanged.
		/// </summary>
		private void dgvDAmounts_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex > 0 && preFillReceiptDetails)
			{
				object receiptNumber = dgvDAmounts.Rows[e.RowIndex - 1].Cells[ReceiptNumber.Name].Value;
				object receiptDate = dgvDAmounts.Rows[e.RowIndex - 1].Cells[ReceiptDate.Name].Value;
				if (!Equals(receiptNumber, null))
				{
					isSelfEditingCell = true;

					if (Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value, null)
					    || DBNull.Value.Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value)
					    || string.IsNullOrEmpty(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value.ToString()))
					{
						dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value = receiptNumber;
					}

					if (Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value, null)
					    || DBNull.Value.Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value)
					    || dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value.Equals(DateTime.MinValue))
					{
						dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value = receiptDate;
					}

					isSelfEditingCell = false;
				}
			}
		}

		/// <summary>
		/// Paints delete-column cells normally, then draws the error icon over them. The icon's
		/// top-left pixel colour is made transparent, and the icon is drawn 15×15, 3 pixels from
		/// the top and centred. For example, a 60-pixel-wide cell gets the icon at left + 60/2 − 8
		/// = left + 22. Handled stops the grid from painting the cell again.
		/// </summary>
		private void dgvDAmounts_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.ColumnIndex >= 0 && e.RowIndex >= 0
			    && dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(DeleteRow.Name))
			{
				e.Paint(e.CellBounds, DataGridViewPaintParts.All);

				var iAttr = new System.Drawing.Imaging.ImageAttributes();
				iAttr.SetColorKey(UILocals.error.GetPixel(0, 0), UILocals.error.GetPixel(0, 0));

				e.Graphics.DrawImage(UILocals.error,
					new Rectangle(e.CellBounds.Left + (e.CellBounds.Width / 2) - 8, e.CellBounds.Top + 3, 15, 15), 0, 0, 16, 16,
					GraphicsUnit.Pixel, iAttr);

				e.Handled = true;
			}
		}

		/// <summary>
		/// Colours the entered cell mandatory unless the last date validation failed. Editable,
		/// displayed cells go straight into edit mode with their text selected, unless updates are
		/// suppressed.
		/// </summary>
		private void dgvDAmounts_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			if (!dateError)
			{
				FieldColors.SetMandatoryColor(dgvDAmounts.CurrentCell.Style);
			}

			if (!surpressdefault && dgvDAmounts.CurrentCell.Displayed && !dgvDAmounts.CurrentCell.ReadOnly && dgvDAmounts.Enabled)
			{
				try
				{
					dgvDAmounts.BeginEdit(true);
				}
				catch (Exception ex)
				{
					ex.ToString();
				}
			}

			

			// An empty ReceiptDate is filled with the current time on entry, and RefreshEdit shows
			// it in the open editor. Errors in this step are ignored.
			try
			{
				if (dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.Name.Equals(ReceiptDate.Name)
				    && string.IsNullOrEmpty((string)dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue)
				    && dgvDAmounts.Enabled)
				{
					if (is24HourShop)
					{
						dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DateTime.Now;
					}
					else
					{
						dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DateTime.Now;
					}
					dgvDAmounts.RefreshEdit();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Replaces values that cannot be converted: amount columns get 0.0m and Quantity gets "0".
		/// A ReceiptDate error whose message mentions DBNull becomes DateTime.MinValue. Unit amount
		/// columns are matched by name, since they may come from the column options.
		/// </summary>
		private void dgvAmounts_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			if (Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name)
			    || Grid.Columns[e.ColumnIndex].Name.Equals(VATAmount.Name)
			    || Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name)
			    || Grid.Columns[e.ColumnIndex].Name.Equals(NetAmount.Name)
			    || Grid.Columns[e.ColumnIndex].Name.Equals("UnitGrossAmount")
			    || Grid.Columns[e.ColumnIndex].Name.Equals("UnitNetAmount")
			    || Grid.Columns[e.ColumnIndex].Name.Equals("UnitVATAmount"))
			{
				Grid[e.ColumnIndex, e.RowIndex].Value = 0.0m;
				return;
			}
			if (Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name))
			{
				Grid[e.ColumnIndex, e.RowIndex].Value = "0";
				return;
			}

			if (Grid.Columns[e.ColumnIndex].Name.Equals(ReceiptDate.Name) && e.Exception.Message.Contains("DBNull"))
			{
				dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value = DateTime.MinValue;
				e.Cancel = false;
				return;
			}

			//special conversion errors
			if (Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name))
			{
				Grid[e.ColumnIndex, e.RowIndex].Value = "0";
			}
		}

		/// <summary>
		/// For each added row it sets the 1-based header, applies the option defaults, and copies
		/// the ID, description, VAT rate and luxury flag of every good marked IsDefault; with
		/// several defaults the last one wins. An exception from the defaults step is remembered,
		/// and the last one is rethrown after the loop. An exception from the goods step ends the
		/// loop and is swallowed by the outer catch.
		/// </summary>
		private void dgvDAmounts_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			if (!surpressdefault)
			{
				Exception myex = null;
				try
				{

					if (e.RowCount > 0)
					{
						if (e.RowIndex > -1)
						{
							for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
							{
								try
								{
									dgvDAmounts.Rows[i].HeaderCell.Value = (i + 1).ToString();
									if (!Equals(options, null))
									{
										options.ColumnOptionsCollection.SetDefaultValues(dgvDAmounts.Rows[i], dgvDAmounts);
									}
								}
								catch (Exception exc)
								{
									myex = exc;
								}

								foreach (IGood good in goods)
								{
									if (good.IsDefault)
									{
										dgvDAmounts.Rows[i].Cells[dgvDAmounts.Columns[PLU.Name].Index].Value = good.GoodID;
										dgvDAmounts.Rows[i].Cells[dgvDAmounts.Columns[GoodID.Name].Index].Value = good.GoodID;
										dgvDAmounts.Rows[i].Cells[dgvDAmounts.Columns[GoodDescription.Name].Index].Value = good.Description;
										dgvDAmounts.Rows[i].Cells[dgvDAmounts.Columns[VATRate.Name].Index].Value = good.VATRate.ToString();
										dgvDAmounts.Rows[i].Cells[dgvDAmounts.Columns[IsLuxury.Name].Index].Value = good.IsLuxury;
									}
								}
							}
						}
					}
				}
				catch (Exception exc)
				{
					exc.ToString();
				}


				if (!Equals(myex, null)) throw myex;
			}
		}

		/// <summary>
		/// Leaving the grid clears its selection, so no row looks selected while another control
		/// has focus.
		/// </summary>
		private void dgvDAmounts_Leave(object sender, EventArgs e)
		{
			UnFocus();
		}

		/// <summary>
		/// Any exception from clearing the selection or the current cell is ignored.
		/// </summary>
		public void UnFocus()
		{
			try
			{
				dgvDAmounts.ClearSelection();
				dgvDAmounts.CurrentCell = null;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The current bound item is swapped for a fresh DetailedAmounts at the same position. The
		/// first cell of that row becomes current, and the option defaults are stamped onto it.
		/// </summary>
		private void dgvDAmounts_ClearRowTriggered(object sender, EventArgs e)
		{
			dgvDAmounts.CurrentCell =
				dgvDAmounts.Rows[
					Replace(nordicdetailedAmountsListBindingSource.Current, new DetailedAmounts())].Cells[0];
			options.ColumnOptionsCollection.SetDefaultValues(dgvDAmounts.CurrentRow, dgvDAmounts);
		}

		/// <summary>
		/// Removes the old item and puts the new one at the same index. If the old item was last,
		/// the index then equals Count and Add is used instead of Insert. For example, replacing
		/// index 2 of three items leaves two; 2 &gt;= 2, so the new item is added and lands at
		/// index 2 again. While updates are suppressed nothing changes and -1 is returned.
		/// </summary>
		private int Replace(object oldObj, object newObj)
		{
			if (!surpressdefault)
			{
				var oldIndex = nordicdetailedAmountsListBindingSource.IndexOf(oldObj);
				nordicdetailedAmountsListBindingSource.RemoveAt(oldIndex);
				if (oldIndex >= nordicdetailedAmountsListBindingSource.Count)
					nordicdetailedAmountsListBindingSource.Add(newObj);
				else
					nordicdetailedAmountsListBindingSource.Insert(oldIndex, newObj);
				return oldIndex;
			}
			return -1;
		}

		/// <summary>
		/// On entry the first visible cell becomes current, so keyboard input goes to the grid at
		/// once. A failure is logged and not rethrown.
		/// </summary>
		private void dgvDAmounts_Enter(object sender, EventArgs e)
		{
			if (dgvDAmounts.DisplayedRowCount(true) > 0 && dgvDAmounts.DisplayedColumnCount(true) > 0)
			{
				try
				{
					dgvDAmounts.CurrentCell = dgvDAmounts.FirstDisplayedCell;
				}
				catch (Exception exc)
				{
					log.Error("Could not set first set in detailedamounts grid" + exc.Message);
				}
			}
		}


		/// <summary>
		/// Commits the edit when a cell is left, so CellValueChanged runs before focus moves on.
		/// </summary>
		private void dgvDAmounts_CellLeave(object sender, DataGridViewCellEventArgs e)
		{
			//commit any edit, update surpressed grid values
			if (!surpressdefault)
			{
				try
				{
					dgvDAmounts.EndEdit();
				}
				catch (Exception edit)
				{
					edit.ToString();
				}
			}
		}



		/// <summary>
		/// Acts only on user edits: it is ignored while suppressed, while the handler is already
		/// writing cells, or with no current cell. ValidateCurrentCell runs first, so a typed PLU
		/// or chosen good fills the description and VAT rate. callWasMade records whether those
		/// steps changed the row's VAT rate; if so, the amounts are recalculated below as if
		/// VATRate had been edited. isSelfEditingCell is cleared on every exit path, including the
		/// catch.
		/// </summary>
		private void dgvDAmounts_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (!surpressdefault && !isSelfEditingCell)
			{
				if (Grid.CurrentCell != null && e.ColumnIndex > -1 && e.RowIndex > -1)
				{
					isSelfEditingCell = true;
					ValidateCurrentCell();
					bool callWasMade = false;
					try
					{
						if (Grid.Columns[e.ColumnIndex].Name.Equals(IsLuxury.Name))
						{
						    e.ToString();
						}

						// Choosing a good in the combo copies its ID, description, VAT rate and
						// luxury flag into the row. The VAT rate is compared before and after.
						if (Grid.Columns[e.ColumnIndex].Name.Equals(GoodDescriptionCB.Name))
						{
							string currentVATRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
							ReadGoodDescriptions(Grid.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell);
							string newVATRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
							if (!String.Equals(currentVATRate, newVATRate))
							{
								callWasMade = true;
							}
						}
						else if (Grid.Columns[e.ColumnIndex].Name.Equals(GoodDescription.Name))
						{
							string currentVATRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
							DataGridViewCheckBoxCell luxuryCell = Grid.Rows[e.RowIndex].Cells[IsLuxury.Name] as DataGridViewCheckBoxCell;
							if (luxuryCell != null)
							{
								luxuryCell.ReadOnly = false;
							}
							string newVATRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
							if (!String.Equals(currentVATRate, newVATRate))
							{
								callWasMade = true;
							}
						}

						// A row marked luxury always gets quantity "1", whether the quantity, the
						// luxury flag or the PLU was edited. The cast requires the IsLuxury cell
						// to hold a boxed bool.
						if (Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name) || Grid.Columns[e.ColumnIndex].Name.Equals(IsLuxury.Name) || Grid.Columns[e.ColumnIndex].Name.Equals(PLU.Name))
						{
							string currentVATRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
							DataGridViewTextBoxCell cQuantity = Grid.Rows[e.RowIndex].Cells[Quantity.Name] as DataGridViewTextBoxCell;
							DataGridViewCheckBoxCell chkLuxury = Grid.Rows[e.RowIndex].Cells[IsLuxury.Name] as DataGridViewCheckBoxCell;
							if (chkLuxury != null && chkLuxury.Value != null)
							{
								bool chkLuxuryValue = (bool) chkLuxury.Value;
								if (chkLuxuryValue)
								{
									cQuantity.Value = "1";
								}
							}
							string newVATRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
							if (!String.Equals(currentVATRate, newVATRate))
							{
								callWasMade = true;
							}
						}

						// Receipt numbers are cut to 16 characters, and the user is told. For
						// example, a 20-character entry keeps its first 16 characters.
						if (Grid.Columns[e.ColumnIndex].Name.Equals(ReceiptNumber.Name))
						{
							string receiptNumber = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
							if(!string.IsNullOrEmpty(receiptNumber) && receiptNumber.Length > 16)
							{
								Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = receiptNumber.Substring(0, 16);

								//inform user
								if (!Equals(UserNotification, null))
								{
									UserNotification(this, new UserNotificationEventArgs(UILocals.MsgTrunkReceiptNumber));
								}
							 }
						}

						// The edited amount is passed through OnTheFlyCalc.TryDoCalc and converted
						// to decimal; any failure stores 0.0m. Unless the resulting text is
						// exactly "0", the other two amounts of the same family (row or unit) are
						// recomputed from it. The row's VAT rate is passed as a fraction: for
						// example, 25 becomes 0.25.
						if (Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name)
						    || Grid.Columns[e.ColumnIndex].Name.Equals(VATAmount.Name)
						    || Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name)
						    || Grid.Columns[e.ColumnIndex].Name.Equals(NetAmount.Name)
						    || Grid.Columns[e.ColumnIndex].Name.Equals("UnitGrossAmount")
						    || Grid.Columns[e.ColumnIndex].Name.Equals("UnitNetAmount")
						    || Grid.Columns[e.ColumnIndex].Name.Equals("UnitVATAmount")
						    || Grid.Columns[e.ColumnIndex].Name.Equals("UnitNet"))
						{
							try
							{
								Grid[e.ColumnIndex, e.RowIndex].Value =
									Convert.ToDecimal(OnTheFlyCalc.TryDoCalc(Grid[e.ColumnIndex, e.RowIndex].Value).ToString());
							}
							catch (Exception exe)
							{
								exe.ToString();
								Grid[e.ColumnIndex, e.RowIndex].Value = 0.0m;
							}
							// The text comparison treats only "0" as zero. In that case every
							// amount cell in the row is reset below, and the unit cells only when
							// the grid has the UnitNetAmount column.
							if (!Grid[e.ColumnIndex, e.RowIndex].Value.ToString().Equals("0"))
							{
								if (Grid.Columns[e.ColumnIndex].Name.Equals("UnitGrossAmount"))
								{
									var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromGross(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value),
										Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);
									if (Grid["UnitNetAmount", e.RowIndex] != null)
									{
										Grid["UnitNetAmount", e.RowIndex].Value = (decimal)amount.NetAmount;
									}

									if (Grid["UnitVATAmount", e.RowIndex] != null)
									{
										Grid["UnitVATAmount", e.RowIndex].Value = (decimal)amount.VatAmount;
									}
								}
								else if (Grid.Columns[e.ColumnIndex].Name.Equals("UnitNetAmount"))
								{
									var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromNet(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value),
										Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);

									if (Grid["UnitVATAmount", e.RowIndex] != null)
									{
										Grid["UnitVATAmount", e.RowIndex].Value = (decimal)amount.VatAmount;
									}

									if (Grid["UnitGrossAmount", e.RowIndex] != null)
									{
										Grid["UnitGrossAmount", e.RowIndex].Value = (decimal)amount.GrossAmount;
									}
								}
								else if (Grid.Columns[e.ColumnIndex].Name.Equals("UnitVATAmount"))
								{
									var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromVat(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value),
										Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);

									if (Grid["UnitNetAmount", e.RowIndex] != null)
									{
										Grid["UnitNetAmount", e.RowIndex].Value = (decimal)amount.NetAmount;
									}

									if (Grid["UnitGrossAmount", e.RowIndex] != null)
									{
										Grid["UnitGrossAmount", e.RowIndex].Value = (decimal)amount.GrossAmount;
									}
								}
								else if (Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name))
								{
									var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromGross(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value),
										Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);

									if (Grid["NetAmount", e.RowIndex] != null)
									{
										Grid["NetAmount", e.RowIndex].Value = (decimal)amount.NetAmount;
									}

									if (Grid["VATAmount", e.RowIndex] != null)
									{
										Grid["VATAmount", e.RowIndex].Value = (decimal)amount.VatAmount;
									}

								}
								else if (Grid.Columns[e.ColumnIndex].Name.Equals(NetAmount.Name))
								{
									var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromNet(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value),
										Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);

									if (Grid["GrossAmount", e.RowIndex] != null)
									{
										Grid["GrossAmount", e.RowIndex].Value = (decimal)amount.GrossAmount;
									}

									if (Grid["VATAmount", e.RowIndex] != null)
									{
										Grid["VATAmount", e.RowIndex].Value = (decimal)amount.VatAmount;
									}
								}
								else if (Grid.Columns[e.ColumnIndex].Name.Equals(VATAmount.Name))
								{
									var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromVat(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value),
										Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);

									if (Grid["GrossAmount", e.RowIndex] != null)
									{
										Grid["GrossAmount", e.RowIndex].Value = (decimal)amount.GrossAmount;
									}

									if (Grid["NetAmount", e.RowIndex] != null)
									{
										Grid["NetAmount", e.RowIndex].Value = (decimal)amount.NetAmount;
									}
								}
							}
							else
							{
								// The cell names are looked up by string; the unit columns are
								// reset only where the grid has them.
								if (Grid.Columns.Contains("UnitNetAmount"))
								{
									Grid["UnitNetAmount", e.RowIndex].Value = 0;
									Grid["UnitVATAmount", e.RowIndex].Value = 0;
									Grid["UnitVATAmount", e.RowIndex].Value = 0;
									Grid["UnitGrossAmount", e.RowIndex].Value = 0;
									Grid["UnitNetAmount", e.RowIndex].Value = 0;
									Grid["UnitGrossAmount", e.RowIndex].Value = 0;
								}
								Grid["NetAmount", e.RowIndex].Value = 0;
								Grid["VATAmount", e.RowIndex].Value = 0;
								Grid["GrossAmount", e.RowIndex].Value = 0;
								Grid["VATAmount", e.RowIndex].Value = 0;
								Grid["GrossAmount", e.RowIndex].Value = 0;
								Grid["NetAmount", e.RowIndex].Value = 0;
								FieldColors.SetMandatoryColor(dgvDAmounts.CurrentRow.Cells[IsLuxury.Name].Style);
							}

							// Raised after any amount edit, whether recomputed or reset, so
							// listeners can refresh totals.
							OnAmountChanged();
						}
						if (Grid.Columns[e.ColumnIndex].Name.Equals(Refundable.Name))
						{
							OnAmountChanged();
						}

						// Runs when VATRate itself was edited or when an earlier step changed it.
						// The edited cell's formatted text is committed, and 0 is stored if that
						// fails. The row amounts are then recalculated from gross when gross is
						// not "0", otherwise from net. Unit VAT and unit net are the row amount
						// divided by the quantity; for example, a VAT of 50 over quantity 2 gives
						// a unit VAT of 25.
						if (Grid.Columns[e.ColumnIndex].Name.Equals(VATRate.Name) || callWasMade )
						{
							try
							{
								Grid[e.ColumnIndex, e.RowIndex].Value = Grid[e.ColumnIndex, e.RowIndex].EditedFormattedValue;
							}
							catch (Exception myexp)
							{
								myexp.ToString();
								Grid[e.ColumnIndex, e.RowIndex].Value = 0;
							}
							object orq = Grid.Rows[e.RowIndex].Cells["Quantity"].Value;
							// A missing, DBNull or non-positive quantity is replaced by 0, and the
							// unit amounts are then left as they are. The cast requires the cell
							// to hold a boxed int.
							orq = (!Equals(orq, null) && !DBNull.Value.Equals(orq) && (int)orq > 0) ? orq : 0;

							// CalculateItemAmounts runs before the recalculation, so unit gross
							// follows the current gross and quantity.
							if (!Grid["GrossAmount", e.RowIndex].Value.ToString().Equals("0"))
							{
								CalculateItemAmounts(new DataGridViewCellEventArgs(Grid["GrossAmount", e.RowIndex].ColumnIndex, e.RowIndex));

								var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromGross(Convert.ToDouble(Grid["GrossAmount", e.RowIndex].Value),
									Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);

								if (Grid["NetAmount", e.RowIndex] != null)
								{
									Grid["NetAmount", e.RowIndex].Value = (decimal)amount.NetAmount;
								}

								if (Grid["VATAmount", e.RowIndex] != null)
								{
									Grid["VATAmount", e.RowIndex].Value = (decimal)amount.VatAmount;
								}

								if (Grid.Columns.Contains("UnitVATAmount") && (int)orq > 0)
								{
									Grid["UnitVATAmount", e.RowIndex].Value = (decimal)amount.VatAmount/((int)orq);
								}

								if (Grid.Columns.Contains("UnitNetAmount") && (int)orq > 0)
								{
									Grid["UnitNetAmount", e.RowIndex].Value = (decimal)amount.NetAmount / ((int)orq);
								}
							}
							else if(!Grid["NetAmount", e.RowIndex].Value.ToString().Equals("0"))
							{
								CalculateItemAmounts(new DataGridViewCellEventArgs(Grid["NetAmount", e.RowIndex].ColumnIndex, e.RowIndex));

								var amount = CyroNia.common.tfs.CalculationUtil.calculateAmountsFromNet(Convert.ToDouble(Grid["NetAmount", e.RowIndex].Value),
									Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100);

								if (Grid["GrossAmount", e.RowIndex] != null)
								{
									Grid["GrossAmount", e.RowIndex].Value = (decimal)amount.GrossAmount;
								}

								if (Grid["VATAmount", e.RowIndex] != null)
								{
									Grid["VATAmount", e.RowIndex].Value = (decimal)amount.VatAmount;
								}
								if (Grid.Columns.Contains("UnitVATAmount") && (int)orq > 0)
								{
									Grid["UnitVATAmount", e.RowIndex].Value = (decimal)amount.VatAmount / ((int)orq);
								}

								if (Grid.Columns.Contains("UnitNetAmount") && (int)orq > 0)
								{
									Grid["UnitNetAmount", e.RowIndex].Value = (decimal)amount.NetAmount / ((int)orq);
								}
							}
							OnAmountChanged();
							isSelfEditingCell = false;
							isSelfEditingCell = true;
						}
						// Refreshes unit amounts for whichever column changed, then clears the
						// guard so the next user edit is handled.
						CalculateItemAmounts(e);
						isSelfEditingCell = false;
					}
					catch (Exception exc)
					{
						isSelfEditingCell = false;
						exc.ToString();
					}
				}
			}
		}



		/// <summary>
		/// Finds the first good whose Description equals the cell value by linear search. The
		/// good's ID, description, VAT rate and luxury flag are copied into the row, and the
		/// quantity cell is unlocked. A luxury good forces quantity 1 and locks the quantity cell.
		/// A null selection clears the luxury flag.
		/// </summary>
		private void ReadGoodDescriptions(DataGridViewComboBoxCell cell)
		{
			if (!Equals(cell, null))
			{
				if (!Equals(cell.Value, null))
				{
					int index = -1;
					bool gotIt = false;
					foreach (IGood good in goods)
					{
						index++;
						if (Equals(good.Description, cell.Value))
						{
							gotIt = true;
							break;
						}
					}

					if (gotIt && index > -1 && index < goods.Count)
					{
						dgvDAmounts.Rows[cell.RowIndex].Cells[GoodID.Name].Value = goods[index].GoodID;
						dgvDAmounts.Rows[cell.RowIndex].Cells[GoodDescription.Name].Value = goods[index].Description;
						dgvDAmounts.Rows[cell.RowIndex].Cells[VATRate.Name].Value = goods[index].VATRate.ToString();
						dgvDAmounts.Rows[cell.RowIndex].Cells[IsLuxury.Name].Value = goods[index].IsLuxury;
						FieldColors.SetMandatoryColor(dgvDAmounts.Rows[cell.RowIndex].Cells[IsLuxury.Name].Style);
						dgvDAmounts.Rows[cell.RowIndex].Cells[Quantity.Name].ReadOnly = false;
						if (goods[index].IsLuxury)
						{
							dgvDAmounts.Rows[cell.RowIndex].Cells[Quantity.Name].Value = 1;
							dgvDAmounts.Rows[cell.RowIndex].Cells[Quantity.Name].ReadOnly = true;
						}
					}
				}
				else
				{
					dgvDAmounts.Rows[cell.RowIndex].Cells[IsLuxury.Name].Value = false;
				}
			}
		}
#endregion

		/// <summary>
		/// With any shop country code other than 392, totals are summed from rows whose VAT rate is
		/// positive. A row with positive gross uses gross: gross 125 at rate 25 gives VAT
		/// 125/125×25 = 25 and net 100. Otherwise a row with positive net uses net: net 80 at rate
		/// 25 gives VAT 80/100×25 = 20 and gross 100. Rows with neither amount positive are
		/// skipped. The fee total equals the VAT total.
		/// </summary>
		public IRefundDetails CalcTotalAmounts(int shopCountryCode)
		{
			IRefundDetails amounts = new RefundDetails();
			DetailedAmountsList myDetailAmounts = nordicdetailedAmountsListBindingSource.DataSource as DetailedAmountsList;
			if (!Equals(myDetailAmounts, null))
			{
				if (shopCountryCode != 392)
				{
					foreach (IDetailedAmounts detailedAmounts in myDetailAmounts)
					{
						if (detailedAmounts.VATRate > 0)
						{
							if (detailedAmounts.GrossAmount > 0)
							{
								decimal itemVATAmount = detailedAmounts.GrossAmount/(100 + detailedAmounts.VATRate)*detailedAmounts.VATRate;
								amounts.TotalGrossAmount += detailedAmounts.GrossAmount;
								amounts.TotalVATAmount += itemVATAmount;
								amounts.TotalNetAmount += detailedAmounts.GrossAmount - itemVATAmount;
							}
							else if (detailedAmounts.NetAmount > 0)
							{
								decimal itemVATAmount = detailedAmounts.NetAmount/100*detailedAmounts.VATRate;
								amounts.TotalNetAmount += detailedAmounts.NetAmount;
								amounts.TotalVATAmount += itemVATAmount;
								amounts.TotalGrossAmount += detailedAmounts.NetAmount + itemVATAmount;
							}
						}
					}
					amounts.TotalFeeAmount = amounts.TotalVATAmount;
				}
				else
				{
					// For code 392, rows are sent to the rounding engine instead. It rounds on
					// gross amounts at form level with the Math method, and rows are not filtered
					// by rate or amount.
					RoundingRuleSet ruleSet1 = new RoundingRuleSet();
					ruleSet1.DefaultRoundingRule = new RoundingRule();
					ruleSet1.DefaultRoundingRule.BaseAmount = BaseAmountType.GrossAmount;
					ruleSet1.DefaultRoundingRule.RoundingLevel = RoundingLevel.Form;
					ruleSet1.DefaultRoundingRule.RoundingMethod = RoundingMethod.Math;
					RoundingRuleEngineFactory factory = new RoundingRuleEngineFactory();
					IRoundingEngine engine1 = factory.CreateEngine(ruleSet1);

					TaxFreeForm invoice1 = new TaxFreeForm();
					invoice1.RoundingRule = ruleSet1.DefaultRoundingRule;

					Dictionary<string, Receipt> receipts = new Dictionary<string, Receipt>();
					// Rows are grouped into receipts by receipt number, each row becoming one
					// purchase item that carries its stored net, gross and tax. The totals are
					// read from the processed form.
					foreach (IDetailedAmounts myReceiptAmounts in myDetailAmounts)
					{
						string receiptNumber = myReceiptAmounts.ReceiptNumber;
						// Rows without a receipt number all fall into one receipt keyed "tmp".
						if(string.IsNullOrEmpty(myReceiptAmounts.ReceiptNumber))
						{
							receiptNumber = "tmp";
						}
						if (!receipts.ContainsKey(receiptNumber))
						{
							Receipt receipt1 = new Receipt();
							receipt1.ReceiptNumber = receiptNumber;
							PurchaseItem item1 = new PurchaseItem();
							item1.TaxRate = myReceiptAmounts.VATRate;

							item1.Amount = new Amount();
							item1.Amount.Net = myReceiptAmounts.NetAmount;
							item1.Amount.Gross = myReceiptAmounts.GrossAmount;
							item1.Amount.Tax = myReceiptAmounts.VATAmount;
							receipt1.AddPurchaseItem(item1);

							//Add Receipts
							receipts.Add(receipt1.ReceiptNumber, receipt1);
						}
						else
						{
							Receipt receipt1 = receipts[receiptNumber];
							receipt1.ReceiptNumber = receiptNumber;
							PurchaseItem item1 = new PurchaseItem();
							item1.TaxRate = myReceiptAmounts.VATRate;

							item1.Amount = new Amount();
							item1.Amount.Net = myReceiptAmounts.NetAmount;
							item1.Amount.Gross = myReceiptAmounts.GrossAmount;
							item1.Amount.Tax = myReceiptAmounts.VATAmount;
							receipt1.AddPurchaseItem(item1);
						}
					}
					foreach(string receiptNo in receipts.Keys)
					{
						Receipt receipt = receipts[receiptNo];
						invoice1.AddReceipt(receipt);
					}
					engine1.Process(invoice1);
					amounts.TotalGrossAmount = invoice1.TotalAmount.Gross;
					amounts.TotalNetAmount = invoice1.TotalAmount.Net;
					amounts.TotalVATAmount = invoice1.TotalAmount.Tax;
					amounts.TotalFeeAmount = amounts.TotalVATAmount;
				}


			}
			return amounts;
		}

		/// <summary>
		/// Ignores null or empty input. Results for shop country code 410 are all marked
		/// refundable, and every result gets yesterday's date as its receipt date. Only the first
		/// result's receipt number is compared with earlier searches and grid rows, so the batch is
		/// treated as one receipt. A new receipt is appended to the current rows. A known one is
		/// swapped in only after the user agrees to replace it, and refusing returns without
		/// changes.
		/// </summary>
		public void AddReceiptBlockSearchResults(DetailedAmounts[] results)
		{
			if (results != null && results.Length > 0)
			{
			  

                if (posui.DeskInfo.ShopData.ShopCountryCode == 410)
                {
                    for (int i = 0; i < results.Length; i++)
                    {
                        results[i].Refundable = true;
                    }

                }

				foreach (DetailedAmounts detailedAmounts in results)
				{
					detailedAmounts.ReceiptDate = DateTime.Now.AddDays(-1);
				}
				DetailedAmountsList receiptDetailedAmounts = new DetailedAmountsList(new List<DetailedAmounts>());
				if (!ReceiptBlockSearchResults.Exists(x => x.ReceiptNumber.Equals(results[0].ReceiptNumber))
				    && !DetailedAmounts.Exists(x => !Equals(x.ReceiptNumber, null) && x.ReceiptNumber.Equals(results[0].ReceiptNumber)))
				{
					receiptDetailedAmounts.Fill(DetailedAmounts);
					ReceiptBlockSearchResults.AddRange(results);
				}
				else if (ReplaceReceiptMessageBox.Show() == DialogResult.Yes)
				{
					// On replace, the new list keeps every row with no receipt number or a
					// different one. The old rows of this receipt are dropped before the results
					// are added.
					receiptDetailedAmounts.Fill(DetailedAmounts.FindAll(x => Equals(x.ReceiptNumber, null) || !x.ReceiptNumber.Equals(results[0].ReceiptNumber)));

					if (!ReceiptBlockSearchResults.Exists(x => x.ReceiptNumber.Equals(results[0].ReceiptNumber))
					    && DetailedAmounts.Exists(x => !Equals(x.ReceiptNumber, null) && x.ReceiptNumber.Equals(results[0].ReceiptNumber)))
					{
						ReceiptBlockSearchResults.AddRange(results);
					}
				}
				else
				{
					return;
				}

				// Each result is added to the new list with AddJapan. Its good description is
				// appended to goods when no good has it, so the combo can show it.
				foreach (DetailedAmounts damount in results)
				{
					receiptDetailedAmounts.AddJapan(damount);
					if (!Equals(goods, null))
					{
						bool exists = false;
						for (int i = 0; i < goods.Count; i++)
						{
							if (goods[i].Description == damount.GoodDescription)
							{
								exists = true;
								break;
							}
						}
						if (!exists)
						{
							Good good = new Good();
							good.Description = damount.GoodDescription;
							good.IsLuxury = damount.IsLuxury;
							good.VATRate = damount.VATRate;
							good.VatEnumID = 2;
							goods.Add(good);
						}
					}
				}

				// Setting DetailedAmounts reloads the grid with updates suppressed and drops blank
				// rows. Headers are renumbered afterwards, and AmountChanged is raised directly,
				// bypassing OnAmountChanged.
				DetailedAmounts = receiptDetailedAmounts;
				UpdateRowHeaders();
				AmountChanged(this, new EventArgs());

				// j counts the rows that carry a receipt number. The grid then scrolls to where
				// the last results.Length of them begin; for example, 5 numbered rows and 2
				// results scroll to row index 3.
				int j = 0;
				for (int i = 0; i < DetailedAmounts.Count; i++)
				{
					if(!string.IsNullOrEmpty(DetailedAmounts[i].ReceiptNumber))
					{
						dgvDAmounts.FirstDisplayedScrollingRowIndex = i;
						j++;
					}
				}

				if(j >= results.Length)
				{
					dgvDAmounts.FirstDisplayedScrollingRowIndex = j - results.Length;
				}
			}
		}

		/// <summary>
		/// Adds no rows itself. It lets pending messages run, then applies cdsList through
		/// UpdateColumnDataSources, and rethrows any failure wrapped with the
		/// UILocals.ExCreatingNewRow message.
		/// </summary>
		public void AddNewRowsToBindingSource(List<ColumnDataSource> cdsList)
		{
			try
			{
				Application.DoEvents();
				UpdateColumnDataSources(cdsList);
			}
			catch (Exception ex)
			{
				throw new Exception(UILocals.ExCreatingNewRow, ex);
			}
		}

		/// <summary>
		/// Fills empty PLU cells from the good whose description matches the row's description.
		/// Rows whose description matches no good keep an empty PLU. Both casts require the cells
		/// to hold strings or null.
		/// </summary>
		public void ReversePLUCheck()
		{
			if (!Equals(nordicdetailedAmountsListBindingSource, null) && !Equals(goods, null) && goods.Count > 0)
			{
				foreach (DataGridViewRow dgr in dgvDAmounts.Rows)
				{
					if (!string.IsNullOrEmpty((string) dgr.Cells["GoodDescription"].Value))
					{
						if (string.IsNullOrEmpty((string) dgr.Cells["PLU"].Value))
						{
							long iGood = GetGoodIDByDescription(dgr.Cells["GoodDescription"].Value.ToString());
							if (iGood > -1)
							{
								dgr.Cells["PLU"].Value = iGood;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the ID of the first good with exactly this description, or -1 when none matches.
		/// </summary>
		private long GetGoodIDByDescription(string description)
		{
			foreach (IGood good in goods)
			{
				if (good.Description.Equals(description))
				{
					return good.GoodID;
				}
			}
			return -1;
		}

		/// <summary>
		/// Stores the list for AddGoodDescription, then matches each source to the grid column with
		/// the same name. Combo columns get the source bound. A GoodDescription column that is not
		/// a combo is skipped. For other sources with data items, null cells in every row get the
		/// first item's value. A source with exactly one item hides its column and recomputes
		/// widths.
		/// </summary>
		public void UpdateColumnDataSources(List<ColumnDataSource> cdsList)
		{
			if (!Equals(cdsList, null))
			{
				_cdsList = cdsList;
				foreach (ColumnDataSource cds in cdsList)
				{
					DataGridViewColumn dgcol = dgvDAmounts.Columns[cds.ColumnName.ToString()];
					DataGridViewComboBoxColumn cbo = dgcol as DataGridViewComboBoxColumn;
					if (!Equals(cbo, null))
					{
						cds.SetColumnDataSource(cbo);
					}
					else if (cds.ColumnName.ToString().Equals(ColumnName.GoodDescription.ToString()))
					{
						continue;
					}
					if (cds.DataItems.Count > 0 && !cds.ColumnName.ToString().Equals(ColumnName.GoodDescription.ToString()))
					{
						foreach (DataGridViewRow dgr in Grid.Rows)
						{
							if (Equals(dgr.Cells[cds.ColumnName.ToString()].Value, null))
							{
								dgr.Cells[cds.ColumnName.ToString()].Value = cds.DataItems[0].Value;
							}
						}
					}
					if (cds.DataItems.Count.Equals(1))
					{
						dgcol.Visible = false;
						if (!Equals(options, null))
						{
							options.ColumnOptionsCollection.SetColumnWidths(dgvDAmounts);
						}
					}
				}
			}
		}

		#region validation / calcs

		/// <summary>
		/// Unit amounts are recalculated only for the amount and receipt number columns. Each flag
		/// is true when its cell holds a positive value; the casts need a boxed decimal, or an int
		/// for Quantity. For shop country code 616, quantity is read from UnitQuantity as a decimal
		/// when that column exists. Each positive amount is divided by the quantity; for example,
		/// gross 120 over quantity 3 gives a unit gross of 40. AmountChanged is raised when
		/// anything was written.
		/// </summary>
		private void CalculateItemAmounts(DataGridViewCellEventArgs e)
		{

			if (Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name)
			    || Grid.Columns[e.ColumnIndex].Name.Equals(NetAmount.Name)
			    || Grid.Columns[e.ColumnIndex].Name.Equals(VATAmount.Name)
			    || Grid.Columns[e.ColumnIndex].Name.Equals(ReceiptNumber.Name))
			{
				object onn = Grid.Rows[e.RowIndex].Cells["NetAmount"].Value;
				object ov = Grid.Rows[e.RowIndex].Cells["VATAmount"].Value;
				object og = Grid.Rows[e.RowIndex].Cells["GrossAmount"].Value;
				object oq = Grid.Rows[e.RowIndex].Cells["Quantity"].Value;
				bool nonempty = !Equals(onn, null) && !DBNull.Value.Equals(onn) && (decimal)onn > 0;
				bool vempty = !Equals(ov, null) && !DBNull.Value.Equals(ov) && (decimal)ov > 0;
				bool gempty = !Equals(og, null) && !DBNull.Value.Equals(og) && (decimal)og > 0;
				bool qempty = !Equals(oq, null) && !DBNull.Value.Equals(oq) && (int)oq > 0;
				if (posui.DeskInfo.ShopData.ShopCountryCode == 616) //do not change Unitquantity's that are not default
				{
					if (Grid.Columns.Contains("UnitQuantity"))
					{
						oq = Grid.Rows[e.RowIndex].Cells["UnitQuantity"].Value;
						qempty = !Equals(oq, null) && !DBNull.Value.Equals(oq) && (decimal)oq > 0;
					}
				}
				// The unit columns are filled only where the grid has them.
				if (qempty && Grid.Columns.Contains("UnitGrossAmount"))
				{
					bool valueChanged = false;

					if (gempty)
					{
						Grid.Rows[e.RowIndex].Cells["UnitGrossAmount"].Value = Convert.ToDecimal(og) / Convert.ToDecimal(oq);
						valueChanged = true;
					}
					if (vempty)
					{
						Grid.Rows[e.RowIndex].Cells["UnitVATAmount"].Value = Convert.ToDecimal(ov) / Convert.ToDecimal(oq);
						valueChanged = true;
					}

					if (nonempty)
					{
						Grid.Rows[e.RowIndex].Cells["UnitNetAmount"].Value = Convert.ToDecimal(onn) / Convert.ToDecimal(oq);
						valueChanged = true;
					}

					if (valueChanged)
					{
						OnAmountChanged();
					}
				}
			}
			else if (Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name))
			{
				object oq = Grid.Rows[e.RowIndex].Cells["Quantity"].Value;
				bool qempty = !Equals(oq, null) && !DBNull.Value.Equals(oq) && (int)oq > 0;
				if (qempty)
				{
					bool valueChanged = false;

					if (valueChanged)
					{
						OnAmountChanged();
					}
				}
			}
		}
		
		/// <summary>
		/// Does nothing while the grid is disabled. When the current cell is PLU, or a combo-type
		/// GoodDescription, its value is matched against goods. A match on GoodID copies the
		/// description, VAT rate and luxury flag; a match on description copies the VAT rate. With
		/// subscribers present, a miss against a non-empty goods list reports StatePLUNotfound and
		/// clears the description, while a hit sends an empty message that clears it. Rows with a
		/// non-zero amount then go through the column option checks, and the result is returned.
		/// </summary>
		public bool ValidateCurrentCell()
		{
			if (dgvDAmounts.Enabled)
			{
				string vgood = string.Empty;
				if (dgvDAmounts.Columns.Count > 0 && !Equals(dgvDAmounts.CurrentCell, null) && dgvDAmounts.CurrentCell.ColumnIndex > -1 && dgvDAmounts.CurrentCell.ColumnIndex < dgvDAmounts.Columns.Count)
				{
					if (dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].Name.Equals(PLU.Name) || (dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].Name.Equals(GoodDescription.Name) && dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].GetType().Equals(typeof(DataGridViewComboBoxColumn))))
					{
						if (!Equals(dgvDAmounts.CurrentCell.Value, null))
						{
							vgood = dgvDAmounts.CurrentCell.Value.ToString();
							bool foundGood = false;
							if (!Equals(goods, null))
							{
								foreach (IGood good in goods)
								{
									if (good.GoodID.ToString().Equals(vgood))
									{
										dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["GoodDescription"].Index].Value = good.Description;
										dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["VATRate"].Index].Value = good.VATRate.ToString();
										dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns[IsLuxury.Name].Index].Value = good.IsLuxury;
										foundGood = true;
									}

									if (!string.IsNullOrEmpty(good.Description) && good.Description.Equals(vgood))
									{
										dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["VATRate"].Index].Value = good.VATRate.ToString();
										foundGood = true;
									}
								}

								if (!Equals(UserNotification, null))
								{
									var valMsg = string.Empty;
									if (!foundGood && goods.Count > 0)
									{
										valMsg = string.Format(UILocals.StatePLUNotfound, vgood);
										dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["GoodDescription"].Index].Value = string.Empty;
									}

									UserNotification(this, new UserNotificationEventArgs(valMsg));
								}
							}
						}
						else
						{
							// Emptying the PLU clears the row's description, so a stale good is
							// not left behind.
							if (dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].Name.Equals(PLU.Name) &&
									Equals(dgvDAmounts.CurrentCell.Value, null))
							{
								dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["GoodDescription"].Index].Value = string.Empty;
							}
						}
					}
				}

				if (!Equals(options, null) && !Equals(dgvDAmounts.CurrentCell, null) && hasValues(dgvDAmounts.CurrentRow))
				{
					return options.ColumnOptionsCollection.CheckValidation(dgvDAmounts.CurrentCell);
				}
			}
			return true;
		}

		/// <summary>
		/// True when gross, or failing that net, parses to a non-zero decimal. For example, gross
		/// "0" and net "12.50" gives true. EntriesValid and ValidateCurrentCell use it to skip
		/// untouched rows.
		/// </summary>
		private bool hasValues(DataGridViewRow row)
		{
			decimal dout = 0;
			if (!Equals(row.Cells[GrossAmount.Name].Value, null) && decimal.TryParse(row.Cells[GrossAmount.Name].Value.ToString(), out dout) && dout != 0)
			{
				return true;
			}
			else if (!Equals(row.Cells[NetAmount.Name].Value, null) && decimal.TryParse(row.Cells[NetAmount.Name].Value.ToString(), out dout) && dout != 0)
			{
				return true;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Forwards the receipt search to this control's ReceiptBlockRequest subscribers, with this
		/// control as sender. The subscriber's return value is not used, and this handler returns
		/// null.
		/// </summary>
		private DetailedAmounts[] ReceiptBlock_ReceiptBlockRequest(object sender, POSServerInvokeEventArgs e)
		{
			ReceiptBlockRequest(this, e);
			return null;
		}
		#endregion

		#region Nordic


		/// <summary>
		/// Functions for Nordics blocks
		/// </summary>
		public void N_LoadVATs(bool showGrid, List<ColumnDataSource> cdsList)
		{
			// The grid panel shows only when the static FormIsLoadedNordic flag and showGrid are
			// both set.
			tblLayoutPanelNordicGrid.Visible = FormIsLoadedNordic && showGrid;
			// The rate-to-box map is rebuilt from scratch on each call.
			if (vatRatesDecimal.Count > 0)
			{
				vatRatesDecimal.Clear();
			}
			// Only the first column data source supplies rates. An empty cdsList leaves RatesCount
			// at its previous value.
			if (cdsList.Count > 0)
			{
				ratesCount = cdsList[0].DataItems.Count;				
			}

			// Every pair is hidden first. The loop then shows one pair per rate for the first four
			// rates; later items fall to the default case and get no box. Each label reads "<Text>
			// %", and each item's Value must be a boxed decimal. For example, an item with Text
			// "24" and Value 24m gives the label "24 %" and maps 24 to the VAT0 box.
			lblEDandIssuingVat0.Visible = false;
			lblEDandIssuingVat1.Visible = false;
			lblEDandIssuingVat2.Visible = false;
			lblEDandIssuingVat3.Visible = false;
			tbEDandIssuingCrossAmountVAT0.Visible = false;
			tbEDandIssuingCrossAmountVAT2.Visible = false;
			tbEDandIssuingCrossAmountVAT3.Visible = false;
			tbEDandIssuingCrossAmountVAT1.Visible = false;
			for (int i = 0; i < RatesCount; i++)
			{
				switch (i)
				{
					case 0:
						lblEDandIssuingVat0.Visible = true;
						tbEDandIssuingCrossAmountVAT0.Visible = true;
						lblEDandIssuingVat0.Text = cdsList[0].DataItems[i].Text + " %";
						vatRatesDecimal.Add((decimal)cdsList[0].DataItems[i].Value, tbEDandIssuingCrossAmountVAT0);
						vatRatesList.Add(cdsList[0].DataItems[i].Text + " %");
						break;
					case 1:
						lblEDandIssuingVat1.Visible = true;
						tbEDandIssuingCrossAmountVAT1.Visible = true;
						lblEDandIssuingVat1.Text = cdsList[0].DataItems[i].Text + " %";
						vatRatesDecimal.Add((decimal)cdsList[0].DataItems[i].Value, tbEDandIssuingCrossAmountVAT1);
						vatRatesList.Add(cdsList[0].DataItems[i].Text + " %");
						break;
					case 2:
						lblEDandIssuingVat2.Visible = true;
						tbEDandIssuingCrossAmountVAT2.Visible = true;
						lblEDandIssuingVat2.Text = cdsList[0].DataItems[i].Text + " %";
						vatRatesDecimal.Add((decimal)cdsList[0].DataItems[i].Value, tbEDandIssuingCrossAmountVAT2);
						vatRatesList.Add(cdsList[0].DataItems[i].Text + " %");
						break;
					case 3:
						lblEDandIssuingVat3.Visible = true;
						tbEDandIssuingCrossAmountVAT3.Visible = true;
						lblEDandIssuingVat3.Text = cdsList[0].DataItems[i].Text + " %";
						vatRatesDecimal.Add((decimal)cdsList[0].DataItems[i].Value, tbEDandIssuingCrossAmountVAT3);
						vatRatesList.Add(cdsList[0].DataItems[i].Text + " %");
						break;
					default:
						break;
				}
			}
		}


		/// <summary>
		/// After the receipt block loads its settings, Enter and Click are hooked on it and on
		/// every control inside it. Calling this twice hooks the handlers twice.
		/// </summary>
		public void LoadBlockSettings(BlockType blockType, System.Collections.Specialized.StringDictionary configuredValues)
		{
			ReceiptBlock.LoadBlockSettings(blockType, configuredValues);
			SetReceiptBlockObjectGotFocusEvent(ReceiptBlock);
		}

		/// <summary>
		/// Recurses through the whole child tree, so controls nested at any depth are hooked.
		/// </summary>
		private void SetReceiptBlockObjectGotFocusEvent(Control ctl)
		{
			ctl.Enter += ReceiptBlockObjectGotFocus;
			ctl.Click += ReceiptBlockObjectGotFocus;

			if (ctl.HasChildren)
			{
				foreach (Control childControl in ctl.Controls)
				{
					SetReceiptBlockObjectGotFocusEvent(childControl);
				}
			}
		}

		/// <summary>
		/// For any control other than a ComboBox, the grid's selection and current cell are cleared
		/// and the control is given focus.
		/// </summary>
		private void ReceiptBlockObjectGotFocus(object sender, EventArgs e)
		{
			if (!(((Control)sender) is ComboBox))
			{
				UnFocus();
				((Control)sender).Focus();
			}
		}

		/// <summary>
		/// Starts a new result list. Each loaded rate whose box parses to a non-zero number adds
		/// one entry with that gross, the rate read from its label, and quantity 1. For example,
		/// box "125.50" with label "24 %" gives gross 125.50 at rate 24. A conversion failure
		/// inside an entry shows a message and empties that box. Any other failure colours the box
		/// and is rethrown wrapped.
		/// </summary>
		public void N_SetAmounts()
		{
			List<decimal> vatRates = new List<decimal>();
			dAmounts = new List<IDetailedAmounts>();
			DetailedAmounts DetailedAmounts;
			for (int i = 0; i < RatesCount; i++)
			{
				switch (i)
				{
					// Cases 1 to 3 below repeat this case for the VAT1 to VAT3 boxes and labels.
					case 0:
						try
						{
							decimal dout = 0;
							if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT0.Text) && decimal.TryParse(tbEDandIssuingCrossAmountVAT0.Text, out dout) && dout != 0)
							{
								try
								{
									DetailedAmounts = new DetailedAmounts();
									DetailedAmounts.GrossAmount = Convert.ToDecimal(tbEDandIssuingCrossAmountVAT0.Text);
									DetailedAmounts.VATRate = Convert.ToDecimal(lblEDandIssuingVat0.Text.Replace(" %", ""));
									DetailedAmounts.Quantity = 1;
									N_GetNordicAmounts.Add(DetailedAmounts);
									vatRates.Add(DetailedAmounts.VATRate);
								}
								catch (Exception e)
								{
									e.ToString();
									MessageBox.Show(UILocals.MsgPosUIInvalidAmount0);
									tbEDandIssuingCrossAmountVAT0.Text = "";
								}
							}
						}
						catch (Exception ex)
						{
							FieldColors.SetInvalidColor(tbEDandIssuingCrossAmountVAT0);
							throw new Exception("NordicBlock.N_SetAmounts: ", ex);
						}
						break;
					case 1:
						try
						{
							decimal dout = 0;
							if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT1.Text) && decimal.TryParse(tbEDandIssuingCrossAmountVAT1.Text, out dout) && dout != 0)
							{
								try
								{
									DetailedAmounts = new DetailedAmounts();
									DetailedAmounts.GrossAmount = Convert.ToDecimal(tbEDandIssuingCrossAmountVAT1.Text);
									DetailedAmounts.VATRate = Convert.ToDecimal(lblEDandIssuingVat1.Text.Replace(" %", ""));
									DetailedAmounts.Quantity = 1;
									N_GetNordicAmounts.Add(DetailedAmounts);
									vatRates.Add(DetailedAmounts.VATRate);
								}
								catch (Exception e)
								{
									e.ToString();
									MessageBox.Show(UILocals.MsgPosUIInvalidAmount1);
									tbEDandIssuingCrossAmountVAT1.Text = "";
								}
							}
						}
						catch (Exception ex)
						{
							FieldColors.SetInvalidColor(tbEDandIssuingCrossAmountVAT1);
							throw new Exception("NordicBlock.N_SetAmounts: ", ex);
						}
						break;
					case 2:
						try
						{
							decimal dout;							
							if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT2.Text) && decimal.TryParse(tbEDandIssuingCrossAmountVAT2.Text, out dout) && dout != 0)
							{
								try
								{
									DetailedAmounts = new DetailedAmounts();
									DetailedAmounts.GrossAmount = Convert.ToDecimal(tbEDandIssuingCrossAmountVAT2.Text);
									DetailedAmounts.VATRate = Convert.ToDecimal(lblEDandIssuingVat2.Text.Replace(" %", ""));
									DetailedAmounts.Quantity = 1;
									N_GetNordicAmounts.Add(DetailedAmounts);
									vatRates.Add(DetailedAmounts.VATRate);
								}
								catch (Exception e)
								{
									e.ToString();
									MessageBox.Show(UILocals.MsgPosUIInvalidAmount2);
									tbEDandIssuingCrossAmountVAT2.Text = "";
								}
							}
						}
						catch (Exception ex)
						{
							FieldColors.SetInvalidColor(tbEDandIssuingCrossAmountVAT2);
							throw new Exception("NordicBlock.N_SetAmounts: ", ex);
						}
						break;

					case 3:
						try
						{
							decimal dout;
							if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT3.Text) && decimal.TryParse(tbEDandIssuingCrossAmountVAT3.Text, out dout) && dout != 0)
							{
								try
								{
									DetailedAmounts = new DetailedAmounts();
									DetailedAmounts.GrossAmount = Convert.ToDecimal(tbEDandIssuingCrossAmountVAT3.Text);
									DetailedAmounts.VATRate = Convert.ToDecimal(lblEDandIssuingVat3.Text.Replace(" %", ""));
									DetailedAmounts.Quantity = 1;
									N_GetNordicAmounts.Add(DetailedAmounts);
									vatRates.Add(DetailedAmounts.VATRate);
								}
								catch (Exception e)
								{
									e.ToString();
									MessageBox.Show(UILocals.MsgPosUIInvalidAmount3);
									tbEDandIssuingCrossAmountVAT3.Text = "";
								}
							}
						}
						catch (Exception ex)
						{
							FieldColors.SetInvalidColor(tbEDandIssuingCrossAmountVAT3);
							throw new Exception("NordicBlock.N_SetAmounts: ", ex);
						}
						break;
				}				
			}
			// Grid rows are added only when FormIsLoadedNordic is set and at least one box
			// produced an entry. At this point the list holds box entries only.
			if (FormIsLoadedNordic && N_GetNordicAmounts.Count > 0)
			{
				int nRows = dgvDAmounts.Rows.Count;
				for (int j = 0; j < nRows; j++)
				{
					try
					{
						object onumber = dgvDAmounts.Rows[j].Cells[ReceiptNumber.Name].Value;
						object odate = dgvDAmounts.Rows[j].Cells[ReceiptDate.Name].Value;
						object opluvatcode = dgvDAmounts.Rows[j].Cells[PLU.Name].Value;
						object odescr = dgvDAmounts.Rows[j].Cells[GoodDescription.Name].Value;
						object oquantity = dgvDAmounts.Rows[j].Cells[Quantity.Name].Value;
						// A row counts when any of its receipt number, date, PLU, description or
						// quantity cells is non-null.
						if (!Equals(onumber, null) || !Equals(odate, null) ||
						    !Equals(opluvatcode, null) || !Equals(odescr, null) || !Equals(oquantity, null))
						{
							if (vatRates.Count > 0)
							{
								string number = !Equals(onumber, null) ? onumber.ToString() : string.Empty;
								string date = !Equals(odate, null) ? odate.ToString() : string.Empty;
								string pluvatcode = !Equals(opluvatcode, null) ? opluvatcode.ToString() : string.Empty;
								string descr = !Equals(odescr, null) ? odescr.ToString() : string.Empty;
								string quantity = !Equals(oquantity, null) ? oquantity.ToString() : string.Empty;
								// A row whose receipt number, PLU and description are all empty is
								// skipped when its quantity is empty or 1 or less. Such rows count
								// as untouched default rows.
								if (number == string.Empty && pluvatcode == string.Empty && descr == string.Empty && (quantity == string.Empty || int.Parse(quantity) <= 1))
								{
									continue;
								}
								try
								{
									// Each grid row becomes an entry with gross 0, VAT rate 0 and
									// the parsed quantity. A date that does not parse in the
									// current culture becomes DateTime.MinValue, because TryParse
									// sets its out value to that on failure. A non-integer
									// quantity makes int.Parse throw, which shows the
									// invalid-amount message.
									CultureInfo provider = CultureInfo.CurrentCulture;
									DateTimeStyles styles = DateTimeStyles.None;
									DateTime.TryParse(date, provider, styles, out DateTime dateOut);
									DetailedAmounts = new DetailedAmounts();
									DetailedAmounts.GrossAmount = 0;
									DetailedAmounts.ReceiptNumber = number;
									DetailedAmounts.ReceiptDate = dateOut;
									DetailedAmounts.ProductCode = pluvatcode;
									DetailedAmounts.GoodDescription = descr;
									DetailedAmounts.VATRate = 0;
									DetailedAmounts.Quantity = int.Parse(quantity);
									N_GetNordicAmounts.Add(DetailedAmounts);
								}
								catch (Exception e)
								{
									e.ToString();
									MessageBox.Show(UILocals.MsgPosUIInvalidAmount0);
								}
							}
						}
					}
					catch (Exception ex)
					{
						FieldColors.SetInvalidColor(tbEDandIssuingCrossAmountVAT0);
						throw new Exception("NordicBlock.N_SetAmountsNordicGrid: ", ex);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the result list from the grid alone. A row is used only when all six cells are
		/// non-null and its VAT rate parses to a non-zero number. Each entry has gross 0, and the
		/// date falls back to DateTime.MinValue when it does not parse in the current culture. A
		/// conversion error shows a message and empties the first box; any other failure colours
		/// that box and is rethrown wrapped.
		/// </summary>
		public void N_SetAmountsNordicGrid()
		{
			int rows = dgvDAmounts.Rows.Count;
			dAmounts = new List<IDetailedAmounts>();
			for (int i = 0; i < rows; i++)
			{
				try
				{
					if (!Equals(dgvDAmounts.Rows[i].Cells[ReceiptNumber.Name].Value, null)
						&& !Equals(dgvDAmounts.Rows[i].Cells[ReceiptDate.Name].Value, null)
						&& !Equals(dgvDAmounts.Rows[i].Cells[PLU.Name].Value, null)
						&& !Equals(dgvDAmounts.Rows[i].Cells[GoodDescription.Name].Value, null)
						&& !Equals(dgvDAmounts.Rows[i].Cells[Quantity.Name].Value, null)
						&& !Equals(dgvDAmounts.Rows[i].Cells[VATRate.Name].Value, null))
					{
						string number = dgvDAmounts.Rows[i].Cells[ReceiptNumber.Name].Value.ToString();
						string date = dgvDAmounts.Rows[i].Cells[ReceiptDate.Name].Value.ToString();
						string pluvatcode = dgvDAmounts.Rows[i].Cells[PLU.Name].Value.ToString();
						string descr = dgvDAmounts.Rows[i].Cells[GoodDescription.Name].Value.ToString();
						string quantity = dgvDAmounts.Rows[i].Cells[Quantity.Name].Value.ToString();
						string vatrate = dgvDAmounts.Rows[i].Cells[VATRate.Name].Value.ToString();
						decimal dout = 0;
						if (decimal.TryParse(vatrate, out dout) && dout != 0)
						{
							try
							{
								CultureInfo provider = CultureInfo.CurrentCulture;
								DateTimeStyles styles = DateTimeStyles.None;
								DateTime.TryParse(date, provider, styles, out DateTime dateOut);
								DetailedAmounts DetailedAmounts = new DetailedAmounts();
								DetailedAmounts.GrossAmount = 0;
								DetailedAmounts.ReceiptNumber = number;
								DetailedAmounts.ReceiptDate = dateOut;
								DetailedAmounts.ProductCode = pluvatcode;
								DetailedAmounts.GoodDescription = descr;
								DetailedAmounts.VATRate = Convert.ToDecimal(vatrate);
								DetailedAmounts.Quantity = int.Parse(quantity);
								N_GetNordicAmounts.Add(DetailedAmounts);
							}
							catch (Exception e)
							{
								e.ToString();
								MessageBox.Show(UILocals.MsgPosUIInvalidAmount0);
								tbEDandIssuingCrossAmountVAT0.Text = "";
							}
						}
					}
				}
				catch (Exception ex)
				{
					FieldColors.SetInvalidColor(tbEDandIssuingCrossAmountVAT0);
					throw new Exception("NordicBlock.N_SetAmountsNordicGrid: ", ex);
				}
			}
		}

		/// <summary>
		/// Adds each item's gross to the box mapped to its VAT rate, skipping rates with no box.
		/// Decimal keys compare by value, so 24 and 24.00 reach the same box. Box text that does
		/// not parse counts as 0. For example, a box holding "100" and two items of 20 and 5 at its
		/// rate ends at "125".
		/// </summary>
		public void N_SetNordicAmounts(IDetailedAmounts[] detailedAmountsList)
		{
			try
			{
				foreach (IDetailedAmounts item in detailedAmountsList)
				{
					vatRatesDecimal.TryGetValue(item.VATRate, out TextBox textbox);
					if (!Equals(textbox, null))
					{
						decimal.TryParse(textbox.Text, out decimal dout);
						textbox.Text = (dout + item.GrossAmount).ToString();
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("NordicBlock.N_SetNordicAmounts: ", ex);
			}
		}

		/// <summary>
		/// Static, so it reads the boxes the static fields hold at the time of the call. Non-empty
		/// box texts are joined with "+" in VAT0 to VAT3 order, hidden boxes included; for example,
		/// "100", "", "50" and "" give "100+50". When all four are empty the result is "0".
		/// </summary>
		public static string getNordicAmount()
		{
			string myamount = string.Empty;

			if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT0.Text))
			{
				if (!string.IsNullOrEmpty(myamount))
				{
					myamount += "+";
				}
				myamount += tbEDandIssuingCrossAmountVAT0.Text;
			}
			if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT1.Text))
			{
				{
					if (!string.IsNullOrEmpty(myamount))
					{
						myamount += "+";
					}
					myamount += tbEDandIssuingCrossAmountVAT1.Text;
				}
			}
			if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT2.Text)) 
			{
				if (!string.IsNullOrEmpty(myamount))
				{
					myamount += "+";
				}
				myamount += tbEDandIssuingCrossAmountVAT2.Text;
			}
			if (!string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT3.Text))
			{
				if (!string.IsNullOrEmpty(myamount))
				{
					myamount += "+";
				}
				myamount += tbEDandIssuingCrossAmountVAT3.Text;
			}
			if(string.IsNullOrEmpty(myamount))
			{
				return "0";
			}
			return myamount;
		}

		/// <summary>
		/// Every box first runs ValidateData. Each mapped box with text must then match
		/// UILocals.AmountsValid; the first mismatch raises InvalidEntry with its rate and returns
		/// false. If no mapped box has text, every mapped box is coloured through ValidateAmount,
		/// InvalidEntry is raised for each rate, and false is returned. At least one amount is
		/// therefore required before any grid check runs.
		/// </summary>
		public bool EntriesValid()
		{
			try
			{
				tbEDandIssuingCrossAmountVAT0.ValidateData();
				tbEDandIssuingCrossAmountVAT1.ValidateData();
				tbEDandIssuingCrossAmountVAT2.ValidateData();
				tbEDandIssuingCrossAmountVAT3.ValidateData();
				bool valEmptyAmounts = true;
				foreach (KeyValuePair<Decimal, TextBox> pair in vatRatesDecimal)
				{
					if (!string.IsNullOrEmpty(pair.Value.Text))
					{
						if (!ValidateAmount(pair.Value))
						{
							invalidEntry(this, new InvalidEntryEventArgs(pair.Key.ToString()));
							return false;
						}
						valEmptyAmounts = false;						
					}
				}
				if (valEmptyAmounts)
				{
					foreach (KeyValuePair<Decimal, TextBox> pair in vatRatesDecimal)
					{
						ValidateAmount(pair.Value);
						invalidEntry(this, new InvalidEntryEventArgs(pair.Key.ToString()));						
					}
					return false;
				}
				
			}
			catch (Exception ex)
			{
				throw new Exception("NordicBlock.EntriesValid: ", ex);
			}
			// The grid is checked only when FormIsLoaded is set and options exist, and only rows
			// with a non-zero amount. Checks accumulate into valid rather than stopping early, so
			// every bad cell is coloured in one pass.
			if (FormIsLoaded)
			{
				bool valid = true;

				try
				{
					bool storedValue = true;
					bool calledOnce = false;

					containsLuxuryGoods = false;
					containsStandardGoods = false;
					if (!Equals(options, null))
					{
						foreach (DataGridViewRow dgr in dgvDAmounts.Rows)
						{
							if (hasValues(dgr))
							{
								foreach (DataGridViewCell dgc in dgr.Cells)
								{
									valid &= options.ColumnOptionsCollection.CheckValidation(dgc);
									if (dgc.Visible && dgc.OwningColumn.Name.Equals(IsLuxury.Name))
									{
										DataGridViewCheckBoxCell dgcbc = dgc as DataGridViewCheckBoxCell;
										if (!Equals(dgcbc, null))
										{
											// A null luxury cell counts as standard. Once both
											// kinds have been seen, each further luxury cell is
											// coloured invalid and the mixed-goods message is
											// sent.
											containsLuxuryGoods |= dgc.Value != null ? (bool)dgc.Value : false;
											containsStandardGoods |= dgc.Value != null ? !(bool)dgc.Value : true;
											if (containsLuxuryGoods && containsStandardGoods)
											{
												FieldColors.SetInvalidColor(dgcbc.Style);
												UserNotification(this, new UserNotificationEventArgs(UILocals.ExMixOfLuxuryAndStandard));
												valid = false;
											}
											else
											{
												var isLuxury = dgc.Value != null ? (bool) dgc.Value : false;
												if (!calledOnce)
												{
													storedValue = isLuxury;
													calledOnce = true;
												}
												else
												{
													if (!storedValue.Equals(isLuxury))
													{
														FieldColors.SetInvalidColor(dgcbc.Style);
														UserNotification(this, new UserNotificationEventArgs(UILocals.ExStandardIncoherent));
														valid = false;
													}
												}

											}
										}
									}
								}

								// Receipt numbers are checked only when the grid has a
								// ReceiptNumber column. The rule applied depends on
								// valUniqueReceiptNumbers.
								if (dgvDAmounts.Columns.Contains(ReceiptNumber.Name) && !CheckUniqueReceiptNumber(dgr.Cells[ReceiptNumber.Name].Value))
								{
									FieldColors.SetInvalidColor(dgr.Cells[ReceiptNumber.Name].Style);
									valid = false;
								}

								//if shop is  in 24 hopurs mode then seconds needed.
								if (is24HourShop)
								{
									if (Equals(dgr.Cells[ReceiptDate.Name].Value, null)
									    || string.IsNullOrEmpty(dgr.Cells[ReceiptDate.Name].Value.ToString())
									    || dgr.Cells[ReceiptDate.Name].Value.Equals(DateTime.MinValue))//seconds dropped
									{
										FieldColors.SetInvalidColor(dgr.Cells[ReceiptDate.Name].Style);
										valid = false;
									}
								}
								// A receipt date later than now is rejected. The cast requires the
								// cell to hold a DateTime.
								if (!Equals(dgr.Cells[ReceiptDate.Name].Value, null)
									&& !string.IsNullOrEmpty(dgr.Cells[ReceiptDate.Name].Value.ToString())
								 && ((DateTime)dgr.Cells[ReceiptDate.Name].Value) > DateTime.Now) //seconds dropped
								{
									{
										FieldColors.SetInvalidColor(dgr.Cells[ReceiptDate.Name].Style);
										UserNotification(this, new UserNotificationEventArgs(UILocals.MsgWarningReceiptDate));
										valid = false;
									}
								}

								// When the detail description column is visible and a threshold is
								// configured, a gross above it makes the detail description
								// mandatory. For example, with a threshold of 1000, gross 1200 and
								// an empty detail description make the row invalid.
								if (!Equals(dgr.Cells[GrossAmount.Name].Value, null) && dgr.Cells[GoodDetailDescription.Name].Visible)
								{
									decimal gross = 0;
									if (Decimal.TryParse(dgr.Cells[GrossAmount.Name].Value.ToString(), out gross))
									{
										if (posui.UIOptions.ThresholdGoodDetailDescriptionMandatorySpecified &&
												gross > posui.UIOptions.ThresholdGoodDetailDescriptionMandatory &&
										string.IsNullOrEmpty((string)dgr.Cells[GoodDetailDescription.Name].Value))
										{
											FieldColors.SetInvalidColor(dgr.Cells[GoodDetailDescription.Name].Style);
											valid = false;
										}
									}
								}

								// A visible quantity must parse to a number greater than zero.
								// Otherwise the cell is selected and coloured, and InvalidEntry is
								// raised with the Quantity column name.
								if (!Equals(dgr.Cells[Quantity.Name].Value, null) && dgr.Cells[Quantity.Name].Visible)
								{
									decimal quantity = 0;
									if (!Decimal.TryParse(dgr.Cells[Quantity.Name].Value.ToString(), out quantity) || quantity <= 0)
									{
										dgr.Cells[Quantity.Name].Selected = true;
										FieldColors.SetInvalidColor(dgr.Cells[Quantity.Name].Style);
										valid = false;
										invalidEntry(this, new InvalidEntryEventArgs(Quantity.Name));
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					throw new Exception("NordicBlock.EntriesValid: ", ex);
				}

				return valid;
			}
			return true;
		}
		
		/// <summary>
		/// A null value passes. When valUniqueReceiptNumbers is false, any receipt number may
		/// repeat across the grid only with the same date; value serves only for the null check.
		/// For example, "A1" on two different dates colours the second row's date and returns
		/// false.
		/// </summary>
		public bool CheckUniqueReceiptNumber(object value)
		{
			if (value == null)
			{
				return true;
			}

			if (!valUniqueReceiptNumbers)
			{
				Dictionary<object, object> numbers = new Dictionary<object, object>();
				foreach (DataGridViewRow dgr in dgvDAmounts.Rows)
				{
					object number = dgr.Cells[ReceiptNumber.Name].Value;
					object date = dgr.Cells[ReceiptDate.Name].Value;
					if (!Equals(number, null) && !Convert.IsDBNull(number))
					{
						if (!numbers.ContainsKey(number))
						{
							numbers.Add(number, date);
						}
						else if (!Equals(numbers[number], date))
						{
							FieldColors.SetInvalidColor(dgr.Cells[ReceiptDate.Name].Style);
							UserNotification(this, new UserNotificationEventArgs(UILocals.MsgWarningSameNumberSameDate));
							return false;
						}
					}
				}
			}
			else
			{
				// When valUniqueReceiptNumbers is true, rows whose number equals value must differ
				// in VAT rate. For example, "A1" twice at rate 24 returns false, while "A1" at
				// rates 24 and 14 passes.
				Dictionary<object, object> refunds = new Dictionary<object, object>();
				foreach (DataGridViewRow dgr in dgvDAmounts.Rows)
				{
					object number = dgr.Cells[ReceiptNumber.Name].Value;
					object vatRate = dgr.Cells[VATRate.Name].Value;
					if (!Equals(number, null) && number.Equals(value))
					{
						object entry = null;

						refunds.TryGetValue(number.ToString() + "|" + vatRate.ToString(), out entry);

						if (!Equals(entry, null))
						{
							UserNotification(this, new UserNotificationEventArgs(UILocals.MsgDuplicateReceiptNumber));
							return false;
						}
						refunds.Add(number.ToString() + "|" + vatRate.ToString(), 0);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Restores the normal colour, then tests the text against UILocals.AmountsValid and
		/// colours it invalid on a mismatch. A null control returns false.
		/// </summary>
		private static bool ValidateAmount(Control textBoxObj)
		{
			if (!Equals(textBoxObj, null))
			{
				FieldColors.ResetControl(textBoxObj);
				Regex r = new Regex(UILocals.AmountsValid);
				if (!r.IsMatch(textBoxObj.Text))
				{
					FieldColors.SetInvalidColor(textBoxObj);
					return false;
				}
				return true;
			}
			return false;
		}
		#endregion

		#region Event for Nordics blocks

		/// <summary>
		/// Typing into a box removes the invalid colour left by an earlier validation. The other
		/// three boxes behave the same way.
		/// </summary>
		private void tbEDandIssuingCrossAmountVAT0_KeyDown(object sender, KeyEventArgs e)
		{
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT0);
		}

		private void tbEDandIssuingCrossAmountVAT1_KeyDown(object sender, KeyEventArgs e)
		{
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT1);
		}

		private void tbEDandIssuingCrossAmountVAT2_KeyDown(object sender, KeyEventArgs e)
		{
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT2);
		}

		private void tbEDandIssuingCrossAmountVAT3_KeyDown(object sender, KeyEventArgs e)
		{
			FieldColors.ResetControl(tbEDandIssuingCrossAmountVAT3);
		}

		/// <summary>
		/// Shared Enter handler for all four boxes; the styling applies to whichever box raised it.
		/// </summary>
		private void ValidationControl_Enter(object sender, EventArgs e)
		{
			FieldColors.SetControl(sender as Control);
		}

		private void tbEDandIssuingCrossAmountVAT0_Click(object sender, EventArgs e)
		{
			PutFocus(sender, e);
		}

		private void tbEDandIssuingCrossAmountVAT1_Click(object sender, EventArgs e)
		{
			PutFocus(sender, e);
		}

		private void tbEDandIssuingCrossAmountVAT2_Click(object sender, EventArgs e)
		{
			PutFocus(sender, e);
		}

		private void tbEDandIssuingCrossAmountVAT3_Click(object sender, EventArgs e)
		{
			PutFocus(sender, e);
		}

		/// <summary>
		/// Clears the grid's selection and current cell before focusing the clicked box, so the
		/// grid shows no active cell.
		/// </summary>
		private void PutFocus(object sender, EventArgs e)
		{
			UnFocus();
			(sender as NumericEdit).Focus();
		}

		/// <summary>
		/// Silent while updates are suppressed or when nobody has subscribed.
		/// </summary>
		private void OnAmountChanged()
		{
			if (!Equals(AmountChanged, null) && !surpressdefault)
			{
				AmountChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Shared Leave handler for all four boxes. GetOldValue stores the new text under the box
		/// name and returns the previous one, so AmountChanged is raised only when the text
		/// changed. For example, leaving with "100" after "" raises it; leaving again with "100"
		/// does not.
		/// </summary>
		private void tbEDandIssuingCrossAmountVAT0_Leave(object sender, EventArgs e)
		{
			NumericEdit txtBox = sender as NumericEdit;
			string oldText = GetOldValue(txtBox.Name, txtBox.Text);
			if (oldText.Equals(txtBox.Text))
			{
				return;
			}
			
			OnAmountChanged();
		}

		/// <summary>
		/// Returns true when any of the four boxes has text, hidden boxes included.
		/// </summary>
		private bool isControlFilled()
		{
			bool IsEmpty = false;

			IsEmpty = IsEmpty || !string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT0.Text);
			IsEmpty = IsEmpty || !string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT1.Text);
			IsEmpty = IsEmpty || !string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT2.Text);
			IsEmpty = IsEmpty || !string.IsNullOrEmpty(tbEDandIssuingCrossAmountVAT3.Text);

			return IsEmpty;
		}


		/// <summary>
		/// ContainsKey matches only the group box's direct children by Name.
		/// </summary>
		public object GetFieldValue(string fieldName)
		{
			if (groupBoxBasicAmounts.Controls.ContainsKey(fieldName))
			{
				return groupBoxBasicAmounts.Controls[fieldName].Text;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Writes only when the control's trimmed text is empty or overrideOld is true. A null
		/// value becomes an empty string.
		/// </summary>
		public void SetFieldValue(string fieldName, object value, bool overrideOld)
		{
			if (groupBoxBasicAmounts.Controls.ContainsKey(fieldName))
			{
				if (string.IsNullOrEmpty(groupBoxBasicAmounts.Controls[fieldName].Text.Trim()) || overrideOld)
				{
					if (Equals(value, null))
					{
						groupBoxBasicAmounts.Controls[fieldName].Text = string.Empty;
					}
					else
					{
						groupBoxBasicAmounts.Controls[fieldName].Text = value.ToString();
					}
				}
			}
		}

		public bool Filled
		{
			get { return isControlFilled(); }
		}

		/// <summary>
		/// Restores the mandatory colour on every cell of every row, clearing invalid marks.
		/// </summary>
		public void ResetValidation()
		{
			foreach (DataGridViewRow dgr in dgvDAmounts.Rows)
			{
				ResetRowValidation(dgr);
			}
		}

		public void ResetRowValidation(DataGridViewRow row)
		{
			if (!Equals(row, null))
			{
				foreach (DataGridViewCell dgrc in row.Cells)
				{
					ResetCellValidation(dgrc);
				}
			}
		}

		public void ResetCellValidation(DataGridViewCell cell)
		{
			if (!Equals(cell, null))
			{
				FieldColors.SetMandatoryColor(cell.Style);
			}

		}

		/// <summary>
		/// Puts the caret after the existing text of the first box and focuses it. It returns true
		/// in every case.
		/// </summary>
		public bool SelectFirstControl()
		{
			tbEDandIssuingCrossAmountVAT0.SelectionStart = tbEDandIssuingCrossAmountVAT0.Text.Length;
			tbEDandIssuingCrossAmountVAT0.Focus();
			return true;
		}

		public int GetMinHeight()
		{
			return MinimumSize.Height;
		}

		public virtual Size GetMinSize()
		{
			return MinimumSize;
		}

		/// <summary>
		/// oldValues is keyed by control name. The first call for a key returns an empty string, so
		/// the first non-empty text counts as a change.
		/// </summary>
		private string GetOldValue(string key, string newValue)
		{
			string oldValue = string.Empty;
			if (oldValues.ContainsKey(key))
			{
				oldValue = oldValues[key].ToString();
				oldValues[key] = newValue;
			}
			else
			{
				oldValues.Add(key, newValue);
			}

			return oldValue;
		}

		private Hashtable oldValues = new Hashtable();

		/// <summary>
		/// Defaults to "n", the format the constructor gives the boxes, so a first value of "n"
		/// changes nothing.
		/// </summary>
		private string _currencyFormat = "n";

		/// <summary>
		/// Write-only. A null or unchanged value is ignored; a new one is applied to all four
		/// boxes.
		/// </summary>
		public string CurrencyFormat
		{
			set
			{
				if(value == null || _currencyFormat.Equals(value))
				{
					return;
				}

				_currencyFormat = value;
				UpdateCurrencyFormat();
			}
		}

		/// <summary>
		/// Because the boxes are static, the format applies to the boxes of the most recently built
		/// block.
		/// </summary>
		private void UpdateCurrencyFormat()
		{
			if(_currencyFormat == null)
			{
				return;
			}

			tbEDandIssuingCrossAmountVAT0.TextFormat = _currencyFormat;
			tbEDandIssuingCrossAmountVAT1.TextFormat = _currencyFormat;
			tbEDandIssuingCrossAmountVAT2.TextFormat = _currencyFormat;
			tbEDandIssuingCrossAmountVAT3.TextFormat = _currencyFormat;
		}


		#endregion
		#endregion
	}
}
