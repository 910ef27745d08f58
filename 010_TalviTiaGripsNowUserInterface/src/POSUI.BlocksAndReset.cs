/*
 * Loads a searched cheque into the form's blocks, resets the form to a blank new-cheque state, and
 * applies configuration changes, using fields shared across the partial POSUI form.
 * ShowSearchResults takes the first search result as the source for the tourist, service, refund
 * and state data. It merges the refund details and amounts of every result, rebinds the amount
 * grid, then makes the blocks read-only and fills the toolbar. resetForm undoes this: it clears
 * the fields, reloads the UI options through ResetSettings, re-enables the blocks, hides the
 * toolbar fields and wipes card data from lastRequest. OnChangeConfiguration, AddAmountDataSources
 * and the void-request builders share dsList, uiOptions, DeskInfo and the search result lists with
 * the rest of the form.
 */
namespace TalviTia.GripsNow.UserInterface
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Text;
  using System.Threading;
  using System.Windows.Forms;


  using TalviTia.GripsNow.Input;
  using TalviTia.GripsNow.Interfaces;
  using TalviTia.GripsNow.Interfaces.Data;
  using TalviTia.GripsNow.UserInterface.Controls;
  using TalviTia.GripsNow.UserInterface.DisplayOptions;
  using TalviTia.GripsNow.UserInterface.Utils;

  using Res = UILocals;

  using log4net;

  public partial class POSUI : Form
    {
        /// <summary>
        /// Stops the totals timer before calculating, so the on-demand refund calculation is not
        /// followed by another timed run; CalculateTotals is passed true.
        /// </summary>
        private void cmdCalculateRefund_Click(object sender, EventArgs e)
        {
            this.TotalsTimer.Stop();
            this.CalculateTotals(true);
        }

        /// <summary>
        /// The first result sets the tourist, service, refund and state data. Later results only
        /// add their refund details. Unless basicAmountsConfig is set, every result must carry
        /// amounts, which are merged into one list for the grid. Any exception shows the error and
        /// resets the whole form.
        /// </summary>
        private void ShowSearchResults(IEnumerable<SearchResult> searchResults, bool amend)
        {
            // Kept in a field so it can be compared with the free text after loading, to tell
            // whether the search changed it.
            freeTextBeforeSearch = serviceBlock.FreeTextContent;
            string freeTextAfterSearch = String.Empty;
            amend.ToString();
            int counter = 0;
            string currentStatus = null;
            string currentDocId = null;
            // Running sum of TotalRefundAmount over all results. For example, results of 10.50 and
            // 4.25 give 14.75, which is shown in the toolbar.
            decimal totalAmountHolder = (decimal)0;
            List<DetailedAmounts> detailedAmounts = new List<DetailedAmounts>();

            try
            {
                // Clears any token left from an earlier cheque before the search data is loaded.
                if (!object.Equals(this.touristBlock, null) && !object.Equals(this.touristBlock.Token, null))
                {
                    this.touristBlock.Token.Clear();
                }
                foreach (SearchResult sr in searchResults)
                {
                    // Only the first result reaches this branch. If that first result has no
                    // Cheques, none of the setup below runs for any result.
                    if (counter.Equals(0))
                    {
                        if (!object.Equals(sr.Cheques, null))
                        {
                            touristBlock.TouristDetails = (TouristDetails)sr.Cheques.TouristI;
                            serviceBlock.SetTouristDetails(sr.Cheques.TouristI);
                            serviceBlock.SetPaymentInfo(sr.Cheques.PaymentInfo);
                            serviceBlock.SetChequeDetails(sr.Cheques);

                            currentStatus = sr.Status;
                            touristBlock.IsContingencyIssuing = false;
                            // Contingency issuing is switched on only when the tourist has a token
                            // whose TokenType is exactly "T"; otherwise it stays false.
                            if (!object.Equals(sr.Cheques.TouristI.TokenI, null) && sr.Cheques.TouristI.TokenI.TokenType == "T")
                            {
                                touristBlock.IsContingencyIssuing = true;
                            }

                            try
                            {
                                // The status string must match a States member name; any other
                                // value leaves lastState as States.Nothing.
                                lastState = (States)Enum.Parse(typeof(States), sr.Status);
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                                lastState = States.Nothing;
                            }
                            currentDocId = sr.NumericDocIdentifier;
                            sr.TotalRefundAmount.ToString();
                            // Each clear is wrapped on its own, so an exception in one block does
                            // not stop the other blocks from being cleared.
                            try
                            {
                                refundAmounts.Clear();
                            }
                            catch (Exception exce)
                            {
                                exce.ToString();
                            }
                            try
                            {
                                nordicdetailedAmountsBlock.Clear();
                            }
                            catch (Exception exc)
                            {
                                exc.ToString();
                            }
                            try
                            {
                                detailedAmountsBlock.Clear();
                            }
                            catch (Exception exc)
                            {
                                exc.ToString();
                            }
                            // Detailed amounts are required in nordic mode. The exception is
                            // caught below, so the error is shown and the form is reset.
                            if (nordicAmounts == true && object.Equals(sr.Cheques.Amounts, null))
                            {
                                throw new ApplicationException(UILocals.InfoForDetailed);
                            }
                            if (nordicAmounts == true)
                            {

                                // The VAT list is loaded only when dsList exists; FormIsLoaded is
                                // passed through as it stands.
                                if (dsList != null)
                                {
                                    nordicdetailedAmountsBlock.N_LoadVATs(NordicBlock.FormIsLoaded, dsList);
                                }
                            }
                            else
                            {
                                if (!object.Equals(sr.Cheques, null) && !object.Equals(sr.Cheques.Amounts, null))
                                {
                                    detailedAmountsBlock.UpdateColumnDataSources(dsList);
                                }
                            }
                            // The first cheque's refund details replace whatever was shown; later
                            // results are appended through AddRefundDetails.
                            refundAmounts.RefundDetails = sr.Cheques.RefundI;
                        }
                    }
                    else
                    {
                        if (!object.Equals(sr.Cheques, null) && !object.Equals(sr.Cheques.RefundI, null))
                        {
                            refundAmounts.AddRefundDetails(sr.Cheques.RefundI);
                        }
                    }
                    // With detailed amounts configured, a result without amounts aborts the whole
                    // load through the outer catch. Nordic amounts are pushed per result, while
                    // the generic list collects amounts from every result.
                    if (!basicAmountsConfig)
                    {
                        if (!object.Equals(sr.Cheques, null) && !object.Equals(sr.Cheques.Amounts, null))
                        {
                            if (nordicAmounts == true)
                            {
                                nordicdetailedAmountsBlock.N_SetNordicAmounts(sr.Cheques.Amounts);

                            }
                            detailedAmounts.AddRange(sr.Cheques.Amounts);
                        }
                        else
                        {
                            throw new ArgumentException(UILocals.InfoForBasic);
                        }
                    }

                    counter++;
                    totalAmountHolder += sr.TotalRefundAmount;
                }
                // The nordic grid is bound only to rows whose gross and VAT are both zero. For
                // example, rows (100, 20) and (0, 0) leave only the second. The standard grid gets
                // every collected row.
                if (NordicBlock.FormIsLoadedNordic)
                {
                    List<DetailedAmounts> purchaseList = new List<DetailedAmounts>();
                    purchaseList = detailedAmounts.FindAll(da => da.GrossAmount == 0 && da.VATAmount == 0);
                    nordicdetailedAmountsBlock.DisableFields();
                    nordicdetailedAmountsBlock.DetailedAmounts = new DetailedAmountsList(purchaseList);
                    nordicdetailedAmountsBlock.UpdateRowHeaders();
                    nordicdetailedAmountsBlock.ReversePLUCheck();
                }
                else
                {
                    detailedAmountsBlock.DisableFields();

                    detailedAmountsBlock.DetailedAmounts = new DetailedAmountsList(detailedAmounts);
                    detailedAmountsBlock.UpdateRowHeaders();
                    detailedAmountsBlock.ReversePLUCheck();
                }
                // update the total ref amount
                amountsBlock_AmountChanged(this, null);

                // save contigency token
                if (!object.Equals(searchResult, null) && searchResult.Count == 1 && !object.Equals(searchResult[0].TouristI, null)
                    && !object.Equals(searchResult[0].TouristI.TokenI, null) && searchResult[0].TouristI.TokenI.TokenType.ToUpper() != "D")
                {
                    // Shown only when the searchResult field holds exactly one cheque whose token
                    // type is not "D", compared in upper case so "d" is excluded too.
                    touristBlock.DisplayContgToken = searchResult[0].TouristI.TokenI;
                }

                // make the fields read only
                this.DisableBlocks(true);

                // Toolbar
                this.LoadToolsFields(currentStatus, currentDocId, totalAmountHolder.ToString());

                // save free text after search 
                freeTextAfterSearch = serviceBlock.FreeTextContent;
                // The flag is only ever set here, never cleared; it records that loading the
                // search changed the free text.
                if (freeTextAfterSearch != freeTextBeforeSearch)
                {
                    deleteFreeTextWhenClear = true;
                } 
                 
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
                resetForm();
            }
        }

        /// <summary>
        /// Raises the event synchronously and then reads back the identifier the handler left in
        /// the args, storing it on lastRequest and in lastNumericDocIdentifier. Without a
        /// subscriber nothing changes.
        /// </summary>
        public void OnAmendCheque(IAmendRequest amendRequest)
        {
            if (!object.Equals(this.AmendChequeRenderedRequest, null))
            {
                AmendChequeRenderedRequestEventArgs args = new AmendChequeRenderedRequestEventArgs(amendRequest);
                this.AmendChequeRenderedRequest(this, args);
                this.lastRequest.NumericDocIdentifier = args.NumericDocIdentifierFromServer;
                lastNumericDocIdentifier = args.NumericDocIdentifierFromServer;
            }
        }

        /// <summary>
        /// Same pattern as OnAmendCheque: the identifier comes from the args after the
        /// ConsolidateChequeRequest handler returns.
        /// </summary>
        public void OnConsolidate(IConsolidationRequest consolidateRequest)
        {
            if (!object.Equals(this.ConsolidateChequeRequest, null))
            {
                ConsolidateChequeRequestEventArgs args = new ConsolidateChequeRequestEventArgs(consolidateRequest);
                this.ConsolidateChequeRequest(this, args);
                this.lastRequest.NumericDocIdentifier = args.NumericDocIdentifierFromServer;
                lastNumericDocIdentifier = args.NumericDocIdentifierFromServer;
            }
        }
        /// <summary>
        /// Nothing happens unless a ChangeConfiguration handler is attached; the card reader is
        /// created on first use and disconnected before the passport reader and data sources are
        /// rebuilt.
        /// </summary>
        public void OnChangeConfiguration()
        {
            if (!object.Equals(this.ChangeConfiguration, null))
            {
                if (object.Equals(this.ccreader, null))
                {
                    // The reader is built from the configured port and baud rate, and its insert
                    // event shares the handler used by the passport reader.
                    this.ccreader = new CCReader(this.inputConfig.CCReaderPort, this.inputConfig.CCReaderBaudrate);
                    this.ccreader.CreditCardInserted += new CreditCardInsertedEventHandler(this.ccreader_CreditCardInserted);
                }
                if (this.ccreader.IsConnected == true)
                {
                    this.ccreader.Disconnect();
                }
                // Only starts the passport reader's background setup if no reader exists yet.
                this.InitPassportReader();
                bool displayLuxuryGoods = false;
                if (!object.Equals(this.uiOptions, null))
                {
                    // Every block is checked in turn, so the last block that has detailed amount
                    // options with an IsLuxury column decides the flag.
                    foreach (BlockType block in this.uiOptions.BlockCollection)
                    {
                        if (block.DetailedAmountBlockOptionsSpecified)
                        {
                            GridColumnOptionType gridColumn = block.DetailedAmountBlockOptions.ColumnOptionsCollection.GetOptionsFor(ColumnName.IsLuxury);
                            if (!object.Equals(gridColumn, null))
                            {
                                displayLuxuryGoods = gridColumn.Visible;
                            }
                        }
                    }
                }
                // These two validations are switched on only for shop country codes 392 and 702
                // respectively.
                bool activateValidationCountryDepature = (SelectedShop.ShopInformation.ShopCountryCode == 392 ? true : false);
                bool activateValidationTouristAddress = (SelectedShop.ShopInformation.ShopCountryCode == 702 ? true : false);
                // The handler is called first, and the amount data sources, invoice config and
                // barcode affixes are rebuilt only after it returns.
                this.ChangeConfiguration(this,
                                          new ChangeConfigurationEventArgs(SelectedShop.ShopInformation.ShopID,
                                                                            this.serviceBlock.InvoiceNumberVisible(),
                                                                                displayLuxuryGoods,
                                                                                     this.uiOptions.ThresholdGoodDetailDescriptionMandatorySpecified,
                                                                                     activateValidationCountryDepature,
                                                                                     activateValidationTouristAddress
                                                                                     )
                                                                  );

                // Rebuilds dsList from DeskInfo and the options, then hands the new data to the
                // detailed amounts grid.
                AddAmountDataSources();
                detailedAmountsBlock.AddNewRowsToBindingSource(dsList);
                serviceBlock.LoadInvoiceConfig();
                this.kbeBarCode.TriggerPrefix = inputConfig.DecodedBarCodePrefix;
                this.kbeBarCode.TriggerSuffix = inputConfig.DecodedBarCodeSuffix;

                // catch exeptions, if the com port is on another number or already in use
                try
                {
                    // Compares the reader's numeric port with the configured name stripped of
                    // "COM". For example, "COM3" becomes "3", so a reader already on port 3 is
                    // left alone. An empty configured port skips the reconnect.
                    if (!string.IsNullOrEmpty(this.inputConfig.CCReaderPort) && this.ccreader.Port.ToString().Equals(this.inputConfig.CCReaderPort.Replace("COM", "")) == false)
                    {
                        this.ccreaderport = inputConfig.CCReaderPort;
                        this.ccreaderbaudrate = inputConfig.CCReaderBaudrate;
                        ccreader.ReConnect(this.inputConfig.CCReaderPort, this.inputConfig.CCReaderBaudrate);
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    // When the port cannot be opened, the user chooses between continuing without
                    // the reader (Yes) and exiting the application (No).
                    if (MessageBox.Show(this, string.Format(Res.MsgQuestionMSRError, inputConfig.CCReaderPort + ":" + inputConfig.CCReaderBaudrate), Res.MsgCaptionQuestion,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation).Equals(DialogResult.No))
                    {
                        Application.Exit();
                    }
                }
            }
        }

        /// <summary>
        /// The passport reader is set up on a separate thread, so its Init call does not block the
        /// UI. The null check makes later calls do nothing once the reader exists.
        /// </summary>
        private void InitPassportReader()
        {
            if (passportReader == null)
            {
                System.Threading.Thread t;
                t = new System.Threading.Thread(new System.Threading.ThreadStart(InitPassport));
                t.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread. The insert handler is attached only when Init reports
        /// success, and the reader field stays assigned even if it fails.
        /// </summary>
        private void InitPassport()
        {
            passportReader = new CCPassportReader();
            if (passportReader.Init())
            {
                passportReader.CreditCardInserted += new CreditCardInsertedEventHandler(this.ccreader_CreditCardInserted);
            }

        }
        /// <summary>
        /// Puts the form back into new-cheque mode. The overlay covers the form while fields,
        /// options, block state and toolbar are reset, except during startup. Card data from the
        /// last request is blanked, and the status is refreshed at the end.
        /// </summary>
        public void resetForm()
        {
            WaitState(Res.StateNewCheque);
            btnResetMSR.Text = Res.BtnResetMSR;
            if (!startup)
            {
                OverLayPanel.BringToFront();
            }
            // CancelAsync only asks the background totals worker to stop; pending totals requests
            // are dropped right after.
            this.bwTotals.CancelAsync();
            totalRequest.Clear();
            btnEditPressed = false;

            // Fields are cleared before ResetSettings reloads the block settings, and blocks are
            // re-enabled only after that.
            ClearAllFields();
            ResetSettings(this.uiOptions);
            DisableBlocks(false);
            UnLoadToolsFields();
            lastState = States.Nothing;
            printBehavior = PrintBehaviors.Issue;
            btnResetMSR.Visible = uiOptions.DisplayResetMSRButton;
            if (NordicBlock.FormIsLoadedNordic)
            {
                nordicdetailedAmountsBlock.DisplayAddRowButton = uiOptions.DisplayAddRowButton;
            }
            else
            {
                detailedAmountsBlock.DisplayAddRowButton = uiOptions.DisplayAddRowButton;
            }
            serviceBlock.SetPaymentInfo(null);

            UpdateButtons();
            this.Refresh();
                                     
            // Wizard mode restarts at the first wizard block. Otherwise focus falls through the
            // tourist, service and detailed blocks to the form itself. When
            // TouristBlock.FormIsLoaded is false, none of these is focused.
            if (this.UseWizardStyle)
            {
                this.uiOptions.BlockCollection.ResetWizard();
                this.LoadBlockSettings(this.uiOptions.BlockCollection.GetNext());
            }
            else if (TouristBlock.FormIsLoaded && touristBlock.SelectFirstControl() == false)
                if (serviceBlock.SelectFirstControl() == false)
                    if (this.detailedAmountsBlock.SelectFirstControl() == false)
                    {
                        this.Focus();
                    }

            // Runs only when the last request has a card number. The number, company and holder
            // name are blanked and the expiry is set to 0/0.
            if (object.Equals(this.lastRequest.ChequeRequest, null) == false && object.Equals(this.lastRequest.ChequeRequest.PaymentInfoI, null) == false
                && object.Equals(this.lastRequest.ChequeRequest.PaymentInfoI.CreditCardI, null) == false && this.lastRequest.ChequeRequest.PaymentInfoI.CreditCardI.CreditCardNumber != null)
            {
                this.lastRequest.ChequeRequest.PaymentInfoI.CreditCardI.CreditCardNumber = "";
                this.lastRequest.ChequeRequest.PaymentInfoI.CreditCardI.CreditCardCompany = "";
                this.lastRequest.ChequeRequest.PaymentInfoI.CreditCardI.CardholderName = "";
                this.lastRequest.ChequeRequest.PaymentInfoI.CreditCardI.ExpirationYear = 0;
                this.lastRequest.ChequeRequest.PaymentInfoI.CreditCardI.ExpirationMonth = 0;
            }

            this.serviceBlock.LoadInvoiceConfig();

            if (!startup)
            {
                OverLayPanel.SendToBack();
            }

            // With no argument, State restores the default status after the reset.
            State();
            Application.DoEvents(); // update all pending events, like resetting all controls.  shortens perceived time frame
        }

        /// <summary>
        /// Resets only after the user confirms; an exception during the reset is shown rather than
        /// thrown.
        /// </summary>
        private void resetFormWithQuestion()
        {
            try
            {
                if (YNQuestion(Res.MsgQuestionClearCheque))
                {
                    resetForm();
                }
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
            }
        }

        /// <summary>
        /// Each label is shown with a width of its measured text plus 20 pixels. A null value
        /// shrinks the label to zero size without changing its Visible flag.
        /// </summary>
        private void LoadToolsFields(string status, string numericDocId, string refundAmount)
        {
            Size textSize;
            if (status != null)
            {
                this.toolStripTextBoxStatus.Visible = true;
                string statusText = " Status:  " + status + ", ";
                textSize = TextRenderer.MeasureText(statusText, this.Font);
                this.toolStripTextBoxStatus.Size = new Size(textSize.Width + 20, this.toolStripTextBoxStatus.Height);
                this.toolStripTextBoxStatus.Text = statusText;
            }
            else
            {
                this.toolStripTextBoxStatus.Size = new Size(0, 0);
            }

            if (numericDocId != null)
            {
                this.toolStripTextBoxNumericDocId.Visible = true;
                string docIdText = "DocID:  " + numericDocId + ", ";
                textSize = TextRenderer.MeasureText(docIdText, this.Font);
                this.toolStripTextBoxNumericDocId.Size = new Size(textSize.Width + 20, this.toolStripTextBoxNumericDocId.Height);
                this.toolStripTextBoxNumericDocId.Text = docIdText;
            }
            else
            {
                this.toolStripTextBoxNumericDocId.Size = new Size(0, 0);
            }

            if (refundAmount != null)
            {
                this.toolStripTextBoxTotalRefAmount.Visible = true;
                string refundAmountText = "Refund Amount:  " + refundAmount;
                textSize = TextRenderer.MeasureText(refundAmountText, this.Font);
                this.toolStripTextBoxTotalRefAmount.Size = new Size(textSize.Width + 20, this.toolStripTextBoxTotalRefAmount.Height);
                this.toolStripTextBoxTotalRefAmount.Text = refundAmountText;
            }
            else
            {
                this.toolStripTextBoxTotalRefAmount.Size = new Size(0, 0);
            }
        }

        /// <summary>
        /// Empties and hides all three toolbar labels; LoadToolsFields makes them visible again.
        /// </summary>
        private void UnLoadToolsFields()
        {
            this.toolStripTextBoxStatus.Text = "";
            this.toolStripTextBoxStatus.Visible = false;
            this.toolStripTextBoxNumericDocId.Text = "";
            this.toolStripTextBoxNumericDocId.Visible = false;
            this.toolStripTextBoxTotalRefAmount.Text = "";
            this.toolStripTextBoxTotalRefAmount.Visible = false;
        }

        /// <summary>
        /// true makes all four blocks read-only, as after a search, and false re-enables them.
        /// isDisabled records the choice. Both paths then reload the receipt block with the brand
        /// and store IDs.
        /// </summary>
        private void DisableBlocks(bool searchCheque)
        {
            if (searchCheque)
            {
                this.touristBlock.DisableFields();
                this.serviceBlock.DisableFields();
                this.detailedAmountsBlock.DisableFields();
                this.nordicdetailedAmountsBlock.DisableFields();
                this.isDisabled = true;
            }
            else
            {
                this.touristBlock.EnableFields();
                this.serviceBlock.EnableFields();
                this.detailedAmountsBlock.EnableFields();
                this.nordicdetailedAmountsBlock.EnableFields();
                this.isDisabled = false;
            }

            // A null BrandID or StoreID entry is passed on as "0".
            string brandId = !object.Equals(EditableConfigValues["BrandID"], null) ? EditableConfigValues["BrandID"].ToString() : "0";
            string storeId = !object.Equals(EditableConfigValues["StoreID"], null) ? EditableConfigValues["StoreID"].ToString() : "0";
            detailedAmountsBlock.ReloadReceiptBlock_CorpID_StoreID(brandId, storeId);
        }

        private void EnableConsolidateBlocks()
        {
            this.serviceBlock.EnableConsolidateFields();
        }

        /// <summary>
        /// Brings the overlay to the front, suspends FormPanel layout and wires the block events to
        /// the form's handlers. SetDeskInfo runs before the token field and card validation
        /// handlers are hooked up.
        /// </summary>
        private void InitUI(
                                IDeskInfo deskInfo
                               ,string[] countryFavorits
                           )
        {
            OverLayPanel.BringToFront();

            FormPanel.SuspendLayout();

            this.serviceBlock.SelectedShopTypeChange += new EventHandler(serviceBlock_SelectedShopTypeChange);
            this.serviceBlock.SelectedServiceChanged += new EventHandler(serviceBlock_SelectedServiceChanged);
            this.serviceBlock.SelectNextControl += new TalviTia.GripsNow.UserInterface.ServiceBlock.SelectNextControlEventHandler(this.serviceBlock_SelectNextControl);

            this.SetDeskInfo(deskInfo,countryFavorits);

            // The tourist block's token field is the default target for token input; the search
            // handler sets it back to this later.
            this.currentTokenField = this.touristBlock.Token;
            // Cards validated in either the tourist or the service block go through the same
            // OnCardValidated handler.
            this.touristBlock.ValidatedCard += new TalviTia.GripsNow.Input.ValidatedCardEventHandler(this.OnCardValidated);
            touristBlock.CardTypeAllowed += new EventHandler<CardTypeAllowedEventArgs>(CardTypeAllowed);
            this.serviceBlock.ValidatedCard += new TalviTia.GripsNow.Input.ValidatedCardEventHandler(this.OnCardValidated);

            // Field changes from both blocks feed FieldValueChanged, which keeps the country
            // fields in sync.
            this.touristBlock.FieldValueChanged += new TalviTia.GripsNow.UserInterface.Controls.FieldValueChangeEventHandler(this.FieldValueChanged);
            this.serviceBlock.FieldValueChanged += new TalviTia.GripsNow.UserInterface.Controls.FieldValueChangeEventHandler(this.FieldValueChanged);

            this.touristBlock.SetStatus += new TouristBlock.SetStatusEventHandler(this.touristBlock_SetStatus);
            this.touristBlock.SearchNotRegistredTraveller += new EventHandler(touristBlock_SearchNotRegistredTraveller);

            detailedAmountsBlock.UserNotification += new EventHandler<Controls.UserNotificationEventArgs>(UserNotification);


        }

        /// <summary>
        /// Searches with the tourist block's parameters. A single cheque fills the tourist details
        /// directly, and several cheques open the CustomerSearch dialog. No data gives a status
        /// message listing the search terms.
        /// </summary>
        private void touristBlock_SearchNotRegistredTraveller(object sender, EventArgs e)
        {
            State();
            WaitState(Res.StateSearch);
            ITransactionSearchItem searchItem = touristBlock.GetSearchParameter(this);
            ITransactionResultItem transData = OnSearchTransaktion1205(searchItem);
            // An empty ChequeI array matches neither branch below, so the search status set above
            // remains.
            if (!object.Equals(transData, null) && !object.Equals(transData.ChequeI, null))
            {
                if (transData.ChequeI.Length.Equals(1))
                {
                    touristBlock.TouristDetails = (TouristDetails)transData.ChequeI[0].TouristI;
                    State(Res.StateReady);
                }
                else if (transData.ChequeI.Length > 1)
                {
                    try
                    {
                        WaitState(Res.StateSearch);
                        CustomerSearch customerSearch = new CustomerSearch(this);
                        customerSearch.Search(searchItem);
                        if (customerSearch.ShowDialog().Equals(DialogResult.OK))
                        {
                            // A token search result with a tourist is preferred; otherwise the
                            // dialog's own search result is used.
                            this.tokenSearchResult = customerSearch.TokenSearchResult;
                            if (!object.Equals(tokenSearchResult, null) && !object.Equals(this.tokenSearchResult.Tourist, null))
                            {
                                UpdateButtons();

                                touristBlock.TouristDetails = this.tokenSearchResult.Tourist;
                            }
                            // if search from the tourist tab is performed and hotelnumber is selected in option file,
                            // then no tokens will be returned. as tokensearch is still true then. the Tourist Details on Customer Search 
                            // needs to be get. 
                            else if (!object.Equals(customerSearch.SearchResult, null))
                            {
                                touristBlock.TouristDetails = customerSearch.SearchResult;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Puts the cursor back to normal before the error is shown, since the
                        // failure may come while the wait state is active.
                        this.Cursor = Cursors.Default;
                        ErrorMsg.Show(ex);
                    }
                    // Token input goes back to the tourist block's field whether or not the dialog
                    // succeeded.
                    currentTokenField = touristBlock.Token;
                    State();
                }
            }
            else
            {
                // Builds the text from the non-empty parts, each preceded by a space. For example,
                // a first name A with passport P1 and no last name gives " A P1".
                string searchString = string.Empty;
                if (!string.IsNullOrEmpty(searchItem.TouristFirstName))
                {
                    searchString = searchString + " " + searchItem.TouristFirstName;
                }
                if (!string.IsNullOrEmpty(searchItem.TouristLastName))
                {
                    searchString = searchString + " " + searchItem.TouristLastName;
                }
                if (!string.IsNullOrEmpty(searchItem.TouristPassportNumber))
                {
                    searchString = searchString + " " + searchItem.TouristPassportNumber;
                }

                State(string.Format(Res.MsgSearchNotRegNothingFound, searchString));

                SelectNextControl(true);
            }
        }

        /// <summary>
        /// Sets Allowed from the token types allowed by the UI options. A disallowed type is
        /// reported through InvalidCard on the form's thread. Null args or a null token leave
        /// Allowed untouched.
        /// </summary>
        private void CardTypeAllowed(object sender, CardTypeAllowedEventArgs e)
        {
            if (!object.Equals(e, null) && !object.Equals(e.DisplayToken, null))
            {
                e.Allowed = this.uiOptions.TokenTypeAllowed(e.DisplayToken.Type);

                if (e.Allowed == false)
                {
                    // send the event in the form thread
                    this.Invoke<InvalidTokenEventArgs>(new EventHandler<InvalidTokenEventArgs>(InvalidCard), sender, new InvalidTokenEventArgs(e.DisplayToken.Type));
                }
            }
        }

        /// <summary>Invokes the specific delegate/method to access the controls from within an event handler</summary>
        /// <param name="fnc">Delegate</param>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        public void Invoke<T>(EventHandler<T> fnc, object sender, T e) where T : EventArgs
        {
            // Control.Invoke runs the handler on the thread that owns the form and blocks the
            // caller until it has finished.
            this.Invoke(fnc, new object[] { sender, e });   // send the event in the form thread
        }

        /// <summary>
        /// Shows or hides the VAT-off item and its min/max fee tooltip to match the selected
        /// service. The charge label uses the VAT-off text only for VAT-off services under a UI
        /// culture containing "it-IT".
        /// </summary>
        private void serviceBlock_SelectedServiceChanged(object sender, EventArgs e)
        {
            refundAmounts.VatOffVisible = serviceBlock.IsVATOff;
            refundAmounts.SetMinMaxFeeToolTip(serviceBlock.IsVATOff);
            if (serviceBlock.IsVATOff && Thread.CurrentThread.CurrentUICulture.Name.Contains("it-IT"))
            {    
               refundAmounts.TranslateChargeVatOffForITA(UILocals.labRAChargeVatOff);
            } else
            {
               refundAmounts.TranslateChargeVatOffForITA(UILocals.labRACharge);
            }
        }

        /// <summary>
        /// Null or empty messages restore the default status. The message, including an empty one,
        /// is stored as both the last status and the last error message.
        /// </summary>
        private void serviceBlock_SetStatus(object sender, SetStatusEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Message))
            {
                State();
            }
            else
            {
                State(e.Message);
            }
            lastStatusMessage = e.Message;
            lastErrorMessage = e.Message;

        }

        /// <summary>
        /// An empty message restores the default status; any other message is shown as it is.
        /// </summary>
        private void touristBlock_SetStatus(object sender, SetStatusEventArgs e)
        {
            if (e.Message.Length == 0)
            {
                State();
            }
            else
            {
                State(e.Message);
            }
        }

        /// <summary>
        /// Shows the grid's notification text, or the default status when it is null or empty.
        /// </summary>
        private void UserNotification(object sender, UserNotificationEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Info))
            {
                State();
            }
            else
            {
                State(e.Info);
            }
        }

        /// <summary>
        /// With automatic country selection on, changing any of IssuedBy, FinalDestination or
        /// Country copies the new value to all three fields. Each call passes false as the third
        /// argument.
        /// </summary>
        private void FieldValueChanged(object sender, FieldValueChangeEventArgs e)
        {
            if (!object.Equals(e.Block, null) && !object.Equals(e.Field, null) && uiOptions.AutoCountrySelectionSpecified && uiOptions.AutoCountrySelection)
            {
                if (e.Field.Name.Equals(Field.IssuedBy.ToString()) || e.Field.Name.Equals(Field.FinalDestination.ToString()) || e.Field.Name.Equals(Field.Country.ToString()))
                {
                    this.touristBlock.SetFieldValue(Field.IssuedBy.ToString(), e.Value, false);
                    this.serviceBlock.SetFieldValue(Field.FinalDestination.ToString(), e.Value, false);
                    this.touristBlock.SetFieldValue(Field.Country.ToString(), e.Value, false);
                }
            }      
        }
                
        /// <summary>
        /// Applies a UI options set in order: default settings, invoice config, command bar, then
        /// the block settings and the toolbar, calculation and currency settings.
        /// LoadDeskConfigOnShopChange is true only while this runs.
        /// </summary>
        private void ResetSettings(UIOptions uiOpt)
        {
            this.uiOptions = uiOpt;

            this.serviceBlock.LoadDeskConfigOnShopChange = true;
            
            this.LoadDefaultSettings();
            
            this.serviceBlock.LoadInvoiceConfig();
            
            this.LoadCommandBarSettings(this.uiOptions.CommandBarCollection);
            
            Application.DoEvents(); // update all pending events, like resetting all controls.  shortens perceived time frame
            
            // Wizard mode loads only the first wizard block; otherwise every block's settings are
            // applied.
            if (this.useWizardStyle)
            {
                this.uiOptions.BlockCollection.ResetWizard();
                this.LoadBlockSettings(this.uiOptions.BlockCollection.GetNext());
            }
            else
            {
                foreach (BlockType block in uiOpt.BlockCollection)
                {
                    this.LoadBlockSettings(block);
                }
            }

            // Toolbars and on-the-fly calculation change only when the options mark them as
            // specified; otherwise the current state stays.
            if (this.uiOptions.__ShowStandardToolbarSpecified)
            {
                this.ToolBar.Enabled = this.uiOptions.ShowStandardToolbar;
                this.ToolBar.Visible = this.uiOptions.ShowStandardToolbar;
            }

            if (this.uiOptions.___ShowBottomToolbarSpecified)
            {
                this.pBottomToolBar.Enabled = this.uiOptions.ShowBottomToolbar;
                this.pBottomToolBar.Visible = this.uiOptions.ShowBottomToolbar;
            }

            if (this.uiOptions.__UseOnTheFlyCalcSpecified)
            {
                OnTheFlyCalc.UseOnTheFlyCalc = this.uiOptions.__UseOnTheFlyCalc;
            }

            // The rounding method and format are set on RoundFormatProvider before a new provider
            // is given to FormattedNumericEdit.
            RoundFormatProvider.SetRoundMethod(this.uiOptions.CurrencyRoundMethod);

            // An empty CurrencyFormat keeps whatever format string was set before.
            if (!string.IsNullOrEmpty(uiOpt.CurrencyFormat))
            {
                RoundFormatProvider.FormatString = this.uiOptions.CurrencyFormat;
            }

            FormattedNumericEdit.FormatProvider = new RoundFormatProvider();

            // Validation is reset after the options are applied, and the shop-change desk loading
            // flag is cleared last.
            ResetValidation();
            serviceBlock.LoadDeskConfigOnShopChange = false;
        }

        /// <summary>
        /// Rebuilds dsList from scratch: VAT rates and goods come from DeskInfo, and measurement
        /// units and purchase payment methods come from the UI options.
        /// </summary>
        private void AddAmountDataSources()
        {
            dsList.Clear();
            ColumnDataSource vATRateCDC = new ColumnDataSource(ColumnName.VATRate);               
                foreach (IVATRate item in this.DeskInfo.VATRates)
                {
                    // Display text uses two decimals while the value stays the raw rate. For
                    // example, a rate of 25 shows as "25.00" with value 25.
                    vATRateCDC.DataItems.Add(new DataItem(item.VatRate.ToString("0.00"), item.VatRate));
                }
                dsList.Add(vATRateCDC); 
            ColumnDataSource goodDescriptionCDC = new ColumnDataSource(ColumnName.GoodDescription);               
                // A blank first entry is added only when goods exist, so a description can be left
                // empty.
                if (this.DeskInfo.Goods.Count > 0)
                {
                    goodDescriptionCDC.DataItems.Add(new DataItem("", ""));
                }
                foreach (IGood item in this.DeskInfo.Goods)
                {                   
                    goodDescriptionCDC.DataItems.Add(new DataItem(item.Description, item.Description));                   
                }                
                dsList.Add(goodDescriptionCDC);

            #region MeasurementUnit
            ColumnDataSource uomCDC = new ColumnDataSource(ColumnName.MeasurementUnit);
            if (uiOptions.MeasurementUnit != null && uiOptions.MeasurementUnit.Item.Length > 0)
            {
                // The Exists check keeps a second source for the same column out of dsList.
                if (!dsList.Exists(i => i.ColumnName.Equals(uomCDC.ColumnName)))
                {
                    string translatedValue = "";
                    foreach (UnitOfMeasureTypeItem uom in uiOptions.MeasurementUnit.Item)
                    {
                        if (uom.Name != null)
                        {
                            // ResourceManager.GetString returns null for a missing key, so the
                            // unit name is used as it stands when no translation exists.
                            translatedValue = UILocals.ResourceManager.GetString(uom.Name);
                            if (string.IsNullOrEmpty(translatedValue))
                            {
                                translatedValue = uom.Name;
                            }
                            uomCDC.DataItems.Add(new DataItem(translatedValue, translatedValue));
                        }
                    }
                    dsList.Add(uomCDC);
                }
            }
            #endregion

            #region PurchasePayment
            ColumnDataSource purchasePaymentOptions = new ColumnDataSource(ColumnName.PurchasePaymentMethod);
            if (uiOptions.PurchasePaymentMethod != null && uiOptions.PurchasePaymentMethod.Item.Length > 0)
            {
                if (!dsList.Exists(i => i.ColumnName.Equals(purchasePaymentOptions.ColumnName)))
                {
                    string translatedValue = "";
                    foreach (PurchasePaymentMethodTypeItem purchasePaymentMethodTypeItem in uiOptions.PurchasePaymentMethod.Item)
                    {
                        // Unlike measurement units, a payment method with no name becomes a blank
                        // entry instead of being skipped.
                        if (purchasePaymentMethodTypeItem.Name != null)
                        {
                            translatedValue = UILocals.ResourceManager.GetString(purchasePaymentMethodTypeItem.Name);
                            if (string.IsNullOrEmpty(translatedValue))
                            {
                                translatedValue = purchasePaymentMethodTypeItem.Name;
                            }
                            purchasePaymentOptions.DataItems.Add(new DataItem(translatedValue, translatedValue));
                        }
                        else
                        {
                            purchasePaymentOptions.DataItems.Add(new DataItem("", ""));
                        }

                    }
                    dsList.Add(purchasePaymentOptions);
                }
            }
            #endregion
        }

        /// <summary>
        /// Needs at least one entry in searchResult. The document identifier and gross total come
        /// from the first cheque, and shop info is added when a shop is selected.
        /// </summary>
        private IVoidRequest GetVoidRequest()
        {
            IVoidRequest aVoidRequest = new VoidRequest();
            if (!object.Equals(searchResult[0].Cheques, null))
            {
                aVoidRequest.NumericDocIdentifier = searchResult[0].Cheques.DocIdentifierNumericCode;
                aVoidRequest.TotalGrossAmount = searchResult[0].Cheques.RefundI.TotalGrossAmount;
            }
            if (!object.Equals(this.serviceBlock.SelectedShop, null))
            {
                aVoidRequest.ShopI = this.serviceBlock.SelectedShop.GetShopInfo();
            }
            return aVoidRequest;
        }

        /// <summary>
        /// Same as GetVoidRequest, but reads the first entry of tmp_searchResult_ToVoid, which must
        /// not be empty.
        /// </summary>
        private IVoidRequest GetVoidLastIssuedRequest()
        {
            IVoidRequest aVoidRequest = new VoidRequest();
            if (!object.Equals(tmp_searchResult_ToVoid[0].Cheques, null))
            {
                aVoidRequest.NumericDocIdentifier = tmp_searchResult_ToVoid[0].Cheques.DocIdentifierNumericCode;
                aVoidRequest.TotalGrossAmount = tmp_searchResult_ToVoid[0].Cheques.RefundI.TotalGrossAmount;
            }
            if (!object.Equals(this.serviceBlock.SelectedShop, null))
            {
                aVoidRequest.ShopI = this.serviceBlock.SelectedShop.GetShopInfo();
            }
            return aVoidRequest;
        }

    }
}
