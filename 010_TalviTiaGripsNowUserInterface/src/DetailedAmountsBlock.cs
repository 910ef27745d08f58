using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;
using TalviTia.GripsNow.UserInterface.Utils;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces;
using CyroNia.common.tfs;
using CyroNia.Library.Rounding;

namespace TalviTia.GripsNow.UserInterface
{
    public partial class DetailedAmountsBlock : UserControl, IBlockControl
    {

        #region Private fields

        /// <summary>
        /// Static, so one flag is shared by every instance of the block; FormIsLoaded reads and
        /// writes it.
        /// </summary>
        static bool formIsLoaded = false;

        /// <summary>
        /// Static and three-state, so one setting is shared by every block. The delete-row click
        /// asks for confirmation only when this is true; null and false both delete the row at
        /// once.
        /// </summary>
        static bool? deleteConfirmation = null;
        /// <summary>
        /// Recomputed from scratch at the start of every EntriesValid run, from the visible
        /// IsLuxury cells of rows that carry amounts; a null IsLuxury value counts as standard. The
        /// public setters can overwrite both flags until the next run.
        /// </summary>
        bool containsLuxuryGoods = false;
        bool containsStandardGoods = false;
        /// <summary>
        /// Goods catalogue used for PLU lookup, as the GoodDescriptionCB item list and for default
        /// goods on new rows. It stays null until Goods is set; the Goods setter can put a blank
        /// entry first, and AddReceiptBlockSearchResults appends descriptions it has not seen.
        /// </summary>
        List<IGood> goods;
        /// <summary>
        /// Captured from the binding source in the constructor; the public property lets callers
        /// read or replace it.
        /// </summary>
        CurrencyManager myCurrencyManager;
        /// <summary>
        /// Grid options handed in by LoadOptions; while null, column validation, default values and
        /// MaxRows are skipped and GridMaxRows reports -1.
        /// </summary>
        GridOptionsType options;
        /// <summary>
        /// Set true on every CellEnter and cleared after the first mouse-up opens a combo's list,
        /// so only the first click in a combo cell drops it down automatically.
        /// </summary>
        private bool allowDropdown = true;
        /// <summary>
        /// Re-entrancy guard: true while CellValueChanged or RowEnter write cells themselves, so
        /// the CellValueChanged events those writes raise return at once instead of recalculating
        /// again.
        /// </summary>
        bool isSelfEditingCell;
        /// <summary>
        /// True while the DetailedAmounts setter repopulates the list. It mutes EndEdit on
        /// CellLeave, header numbering and defaults in RowsAdded, auto-edit in CellEnter, Replace,
        /// CellValueChanged and OnAmountChanged. SurpressUpdate exposes it to callers.
        /// </summary>
        bool surpressdefault;
        /// <summary>
        /// The list last passed to UpdateColumnDataSources; AddGoodDescription extends its
        /// GoodDescription entry and SetGridDefaultValues reads every entry, so it must be set
        /// before the latter runs.
        /// </summary>
        private List<ColumnDataSource> _cdsList;
        /// <summary>
        /// Chooses the rule in CheckUniqueReceiptNumber: false allows a number again only with the
        /// same date, true allows it again only with a different VAT rate.
        /// </summary>
        private bool valUniqueReceiptNumbers;
        /// <summary>
        /// When true, entering a row copies the previous row's receipt number and date into its
        /// empty cells.
        /// </summary>
        private bool preFillReceiptDetails;
        /// <summary>
        /// Switches the ReceiptDate column between date-time and date-only format and parsing, and
        /// makes the date mandatory in EntriesValid.
        /// </summary>
        private bool is24HourShop;
        /// <summary>
        /// Set when a ReceiptDate entry fails to parse; CellEnter then skips restoring the
        /// mandatory colour so the invalid colour stays visible. Every CellValidating run clears it
        /// first.
        /// </summary>
        private bool dateError;
        /// <summary>
        /// Set by the public LoadOptions; the receipt merge, PLU lookup, item calculations and
        /// several validations read it without a null check.
        /// </summary>
        POSUI posui;

        /// <summary>
        /// Maximum receipt number length taken from the ReceiptNumber column options in
        /// LoadOptions; it stays 0 when no options exist for that column, which switches off the
        /// length warning for country code 410 shops.
        /// </summary>
        private int krReceiptMaxLength;

        /// <summary>
        /// Logger named after the declaring type; dgvDAmounts_Enter writes to it when the first
        /// cell cannot be made current.
        /// </summary>
        protected readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Events

        /// <summary>
        /// Custom accessors store subscribers in OnInvalid, the same delegate EntriesValid raises
        /// for a bad quantity and OnInvalidEntry raises when the column options collection reports
        /// an invalid entry.
        /// </summary>
        public event System.EventHandler<InvalidEntryEventArgs> InvalidEntry
        {
            add { OnInvalid += value; }
            remove { OnInvalid -= value; }
        }
        /// <summary>
        /// Starts with an empty delegate that no remove ever takes out, so OnInvalid can be invoked
        /// with no subscribers and without a null check.
        /// </summary>
        EventHandler<InvalidEntryEventArgs> OnInvalid = delegate { };
        #endregion

        #region Properties and methods

        /// <summary>
        /// Public view of surpressdefault; setting it true from outside mutes the same handlers as
        /// a bulk load, until it is set back to false.
        /// </summary>
        public bool SurpressUpdate
        {
            get { return surpressdefault; }
            set { surpressdefault = value; }
        }

        /// <summary>
        /// Raised with a message to show; an empty message is sent to clear a previous one, as
        /// ReceiptDate validation and a successful PLU lookup do. OnUserNotification wraps the null
        /// check.
        /// </summary>
        public event System.EventHandler<UserNotificationEventArgs> UserNotification;

        /// <summary>
        /// Raised through OnAmountChanged, which checks for subscribers and is muted by
        /// surpressdefault, and directly after merging receipt search results.
        /// </summary>
        public event AmountChangedEventHandler AmountChanged;

        /// <summary>
        /// Relays the ReceiptBlock's ReceiptSearchRequest to the host, with this block as sender.
        /// </summary>
        public event ReceiptRequestEventHandler ReceiptBlockRequest;

        public List<IGood> Goods
        {
            get { return goods; }
            // A non-empty list whose first description is not empty gets a blank Good inserted at
            // index 0, giving the description combo an empty choice. The insert changes the
            // caller's list itself; setting a list that already starts blank adds nothing.
            // Example: Shoes, Bag becomes blank, Shoes, Bag, and setting that list again leaves it
            // as it is. CheckPLUVisibility then reconfigures the PLU and description columns.
            set
            {
                goods = value;
                if (!Object.Equals(goods, null) && goods.Count > 0 && goods[0].Description != String.Empty)
                {
                    goods.Insert(0, new Good());
                    goods[0].Description = System.String.Empty;
                }
                CheckPLUVisibility();
            }
        }

        public int GridMaxRows
        {
            // Returns -1 until options are loaded, and Clear adds GridMaxRows blank rows, so with
            // no options Clear leaves the grid empty.
            get
            {
                return options != null ? options.MaxRows : -1;
            }
        }

