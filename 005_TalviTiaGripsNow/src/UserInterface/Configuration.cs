using TalviTia.GripsNow;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO.Ports;
using System.Linq;
using WMI;
using System.Windows.Forms;
using System.Xml;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Configuration Form
    /// </summary>
    public partial class Configuration : Form
    {
        /// <summary>
        /// Constant
        /// </summary>
        private const string None = "None";

        /// <summary>
        /// delimiter used to display the list of languages in country favorites list.
        /// </summary>
        private const char delimiter = ';';

        /// <summary>
        /// Holds the collection of Country objects.
        /// </summary>
        private List<ICountry> countries;

        /// <summary>
        /// This variable is used to store the country id for processing, when country favorites are changed.
        /// </summary>
        private int id = -1;

        /// <summary>
        /// To restrict multiple msg box to pop up.
        /// </summary>
        private bool _invoiceVisible;

        /// <summary>
        /// Invoice in configuration
        /// </summary>
        private InvoiceItem invItem;

        /// <summary>
        /// Collection of VAT Rates.
        /// </summary>
        private List<IVATRate> vatRates;

        /// <summary>
        /// Flag to store whether to show Luxury in the configuration screen.
        /// </summary>
        private bool showLuxury;

        /// <summary>
        /// reload desk config.
        /// </summary>
        private bool reloadDeskConfig;

        /// <summary>
        /// Initialized.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// POS UI object
        /// </summary>
        private POSUI _posUI;

        /// <summary>
        /// Shop id
        /// </summary>
        private Int64 shopId = -1;

        /// <summary>
        /// The enable local goods management
        /// </summary>
        private bool enableLocalGoodsManagement;

        /// <summary>
        /// Local goods list to save/update
        /// </summary>
        private List<EditableConfig.LocalGood> lGoods = new List<EditableConfig.LocalGood>();

        /// <summary>
        /// Flag of validation grid  for saving and updating local goods.
        /// </summary>
        private bool IsGoodsGridCorrect = true;

        /// <summary>
        /// Value of dropdown control for QuantityBase setting in the UI.
        /// </summary>
        private string quantityTypeItemField = "Line";

        /// <summary>
        /// Highest local good id.
        /// </summary>
        private long maxGoodID;

        /// <summary>
        /// Connection type values to restore when the dialog is cancelled.
        /// </summary>
        private Dictionary<string, string> dctConnTypeRevertBackOnClickCancel = new Dictionary<string, string>();

        /// <summary>
        /// Receipt number configuration (shop name).
        /// </summary>
        public string krShopName = string.Empty;

        /// <summary>
        /// Entry shown for the default printer.
        /// </summary>
        private string strDefaultPrinter = "(Default Printer)";

        /// <summary>
        /// Property for combo box
        /// </summary>
        public string QuantityTypeItem
        {
            get { return this.quantityTypeItemField; }
            set { this.quantityTypeItemField = value; }
        }

        /// <summary>
        /// Property for the receipt number configuration combo box
        /// </summary>
        public string KRShopName
        {
            // The property and the public field share the same value, so a change through either
            // one is seen by the other.
            get { return this.krShopName; }
            set { this.krShopName = value; }
        }

        /// <summary>
        /// Invoice Configuration changes
        /// Track changes made to config files
        /// </summary>
        private bool invoiceConfigChanged;

        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button btnSave;
        private Button btnCancel;
        private Panel panel2;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private TableLayoutPanel tableLayoutPanel3;
        private TextBox tbShopAddress;
        private TextBox tbShopname;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox tbShopCity;
        private Label labCity;
        private TextBox tbShopZip;
        private TextBox tbShopCountry;
        private Label labCountry;
        private TableLayoutPanel tableLayoutPanel6;
        private Label labBaudRate;
        private Label labParity;
        private TabControl tabControl1;
        private TabPage tpShopInformation;
        private TabPage tpPrinterOptions;
        private TabPage tpCountryfavorites;
        private GroupBox groupBox4;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel4;
        private ComboBox cbStopBits;
        private Label labStopBits;
        private Label label11;
        private Label label4;
        private ComboBox DataBits;
        private ComboBox cbParity;
        private Label labDataBits;
        private TableLayoutPanel tableLayoutPanel5;
        private RadioButton rbGDI;
        private RadioButton rbEpson;
        private RadioButton tbStar;
        private RadioButton rbPCL;
        private RadioButton rbPort;
        private ComboBox cbPrintPort;
        private ComboBox BaudRate;
        private RadioButton rbPrinter;
        private ComboBox cbPrinterName;
        private Label label9;
        private CheckBox cbUseLocalLayout;
        private GroupBox groupBox2;
        private ListBox lbCountryFavorits;
        private Panel panel3;
        private Button btnDown;
        private Button btnUp;
        private Button btnAdd;
        private Button btnDelete;
        private GroupBox groupBox5;
        private TableLayoutPanel tableLayoutPanel2;
        private TextBox tbDeskID;
        private TextBox tbShopID;
        private Label labPassword;
        private Label label1;
        private Label label3;
        private TextBox tbUsername;
        private TextBox tbPassword;
        private Label label2;
        private GroupBox groupBox7;
        private TableLayoutPanel tableLayoutPanel7;
        private ComboBox cbMSRBaudrate;
        private Label label12;
        private ComboBox cbMSRPort;
        private Label label15;
        private GroupBox groupBox9;
        private TableLayoutPanel tableLayoutPanel10;
        private Label label16;
        private TextBox tbMSRPrefix;
        private Label label17;
        private TextBox tbMSRSuffix;
        private GroupBox groupBox8;
        private TableLayoutPanel tableLayoutPanel8;
        private Label label14;
        private TextBox tbBCPrefix;
        private Label label13;
        private TextBox tbBCSuffix;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel9;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label18;
        private Label label22;
        private TextBox textBox3;
        private Label label23;
        private TableLayoutPanel tableLayoutPanel11;
        private TextBox textBox4;
        private TextBox textBox5;
        private Label label24;
        private GroupBox groupBox10;
        private TableLayoutPanel tableLayoutPanel12;
        private TextBox textBox6;
        private TextBox textBox7;
        private Label label25;
        private Label label26;
        private TextBox textBox8;
        private Label label27;
        private GroupBox gbInvoiceConfig;
        private TableLayoutPanel tableLayoutPanel13;
        private TextBox tbInvoiceSuffix;
        private TextBox tbInvoicePrefix;
        private Label label28;
        private Label label29;
        private Label label30;
        private TextBox tbInvoiceNumber;
        private Label label19;
        private ComboBox cbInvoiceDelimiter;
        private TabPage tabTpLocalGoods;
        private Label lShopId;
        private GRDataGridView localGoodsGV;
        private Button goodButton;
        private GroupBox groupBox3;
        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox cbPdfComponent;
        private Label label20;
        private Label label21;
        private Label label31;
        private GroupBox gbContingencyIssuing;
        private TableLayoutPanel tableLayoutPanel17;
        private Label lContingencyIssuingPrefix;
        private TextBox tbContingencyIssuingPrefix;
        private TabPage tpIntegration;
        private GroupBox groupBox12;
        private TableLayoutPanel tableLayoutPanel16;
        private Label lPOSServer_Address;
        private TextBox tbPOSServer_Address;
        private Label lPOSServer_Port;
        private TextBox tbPOSServer_Port;
        private GroupBox groupBox13;
        private TableLayoutPanel tableLayoutPanel18;
        private Label label36;
        private TextBox tbShopProperty_BrandID;
        private Label label37;
        private TextBox tbShopProperty_StoreID;
        private GroupBox gbPassportReader;
        private CheckBox cbPassportReaderTokenLookup;
        private GroupBox groupBox11;
        private TableLayoutPanel tableLayoutPanel19;
        private Label label38;
        private TextBox tbProxyIP;
        private TextBox tbProxyPort;
        private Label label39;
        private CheckBox cbProxyDefault;
        private TableLayoutPanel tableLayoutPanel15;
        private Label label32;
        private TextBox textBox9;
        private TextBox textBox10;
        private Label label33;
        private CheckBox checkBox1;
        private GroupBox gbGeneral;
        private TableLayoutPanel tableLayoutPanel14;
        private Label lLanguage;
        private ComboBox cbLanguage;
        private Label lRestartWarning;
        private Label label34;
        private ComboBox cbDefaultGood;
        private Button btnImportGoods;
        private TabPage tabAdvanced;
        private GroupBox grAdvancedSettings;
        private CheckBox chkDetailDescriptionVisible;
        private Label lblMaxMessages;
        private TextBox txtMaxLog;
        private Button btnSwitch;
        private DataGridView dgvPortEntry;
        private Button btnPortDelete;
        private Button btnPortDown;
        private Button btnPortUp;
        private Button btnStatusDelete;
        private Button btnStatusDown;
        private Button btnStatusUp;
        private DataGridView dgvStatusResidence;
        private GroupBox gbPortofEntry;
        private CheckBox chkConfirmDeletePrompt;
        private GroupBox grConfirmBox;
        private Label lblConnType;
        private ComboBox cbHttpTcpType;
        private GroupBox gbQuantityBase;
        private ComboBox cbQuantityBaseCalculation;
        private Panel pnlKrShop;
        private ComboBox cbKrShop;
        private Label lblKrShop;
        private Label label8;

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        /// <param name="countries">Country objects</param>
        /// <param name="shopId">Shop unique Id.</param>
        /// <param name="invoiceVisible">Create Invoice option is to be shown.</param>
        /// <param name="vatRates">Collection of VAT rates.</param>
        /// <param name="showLuxury">Flag which indicates whether the Luxury item to be shown in the Configuration screen.</param>
        /// <param name="showDetailDescription">if set to <c>true</c> [show detail description].</param>
        /// <param name="posui">The posui.</param>
        public Configuration(List<ICountry> countries, Int64 shopId, bool invoiceVisible, List<IVATRate> vatRates, bool showLuxury, bool showDetailDescription, POSUI posui)
        {
            this.shopId = shopId;
            //Need to move to top so that value set in the values before doing any processing
            this._invoiceVisible = invoiceVisible;
            this.countries = countries;
            this.vatRates = vatRates;
            this._posUI = posui;
            this.InitializeComponent();
            invoiceConfigChanged = false;
            initialized = false;
            chkDetailDescriptionVisible.Visible = showDetailDescription;

            //Set max Log on Configure screen
            if (EditableConfig.MaxNumberOfMessages == int.MaxValue)
            {
                // int.MaxValue stands for no limit and is shown as the word ALL. Any other value
                // is shown as its number, for example 500.
                this.txtMaxLog.Text = "ALL";
            }
            else
            {
                this.txtMaxLog.Text = EditableConfig.MaxNumberOfMessages.ToString();
            }
            // The column must exist before Rows.Add is called with a cell value, so the columns
            // are added before the XML is read.
            dgvPortEntry.Columns.Add("port", "Port of Entry");
            dgvStatusResidence.Columns.Add("status", "Status of Residence");

            DeleteConfirmationPrompt();

            // Load data from xml file

            XmlDocument xd = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading. Only the local file's own content is read.
            xd.XmlResolver = null;
            // The relative name is resolved against the process working directory. If the file is
            // missing or is not well-formed XML, Load throws and the form is never built.
            xd.Load(GripsNowProperties.PosUIOptions);
            XmlNode xmlNode = xd.DocumentElement;
            // The absolute XPath is evaluated from the document root. If the element is missing,
            // null is returned and the grid falls through to the single blank row below.
            XmlNode node = xmlNode.SelectSingleNode("/UIOptions/PortOfEntry");
            if (node != null)
            {
                foreach (XmlNode nd in node.ChildNodes)
                {
                    // Each child element becomes one row holding its text, so three children under
                    // PortOfEntry give three rows in file order.
                    this.dgvPortEntry.Rows.Add(nd.InnerText);
                }
            }
            // The grid always keeps at least one row, even an empty one, so the user has a cell to
            // type the first entry into.
            if (dgvPortEntry.Rows.Count == 0)
            {
                this.dgvPortEntry.Rows.Add("");
            }

            XmlNode nodeS = xmlNode.SelectSingleNode("/UIOptions/StatusOfResidence");
            if (nodeS != null)
            {
                foreach (XmlNode nd in nodeS.ChildNodes)
                {
                    this.dgvStatusResidence.Rows.Add(nd.InnerText);
                }
            }
            // The same rule applies here: an absent or empty StatusOfResidence list still leaves
            // one blank row to edit.
            if (dgvStatusResidence.Rows.Count == 0)
            {
                this.dgvStatusResidence.Rows.Add("");
            }

            // The restart flag is cleared each time the screen opens, so only changes made in this
            // session can set it again.
            EditableConfig.innerConfig.Restart = false;
            // The fields behind QuantityTypeItem and KRShopName are seeded from the stored
            // configuration. Their initial defaults are replaced whenever the form is built.
            this.quantityTypeItemField = EditableConfig.QuantityBaseType;
            this.krShopName = EditableConfig.ReceiptNumberConfiguration;

        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// </summary>
        /// <param name="countries">Country objects</param>
        /// <param name="shopId">Shop unique Id.</param>
        /// <param name="invoiceVisible">Create Invoice option is to be shown.</param>
        /// <param name="vatRates">Collection of VAT rates.</param>
        /// <param name="showLuxury">Flag which indicates whether the Luxury item to be shown in the Configuration screen.</param>
        /// <param name="enableLocalGoodsManagement">if set to <c>true</c> [enable local goods management].</param>
        /// <param name="showDetailDescription">if set to <c>true</c> [show detail description].</param>
        /// <param name="posui">The posui.</param>
        public Configuration(List<ICountry> countries, Int64 shopId, bool invoiceVisible, List<IVATRate> vatRates, bool showLuxury, bool enableLocalGoodsManagement, bool showDetailDescription, bool showPortofEntryGrid, bool showQtyBaseAdvTab, POSUI posui)
        {

            // Unlike the shorter constructor, this one also takes the luxury and local goods flags
            // and the visibility of the port of entry and quantity base groups.
            this.showLuxury = showLuxury;
            this.shopId = shopId;
            //Need to move to top so that value set in the values before doing any processing
            this._invoiceVisible = invoiceVisible;
            this.countries = countries;
            this.vatRates = vatRates;
            this._posUI = posui;
            this.InitializeComponent();
            invoiceConfigChanged = false;
            initialized = false;
            this.enableLocalGoodsManagement = enableLocalGoodsManagement;
            chkDetailDescriptionVisible.Visible = showDetailDescription;

            //Set max Log on Configure screen
            if (EditableConfig.MaxNumberOfMessages == int.MaxValue)
            {
                this.txtMaxLog.Text = "ALL";
            }
            else
            {
                this.txtMaxLog.Text = EditableConfig.MaxNumberOfMessages.ToString();
            }
            // Here the delete prompt is set before the grid columns are added. The two steps do
            // not depend on each other.
            DeleteConfirmationPrompt();
            dgvPortEntry.Columns.Add("port", "Port of Entry");
            dgvStatusResidence.Columns.Add("status", "Status of Residence");

            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.Load(GripsNowProperties.PosUIOptions);
            XmlNode xmlNode = xd.DocumentElement;
            XmlNode node = xmlNode.SelectSingleNode("/UIOptions/PortOfEntry");
            if (node != null)
            {
                foreach (XmlNode nd in node.ChildNodes)
                {
                    this.dgvPortEntry.Rows.Add(nd.InnerText);
                }
            }
            if (dgvPortEntry.Rows.Count == 0)
            {
                this.dgvPortEntry.Rows.Add("");
            }

            XmlNode nodeS = xmlNode.SelectSingleNode("/UIOptions/StatusOfResidence");
            if (nodeS != null)
            {
                foreach (XmlNode nd in nodeS.ChildNodes)
                {
                    this.dgvStatusResidence.Rows.Add(nd.InnerText);
                }
            }
            if (dgvStatusResidence.Rows.Count == 0)
            {
                this.dgvStatusResidence.Rows.Add("");
            }
            // Only this constructor hides these groups. The shorter constructor leaves them as the
            // designer set them.
            gbPortofEntry.Visible = showPortofEntryGrid;
            gbQuantityBase.Visible = showQtyBaseAdvTab;

            EditableConfig.innerConfig.Restart = false;
            this.quantityTypeItemField = EditableConfig.QuantityBaseType;
            this.krShopName = EditableConfig.ReceiptNumberConfiguration;
        }

        /// <summary>
        /// Deletes the confirmation prompt.
        /// </summary>
        private void DeleteConfirmationPrompt()
        {

            // The nullable setting is copied to DetailedAmountsBlock whether or not it has a
            // value. When it is null, the checkbox keeps its designer state.
            DetailedAmountsBlock.DeleteConfirmation = EditableConfig.DeleteConfirmation;
            if (EditableConfig.DeleteConfirmation != null)
            {

                // The checkbox is only enabled and set when the setting holds a value.
                chkConfirmDeletePrompt.Enabled = true;

                chkConfirmDeletePrompt.Checked = EditableConfig.DeleteConfirmation == null ? false : (bool)EditableConfig.DeleteConfirmation;
                chkConfirmDeletePrompt.Refresh();
            }

        }

        /// <summary>
        /// Gets the country with the given id.
        /// </summary>
        /// <param name="id">Country id.</param>
        /// <returns>country object with the matching ID, else null.</returns>
        private ICountry GetCountry(string id)
        {
            ICountry cty = null;

            // TryParse writes the parsed number straight into the id field, because FindCountry
            // takes only the country and reads the id from that field. If the text does not parse,
            // no search runs and null is returned.
            if ((int.TryParse(id, out this.id)) && (!object.Equals(countries, null)))
            {
                cty = countries.Find(new Predicate<ICountry>(FindCountry));
            }

            // The field goes back to -1 after every lookup, so a later FindCountry call never
            // matches against an id left over from an earlier lookup.
            this.id = -1;

            return cty;

        }

        /// <summary>
        /// Find Country Condition method
        /// </summary>
        /// <param name="country">Country object</param>
        /// <returns>true if ID is same, false otherwise.</returns>
        private bool FindCountry(ICountry country)
        {
            // This compares against the id field set by GetCountry, not a parameter. It is meant
            // to be called only from inside GetCountry, while that field holds the id being looked
            // up.
            return country.CountryCode.Equals(id);
        }

        /// <summary>
        /// Set the combobox entries
        /// </summary>
        private void FillEntries()
        {
            // Parity choices come from the enum names, so the combo lists exactly the values
            // SerialPort accepts for Parity.
            this.cbParity.Items.AddRange(Enum.GetNames(typeof(Parity)));
            this.cbParity.DropDownStyle = ComboBoxStyle.DropDownList;
            // StopBits.None is left out because SerialPort rejects it as a stop bits value.
            foreach (string name in Enum.GetNames(typeof(StopBits)))
                if (!name.Equals(StopBits.None.ToString()))
                    this.cbStopBits.Items.Add(name);
            this.cbStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
            // The first entry, 2400, becomes the default through the index 0 selection further
            // down.
            this.BaudRate.Items.AddRange(new string[] { "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            this.BaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
            // Only 7 and 8 data bits are offered, and 7 is selected by default.
            this.DataBits.Items.AddRange(new string[] { "7", "8" });
            this.DataBits.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                this.cbPrinterName.Items.Add(printer);
            }
            // The default printer entry is appended after the installed printers, and only when a
            // default printer name is returned.
            if(!string.IsNullOrEmpty(HandleGripsMXResult.GetDefaultPrinter()))
                this.cbPrinterName.Items.Add(strDefaultPrinter);
            this.cbPrinterName.DropDownStyle = ComboBoxStyle.DropDownList;
            string[] portNames = SerialPort.GetPortNames();
            // None goes in first, so the index 0 default for the reader port is None rather than a
            // real port.
            cbMSRPort.Items.Add(Configuration.None);
            cbMSRBaudrate.Items.AddRange(new string[] { "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            // These are the initial reader prefix and suffix texts. They are set here, before any
            // stored values are applied elsewhere.
            tbMSRPrefix.Text = "!%26";
            tbMSRSuffix.Text = "%0d";
            // Every serial port name is offered both as a print port and as a reader port.
            foreach (string s in portNames)
            {
                this.cbPrintPort.Items.Add(s);
                cbMSRPort.Items.Add(s);
                
            }
            // Parallel ports come from WMI after the serial ports. Entries with no DeviceID are
            // skipped.
            ManagementObjectSearcher search = new ManagementObjectSearcher("SELECT * FROM Win32_ParallelPort");
            try
            {
                foreach (ManagementObject obj in search.Get())
                {
                    if (obj["DeviceID"] != null)
                    {
                        this.cbPrintPort.Items.Add(obj["DeviceID"]);
                    }
                }
            }
            finally { search.Dispose(); }
            this.cbPrintPort.DropDownStyle = ComboBoxStyle.DropDownList;

            // The list is cleared first, so calling this method again does not duplicate the two
            // component entries.
            cbPdfComponent.Items.Clear();
            cbPdfComponent.Items.Add(PdfComponentType.Foxit.ToString());
            cbPdfComponent.Items.Add(PdfComponentType.AdobeReader.ToString());
            // Each list with at least one entry gets index 0 as its default. An empty list, such
            // as a machine with no printers or ports, is left with no selection instead of
            // throwing.
            if (this.cbParity.Items.Count > 0)
            {
                this.cbParity.SelectedIndex = 0;
            }
            if (this.cbStopBits.Items.Count > 0)
            {
                this.cbStopBits.SelectedIndex = 0;
            }
            if (this.BaudRate.Items.Count > 0)
            {
                this.BaudRate.SelectedIndex = 0;
            }
            if (this.DataBits.Items.Count > 0)
            {
                this.DataBits.SelectedIndex = 0;
            }
            if (this.cbPrinterName.Items.Count > 0)
            {
                // Index 0 is the first installed printer. The default printer entry comes last, so
                // it is never preselected here.
                this.cbPrinterName.SelectedIndex = 0;
            }
            if (this.cbPrintPort.Items.Count > 0)
            {
                this.cbPrintPort.SelectedIndex = 0;
            }
            if (this.cbMSRPort.Items.Count > 0)
            {
                this.cbMSRPort.SelectedIndex = 0;
            }
            if (this.cbPdfComponent.Items.Count > 0)
            {
                this.cbPdfComponent.SelectedIndex = 0;
            }
            // Languages are filled after the other lists and before focus is moved.
            PopulateLanguages();
            // Focus starts on Save, so pressing Enter saves without first touching a field.
            btnSave.Select();

        }

    }
}
