/*
 * Main point-of-sale form for issuing cheques, with a few fields, properties and methods shown
 * here. Its properties read and write the child blocks (serviceBlock, touristBlock,
 * detailedAmountsBlock, refundAmounts), and its events let the host supply data such as desk
 * configuration and save configuration changes. Both constructors store the input configuration,
 * build the controls and call InitUI. The longer constructor also applies dynamic arguments and
 * loads a starting cheque request. When the selected shop changes, the form fetches that shop's
 * desk configuration through an event and replaces the services, VAT rates and logical blocks. It
 * then aligns the stored goods with the new VAT rates, saving once if any good changed, and
 * rebuilds the amount rows. Status text goes through Invoke, so callers on other threads can set
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using TalviTia.GripsNow.UserInterface.Controls;
using CyroNia.Library.Rounding;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using Task = System.Threading.Tasks.Task;
using System.Collections.Specialized;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
    public partial class POSUI : Form
    {
        private bool startup = true;
        private bool _calledFromPosSimulator;
        private TalviTia.GripsNow.Interfaces.Data.ITouristDetails lasttourist;
        private bool basicAmountsConfig = false;
        private int counterForAmend;
        private States lastState;
        private PrintBehaviors printBehavior;
        private SearchResults searchResult;
        private SearchResults tmp_searchResult_ToVoid;
        /// <summary>
        /// Readonly, so the queue object itself is never replaced, though its contents can change.
        /// </summary>
        private readonly Queue<IChequeRequest> totalRequest = new Queue<IChequeRequest>();
        private TalviTia.GripsNow.UserInterface.DisplayOptions.UIOptions uiOptions;
        private bool showOptionalFields;
        private bool useWizardStyle;
        private TalviTia.GripsNow.Input.KeyBoardEvents kbeBarCode;
        /// <summary>
        /// Set by both constructors before InitializeComponent runs.
        /// </summary>
        public string connectionInfo = string.Empty;
        private TalviTia.GripsNow.Input.CCReader ccreader;
        private string ccreaderport;
        private string ccreaderbaudrate;
        private TalviTia.GripsNow.Input.TokenInput currentTokenField;
        internal TalviTia.GripsNow.Interfaces.InputConfig inputConfig ;
        /// <summary>
        /// Assigned by the longer constructor and replaced by UpdateConfig, which also passes it on
        /// to serviceBlock.
        /// </summary>
        internal TalviTia.GripsNow.Interfaces.InvoiceConfig invoiceConfig ;
        private ITokenSearchResult tokenSearchResult;
        private TalviTia.GripsNow.Interfaces.BlockedCountryResponse blockedCountries;
        private bool printBtnSelected = false;
        private bool shift = false;
        private bool lastChequePrinted = false;
        private bool deleteFreeTextWhenClear = false;
        internal bool isDisabled = false;
        private bool btnEditPressed = false;
        /// <summary>
        /// Starts as an empty DeskInfo and is replaced as a whole by SetDeskInfo; LoadDeskConfig
        /// instead clears and refills its VATRates and LogicalBlocks.
        /// </summary>
        private TalviTia.GripsNow.Interfaces.Data.IDeskInfo deskInfo = new TalviTia.GripsNow.Interfaces.Data.DeskInfo();
        private readonly List<ColumnDataSource> dsList = new List<ColumnDataSource>();
        private LastRequest lastSuccessfulRequest = new LastRequest();
        /// <summary>
        /// The longer constructor puts its incoming cheque request here before loading it into the
        /// form.
        /// </summary>
        private LastRequest lastRequest = new LastRequest();
        private Search search;
        private List<ColumnDataSource> listDataSources = new List<ColumnDataSource>();
        private bool nordicAmounts = true;
        private ClientDataValidation cdv;
        /// <summary>
        /// Starts as an empty array, not null; SetDeskInfo replaces it with the caller's array.
        /// </summary>
        private string[] countryFavorits = new String[0];
        private bool doRealTimeCalculation = true;
        private string usedAppCulture = string.Empty;
        private TalviTia.GripsNow.Input.CCPassportReader passportReader = null;
        private string gripsMXReportsUrl = string.Empty;
        public string QuantityBaseType;
        public bool isQuantityBaseEnabled;
        private string lastNumericDocIdentifier = string.Empty;
        private string freeTextBeforeSearch = string.Empty;
        private string lastStatusMessage = string.Empty;
        /// <summary>
        /// Shown once by the parameterless State() and then cleared, so the next call shows the
        /// ready text again.
        /// </summary>
        private string lastErrorMessage = string.Empty;
        public string krShopName = string.Empty;

        private IContainer components;
        private TableLayoutPanel tlpUI;
        public DetailedAmountsBlock detailedAmountsBlock;
        private ServiceBlock serviceBlock;
        private TouristBlock touristBlock;
        private NordicBlock nordicdetailedAmountsBlock;
        private ToolStrip ToolBar;
        private ToolStripButton toolcmdNewCheque;
        private ToolStripButton toolcmdPrintCheque;
        private ToolStripButton toolcmdAmendCheque;
        private ToolStripButton toolcmdReprintCheque;
        private ToolStripButton toolcmdVoidCheque;
        private ToolStripButton toolcmdCustomerSearch;
        private ToolStripButton toolcmdChequeSearch;
        private ToolStripButton toolcmdPreviousCheque;
        private ToolStripButton toolcmdPreviousCustomer;
        private ToolStripButton toolcmdCalculateRefund;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem cmdNewCheque;
        private ToolStripMenuItem cmdPrintCheque;
        private ToolStripMenuItem cmdExit;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem cmdAbout;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem cmdReprintCheque;
        private ToolStripMenuItem cmdPreviousCheque;
        private ToolStripMenuItem cmdPreviousCustomer;
        private ToolStripMenuItem cmdNewChequePrevCustomer;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem cmdAmendCheque;
        private ToolStripMenuItem cmdVoidCheque;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripMenuItem cmdChequeSearch;
        private ToolStripMenuItem cmdCustomerSearch;
        private ToolStripMenuItem cmdCalculateRefund;
        private PictureBox pictureBox1;
        private Panel panel1;
        private PictureBox pictureBox2;
        private ToolStripButton toolcmdEditCheque;
        private ToolStripMenuItem cmdEditCheque;
        private ToolStripTextBox toolStripTextBoxStatus;
        private ToolStripTextBox toolStripTextBoxNumericDocId;
        private ToolStripTextBox toolStripTextBoxTotalRefAmount;
        private Panel MainPanel;
        private ToolStripMenuItem cmdConfigure;
        private ToolStripMenuItem wizardToolStripMenuItem;
        private ToolStripMenuItem cmdWizardNext;
        private ToolStripMenuItem cmdWizardPrevious;
        private ToolStripMenuItem cmdWizardCancel;
        private TalviTia.GripsNow.UserInterface.Controls.RefundAmounts refundAmounts;
        private BackgroundWorker bwTotals;
        private System.Windows.Forms.Timer TotalsTimer;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel labState;
        private ToolStripStatusLabel tsState;
        private Panel pBottomToolBar;
        private Button btnNext;
        private Button btnPrevious;
        private Button btnCancel;
        private Button btnResetMSR;
        private System.Windows.Forms.Timer CCReaderTimer;
        private ToolStripMenuItem cmdGripsMXReport;
        private Panel FormPanel;
        private Panel OverLayPanel;
        private ToolStripMenuItem cmdVoidLastIssuedChequeToolStripMenuItem;
        private ToolStripMenuItem cmdDownloadConfig;
        private ToolStripMenuItem cmdGetDeskConfig;
        private ToolStripMenuItem cmdGetGlobalConfig;
        private ToolStripMenuItem cmdGetTred;
        private ToolStripMenuItem cmdGetBlockedCountries;

        /// <summary>
        /// Two of these are raised in the code shown. LoadDeskConfig raises GetDeskConfiguration
        /// and uses the configuration it returns. UpdateLocalGoodRates raises SaveConfiguration.
        /// Both are invoked directly with no null check, so a handler must be attached before those
        /// paths run.
        /// </summary>
        public event ConfirmationRequestEventHandler ConfirmationRequest;
        public event IssueRenderedChequeRequestEventHandler IssueRenderedChequeRequest;
        public event ReissueRenderedChequeRequestEventHandler ReissueRenderedChequeRequest;
        public event ConsolidateChequeRequestEventHandler ConsolidateChequeRequest;
        public event AmendChequeRenderedRequestEventHandler AmendChequeRenderedRequest;
        public event VoidRequestEventHandler VoidRequest;
        public event ReprintChequeEventHandler ReprintCheque;
        public event ReissueChequeRequestEventHandler ReissueChequeRequest;
        public event SearchTransaktionEventHandler SearchTransaktion1205;
        public event GetTransaktionEventHandler GetTransaktion;
        public event GetTotalsEventHandler GetTotals;
        public event GetClientAmountsEventHandler GetClientAmounts;
        public event ChangeConfigurationEventHandler ChangeConfiguration;
        public event GetBlockedCountriesEventHandler GetBlockedCountries;
        public event GetBlockedCountriesEventHandler GetBlockedCountriesManual;
        public event IsTouristEligibleEventHandler IsTouristElegible;
        public event GetTouristEventHandler GetTourist;
        public event ChangeConfigurationEventHandler SaveConfiguration;
        public event GetDeskConfigurationEventHandler GetDeskConfiguration;
        public event GetGenericEventHandler GetTredConfiguration;
        public event GetGenericEventHandler GetGlobalConfiguration;
        public event TalviTia.GripsNow.UserInterface.Controls.ReceiptRequestEventHandler GetReceiptSearchResult;

        public string GripsMXReportsUrl
        {
            get { return gripsMXReportsUrl; }
            set { gripsMXReportsUrl = value; }
        }

        public string KRShopName
        {
            get { return krShopName; }
            set { krShopName = value; }
        }

        public string UsedAppCulture
        {
            get { return usedAppCulture; }
            set { usedAppCulture = value; }
        }

        public bool DoRealTimeCalculation
        {
            get { return doRealTimeCalculation; }
            set { doRealTimeCalculation = value; }
        }

        /// <summary>
        /// Read-only access to detailedAmountsBlock.DetailedAmounts.
        /// </summary>
        public DetailedAmountsList DetaildAmounts
        {
            get { return detailedAmountsBlock.DetailedAmounts; }
        }

        public TalviTia.GripsNow.UserInterface.DisplayOptions.UIOptions UIOptions
        {
            get { return uiOptions; }
            set { uiOptions = value; }
        }

        /// <summary>
        /// Reads and writes the child control named "StoreID" inside the receipt block. When no
        /// such control exists, the getter returns an empty string and the setter does nothing. The
        /// setter copies the value into EditableConfigValues only when that key already holds a
        /// non-null value, so it never adds a new key.
        /// </summary>
        public string SetReceiptBlock_StoreID
        {
            get
            {
                if (detailedAmountsBlock.ReceiptBlock.Controls["StoreID"] != null)
                {
                    return detailedAmountsBlock.ReceiptBlock.Controls["StoreID"].Text;
                }
                return string.Empty;
            }
            set
            {
                if (detailedAmountsBlock.ReceiptBlock.Controls["StoreID"] != null)
                {
                    detailedAmountsBlock.ReceiptBlock.Controls["StoreID"].Text = value;
                    if (EditableConfigValues["StoreID"] != null)
                    {
                        EditableConfigValues["StoreID"] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the store ID, but the control is named "CorpID" while the configuration
        /// key it mirrors is "BrandID".
        /// </summary>
        public string SetReceiptBlock_BrandID
        {
            get
            {
                if (detailedAmountsBlock.ReceiptBlock.Controls["CorpID"] != null)
                {
                    return detailedAmountsBlock.ReceiptBlock.Controls["CorpID"].Text;
                }
                return string.Empty;
            }
            set
            {
                if (detailedAmountsBlock.ReceiptBlock.Controls["CorpID"] != null)
                {
                    detailedAmountsBlock.ReceiptBlock.Controls["CorpID"].Text = value;
                    if (EditableConfigValues["BrandID"] != null)
                    {
                        EditableConfigValues["BrandID"] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Write-only; IsRadioBtnContingency reads the same touristBlock flag back.
        /// </summary>
        public bool SetRadioBtnContingency
        {
            set { touristBlock.IsContingencyIssuing = value; }
        }

        public bool IsRadioBtnContingency()
        {
            // Returns false instead of throwing when touristBlock is null.
            return touristBlock != null && touristBlock.IsContingencyIssuing;
        }

        public bool UseWizardStyle
        {
            get { return useWizardStyle; }
            set { useWizardStyle = value; }
        }

        public bool ShowOptionalFields
        {
            get { return showOptionalFields; }
            set { showOptionalFields = value; }
        }

        public List<ColumnDataSource> ListDataSources
        {
            get { return listDataSources; }
            set { listDataSources = value; }
        }

        /// <summary>
        /// The getter reads serviceBlock.SelectedShop, but the setter goes through SetShopData, so
        /// what reads back depends on that method.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.ShopResponse SelectedShop
        {
            get { return serviceBlock.SelectedShop; }
            set { serviceBlock.SetShopData(value); }
        }

        public int CounterForAmend
        {
            get { return counterForAmend; }
            set { counterForAmend = value; }
        }

        public TalviTia.GripsNow.Interfaces.BlockedCountryResponse BlockedCountries
        {
            get { return blockedCountries; }
            set { blockedCountries = value; }
        }

        public TalviTia.GripsNow.Interfaces.Data.IDeskInfo DeskInfo
        {
            get { return deskInfo; }
        }

        /// <summary>
        /// True only when the desk info has at least one child shop. A null deskInfo, a null
        /// ChildShops list or an empty list all give false; a list of two shops gives true.
        /// </summary>
        public bool IsIssuingCenter
        {
            get
            {
                if (deskInfo == null)
                {
                    return false;
                }
                return deskInfo.ChildShops != null && deskInfo.ChildShops.Count != 0;
            }
        }

        public bool CalledFromPosSimulator
        {
            get { return _calledFromPosSimulator; }
        }

        /// <summary>
        /// The StoreID and BrandID setters above update existing keys in this dictionary.
        /// </summary>
        public StringDictionary EditableConfigValues { get; set; }

        /// <summary>
        /// SetStyle comes first, and both configuration objects are stored before the controls are
        /// built. The child blocks are written only after InitializeComponent: their fields have no
        /// initializer, so before that call they are null.
        /// </summary>
        public POSUI(string connectionInfo, TalviTia.GripsNow.Interfaces.Data.IDeskInfo deskInfo, string[] countryFavorits, TalviTia.GripsNow.Interfaces.InputConfig ic, TalviTia.GripsNow.Interfaces.InvoiceConfig inc, IChequeRequest chequerequest, TalviTia.GripsNow.Interfaces.PosuiDynamicArguments dynamicArguments)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            inputConfig = ic;
            invoiceConfig = inc;
            this.connectionInfo = connectionInfo;
            InitializeComponent();
            if (dynamicArguments != null)
            {
                serviceBlock.WorkStationChildShopId = dynamicArguments.WorkStationChildShopId;
                touristBlock.ContingencyIssuingPrefix = dynamicArguments.ContingencyIssuingPrefix;
                // Port of entry and status of residence are optional. Each is cast to its enum
                // only when present; otherwise touristBlock keeps its current value.
                if (dynamicArguments.PortOfEntry != null)
                {
                    touristBlock.PortsOfEntry = (PortOfEntryType)dynamicArguments.PortOfEntry;
                }
                if (dynamicArguments.StatusOfResidence != null)
                {
                    touristBlock.StatiOfResidence = (StatusOfResidenceType)dynamicArguments.StatusOfResidence;
                }
            }
            InitUI(deskInfo, countryFavorits);
            // The request is stored before LoadRequest so it stays in lastRequest after loading.
            // It is loaded with the current basicAmountsConfig value, which starts as false.
            lastRequest.ChequeRequest = chequerequest;
            LoadRequest(lastRequest.ChequeRequest, basicAmountsConfig);
        }

        /// <summary>
        /// Lighter constructor: it takes no invoice configuration, no dynamic arguments and no
        /// starting request, so nothing is loaded into the form here.
        /// </summary>
        public POSUI(string connectionInfo, TalviTia.GripsNow.Interfaces.Data.IDeskInfo deskInfo, string[] countryFavorits, TalviTia.GripsNow.Interfaces.InputConfig ic)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            inputConfig = ic;
            this.connectionInfo = connectionInfo;
            InitializeComponent();
            InitUI(deskInfo, countryFavorits);
        }

        /// <summary>
        /// Invoke runs UpdateState on the form's UI thread and waits for it to finish, so any
        /// thread can call this. Every exception is swallowed, for example when the window handle
        /// does not exist yet, so setting status text never fails for the caller.
        /// </summary>
        public void State(string text)
        {
            try
            {
                Invoke(new UpdateStateDelegate(UpdateState), new object[] { text });
            }
            catch (Exception)
            {
            }
        }

        private void UpdateState(string text)
        {
            // A trailing ellipsis is added, so "Printing" shows as "Printing...".
            tsState.Text = text + "...";
            statusStrip1.Refresh();
            // The cursor is reset here on every status update; WaitState sets the wait cursor
            // again afterwards.
            Cursor.Current = Cursors.Default;
            // DoEvents processes pending window messages so the new text is painted even while the
            // caller is still busy on the UI thread.
            Application.DoEvents();
        }

        public void WaitState(string text)
        {
            State(text);
            // Must come after State, because UpdateState resets the cursor to the default. In the
            // other order the wait cursor would be lost at once.
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// A pending error message takes priority over the ready text. It is shown once and
        /// cleared, and the early return stops it being overwritten by the ready text in the same
        /// call.
        /// </summary>
        public void State()
        {
            if (!string.IsNullOrEmpty(lastErrorMessage))
            {
                State(lastErrorMessage);
                Application.DoEvents();
                lastErrorMessage = string.Empty;
                return;
            }
            State(UILocals.StateReady);
        }

        public static bool YNQuestion(string text)
        {
            YesNoMessageBox box = new YesNoMessageBox { Text = UILocals.MsgCaptionQuestion, Content = { Text = text } };
            // Modal; only Yes gives true, so closing the box any other way counts as No.
            return box.ShowDialog() == DialogResult.Yes;
        }

        private void serviceBlock_SelectNextControl(object sender, TalviTia.GripsNow.UserInterface.Controls.SelectNextControlEventArgs e)
        {
            // Forwards the event's Shift flag to this form's SelectNextControl.
            SelectNextControl(e.Shift);
        }

        private void serviceBlock_SelectedShopTypeChange(object sender, EventArgs e)
        {
            // Only loads when a shop is selected, and never forces the configuration file to be
            // overwritten.
            if (serviceBlock.SelectedShop != null)
            {
                LoadDeskConfig(sender, serviceBlock.SelectedShopResponse.ShopInformation, false);
            }
        }

        /// <summary>
        /// Asks the host for the shop's desk configuration through the GetDeskConfiguration event.
        /// When one comes back, the services list is replaced. VAT rates and logical blocks are
        /// always cleared first, so a missing configuration, or a missing list in it, leaves them
        /// empty rather than holding the previous shop's values. The lists are copied into new List
        /// instances. Goods are reconciled only when a configuration arrived, but the amount data
        /// sources and binding rows are rebuilt in every case.
        /// </summary>
        private void LoadDeskConfig(object sender, TalviTia.GripsNow.Interfaces.ShopInformation shopInfo, bool forceOverwriteFile)
        {
            if (serviceBlock.SelectedShop != null)
            {
                IDeskConfiguration deskConfig = GetDeskConfiguration(sender, new GetDeskConfigurationEventArgs(shopInfo, forceOverwriteFile));
                if (deskConfig != null)
                {
                    serviceBlock.Services = new List<IService>(deskConfig.ServicesI);
                }
                deskInfo.VATRates.Clear();
                deskInfo.LogicalBlocks.Clear();
                if (deskConfig != null)
                {
                    if (deskConfig.VATRates != null)
                    {
                        deskInfo.VATRates = new List<IVATRate>(deskConfig.VATRates);
                    }
                    if (deskConfig.LogicalBlocksI != null)
                    {
                        deskInfo.LogicalBlocks = new List<ILogicalBlock>(deskConfig.LogicalBlocksI);
                    }
                    UpdateLocalGoodRates(deskInfo.VATRates);
                }
                AddAmountDataSources();
                detailedAmountsBlock.AddNewRowsToBindingSource(dsList);
            }
        }

        /// <summary>
        /// Brings the VAT data on each stored good in line with the desk's VAT rates. A good with
        /// no enum ID gets one by matching its rate, and a good with an enum ID gets that entry's
        /// current rate. List.Find takes the first match, so with duplicate rates the earliest
        /// entry wins. Goods with no match stay as they are.
        /// </summary>
        private void UpdateLocalGoodRates(List<IVATRate> vatRates)
        {
            if (vatRates == null)
            {
                return;
            }
            // Nothing to reconcile when there are no goods, so no save is raised.
            if (deskInfo.Goods.Count == 0)
            {
                return;
            }
            bool changed = false;
            foreach (IGood good in deskInfo.Goods)
            {
                // Goods with ID 0 are skipped.
                if (good.GoodID == 0L)
                {
                    continue;
                }
                // Example: a good with VatEnumID 0 and VATRate 25 takes VatEnumID 3 if the list
                // holds rate 25 under enum ID 3.
                if (good.VatEnumID == 0)
                {
                    IVATRate rate = vatRates.Find(i => i.VatRate.Equals(good.VATRate));
                    if (rate != null)
                    {
                        good.VatEnumID = rate.VatEnumID;
                        changed = true;
                    }
                }
                else
                {
                    // Example: a good with VatEnumID 3 and VATRate 24, where enum ID 3 now carries
                    // 25.5, is updated to 25.5. An equal rate is not flagged as a change.
                    IVATRate rate = vatRates.Find(i => i.VatEnumID.Equals(good.VatEnumID));
                    if (rate != null && !good.VATRate.Equals(rate.VatRate))
                    {
                        good.VATRate = rate.VatRate;
                        changed = true;
                    }
                }
            }
            // One save for the whole pass, raised only when at least one good changed.
            if (changed)
            {
                SaveConfiguration(this, new ChangeConfigurationEventArgs());
            }
        }

        /// <summary>
        /// The desk info goes in first, then the invoice configuration is stored and passed on to
        /// serviceBlock, and finally the contingency prefix is updated.
        /// </summary>
        public void UpdateConfig(TalviTia.GripsNow.Interfaces.UpdateConfigDynamicArguments args)
        {
            SetDeskInfo(args.DeskInfo, args.CountryFavorits);
            invoiceConfig = args.InvoiceConfig;
            serviceBlock.InvoiceConfig_ = invoiceConfig;
            touristBlock.ContingencyIssuingPrefix = args.ContingencyIssuingPrefix;
        }

        /// <summary>
        /// Replaces the desk info reference and favourites as a whole. The VAT-off configuration
        /// reaches refundAmounts and serviceBlock only when both it and its traveller fee are
        /// present; otherwise they keep what they had.
        /// </summary>
        public void SetDeskInfo(TalviTia.GripsNow.Interfaces.Data.IDeskInfo deskInfo, string[] countryFavorits)
        {
            this.deskInfo = deskInfo;
            if (deskInfo.VatOffConfig != null && deskInfo.VatOffConfig.TravellerFeeI != null)
            {
                refundAmounts.SetMinMaxFeeToolTip(serviceBlock.IsVATOff);
                refundAmounts.VatOffConfig = deskInfo.VatOffConfig;
                serviceBlock.VatOffConfig = deskInfo.VatOffConfig;
            }
            this.countryFavorits = countryFavorits;
            if (deskInfo.ShopData != null)
            {
                // The shop-data InitUI overload runs only when shop data is present.
                InitUI(deskInfo.ShopData);
            }
            // Runs on every call, so the amounts block always works with the goods of the desk
            // info just set.
            detailedAmountsBlock.Goods = deskInfo.Goods;
        }
    }
}