        /// <summary>
        /// Subscribed to ColumnOptionsCollection.InvalidEntry by LoadOptions; passes the original
        /// sender and arguments on to this block's InvalidEntry subscribers.
        /// </summary>
        public void OnInvalidEntry(object sender, InvalidEntryEventArgs e)
        {
            OnInvalid(sender, e);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DetailedAmountsList DetailedAmounts
        {
            get
            {
                // Returns null when the binding source's DataSource is not a DetailedAmountsList.
                return detailedAmountsListBindingSource.DataSource as DetailedAmountsList;
            }
            set
            {
                // Rows are cleared and re-added one by one with surpressdefault set, so RowsAdded
                // stamps no defaults and headers and CellValueChanged does no recalculation;
                // callers such as AddReceiptBlockSearchResults renumber headers and raise
                // AmountChanged themselves. Each item's description is first registered with the
                // GoodDescription data source so the combo can show it once the row binds.
                detailedAmountsListBindingSource.Clear();
                surpressdefault = true;
                foreach (DetailedAmounts amounts in value)
                {
                    AddGoodDescription(amounts);
                    detailedAmountsListBindingSource.Add(amounts);
                }
                surpressdefault = false;
            }
        }

        public void LoadBlockSettings(BlockType blockType, StringDictionary configuredValues)
        {
            // Each call adds another set of focus handlers to the receipt block, so this is meant
            // to run once per block.
            ReceiptBlock.LoadBlockSettings(blockType, configuredValues);
            SetReceiptBlockObjectGotFocusEvent(this.ReceiptBlock);
        }

        private void SetReceiptBlockObjectGotFocusEvent(Control ctl)
        {
            // Subscribes the control and, recursively, every descendant to both Enter and Click,
            // so focusing any part of the receipt block runs ReceiptBlockObjectGotFocus.
            ctl.Enter += new EventHandler(ReceiptBlockObjectGotFocus);
            ctl.Click += new EventHandler(ReceiptBlockObjectGotFocus);

            if (ctl.HasChildren)
                foreach (Control childctl in ctl.Controls)
                    SetReceiptBlockObjectGotFocusEvent(childctl);
        }

        private void ReceiptBlockObjectGotFocus(object sender, EventArgs e)
        {
            // For anything but a ComboBox, the grid's current cell is cleared through UnFocus
            // before the sender takes focus, so no grid cell stays current or in edit while the
            // receipt block is used.
            if (!(sender is ComboBox))
            {
                this.UnFocus();
                ((Control)sender).Focus();
            }
        }

        /// <summary>
        /// History of receipt search results already merged; AddReceiptBlockSearchResults reads it
        /// without a null check, so Clear, which creates it, has to run before the first merge.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DetailedAmounts> ReceiptBlockSearchResults { get; set; }
        /// <summary>
        /// Adds the search results of the ReceiptBlock to the detailed amounts
        /// </summary>
        /// <param name="results"></param>
        public void AddReceiptBlockSearchResults(DetailedAmounts[] results)
        {
            // A null or empty result array changes nothing and raises no event.
            if (results != null && results.Length > 0)
            {
                // For country code 410, every result is marked refundable before merging.
                if (posui.DeskInfo.ShopData.ShopCountryCode == 410)
                    for (int i = 0; i < results.Length; i++)
                        results[i].Refundable = true;
                // Every merged line gets the current time minus one day as its receipt date,
                // whatever date the search returned; run at 10:00, each line shows 10:00 of the
                // previous day.
                foreach (DetailedAmounts da in results)
                {
                    da.ReceiptDate = DateTime.Now.AddDays(-1);
                }
                // A fresh list collects the lines to keep plus the new results and is then
                // assigned through the DetailedAmounts setter.
                DetailedAmountsList amounts = new DetailedAmountsList(new List<DetailedAmounts>());
                // The whole batch is identified by the first result's receipt number. When that
                // number is in neither the search history nor the grid, every current row is kept
                // and the results are recorded in the history.
                if (!ReceiptBlockSearchResults.Exists(x => x.ReceiptNumber.Equals(results[0].ReceiptNumber)) && !(DetailedAmounts.Exists(x => x.ReceiptNumber != null && x.ReceiptNumber.Equals(results[0].ReceiptNumber))))
                {
                    amounts.Fill(DetailedAmounts);
                    ReceiptBlockSearchResults.AddRange(results);
                }
                else if (ReplaceReceiptMessageBox.Show() == DialogResult.Yes)
                {
                    // After the user confirms the replacement, rows with that receipt number are
                    // dropped and rows without a number or with another number are kept, so the
                    // new results take their place.
                    amounts.Fill(DetailedAmounts.FindAll(x => x.ReceiptNumber == null || !x.ReceiptNumber.Equals(results[0].ReceiptNumber)));
                    // The results go into the history only when they are not already there and the
                    // number was present in the grid, that is when it had been typed in by hand
                    // before the search.
                    if (!ReceiptBlockSearchResults.Exists(x => x.ReceiptNumber.Equals(results[0].ReceiptNumber)) && DetailedAmounts.Exists(x => x.ReceiptNumber != null && x.ReceiptNumber.Equals(results[0].ReceiptNumber)))
                        ReceiptBlockSearchResults.AddRange(results);
                }
                else
                    return;
                // Each result is appended with DetailedAmountsList.AddJapan.
                foreach (DetailedAmounts detGoodDes in results)
                {
                    amounts.AddJapan(detGoodDes);
                    #region Add good description
                    // A description the catalogue lacks is added as a new Good carrying the
                    // result's IsLuxury and VATRate with VatEnumID 2, so the description combo can
                    // display it; with no catalogue loaded this step is skipped.
                    if (this.goods != null)
                    {
                        bool goodDescriptionExists = false;
                        for (int i = 0; i < goods.Count; i++)
                        {
                            if (goods[i].Description == detGoodDes.GoodDescription)
                            {
                                goodDescriptionExists = true;
                                break;
                            }
                        }
                        if (!goodDescriptionExists)
                        {
                            Good newGood = new Good();
                            newGood.Description = detGoodDes.GoodDescription;
                            newGood.IsLuxury = detGoodDes.IsLuxury;
                            newGood.VATRate = detGoodDes.VATRate;
                            newGood.VatEnumID = 2;
                            goods.Add(newGood);
                        }
                    }
                    #endregion
                }
                // Assigning through the setter rebinds with surpressdefault set, which skips
                // header numbering and AmountChanged; both are therefore done explicitly
                // afterwards.
                DetailedAmounts = amounts;
                UpdateRowHeaders();
                AmountChanged(this, new EventArgs());
                // The loop scrolls to each row that has a receipt number and counts them. When at
                // least as many numbered rows exist as results arrived, the grid then scrolls to
                // count minus result count: with five numbered rows at the top, the last three of
                // them new, it shows row 2, the first new line.
                int scrollCounter = 0;
                for (int i = 0; i < DetailedAmounts.Count; i++)
                    if (!string.IsNullOrEmpty(DetailedAmounts[i].ReceiptNumber))
                    {
                        dgvDAmounts.FirstDisplayedScrollingRowIndex = i;
                        scrollCounter++;
                    }
                if (scrollCounter >= results.Length)
                    dgvDAmounts.FirstDisplayedScrollingRowIndex = scrollCounter - results.Length;
            }
        }
        /// <summary>
        /// Returns one entry per grid row: the PLU text, or an empty string when the PLU is null. A
        /// row with a PLU whose receipt number equals excludedReceiptNo gives no entry; a row with
        /// a null PLU gives an empty entry whatever its receipt. This pairs with
        /// UpdatePLUFromReceiptSearch, which consumes the entries in the same row order.
        /// </summary>
        private string[] GetCurrentPLUValues(string excludedReceiptNo)
        {
            List<string> plus = new List<string>();
            foreach (DataGridViewRow row in dgvDAmounts.Rows)
            {
                if (row.Cells["PLU"].Value != null)
                {
                    if (row.Cells["ReceiptNumber"].Value == null || row.Cells["ReceiptNumber"].Value.ToString() != excludedReceiptNo)
                        plus.Add(row.Cells["PLU"].Value.ToString());
                }
                else
                {
                    plus.Add(string.Empty);
                }
            }
            return plus.ToArray();
        }
        private void UpdatePLUFromReceiptSearch(DetailedAmounts[] searchResult, string[] currentPLUs, string currentReceiptNumber)
        {
            // Two cursors walk the rows in order: rows with currentReceiptNumber take the next
            // search result's ProductCode, every other row takes the next stored PLU. Example:
            // rows A, R, B with R the current receipt get currentPLUs[0],
            // searchResult[0].ProductCode, currentPLUs[1]. The arrays must hold at least as many
            // entries as matching and non-matching rows.
            int pluCounter = 0;
            int searchResultCounter = 0;
            foreach (DataGridViewRow row in dgvDAmounts.Rows)
            {
                if (row.Cells["ReceiptNumber"].Value != null && row.Cells["ReceiptNumber"].Value.ToString() == currentReceiptNumber)
                {
                    row.Cells["PLU"].Value = searchResult[searchResultCounter].ProductCode;
                    searchResultCounter++;
                }
                else
                {
                    row.Cells["PLU"].Value = currentPLUs[pluCounter];
                    pluCounter++;
                }
            }
        }
        /// <summary>
        /// Insures proper PLU when rows with GoodDescription are loaded
        /// </summary>
        /// <remarks>
        /// Gets around the behavior that prohibits an invalid default PLU 
        /// when the ComboBox refers to field GoodDescription
        /// </remarks>
        public void ReversePLUCheck()
        {
            // Runs only with a binding source and a non-empty catalogue. A row with a description
            // but an empty PLU gets the first GoodID whose description matches; -1 means no match
            // and the PLU stays empty. Both cells are cast to string, so they must hold strings or
            // null.
            if (!object.Equals(this.detailedAmountsListBindingSource, null) && !object.Equals(this.goods, null) && this.goods.Count > 0)
            {
                foreach (DataGridViewRow row in dgvDAmounts.Rows)
                {
                    if (!String.IsNullOrEmpty((string)row.Cells["GoodDescription"].Value) && String.IsNullOrEmpty((string)row.Cells["PLU"].Value))
                    {
                        long GoodID = GetGoodIDByDescription(row.Cells["GoodDescription"].Value.ToString());
                        if (GoodID > -1)
                            row.Cells["PLU"].Value = GoodID;
                    }
                }
            }
        }
        private long GetGoodIDByDescription(string description)
        {
            // Linear search; the first good whose description equals the text wins, and -1 signals
            // none.
            foreach (IGood item in this.goods)
                if (item.Description.Equals(description))
                    return item.GoodID;
            return -1;
        }

        private void AddGoodDescription(DetailedAmounts detAm)
        {
            // Empty descriptions, and calls made before UpdateColumnDataSources stored a list,
            // change nothing.
            if (String.IsNullOrEmpty(detAm.GoodDescription))
                return;
            if (_cdsList == null)
                return;
            foreach (ColumnDataSource cds in _cdsList)
            {
                if (cds.ColumnName.Equals(ColumnName.GoodDescription))
                {
                    List<DataItem> existing = cds.DataItems;
                    // The description is added once, as both text and value. The item list is
                    // pushed to the grid column named GoodDescription only when that column is a
                    // combo box column.
                    if (!existing.Exists((DataItem di) => { return detAm.GoodDescription.Equals(di.Text); }))
                    {
                        cds.DataItems.Add(new DataItem(detAm.GoodDescription, detAm.GoodDescription));
                        DataGridViewColumn dgvc = dgvDAmounts.Columns["GoodDescription"];
                        if (!Object.Equals(dgvc as DataGridViewComboBoxColumn, null))
                            cds.SetColumnDataSource(dgvc as DataGridViewComboBoxColumn);
                    }
                }
            }
        }
        #endregion

        #region Properties

        [Category("GripsProperties")]
        public string Title
        {
            // LoadOptions replaces this with options.Title when one is set, and ResetUI puts the
            // localized header back.
            get { return grAmounts.Text; }
            set { grAmounts.Text = value; }
        }

        [Category("GripsProperties")]
        public DataGridView Grid
        {
            get
            {
                // The inner grid itself; the handlers use Grid and dgvDAmounts for the same
                // object.
                return this.dgvDAmounts;
            }
        }

        [Category("GripsProperties")]
        public bool Filled
        {
            get
            {
                // True as soon as the binding source holds any item, including blank rows added by
                // Clear; isControlFilled applies the same test.
                return this.detailedAmountsListBindingSource.Count > 0;
            }
        }

        public CurrencyManager MyCurrencyManager
        {
            get { return myCurrencyManager; }
            set { myCurrencyManager = value; }
        }

        #endregion

        #region Local methods

        /// <summary>
        /// Updates the row header of the datagridview to the row number
        /// </summary>
        public void UpdateRowHeaders()
        {
            // Numbers headers from 1 in current row order. It is needed after deletes, which shift
            // later rows, and after bulk loads, during which RowsAdded skips header numbering.
            int rowheader = 1;
            foreach (DataGridViewRow row in this.dgvDAmounts.Rows)
                row.HeaderCell.Value = (rowheader++).ToString();
        }
        #region FormIsLoaded

        public static bool FormIsLoaded
        {
            // Plain accessors for the static flag, so setting it through any block affects every
            // block.
            get { return formIsLoaded; }
            set { formIsLoaded = value; }
        }

        #endregion

        #region ContainsLuxuryGoods

        public bool ContainsLuxuryGoods
        {
            // Holds the flag as last set by EntriesValid or a caller.
            get { return containsLuxuryGoods; }
            set { containsLuxuryGoods = value; }
        }

        #endregion

        #region ContainsStandardGoods

        public bool ContainsStandardGoods
        {
            get { return containsStandardGoods; }
            set { containsStandardGoods = value; }
        }

        #endregion

        #region DeleteConfirmation

        public static bool? DeleteConfirmation
        {
            // Plain accessors for the static setting that the delete-row click checks.
            get { return deleteConfirmation; }
            set { deleteConfirmation = value; }
        }

        #endregion

        public string RenamecolGrossAmountHeaderText
        {
            // Looks the GrossAmount column up by its name; ResetUI overwrites this header with the
            // localized text.
            get { return dgvDAmounts.Columns[GrossAmount.Name].HeaderText; }
            set { dgvDAmounts.Columns[GrossAmount.Name].HeaderText = value; }
        }

        public DetailedAmountsBlock()
        {
            // The columns must exist before SetGridStyles assigns their styles.
            // AutoGenerateColumns is turned off again so binding adds no column per property, the
            // binding source's currency manager is captured, and ResetUI localizes headers and the
            // add-row button.
            InitializeComponent();
            SetGridStyles();
            dgvDAmounts.AutoGenerateColumns = false;
            if (!Object.Equals(this.detailedAmountsListBindingSource, null))
            {
                this.myCurrencyManager = this.detailedAmountsListBindingSource.CurrencyManager;
            }
            ResetUI();
            grAmounts.Text = UILocals.HeaderDetailedAmounts;
        }

        /// <summary>
        /// Starts empty, so an empty format is never applied and the N2 style from SetGridStyles
        /// stays until a non-empty format arrives.
        /// </summary>
        private string _currencyFormat = string.Empty;
        /// <summary>
        /// Sets a format for the grid values
        /// </summary>
        /// <example>
        /// #,##0.000
        /// </example>
        public string CurrencyFormat
        {
            set
            {
                // Null and an unchanged value return early; for example, setting #,##0.000 twice
                // updates the columns only the first time.
                if (value == null) return;
                if (_currencyFormat.Equals(value)) return;
                _currencyFormat = value;
                UpdateCurrencyFormat();
            }
        }

        /// <summary>
        /// Gets or sets display add row button
        /// </summary>
        public bool DisplayAddRowButton
        {
            // Shows or hides the add-row button; EnableFields and DisableFields change only
            // whether it is enabled.
            get { return this.button1.Visible; }
            set { this.button1.Visible = value; }
        }

        /// <summary>
        /// Updates the format for all currency gids columns
        /// </summary>
        private void UpdateCurrencyFormat()
        {
            // The format string is stored on RoundFormatProvider itself, not per instance, so the
            // last block to set a format decides it for every provider.
            if (_currencyFormat == null) return;
            //*** Set the round format provider
            RoundFormatProvider.FormatString = _currencyFormat;

            // Replaces the N2 format from SetGridStyles on the seven amount columns, UnitNet
            // included; Quantity keeps N0.
            dgvDAmounts.Columns[this.VATAmount.Name].DefaultCellStyle.Format = this._currencyFormat;
            dgvDAmounts.Columns[this.NetAmount.Name].DefaultCellStyle.Format = this._currencyFormat;
            dgvDAmounts.Columns[this.GrossAmount.Name].DefaultCellStyle.Format = this._currencyFormat;
            dgvDAmounts.Columns[this.UnitVATAmount.Name].DefaultCellStyle.Format = this._currencyFormat;
            dgvDAmounts.Columns[this.UnitNetAmount.Name].DefaultCellStyle.Format = this._currencyFormat;
            dgvDAmounts.Columns[this.UnitNet.Name].DefaultCellStyle.Format = this._currencyFormat;
            dgvDAmounts.Columns[this.UnitGrossAmount.Name].DefaultCellStyle.Format = this._currencyFormat;

            // Each amount column gets a RoundFormatProvider; CellFormatting checks the provider's
            // type to decide whether to format a value through it.
            dgvDAmounts.Columns[this.VATAmount.Name].DefaultCellStyle.FormatProvider = new RoundFormatProvider();
            dgvDAmounts.Columns[this.NetAmount.Name].DefaultCellStyle.FormatProvider = new RoundFormatProvider();
            dgvDAmounts.Columns[this.GrossAmount.Name].DefaultCellStyle.FormatProvider = new RoundFormatProvider();
            dgvDAmounts.Columns[this.UnitVATAmount.Name].DefaultCellStyle.FormatProvider = new RoundFormatProvider();
            dgvDAmounts.Columns[this.UnitNetAmount.Name].DefaultCellStyle.FormatProvider = new RoundFormatProvider();
            dgvDAmounts.Columns[this.UnitNet.Name].DefaultCellStyle.FormatProvider = new RoundFormatProvider();
            dgvDAmounts.Columns[this.UnitGrossAmount.Name].DefaultCellStyle.FormatProvider = new RoundFormatProvider();
        }

        public void SetGridStyles()
        {
            #region Financial columns style
            // One style object is shared by the six amount columns and right-aligns values with
            // two decimals, so 1234.5 shows as 1,234.50 under a culture that uses those
            // separators.
            DataGridViewCellStyle financialStyle = new DataGridViewCellStyle();
            financialStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            financialStyle.BackColor = System.Drawing.SystemColors.Window;
            financialStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            financialStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            financialStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            financialStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            financialStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            financialStyle.Format = "N2";
            GrossAmount.DefaultCellStyle = financialStyle;
            VATAmount.DefaultCellStyle = financialStyle;
            NetAmount.DefaultCellStyle = financialStyle;
            UnitGrossAmount.DefaultCellStyle = financialStyle;
            UnitNetAmount.DefaultCellStyle = financialStyle;
            UnitVATAmount.DefaultCellStyle = financialStyle;
            #endregion


            #region Quantity columns style
            // Quantities are right-aligned and shown as whole numbers through N0.
            DataGridViewCellStyle quantityStyle = new DataGridViewCellStyle();
            quantityStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            quantityStyle.BackColor = System.Drawing.SystemColors.Window;
            quantityStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            quantityStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            quantityStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            quantityStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            quantityStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            quantityStyle.Format = "N0";
            Quantity.DefaultCellStyle = quantityStyle;
            #endregion
        }
        #endregion


        #region Public methods

        public bool isControlFilled()
        {
            // Same test as Filled.
            return detailedAmountsListBindingSource.Count > 0;
        }

        public void EnableFields()
        {
            //Disables the read only flag
            this.dgvDAmounts.ReadOnly = false;

            /*Sets the cell colors*/
            FieldColors.SetMandatoryColor(this.dgvDAmounts.DefaultCellStyle);
            this.dgvDAmounts.Refresh();

            /*Sets the delete and new button to enable*/
            this.button1.Enabled = true;

            /*Makes the delete cell visible*/
            DataGridViewColumn dgvc = dgvDAmounts.Columns["DeleteRow"];
            dgvc.Visible = true;


            //Enable receiptBlock for editing
            ReceiptBlock.EnableFields();
        }
        /// <summary>
        /// Passes the two identifiers to the receipt block's UpdateReceiptBlock.
        /// </summary>
        public void ReloadReceiptBlock_CorpID_StoreID(string corpid, string storeid)
        {
            ReceiptBlock.UpdateReceiptBlock(corpid, storeid);
        }

        /// <summary>
        /// Disables all fields in the block (use for edit mode)
        /// </summary>
        public void DisableFields()
        {
            //Disables the read only flag
            this.dgvDAmounts.ReadOnly = true;

            /*Sets the cell colors*/
            FieldColors.SetDisabledColor(this.dgvDAmounts.DefaultCellStyle);
            // The current cell is cleared before refreshing so no cell stays current or in edit
            // while the grid is read-only.
            dgvDAmounts.CurrentCell = null;
            this.dgvDAmounts.Refresh();

            /*Sets the delete and new button to disabled*/
            this.button1.Enabled = false;

            /*Makes the delete cell invisible*/
            DataGridViewColumn dgvc = dgvDAmounts.Columns["DeleteRow"];
            dgvc.Visible = false;

            ReceiptBlock.DisableFields();
        }

        /// <summary>
        /// Clears all fields in the block (use for new mode)
        /// </summary>
        public void Clear()
        {
            /*Check if the amounts are not null and clearing is possible*/
            if (object.Equals(this.detailedAmountsListBindingSource.DataSource, null) == false && this.detailedAmountsListBindingSource.DataSource.GetType().Equals(typeof(DetailedAmountsList)))
            {
                try
                {
                    // Any exception from clearing is ignored and the refill is still attempted.
                    this.detailedAmountsListBindingSource.Clear();
                }
                catch { }
            }
            // Adds GridMaxRows blank rows through AddNew, each of which runs RowsAdded for
            // defaults and the default good; with no options or MaxRows of -1 nothing is added. A
            // failing row is skipped and the rest are still tried; with MaxRows 5 the grid shows
            // five rows.
            for (int nwRow = 0; nwRow < this.GridMaxRows; nwRow++)
            {
                try
                {
                    this.detailedAmountsListBindingSource.AddNew();
                }
                catch { }
            }
            dgvDAmounts.CurrentCell = null;

            // Scrolling is guarded because there may be no row 0 to scroll to.
            if (this.dgvDAmounts.DisplayedRowCount(false) > 0)
                this.dgvDAmounts.FirstDisplayedScrollingRowIndex = 0;

            // Creates the search history on first use and empties it later, which
            // AddReceiptBlockSearchResults relies on.
            if (this.ReceiptBlockSearchResults == null)
                this.ReceiptBlockSearchResults = new List<DetailedAmounts>();
            else
                ReceiptBlockSearchResults.Clear();
        }

        /// <summary>
        /// (Re)updates the entire list of items associated to the datataggridview.
        /// Note: Stores that do not use tax-drivers require this procedure after each item item in the row has been entered.
        /// </summary>
        /// <param name="cdsList"></param>
        public void UpdateColumnDataSources(List<ColumnDataSource> cdsList)
        {
            if (!Object.Equals(cdsList, null))
            {
                // A null list is ignored and the previously stored list stays in use.
                _cdsList = cdsList;
                foreach (ColumnDataSource cds in cdsList)
                {
                    // The string indexer gives null when no column has that name, and the as-cast
                    // gives null for non-combo columns; only combo columns get their item list
                    // set.
                    DataGridViewColumn dgvc = dgvDAmounts.Columns[cds.ColumnName.ToString()];
                    DataGridViewComboBoxColumn dgvcb = dgvc as DataGridViewComboBoxColumn;
                    if (!Object.Equals(dgvcb, null))
                    {
                        cds.SetColumnDataSource(dgvcb);
                    }
                    else
                    {
                        if (cds.ColumnName.ToString().Equals(ColumnName.GoodDescription.ToString()) && cds.ColumnName.ToString().Equals(ColumnName.MeasurementUnit.ToString()))
                            continue;
                    }
                    // For every source with items other than GoodDescription and MeasurementUnit,
                    // each null cell in that column gets the first item's Value. Example: a
                    // payment method source listing Cash then Card puts Cash's value into every
                    // empty payment cell.
                    if (cds.DataItems.Count > 0 && !cds.ColumnName.ToString().Equals(ColumnName.GoodDescription.ToString()) && !cds.ColumnName.ToString().Equals(ColumnName.MeasurementUnit.ToString()))
                    {
                        foreach (DataGridViewRow gridRow in this.Grid.Rows)
                        {
                            if (Object.Equals(gridRow.Cells[cds.ColumnName.ToString()].Value, null))
                            {
                                if (cds.ColumnName.ToString().Equals(ColumnName.MeasurementUnit.ToString()))
                                    gridRow.Cells[cds.ColumnName.ToString()].Value = cds.DataItems[0].Text;
                                else
                                    gridRow.Cells[cds.ColumnName.ToString()].Value = cds.DataItems[0].Value;
                            }
                        }
                    }
                    //One item do not show items
                    if (cds.DataItems.Count.Equals(1))
                    {
                        // A source with exactly one item hides its column, since there is nothing
                        // to choose; the default fill has already put that item into empty cells.
                        // Widths are redistributed only when options are loaded.
                        dgvc.Visible = false;
                        if (!object.Equals(options, null))
                            options.ColumnOptionsCollection.SetColumnWidths(dgvDAmounts);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the current cell based on the options under options
        /// </summary>
        public bool ValidateCurrentCell()
        {
            // A disabled grid skips every check and reports valid.
            if (dgvDAmounts.Enabled)
            {
                String goodIDStr = String.Empty;
                // The good lookup runs only when a current cell exists inside the column range and
                // sits in the PLU column or in a GoodDescription column whose type is a combo box
                // column; the designer creates GoodDescription as a text box column.
                if (dgvDAmounts.Columns.Count > 0 && !object.Equals(dgvDAmounts.CurrentCell, null) && dgvDAmounts.CurrentCell.ColumnIndex > -1 && dgvDAmounts.CurrentCell.ColumnIndex < dgvDAmounts.Columns.Count && (dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].Name.Equals(this.PLU.Name) || (dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].Name.Equals(this.GoodDescription.Name) && dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].GetType().Equals(typeof(DataGridViewComboBoxColumn)))))
                {
                    /*Check if goodID exists in Goods*/
                    if (!Object.Equals(dgvDAmounts.CurrentCell.Value, null))
                    {
                        // The cell text is compared with both GoodID and Description, so one loop
                        // serves typed PLUs and picked descriptions. The loop never breaks, so
                        // every match writes and the last one wins. Example: 17 matching a good
                        // with GoodID 17 writes its description, VAT rate as text and luxury flag
                        // into the row.
                        goodIDStr = dgvDAmounts.CurrentCell.Value.ToString();
                        bool validGood = false;
                        if (!object.Equals(this.goods, null))
                        {
                            foreach (IGood good in this.goods)
                            {
                                if (good.GoodID.ToString().Equals(goodIDStr))
                                {
                                    dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["GoodDescription"].Index].Value = good.Description;
                                    dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["VATRate"].Index].Value = good.VATRate.ToString();
                                    dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns[IsLuxury.Name].Index].Value = good.IsLuxury;
                                    validGood = true;
                                }
                                // A description match only refreshes the VAT rate, because the
                                // description is already in the cell.
                                if (!String.IsNullOrEmpty(good.Description) && good.Description.Equals(goodIDStr))
                                {
                                    dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["VATRate"].Index].Value = good.VATRate.ToString();
                                    validGood = true;
                                }
                            }
                            #region no good-id found
                            // With subscribers, a miss against a non-empty catalogue reports the
                            // PLU as not found and blanks the description; a hit or an empty
                            // catalogue sends an empty message, clearing any earlier one.
                            if (!Object.Equals(UserNotification, null))
                            {
                                string message = string.Empty;
                                if (!validGood && goods.Count > 0)
                                {
                                    message = String.Format(UILocals.StatePLUNotfound, goodIDStr);
                                    dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["GoodDescription"].Index].Value = String.Empty;
                                }
                                UserNotification(this, new UserNotificationEventArgs(message));
                            }
                            #endregion
                        }
                        // Measurement units from the UI options are checked too: a value equal to
                        // an item's Name selects it in UnitOfMeasureCB, whose column name is
                        // MeasurementUnit.
                        if (!Object.Equals(posui.UIOptions.MeasurementUnit, null))
                        {
                            foreach (UnitOfMeasureTypeItem item in posui.UIOptions.MeasurementUnit.Item)
                            {
                                if (item.Name.ToString().Equals(goodIDStr))
                                {
                                    dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns[UnitOfMeasureCB.Name].Index].Value = item.Name;
                                    validGood = true;
                                }
                            }
                        }
                    }
                    //Reset default value for GoodDescription in case the PLU cell now contains null
                    else if (dgvDAmounts.Columns[dgvDAmounts.CurrentCell.ColumnIndex].Name.Equals(this.PLU.Name) && object.Equals(dgvDAmounts.CurrentCell.Value, null))
                    {
                        // Clearing the PLU also clears the description the earlier lookup wrote.
                        dgvDAmounts.CurrentRow.Cells[dgvDAmounts.Columns["GoodDescription"].Index].Value = System.String.Empty;
                    }
                }

                // Configured column validation applies only with options loaded, a current cell
                // and a row with a non-zero amount, so blank rows always pass.
                if (!Object.Equals(this.options, null) && !Object.Equals(dgvDAmounts.CurrentCell, null) && this.hasValues(dgvDAmounts.CurrentRow))
                    return this.options.ColumnOptionsCollection.CheckValidation(dgvDAmounts.CurrentCell);
            }
            return true;
        }

        /// <summary>
        /// Resets the refvalidation of all cells in the grid
        /// </summary>
        public void ResetValidation()
        {
            foreach (DataGridViewRow row in this.dgvDAmounts.Rows)
            {
                // Resetting gives each cell's own style the mandatory colour, removing the invalid
                // colour that validation set; ResetRowValidation and ResetCellValidation do the
                // same for one row or one cell, and null is ignored.
                this.ResetRowValidation(row);
            }
        }
        /// <summary>
        /// Resets the validation of all cells in a row
        /// </summary>
        /// <param name="row">The row to reset the validation</param>
        public void ResetRowValidation(DataGridViewRow row)
        {
            if (!Object.Equals(row, null))
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    ResetCellValidation(cell);
                }
            }
        }
        /// <summary>
        /// Resets the validation of a cell
        /// </summary>
        /// <param name="cell">The cell in a grid</param>
        public void ResetCellValidation(DataGridViewCell cell)
        {
            if (!Object.Equals(cell, null))
            {
                FieldColors.SetMandatoryColor(cell.Style);
            }
        }

        public void ResetUI()
        {
            // Applies localized text to the caption, every column header and the add-row button.
            // Running it after LoadOptions replaces a configured options title with the localized
            // caption.
            grAmounts.Text = UILocals.HeaderDetailedAmounts;
            GoodDescription.HeaderText = UILocals.colGoodDescription;
            GoodDetailDescription.HeaderText = UILocals.colGoodDetailDescription;
            GoodID.HeaderText = UILocals.colGoodID;
            GrossAmount.HeaderText = UILocals.colGrossAmount;
            NetAmount.HeaderText = UILocals.colNetAmount;
            PLU.HeaderText = UILocals.colPLU;
            Quantity.HeaderText = UILocals.colQuantity;
            ReceiptDate.HeaderText = UILocals.colReceiptDate;
            ReceiptNumber.HeaderText = UILocals.colReceiptNumber;
            UnitGrossAmount.HeaderText = UILocals.colUnitGrossAmount;
            UnitNetAmount.HeaderText = UILocals.colUnitNetAmount;
            UnitVATAmount.HeaderText = UILocals.colUnitVATAmount;
            VATAmount.HeaderText = UILocals.colVATAmount;
            VATRate.HeaderText = UILocals.colVATRate;
            //Without receipt we need to add our own column names...
            Refundable.HeaderText = UILocals.colRefundable;
            DeleteRow.HeaderText = UILocals.colDeleteRow;
            IsLuxury.HeaderText = UILocals.colIsLuxury;
            PurchasePaymentMethod.HeaderText = UILocals.colPurchasePaymentMethod;
            UnitNet.HeaderText = UILocals.colUnitNet;
            // UnitQuantity gets the measure header and UnitOfMeasureCB the unit-of-measure header.
            UnitQuantity.HeaderText = UILocals.colMeasure;
            UnitOfMeasureCB.HeaderText = UILocals.colUnitOfMeasure;
            button1.Text = UILocals.BtnAddRow;
            Title = UILocals.HeaderDetailedAmounts;//Label
        }

        private bool hasValues(DataGridViewRow row)
        {
            // A row counts as filled when GrossAmount, NetAmount, UnitGrossAmount, UnitNetAmount,
            // UnitNet or UnitVATAmount parses as a non-zero decimal; negative values count, and
            // VATAmount alone does not. Example: Gross null, Net 0 and UnitNet 2.5 returns true.
            decimal value = new decimal(0);
            if ((!Object.Equals(row.Cells[GrossAmount.Name].Value, null)) && Decimal.TryParse(row.Cells[GrossAmount.Name].Value.ToString(), out value) && value != new decimal(0))
            {
                return true;
            }
            return (
            (!Object.Equals(row.Cells[NetAmount.Name].Value, null)) && Decimal.TryParse(row.Cells[NetAmount.Name].Value.ToString(), out value) && value != new decimal(0)
            || (!Object.Equals(row.Cells[UnitGrossAmount.Name].Value, null)) && Decimal.TryParse(row.Cells[UnitGrossAmount.Name].Value.ToString(), out value) && value != new decimal(0)
            || (!Object.Equals(row.Cells[UnitNetAmount.Name].Value, null)) && Decimal.TryParse(row.Cells[UnitNetAmount.Name].Value.ToString(), out value) && value != new decimal(0)
            || (!Object.Equals(row.Cells[UnitNet.Name].Value, null)) && Decimal.TryParse(row.Cells[UnitNet.Name].Value.ToString(), out value) && value != new decimal(0)
            || (!Object.Equals(row.Cells[UnitVATAmount.Name].Value, null)) && Decimal.TryParse(row.Cells[UnitVATAmount.Name].Value.ToString(), out value) && value != new decimal(0))
                   ;
        }

        public void SetMinHeigth()
        {
        }

        /// <summary>
        /// Validates  entries based on the gridoptions
        /// </summary>
        /// <returns>Indicates all entries are valid</returns>
        public bool EntriesValid()
        {
            // An exception anywhere ends the scan and whatever retval held at that moment is
            // returned.
            bool retval = true;
            try
            {

                // lastLuxury holds the first visible IsLuxury value met and retlastluxury records
                // that one has been met; later values are compared with it.
                bool lastLuxury = true;
                bool retlastluxury = false;

                // Both flags start false on every run, so they describe only the current grid.
                containsLuxuryGoods = false;
                containsStandardGoods = false;

                if (!Object.Equals(options, null))
                {
                    // Rows without a non-zero amount, such as the blank rows from Clear, are
                    // skipped entirely.
                    foreach (DataGridViewRow row in dgvDAmounts.Rows)
                    {
                        if (hasValues(row))
                        {
                            //Validates all cells in a row
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                // The &= still calls CheckValidation on every cell after a
                                // failure, so every invalid cell is coloured, not only the first.
                                retval &= options.ColumnOptionsCollection.CheckValidation(cell);
                                if (cell.Visible && cell.OwningColumn.Name.Equals(IsLuxury.Name))
                                {
                                    DataGridViewCheckBoxCell dgTx = cell as DataGridViewCheckBoxCell;
                                    if (!Object.Equals(dgTx, null))
                                    {
                                        // Once both flags are set they stay set for the run, so
                                        // the mix error is reported and coloured on every later
                                        // visible IsLuxury cell as well. Example: rows checked
                                        // then unchecked mark the second row's cell.
                                        containsLuxuryGoods |= ((cell.Value != null) && (bool)cell.Value);
                                        containsStandardGoods |= ((cell.Value == null) || !(bool)cell.Value);

                                        if (containsLuxuryGoods && containsStandardGoods)
                                        {
                                            FieldColors.SetInvalidColor(dgTx.Style);
                                            UserNotification(this, new UserNotificationEventArgs(UILocals.ExMixOfLuxuryAndStandard));
                                            retval = false;
                                        }
                                        else
                                        {
                                            bool retisluxury = ((cell.Value != null) && (bool)cell.Value);
                                            if (!retlastluxury)
                                            {
                                                lastLuxury = retisluxury;
                                                retlastluxury = true;
                                            }
                                            else
                                            {
                                                if (!lastLuxury.Equals(retisluxury))
                                                {
                                                    FieldColors.SetInvalidColor(dgTx.Style);
                                                    UserNotification(this, new UserNotificationEventArgs(UILocals.ExStandardIncoherent));
                                                    retval = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //Validates checking to confirm no duplicate receipt numbers are written from wizard
                            if (dgvDAmounts.Columns.Contains(ReceiptNumber.Name) && !CheckUniqueReceiptNumber(row.Cells[ReceiptNumber.Name].Value))
                            {
                                FieldColors.SetInvalidColor(row.Cells[ReceiptNumber.Name].Style);
                                retval = false;
                            }

                            // DateTime.MinValue counts as empty here because the DataError handler
                            // stores it for a cleared date and CellFormatting shows it blank.
                            if (is24HourShop)
                            {
                                // 24hours stores, it should not be possible to clear the date field
                                if (Object.Equals(row.Cells[ReceiptDate.Name].Value, null) ||
                                    string.IsNullOrEmpty(row.Cells[ReceiptDate.Name].Value.ToString()) ||
                                    row.Cells[ReceiptDate.Name].Value.Equals(DateTime.MinValue))
                                {
                                    FieldColors.SetInvalidColor(row.Cells[ReceiptDate.Name].Style);
                                    retval = false;
                                }
                            }
                            // Any receipt date after now is rejected. Date-only entries parse to
                            // midnight, so today's date passes in ordinary shops, while in 24-hour
                            // shops a later time today fails.
                            if (!Object.Equals(row.Cells[ReceiptDate.Name].Value, null) && !String.IsNullOrEmpty(row.Cells[ReceiptDate.Name].Value.ToString()) && (DateTime)row.Cells[ReceiptDate.Name].Value > DateTime.Now)
                            {
                                FieldColors.SetInvalidColor(row.Cells[ReceiptDate.Name].Style);
                                UserNotification(this, new UserNotificationEventArgs(UILocals.MsgWarningReceiptDate));
                                retval = false;
                            }
                            // Forcing Good Detail Description
                            if (!Object.Equals(row.Cells[GrossAmount.Name].Value, null) && row.Cells[GoodDetailDescription.Name].Visible)
                            {
                                decimal grossamount = new decimal(0);
                                if (Decimal.TryParse(row.Cells[GrossAmount.Name].Value.ToString(), out grossamount)
                                    && posui.UIOptions.ThresholdGoodDetailDescriptionMandatorySpecified
                                    && grossamount > posui.UIOptions.ThresholdGoodDetailDescriptionMandatory
                                    && string.IsNullOrEmpty((string)row.Cells[GoodDetailDescription.Name].Value))
                                {
                                    FieldColors.SetInvalidColor(row.Cells[GoodDetailDescription.Name].Style);
                                    retval = false;
                                }
                            }
                            // Cannot Set Number of Pieces to 0
                            if (!Object.Equals(row.Cells[Quantity.Name].Value, null) && row.Cells[Quantity.Name].Visible)
                            {
                                decimal quantity = new decimal(0);
                                if (!Decimal.TryParse(row.Cells[Quantity.Name].Value.ToString(), out quantity) || quantity <= 0)
                                {
                                    row.Cells[Quantity.Name].Selected = true;
                                    FieldColors.SetInvalidColor(row.Cells[Quantity.Name].Style);
                                    retval = false;
                                    OnInvalid(this, new InvalidEntryEventArgs(Quantity.Name));
                                }
                            }
                            // UnitQuantity follows the same rule as Quantity, reported under its
                            // own column name.
                            if (!Object.Equals(row.Cells[UnitQuantity.Name].Value, null) && row.Cells[UnitQuantity.Name].Visible)
                            {
                                decimal unitQuantity = new decimal(0);
                                if (!Decimal.TryParse(row.Cells[UnitQuantity.Name].Value.ToString(), out unitQuantity) || unitQuantity <= 0)
                                {
                                    row.Cells[UnitQuantity.Name].Selected = true;
                                    FieldColors.SetInvalidColor(row.Cells[UnitQuantity.Name].Style);
                                    retval = false;
                                    OnInvalid(this, new InvalidEntryEventArgs(UnitQuantity.Name));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// Validates current row based on the options under options
        /// </summary>
        public bool ValidateCurrentRow()
        {
            // Unlike EntriesValid, this checks the current row even when it carries no amounts.
            bool retval = true;
            //Validate each of the source data columns
            if (!Object.Equals(options, null) && !Object.Equals(dgvDAmounts.CurrentRow, null))
            {
                foreach (DataGridViewCell cell in dgvDAmounts.CurrentRow.Cells)
                {
                    retval &= options.ColumnOptionsCollection.CheckValidation(cell);
                }

                // A duplicate number marks the cell and raises a notification here, in addition to
                // any notification from CheckUniqueReceiptNumber itself.
                if (dgvDAmounts.Columns.Contains(ReceiptNumber.Name) && !CheckUniqueReceiptNumber(dgvDAmounts.CurrentRow.Cells[ReceiptNumber.Name].Value))
                {
                    FieldColors.SetInvalidColor(dgvDAmounts.CurrentRow.Cells[ReceiptNumber.Name].Style);
                    UserNotification(this, new UserNotificationEventArgs(UILocals.MsgDuplicateReceiptNumber));
                    retval = false;
                }
            }
            return retval;
        }

        public bool CheckUniqueReceiptNumber(object value)
        {
            // Null means no receipt number was entered, which never counts as a duplicate.
            if (value == null)
                return true;//receipt number is not specified

            // In this mode the value is used only for the null check; the whole grid is scanned.
            // The first row with each number records its date, and a later row with that number
            // and a different date fails and has its date cell marked. Dates are compared with
            // Object.Equals, so two times on one day count as different.
            if (!valUniqueReceiptNumbers) //only verify the numbers of the same date
            {
                Dictionary<Object, Object> receiptNumDatePairs = new Dictionary<object, object>();  //Saves receipt numbers and dates

                foreach (DataGridViewRow gridRow in this.dgvDAmounts.Rows)
                {
                    Object rowReceiptNumber = gridRow.Cells[ReceiptNumber.Name].Value;
                    Object rowReceiptDate = gridRow.Cells[ReceiptDate.Name].Value;

                    if (rowReceiptNumber != null && !Convert.IsDBNull(rowReceiptNumber))
                    {
                        if (!receiptNumDatePairs.ContainsKey(rowReceiptNumber))
                        {
                            receiptNumDatePairs.Add(rowReceiptNumber, rowReceiptDate);
                        }
                        else
                        {   //Receipt number already exists... now we test the dates
                            if (!Object.Equals(receiptNumDatePairs[rowReceiptNumber], rowReceiptDate))
                            {
                                FieldColors.SetInvalidColor(gridRow.Cells[ReceiptDate.Name].Style);
                                UserNotification(this, new UserNotificationEventArgs(UILocals.MsgWarningSameNumberSameDate));
                                return false;
                            }
                        }
                    }
                }
                return true;
            }

            /*** BELOW: global unique rule ***/
            Dictionary<Object, Object> receiptNumberVatRates = new Dictionary<object, object>();
            // Global mode considers only rows holding the given number and keys them as number|VAT
            // rate. The same number may appear on lines with different VAT rates; a second line
            // with the same number and rate fails. Example: A1 at 10 and A1 at 20 pass, two A1
            // lines at 10 fail.
            foreach (DataGridViewRow gridRow in this.dgvDAmounts.Rows)
            {
                Object rowReceiptNumber = gridRow.Cells[ReceiptNumber.Name].Value;
                Object rowReceiptVatRates = gridRow.Cells[VATRate.Name].Value;
                if (!Object.Equals(rowReceiptNumber, null) && rowReceiptNumber.Equals(value))
                {
                    Object existingVatRate = null;
                    receiptNumberVatRates.TryGetValue(rowReceiptNumber.ToString() + "|" + rowReceiptVatRates.ToString(), out existingVatRate);
                    if (!Object.Equals(existingVatRate, null))
                    {
                        UserNotification(this, new UserNotificationEventArgs(UILocals.MsgDuplicateReceiptNumber));
                        return false;
                    }
                    else
                        receiptNumberVatRates.Add(rowReceiptNumber.ToString() + "|" + rowReceiptVatRates.ToString(), 0);
                }
            }
            return true;
        }
        #endregion

        private void dgvDAmounts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Each validation starts with the date error cleared; a failed parse sets it again.
            dateError = false;
            // Leaving these combo columns restores the mandatory colour on the cell validation may
            // have marked; the column is taken from CurrentCell, not from the event arguments.
            if (dgvDAmounts.CurrentCell.OwningColumn.Name.Equals(GoodDescriptionCB.Name))
                FieldColors.SetMandatoryColor(dgvDAmounts.CurrentRow.Cells[IsLuxury.Name].Style);
            if (dgvDAmounts.CurrentCell.OwningColumn.Name.Equals(UnitOfMeasureCB.Name))
                FieldColors.SetMandatoryColor(dgvDAmounts.CurrentRow.Cells[UnitOfMeasureCB.Name].Style);

            if (dgvDAmounts.CurrentCell.OwningColumn.Name.Equals(PurchasePaymentMethod.Name))
            {
                FieldColors.SetMandatoryColor(dgvDAmounts.CurrentRow.Cells[PurchasePaymentMethod.Name].Style);
            }

            // For ReceiptDate any earlier notification is cleared and empty text is accepted
            // without parsing; non-empty text must match one of the '|'-separated patterns from
            // the localized resources.
            if (dgvDAmounts.CurrentCell.OwningColumn.Name.Equals(ReceiptDate.Name))
            {
                OnUserNotification(string.Empty);
                if (!string.IsNullOrEmpty((string)e.FormattedValue))
                {
                    DateTime result;
                    if (this.is24HourShop)
                    {
                        // DateTime.TryParse does not the right job when both day and month parts are
                        // below or equal to 12 i.e. it only considers the first mentioned as the day
                        if (!DateTime.TryParseExact(e.FormattedValue.ToString(), UILocals.DateTimeValidations.Split('|'), null,
                                System.Globalization.DateTimeStyles.RoundtripKind, out result))
                        {

                            FieldColors.SetInvalidColor(dgvDAmounts.CurrentCell.Style);
                            // Update repaints at once so the invalid colour is visible while
                            // Cancel keeps the user in the cell; the message names the expected
                            // format.
                            dgvDAmounts.Update();
                            OnUserNotification(String.Format(UILocals.InvalidDate, UILocals.DateTimeFormat));
                            e.Cancel = true;
                            dateError = true;
                            return;
                        }
                        else
                        {
                            //DateTime.TryParseExact() does then not give us an opportunity to set the
                            //time so we need to handle this explicit here
                            dgvDAmounts.CurrentCell.Value = result;
                            FieldColors.SetMandatoryColor(dgvDAmounts.CurrentCell.Style);
                        }

                    }
                    else
                    {
                        // Ordinary shops parse against the date-only pattern list and name the
                        // date-only format in the error message.
                        if (!DateTime.TryParseExact(e.FormattedValue.ToString(), UILocals.DateValidations.Split('|'), null,
                               System.Globalization.DateTimeStyles.RoundtripKind, out result))
                        {
                            FieldColors.SetInvalidColor(dgvDAmounts.CurrentCell.Style);
                            dgvDAmounts.Update();
                            OnUserNotification(String.Format(UILocals.InvalidDate, UILocals.DateFormat));
                            e.Cancel = true;
                            dateError = true;
                            return;
                        }
                        else
                        {
                            //DateTime.TryParseExact() does then not give us an opportunity to set the
                            //time so we need to handle this explicit here
                            dgvDAmounts.CurrentCell.Value = result;
                            FieldColors.SetMandatoryColor(dgvDAmounts.CurrentCell.Style);
                        }
                    }
                }
            }

        }

        private void OnUserNotification(string text)
        {
            // Raises UserNotification only when it has subscribers.
            if (!Object.Equals(this.UserNotification, null))
            {
                this.UserNotification(this, new UserNotificationEventArgs(text));
            }
        }

        public void LoadOptions(POSUI posui, GridOptionsType Options, bool valUniqueReceiptNumbers, bool preFillReceiptDetails, bool is24HourShop, string currencyFormat)
        {
            // posui is stored even when Options is null; everything else, including the flags and
            // formats, changes only when options are given.
            this.posui = posui;
            if (!Object.Equals(Options, null))
            {
                this.options = Options;
                try
                {
                    // Removing first keeps repeated calls from stacking duplicate handlers;
                    // removing a handler that was never added does nothing.
                    this.options.ColumnOptionsCollection.InvalidEntry -= new System.EventHandler<InvalidEntryEventArgs>(this.OnInvalidEntry);
                }
                catch (Exception)
                {
                }
                this.options.ColumnOptionsCollection.InvalidEntry += new System.EventHandler<InvalidEntryEventArgs>(this.OnInvalidEntry);
                // The private LoadOptions applies the stored options to the grid; it reads posui,
                // so posui has to be stored first.
                this.LoadOptions();

                LoadOptions();
                this.valUniqueReceiptNumbers = valUniqueReceiptNumbers;
                this.preFillReceiptDetails = preFillReceiptDetails;
                this.is24HourShop = is24HourShop;
                // The ReceiptDate display format matches the pattern list that CellValidating
                // parses against for the same shop type.
                if (is24HourShop)
                {
                    dgvDAmounts.Columns[this.ReceiptDate.Name].DefaultCellStyle.Format = UILocals.DateTimeFormat;
                }
                else
                {
                    dgvDAmounts.Columns[this.ReceiptDate.Name].DefaultCellStyle.Format = UILocals.DateFormat;
                }
                // Goes through the property setter, so null or an unchanged format leaves the
                // columns as they are.
                CurrencyFormat = currencyFormat;
            }
        }

        private void dgvDAmounts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            //we need an explicit text cast so we need to check the underlaying value
            if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(ReceiptDate.Name))
            {
                // Null, DBNull and DateTime.MinValue dates display as empty, and FormattingApplied
                // stops the grid applying its own format to them.
                if (Object.Equals(e.Value, null) || System.DBNull.Value.Equals(e.Value))
                {
                    e.Value = null; e.FormattingApplied = true;
                }
                else if (((DateTime)e.Value).Equals(DateTime.MinValue))
                {
                    e.Value = null;
                    e.FormattingApplied = true;
                }
            }

            // When the row's MeasurementUnit cell lookup gives null, values in columns whose
            // provider is a RoundFormatProvider are formatted through a new RoundFormatProvider.
            if (Grid.Rows[e.RowIndex].Cells["MeasurementUnit"] == null && e.Value != null)
            {
                IFormatProvider formatProvider = dgvDAmounts.Columns[e.ColumnIndex].DefaultCellStyle.FormatProvider;
                if (formatProvider != null && formatProvider.GetType() == typeof(RoundFormatProvider))
                {
                    e.Value = String.Format(new RoundFormatProvider(), "{0}", e.Value);
                }
            }
        }
        public void AddNewRowsToBindingSource(List<ColumnDataSource> cdsList)
        {
            // DoEvents first lets pending window messages run, then the column data sources are
            // reapplied; any failure is rethrown with a localized message and the original as
            // inner exception.
            try
            {
                System.Windows.Forms.Application.DoEvents();
                this.UpdateColumnDataSources(cdsList);
            }
            catch (Exception exc)
            {
                throw new Exception(UILocals.ExCreatingNewRow, exc);
            }
        }

        /// <summary>
        /// Applies special settings for layouts that contain the attribute
        /// </summary>
        private void LoadOptions()
        {
            // Layout is suspended while options reshape the grid and resumed with a full layout
            // pass at the end.
            this.dgvDAmounts.SuspendLayout();

            if (!Object.Equals(this.options, null))
            {
                if (!string.IsNullOrEmpty(this.options.Title))
                {
                    this.grAmounts.Text = this.options.Title;
                }
                // SetGridOptions applies the configured column settings; the combo widths are then
                // copied from the columns they stand in for.
                this.options.ColumnOptionsCollection.SetGridOptions(this.dgvDAmounts);
                // Force the width of the good description.combo to match the field. This is due to the readonly
                // property of the Good combo that bars the combo to resize itself even though the visibility is
                // set only on one of them
                GoodDescriptionCB.Width = dgvDAmounts.Columns[GoodDescription.Name].Width;
                //same as above
                UnitOfMeasureCB.Width = dgvDAmounts.Columns[UnitQuantity.Name].Width;
                PurchasePaymentMethod.Width = dgvDAmounts.Columns[PurchasePaymentMethod.Name].Width;
                // Keep the maxlength of receipt number from the column options.
                if (options.ColumnOptionsCollection.GetOptionsFor(ColumnName.ReceiptNumber) != null)
                    krReceiptMaxLength = options.ColumnOptionsCollection.GetOptionsFor(ColumnName.ReceiptNumber).DataValidation.MaxLength;


                // MaxRows is copied to the grid only when the options specify it.
                if (this.options.MaxRowsSpecified)
                {
                    dgvDAmounts.MaxRows = this.options.MaxRows;
                }
                // The PLU and description combo layout is checked again now that options exist,
                // then column defaults are written into rows already present.
                this.CheckPLUVisibility();
                for (int i = 0; i < dgvDAmounts.Rows.Count; i++)
                {
                    this.options.ColumnOptionsCollection.SetDefaultValues(dgvDAmounts.Rows[i], dgvDAmounts);
                }
                // The detail description column is shown when the desk settings ask for it, and
                // widths are applied last so they account for every visibility change above.
                if (posui.DeskInfo.DetailDescriptionVisible == true)
                {
                    this.dgvDAmounts.Columns[this.GoodDetailDescription.Name].Visible = true;
                }
                this.options.ColumnOptionsCollection.SetColumnWidths(this.dgvDAmounts);
            }
            this.dgvDAmounts.ResumeLayout(true);
        }

        private void CheckPLUVisibility()
        {
            // The combo starts hidden, and stays hidden unless a non-empty catalogue and options
            // are both present. Goods and LoadOptions both call this, so whichever of them runs
            // second sets up the columns.
            GoodDescriptionCB.Visible = false;
            if (!Object.Equals(goods, null) && goods.Count > 0 && !Object.Equals(options, null))
            {
                if (!Object.Equals(PLU, null))
                {
                    PLU.Visible = false;
                    bool retvisible = false;
                    GridColumnOptionType goct = options.ColumnOptionsCollection.GetOptionsFor(ColumnName.PLU);
                    if (!Object.Equals(goct, null))
                    {
                        // PLU is shown unless its options explicitly set Visible to false.
                        retvisible = goct.VisibleSpecified && !goct.Visible;
                    }
                    if (!retvisible)
                    {
                        PLU.Visible = true;
                    }
                }
                if (!Object.Equals(GoodDescriptionCB, null))
                {
                    DataGridViewColumn dgc = dgvDAmounts.Columns[GoodDescription.Name];
                    GridColumnOptionType goct = options.ColumnOptionsCollection.GetOptionsFor(ColumnName.GoodDescription);
                    if (!Object.Equals(dgc, null))
                    {
                        // When options make GoodDescription a text box, the text column stays in
                        // use and the method returns, which also leaves UnitOfMeasureCB's
                        // visibility unchanged.
                        if (goct != null && goct.ColumnTypeSpecified && goct.ColumnType == ColumnType.TextBox)
                        {
                            //use the textbox
                            return;
                        }
                        // Otherwise the combo takes the text column's place, position, header and
                        // width, lists the catalogue by Description, and the text column is
                        // hidden.
                        GoodDescriptionCB.DisplayIndex = dgc.DisplayIndex;
                        GoodDescriptionCB.HeaderText = dgc.HeaderText;
                        GoodDescriptionCB.Width = dgc.Width;
                        GoodDescriptionCB.DataSource = goods;
                        GoodDescriptionCB.DisplayMember = "Description";
                        GoodDescriptionCB.ValueMember = "Description";
                        GoodDescriptionCB.CellTemplate.Value = goods[0].Description;
                        GoodDescriptionCB.DefaultCellStyle.NullValue = String.Empty;
                        // The template ends with an empty value and null shows as empty, so new
                        // rows show the blank choice.
                        GoodDescriptionCB.CellTemplate.Value = String.Empty;
                        dgc.Visible = false;
                        GoodDescriptionCB.Visible = true;
                    }
                }
            }
            UnitOfMeasureCB.Visible = false;
        }

        /// <summary>
        /// Matches the cell's text against the localized AmountsValid pattern; a mismatch marks the
        /// cell invalid and returns false, and a null cell also returns false.
        /// </summary>
        private static bool ValidateAmount(DataGridViewCell cell)
        {
            if (!Object.Equals(cell, null))
            {
                Regex regEx = new Regex(UILocals.AmountsValid);
                if (!regEx.IsMatch(cell.Value.ToString()))
                {
                    FieldColors.SetInvalidColor(cell.Style);
                    return false;
                }
                return true;
            }
            return false;
        }

        private void dgvAmounts_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling the event replaces the grid's default error dialog. Amount, PLU and
            // UnitQuantity columns fall back to decimal 0 and Quantity to the text 0.
            if (this.Grid.Columns[e.ColumnIndex].Name.Equals(PLU.Name) ||
                this.Grid.Columns[e.ColumnIndex].Name.Equals(VATAmount.Name) ||
                this.Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name) ||
                this.Grid.Columns[e.ColumnIndex].Name.Equals(NetAmount.Name) ||
                this.Grid.Columns[e.ColumnIndex].Name.Equals(UnitGrossAmount.Name) ||
                this.Grid.Columns[e.ColumnIndex].Name.Equals(UnitNetAmount.Name) ||
                this.Grid.Columns[e.ColumnIndex].Name.Equals(UnitVATAmount.Name) ||
                this.Grid.Columns[e.ColumnIndex].Name.Equals(UnitQuantity.Name))
            {
                this.Grid[e.ColumnIndex, e.RowIndex].Value = (decimal)0;
            }
            else
            {
                if (this.Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name))
                    this.Grid[e.ColumnIndex, e.RowIndex].Value = "0";
                else
                {
                    // A DBNull error in ReceiptDate stores DateTime.MinValue, which CellFormatting
                    // displays as empty and EntriesValid treats as no date.
                    if (this.Grid.Columns[e.ColumnIndex].Name.Equals(this.ReceiptDate.Name) && e.Exception.Message.Contains("DBNull"))
                    {
                        this.dgvDAmounts.Rows[e.RowIndex].Cells[this.ReceiptDate.Name].Value = DateTime.MinValue;
                        e.Cancel = false;
                    }
                }
            }
        }

        private void detailedAmountsListBindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            // Only calls e.ToString() and discards the result, so nothing is reported.
            e.ToString();
        }

        private void dgvDAmounts_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (!this.surpressdefault)
            {
                try
                {
                    // Leaving a cell commits its edit so CellValueChanged runs for it; exceptions
                    // from EndEdit are ignored.
                    this.dgvDAmounts.EndEdit();
                }
                catch (Exception exc)
                {
                    exc.ToString();
                    // this happens when trying to use readonly fields
                }
            }
        }

        private void OnAmountChanged()
        {
            // Skipped during bulk loads, so callers that load data raise the event themselves.
            if (!Object.Equals(this.AmountChanged, null) && !this.surpressdefault)
            {
                this.AmountChanged(this, new EventArgs());
            }
        }

        private void dgvDAmounts_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Skipped during bulk loads, when DetailedAmounts or the caller renumbers headers
            // afterwards.
            if (!surpressdefault)
            {
                Exception ex = null;
                try
                {
                    if (e.RowCount > 0 && e.RowIndex > -1)
                    {
                        // Each new row gets a 1-based header, and column defaults once options
                        // exist: rows added at index 3 with a count of 2 get headers 4 and 5.
                        for (int index = e.RowIndex; index < e.RowIndex + e.RowCount; index++)
                        {
                            try
                            {
                                dgvDAmounts.Rows[index].HeaderCell.Value = (index + 1).ToString();
                                if (!Object.Equals(options, null))
                                {
                                    options.ColumnOptionsCollection.SetDefaultValues(dgvDAmounts.Rows[index], dgvDAmounts);
                                }
                            }
                            catch (Exception exc)
                            {
                                // A failure in numbering or defaults is remembered and the
                                // remaining rows are still processed; the last one remembered is
                                // rethrown after the loop.
                                ex = exc;
                            }
                            // Every good marked IsDefault writes its ID, description, VAT rate and
                            // luxury flag into the row, so the last default good wins. An
                            // exception from this loop is discarded by the outer catch and ends
                            // processing of the remaining rows.
                            foreach (IGood gd in this.goods)
                            {
                                if (gd.IsDefault)
                                {
                                    dgvDAmounts.Rows[index].Cells[dgvDAmounts.Columns[PLU.Name].Index].Value = gd.GoodID;
                                    dgvDAmounts.Rows[index].Cells[dgvDAmounts.Columns[GoodID.Name].Index].Value = gd.GoodID;
                                    dgvDAmounts.Rows[index].Cells[dgvDAmounts.Columns["GoodDescription"].Index].Value = gd.Description;
                                    dgvDAmounts.Rows[index].Cells[dgvDAmounts.Columns["VATRate"].Index].Value = gd.VATRate.ToString();
                                    dgvDAmounts.Rows[index].Cells[dgvDAmounts.Columns[IsLuxury.Name].Index].Value = gd.IsLuxury;
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    exc.ToString();
                }
                if (!Object.Equals(ex, null))
                {
                    throw ex;
                }
            }
        }

        public void SetGridDefaultValues()
        {
            // Fills every null cell named after a data source with the first item's Value, with no
            // exclusions; _cdsList must be set and every source must have at least one item.
            foreach (DataGridViewRow gridRow in this.dgvDAmounts.Rows)
                foreach (ColumnDataSource cds in this._cdsList)
                    if (Object.Equals(gridRow.Cells[cds.ColumnName.ToString()].Value, null))
                        gridRow.Cells[cds.ColumnName.ToString()].Value = cds.DataItems[0].Value;
        }

        private void dgvDAmounts_ClearRowTriggered(object sender, System.EventArgs e)
        {
            // The current item is replaced by a new empty DetailedAmounts at the same position,
            // the cursor goes to the first cell of that row, and column defaults are reapplied;
            // options must be loaded.
            dgvDAmounts.CurrentCell = dgvDAmounts.Rows[Replace(detailedAmountsListBindingSource.Current, new TalviTia.GripsNow.Interfaces.DetailedAmounts())].Cells[0];
            this.options.ColumnOptionsCollection.SetDefaultValues(dgvDAmounts.CurrentRow, dgvDAmounts);
        }

        /// <summary>
        /// Replaces an object in the list with another object
        /// </summary>
        /// <param name="oldObj">Object to be replaced</param>
        /// <param name="newObj">Object to replace</param>
        /// <returns>Index of the element</returns>
        private int Replace(object oldObj, object newObj)
        {
            // During bulk loads nothing is replaced and -1 is returned.
            if (!surpressdefault)
            {
                // After the removal, an index at or past the end means the replaced item was last,
                // so Add appends; otherwise Insert puts the new item back at the same position.
                // Example: in a list of three, replacing index 2 leaves two items and Add puts the
                // new one at 2.
                int index = detailedAmountsListBindingSource.IndexOf(oldObj);
                detailedAmountsListBindingSource.RemoveAt(index);
                if (index >= detailedAmountsListBindingSource.Count)
                {
                    detailedAmountsListBindingSource.Add(newObj);
                }
                else
                {
                    detailedAmountsListBindingSource.Insert(index, newObj);
                }
                return index;
            }
            return -1;
        }

        /// <summary>
        /// Loads all items in a specific column into an object
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns></returns>
        public object GetFieldValue(String fieldName)
        {
            try
            {
                // Returns the column's values as one string per row, or null when no column has
                // that name. A null cell value throws inside the loop and the whole call then
                // returns null.
                DataGridViewColumn dgvc = dgvDAmounts.Columns[fieldName];
                if (!Object.Equals(dgvc, null))
                {
                    string[] retval = new string[dgvDAmounts.Rows.Count];
                    for (int counter = 0; counter < dgvDAmounts.Rows.Count; counter++)
                    {
                        retval[counter] = this.dgvDAmounts.Rows[counter].Cells[dgvc.Name].Value.ToString();
                    }
                    return retval;
                }
            }
            catch (Exception exc)
            {
                exc.ToString();
            }
            return null;
        }

        /// <summary>
        /// Loads all items in a specific column into an object
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="value">The value to load.</param>
        public void SetFieldValue(String fieldName, object value, bool overrideOld)
        {
            // Writes the same value into the named column of every row, ignoring per-row failures;
            // an unknown column name changes nothing.
            DataGridViewColumn dgvc = dgvDAmounts.Columns[fieldName];
            if (!Object.Equals(dgvc, null))
            {
                for (int counter = 0; counter < dgvDAmounts.Rows.Count; counter++)
                {
                    try
                    {
                        this.dgvDAmounts.Rows[counter].Cells[dgvc.Name].Value = value;
                    }
                    catch (Exception exc)
                    {
                        exc.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first control and sets the focus
        /// </summary>
        /// <returns></returns>
        public bool SelectFirstControl()
        {
            // A disabled or empty grid gets no focus and false is returned.
            if (dgvDAmounts.Enabled && dgvDAmounts.RowCount > 0)
            {
                dgvDAmounts.Focus();
                // GetFirstDisplayedCell on the custom grid gives a column index; the first row's
                // cell in that column becomes current and selected only when the index is inside
                // the column range, yet true is returned once the grid has focus.
                int firstcell = dgvDAmounts.GetFirstDisplayedCell();
                if (firstcell > -1 && firstcell < this.dgvDAmounts.Columns.Count)
                {
                    dgvDAmounts.CurrentCell = dgvDAmounts[firstcell, 0];
                    dgvDAmounts.CurrentCell.Selected = true;
                }
                return true;
            }
            return false;
        }

        public int GetMinHeight()
        {
            // Both report the control's MinimumSize.
            return MinimumSize.Height;
        }

        public virtual System.Drawing.Size GetMinSize()
        {
            return MinimumSize;
        }

        private void dgvDAmounts_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Starts editing with the cell's whole text selected.
            dgvDAmounts.BeginEdit(true);
        }

        private void dgvDAmounts_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > -1)
            {
                // Clicking a delete button removes its row; the confirmation text shows the row's
                // 1-based number, matching the row header.
                if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(DeleteRow.Name) && e.RowIndex > -1)
                {
                    // GetValueOrDefault is true only for a non-null true value, so confirmation is
                    // asked only when DeleteConfirmation was set to true.
                    if (DeleteConfirmation != null && DeleteConfirmation.GetValueOrDefault() && DeleteConfirmation.HasValue)
                    {
                        YesNoMessageBox msgBox = new YesNoMessageBox {
                            Text = UILocals.MsgCaptionConfirmation,
                            Content = { Text = (String.Format(UILocals.MsgDeleteRowMsgBox, e.RowIndex + 1)) }
                        };
                        if (msgBox.ShowDialog() == DialogResult.Yes)
                        {
                            DeleteRowEntry(e);
                        }
                    }
                    else
                    {
                        DeleteRowEntry(e);
                    }
                }
                // A checkbox change stays in edit until committed; EndEdit commits it at once so
                // CellValueChanged runs and AmountChanged reflects the new refundable state.
                if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(Refundable.Name))
                {
                    dgvDAmounts.EndEdit();
                }
            }
        }

        private void DeleteRowEntry(DataGridViewCellEventArgs e)
        {
            // Removing a bound row removes its item from the list; headers are renumbered because
            // later rows move up, and AmountChanged is raised because totals change.
            dgvDAmounts.Rows.RemoveAt(e.RowIndex);
            UpdateRowHeaders();
            OnAmountChanged();
        }


        private void dgvDAmounts_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > -1)
            {
                // A double click toggles the checkbox a second time, so that change is committed
                // at once too.
                if (dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(Refundable.Name))
                {
                    dgvDAmounts.EndEdit();
                }
            }
        }

        private void dgvDAmounts_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Delete button cells are painted normally, then the error icon is drawn over them,
            // and Handled stops the default drawing.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && dgvDAmounts.Columns[e.ColumnIndex].Name.Equals(DeleteRow.Name))
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                ImageAttributes attr = new ImageAttributes();
                // The icon's top-left pixel colour is made transparent.
                attr.SetColorKey(UILocals.error.GetPixel(0, 0), UILocals.error.GetPixel(0, 0));

                // The icon is drawn 15 pixels square, 3 pixels below the top, and offset from the
                // horizontal centre: a cell 60 pixels wide starting at 100 gets the icon at 122.
                e.Graphics.DrawImage(
                    UILocals.error,
                    new Rectangle(e.CellBounds.Left + (e.CellBounds.Width / 2) - 8, e.CellBounds.Top + 3, 15, 15),
                    0,
                    0,
                    16,
                    16,
                    GraphicsUnit.Pixel,
                    attr);

                //Stop painting process.
                e.Handled = true;
            }
        }

        private void dgvDAmounts_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Each cell entry allows one automatic dropdown and restores the mandatory colour,
            // unless a date error is pending.
            allowDropdown = true;
            if (!dateError)
                FieldColors.SetMandatoryColor(dgvDAmounts.CurrentCell.Style);
            // An editable, displayed cell in an enabled grid goes straight into edit, except
            // during bulk loads; exceptions from BeginEdit are ignored.
            if (!surpressdefault && dgvDAmounts.CurrentCell.Displayed && !dgvDAmounts.CurrentCell.ReadOnly && dgvDAmounts.Enabled)
            {
                try
                {
                    dgvDAmounts.BeginEdit(true);
                }
                catch (Exception exc)
                {
                    // this happens when trying to use readonly fields
                    exc.ToString();
                }
            }
            try
            {
                // An empty ReceiptDate cell is filled with the current date and time when entered
                // in an enabled grid, in both shop types; errors here are ignored.
                if (dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.Name.Equals(ReceiptDate.Name) &&
                    string.IsNullOrEmpty((string)dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue) && dgvDAmounts.Enabled)
                {
                    if (this.is24HourShop)
                    {
                        dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DateTime.Now;
                    }
                    else
                    {
                        dgvDAmounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DateTime.Now;
                    }
                    dgvDAmounts.RefreshEdit();//it is necessary to updade the value without it the date grid will keep empty.
                }
            }
            catch (Exception)
            { }
        }

        private void dgvDAmounts_Enter(object sender, EventArgs e)
        {
            // Mono enters the grid again when BeginEdit focuses the editing control: a cell already current (or being edited) stays current.
            if (this.dgvDAmounts.CurrentCell != null)
                return;
            // With no current cell, the first displayed cell becomes current, which runs CellEnter
            // and starts editing it; a failure is only logged.
            if (this.dgvDAmounts.DisplayedRowCount(true) > 0 && this.dgvDAmounts.DisplayedColumnCount(true) > 0)
                try
                {
                    this.dgvDAmounts.CurrentCell = this.dgvDAmounts.FirstDisplayedCell;
                }
                catch (Exception ex)
                {
                    log.Error("Could not set first set in detailedamounts grid" + ex.Message);
                }
        }

        private void dgvDAmounts_Leave(object sender, EventArgs e)
        {
            // Clearing the current cell on leave means the next entry goes through
            // dgvDAmounts_Enter and starts at the first displayed cell.
            this.UnFocus();
        }

        /// <summary>
        /// Gives the focus away from the grid
        /// </summary>
        public void UnFocus()
        {
            try
            {
                // Exceptions from clearing the current cell are ignored.
                dgvDAmounts.CurrentCell = null;
            }
            catch (Exception exc)
            {
                exc.ToString();
            }
        }

        private void ReadGoodDescriptions(DataGridViewComboBoxCell cell)
        {
            if (!Object.Equals(cell, null))
            {
                // The good is found by comparing its description with the cell value; foundIndex
                // counts goods up to and including the match.
                if (!Object.Equals(cell.Value, null))
                {
                    int foundIndex = -1;
                    bool found = false;
                    foreach (IGood good in goods)
                    {
                        foundIndex++;
                        if (Object.Equals(good.Description, cell.Value))
                        {
                            found = true;
                            break;
                        }
                    }
                    // The match writes its ID, description, VAT rate as text and luxury flag into
                    // the row and makes Quantity editable. A luxury good instead fixes Quantity at
                    // 1 and makes it read-only; picking a luxury watch after a blank entry sets
                    // foundIndex to 1 and locks the quantity.
                    if (found && foundIndex > -1 && foundIndex < goods.Count)
                    {
                        dgvDAmounts.Rows[cell.RowIndex].Cells[GoodID.Name].Value = goods[foundIndex].GoodID;
                        dgvDAmounts.Rows[cell.RowIndex].Cells[GoodDescription.Name].Value = goods[foundIndex].Description;
                        dgvDAmounts.Rows[cell.RowIndex].Cells[VATRate.Name].Value = goods[foundIndex].VATRate.ToString();
                        dgvDAmounts.Rows[cell.RowIndex].Cells[IsLuxury.Name].Value = goods[foundIndex].IsLuxury;
                        FieldColors.SetMandatoryColor(dgvDAmounts.Rows[cell.RowIndex].Cells[IsLuxury.Name].Style);
                        dgvDAmounts.Rows[cell.RowIndex].Cells[Quantity.Name].ReadOnly = false;
                        if (goods[foundIndex].IsLuxury)
                        {
                            dgvDAmounts.Rows[cell.RowIndex].Cells[Quantity.Name].Value = 1;
                            dgvDAmounts.Rows[cell.RowIndex].Cells[Quantity.Name].ReadOnly = true;
                        }
                    }
                }
                else
                {
                    // An emptied description unchecks IsLuxury.
                    dgvDAmounts.Rows[cell.RowIndex].Cells[IsLuxury.Name].Value = false;
                }
            }
        }
        private void ReadUnitOfMeasure(DataGridViewComboBoxCell cell)
        {
            if (!Object.Equals(cell, null) && !Object.Equals(cell.Value, null))
            {
                // Copies the row's MeasurementUnit cell value into the UnitOfMeasureCB cell when
                // the combo cell has a value.
                dgvDAmounts.Rows[cell.RowIndex].Cells[this.UnitOfMeasureCB.Name].Value = dgvDAmounts.Rows[cell.RowIndex].Cells[MeasurementUnit.Name].Value;
            }
        }

        private void dgvDAmounts_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Runs only for user edits in real cells: not during bulk loads, not while a handler
            // writes cells, and not without a current cell.
            if (!surpressdefault && !isSelfEditingCell && Grid.CurrentCell != null && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                //Validate the current cell
                isSelfEditingCell = true;
                // ValidateCurrentCell runs first, so a typed PLU has already filled description,
                // VAT rate and luxury flag before anything below reads them.
                ValidateCurrentCell();
                bool vatRateChange = false;

                try
                {
                    if (Grid.Columns[e.ColumnIndex].Name.Equals(IsLuxury.Name))
                    {
                        e.ToString();
                    }
                    // The VAT rate text is compared before and after reading the picked good; a
                    // change such as 10 to 20 sets vatRateChange so the amounts are recalculated
                    // further down.
                    if (Grid.Columns[e.ColumnIndex].Name.Equals(GoodDescriptionCB.Name))
                    {
                        String previousRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
                        this.ReadGoodDescriptions(Grid.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell);
                        String currentRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
                        if (!String.Equals(previousRate, currentRate))
                            vatRateChange = true;
                    }
                    else if (Grid.Columns[e.ColumnIndex].Name.Equals(UnitOfMeasureCB.Name))
                    {
                        this.ReadUnitOfMeasure(Grid.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell);
                    }
                    else if (Grid.Columns[e.ColumnIndex].Name.Equals(GoodDescription.Name))
                    {
                        String previousRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
                        // Editing the description text unlocks the IsLuxury checkbox.
                        DataGridViewCheckBoxCell luxuryCell = Grid.Rows[e.RowIndex].Cells[IsLuxury.Name] as DataGridViewCheckBoxCell;
                        if (luxuryCell != null)
                            luxuryCell.ReadOnly = false;
                        String currentRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
                        if (!String.Equals(previousRate, currentRate))
                            vatRateChange = true;
                    }
                    // After a quantity, luxury or PLU change, a luxury row's quantity is forced to
                    // 1, written as text.
                    if (Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name) || Grid.Columns[e.ColumnIndex].Name.Equals(IsLuxury.Name) || Grid.Columns[e.ColumnIndex].Name.Equals(PLU.Name))
                    {
                        String previousRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
                        DataGridViewTextBoxCell quantityCell = Grid.Rows[e.RowIndex].Cells[Quantity.Name] as DataGridViewTextBoxCell;
                        //allow editing if the shop is a validating shop and set luxury goods to 1
                        DataGridViewCheckBoxCell luxuryCell = Grid.Rows[e.RowIndex].Cells[IsLuxury.Name] as DataGridViewCheckBoxCell;
                        if (!Object.Equals(luxuryCell, null) && !Object.Equals(luxuryCell.Value, null) && (bool)luxuryCell.Value)
                        {
                            quantityCell.Value = "1";
                        }
                        String currentRate = dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value == null ? "" : dgvDAmounts.Rows[e.RowIndex].Cells[VATRate.Name].Value.ToString();
                        if (!String.Equals(previousRate, currentRate))
                            vatRateChange = true;
                    }
                    // Receipt number length warnings: country code 410 shops named in
                    // posui.krShopName are warned when the number is longer than 16 and shorter
                    // than the configured maximum, other shops whenever it is longer than 16.
                    // Example: with a maximum of 20, a number of length 18 warns and length 20
                    // does not.
                    if (Grid.Columns[e.ColumnIndex].Name.Equals(ReceiptNumber.Name))
                    {
                        string receiptNumber = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
                        // Some Korean stores: warn when the receipt number is longer than 16 characters
                        // but shorter than the configured maximum length
                        if (posui.SelectedShop.ShopInformation.ShopCountryCode == 410 && (posui.krShopName == "Obrora" || posui.krShopName == "Galleria"))
                        {
                            if (krReceiptMaxLength > 0 && !string.IsNullOrEmpty(receiptNumber) && receiptNumber.Length > 16 && receiptNumber.Length < krReceiptMaxLength && !Object.Equals(this.UserNotification, null))
                                this.UserNotification(this, new UserNotificationEventArgs(UILocals.ValidationReceiptNumber));
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(receiptNumber) && receiptNumber.Length > 16 && !Object.Equals(this.UserNotification, null))
                                this.UserNotification(this, new UserNotificationEventArgs(UILocals.MsgTrunkReceiptNumber));
                        }
                    }

                    // Amount cells are passed through OnTheFlyCalc.TryDoCalc and stored as a
                    // decimal; a failing conversion stores 0.
                    if (Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitGrossAmount.Name)
                         || Grid.Columns[e.ColumnIndex].Name.Equals(this.VATAmount.Name)
                         || Grid.Columns[e.ColumnIndex].Name.Equals(this.GrossAmount.Name)
                         || Grid.Columns[e.ColumnIndex].Name.Equals(this.NetAmount.Name)
                         || Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitGrossAmount.Name)
                         || Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitNetAmount.Name)
                         || Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitVATAmount.Name)
                         || Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitNet.Name)
                        )
                    {
                        try
                        {
                            Grid[e.ColumnIndex, e.RowIndex].Value = Convert.ToDecimal(OnTheFlyCalc.TryDoCalc(Grid[e.ColumnIndex, e.RowIndex].Value).ToString());
                        }
                        catch (Exception exc)
                        {
                            // this happens when trying to use readonly fields
                            exc.ToString();
                            Grid[e.ColumnIndex, e.RowIndex].Value = (decimal)0;
                        }
                        //Check and calculate dependent amount
                        //we need a not null and not empty value
                        if (!Grid[e.ColumnIndex, e.RowIndex].Value.ToString().Equals("0"))
                        {
                            if (Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitGrossAmount.Name))
                            {
                                CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromGross(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value), (Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                                if (Grid["UnitNetAmount", e.RowIndex] != null)
                                {
                                    Grid["UnitNetAmount", e.RowIndex].Value = (decimal)retamount.NetAmount;
                                }
                                if (Grid["UnitVATAmount", e.RowIndex] != null)
                                {
                                    Grid["UnitVATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount;
                                }
                            }
                            else if (Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitNetAmount.Name))
                            {
                                CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromNet(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value), (Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                                if (Grid["UnitVATAmount", e.RowIndex] != null)
                                {
                                    Grid["UnitVATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount;
                                }
                                if (Grid["UnitGrossAmount", e.RowIndex] != null)
                                {
                                    Grid["UnitGrossAmount", e.RowIndex].Value = (decimal)retamount.GrossAmount;
                                }
                            }
                            else if (Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitVATAmount.Name))
                            {
                                CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromVat(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value), (Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                                if (Grid["UnitNetAmount", e.RowIndex] != null)
                                {
                                    Grid["UnitNetAmount", e.RowIndex].Value = (decimal)retamount.NetAmount;
                                }
                                if (Grid["UnitGrossAmount", e.RowIndex] != null)
                                {
                                    Grid["UnitGrossAmount", e.RowIndex].Value = (decimal)retamount.GrossAmount;
                                }
                            }
                            else if (Grid.Columns[e.ColumnIndex].Name.Equals(this.GrossAmount.Name))
                            {
                                CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromGross(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value), (Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                                if (Grid["NetAmount", e.RowIndex] != null)
                                {
                                    Grid["NetAmount", e.RowIndex].Value = (decimal)retamount.NetAmount;
                                }
                                if (Grid["VATAmount", e.RowIndex] != null)
                                {
                                    Grid["VATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount;
                                }
                            }
                            else if (Grid.Columns[e.ColumnIndex].Name.Equals(this.NetAmount.Name))
                            {
                                CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromNet(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value), (Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                                if (Grid["GrossAmount", e.RowIndex] != null)
                                {
                                    Grid["GrossAmount", e.RowIndex].Value = (decimal)retamount.GrossAmount;
                                }
                                if (Grid["VATAmount", e.RowIndex] != null)
                                {
                                    Grid["VATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount;
                                }
                            }
                            else if (Grid.Columns[e.ColumnIndex].Name.Equals(this.VATAmount.Name))
                            {
                                CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromVat(Convert.ToDouble(Grid[e.ColumnIndex, e.RowIndex].Value), Convert.ToDouble(Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                                if (Grid["GrossAmount", e.RowIndex] != null)
                                {
                                    Grid["GrossAmount", e.RowIndex].Value = (decimal)retamount.GrossAmount;
                                }
                                if (Grid["NetAmount", e.RowIndex] != null)
                                {
                                    Grid["NetAmount", e.RowIndex].Value = (decimal)retamount.NetAmount;
                                }
                            }
                        }
                        else
                        {
                            // A zero amount zeroes every unit and total net, VAT and gross cell of
                            // the row and restores the luxury cell's colour.
                            Grid["UnitNetAmount", e.RowIndex].Value = 0;
                            Grid["UnitVATAmount", e.RowIndex].Value = 0;
                            Grid["UnitVATAmount", e.RowIndex].Value = 0;
                            Grid["UnitGrossAmount", e.RowIndex].Value = 0;
                            Grid["UnitNetAmount", e.RowIndex].Value = 0;
                            Grid["UnitGrossAmount", e.RowIndex].Value = 0;
                            Grid["NetAmount", e.RowIndex].Value = 0;
                            Grid["VATAmount", e.RowIndex].Value = 0;
                            Grid["GrossAmount", e.RowIndex].Value = 0;
                            Grid["VATAmount", e.RowIndex].Value = 0;
                            Grid["GrossAmount", e.RowIndex].Value = 0;
                            Grid["NetAmount", e.RowIndex].Value = 0;
                            FieldColors.SetMandatoryColor(dgvDAmounts.CurrentRow.Cells[this.IsLuxury.Name].Style);
                        }
                        OnAmountChanged();
                    }

                    // Changing refundability changes totals, so AmountChanged is raised.
                    if (Grid.Columns[e.ColumnIndex].Name.Equals(this.Refundable.Name))
                    {
                        OnAmountChanged();
                    }
                    // Runs for a direct VAT rate edit and when a good change altered the rate; the
                    // changed cell first gets its edited formatted value as its value.
                    if (Grid.Columns[e.ColumnIndex].Name.Equals(VATRate.Name) || vatRateChange)
                    {
                        try
                        {
                            Grid[e.ColumnIndex, e.RowIndex].Value = Grid[e.ColumnIndex, e.RowIndex].EditedFormattedValue;
                        }
                        catch (Exception exc)
                        {
                            // this happens when trying to use readonly fields
                            exc.ToString();
                            Grid[e.ColumnIndex, e.RowIndex].Value = 0;
                        }
                        Object quantityObject = Grid.Rows[e.RowIndex].Cells["Quantity"].Value;
                        // Quantity must unbox as an int. A null, DBNull or non-positive quantity
                        // becomes 0, and the unit-amount divisions below are then skipped.
                        quantityObject = (!Object.Equals(quantityObject, null) && !System.DBNull.Value.Equals(quantityObject) && ((int)quantityObject > 0)) ? quantityObject : 0;


                        // Recalculation starts from GrossAmount when it is non-zero, otherwise
                        // from NetAmount. CalculateItemAmounts sets the unit amounts, the totals
                        // are derived again with the new rate, and unit VAT and net become totals
                        // divided by quantity: gross 120 at rate 20 with quantity 3 divides the
                        // derived VAT by 3.
                        if (!Grid["GrossAmount", e.RowIndex].Value.ToString().Equals("0"))
                        {
                            this.CalculateItemAmounts(new DataGridViewCellEventArgs(Grid["GrossAmount", e.RowIndex].ColumnIndex, e.RowIndex));

                            CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromGross(Convert.ToDouble(Grid["GrossAmount", e.RowIndex].Value), (Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                            if (Grid["NetAmount", e.RowIndex] != null)
                            {
                                Grid["NetAmount", e.RowIndex].Value = (decimal)retamount.NetAmount;
                            }
                            if (Grid["VATAmount", e.RowIndex] != null)
                            {
                                Grid["VATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount;
                            }
                            if (Grid["UnitVATAmount", e.RowIndex] != null && (int)quantityObject > 0)
                            {
                                Grid["UnitVATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount / (decimal)(int)quantityObject;
                            }
                            if (Grid["UnitNetAmount", e.RowIndex] != null && (int)quantityObject > 0)
                            {
                                Grid["UnitNetAmount", e.RowIndex].Value = (decimal)retamount.NetAmount / (decimal)(int)quantityObject;
                            }
                        }
                        else if (!Grid["NetAmount", e.RowIndex].Value.ToString().Equals("0"))
                        {
                            this.CalculateItemAmounts(new DataGridViewCellEventArgs(Grid["NetAmount", e.RowIndex].ColumnIndex, e.RowIndex));

                            CyroNia.common.tfs.Amount retamount = CalculationUtil.calculateAmountsFromNet(Convert.ToDouble(Grid["NetAmount", e.RowIndex].Value), (Convert.ToDouble(Grid["VATRate", e.RowIndex].Value) / 100));
                            if (Grid["GrossAmount", e.RowIndex] != null)
                            {
                                Grid["GrossAmount", e.RowIndex].Value = (decimal)retamount.GrossAmount;
                            }
                            if (Grid["VATAmount", e.RowIndex] != null)
                            {
                                Grid["VATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount;
                            }
                            if (Grid["UnitVATAmount", e.RowIndex] != null && (int)quantityObject > 0)
                            {
                                Grid["UnitVATAmount", e.RowIndex].Value = (decimal)retamount.VatAmount / (decimal)(int)quantityObject;
                            }
                            if (Grid["UnitNetAmount", e.RowIndex] != null && (int)quantityObject > 0)
                            {
                                Grid["UnitNetAmount", e.RowIndex].Value = (decimal)retamount.NetAmount / (decimal)(int)quantityObject;
                            }
                        }
                        OnAmountChanged();
                        isSelfEditingCell = false;
                        isSelfEditingCell = true;
                    }
                    // Item amounts are then reconciled for the edited column itself, and the guard
                    // is released so later user edits are processed.
                    this.CalculateItemAmounts(e);
                    isSelfEditingCell = false;

                    // This step runs only when the whole grid passes EntriesValid, which
                    // revalidates every row on each change. The divisor is UnitQuantity when
                    // non-zero, else Quantity.
                    if (Grid.Rows[e.RowIndex].Cells["MeasurementUnit"] != null && this.EntriesValid())
                    {
                        decimal quantity = Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[this.UnitQuantity.Name].Value) == 0 ? Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[Quantity.Name].Value) : Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[this.UnitQuantity.Name].Value);
                        decimal GrossAmountPurchase = Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[GrossAmount.Name].Value);
                        decimal UnitGrossAmountPurchase = Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[this.UnitGrossAmount.Name].Value);
                        decimal UnitNetAmountPurchase = Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[this.UnitNetAmount.Name].Value);
                        // An edited unit gross sets the total to unit times quantity; an edited
                        // positive gross sets the unit to gross divided by a positive quantity.
                        // Example: UnitQuantity 2.5 with unit gross 4 gives gross 10.
                        if (Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitGrossAmount.Name))
                        {
                            Grid["GrossAmount", e.RowIndex].Value = UnitGrossAmountPurchase * quantity;
                        }

                        if (Grid.Columns[e.ColumnIndex].Name.Equals(GrossAmount.Name) && Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[GrossAmount.Name].Value) > 0 && quantity > 0)
                        {
                            Grid["UnitGrossAmount", e.RowIndex].Value = GrossAmountPurchase / quantity;
                        }

                        // An edited positive UnitQuantity is itself the divisor, so the total
                        // becomes the unit gross times it.
                        if (Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitQuantity.Name) && Convert.ToDecimal(dgvDAmounts.Rows[e.RowIndex].Cells[this.UnitQuantity.Name].Value) > 0)
                        {

                            if (quantity == 0)
                            {
                                Grid["UnitGrossAmount", e.RowIndex].Value = 0.0;
                            }
                            else if (quantity > 0)
                            {
                                Grid["GrossAmount", e.RowIndex].Value = UnitGrossAmountPurchase * quantity;
                            }
                            else
                            {
                                Grid["UnitGrossAmount", e.RowIndex].Value = GrossAmountPurchase / quantity;
                            }

                        }

                        // A positive unit net amount is divided by the same divisor into UnitNet.
                        if (UnitNetAmountPurchase > 0)
                        {
                            Grid["UnitNet", e.RowIndex].Value = UnitNetAmountPurchase / quantity;
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any failure abandons the remaining steps and releases the guard, so the next
                    // edit is processed.
                    isSelfEditingCell = false;
                    exc.ToString();
                }
            }
        }

        private void CalculateItemAmounts(DataGridViewCellEventArgs e)
        {
            // Totals, receipt number, or quantity in line quantity-base mode: each positive total
            // is divided by the quantity into its unit amount, so gross 30 with quantity 3 gives
            // unit gross 10. Quantity must be a boxed int and the amounts boxed decimals.
            if (Grid.Columns[e.ColumnIndex].Name.Equals(this.GrossAmount.Name)
                        || Grid.Columns[e.ColumnIndex].Name.Equals(this.NetAmount.Name)
                        || Grid.Columns[e.ColumnIndex].Name.Equals(this.VATAmount.Name)
                        || Grid.Columns[e.ColumnIndex].Name.Equals(this.ReceiptNumber.Name)
                        || (Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name) && posui.isQuantityBaseEnabled && posui.QuantityBaseType == "Line"))
            {
                Object netAmount = Grid.Rows[e.RowIndex].Cells["NetAmount"].Value;
                bool netAmountValid = !Object.Equals(netAmount, null) && !System.DBNull.Value.Equals(netAmount) && ((decimal)netAmount > 0);
                Object vatAmount = Grid.Rows[e.RowIndex].Cells["VATAmount"].Value;
                bool vatAmountValid = !Object.Equals(vatAmount, null) && !System.DBNull.Value.Equals(vatAmount) && ((decimal)vatAmount > 0);
                Object grossAmount = Grid.Rows[e.RowIndex].Cells["GrossAmount"].Value;
                bool grossAmountValid = !Object.Equals(grossAmount, null) && !System.DBNull.Value.Equals(grossAmount) && ((decimal)grossAmount > 0);
                Object quantityObject = Grid.Rows[e.RowIndex].Cells["Quantity"].Value;
                bool quantityValid = !Object.Equals(quantityObject, null) && !System.DBNull.Value.Equals(quantityObject) && ((int)quantityObject > 0);

                // For country code 616 rows with a UnitQuantity cell, that value is the divisor
                // instead and must be a boxed decimal.
                if (posui.DeskInfo.ShopData.ShopCountryCode == 616 && !Object.Equals(Grid.Rows[e.RowIndex].Cells["UnitQuantity"], null))
                {
                    // Here the UnitQuantity field relates the unit and gross amounts for an item or a weight
                    // so the division is made either per unit or per weight
                    quantityObject = Grid.Rows[e.RowIndex].Cells["UnitQuantity"].Value;
                    quantityValid = !Object.Equals(quantityObject, null) && !System.DBNull.Value.Equals(quantityObject) && ((decimal)quantityObject > 0);
                }

                if (quantityValid)
                {
                    bool resultcalc = false;
                    if (grossAmountValid)
                    {
                        Grid.Rows[e.RowIndex].Cells["UnitGrossAmount"].Value = Convert.ToDecimal(grossAmount) / Convert.ToDecimal(quantityObject);
                        resultcalc = true;
                    }
                    if (vatAmountValid)
                    {
                        Grid.Rows[e.RowIndex].Cells["UnitVATAmount"].Value = Convert.ToDecimal(vatAmount) / Convert.ToDecimal(quantityObject);
                        resultcalc = true;
                    }
                    if (netAmountValid)
                    {
                        Grid.Rows[e.RowIndex].Cells["UnitNetAmount"].Value = Convert.ToDecimal(netAmount) / Convert.ToDecimal(quantityObject);
                        resultcalc = true;
                    }

                    // AmountChanged is raised only when at least one unit amount was written.
                    if (resultcalc)
                    {
                        OnAmountChanged();
                    }

                }
            }
            // Unit amounts or quantity edited: each positive unit amount is multiplied by the
            // quantity into its total, so unit net 5 with quantity 4 gives net 20.
            if (Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitGrossAmount.Name)
                        || Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitNetAmount.Name)
                        || Grid.Columns[e.ColumnIndex].Name.Equals(this.UnitVATAmount.Name)
                        || Grid.Columns[e.ColumnIndex].Name.Equals(Quantity.Name))
            {
                Object netAmount = Grid.Rows[e.RowIndex].Cells["UnitNetAmount"].Value;
                bool netAmountValid = !Object.Equals(netAmount, null) && !System.DBNull.Value.Equals(netAmount) && ((decimal)netAmount > 0);
                Object vatAmount = Grid.Rows[e.RowIndex].Cells["UnitVATAmount"].Value;
                bool vatAmountValid = !Object.Equals(vatAmount, null) && !System.DBNull.Value.Equals(vatAmount) && ((decimal)vatAmount > 0);
                Object grossAmount = Grid.Rows[e.RowIndex].Cells["UnitGrossAmount"].Value;
                bool grossAmountValid = !Object.Equals(grossAmount, null) && !System.DBNull.Value.Equals(grossAmount) && ((decimal)grossAmount > 0);
                Object quantityObject = Grid.Rows[e.RowIndex].Cells["Quantity"].Value;
                bool quantityValid = !Object.Equals(quantityObject, null) && !System.DBNull.Value.Equals(quantityObject) && ((int)quantityObject > 0);

                if (quantityValid)
                {
                    bool resultcalc = false;
                    if (grossAmountValid)
                    {
                        // In line quantity-base mode gross goes the other way: the unit gross is
                        // recomputed as the line's gross divided by quantity, and the total is
                        // left as entered.
                        if (posui.isQuantityBaseEnabled && posui.QuantityBaseType == "Line")
                        {
                            //this implements that splitting of the amount of an item which has a quantity over one.
                            // otherwise, it uses the total
                            Object receiptGrossAmount = Grid.Rows[e.RowIndex].Cells["GrossAmount"].Value;
                            Grid.Rows[e.RowIndex].Cells["UnitGrossAmount"].Value = Convert.ToDecimal(receiptGrossAmount) / Convert.ToDecimal(quantityObject);
                            resultcalc = true;
                        }
                        else
                        {
                            Grid.Rows[e.RowIndex].Cells["GrossAmount"].Value = (decimal)grossAmount * (decimal)(int)quantityObject;
                            resultcalc = true;
                        }
                    }
                    if (vatAmountValid)
                    {
                        Grid.Rows[e.RowIndex].Cells["VATAmount"].Value = (decimal)vatAmount * (decimal)(int)quantityObject;
                        resultcalc = true;
                    }
                    if (netAmountValid)
                    {
                        Grid.Rows[e.RowIndex].Cells["NetAmount"].Value = (decimal)netAmount * (decimal)(int)quantityObject;
                        resultcalc = true;
                    }

                    if (resultcalc)
                    {
                        OnAmountChanged();
                    }
                }
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Pending window messages are processed before the new row is added.
            System.Windows.Forms.Application.DoEvents();
            // AddNew appends a blank item, whose RowsAdded run numbers the row and fills defaults.
            detailedAmountsListBindingSource.AddNew();
        }

        private string CurrentCellDataSourceValue(string columnName)
        {
            // Reads the named property of the current item by reflection; no current item, no such
            // property or a null value each give an empty string. Example: ProductCode returns the
            // current line's product code as text.
            string curValue = string.Empty;
            IDetailedAmounts detAmts = (detailedAmountsListBindingSource.Current as IDetailedAmounts);
            if (!Object.Equals(detAmts, null))
            {
                PropertyInfo ProductCodeProp = detAmts.GetType().GetProperty(columnName);
                if (!Object.Equals(ProductCodeProp, null))
                {
                    object obj = ProductCodeProp.GetValue(detAmts, null);
                    if (obj != null)
                    {
                        curValue = obj.ToString();
                    }
                }
            }
            return curValue;
        }

        public ColumnName GetColumName(String name)
        {
            // Matches case-insensitively by substring against the enum names in declaration order,
            // so the first name containing the text wins; no match throws with a localized
            // message.
            string[] dgvColName = Enum.GetNames(typeof(ColumnName));

            foreach (string colName in dgvColName)
            {
                if (colName.ToLower().Contains(name.ToLower()))
                {
                    return (ColumnName)Enum.Parse(typeof(ColumnName), colName);
                }
            }

            throw new ApplicationException(String.Format(UILocals.MsgExColumnName, name));
        }

        /// <summary>
        /// Calculates the total amounts of a receipt based on the detailed amounts.
        /// </summary>				
        public IRefundDetails CalcTotalAmounts()
        {
            // Returns zero totals when the DataSource is not a DetailedAmountsList. Lines with a
            // VAT rate of 0 or below, or with neither a positive gross nor a positive net amount,
            // are left out.
            IRefundDetails retDet = new RefundDetails();
            DetailedAmountsList detailedAmounts = detailedAmountsListBindingSource.DataSource as DetailedAmountsList;
            if (!object.Equals(detailedAmounts, null))
            {
                foreach (IDetailedAmounts detAmounts in detailedAmounts)
                {
                    if (detAmounts.VATRate > 0)
                    {
                        if (detAmounts.GrossAmount > 0)
                        {
                            // Gross-based VAT is gross divided by (100 plus rate) times rate:
                            // gross 120 at rate 20 gives VAT 20 and net 100.
                            decimal lineVATAmount = (detAmounts.GrossAmount / (100 + detAmounts.VATRate)) * (detAmounts.VATRate);
                            retDet.TotalGrossAmount += detAmounts.GrossAmount;
                            retDet.TotalVATAmount += lineVATAmount;
                            retDet.TotalNetAmount += detAmounts.GrossAmount - lineVATAmount;
                        }
                        else if (detAmounts.NetAmount > 0)
                        {
                            // Net-based VAT is net divided by 100 times rate: net 100 at rate 20
                            // gives VAT 20 and gross 120.
                            decimal lineVATAmount = (detAmounts.NetAmount / 100) * (detAmounts.VATRate);
                            retDet.TotalNetAmount += detAmounts.NetAmount;
                            retDet.TotalVATAmount += lineVATAmount;
                            retDet.TotalGrossAmount += detAmounts.NetAmount + lineVATAmount;
                        }
                    }
                }
                // The fee total is set equal to the VAT total.
                retDet.TotalFeeAmount = retDet.TotalVATAmount;
            }
            return retDet;
        }


        /// <summary>
        /// Calculates the total amounts of a receipt based on the detailed amounts.
        /// </summary>				
        public IRefundDetails CalcTotalAmounts(int shopCountryCode)
        {
            // Same sums as the parameterless overload for every country code except 392, which
            // goes through the rounding engine.
            IRefundDetails retDet = new RefundDetails();
            DetailedAmountsList detailedAmounts = detailedAmountsListBindingSource.DataSource as DetailedAmountsList;
            if (!object.Equals(detailedAmounts, null))
            {
                if (shopCountryCode != 392) // only Japan uses the rounding engine
                {
                    foreach (IDetailedAmounts detAmounts in detailedAmounts)
                    {
                        if (detAmounts.VATRate > 0)
                        {
                            if (detAmounts.GrossAmount > 0)
                            {
                                decimal lineVATAmount = (detAmounts.GrossAmount / (100 + detAmounts.VATRate)) * (detAmounts.VATRate);
                                retDet.TotalGrossAmount += detAmounts.GrossAmount;
                                retDet.TotalVATAmount += lineVATAmount;
                                retDet.TotalNetAmount += detAmounts.GrossAmount - lineVATAmount;
                            }
                            else if (detAmounts.NetAmount > 0)
                            {
                                decimal lineVATAmount = (detAmounts.NetAmount / 100) * (detAmounts.VATRate);
                                retDet.TotalNetAmount += detAmounts.NetAmount;
                                retDet.TotalVATAmount += lineVATAmount;
                                retDet.TotalGrossAmount += detAmounts.NetAmount + lineVATAmount;
                            }
                        }
                    }
                    retDet.TotalFeeAmount = retDet.TotalVATAmount;
                }
                else
                {
                    // The default rule rounds mathematically at form level using gross amounts as
                    // the base.
                    RoundingRuleSet ruleSet = new RoundingRuleSet();
                    ruleSet.DefaultRoundingRule = new RoundingRule();
                    ruleSet.DefaultRoundingRule.BaseAmount = BaseAmountType.GrossAmount;
                    ruleSet.DefaultRoundingRule.RoundingLevel = RoundingLevel.Form;
                    ruleSet.DefaultRoundingRule.RoundingMethod = RoundingMethod.Math;

                    RoundingRuleEngineFactory factory = new RoundingRuleEngineFactory();
                    IRoundingEngine engine = factory.CreateEngine(ruleSet);
                    TaxFreeForm form = new TaxFreeForm();
                    form.RoundingRule = ruleSet.DefaultRoundingRule;
                    Dictionary<string, Receipt> receiptlist = new Dictionary<string, Receipt>();
                    // Lines are grouped into receipts by receipt number, and lines without one
                    // share the key tmp; for example, two lines of R1 and one without a number
                    // become receipts R1 and tmp.
                    foreach (IDetailedAmounts detAmounts in detailedAmounts) {
                        string keynum = detAmounts.ReceiptNumber;
                        if (String.IsNullOrEmpty(detAmounts.ReceiptNumber)) {
                            keynum = "tmp";
                        }
                        if (!receiptlist.ContainsKey(keynum))
                        {
                            Receipt rec = new Receipt();
                            rec.ReceiptNumber = keynum;

                            // Each line becomes a purchase item carrying its VAT rate and its net,
                            // gross and tax amounts as stored.
                            PurchaseItem item = new PurchaseItem();
                            item.TaxRate = detAmounts.VATRate;
                            item.Amount = new CyroNia.Library.Rounding.Amount();
                            item.Amount.Net = detAmounts.NetAmount;
                            item.Amount.Gross = detAmounts.GrossAmount;
                            item.Amount.Tax = detAmounts.VATAmount;
                            rec.AddPurchaseItem(item);
                            receiptlist.Add(rec.ReceiptNumber, rec);
                        }
                        else {
                            Receipt rec = receiptlist[keynum];
                            rec.ReceiptNumber = keynum;

                            PurchaseItem item = new PurchaseItem();
                            item.TaxRate = detAmounts.VATRate;
                            item.Amount = new CyroNia.Library.Rounding.Amount();
                            item.Amount.Net = detAmounts.NetAmount;
                            item.Amount.Gross = detAmounts.GrossAmount;
                            item.Amount.Tax = detAmounts.VATAmount;
                            rec.AddPurchaseItem(item);
                        }
                    }
                    foreach (string receiptnum in receiptlist.Keys) {
                        Receipt rec = receiptlist[receiptnum];
                        form.AddReceipt(rec);
                    }

                    // After the engine processes the form, the totals are read from the form, and
                    // the fee again equals the VAT total.
                    engine.Process(form);

                    retDet.TotalGrossAmount = form.TotalAmount.Gross;
                    retDet.TotalNetAmount = form.TotalAmount.Net;
                    retDet.TotalVATAmount = form.TotalAmount.Tax;
                    retDet.TotalFeeAmount = retDet.TotalVATAmount;
                }
            }
            return retDet;
        }

        private void dgvDAmounts_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // For any row after the first, with prefill on and a receipt number in the previous
            // row, empty number and date cells copy the previous row's values. A date counts as
            // empty when null, DBNull or DateTime.MinValue; the guard keeps these writes out of
            // CellValueChanged.
            if (e.RowIndex > 0 && preFillReceiptDetails)
            {
                object rn = dgvDAmounts.Rows[e.RowIndex - 1].Cells[ReceiptNumber.Name].Value;
                object rd = dgvDAmounts.Rows[e.RowIndex - 1].Cells[ReceiptDate.Name].Value;

                if (!object.Equals(rn, null))
                {
                    isSelfEditingCell = true;
                    if (Object.Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value, null) || System.DBNull.Value.Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value) || String.IsNullOrEmpty(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value.ToString()))
                    {
                        dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptNumber.Name].Value = rn;
                    }
                    if (Object.Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value, null) || System.DBNull.Value.Equals(dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value) || dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value.Equals(DateTime.MinValue))
                    {
                        dgvDAmounts.Rows[e.RowIndex].Cells[ReceiptDate.Name].Value = rd;
                    }
                    isSelfEditingCell = false;
                }
            }
        }

        private TalviTia.GripsNow.Interfaces.DetailedAmounts[] ReceiptBlock_ReceiptBlockRequest(object sender, POSServerInvokeEventArgs e)
        {
            // Forwards the request to the host with this block as sender and gives the receipt
            // block null; AddReceiptBlockSearchResults is the method that merges search results
            // into the grid.
            this.ReceiptBlockRequest(this, e);
            return null;
        }

        private void dgvDAmounts_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A mouse-up in a combo editor opens its list once; allowDropdown then stays false
                // until the next CellEnter, so later clicks in the same cell behave normally.
                // Exceptions are ignored.
                if (dgvDAmounts.EditingControl is ComboBox && allowDropdown)
                {
                    ComboBox combo = dgvDAmounts.EditingControl as ComboBox;
                    combo.DroppedDown = true;
                    allowDropdown = false;
                }
            }
            catch (Exception ee)
            { ee.ToString(); }
        }
    }
}
