/*
 * Hosts the shop, service and refund-method section of a form: a table of labelled fields above a
 * panel that shows the payment sub-block for the chosen method (credit card, alternative address,
 * bank transfer) or the VAT-off block. Choosing a service refills the refund-method list from that
 * service's allowed payment methods. Choosing a refund method swaps the matching sub-block into
 * the panel and recomputes the control's height. Shop changes reload the shop's invoice number and
 * try to keep the previous refund method through _previousRefundMethod and _dontclear, which
 * several handlers set and AddPaymentBlock resets. Data comes in through the Set… methods and goes
 * out through the Get… methods, and validation combines the field options' rules with the active
 * sub-block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;


using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Input;

using log4net;
using log4net.Appender;


namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Acts as an IBlockControl itself and also treats its child blocks as IBlockControl, passing
    /// Clear, EnableFields, DisableFields, LoadOptions and field values on to them.
    /// </summary>
    public class ServiceBlock : TalviTia.GripsNow.UserInterface.Controls.BlockControlBase, IBlockControl
    {
        /// <summary>
        /// Has no empty default handler, unlike the other events, so every raise is guarded by a
        /// null check. One ShopData assignment can raise it twice: once inside SetShopData with
        /// this control as sender, then again with the Shop picker as sender.
        /// </summary>
        public event EventHandler SelectedShopTypeChange;
        /// <summary>
        /// Raised at the end of Service_SelectedIndexChanged, after the refund-method list has been
        /// rebuilt for the new service.
        /// </summary>
        public event EventHandler SelectedServiceChanged = delegate { };
        /// <summary>
        /// Carries status text from the VAT-off block and from the invoice-number field;
        /// InvoiceNumber_Leave sends an empty text to reset the status.
        /// </summary>
        public event Input.TokenInput.SetStatusEventHandler SetStatus = delegate { };
        
        public delegate void SelectNextControlEventHandler(object sender, SelectNextControlEventArgs e);
        public SelectNextControlEventHandler SelectNextControl = delegate { };

        /// <summary>
        /// Field options for the table; null until LoadOptions receives a non-null value, and every
        /// use checks for null first.
        /// </summary>
        private TextBlockOptionsType options;
        private bool showOptionalFields = false;
        /// <summary>
        /// Maps a payment method ID to the sub-block shown for it: 1 is the credit card block, 3
        /// the address block, 5 the bank transfer block. A method ID with no entry shows an empty
        /// panel.
        /// </summary>
        private Dictionary<long, IBlockControl> paymentBlocks = new Dictionary<long, IBlockControl>();
        /// <summary>
        /// Static, so the value is shared by every ServiceBlock instance.
        /// </summary>
        private static bool formIsLoaded = false;

        /// <summary>
        /// Only tested for null: when it is set, SetShopData reloads invoice data and stores the
        /// selected shop even when desk config loading is off.
        /// </summary>
        private List<ShopResponse> childShops;
        private ShopResponse selectedShopResponse;
        /// <summary>
        /// Supplies the per-shop invoice entry; LoadInvoiceConfig looks it up by ShopID into
        /// invoiceItem.
        /// </summary>
        private InvoiceConfig invoiceConfig;
        /// <summary>
        /// The current shop's invoice entry. RenewInvoiceNumber and IncrementInvoiceNumber work on
        /// it, and LoadInvoiceConfig replaces it only while the invoice field is enabled.
        /// </summary>
        private InvoiceItem invoiceItem;

        /// <summary>
        /// When false, user shop changes and TriggerShopChanged do not raise
        /// SelectedShopTypeChange. If childShops is also null, SelectedShopResponse then stays null
        /// after the change.
        /// </summary>
        private bool loadDeskConfigOnShopChange = true;
        public bool LoadDeskConfigOnShopChange { set { loadDeskConfigOnShopChange = value; } }

        /// <summary>
        /// Service that was selected before SelectLuxuryService switched away. Only the first
        /// switch records it, so repeated switches still return to the original, and
        /// ResetFromLuxury clears it.
        /// </summary>
        private IService preLuxury;
        /// <summary>
        /// Same role as preLuxury, for SelectStandardService and ResetFromStandard.
        /// </summary>
        private IService preStandard;
        /// <summary>
        /// Static and write-only from outside through PrintBehaviorIsReIssue; only EntriesValid
        /// reads it.
        /// </summary>
        private static PrintBehaviors printBehaviorIsReissue;
        /// <summary>
        /// Compared with each shop's ShopID as text by SelectShopByChildShopId.
        /// </summary>
        private string workStationChildId;
        /// <summary>
        /// Refund method captured before the list is refilled, so RestorePreviousRefundMethod can
        /// select the entry with the same PaymentMethodID afterwards.
        /// </summary>
        private IPaymentMethod _previousRefundMethod;
        /// <summary>
        /// ServiceID of the last service handled by Service_SelectedIndexChanged; choosing a
        /// service with the same ID again returns early and keeps the current refund method and
        /// sub-block.
        /// </summary>
        private long oldService = 0;
        /// <summary>
        /// When true, AddPaymentBlock hides the old sub-blocks without clearing their entries. It
        /// is set when a service or shop change keeps the previous method. AddPaymentBlock resets
        /// it, so it protects one call only, and Clear and the end of Service_SelectedIndexChanged
        /// reset it too.
        /// </summary>
        private bool _dontclear;


        public event FieldValueChangeEventHandler FieldValueChanged = delegate { };
        public event ValidatedCardEventHandler ValidatedCard = delegate { };

        /// <summary>
        /// Registers the sub-blocks under their method IDs, gives the three date fields the
        /// localized display format and accepted input patterns, empties the text fields, and
        /// routes child events to this control's events.
        /// </summary>
        public ServiceBlock()
        {
            InitializeComponent();
         
            paymentBlocks.Add(1L, creditCardBlock);
            paymentBlocks.Add(3L, addressBlock);
            paymentBlocks.Add(5L, bankTransferBlock);

            PurchaseDate.DateTimeFormat = UILocals.DateFormat;
            // UILocals.DateValidations holds the accepted input patterns joined by '|'; splitting
            // gives one array entry per pattern.
            PurchaseDate.ValidationFormat = UILocals.DateValidations.Split('|');

            ArrivalDate.DateTimeFormat = UILocals.DateFormat;
            ArrivalDate.ValidationFormat = UILocals.DateValidations.Split('|');

            DepartureDate.DateTimeFormat = UILocals.DateFormat;
            DepartureDate.ValidationFormat = UILocals.DateValidations.Split('|');

            PurchaseDate.Text = string.Empty;
            ArrivalDate.Text = string.Empty;
            DepartureDate.Text = string.Empty;
            TourGuideNumber.Text = string.Empty;
            InvoiceNumber.Clear();
            FreeText.Text = string.Empty;

            creditCardBlock.FieldValueChanged += new FieldValueChangeEventHandler(creditCardBlock_FieldValueChanged);

            // Hands the field table to the inherited Tlp member.
            Tlp = tlpService;

            VatOffBlock.SetStatus += new TalviTia.GripsNow.Input.TokenInput.SetStatusEventHandler(VatOffBlock_SetStatus);
            // The VAT-off block and all three payment sub-blocks report bad input through the same
            // inherited OnInvalidEntry handler.
            VatOffBlock.InvalidEntry += OnInvalidEntry;


            creditCardBlock.InvalidEntry += OnInvalidEntry;
            creditCardBlock.ValidatedCard += new ValidatedCardEventHandler(creditCardBlock_ValidatedCard);
            bankTransferBlock.InvalidEntry += OnInvalidEntry;
            addressBlock.InvalidEntry += OnInvalidEntry;
        }

        /// <summary>
        /// Re-raises the credit card block's validation event, so outside code only subscribes to
        /// this control.
        /// </summary>
        void creditCardBlock_ValidatedCard(object sender, CardValidationEventArgs e)
        {
            ValidatedCard(sender, e);
        }

        /// <summary>
        /// Passes the VAT-off block's status messages on unchanged through this control's
        /// SetStatus.
        /// </summary>
        void VatOffBlock_SetStatus(object sender, SetStatusEventArgs e)
        {
            this.SetStatus(sender, e);
        }

        /// <summary>
        /// Write-only; when set, the ShopData setter selects the shop whose ShopID, as text, equals
        /// this value, overriding the restored selection.
        /// </summary>
        public string WorkStationChildShopId
        {
            set { workStationChildId = value; }
        }

        /// <summary>
        /// Exposes the VAT-off child block directly to callers.
        /// </summary>
        public VatOffBlock VOBlock { get { return VatOffBlock; } }

        /// <summary>
        /// True only when a service is selected and its ServiceType equals "vatoff", ignoring case
        /// under the current culture. This drives the VAT-off branches in validation, payment
        /// setup, enabling and layout.
        /// </summary>
        public bool IsVATOff
        {
            get {
                return (SelectedService is IService && !string.IsNullOrEmpty(SelectedService.ServiceType) && SelectedService.ServiceType.Equals("vatoff", StringComparison.CurrentCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Looks at the services remembered by the luxury and standard switches, not at the current
        /// selection. It tells whether a VAT-off service was active before such a switch.
        /// </summary>
        public bool IsVatOffStdLux
        {
            get
            {
                return ((preStandard != null && !string.IsNullOrEmpty(preStandard.ServiceType) && preStandard.ServiceType.Equals("vatoff", StringComparison.CurrentCultureIgnoreCase))
                    || (preLuxury != null && !string.IsNullOrEmpty(preLuxury.ServiceType) && preLuxury.ServiceType.Equals("vatoff", StringComparison.CurrentCultureIgnoreCase)));
            }
        }

        /// <summary>
        /// True only for a selected service whose ServiceType equals "KoreaLuxury", ignoring case.
        /// </summary>
        public bool IsLuxury
        {
            get {
                return (SelectedService is IService && !string.IsNullOrEmpty(SelectedService.ServiceType) && SelectedService.ServiceType.Equals("KoreaLuxury", StringComparison.CurrentCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Stored on the VAT-off block. Service_SelectedIndexChanged needs it set before a VAT-off
        /// service is chosen, or that handler throws.
        /// </summary>
        public IVatOffConfiguration VatOffConfig
        {
            get
            {
                return VatOffBlock.VatOffConfig;
            }
            set
            {
                VatOffBlock.VatOffConfig = value;
            }
            
        }

        /// <summary>
        /// SetShopData overwrites this on each run, and first sets it to null.
        /// </summary>
        public ShopResponse SelectedShopResponse
        {
            get { return selectedShopResponse; }
            set { selectedShopResponse = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ICountry> Countries
        {
            get
            {
                // Returns null when the destination picker has no filter list.
                // UpdateRefundMethodBlock copies this list into the address block.
                if (!object.Equals(FinalDestination.FilterItems, null))
                    return FinalDestination.FilterItems.ToCountryList();
                else
                    return null;
            }
            set
            {
                FinalDestination.ReadFilterList(value);
            }
        }

        public string FreeTextContent
        {
            get { return FreeText.Text; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<IService> Services
        {
            // Copies the combo items into a new list, so changes to the returned list do not
            // change the combo.
            get
            {
                List<IService> tmp = new List<IService>();
                foreach (IService service in Service.Items)
                {
                    tmp.Add(service);
                }
                return tmp;
            }
            // Keeps the earlier selection if the same object is among the new items. A single
            // service is preselected and locked as a fixed list. With more services the combo
            // stays editable with append-style completion and the first item is chosen only when
            // nothing was kept. Setting SelectedIndex fires Service_SelectedIndexChanged, which
            // rebuilds the refund methods.
            set
            {
                Service.SuspendLayout();
                // Captured before Items.Clear, because clearing the items drops the selection.
                object o = Service.SelectedItem;
                Service.Items.Clear();
                Service.Items.AddRange(value.ToArray());
                if (!object.Equals(o, null))
                    Service.SelectedItem = o;

                if (!object.Equals(value, null))
                {
                    // Example: with one service, index 0 is selected and the combo is disabled.
                    // With three services, the combo stays enabled and index 0 is selected only if
                    // the earlier choice was not among them.
                    if (value.Count.Equals(1))
                    {
                        if (object.Equals(Service.SelectedItem, null))
                            Service.SelectedIndex = 0;
                      
                        Service.Enabled = false;
                        Service.DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                    else
                    {
                        Service.DropDownStyle = ComboBoxStyle.DropDown;
                        if (object.Equals(Service.SelectedItem, null))
                            Service.SelectedIndex = 0;
                        Service.Enabled = true;
                        Service.AutoCompleteMode = AutoCompleteMode.Append;
                        Service.AutoCompleteSource = AutoCompleteSource.ListItems;
                    }
                }
                else
                {
                    Service.DropDownStyle = ComboBoxStyle.DropDown;
                    if (object.Equals(Service.SelectedItem, null))
                        Service.SelectedIndex = 0;
                    Service.Enabled = true;
                    Service.AutoCompleteMode = AutoCompleteMode.Append;
                    Service.AutoCompleteSource = AutoCompleteSource.ListItems;
                }
                Service.ResumeLayout(true);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ShopResponse> ShopData
        {
            get
            {
                List<ShopResponse> tmp = new List<ShopResponse>();
                foreach (ShopResponse shop in Shop.Items)
                {
                    tmp.Add(shop);
                }
                return tmp;
            }
            set
            {
                // Remembers the selected shop's id, because clearing the items loses it;
                // SelectItem then restores it after the new list is read.
                String id = Shop.SelectedID;
                Shop.Items.Clear();
                Shop.ReadFilterList(value);

                if (!object.Equals(id, null))
                    Shop.SelectItem(id);

                // A configured child shop id takes precedence over the restored selection.
                if (!String.IsNullOrEmpty(this.workStationChildId))
                    this.SelectShopByChildShopId();

                // Whenever no shop ends up selected, the first one is selected, SetShopData(Shop,
                // true) loads its invoice data and raises SelectedShopTypeChange, and the event is
                // then raised once more here. A single shop is also locked as a fixed list.
                if (!object.Equals(value, null))
                {
                    if (value.Count.Equals(1))
                    {
                        if (object.Equals(Shop.SelectedItem, null))
                        {
                            Shop.SelectedIndex = 0;
                            SetShopData(Shop, true);
                            if (!object.Equals(SelectedShopTypeChange, null))
                                SelectedShopTypeChange(Shop, EventArgs.Empty);
                        }
                        
                        Shop.Enabled = false;
                        Shop.DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                    else
                    {
                        Shop.DropDownStyle = ComboBoxStyle.DropDown;
                        if (object.Equals(Shop.SelectedItem, null))
                        {
                            Shop.SelectedIndex = 0;
                            SetShopData(Shop, true);
                            if (!object.Equals(SelectedShopTypeChange, null))
                                SelectedShopTypeChange(Shop, EventArgs.Empty);
                        }
                        Shop.Enabled = true;                        
                    }
                }
                else
                {
                    Shop.DropDownStyle = ComboBoxStyle.DropDown;
                    if (object.Equals(Shop.SelectedItem, null))
                    {
                        Shop.SelectedIndex = 0;
                        SetShopData(Shop, true);
                        if (!object.Equals(SelectedShopTypeChange, null))
                            SelectedShopTypeChange(Shop, EventArgs.Empty);
                    }
                    Shop.Enabled = true;                                    
                }
            }
        }

        /// <summary>
        /// Selects the first shop whose ShopID text equals workStationChildId. Any exception, for
        /// example from an item that is not a NameIDItem, ends the search and is discarded.
        /// </summary>
        private void SelectShopByChildShopId()
        {
            try
            {
                if (this.Shop.Items != null)
                {
                    foreach (var item in this.Shop.Items)
                    {
                        NameIDItem tmpItem = item as NameIDItem;
                        ShopResponse tmpResponse = tmpItem.Obj as ShopResponse;

                        if (tmpResponse != null)
                        {
                            if (tmpResponse.ShopInformation.ShopID.ToString().Equals(workStationChildId))
                            {
                                this.Shop.SelectItem(tmpItem.Id);                               
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShopResponse SelectedShop
        {
            // Null when nothing is selected or the selected object is not a ShopResponse.
            get { return Shop.SelectedObject as ShopResponse; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IService SelectedService
        {
            get { return Service.SelectedItem as IService; }
        }

        
         [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPaymentMethod SelectedPaymentMethod
        {
            // Null when no refund method is selected; Clear and Service_SelectedIndexChanged can
            // leave it at index -1 when the wanted method is absent.
            get { return RefundMethod.SelectedItem as IPaymentMethod; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICreditCardInformation CreditCardInfo
        {
            get { return creditCardBlock.CreditCardInfo; }
            set { creditCardBlock.CreditCardInfo = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBankTransfer BankTransfer
        {
            get { return bankTransferBlock.BankTransfer; }
            set { bankTransferBlock.BankTransfer = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AddressBlock AddressBlock
        {
            get { return addressBlock; }
        }

        [System.ComponentModel.Category("GripsProperties")]
        public bool Filled
        {
            // See isControlFilled: true when any one field has content, not only when all do.
            get { return isControlFilled(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime PurchaseDateTime
        {
            // Reads and writes the date field's Value; Clear and ClearCustomerData set it to the
            // current time.
            get { return PurchaseDate.Value; }
            set { PurchaseDate.Value = value; }
        }

        /// <summary>
        /// Static, so every instance reads and writes the same flag.
        /// </summary>
        public static bool FormIsLoaded { get { return ServiceBlock.formIsLoaded; } set { ServiceBlock.formIsLoaded = value; } }

        public static PrintBehaviors PrintBehaviorIsReIssue { set { ServiceBlock.printBehaviorIsReissue = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InvoiceConfig InvoiceConfig_ { get { return this.invoiceConfig; } set { this.invoiceConfig = value; } }

        // switch service to luxury and remember current one
        public bool SelectLuxuryService()
        {
            // Scans a copy of the combo items and selects the first service whose ServiceType is
            // "KoreaLuxury", ignoring case. Returns false and leaves the selection alone when
            // there is none. Selecting it runs Service_SelectedIndexChanged, which refills the
            // refund methods.
            foreach (IService service in this.Services)
            {
                if (!object.Equals(service, null) &&
                    !string.IsNullOrEmpty(service.ServiceType) &&
                    service.ServiceType.Equals("KoreaLuxury", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (object.Equals(preLuxury, null))
                    {
                        preLuxury = this.SelectedService;
                    }
                    Service.SelectedItem = service;
                    return true;
                }

            }
            return false;
        }

        // reset prev service
        public void ResetFromLuxury()
        {
            // Does nothing unless a switch was recorded. Clearing preLuxury afterwards lets the
            // next SelectLuxuryService record a fresh starting service.
            if (!object.Equals(preLuxury, null))
            {
                Service.SelectedItem = preLuxury;
                preLuxury = null;
            }
        }

        // switch service to standard (or any service) and remember current one
        public bool SelectStandardService()
        {
            // Matches only a ServiceType of "Standard", ignoring case. As with the luxury switch,
            // preStandard is recorded on the first switch only, and false is returned with no
            // change when no such service exists.
            foreach (IService service in this.Services)
            {
                if (!object.Equals(service, null) &&
                    !string.IsNullOrEmpty(service.ServiceType) &&
                     service.ServiceType.Equals("Standard", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (object.Equals(preStandard, null))
                    {
                        preStandard = this.SelectedService;
                    }
                    Service.SelectedItem = service;
                    return true;
                }

            }
            

            return false;
        }

        // reset from standard to prev service
        public void ResetFromStandard()
        {
            // Restores the service from before the first standard switch and forgets it, so the
            // next switch records anew.
            if (!object.Equals(preStandard, null))
            {
                Service.SelectedItem = preStandard;
                preStandard = null;
            }
        }

        public void SetChildShops(List<ShopResponse> resp)
        {
            this.childShops = resp;
        }

        /// <summary>
        /// Returns the refund-method combo itself, typed as object.
        /// </summary>
        public object GetRefundMethod
        {
            get { return RefundMethod; }
        }

        public void SetLabFreeTextText(string value)
        {
            // Reads the label's last character, so the label text must not be empty. Example:
            // "Free Text*" with value "Remark" becomes "Remark*"; "Free Text" becomes "Remark".
            string status = labFreeText.Text.Substring(labFreeText.Text.Length - 1, 1);
            if (status == "*")
            {
                labFreeText.Text = value + "*";
            }
            else
            {
                labFreeText.Text = value;
            }
        }

        /// <summary>
        /// Re-enables all fields and sub-blocks. RefundMethod stays disabled under a VAT-off
        /// service, whose method Service_SelectedIndexChanged fixes at index 0. Service and Shop
        /// are unlocked only with more than one choice, which matches how their setters lock
        /// single-entry lists.
        /// </summary>
        public void EnableFields()
        {
            PurchaseDate.Enabled = true;
            ArrivalDate.Enabled = true;
            DepartureDate.Enabled = true;
            FinalDestination.Enabled = true;

            if (!IsVATOff)
                RefundMethod.Enabled = true;
            
            TourGuideNumber.Enabled = true;
            InvoiceNumber.Enabled = true;
            FreeText.Enabled = true;

            if (Service.Items.Count > 1)
            {
                Service.Enabled = true;
                FieldColors.ResetControl(Service);
            }
            if (Shop.Items.Count > 1)
            {
                Shop.Enabled = true;
                FieldColors.ResetControl(Shop);
            }

            FieldColors.ResetControl(PurchaseDate);
            FieldColors.ResetControl(ArrivalDate);
            FieldColors.ResetControl(DepartureDate);
            FieldColors.ResetControl(FinalDestination);
            FieldColors.ResetControl(RefundMethod);
            FieldColors.ResetControl(TourGuideNumber);
            FieldColors.ResetControl(InvoiceNumber);
            FieldColors.ResetControl(FreeText);

            creditCardBlock.EnableFields();
            bankTransferBlock.EnableFields();
            addressBlock.EnableFields();
            VatOffBlock.EnableFields();
        }

        /// <summary>
        /// The argument goes straight to Enabled: true enables the invoice field, false disables
        /// it.
        /// </summary>
        public void DisableInvoiceNumber(bool value)
        {
            InvoiceNumber.Enabled = value;
        }

        /// <summary>
        /// Disables every field and sub-block regardless of item counts, and gives each field the
        /// disabled color.
        /// </summary>
        public void DisableFields()
        {
            PurchaseDate.Enabled = false;
            ArrivalDate.Enabled = false;
            DepartureDate.Enabled = false;
            FinalDestination.Enabled = false;
            RefundMethod.Enabled = false;
            TourGuideNumber.Enabled = false;
            InvoiceNumber.Enabled = false;
            FreeText.Enabled = false;

            Service.Enabled = false;
            Shop.Enabled = false;

            FieldColors.SetDisabledColor(Shop);
            FieldColors.SetDisabledColor(Service);
            FieldColors.SetDisabledColor(PurchaseDate);
            FieldColors.SetDisabledColor(ArrivalDate);
            FieldColors.SetDisabledColor(DepartureDate);
            FieldColors.SetDisabledColor(FinalDestination);
            FieldColors.SetDisabledColor(RefundMethod);
            FieldColors.SetDisabledColor(RefundMethod);
            FieldColors.SetDisabledColor(TourGuideNumber);
            FieldColors.SetDisabledColor(InvoiceNumber);
            FieldColors.SetDisabledColor(FreeText);

            creditCardBlock.DisableFields();
            bankTransferBlock.DisableFields();
            addressBlock.DisableFields();
            VatOffBlock.DisableFields();
        }

        /// <summary>
        /// Resets the form for a new entry. The refund method goes back to the first item when the
        /// combo is visible, or to the ID 4 method from CheckForCashMethod when it is hidden. If
        /// that method is absent, the index is -1 and nothing is selected. The purchase date
        /// becomes now, and the invoice number is reloaded for the current shop. The free text
        /// survives only while the label shows exactly the Japan label.
        /// </summary>
        public void Clear()
        {
            _dontclear = false;
            _previousRefundMethod = null;
            PurchaseDate.Clear();
            ArrivalDate.Clear();
            DepartureDate.Clear();
            FinalDestination.Text = string.Empty;
            FinalDestination.SelectedIndex = -1;
            // Left alone with a single method, because Service_SelectedIndexChanged has already
            // selected and locked it.
            if (RefundMethod.Items.Count > 1)
                RefundMethod.SelectedIndex = RefundMethod.Visible ? 0 : CheckForCashMethod();
            PurchaseDateTime = System.DateTime.Now;
            TourGuideNumber.Clear();
            // Reloads the shop's invoice number; LoadInvoiceConfig returns without change while
            // the invoice field is disabled.
            LoadInvoiceConfig();

            // don't clear the freeText field for japan
            if (labFreeText.Text != UILocals.labFreeTextJapan)
            {
                FreeText.Clear();
            }

            bankTransferBlock.Clear();
            creditCardBlock.Clear();
            addressBlock.Clear();
            VatOffBlock.Clear();
        }

        // deleteFreeText is use to handle correct RecoveryTransaction.FreeText
        // it's only use for Japan
        public bool Clear(bool deleteFreeText)
        {
            // Same reset as Clear(), except that the Japan check also matches the label with a
            // trailing '*', as SetLabFreeTextText produces it. Passing true clears the free text
            // in every case.
            _dontclear = false;
            _previousRefundMethod = null;
            PurchaseDate.Clear();
            ArrivalDate.Clear();
            DepartureDate.Clear();
            FinalDestination.Text = string.Empty;
            FinalDestination.SelectedIndex = -1;
            if (RefundMethod.Items.Count > 1)
                RefundMethod.SelectedIndex = RefundMethod.Visible ? 0 : CheckForCashMethod();
            PurchaseDateTime = System.DateTime.Now;
            TourGuideNumber.Clear();
            LoadInvoiceConfig();
            if ((labFreeText.Text != UILocals.labFreeTextJapan && labFreeText.Text != UILocals.labFreeTextJapan + "*") || deleteFreeText)
            {
                FreeText.Clear();
            }
            bankTransferBlock.Clear();
            creditCardBlock.Clear();
            addressBlock.Clear();
            VatOffBlock.Clear();
            // Resetting the parameter only changes the local copy, so the method returns false in
            // every case.
            deleteFreeText = false;
            return deleteFreeText;
        }

        public void ClearCreditCardBlock()
        {
            creditCardBlock.Clear();
        }

        /// <summary>
        /// Empties the tourist, invoice and free-text inputs and the three payment sub-blocks. It
        /// keeps the shop, service, refund method and VAT-off block, and the invoice field is
        /// cleared rather than reloaded from the shop config.
        /// </summary>
        public void ClearCustomerData()
        {
            ArrivalDate.Clear();
            DepartureDate.Clear();
            FinalDestination.Text = string.Empty;
            if (RefundMethod.Items.Count > 1)
                FinalDestination.SelectedIndex = 0;
            PurchaseDateTime = System.DateTime.Now;
            TourGuideNumber.Clear();
            InvoiceNumber.Clear();
            FreeText.Clear();
            bankTransferBlock.Clear();
            creditCardBlock.Clear();
            addressBlock.Clear();
        }

        public void ReloadUI()
        {
            // Reloads the labels for the thread's current UI culture.
            ReloadUI(Thread.CurrentThread.CurrentUICulture);
        }

        public void ReloadUI(CultureInfo culture)
        {
            this.SuspendLayout();

            // Sets the thread's UI culture before the UILocals strings are read into the labels.
            // Note that labFreeText is reset without any trailing '*'.
            if (!Thread.CurrentThread.CurrentUICulture.Equals(culture))
                Thread.CurrentThread.CurrentUICulture = culture;

            grService.Text = UILocals.HeaderService;
            labArrivalDate.Text = UILocals.labTouristArrivalDate;
            labDepartureDate.Text = UILocals.labTouristDepartureDate;
            labFinalDestination.Text = UILocals.labFinalDestination;
            labPurchaseDate.Text = UILocals.labPurchaseDate;
            labRefundMethod.Text = UILocals.labRefundMethod;
            labService.Text = UILocals.labService;
            labShop.Text = UILocals.labShop;
            labTourGuideNumber.Text = UILocals.labTourGuideNumber;
            labInvoiceNumber.Text = UILocals.labInvoiceNumber;
            labFreeText.Text = UILocals.labFreeText;

            this.ResumeLayout(true);
        }

        public void ResetValidation()
        {
            // Field rules are reset only when options were loaded; the VAT-off block is reset in
            // every case.
            if (!object.Equals(options, null))
                options.FieldsCollection.ResetValidation(this, showOptionalFields);

            VatOffBlock.ResetValidation();
        }

        /// <summary>
        /// Narrower than EnableFields: it unlocks the refund method (except under VAT-off), the
        /// card number field and, with more than one entry, the service combo.
        /// </summary>
        public void EnableConsolidateFields()
        {
            if (!IsVATOff)
                RefundMethod.Enabled = true;
            creditCardBlock.CreditCardNumber.Enabled = true;

            if (Service.Items.Count > 1)
                Service.Enabled = true;
        }

        public bool EntriesValid()
        {
            // Each check is combined with &=, so one failing check makes the result false.
            bool result = true;
            // A VAT-off service is checked only against the field rules and the VAT-off block; the
            // refund method and card fallback are skipped.
            if (IsVATOff)
            {
                if (!object.Equals(options, null))
                    result &= options.FieldsCollection.ValidateAll(this);

                result &= VatOffBlock.EntriesValid();
            }
            else
            {
                IPaymentMethod method = RefundMethod.SelectedItem as IPaymentMethod;

                if (!object.Equals(options, null))
                {
                    result &= options.FieldsCollection.ValidateAll(this);

                    // The credit card block is validated only for method ID 1 with no plain card
                    // number entered.
                    if (!object.Equals(method, null) && String.IsNullOrEmpty(creditCardBlock.CreditCardInfo.CreditCardNumber) && method.PaymentMethodID.Equals(1L))
                        result &= creditCardBlock.EntriesValid();
                }

                if (!object.Equals(method, null))
                {
                    // Method ID 1 with neither a plain nor an encrypted card number leads to the
                    // fallback to the ID 4 method, when that method exists.
                    if (method.PaymentMethodID.Equals(1L) &&
                        string.IsNullOrEmpty(creditCardBlock.CreditCardInfo.CreditCardNumber) &&
                        string.IsNullOrEmpty(creditCardBlock.CreditCardInfo.CreditCardNumberEncrypted) &&
                        !object.Equals(RefundMethod, null))
                    {
                        int index = CheckForCashMethod();

                        // One branch covers ReIssue and the other every other value, so this
                        // condition holds whenever the ID 4 method exists and RefundMethod is
                        // enabled.
                        if (index > -1 && (printBehaviorIsReissue != PrintBehaviors.ReIssue && RefundMethod.Enabled ||
                            (printBehaviorIsReissue == PrintBehaviors.ReIssue && RefundMethod.Enabled || printBehaviorIsReissue == PrintBehaviors.Amend && RefundMethod.Enabled)))
                        {
                            bool hasCCBlockVisible = !object.Equals(creditCardBlock, null) && creditCardBlock.Visible;
                            // Asks only when the credit card block is visible, with No as the
                            // default. Yes switches to the ID 4 method and keeps the result
                            // computed so far.
                            if (hasCCBlockVisible && MessageBox.Show(UILocals.MsgQuestionUseCash, UILocals.MsgCaptionQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2).Equals(DialogResult.Yes))
                            {

                                RefundMethod.SelectedIndex = index;
                                RefundMethod.Enabled = true;
                            }
                            else
                            {
                                // On No, the card number is unlocked for entry and validation
                                // fails. With the card block hidden there is no question: the ID 4
                                // method is selected and the result is forced to true, even if
                                // earlier checks failed.
                                RefundMethod.Enabled = true;
                                creditCardBlock.CreditCardNumber.Enabled = true;

                                if (!hasCCBlockVisible)
                                {
                                    RefundMethod.SelectedIndex = index;
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                        }

                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Index of the method with PaymentMethodID 4 in the current list, or -1 when it is not
        /// listed.
        /// </summary>
        private int CheckForCashMethod()
        {
            return getPaymentMethodByPaymentMethodId(4);
        }

        /// <summary>
        /// Stores the flag even when opt is null, and ReloadUI runs in every case. With options,
        /// field visibility is applied to the table. If no field is then visible, the whole block
        /// is hidden and shrunk to 0×0; otherwise its minimum height is recomputed.
        /// </summary>
        public void LoadOptions(TextBlockOptionsType opt, bool showOptionalFields)
        {
            this.showOptionalFields = showOptionalFields;
            if (!object.Equals(opt, null))
            {
                options = opt;
                SetInvalidEntryEvent(options);
                opt.FieldsCollection.SetAllOptions(tlpService, showOptionalFields);
                this.Visible = true;
                if (!AnyVisibleItem())
                {
                    this.Visible = false;
                    this.MinimumSize = new Size(0, 0);
                    this.Size = this.MinimumSize;
                }
                else
                {
                    SetMinHeigth();
                }
            }
            ReloadUI();
        }

        /// <summary>
        /// Each Load… method passes options straight to one sub-block.
        /// </summary>
        public void LoadCreditCardOptions(TextBlockOptionsType opt, bool showOptionalFields)
        {
            creditCardBlock.LoadOptions(opt, showOptionalFields);
        }
        public void LoadAlternativeAddress(TextBlockOptionsType opt, bool showOptionalFields)
        {
            addressBlock.LoadOptions(opt, showOptionalFields);
        }
        public void LoadVatOffParameter(TextBlockOptionsType opt, bool showOptionalFields)
        {
            VatOffBlock.LoadOptions(opt, showOptionalFields);
        }
        public void LoadBankTransferBlock(TextBlockOptionsType opt, bool showOptionalFields)
        {
            bankTransferBlock.LoadOptions(opt, showOptionalFields);
        }


        public override object GetFieldValue(string fieldName)
        {
            // Asks this block first, then the address, bank transfer and credit card blocks, and
            // returns the first non-null value. Later blocks are not asked once a value is found.
            object value = base.GetFieldValue(fieldName);
            if (object.Equals(value, null))
                value = addressBlock.GetFieldValue(fieldName);
            if (object.Equals(value, null))
                value = bankTransferBlock.GetFieldValue(fieldName);
            if (object.Equals(value, null))
                value = creditCardBlock.GetFieldValue(fieldName);
            return value;
        }

        public override void SetFieldValue(string fieldName, object value, bool overrideOld)
        {
            // Unlike the lookup, a set goes to this block and all three sub-blocks, so a field
            // name present in several blocks is written in each.
            base.SetFieldValue(fieldName, value, overrideOld);

            addressBlock.SetFieldValue(fieldName, value, overrideOld);
            bankTransferBlock.SetFieldValue(fieldName, value, overrideOld);
            creditCardBlock.SetFieldValue(fieldName, value, overrideOld);
        }

        /// <summary>
        /// Writes prefix, running number, suffix and delimiter from invoiceItem back into the
        /// field, for example after IncrementInvoiceNumber has advanced the number. Does nothing
        /// without a loaded entry.
        /// </summary>
        public void RenewInvoiceNumber()
        {
            if (invoiceItem == null)
            {
                return;
            }
            if (InvoiceNumber == null)
            {
                return;
            }
            InvoiceNumber.SetValue(
                invoiceItem.Prefix,
                invoiceItem.RunningNumber,
                invoiceItem.Suffix,
                invoiceItem.Delimiter
            );

        }

        public void SetAdditionalData(IChequeRequest chequerequest)
        {
            // Copies the request's free text, tour guide number, invoice number and purchase date
            // into the fields, whether or not they are visible.
            if (!object.Equals(chequerequest, null))
            {
                FreeText.Text = chequerequest.FreeText;
                TourGuideNumber.Text = chequerequest.TourGuideNumber;
                InvoiceNumber.Text = chequerequest.ShopInvoiceNumber;
                PurchaseDate.Value = chequerequest.PurchaseDate;
            }
        }

        internal void SetCCPaymentInfo(TokenDisplayType tokenDisplayType)
        {
            // Runs only when a token is present. Selecting method ID 1 can bring in the credit
            // card block through RefundMethod_SelectedIndexChanged, and the block is then cleared
            // and given the token.
            if (!object.Equals(tokenDisplayType, null) && !object.Equals(tokenDisplayType.Token, null))
            {
                selectPaymentMethodByPaymentMethodId(1);
                creditCardBlock.Clear();
                creditCardBlock.SetTokenSilent(tokenDisplayType);
            }
        }

        public void SetPaymentInfo(IPaymentInformation paymentInfo)
        {
            // VAT-off services keep their fixed method, so nothing is applied.
            if (IsVATOff)
                return;

            RefundMethod.Enabled = true;

            // The selections run in the order cheque, bank transfer, credit card, cash in store,
            // so when several are present the last one applies. An ID missing from the list sets
            // the index to -1. With none present, or with null info and a non-empty list, the ID 4
            // method is selected if listed.
            if (!object.Equals(paymentInfo, null))
            {
                creditCardBlock.Clear();

                if (!object.Equals(paymentInfo.BankChequeI, null))
                {
                    // A cheque with an alternative address maps to ID 3 and fills the address
                    // block. Without one it maps to ID 2, which has no sub-block in paymentBlocks.
                    if (paymentInfo.BankChequeI.UseAlternativeAddress)
                    {
                        selectPaymentMethodByPaymentMethodId(3);
                        addressBlock.Clear();
                        addressBlock.BankCheque = paymentInfo.BankChequeI;
                    }
                    else
                    {
                        selectPaymentMethodByPaymentMethodId(2);
                    }
                }

                if (!object.Equals(paymentInfo.BankTransferI, null))
                {
                    selectPaymentMethodByPaymentMethodId(5);
                    bankTransferBlock.Clear();
                    bankTransferBlock.BankTransfer = paymentInfo.BankTransferI;
                }

                    if (!object.Equals(paymentInfo.CreditCardI, null))
                    {
                        selectPaymentMethodByPaymentMethodId(1);
                        creditCardBlock.Clear();
                        creditCardBlock.CreditCardInfo = paymentInfo.CreditCardI;
                    }

                if (paymentInfo.CashInStore)
                {
                    // Cash in store maps to method ID 6, which has no sub-block.
                    selectPaymentMethodByPaymentMethodId(6);
                }

                if (object.Equals(paymentInfo.BankChequeI, null) && object.Equals(paymentInfo.BankTransferI, null) && object.Equals(paymentInfo.CreditCardI, null) && !paymentInfo.CashInStore)
                {
                    int index = CheckForCashMethod();
                    if (index > -1)
                        RefundMethod.SelectedIndex = index;
                }
            }
            else if (RefundMethod.Items.Count > 0)
            {
                int index = CheckForCashMethod();
                if (index > -1)
                    RefundMethod.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Does nothing for null details. A date equal to DateTime.MinValue means no date and
        /// empties the field. Hidden date fields are left as they are.
        /// </summary>
        public void SetTouristDetails(ITouristDetails touristdetails)
        {
            if (!object.Equals(touristdetails, null))
            {
                // Selects the destination by the country code rendered as text.
                FinalDestination.SelectItem(touristdetails.FinalDestinationCountryCode.ToString(), true);

                if (ArrivalDate.Visible)
                {
                    if (!touristdetails.ArrivalDate.Equals(DateTime.MinValue))
                        ArrivalDate.Value = touristdetails.ArrivalDate;
                    else
                        ArrivalDate.Text = string.Empty;
                }

                if (DepartureDate.Visible)
                {
                    if (!touristdetails.DepartureDate.Equals(DateTime.MinValue))
                        DepartureDate.Value = touristdetails.DepartureDate;
                    else
                        DepartureDate.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Copies only non-empty values into visible fields, so existing entries stay where the
        /// cheque has none. The issue date is written as dd.MM.yyyy text, and DateTime.MinValue
        /// counts as no date. Returns the same cheque it was given.
        /// </summary>
        public ICheque SetChequeDetails(ICheque cTrxn)
        {
            if (!object.Equals(cTrxn, null))
            {
                if (TourGuideNumber.Visible && !string.IsNullOrEmpty(cTrxn.TourGuideNumber))
                {
                    TourGuideNumber.Text = cTrxn.TourGuideNumber;
                }
                if (InvoiceNumber.Visible && !string.IsNullOrEmpty(cTrxn.ShopInvoiceNumber))
                {
                    InvoiceNumber.Text = cTrxn.ShopInvoiceNumber;
                }
                if (FreeText.Visible && !string.IsNullOrEmpty(cTrxn.FreeText))
                {
                    FreeText.Text = cTrxn.FreeText;
                }
                if (PurchaseDate.Visible && !cTrxn.IssueDate.Equals(DateTime.MinValue))
                {
                    PurchaseDate.Text = cTrxn.IssueDate.ToString("dd.MM.yyyy");
                }
            }
            return cTrxn;
        }

        /// <summary>
        /// Unlike the ICheque overload, the invoice number and the purchase date are copied
        /// whenever AdditionalDataI exists, even when empty or DateTime.MinValue. This can
        /// overwrite current entries.
        /// </summary>
        public ITransaction SetChequeDetails(ITransaction tr)
        {
            if (!object.Equals(tr, null))
            {
                if (TourGuideNumber.Visible && !object.Equals(tr.AdditionalDataI, null) && !object.Equals(tr.AdditionalDataI.TourGuideNumber, null))
                {
                    TourGuideNumber.Text = tr.AdditionalDataI.TourGuideNumber;
                }
                if (InvoiceNumber.Visible && !object.Equals(tr.AdditionalDataI, null))
                {
                    InvoiceNumber.Text = tr.AdditionalDataI.ShopInvoiceNumber;
                }
                if (FreeText.Visible && !object.Equals(tr.AdditionalDataI, null) && !object.Equals(tr.AdditionalDataI.FreeText, null))
                {
                    FreeText.Text = tr.AdditionalDataI.FreeText;
                }
                if (PurchaseDate.Visible && !object.Equals(tr.AdditionalDataI, null))
                {
                    PurchaseDate.Text = tr.AdditionalDataI.PurchaseDate.ToString("dd.MM.yyyy");
                }
            }
            return tr;
        }

        /// <summary>
        /// The same favorite country ids go to the address block and to the destination picker.
        /// </summary>
        public void SetFavoritCountries(string[] idList)
        {
            addressBlock.SetFavoritCountries(idList);
            FinalDestination.SetFavorits(idList);
        }

        /// <summary>
        /// Selects the shop by its ShopCode. Ignored for a null shop or an empty list; the
        /// selection change then runs through Shop_SelectedItemChanged.
        /// </summary>
        public void SetShopData(ShopResponse shopData)
        {
            if (shopData == null)
                return;
            if (Shop.Items == null)
                return;
            if (Shop.Items.Count == 0)
                return;
            Shop.SelectItem(shopData.ShopCode);
        }

        /// <summary>
        /// Fills the passed object in place and returns it. The country is set only when one is
        /// selected, and the dates only from visible fields.
        /// </summary>
        public ITouristDetails GetTouristDetails(ITouristDetails touristdetails)
        {
            ICountry SelectedCountry = FinalDestination.SelectedObject as ICountry;
            if (!object.Equals(SelectedCountry, null))
            {
                touristdetails.FinalDestinationCountryCode = SelectedCountry.CountryCode;
                touristdetails.FinalDestinationCountryName = SelectedCountry.Name;
            }
            
            if (!object.Equals(touristdetails, null))
            {
                if (ArrivalDate.Visible)
                    touristdetails.ArrivalDate = ArrivalDate.Value;
                if (DepartureDate.Visible)
                    touristdetails.DepartureDate = DepartureDate.Value;
            }
            return touristdetails;
        }

        /// <summary>
        /// Copies visible fields into the request. A visible purchase date also resets every
        /// amount's ReceiptDate to DateTime.MinValue, so ChequeDetailsI and its AmountsI must be
        /// set. For VAT-off services the VAT-off block then supplies a replacement ChequeDetailsI.
        /// </summary>
        public IChequeRequest GetChequeDetails(IChequeRequest chequeRequest)
        {
            if (!object.Equals(chequeRequest, null))
            {
                if (TourGuideNumber.Visible)
                    chequeRequest.TourGuideNumber = TourGuideNumber.Text;
                if (InvoiceNumber.Visible)
                    chequeRequest.ShopInvoiceNumber = InvoiceNumber.Text;
                if (FreeText.Visible)
                    chequeRequest.FreeText = FreeText.Text;
                if (PurchaseDate.Visible)
                {
                    chequeRequest.PurchaseDate = PurchaseDate.Value;
                    for (int i = 0; i < chequeRequest.ChequeDetailsI.AmountsI.Length; i++)
                        chequeRequest.ChequeDetailsI.AmountsI[i].ReceiptDate = DateTime.MinValue;
                }
                if (IsVATOff)
                {
                    chequeRequest.ChequeDetailsI = VatOffBlock.GetChequeDetails(chequeRequest.ChequeDetailsI);
                }
            }
            return chequeRequest;
        }

        /// <summary>
        /// Re-raises the credit card block's field changes as this control's FieldValueChanged.
        /// </summary>
        void creditCardBlock_FieldValueChanged(object sender, FieldValueChangeEventArgs e)
        {
            this.FieldValueChanged(sender, e);
        }

        /// <summary>
        /// Wired to both InvalidCharacters and InvalidNumber of the invoice field, and shows the
        /// message through SetStatus.
        /// </summary>
        private void InvoiceNumber_InvalidCharacters(object sender, string msg)
        {
            this.SetStatus(sender, new SetStatusEventArgs(msg));
        }     

        /// <summary>
        /// Linear search that returns the first index whose PaymentMethodID equals methodId, or -1.
        /// Each item is cast to IPaymentMethod and read, so the list must hold only payment
        /// methods.
        /// </summary>
        private int getPaymentMethodByPaymentMethodId(int methodId)
        {
            for (int i = 0; i < RefundMethod.Items.Count; i++)
            {
                if ((RefundMethod.Items[i] as IPaymentMethod).PaymentMethodID.Equals(methodId))
                    return i;
            }
            return -1;
        }

        private void selectPaymentMethodByPaymentMethodId(int methodId)
        {
            // An absent ID sets SelectedIndex to -1, which leaves the combo without a selection.
            RefundMethod.SelectedIndex = getPaymentMethodByPaymentMethodId(methodId);
        }

        private void SetMinHeigth()
        {
            // The field table is sized to the row height without the 20-pixel base. Example: 5
            // visible rows give 27 × 5 + 20 = 155, so the table becomes 135 high.
            int height = GetMinHeight();
            tlpService.Size = new Size(tlpService.Size.Width, height - 20);

            IService service = Service.SelectedItem as IService;
            if (!object.Equals(service, null))
            {
                // Reserves room for the tallest sub-block of all the service's allowed methods,
                // not just the selected one, so the height does not jump when the method changes.
                // Example: blocks reporting 150 and 120 give max(160, 130) = 160, and 155 + 160 =
                // 315. Under VAT-off, the VAT-off block's height + 10 is a lower bound.
                int maxHeight = IsVATOff ? VatOffBlock.MinimumSize.Height + 10 : 0;

                foreach (IPaymentMethod refundmethod in service.AllowedPaymentMethodsI)
                {
                    if (paymentBlocks.ContainsKey(refundmethod.PaymentMethodID))
                    {
                        paymentBlocks[refundmethod.PaymentMethodID].SetMinHeigth();
                        int value = paymentBlocks[refundmethod.PaymentMethodID].GetMinHeight() + 10;
                        maxHeight = Math.Max(value, maxHeight);
                    }
                }
                height += maxHeight;
            }

            Size size = this.Size;

            // With the Nordic form loaded and no sub-block in the panel, the panel is hidden and
            // the group box sizes itself to its contents, filling this control.
            if (PaymentMethod.Controls.Count == 0 && NordicBlock.FormIsLoadedNordic)
            {
                PaymentMethod.Visible = false;
                grService.AutoSize = true;
                grService.Dock = DockStyle.Top;
                this.Dock = DockStyle.Fill;
            }
            // nordic setting
            if (NordicBlock.FormIsLoadedNordic)
            {
                this.MinimumSize = new Size(this.MinimumSize.Width, grService.Size.Height + 5);
            }
            else
            {
                this.MinimumSize = new Size(this.MinimumSize.Width, height);
            }
            this.Size = this.MinimumSize;
        }

        private void ValidationControl_Enter(object sender, EventArgs e)
        {
            // Passes the entered field to FieldColors.SetControl; wired to the Enter event of
            // every input in the table.
            FieldColors.SetControl(sender as Control);
        }

        /// <summary>
        /// Rebuilds the refund-method list from the new service's allowed methods. If the previous
        /// method's ID is among them, _dontclear is set and that method is reselected, so its
        /// sub-block keeps its entries. A single method is selected and locked, and a hidden combo
        /// falls back to the ID 4 method.
        /// </summary>
        private void Service_SelectedIndexChanged(object sender, EventArgs e)
        {
            IService service = Service.SelectedItem as IService;

            // The same ServiceID as last time means there is nothing to rebuild.
            if (service.ServiceID.Equals(oldService))
                return;

            // Hidden here and shown again further down only for VAT-off services whose
            // configuration does not hide it.
            VatOffBlock.Visible = false;
            bool isPaymentMethod = false;
            _previousRefundMethod = RefundMethod.SelectedItem as IPaymentMethod;
            if (_previousRefundMethod != null)
            {
                foreach (var item in service.AllowedPaymentMethodsI)
                {
                    if (item.PaymentMethodID == _previousRefundMethod.PaymentMethodID)
                    {
                        isPaymentMethod = true;
                        _dontclear = true;
                        break;
                    }
                }
            }
            RefundMethod.Items.Clear();
            RefundMethod.Items.AddRange(service.AllowedPaymentMethodsI);
            if (!object.Equals(service, null))
            {
                if (IsVATOff)
                {
                    RefundMethod.Enabled = false;
                    // The panel is cleared after selecting index 0, so any sub-block the
                    // refund-method handler added is removed before the VAT-off block goes in. A
                    // missing configuration throws after the list was rebuilt but before
                    // oldService is updated.
                    RefundMethod.SelectedIndex = 0;
                    PaymentMethod.Controls.Clear();
                    if (VatOffBlock.VatOffConfig != null)
                    {
                        if (!VatOffBlock.VatOffConfig.HideCreditCardBlock)
                        {
                            PaymentMethod.Controls.Add(VatOffBlock);
                            PaymentMethod.Size = VatOffBlock.MinimumSize;
                            VatOffBlock.MinimumCreditcardValidityInMonths = service.MinimumCreditcardValidityInMonths;
                            VatOffBlock.Dock = DockStyle.Fill;
                            VatOffBlock.Visible = true;
                        }
                    }
                    else
                        throw new Exception("No vat-off configuration detected for this desk. Vat Off not possible. Please verify shop configuration.");
                }
                else
                {
                    RefundMethod.Enabled = true;
                    if (RefundMethod.Items.Count.Equals(1))
                    {
                        // A single allowed method is selected and locked as a fixed list.
                        RefundMethod.SelectedIndex = 0;
                        RefundMethod.Enabled = false;
                        RefundMethod.DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                    else if (RefundMethod.Visible)
                    {
                        // Visible combo with several methods: the previous method if it is still
                        // allowed, otherwise the first one.
                        if (isPaymentMethod)
                        {
                            RestorePreviousRefundMethod();
                        }
                        else
                        {
                            RefundMethod.SelectedIndex = 0;
                        }

                        

                        // Append completion only makes sense for an editable combo; it is skipped
                        // once the style is DropDownList.
                        if (!RefundMethod.DropDownStyle.Equals(ComboBoxStyle.DropDownList))
                        {
                            RefundMethod.AutoCompleteMode = AutoCompleteMode.Append;
                            RefundMethod.AutoCompleteSource = AutoCompleteSource.ListItems;
                        }
                    }
                    else
                    {
                        // Hidden combo: the ID 4 method is selected, or nothing when it is absent.
                        RefundMethod.SelectedIndex = CheckForCashMethod();
                    }
                }
            }
            SelectedServiceChanged(this, EventArgs.Empty);
            oldService = service.ServiceID;
            // _dontclear only covers sub-block swaps during this change; it is reset so that later
            // swaps clear entries again.
            _dontclear = false;
        }

        /// <summary>
        /// Completes typed text to a method name. An exact match keeps it; otherwise the first name
        /// that starts with the text replaces it. Later names are then compared with that completed
        /// name. Example: "Ca" with "Cash", "Card" becomes "Cash". With no match the combo is
        /// emptied, and an empty text takes the first name, because every name starts with "". The
        /// comparisons are case-sensitive.
        /// </summary>
        private void RefundMethod_Leave(object sender, EventArgs e)
        {
            ComboBox sendT = sender as ComboBox;

            bool match = false;
            foreach (IPaymentMethod refundmethod in RefundMethod.Items)
            {
                if (sendT.Text.Equals(refundmethod.ToString()))
                {
                    match = true;
                }
                else if (refundmethod.ToString().StartsWith(sendT.Text))
                {
                    sendT.Text = refundmethod.ToString();
                    match = true;
                }
            }
            if (!match)
            {
                sendT.SelectedIndex = -1;
                sendT.Text = string.Empty;
            }
        }

        /// <summary>
        /// First removes the current sub-block, clearing its entries unless _dontclear is set. It
        /// then adds the block registered for the selected method ID, gives the address block the
        /// destination countries and recomputes the height. With no selection the panel stays empty
        /// and the size is left unchanged.
        /// </summary>
        public void UpdateRefundMethodBlock()
        {
            AddPaymentBlock(null);

            IPaymentMethod refundmethod = RefundMethod.SelectedItem as IPaymentMethod;
            if (!object.Equals(refundmethod, null))
            {
                if (paymentBlocks.ContainsKey(refundmethod.PaymentMethodID))
                    AddPaymentBlock(paymentBlocks[refundmethod.PaymentMethodID] as Control);
                else
                    AddPaymentBlock(null);

                if (addressBlock != null)
                {
                    addressBlock.Countries = this.Countries;
                }

                SetMinHeigth();
            }
        }

        private void RefundMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only reacts while the combo is visible, so with a hidden combo selections never
            // switch the sub-block.
            if (RefundMethod.Visible)
            {
                this.UpdateRefundMethodBlock();
            }
        }

        /// <summary>
        /// Same completion rule as RefundMethod_Leave, applied to the service names; completing the
        /// text can change the selection and so run Service_SelectedIndexChanged.
        /// </summary>
        private void Service_Leave(object sender, EventArgs e)
        {
            ComboBox sendT = sender as ComboBox;

            bool match = false;
            foreach (IService service in Service.Items)
            {
                if (sendT.Text.Equals(service.ToString()))
                {
                    match = true;
                }
                else if (service.ToString().StartsWith(sendT.Text))
                {
                    sendT.Text = service.ToString();
                    match = true;
                }
            }
            if (!match)
            {
                sendT.SelectedIndex = -1;
                sendT.Text = string.Empty;
            }
        }

        /// <summary>
        /// Anything that is not an IBlockControl, including null, means remove: every panel control
        /// is hidden, cleared unless _dontclear is set, and detached. Otherwise the block is docked
        /// to fill the panel, which takes the block's minimum size. _dontclear is reset on both
        /// paths.
        /// </summary>
        private void AddPaymentBlock(Control ctrl)
        {
            IBlockControl blockControl = ctrl as IBlockControl;
            
            if (!object.Equals(blockControl, null))
            {
                PaymentMethod.Controls.Add(ctrl);
                PaymentMethod.Size = blockControl.GetMinSize();
                ctrl.Dock = DockStyle.Fill;
                ctrl.Visible = true;                
            }
            else
            {
                foreach (Control item in PaymentMethod.Controls)
                {
                    item.Visible = false;
                    IBlockControl i = (IBlockControl)item;
                    if (!_dontclear)
                    {
                        i.Clear();
                    }
                }
                PaymentMethod.Controls.Clear();
            }
            _dontclear = false;
        }

        /// <summary>
        /// True as soon as any one field has content. The refund method counts only while its combo
        /// is enabled and has a selection.
        /// </summary>
        public bool isControlFilled()
        {
            bool result = false;
            result |= (RefundMethod.Enabled && !object.Equals(RefundMethod.SelectedItem, null));
            result |= (!object.Equals(FinalDestination.SelectedObject, null));
            result |= (!string.IsNullOrEmpty(PurchaseDate.Text));
            result |= (!string.IsNullOrEmpty(ArrivalDate.Text));
            result |= (!string.IsNullOrEmpty(DepartureDate.Text));
            result |= (!string.IsNullOrEmpty(TourGuideNumber.Text));
            result |= (!string.IsNullOrEmpty(InvoiceNumber.Text));
            result |= (!string.IsNullOrEmpty(FreeText.Text));
            return result;
        }

        /// <summary>
        /// Counts visible controls in column 0, which holds the labels, as rows, after the options
        /// set each control's visibility. Each row adds 27 and the base is 20. Example: 4 visible
        /// rows give 27 × 4 + 20 = 128. Without options no row is counted and the result is 20.
        /// </summary>
        public override int GetMinHeight()
        {
            int lines = 0;
            foreach (Control item in tlpService.Controls)
            {
                if (!object.Equals(options, null))
                {
                    options.FieldsCollection.SetVisible(item);
                    TableLayoutPanelCellPosition position = tlpService.GetCellPosition(item);
                    if (item.Visible)
                        if (position.Column.Equals(0))
                            lines++;
                }
            }
            return 27 * lines + 20;
        }

        private void FinalDestination_Leave(object sender, EventArgs e)
        {
            // Reports the destination text on leaving the field, whether or not it changed.
            FieldValueChanged(sender, new FieldValueChangeEventArgs(this, FinalDestination, FinalDestination.Text));
        }

        private void ServiceBlock_Enter(object sender, EventArgs e)
        {
            // When no field in the table is visible, focus moves on by sending a Tab key, so
            // keyboard navigation passes over the empty block.
            if (!AnyVisibleItem())
            {
                SendKeys.Send("{TAB}");
            }
        }

        private bool AnyVisibleItem()
        {
            // True if any control in the table, label or input, is visible.
            foreach (Control item in tlpService.Controls)
            {
                if (item.Visible)
                    return true;
            }
            return false;
        }

        public void IncrementInvoiceNumber()
        {
            // Sets the stored running number to the shown number plus one (41 becomes 42). The
            // field only shows the new number after RenewInvoiceNumber.
            if (invoiceItem != null)
                invoiceItem.RunningNumber = InvoiceNumber.Number + 1;
        }

        public bool InvoiceNumberVisible()
        {
            return InvoiceNumber.Visible;
        }

        public void LoadInvoiceConfig()
        {
            // Needs a selected shop with ShopInformation; otherwise nothing is loaded and the
            // field keeps its text.
            if (SelectedShop != null && SelectedShop.ShopInformation != null)
                LoadInvoiceConfig(SelectedShop.ShopInformation.ShopID);
        }

        public void LoadInvoiceConfig(long shopId)
        {
            // While the field is disabled, both invoiceItem and the field stay untouched.
            if (!InvoiceNumber.Enabled)
            {
                return;
            }
            // Without a config the field is cleared, but the previous invoiceItem is kept; with a
            // config but no entry for the shop, invoiceItem becomes null and the field is cleared.
            if (this.invoiceConfig != null)
            {
                this.invoiceItem = this.invoiceConfig.InvoiceByShopId(shopId);
                if (invoiceItem != null)
                {
                    InvoiceNumber.SetValue(
                        invoiceItem.Prefix,
                        invoiceItem.RunningNumber,
                        invoiceItem.Suffix,
                        invoiceItem.Delimiter
                    );
                    
                }
                else
                    InvoiceNumber.Clear();
            }
            else
                InvoiceNumber.Clear();
        }

        private void InvoiceNumber_Leave(object sender, EventArgs e)
        {
            // Clears any invalid-input message once the invoice field is left.
            this.SetStatus(sender, new SetStatusEventArgs(""));
        }

        private void Shop_SelectedItemChanged(object sender, EventArgs e)
        {
            // Remembers the method and sets _dontclear, so a shop change keeps the refund method
            // and its sub-block entries. loadDeskConfigOnShopChange decides whether
            // SelectedShopTypeChange is raised.
            _previousRefundMethod = RefundMethod.SelectedItem as IPaymentMethod;
            _dontclear = true;
            SetShopData(sender, loadDeskConfigOnShopChange);
        }

        private void Shop_Leave(object sender, EventArgs e)
        {
            // Turns off the service combo's completion, then reloads the shop with desk config,
            // raising SelectedShopTypeChange again even when the shop did not change.
            Service.AutoCompleteMode = AutoCompleteMode.None;
            Service.AutoCompleteSource = AutoCompleteSource.None;

            SetShopData(sender, true);
        }

        public void SetFirstShop()
        {
            // Selecting index 0 runs Shop_SelectedItemChanged, as a user selection would.
            if (Shop.Items.Count > 0)
            {
                Shop.SelectedIndex = 0;
            }
        }

        private void SetShopData(Object sender, bool loadDeskConfig)
        {
            // Starts from null, so with childShops unset and loadDeskConfig false the selected
            // shop is not stored. Otherwise the shop's invoice number is reloaded (or cleared when
            // no shop is picked), the shop is stored, and SelectedShopTypeChange is raised only
            // when loadDeskConfig is true.
            selectedShopResponse = null;

            if (!object.Equals(childShops, null) || loadDeskConfig)
            {
                ShopResponse shopResponse = Shop.SelectedObject as ShopResponse;
                if (!object.Equals(shopResponse, null))
                {
                    LoadInvoiceConfig(shopResponse.ShopInformation.ShopID);                    
                }
                else
                {
                    invoiceItem = null;
                    InvoiceNumber.Clear();
                }
                SelectedShopResponse = shopResponse;
                if (!object.Equals(SelectedShopTypeChange, null))
                {
                    if (loadDeskConfig)
                        SelectedShopTypeChange(this, EventArgs.Empty);
                }
            }

            // When the sender is a ComboBox, typed text is completed to a shop name as in the
            // other Leave handlers. Empty text finds no match here, so it clears the picker's
            // selection.
            ComboBox sendT = sender as ComboBox;
            if (sendT != null)
            {
                bool match = false;
                foreach (NameIDItem shop in Shop.Items)
                {
                    ShopResponse response = shop.Obj as ShopResponse;
                    if (!object.Equals(response, null) && !String.IsNullOrEmpty(sendT.Text))
                    {
                        if (sendT.Text.Equals(response.ToString()))
                        {
                            match = true;
                        }
                        else if (response.ToString().StartsWith(sendT.Text))
                        {
                            sendT.Text = response.ToString();
                            match = true;
                        }
                    }
                }
                if (!match)
                {
                    sendT.SelectedIndex = -1;
                    sendT.Text = string.Empty;
                }
            }

            // Reselects by PaymentMethodID the method captured before the change; nothing happens
            // if none was captured or it is no longer listed.
            RestorePreviousRefundMethod();
        }

        /// <summary>
        /// Refills the refund list from the current service without going through
        /// Service_SelectedIndexChanged, so oldService and the sub-block are left as they are. It
        /// then runs the same shop update as a user selection, which ends by reselecting the
        /// previous method by ID.
        /// </summary>
        public void TriggerShopChanged()
        {
            if (Shop.Items.Count > 0)
            {
                _previousRefundMethod = RefundMethod.SelectedItem as IPaymentMethod;
                if (Service != null)
                {
                    if (Service.SelectedItem != null)
                    {
                        IService selectedService = Service.SelectedItem as IService;
                        if (selectedService != null)
                        {
                            RefundMethod.Items.Clear();
                            RefundMethod.Items.AddRange(selectedService.AllowedPaymentMethodsI);
                            
                        }
                    }
                }
                _dontclear = true;
                SetShopData(Shop, loadDeskConfigOnShopChange);
            }
        }

        /// <summary>
        /// Matches by ID rather than by reference, so an equal method from a refilled list is found
        /// even when it is a different object. Selecting it fires
        /// RefundMethod_SelectedIndexChanged.
        /// </summary>
        private void RestorePreviousRefundMethod()
        {
            if (_previousRefundMethod != null)
            {
                for (int i = 0; i < RefundMethod.Items.Count; i++)
                {
                    IPaymentMethod item = RefundMethod.Items[i] as IPaymentMethod;
                    if (item != null)
                    {
                        if (item.PaymentMethodID == _previousRefundMethod.PaymentMethodID)
                        {
                            RefundMethod.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }
               
        private void RefundMethod_DropDown(object sender, EventArgs e)
        {
            // Gives the combo focus when its list opens without it, so its Enter and Leave
            // handlers run around a mouse selection.
            if (!RefundMethod.Focused)
                RefundMethod.Focus();
        }

        public string CurrencyFormat { set { ; } }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        /// 
        private void InitializeComponent()
        {
            this.grService = new System.Windows.Forms.GroupBox();
            this.PaymentMethod = new System.Windows.Forms.Panel();
            this.tlpService = new System.Windows.Forms.TableLayoutPanel();
            this.labShop = new System.Windows.Forms.Label();
            this.labService = new System.Windows.Forms.Label();
            this.labPurchaseDate = new System.Windows.Forms.Label();
            this.labDepartureDate = new System.Windows.Forms.Label();
            this.labArrivalDate = new System.Windows.Forms.Label();
            this.labFinalDestination = new System.Windows.Forms.Label();
            this.PurchaseDate = new TalviTia.GripsNow.UserInterface.DateTimeEdit();
            this.ArrivalDate = new TalviTia.GripsNow.UserInterface.DateTimeEdit();
            this.DepartureDate = new TalviTia.GripsNow.UserInterface.DateTimeEdit();
            this.Shop = new TalviTia.GripsNow.UserInterface.AdvancedItemPicker();
            this.Service = new System.Windows.Forms.ComboBox();
            this.FinalDestination = new TalviTia.GripsNow.UserInterface.AdvancedItemPicker();
            this.RefundMethod = new System.Windows.Forms.ComboBox();
            this.labRefundMethod = new System.Windows.Forms.Label();
            this.TourGuideNumber = new System.Windows.Forms.TextBox();
            this.labTourGuideNumber = new System.Windows.Forms.Label();
            this.FreeText = new System.Windows.Forms.TextBox();
            this.labFreeText = new System.Windows.Forms.Label();
            this.labInvoiceNumber = new System.Windows.Forms.Label();
            this.InvoiceNumber = new TalviTia.GripsNow.UserInterface.Controls.InvoiceNumberEdit();
            this.bankTransferBlock = new TalviTia.GripsNow.UserInterface.BankTransferBlock();
            this.creditCardBlock = new TalviTia.GripsNow.UserInterface.CreditCardBlock();
            this.addressBlock = new TalviTia.GripsNow.UserInterface.AddressBlock();
            this.VatOffBlock = new TalviTia.GripsNow.UserInterface.VatOffBlock();
            this.grService.SuspendLayout();
            this.tlpService.SuspendLayout();
            this.SuspendLayout();
            // 
            // grService
            // 
            this.grService.Controls.Add(this.PaymentMethod);
            this.grService.Controls.Add(this.tlpService);
            this.grService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grService.Location = new System.Drawing.Point(2, 2);
            this.grService.Name = "grService";
            this.grService.Size = new System.Drawing.Size(246, 281);
            this.grService.TabIndex = 0;
            this.grService.TabStop = false;
            this.grService.Text = "Service";
            // 
            // PaymentMethod
            // 
            this.PaymentMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PaymentMethod.Location = new System.Drawing.Point(3, 281);
            this.PaymentMethod.Name = "PaymentMethod";
            this.PaymentMethod.Size = new System.Drawing.Size(240, 0);
            this.PaymentMethod.TabIndex = 1;
            // 
            // tlpService
            // 
            this.tlpService.ColumnCount = 2;
            this.tlpService.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpService.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpService.Controls.Add(this.labShop, 0, 0);
            this.tlpService.Controls.Add(this.labService, 0, 1);
            this.tlpService.Controls.Add(this.labPurchaseDate, 0, 2);
            this.tlpService.Controls.Add(this.labDepartureDate, 0, 4);
            this.tlpService.Controls.Add(this.labArrivalDate, 0, 3);
            this.tlpService.Controls.Add(this.labFinalDestination, 0, 5);
            this.tlpService.Controls.Add(this.PurchaseDate, 1, 2);
            this.tlpService.Controls.Add(this.ArrivalDate, 1, 3);
            this.tlpService.Controls.Add(this.DepartureDate, 1, 4);
            this.tlpService.Controls.Add(this.Shop, 1, 0);
            this.tlpService.Controls.Add(this.Service, 1, 1);
            this.tlpService.Controls.Add(this.FinalDestination, 1, 5);
            this.tlpService.Controls.Add(this.RefundMethod, 1, 9);
            this.tlpService.Controls.Add(this.labRefundMethod, 0, 9);
            this.tlpService.Controls.Add(this.TourGuideNumber, 1, 6);
            this.tlpService.Controls.Add(this.labTourGuideNumber, 0, 6);
            this.tlpService.Controls.Add(this.FreeText, 1, 8);
            this.tlpService.Controls.Add(this.labFreeText, 0, 8);
            this.tlpService.Controls.Add(this.labInvoiceNumber, 0, 7);
            this.tlpService.Controls.Add(this.InvoiceNumber, 1, 7);
            this.tlpService.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpService.Location = new System.Drawing.Point(3, 16);
            this.tlpService.Name = "tlpService";
            this.tlpService.RowCount = 10;
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpService.Size = new System.Drawing.Size(240, 265);
            this.tlpService.TabIndex = 0;
            // 
            // labShop
            // 
            this.labShop.AutoSize = true;
            this.labShop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labShop.Location = new System.Drawing.Point(3, 0);
            this.labShop.Name = "labShop";
            this.labShop.Size = new System.Drawing.Size(36, 13);
            this.labShop.TabIndex = 0;
            this.labShop.Text = "Shop";
            this.labShop.Visible = false;
            // 
            // labService
            // 
            this.labService.AutoSize = true;
            this.labService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labService.Location = new System.Drawing.Point(3, 27);
            this.labService.Name = "labService";
            this.labService.Size = new System.Drawing.Size(50, 13);
            this.labService.TabIndex = 1;
            this.labService.Text = "Service";
            this.labService.Visible = false;
            // 
            // labPurchaseDate
            // 
            this.labPurchaseDate.AutoSize = true;
            this.labPurchaseDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labPurchaseDate.Location = new System.Drawing.Point(3, 54);
            this.labPurchaseDate.Name = "labPurchaseDate";
            this.labPurchaseDate.Size = new System.Drawing.Size(91, 13);
            this.labPurchaseDate.TabIndex = 2;
            this.labPurchaseDate.Text = "Purchase Date";
            this.labPurchaseDate.Visible = false;
            // 
            // labDepartureDate
            // 
            this.labDepartureDate.AutoSize = true;
            this.labDepartureDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDepartureDate.Location = new System.Drawing.Point(3, 106);
            this.labDepartureDate.Name = "labDepartureDate";
            this.labDepartureDate.Size = new System.Drawing.Size(94, 13);
            this.labDepartureDate.TabIndex = 4;
            this.labDepartureDate.Text = "Departure Date";
            this.labDepartureDate.Visible = false;
            // 
            // labArrivalDate
            // 
            this.labArrivalDate.AutoSize = true;
            this.labArrivalDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labArrivalDate.Location = new System.Drawing.Point(3, 80);
            this.labArrivalDate.Name = "labArrivalDate";
            this.labArrivalDate.Size = new System.Drawing.Size(74, 13);
            this.labArrivalDate.TabIndex = 3;
            this.labArrivalDate.Text = "Arrival Date";
            this.labArrivalDate.Visible = false;
            // 
            // labFinalDestination
            // 
            this.labFinalDestination.AutoSize = true;
            this.labFinalDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labFinalDestination.Location = new System.Drawing.Point(3, 132);
            this.labFinalDestination.Name = "labFinalDestination";
            this.labFinalDestination.Size = new System.Drawing.Size(102, 13);
            this.labFinalDestination.TabIndex = 5;
            this.labFinalDestination.Text = "Final Destination";
            this.labFinalDestination.Visible = false;
            // 
            // PurchaseDate
            // 
            this.PurchaseDate.AutoValidate = false;
            this.PurchaseDate.DateTimeFormat = "dd.MM.yyyy";
            this.PurchaseDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PurchaseDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PurchaseDate.IsMandatory = false;
            this.PurchaseDate.Location = new System.Drawing.Point(111, 57);
            this.PurchaseDate.Name = "PurchaseDate";
            this.PurchaseDate.Size = new System.Drawing.Size(126, 20);
            this.PurchaseDate.TabIndex = 2;
            this.PurchaseDate.Text = "01.01.0001";
            this.PurchaseDate.ValidationFormat = new string[] {
        "ddMMyy",
        "ddMMyyyy",
        "d.M.yyyy",
        "d.MM.yyyy",
        "dd.M.yyyy"};
            this.PurchaseDate.Value = new System.DateTime(((long)(0)));
            this.PurchaseDate.Visible = false;
            this.PurchaseDate.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // ArrivalDate
            // 
            this.ArrivalDate.AutoValidate = false;
            this.ArrivalDate.DateTimeFormat = "dd.MM.yyyy";
            this.ArrivalDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ArrivalDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ArrivalDate.IsMandatory = false;
            this.ArrivalDate.Location = new System.Drawing.Point(111, 83);
            this.ArrivalDate.Name = "ArrivalDate";
            this.ArrivalDate.Size = new System.Drawing.Size(126, 20);
            this.ArrivalDate.TabIndex = 3;
            this.ArrivalDate.Text = "01.01.0001";
            this.ArrivalDate.ValidationFormat = new string[] {
        "ddMMyy",
        "ddMMyyyy",
        "d.M.yyyy",
        "d.MM.yyyy",
        "dd.M.yyyy"};
            this.ArrivalDate.Value = new System.DateTime(((long)(0)));
            this.ArrivalDate.Visible = false;
            this.ArrivalDate.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // DepartureDate
            // 
            this.DepartureDate.AutoValidate = false;
            this.DepartureDate.DateTimeFormat = "dd.MM.yyyy";
            this.DepartureDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DepartureDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DepartureDate.IsMandatory = false;
            this.DepartureDate.Location = new System.Drawing.Point(111, 109);
            this.DepartureDate.Name = "DepartureDate";
            this.DepartureDate.Size = new System.Drawing.Size(126, 20);
            this.DepartureDate.TabIndex = 4;
            this.DepartureDate.Text = "01.01.0001";
            this.DepartureDate.ValidationFormat = new string[] {
        "ddMMyy",
        "ddMMyyyy",
        "d.M.yyyy",
        "d.MM.yyyy",
        "dd.M.yyyy"};
            this.DepartureDate.Value = new System.DateTime(((long)(0)));
            this.DepartureDate.Visible = false;
            this.DepartureDate.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // Shop
            // 
            this.Shop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Shop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Shop.FormattingEnabled = true;
            this.Shop.IgnoreInput = false;
            this.Shop.IgnoreTextChange = false;
            this.Shop.IsMandatory = false;
            this.Shop.Location = new System.Drawing.Point(111, 3);
            this.Shop.Name = "Shop";
            this.Shop.NeedsValidation = true;
            this.Shop.Size = new System.Drawing.Size(126, 21);
            this.Shop.TabIndex = 0;
            this.Shop.Visible = false;
            this.Shop.SelectedItemChanged += new System.EventHandler<System.EventArgs>(this.Shop_SelectedItemChanged);
            this.Shop.Leave += new System.EventHandler(this.Shop_Leave);
            // 
            // Service
            // 
            this.Service.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Service.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Service.FormattingEnabled = true;
            this.Service.Location = new System.Drawing.Point(111, 30);
            this.Service.Name = "Service";
            this.Service.Size = new System.Drawing.Size(126, 21);
            this.Service.TabIndex = 1;
            this.Service.Visible = false;
            this.Service.SelectedIndexChanged += new System.EventHandler(this.Service_SelectedIndexChanged);
            this.Service.Leave += new System.EventHandler(this.Service_Leave);
            this.Service.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // FinalDestination
            // 
            this.FinalDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FinalDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FinalDestination.FormattingEnabled = true;
            this.FinalDestination.IgnoreInput = false;
            this.FinalDestination.IgnoreTextChange = false;
            this.FinalDestination.IsMandatory = false;
            this.FinalDestination.Location = new System.Drawing.Point(111, 135);
            this.FinalDestination.Name = "FinalDestination";
            this.FinalDestination.NeedsValidation = true;
            this.FinalDestination.Size = new System.Drawing.Size(126, 21);
            this.FinalDestination.TabIndex = 5;
            this.FinalDestination.Visible = false;
            this.FinalDestination.Leave += new System.EventHandler(this.FinalDestination_Leave);
            this.FinalDestination.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // RefundMethod
            // 
            this.RefundMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RefundMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RefundMethod.FormattingEnabled = true;
            this.RefundMethod.Location = new System.Drawing.Point(111, 241);
            this.RefundMethod.Name = "RefundMethod";
            this.RefundMethod.Size = new System.Drawing.Size(126, 21);
            this.RefundMethod.TabIndex = 9;
            this.RefundMethod.Visible = false;
            this.RefundMethod.SelectedIndexChanged += new System.EventHandler(this.RefundMethod_SelectedIndexChanged);
            this.RefundMethod.Leave += new System.EventHandler(this.RefundMethod_Leave);
            this.RefundMethod.Enter += new System.EventHandler(this.ValidationControl_Enter);
            this.RefundMethod.DropDown += new System.EventHandler(this.RefundMethod_DropDown);
            // 
            // labRefundMethod
            // 
            this.labRefundMethod.AutoSize = true;
            this.labRefundMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labRefundMethod.Location = new System.Drawing.Point(3, 238);
            this.labRefundMethod.Name = "labRefundMethod";
            this.labRefundMethod.Size = new System.Drawing.Size(94, 13);
            this.labRefundMethod.TabIndex = 6;
            this.labRefundMethod.Text = "Refund Method";
            this.labRefundMethod.Visible = false;
            // 
            // TourGuideNumber
            // 
            this.TourGuideNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TourGuideNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TourGuideNumber.Location = new System.Drawing.Point(111, 162);
            this.TourGuideNumber.Name = "TourGuideNumber";
            this.TourGuideNumber.Size = new System.Drawing.Size(126, 20);
            this.TourGuideNumber.TabIndex = 6;
            this.TourGuideNumber.Visible = false;
            this.TourGuideNumber.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // labTourGuideNumber
            // 
            this.labTourGuideNumber.AutoSize = true;
            this.labTourGuideNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTourGuideNumber.Location = new System.Drawing.Point(3, 159);
            this.labTourGuideNumber.Name = "labTourGuideNumber";
            this.labTourGuideNumber.Size = new System.Drawing.Size(91, 13);
            this.labTourGuideNumber.TabIndex = 7;
            this.labTourGuideNumber.Text = "Tour Guide Nr.";
            this.labTourGuideNumber.Visible = false;
            // 
            // FreeText
            // 
            this.FreeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreeText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreeText.Location = new System.Drawing.Point(111, 215);
            this.FreeText.Name = "FreeText";
            this.FreeText.Size = new System.Drawing.Size(126, 20);
            this.FreeText.TabIndex = 8;
            this.FreeText.Visible = false;
            this.FreeText.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // labFreeText
            // 
            this.labFreeText.AutoSize = true;
            this.labFreeText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labFreeText.Location = new System.Drawing.Point(3, 212);
            this.labFreeText.Name = "labFreeText";
            this.labFreeText.Size = new System.Drawing.Size(61, 13);
            this.labFreeText.TabIndex = 10;
            this.labFreeText.Text = "Free Text";
            this.labFreeText.Visible = false;
            // 
            // labInvoiceNumber
            // 
            this.labInvoiceNumber.AutoSize = true;
            this.labInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInvoiceNumber.Location = new System.Drawing.Point(3, 185);
            this.labInvoiceNumber.Name = "labInvoiceNumber";
            this.labInvoiceNumber.Size = new System.Drawing.Size(96, 13);
            this.labInvoiceNumber.TabIndex = 11;
            this.labInvoiceNumber.Text = "Invoice Number";
            this.labInvoiceNumber.Visible = false;
            // 
            // InvoiceNumber
            // 
            this.InvoiceNumber.AcceptNumericOnly = true;
            this.InvoiceNumber.Delimiter = "-";
            this.InvoiceNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InvoiceNumber.Location = new System.Drawing.Point(111, 188);
            this.InvoiceNumber.Mandatory = false;
            this.InvoiceNumber.MaxLength = 16;
            this.InvoiceNumber.Name = "InvoiceNumber";
            this.InvoiceNumber.Prefix = "";
            this.InvoiceNumber.Size = new System.Drawing.Size(126, 21);
            this.InvoiceNumber.Suffix = "";
            this.InvoiceNumber.TabIndex = 7;
            this.InvoiceNumber.Visible = false;
            this.InvoiceNumber.Leave += new System.EventHandler(this.InvoiceNumber_Leave);
            this.InvoiceNumber.InvalidCharacters += new TalviTia.GripsNow.UserInterface.Controls.InvoiceNumberEdit.InvalidCharactersEventHandler(this.InvoiceNumber_InvalidCharacters);
            this.InvoiceNumber.Enter += new System.EventHandler(this.ValidationControl_Enter);
            this.InvoiceNumber.InvalidNumber += new TalviTia.GripsNow.UserInterface.Controls.InvoiceNumberEdit.InvalidNumberEventHandler(this.InvoiceNumber_InvalidCharacters);
            // 
            // bankTransferBlock
            // 
            this.bankTransferBlock.Location = new System.Drawing.Point(70, 3);
            this.bankTransferBlock.MinimumSize = new System.Drawing.Size(250, 0);
            this.bankTransferBlock.Name = "bankTransferBlock";
            this.bankTransferBlock.Options = null;
            this.bankTransferBlock.Padding = new System.Windows.Forms.Padding(2);
            this.bankTransferBlock.ShowOptionalFields = false;
            this.bankTransferBlock.Size = new System.Drawing.Size(257, 164);
            this.bankTransferBlock.TabIndex = 0;
            this.bankTransferBlock.Visible = false;
            // 
            // creditCardBlock
            // 
            this.creditCardBlock.Location = new System.Drawing.Point(199, 17);
            this.creditCardBlock.MinimumSize = new System.Drawing.Size(100, 0);
            this.creditCardBlock.Name = "creditCardBlock";
            this.creditCardBlock.Options = null;
            this.creditCardBlock.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.creditCardBlock.ShowOptionalFields = false;
            this.creditCardBlock.Size = new System.Drawing.Size(100, 164);
            this.creditCardBlock.TabIndex = 1;
            this.creditCardBlock.Visible = false;
            // 
            // addressBlock
            // 
            this.addressBlock.Location = new System.Drawing.Point(234, 208);
            this.addressBlock.MinimumSize = new System.Drawing.Size(100, 0);
            this.addressBlock.Name = "addressBlock";
            this.addressBlock.Options = null;
            this.addressBlock.Padding = new System.Windows.Forms.Padding(2);
            this.addressBlock.ShowOptionalFields = false;
            this.addressBlock.Size = new System.Drawing.Size(238, 133);
            this.addressBlock.TabIndex = 1;
            this.addressBlock.Visible = false;
            // 
            // VatOffBlock
            // 
            this.VatOffBlock.Location = new System.Drawing.Point(173, 16);
            this.VatOffBlock.MinimumCreditcardValidityInMonths = 0;
            this.VatOffBlock.MinimumSize = new System.Drawing.Size(100, 104);
            this.VatOffBlock.Name = "VatOffBlock";
            this.VatOffBlock.Options = null;
            this.VatOffBlock.Padding = new System.Windows.Forms.Padding(2);
            this.VatOffBlock.ShowOptionalFields = false;
            this.VatOffBlock.Size = new System.Drawing.Size(100, 104);
            this.VatOffBlock.TabIndex = 2;
            this.VatOffBlock.Token = null;
            this.VatOffBlock.VatOffConfig = null;
            this.VatOffBlock.VatOffState = TalviTia.GripsNow.UserInterface.VATOffStates.InValid;
            // 
            // ServiceBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.grService);
            this.MinimumSize = new System.Drawing.Size(250, 209);
            this.Name = "ServiceBlock";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(250, 285);
            this.Enter += new System.EventHandler(this.ServiceBlock_Enter);
            this.grService.ResumeLayout(false);
            this.tlpService.ResumeLayout(false);
            this.tlpService.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grService;
        private System.Windows.Forms.TableLayoutPanel tlpService;
        private System.Windows.Forms.Label labShop;
        private System.Windows.Forms.Label labService;
        private System.Windows.Forms.Label labRefundMethod;
        private System.Windows.Forms.Label labPurchaseDate;
        private System.Windows.Forms.Label labDepartureDate;
        private System.Windows.Forms.Label labArrivalDate;
        private System.Windows.Forms.Label labFinalDestination;
        private DateTimeEdit PurchaseDate;
        private DateTimeEdit ArrivalDate;
        private DateTimeEdit DepartureDate;
        /// <summary>
        /// Internal, so other classes in the same assembly can reach the shop picker directly.
        /// </summary>
        internal AdvancedItemPicker Shop;
        private System.Windows.Forms.ComboBox Service;
        private System.Windows.Forms.ComboBox RefundMethod;
        /// <summary>
        /// Panel below the field table that holds the sub-block for the current refund method, or
        /// the VAT-off block.
        /// </summary>
        private System.Windows.Forms.Panel PaymentMethod;
        /// <summary>
        /// The three payment sub-blocks are not in the table; they are added to the PaymentMethod
        /// panel at runtime through paymentBlocks.
        /// </summary>
        private CreditCardBlock creditCardBlock;
        private BankTransferBlock bankTransferBlock;
        private AddressBlock addressBlock;
        /// <summary>
        /// Internal like Shop; its filter list backs the Countries property.
        /// </summary>
        internal AdvancedItemPicker FinalDestination;
        private System.Windows.Forms.Label labFreeText;
        private System.Windows.Forms.Label labTourGuideNumber;
        private System.Windows.Forms.TextBox TourGuideNumber;
        private System.Windows.Forms.TextBox FreeText;
        private System.Windows.Forms.Label labInvoiceNumber;
        private TalviTia.GripsNow.UserInterface.Controls.InvoiceNumberEdit InvoiceNumber;
        /// <summary>
        /// Placed in the PaymentMethod panel only for VAT-off services, by
        /// Service_SelectedIndexChanged.
        /// </summary>
        private VatOffBlock VatOffBlock;
    }
}
