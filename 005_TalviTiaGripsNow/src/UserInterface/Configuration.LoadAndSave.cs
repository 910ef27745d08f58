/*
 * Fills the configuration dialog from EditableConfig, the shop data in ConfigurationHandle and
 * GripsNowProperties when the form loads, and writes the edited values back when the user saves or
 * cancels. Configuration_Load first sets the localized texts through ResetLabels, then fills the
 * controls, and builds the local-goods grid bound to lGoods through a BindingSource whose
 * ListChanged handler keeps cbDefaultGood in step. BtnSaveClick checks the connection type first
 * and then validates the input. It copies the goods and the log limit into EditableConfig,
 * rewrites the PortOfEntry and StatusOfResidence lists in the UI options XML file, passes the
 * brand, store and contingency values to _posUI, and calls saveConfig. Failed validation calls
 * undoChanges instead, and BtnCancelClick restores the connection, SSL, HTTP, brand, store and
 * contingency values kept in dctConnTypeRevertBackOnClickCancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;


using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces;


namespace TalviTia.GripsNow.UserInterface
{
    public partial class Configuration : System.Windows.Forms.Form
    {

        /// <summary>
        /// Fills the controls in a fixed order. Labels and entries come first, then either the
        /// values from a valid EditableConfig or fallback defaults, and after that the fields
        /// filled in both cases (shop and desk IDs, credentials, shop address, proxy, POS server,
        /// brand/store IDs, language, connection type).
        /// </summary>
        void Configuration_Load(object sender, EventArgs e)
        {
            ResetLabels();
            FillEntries();
            btnCancel.Focus();
            // The invoice number starts read-only. It is unlocked only further down, when a new
            // invoice item is created for a shop that had none.
            tbInvoiceNumber.ReadOnly = true;

            if (!enableLocalGoodsManagement)
            {
                // Only the tab page is removed. The goods grid below is still built whenever shop
                // data exists.
                tabControl1.TabPages.Remove(tabTpLocalGoods);
            }

            if (EditableConfig.IsConfigValid)
            {
                chkDetailDescriptionVisible.Checked = EditableConfig.DetailDescriptionVisible;

                #region Country settings

                /***** country selection lists ********/
                if (EditableConfig.FavouriteCountryCodes != null)
                {
                    // Favourites are added in their stored order. A code for which GetCountry
                    // returns null is skipped without notice.
                    foreach (string countryCode in EditableConfig.FavouriteCountryCodes)
                    {
                        ICountry country = GetCountry(countryCode);
                        if (!Equals(country, null))
                            lbCountryFavorits.Items.Add(country);
                    }
                }
                #endregion // Country settings

                #region LocalGoods settings

                // Goods are stored per ShopID, so the grid and its binding are set up only when
                // shop data is present. Without it lGoods stays as it was.
                if (ConfigurationHandle.HandleConfiguration.ShopData != null)
                {
                    EditableConfig.LocalGood[] gds = EditableConfig.getGoodsForShopID(ConfigurationHandle.HandleConfiguration.ShopData.ShopID);
                    // Hands the loaded goods to the UpdateLocalGoods overload that BtnSaveClick
                    // also reaches, with lGoods, through the parameterless overload.
                    UpdateLocalGoods(gds);
                    if (localGoodsGV.Parent != null)
                    {
                        // Fits the grid to its parent with an 8 pixel margin. For example, a 600
                        // pixel wide parent gives a 592 pixel wide grid.
                        localGoodsGV.Width = localGoodsGV.Parent.Width - 8;
                    }
                    localGoodsGV.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                    // With auto-generation off, only the columns added below appear, and each one
                    // finds its value on the good through DataPropertyName.
                    localGoodsGV.AutoGenerateColumns = false;
                    BindingSource binding = new BindingSource();

                    // The grid edits this list, not the gds array. BtnSaveClick writes lGoods back
                    // through setGoodsForShopID.
                    lGoods = new List<EditableConfig.LocalGood>(gds);

                    // The handlers are attached before DataSource is set, so the list change
                    // raised when the data source is assigned already fills cbDefaultGood.
                    binding.CurrentChanged += new EventHandler(binding_CurrentChanged);
                    binding.ListChanged += new ListChangedEventHandler(binding_ListChanged);
                    binding.DataSource = lGoods;
                    binding.AllowNew = true;
                    localGoodsGV.DataSource = binding;
                    // The grid shows no blank new row. AllowNew on the binding still lets goods be
                    // added through the BindingSource itself, while rows can be deleted directly
                    // in the grid.
                    localGoodsGV.AllowUserToAddRows = false;
                    localGoodsGV.AllowUserToDeleteRows = true;
                    localGoodsGV.DataError += localGoodsGV_DataError;
                    DataGridViewColumn gdCol = new DataGridViewColumn();
                    gdCol.Name = DisplayOptions.ColumnName.GoodID.ToString();
                    gdCol.DataPropertyName = DisplayOptions.ColumnName.GoodID.ToString();
                    gdCol.CellTemplate = new DataGridViewTextBoxCell();
                    ((DataGridViewTextBoxCell)gdCol.CellTemplate).MaxInputLength = 50;
                    localGoodsGV.Columns.Add(gdCol);
                    DataGridViewColumn descCol = new DataGridViewColumn();
                    descCol.Name = "Description";
                    descCol.DataPropertyName = "Description";
                    descCol.CellTemplate = new DataGridViewTextBoxCell();
                    ((DataGridViewTextBoxCell)descCol.CellTemplate).MaxInputLength = 50;
                    localGoodsGV.Columns.Add(descCol);

                    // The VAT column shows each rate's VatRate text but stores its VatEnumID in
                    // the good's VatEnumID property.
                    DataGridViewComboBoxColumn comboVatCol = new DataGridViewComboBoxColumn();

                    comboVatCol.Items.Clear();
                    comboVatCol.Items.AddRange(vatRates);
                    comboVatCol.DataSource = vatRates;
                    // With at least one VAT rate, empty cells and new cells show the first rate.
                    // With none, no default is set.
                    if (vatRates.Count > 0)
                    {
                        comboVatCol.DefaultCellStyle.NullValue = vatRates[0];
                        comboVatCol.CellTemplate.Value = vatRates[0];
                    }
                    comboVatCol.DisplayMember = "VatRate";
                    comboVatCol.ValueMember = "VatEnumID";
                    comboVatCol.Name = "VatEnumID";
                    comboVatCol.DataPropertyName = "VatEnumID";

                    localGoodsGV.Columns.Add(comboVatCol);

                }
                // The luxury checkbox column sits outside the shop-data check, so it is added
                // whenever showLuxury is set.
                if (showLuxury)
                {
                    DataGridViewColumn luxuryCol = new DataGridViewColumn();
                    luxuryCol.Name = DisplayOptions.ColumnName.IsLuxury.ToString();
                    luxuryCol.DataPropertyName = DisplayOptions.ColumnName.IsLuxury.ToString();
                    luxuryCol.CellTemplate = new DataGridViewCheckBoxCell();
                    luxuryCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    luxuryCol.HeaderText = UILocals.colIsLuxury;
                    localGoodsGV.Columns.Add(luxuryCol);
                }

                #endregion // LocalGoods Settings

                #region Printer Settings

                #region PDF Print

                if (!String.IsNullOrEmpty(EditableConfig.Printer.PdfComponent))
                {
                    cbPdfComponent.Text = EditableConfig.Printer.PdfComponent;
                }

                #endregion // PDF Print

                #region Printer Config

                // A Windows printer name takes priority over a port. Only when the name is empty
                // does the stored port decide the mode, and with neither value the serial fields
                // stay disabled.
                if (!String.IsNullOrEmpty(EditableConfig.Printer.PrinterName))
                {
                    rbPrinter.Checked = true;
                    cbPrinterName.Text = EditableConfig.Printer.PrinterName;
                    ComPortSub(false);
                }
                else if (!String.IsNullOrEmpty(EditableConfig.Printer.PortName))
                {
                    rbPort.Checked = true;
                    cbPrintPort.Text = EditableConfig.Printer.PortName;

                    // A port name beginning with "COM" counts as a serial port. The serial fields
                    // are enabled and their stored values are selected by their string form, so
                    // "9600" selects the baud rate item 9600.
                    if (EditableConfig.Printer.PortName.StartsWith("COM"))
                    {
                        ComPortSub(true);
                        BaudRate.SelectedItem = EditableConfig.Printer.BaudRate.ToString();
                        DataBits.SelectedItem = EditableConfig.Printer.DataBits.ToString();
                        cbParity.SelectedItem = EditableConfig.Printer.Parity.ToString();
                        cbStopBits.SelectedItem = EditableConfig.Printer.StopBits.ToString();
                    }
                    else
                    {
                        ComPortSub(false);
                    }

                }
                else
                {
                    ComPortSub(false);
                }

                #endregion // Printer Config

                #region InputDevices
                tbBCPrefix.Text = EditableConfig.InputDevice.BarCodePrefix;
                tbBCSuffix.Text = EditableConfig.InputDevice.BarCodeSuffix;

                tbMSRPrefix.Text = EditableConfig.InputDevice.MsrKeyboardPrefix;

                tbMSRSuffix.Text = EditableConfig.InputDevice.MsrKeyboardSuffix;

                cbPassportReaderTokenLookup.Checked = EditableConfig.InputDevice.PassportReaderTokenLookup;

                // An empty MSR reader port or baud rate leaves the combo box with its existing
                // text.
                if (!String.IsNullOrEmpty(EditableConfig.InputDevice.CCReaderPort))
                {
                    cbMSRPort.Text = EditableConfig.InputDevice.CCReaderPort;
                }


                if (!String.IsNullOrEmpty(EditableConfig.InputDevice.CCReaderBaudrate))
                {
                    cbMSRBaudrate.Text = EditableConfig.InputDevice.CCReaderBaudrate;
                }


                #endregion // InputDevices

                #region InvoiceConfig

                // The invoice group stays disabled and initialized stays false unless an invoice
                // item for shopId exists or the user agrees to create one.
                initialized = false;

                gbInvoiceConfig.Enabled = false;
                lShopId.Text = string.Empty;

                if (_invoiceVisible)
                {
                    // An empty Invoice section is created first so that InvoiceByShopId can be
                    // called on it.
                    if (EditableConfig.Invoice == null)
                        EditableConfig.Invoice = new Interfaces.InvoiceConfig();
                    invItem = EditableConfig.Invoice.InvoiceByShopId(shopId);
                    if (invItem != null)
                    {
                        tbInvoicePrefix.Text = invItem.Prefix;
                        tbInvoiceSuffix.Text = invItem.Suffix;
                        tbInvoiceNumber.Text = invItem.RunningNumber.ToString();
                        cbInvoiceDelimiter.Text = "-";
                        initialized = true;
                        gbInvoiceConfig.Enabled = true;
                    }
                    else
                    {
                        // When no invoice item exists for this shop, the user is asked whether to
                        // create one. Answering No leaves invItem null and the group disabled.
                        if (MessageBox.Show(
                            string.Format(localization.Locals.MsgNoInvoiceConfig, shopId),
                            localization.Locals.MsgInvoiceConfigCaption,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // A new item starts its running number at 1 and stores the shop ID as
                            // text. It is added to EditableConfig.Invoice at once, and only in
                            // this case does the number field become editable.
                            invItem = new InvoiceItem();
                            invItem.RunningNumber = 1;
                            invItem.ShopId = shopId.ToString();
                            EditableConfig.Invoice.Invoice.Add(invItem);
                            tbInvoiceNumber.Text = "1";
                            cbInvoiceDelimiter.Text = "-";
                            tbInvoiceNumber.ReadOnly = false;
                            initialized = true;
                            gbInvoiceConfig.Enabled = true;
                        }
                    }
                }

                // The label is filled only when a workstation ID exists. The shop ID is included
                // only when shopId is above -1; for example, shopId 12 gives the shop text and the
                // workstation text joined by ", ".
                if (!String.IsNullOrEmpty(EditableConfig.WorkStationId))
                {
                    if (shopId > -1)
                    {
                        lShopId.Text = String.Format(localization.Locals.LabelShopID, shopId.ToString()) + ", " + 
                            String.Format(localization.Locals.LabelWorkStationID, EditableConfig.WorkStationId);
                    }
                    else
                    {
                        lShopId.Text = String.Format(localization.Locals.LabelWorkStationID, EditableConfig.WorkStationId);
                    }
                }

                #endregion // InvoiceConfig

                // Local layout enables the layout panel and checks the radio button that matches
                // the printer type. Any other printer type leaves all four unchecked.
                if (EditableConfig.UseLocalLayout)
                {
                    cbUseLocalLayout.Checked = true;
                    tableLayoutPanel5.Enabled = true;
                    switch (EditableConfig.Printer.PrinterType)
                    {
                        case PrinterType.Epson:
                            rbEpson.Checked = true;
                            break;
                        case PrinterType.Star:
                            tbStar.Checked = true;
                            break;
                        case PrinterType.PCL:
                            rbPCL.Checked = true;
                            break;
                        case PrinterType.GDI:
                            rbGDI.Checked = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    tableLayoutPanel5.Enabled = false;
                }
                #endregion // Printer Settings

            }
            else
            {
                // Without a valid config, the favourites come from a semicolon-separated property.
                // For example, "DE;FR" gives two lookups, and codes that GetCountry cannot resolve
                // are skipped.
                string[] countryCodes = GripsNowProperties.FavoritCountryList.Split(new char[] { ';' });

                foreach (string countryCode in countryCodes)
                {
                    ICountry country = GetCountry(countryCode);
                    if (!Equals(country, null))
                        lbCountryFavorits.Items.Add(country);
                }

                cbPrinterName.Text = "";
                tableLayoutPanel5.Enabled = false;
                ComPortSub(false);

            }

            #region ShopProperty

            // Shop and desk IDs are shown whether or not the config is valid.
            if (ConfigurationHandle.HandleConfiguration.ShopData != null)
            {
                tbShopID.Text = ConfigurationHandle.HandleConfiguration.ShopData.ShopID.ToString();
                tbDeskID.Text = ConfigurationHandle.HandleConfiguration.ShopData.DeskID.ToString();
            }

            #endregion

            // Credentials, shop address and proxy settings are filled in both branches above.
            tbPassword.Text = EditableConfig.Password;
            tbUsername.Text = EditableConfig.Username;

            tbShopAddress.Text = GripsNowProperties.ShopAdress1;
            tbShopCity.Text = GripsNowProperties.ShopCity;
            tbShopCountry.Text = GripsNowProperties.ShopCountryCode.ToString();
            tbShopname.Text = GripsNowProperties.ShopName1;
            tbShopZip.Text = GripsNowProperties.ShopZip;

            tbProxyIP.Text = EditableConfig.innerConfig.proxyAddress;
            tbProxyPort.Text = EditableConfig.innerConfig.proxyPort;
            cbProxyDefault.Checked = EditableConfig.innerConfig.proxyUseDefault;

            if (EditableConfig.PosServer != null)
            {
                if (!String.IsNullOrEmpty(EditableConfig.PosServer.Address))
                {
                    tbPOSServer_Address.Text = EditableConfig.PosServer.Address;

                }
                if (!String.IsNullOrEmpty(EditableConfig.PosServer.Port))
                {
                    tbPOSServer_Port.Text = EditableConfig.PosServer.Port;
                }
            }

            // Brand and store IDs are written only when the object exists and holds a non-empty
            // value. Otherwise the text box keeps its existing text.
            if (EditableConfig.BrandID != null && !String.IsNullOrEmpty(EditableConfig.BrandID.Value))
            {
                tbShopProperty_BrandID.Text = EditableConfig.BrandID.Value;
            }
            if (EditableConfig.StoreID != null && !String.IsNullOrEmpty(EditableConfig.StoreID.Value))
            {
                tbShopProperty_StoreID.Text = EditableConfig.StoreID.Value;
            }
            tbContingencyIssuingPrefix.Text = EditableConfig.ContingencyIssuingPrefix;

            SelectCurrentLanguage();
            SelectConnectionType();

            {
                // KR shop-type controls are shown only when the shop country code equals 410.
                // Quantity base and the save-button state are set for every shop.
                bool isKR = GripsNowProperties.ShopCountryCode == 410;

                if (isKR)
                {
                    ShowKrShopType(isKR);
                }

                SelectQuantityBase();
                EnableSaveBottonOnSwitchShopLogin();
            }

        }


        private void binding_ListChanged(object sender, ListChangedEventArgs e)
        {

            cbDefaultGood.Items.Clear();
            cbDefaultGood.Items.Add("<none>");
            cbDefaultGood.Items.AddRange(lGoods.ToArray());

            foreach (EditableConfig.LocalGood good in lGoods)
            {
                if (good.IsDefault)
                {
                    cbDefaultGood.SelectedItem = good;
                }
            }
        }

        /// <summary>
        /// Sets every caption from UILocals. Several prefix, suffix and invoice number labels share
        /// the same text, and the invoice delimiter is reset to "-".
        /// </summary>
        private void ResetLabels()
        {
            btnSave.Text = UILocals.btnConfigSave;

            btnCancel.Text = UILocals.btnConfigCancel;

            labCity.Text = UILocals.labConfigCity;
            label6.Text = UILocals.labConfigAddress;
            label7.Text = UILocals.labConfigZipCode;
            labCountry.Text = UILocals.labConfigCountry;
            label5.Text = UILocals.labConfigShopName;

            labBaudRate.Text = UILocals.labConfigBaudRate;
            labParity.Text = UILocals.labConfigParity;

            // ShopInformation TabPage
            tpShopInformation.Text = UILocals.labConfigShopInformation;

            groupBox13.Text = UILocals.labConfigShopProperty;

            lPOSServer_Address.Text = UILocals.lPOSServer_Address;
            lPOSServer_Port.Text = UILocals.lPOSServer_Port;

            gbInvoiceConfig.Text = UILocals.labConfigInvoice;
            label28.Text = UILocals.labConfigPrefix;
            label29.Text = UILocals.labConfigDelimiter;
            label30.Text = UILocals.labConfigSuffix;
            label19.Text = UILocals.labConfigInvoiceNumber;
            cbInvoiceDelimiter.Text = "-";

            groupBox5.Text = UILocals.labConfigAccessInformation;
            labPassword.Text = UILocals.labConfigPassword;
            label1.Text = UILocals.labConfigShopID;
            label3.Text = UILocals.labConfigUsername;
            label2.Text = UILocals.labConfigDeskID;

            groupBox4.Text = UILocals.labConfigShopInformation;


            // Printer Options TabPage
            tpPrinterOptions.Text = UILocals.labConfigPrinterOptions;

            groupBox3.Text = UILocals.labConfigPDFPrintouts;
            label20.Text = UILocals.labConfigComponent;


            groupBox9.Text = UILocals.labConfigMSRReaderKeyboard;
            label16.Text = UILocals.labConfigSuffix;
            label17.Text = UILocals.labConfigPrefix;
            groupBox8.Text = UILocals.labConfigBarcodeReader;
            label14.Text = UILocals.labConfigSuffix;
            label13.Text = UILocals.labConfigPrefix;
            groupBox7.Text = UILocals.labConfigMSRReader;
            label12.Text = UILocals.labConfigDevicePort;
            label15.Text = UILocals.labConfigBaudRate;

            groupBox6.Text = UILocals.labConfigPrinterOptions;
            labStopBits.Text = UILocals.labConfigStopBits;
            label11.Text = UILocals.labConfigParity;
            label4.Text = UILocals.labConfigBaudRate;
            labDataBits.Text = UILocals.labConfigDataBits;
            rbGDI.Text = UILocals.labConfigLaserPrinterGDI;
            rbEpson.Text = UILocals.labConfigEPSONThermalPrinter;
            tbStar.Text = UILocals.labConfigSTARThermalPrinter;
            rbPCL.Text = UILocals.labConfigLaserPrinterPCL;
            rbPort.Text = UILocals.labConfigPortDirectPrinting;
            rbPrinter.Text = UILocals.labConfigPrinterWindowsDriver;
            label9.Text = UILocals.labConfigPrinterName;
            label8.Text = UILocals.labConfigDevicePort;
            cbUseLocalLayout.Text = UILocals.labConfigUselocallayout;

            // Country Favorites tab
            tpCountryfavorites.Text = UILocals.labConfigFavoriteCountries;
            groupBox2.Text = UILocals.labConfigFavoriteCountries;
            btnDown.Text = UILocals.labConfigDown;
            btnUp.Text = UILocals.labConfigUp;
            btnAdd.Text = UILocals.labConfigAdd;
            btnDelete.Text = UILocals.labConfigDelete;

            tabTpLocalGoods.Text = UILocals.labConfigGoods;
            goodButton.Text = UILocals.labConfigAddGood;

            // Proxy settings
            groupBox11.Text = UILocals.labConfigProxy;
            label21.Text = UILocals.labConfigWebAddress;
            label31.Text = UILocals.labConfigWebPort;
            cbProxyDefault.Text = UILocals.labConfigDefaultProxy;

            // POSClient settings 
            tpIntegration.Text = UILocals.labConfigIntegration;
            groupBox12.Text = UILocals.labConfigPOSServer;
            label32.Text = UILocals.labConfigWebAddress;
            label33.Text = UILocals.labConfigWebPort;

            label18.Text = UILocals.labConfigPrefix;
            label22.Text = UILocals.labConfigInvoiceNumber;
            label23.Text = UILocals.labConfigSuffix;
            label24.Text = UILocals.labConfigPrefix;
            label25.Text = UILocals.labConfigPrefix;
            label26.Text = UILocals.labConfigInvoiceNumber;
            label27.Text = UILocals.labConfigSuffix;

            gbPassportReader.Text = UILocals.labGbPassportReader;
            cbPassportReaderTokenLookup.Text = UILocals.labPassportReaderTokenInput;

            lContingencyIssuingPrefix.Text = UILocals.labContingencyIssuingPrefix;

            gbContingencyIssuing.Text = UILocals.gbContingencyIssuing;

            gbGeneral.Text = UILocals.labConfigGeneral;
            lLanguage.Text = UILocals.labConfigLanguage;

            lRestartWarning.Text = UILocals.labConfigRestartWarning;

            this.Text = UILocals.labConfigTitle;
        }

        /// <summary>
        /// Handling the grid's DataError event stops the grid from showing its default error dialog
        /// for values it cannot convert or display.
        /// </summary>
        void localGoodsGV_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        void InitUI()
        {
        }

        /// <summary>
        /// Incomplete goods rows are removed before closing. The dialog then closes with Cancel,
        /// and the values saved in the revert dictionary are restored if it holds any.
        /// </summary>
        private void BtnCancelClick(object sender, EventArgs e)
        {
            RemoveRowWithZeroGoodIDOrEmptyGoodsDescription();

            // Save restart option in static variable
            EditableConfig.innerConfig.Restart = false;
            DialogResult = DialogResult.Cancel;
            Close();
            // revert connection type, SSL and HTTP settings to the values stored on opening
            if (dctConnTypeRevertBackOnClickCancel.Count > 0)
            {
                // The stored values are strings, so the three flags are parsed with
                // Convert.ToBoolean. Every key read here must be present in the dictionary.
                SocketSettings.SendToHttpServer = Convert.ToBoolean(dctConnTypeRevertBackOnClickCancel["sendToHttpServer"]);
                SocketSettings.GetSSL = Convert.ToBoolean(dctConnTypeRevertBackOnClickCancel["useSSL"]);
                SocketSettings.useHttps = Convert.ToBoolean(dctConnTypeRevertBackOnClickCancel["useHttps"]);
                EditableConfig.ContingencyIssuingPrefix = dctConnTypeRevertBackOnClickCancel["ContingencyPrefx"];
                // New ValidID objects replace BrandID and StoreID instead of changing the existing
                // instances.
                EditableConfig.ValidID validBrand = new EditableConfig.ValidID(), 
                    validStore = new EditableConfig.ValidID();
                validBrand.Value = dctConnTypeRevertBackOnClickCancel["BrandID"];
                validStore.Value = dctConnTypeRevertBackOnClickCancel["StoreID"];
                EditableConfig.BrandID = validBrand;
                EditableConfig.StoreID = validStore;
                // An empty stored connection type falls back to "TCP SSL". The combo box and
                // EditableConfig are then given the same value.
                String connType = "TCP SSL";
                if (String.IsNullOrEmpty(dctConnTypeRevertBackOnClickCancel["ConnectionType"]))
                {
                    connType = "TCP SSL";                    
                }
                else
                {
                    connType = dctConnTypeRevertBackOnClickCancel["ConnectionType"].ToString();
                }

                cbHttpTcpType.SelectedItem = connType;
                EditableConfig.DefaultConnectionType = connType;
                dctConnTypeRevertBackOnClickCancel = null;
            }            
        }

        /// <summary>
        /// The connection type is checked first. If SetDefaultConnectionType returns false, the
        /// splash screen is closed, the connection combo box returns to its first entry, and the
        /// method returns with nothing saved and the dialog still open.
        /// </summary>
        private void BtnSaveClick(object sender, EventArgs e)
        {
            bool validSave = SetDefaultConnectionType(EditableConfig.DefaultConnectionType);

            if (!validSave)
            {
                Splasher.Close();
                //update frontend connection combobox SSL to <None> if Client not connected! 
                cbHttpTcpType.SelectedIndex = 0;
                return;
            }

            // If validation fails, undoChanges is called and the dialog stays open.
            if (validateData())
            {
                UpdateLocalGoods();
                // "ALL" sets Int32.MaxValue, then fails Int32.Parse and gets MaxValue again in the
                // catch. A number is kept ("500" gives 500), a negative one is raised to 0, and
                // any other text gives MaxValue.
                if (txtMaxLog.Text.ToUpper() == "ALL")
                    EditableConfig.MaxNumberOfMessages = Int32.MaxValue;

                try
                {
                    EditableConfig.MaxNumberOfMessages = Int32.Parse(txtMaxLog.Text);
                    if (EditableConfig.MaxNumberOfMessages < 0)
                        EditableConfig.MaxNumberOfMessages = 0;
                }
                catch (Exception)
                {
                    EditableConfig.MaxNumberOfMessages = Int32.MaxValue;
                }

                // The edited goods are stored for the current ShopID only when the grid was set up
                // and shop data exists.
                if (lGoods != null && ConfigurationHandle.HandleConfiguration.ShopData != null)
                {
                    EditableConfig.setGoodsForShopID(ConfigurationHandle.HandleConfiguration.ShopData.ShopID, lGoods.ToArray());
                }

                SaveDefaultSelection();
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, the XML loader does not fetch external resources referenced by
                // the document.
                xmlDoc.XmlResolver = null;

                xmlDoc.Load(GripsNowProperties.PosUIOptions);
                XmlNode root = xmlDoc.DocumentElement;
                // In an existing section the old children are first copied to a list, because
                // removing them while walking the live ChildNodes list would skip nodes. Every
                // grid row whose first cell is not null then becomes an Item element, attributes
                // on the section are kept, and a section left empty is removed.
                XmlNode cur = root.SelectSingleNode("/UIOptions/PortOfEntry");
                if (cur != null)
                {
                    List<XmlNode> portItems = new List<XmlNode>();
                    foreach (XmlNode child in cur.ChildNodes)
                    {
                        portItems.Add(child);
                    }
                    foreach (XmlNode portItem in portItems)
                    {
                        cur.RemoveChild(portItem);
                    }
                    foreach (DataGridViewRow row in dgvPortEntry.Rows)
                    {
                        if (row.Cells[0].Value != null)
                        {
                            XmlElement item = xmlDoc.CreateElement("Item");
                            item.InnerText = row.Cells[0].Value.ToString();
                            cur.AppendChild(item);
                        }
                    }
                    if (!cur.HasChildNodes)
                    {
                        root.RemoveChild(cur);
                    }
                }
                else
                {
                    // A missing section is created with a default attribute of "0". It is appended
                    // to the root only if at least one row produced an Item.
                    cur = xmlDoc.CreateElement("PortOfEntry");
                    XmlAttribute defaultPort = xmlDoc.CreateAttribute("default");
                    defaultPort.Value = "0";
                    cur.Attributes.Append(defaultPort);
                    foreach (DataGridViewRow row in dgvPortEntry.Rows)
                    {
                        if (row.Cells[0].Value != null)
                        {
                            XmlElement item = xmlDoc.CreateElement("Item");
                            item.InnerText = row.Cells[0].Value.ToString();
                            cur.AppendChild(item);
                        }
                    }
                    if (cur.HasChildNodes)
                    {
                        root.AppendChild(cur);
                    }
                }
                // StatusOfResidence is rewritten the same way from dgvStatusResidence.
                cur = root.SelectSingleNode("/UIOptions/StatusOfResidence");
                if (cur != null)
                {
                    List<XmlNode> portItems = new List<XmlNode>();
                    foreach (XmlNode child in cur.ChildNodes)
                    {
                        portItems.Add(child);
                    }
                    foreach (XmlNode portItem in portItems)
                    {
                        cur.RemoveChild(portItem);
                    }
                    foreach (DataGridViewRow row in dgvStatusResidence.Rows)
                    {
                        if (row.Cells[0].Value != null)
                        {
                            XmlElement item = xmlDoc.CreateElement("Item");
                            item.InnerText = row.Cells[0].Value.ToString();
                            cur.AppendChild(item);
                        }
                    }
                    if (!cur.HasChildNodes)
                    {
                        root.RemoveChild(cur);
                    }
                }
                else
                {
                    cur = xmlDoc.CreateElement("StatusOfResidence");
                    XmlAttribute defaultPort = xmlDoc.CreateAttribute("default");
                    defaultPort.Value = "0";
                    cur.Attributes.Append(defaultPort);
                    foreach (DataGridViewRow row in dgvStatusResidence.Rows)
                    {
                        if (row.Cells[0].Value != null)
                        {
                            XmlElement item = xmlDoc.CreateElement("Item");
                            item.InnerText = row.Cells[0].Value.ToString();
                            cur.AppendChild(item);
                        }
                    }
                    if (cur.HasChildNodes)
                    {
                        root.AppendChild(cur);
                    }
                }
                // The rewritten document replaces the file it was loaded from.
                xmlDoc.Save(GripsNowProperties.PosUIOptions);

                // Brand, store and contingency values reach the POS UI only when it is present. A
                // new ID is taken only if IsValid accepts the typed text.
                if (!Equals(_posUI, null))
                {
                    if (!tbShopProperty_BrandID.Text.Equals(EditableConfig.BrandID) &&
                     EditableConfig.BrandID.IsValid(tbShopProperty_BrandID.Text))
                    {
                        EditableConfig.BrandID.Value = tbShopProperty_BrandID.Text;
                        _posUI.SetReceiptBlock_BrandID = EditableConfig.BrandID.Value;
                    }
                    if (!tbShopProperty_StoreID.Equals(EditableConfig.StoreID) &&
                        EditableConfig.StoreID.IsValid(tbShopProperty_StoreID.Text))
                    {

                        EditableConfig.StoreID.Value = tbShopProperty_StoreID.Text;
                        _posUI.SetReceiptBlock_StoreID = EditableConfig.StoreID.Value;

                    }
                    // When the contingency radio button is not selected, the setter is cleared.
                    // Otherwise the typed prefix goes to both EditableConfig and the POS UI token
                    // prefix.
                    if (!_posUI.IsRadioBtnContingency())
                    {
                        _posUI.SetRadioBtnContingency = false;
                    }
                    else
                    {
                        EditableConfig.ContingencyIssuingPrefix = tbContingencyIssuingPrefix.Text;
                        _posUI.UpdateContingencyTokenPrefixOnSaveConfig(tbContingencyIssuingPrefix.Text);
                    }
                }

                // saveConfig runs after every EditableConfig change above, so all of them are
                // included in what it saves.
                EditableConfig.saveConfig();

                // The invoice notice is shown after saving and before the dialog closes.
                if (invoiceConfigChanged)
                {
                    MessageBox.Show(
                        localization.Locals.MsgInvoiceConfigChanged,
                        localization.Locals.MsgInvoiceConfigCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                }

                Close();

                // The desk and global configuration are reloaded after the dialog has closed.
                if (reloadDeskConfig)
                {
                    GripsNowProperties.ReloadDeskAndGlobalConfigForceReload();
                }
            }
            else
            {
                EditableConfig.undoChanges();
            }
        }

        /// <summary>
        /// Passes lGoods, the list edited in the grid, to the UpdateLocalGoods overload that takes
        /// the goods.
        /// </summary>
        void UpdateLocalGoods()
        {
            UpdateLocalGoods(lGoods);
        }

    }
}
