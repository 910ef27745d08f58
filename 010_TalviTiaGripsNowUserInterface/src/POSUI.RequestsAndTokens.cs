/*
 * Builds the request objects the point-of-sale form sends to reissue or issue cheques, and routes
 * keyboard-wedge, card-reader and token input into the form's fields. GetChequeRequest gathers
 * payment data through GetPaymentInfo, tourist and shop data from serviceBlock and touristBlock,
 * and amounts from either the nordic or the standard amounts block, chosen by nordicAmounts. Input
 * events from the KeyBoardEvents object wired in POSUI_Load are marshalled onto the form's thread
 * with Invoke and then reach SetToken, SetCardNumber or SearchCheque. SearchCheque turns a scanned
 * document identifier into a transaction search and switches printBehavior from Issue to ReIssue
 * when it finds something. Validation errors from the child blocks all flow to InvalidEntry, which
 * shows a localized status message through State.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using System.Globalization;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface
{
    public partial class POSUI : Form
    {
        /// <summary>
        /// Create a reissue request for the actual search result
        /// </summary>
        /// <returns cref="IReIssueRequest">returns a ReissueRequestInformation</returns>
        private IReIssueRequest GetReIssueRequest()
        {
            // The request is returned in every case; without a usable single result it carries
            // only the defaults of ReIssueRequest.
            IReIssueRequest reissueRequest = new ReIssueRequest();
            // Only a search that produced exactly one result with cheque data can be reissued;
            // zero or several results leave the identifier and amount unset.
            if (!object.Equals(searchResult, null) &&
                searchResult.Count == 1 &&
                !object.Equals(searchResult[0], null) &&
                !object.Equals(searchResult[0].Cheques, null))
            {
                reissueRequest.NumericDocIdentifier = searchResult[0].Cheques.DocIdentifierNumericCode;
                reissueRequest.TotalGrossAmount = searchResult[0].Cheques.RefundI.TotalGrossAmount;
                // The shop is optional: without a selected shop ShopI stays unset while the
                // identifier and amount are still filled.
                if (!object.Equals(serviceBlock.SelectedShop, null))
                {
                    reissueRequest.ShopI = serviceBlock.SelectedShop.GetShopInfo();
                }
            }
            return reissueRequest;
        }
        /// <summary>
        /// Create a cheque request for the actual input values
        /// </summary>
        /// <returns cref="IChequeRequest">returns a ChequeRequest</returns>
        private IChequeRequest GetChequeRequest()
        {
            IChequeRequest chequeRequest = new ChequeRequest();
            // GetPaymentInfo can return null (its default branch), so PaymentInfoI may be null on
            // the returned request.
            chequeRequest.PaymentInfoI = GetPaymentInfo();
            chequeRequest.TouristInfoI = serviceBlock.GetTouristDetails(touristBlock.TouristDetails);
            chequeRequest.PurchaseDate = serviceBlock.PurchaseDateTime;
            // The creator trait is the title that AssemblyInfo reads from the calling assembly.
            AssemblyInfo callerInfo = new AssemblyInfo(Assembly.GetCallingAssembly());
            chequeRequest.CreatorTrait = callerInfo.Title;
            // Identity check, sales assistant code and transaction type are only set after a token
            // search; otherwise they keep the ChequeRequest defaults.
            if (!object.Equals(tokenSearchResult, null))
            {
                // When a customer search result with a token is present, its token type overwrites
                // IsIdentityChecked on tokenSearchResult: true for the seven listed type codes,
                // false for any other. The value is written back into tokenSearchResult, so it
                // stays there for later requests.
                if (!object.Equals(search, null) &&
                    !object.Equals(search.SearchResult, null) &&
                    search.SearchResult.Count > 0 &&
                    !object.Equals(search.SearchResult[0], null) &&
                    !object.Equals(search.SearchResult[0].TouristI, null) &&
                    !object.Equals(search.SearchResult[0].TouristI.TokenI, null))
                {
                    tokenSearchResult.IsIdentityChecked = (search.SearchResult[0].TouristI.TokenI.TokenType.Equals("C") ||
                    search.SearchResult[0].TouristI.TokenI.TokenType.Equals("I")  ||
                    search.SearchResult[0].TouristI.TokenI.TokenType.Equals("G")  ||
                    search.SearchResult[0].TouristI.TokenI.TokenType.Equals("O")  ||
                    search.SearchResult[0].TouristI.TokenI.TokenType.Equals("B")  ||
                    search.SearchResult[0].TouristI.TokenI.TokenType.Equals("M")  ||
                    search.SearchResult[0].TouristI.TokenI.TokenType.Equals("T") );
                }
                chequeRequest.IsIdentityChecked = tokenSearchResult.IsIdentityChecked;
                chequeRequest.SalesAssistantCode = tokenSearchResult.SalesAssistantCode;
                // eTFS is the default; XTFSOnly switches it to xTFS, so the second assignment has
                // to stay after the first.
                chequeRequest.TransactionType = TransactionTypes.eTFS.ToString();
                if (DeskInfo.XTFSOnly) { chequeRequest.TransactionType = TransactionTypes.xTFS.ToString(); }
            }
            if (!object.Equals(serviceBlock.SelectedShop, null))
            {
                chequeRequest.ShopInfoI = serviceBlock.SelectedShop.GetShopInfo();
            }
            // Without a selected service ChequeDetailsI stays unset, so no amounts, service ID or
            // VAT-off data are sent.
            if (!object.Equals(serviceBlock.SelectedService, null))
            {
                chequeRequest.ChequeDetailsI = new ChequeDetails();

                // nordicAmounts decides which amounts block supplies AmountsI; the other block is
                // not read.
                if (nordicAmounts)
                {
                    // N_SetAmounts runs before N_GetNordicAmounts so that the list read next
                    // reflects the block's current entries; with no rates nothing is taken from
                    // the rate list.
                    if (nordicdetailedAmountsBlock.RatesCount > 0)
                    {
                        nordicdetailedAmountsBlock.N_SetAmounts();
                        chequeRequest.ChequeDetailsI.AmountsI = (IAmounts[])nordicdetailedAmountsBlock.N_GetNordicAmounts.ToArray();
                    }
                    // A receipt type left empty with zero amounts is kept out of the cheque.
                    List<DetailedAmounts> da = new List<DetailedAmounts>();
                    da.AddRange(nordicdetailedAmountsBlock.DetailedAmounts);
                    // True when at least one detailed line has both a positive gross amount and a
                    // positive VAT rate; for example, gross 100 at rate 24 qualifies, while gross
                    // 100 at rate 0 does not.
                    bool containsValidDetailedAmounts = da.FindAll(da2 => da2.GrossAmount > 0 && da2.VATRate > 0).Count > 0;

                    // Valid detailed lines replace any amounts already set from the nordic rates,
                    // so detailed lines take precedence over rate totals.
                    if (containsValidDetailedAmounts)
                    {
                        chequeRequest.ChequeDetailsI.AmountsI = (IAmounts[])nordicdetailedAmountsBlock.DetailedAmounts.GetFilteredList();
                    }
                }
                else
                {
                    // In the standard layout a null detailed list leaves AmountsI unset.
                    if (!object.Equals(detailedAmountsBlock.DetailedAmounts, null))
                    {
                        chequeRequest.ChequeDetailsI.AmountsI = (IAmounts[])detailedAmountsBlock.DetailedAmounts.GetFilteredList();
                    }
                }
                // The service ID is set before GetChequeDetails receives the request, so that call
                // already sees it; it is written again afterwards.
                chequeRequest.ChequeDetailsI.ServiceID = serviceBlock.SelectedService.ServiceID;
                // GetChequeDetails fills further details into the same request object; the VAT-off
                // branch below creates VatOffDataI only if this call left it null.
                serviceBlock.GetChequeDetails(chequeRequest);
                if (serviceBlock.IsVATOff || serviceBlock.IsVatOffStdLux)
                {
                    // The traveller fee from refundAmounts is attached only when the VAT-off
                    // entries are valid; otherwise VatOffDataI stays as GetChequeDetails left it.
                    if (serviceBlock.VOBlock.EntriesValid())
                    {
                        if (chequeRequest.ChequeDetailsI.VatOffDataI == null)
                            chequeRequest.ChequeDetailsI.VatOffDataI = new VatOffData();
                        chequeRequest.ChequeDetailsI.VatOffDataI.TravellerFeeI = refundAmounts.Fee;
                    }
                    
                }
                // Setting the service ID again after GetChequeDetails keeps it matching the
                // selected service, whatever that call wrote.
                if (!object.Equals(serviceBlock.SelectedService, null))
                {
                    chequeRequest.ChequeDetailsI.ServiceID = serviceBlock.SelectedService.ServiceID;
                }
            }
            return chequeRequest;
        }
        /// <summary>
        /// Create a PaymentInfo
        /// </summary>
        /// <returns cref="IPaymentInformation">returns a PaymentInformation</returns>
        private IPaymentInformation GetPaymentInfo()
        {
            IPaymentInformation
              pi = new PaymentInformation();
            // In VAT-off mode the payment is the VAT-off block's credit card and the method
            // returns early, so neither the payment method switch nor the tourist card number
            // field is consulted.
            if (serviceBlock.IsVATOff || serviceBlock.IsVatOffStdLux)
            {
                pi.CreditCardI = serviceBlock.VOBlock.GetCreditCardInfo();
                // If the first read gave no card but the block is filled, a second read is tried
                // only after EntriesValid succeeds; pi can still end up with a null card.
                if (pi.CreditCardI == null && serviceBlock.VOBlock.Filled)
                {
                    if (serviceBlock.VOBlock.EntriesValid())
                        pi.CreditCardI = serviceBlock.VOBlock.GetCreditCardInfo(); ;
                }
                return pi;
            }
            if (!object.Equals(serviceBlock.SelectedPaymentMethod, null))
            {
                // Payment method IDs map to targets: 1 is the service block's card, 2 a bank
                // cheque to the tourist's own address, 3 a bank cheque to the alternative address,
                // 5 a bank transfer and 6 cash in store. Any other ID, 4 included, sets pi to
                // null.
                switch (serviceBlock.SelectedPaymentMethod.PaymentMethodID)
                {
                    case 1: pi.CreditCardI = serviceBlock.CreditCardInfo;
                        break;
                    case 2: pi.BankChequeI = new BankCheque();
                        // The tourist block's bank cheque replaces the one just created and is
                        // marked as using the tourist's own address.
                        pi.BankChequeI = (IBankCheque)(touristBlock.BankCheque as BankCheque);
                        pi.BankChequeI.UseAlternativeAddress = false;
                        break;
                    // The address block's cheque is used, marked to go to the alternative address.
                    case 3: pi.BankChequeI = serviceBlock.AddressBlock.BankCheque;
                        pi.BankChequeI.UseAlternativeAddress = true;
                        break;
                    case 5: pi.BankTransferI = serviceBlock.BankTransfer;
                        break;
                    case 6: pi.CashInStore = true;
                        break;
                    default:
                        pi = null;
                        break;
                }
            }
            // A valid card number typed in the tourist block overrides the switch result, a null
            // from the default branch included. It also drops any bank cheque, transfer or cash
            // choice, because a fresh PaymentInformation is built.
            TokenDisplayType td = new TokenDisplayType(touristBlock.CardNumber.Text, -1, TokenTypes.CreditCard);
            if (td.IsFilled && td.IsValidCard)
            {
                pi = new PaymentInformation();
                pi.CreditCardI = new CreditCardInformation();
                // Holder name and company are sent empty; only the number comes from the field.
                pi.CreditCardI.CardholderName = string.Empty;
                pi.CreditCardI.CreditCardCompany = string.Empty;
                pi.CreditCardI.CreditCardNumber = touristBlock.CardNumber.Text;
            }
            return pi;
        }
        /// <summary>
        /// Called when user controll is loaded
        /// </summary>
        /// <remarks>
        /// Handels all actions that should be 
        /// performed on controll load.
        /// </remarks>
        private void POSUI_Load(object sender, EventArgs e)
        {
            // The report button is shown only when a report URL is configured.
            cmdGripsMXReport.Visible = !(String.IsNullOrEmpty(GripsMXReportsUrl));
            // The culture is set before the state label text is read from UILocals, so resource
            // lookups after this point use the configured UI culture.
            this.SetApplicationCulture();
            labState.Text = UILocals.StateLabel;
            
           
            // The keyboard listener is built with the configured barcode prefix and suffix, and
            // its entry, invalid-entry and card events are wired before input can be routed.
            kbeBarCode = new KeyBoardEvents(this, inputConfig.DecodedBarCodePrefix, inputConfig.DecodedBarCodeSuffix);
            this.kbeBarCode.KeyBoartEntryTriggered += new KeyBoartEntryTriggeredEventHandler(kbeBarCode_KeyBoartEntryTriggered);
            this.kbeBarCode.InvalidKeyBoardEntryTriggered += new EventHandler(kbeBarCode_InvalidKeyBoardEntryTriggered);
            // The MSR prefix and suffix are overridden only when configured; empty values leave
            // the listener's own settings in place.
            if (!string.IsNullOrEmpty(inputConfig.DecodedMsrKeyboardPrefix))
            {
                kbeBarCode.TriggerPrefixMSR = inputConfig.DecodedMsrKeyboardPrefix;
            }
            if (!string.IsNullOrEmpty(inputConfig.DecodedMsrKeyboardSuffix))
            {
                kbeBarCode.TriggerSuffixMSR = inputConfig.DecodedMsrKeyboardSuffix;
            }
            this.kbeBarCode.CreditCardInserted += new CreditCardInsertedEventHandler(ccreader_CreditCardInserted);
            
            // Client-side validation uses the additional validation collection from the UI options
            // and reports failures through cdv_InvalidProperty.
            cdv = new ClientDataValidation(this.uiOptions.AdditionalValidationCollection);
            cdv.InvalidProperty += new InvalidPropertyEventHandler(cdv_InvalidProperty);
            this.detailedAmountsBlock.UnFocus();
            this.DoubleBuffered = true;
            this.WindowState = FormWindowState.Normal;
            WindowHelper.ForceForegroundWindow(this);
            // All five child blocks share one InvalidEntry handler, so their validation errors
            // reach the status line the same way.
            detailedAmountsBlock.InvalidEntry += new EventHandler<UserInterface.Controls.InvalidEntryEventArgs>(InvalidEntry);
            touristBlock.InvalidEntry += new EventHandler<UserInterface.Controls.InvalidEntryEventArgs>(InvalidEntry);
            serviceBlock.InvalidEntry += new EventHandler<UserInterface.Controls.InvalidEntryEventArgs>(InvalidEntry);
            nordicdetailedAmountsBlock.InvalidEntry += new EventHandler<UserInterface.Controls.InvalidEntryEventArgs>(InvalidEntry);
            refundAmounts.InvalidEntry += new EventHandler<UserInterface.Controls.InvalidEntryEventArgs>(InvalidEntry);
            ToolStripButtonsOptions options = new ToolStripButtonsOptions();
            options.SetOptionsRecursive(cmdDownloadConfig, uiOptions.ToolStripButtons);
            // When the form is launched from the POS simulator it is not reset on load.
            if (!CalledFromPosSimulator)
                resetForm();
            State();
        }

        private void InvalidEntry(object sender, UserInterface.Controls.InvalidEntryEventArgs e)
        {
            // Each field name selects a localized message template, filled with the resource
            // string named after the field. FreeText gets the staff-ID message only when the shop
            // country code is 392; otherwise it falls through to the generic message. Quantity and
            // UnitQuantity share the colQuantity label.
            if (e.FieldName == "Country")
                State(string.Format(UILocals.StateInvalidEntryCountry, UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "DateOfBirth")
                State(string.Format(UILocals.StateInvalidEntryDateOfBirth, UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "Passport")
                State(string.Format(UILocals.StateInvalidEntryPassport, UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "FirstName")
                State(string.Format(UILocals.StateInvalidEntryFirstName,UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "LastName")
                State(string.Format(UILocals.StateInvalidEntryLastName, UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "ArrivalDate")
                State(string.Format(UILocals.StateInvalidArrivalDate, UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "StatusOfResidence")
                State(string.Format(UILocals.StateInvalidEntryResidence, UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "PortOfEntry")
                State(string.Format(UILocals.StateInvalidEntryPort, UILocals.ResourceManager.GetString(e.FieldName)));
            else if ((e.FieldName == "FreeText") && deskInfo.ShopData.ShopCountryCode == 392)
                    State(string.Format(UILocals.StateInvalidStaffId, UILocals.ResourceManager.GetString(e.FieldName)));
            else if (e.FieldName == "Quantity" || e.FieldName == "UnitQuantity")
                State(string.Format(UILocals.StateInvalidEntry, UILocals.ResourceManager.GetString("colQuantity")));
            else if (!object.Equals(touristBlock, null) && !object.Equals(touristBlock.Token, null) && e.FieldName.Equals("TokenSearch"))
            {
                // A TokenSearch error shows the raw field name and also clears the tourist token
                // field so the bad token is not reused; unknown names get the same generic message
                // without clearing.
                this.State(string.Format(UILocals.StateInvalidEntry, e.FieldName));
                touristBlock.Token.Clear();
            }
            else
                State(string.Format(UILocals.StateInvalidEntry, e.FieldName));
        }

        private void kbeBarCode_InvalidKeyBoardEntryTriggered(object sender, EventArgs e)
        {
            this.State(UILocals.MsgBarcodeNotSupported);
        }
        
        /// <summary>
        /// Configurates used application culture
        /// </summary>
        private void SetApplicationCulture()
        {
            // A null or empty culture name leaves the thread's cultures unchanged.
            if (!String.IsNullOrEmpty(usedAppCulture))
            {
                try
                {
                    // Formatting and resource cultures are both set, and only on the current
                    // thread.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(usedAppCulture);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(usedAppCulture);
                }
                catch (Exception ex)
                {
                    // An unknown culture name is rethrown as a generic Exception with a localized
                    // message and the original as inner exception, so form load fails.
                    throw new Exception(UILocals.ExInvalidCultureTag, ex);
                }
            }
        }

        /// <summary>
        /// Called when some cardtype is red in, determines 
        /// the type of card and initiates actions
        /// </summary>
        private void OnCardValidated(object sender, CardValidationEventArgs e)
        {
            // Valid tokens go to HandleValidCardOnUiThread on the form's thread; invalid ones
            // become InvalidTokenEventArgs carrying the token type and go to InvalidCard.
            try
            {
                if (e.DisplayToken.IsValidToken)
                    this.Invoke<CardValidationEventArgs>(new EventHandler<CardValidationEventArgs>(HandleValidCardOnUiThread), sender, e);
                else
                    this.Invoke<InvalidTokenEventArgs>(new EventHandler<InvalidTokenEventArgs>(InvalidCard), sender, new InvalidTokenEventArgs(e.DisplayToken.Type));
            }
            catch (Exception ex)
            {
                // Any exception from the invoked handlers ends here and is not shown to the user.
                ex.ToString();
            }
        }

        private void HandleValidCardOnUiThread(object sender, CardValidationEventArgs e)
        {
            this.State();
            // Application.DoEvents processes pending window messages, such as the status update
            // just made, before the work below.
            Application.DoEvents();
            // A valid credit card becomes both the tourist token and the payment target only when
            // that option is enabled and the card's token type is allowed.
            if (uiOptions.UseCcAsPaymentTargetIfUsedAsToken && uiOptions.TokenTypeAllowed(e.DisplayToken.Type))
                if (e.DisplayToken.Type.Equals(TokenTypes.CreditCard) && e.DisplayToken.IsValidCard)
                {
                    touristBlock.Token.SetTokenSilent(e.DisplayToken);
                    serviceBlock.SetCCPaymentInfo(e.DisplayToken);
                }
            // When the event came from a control named like the credit card number field, the
            // method stops here, so entering a payment card does not start a customer search.
            if (sender != null)
            {
                Control ctrl = sender as Control;
                if (ctrl != null && ctrl.Name.Equals(DisplayOptions.Field.CreditCardNumber.ToString()))
                    return;
            }
            // Auto search runs only for a filled, valid token outside contingency issuing; after
            // searching with an ID card the mandatory tourist fields are disabled.
            if (uiOptions.AutoTouristSearchEnabled && (touristBlock.Token.DisplayToken.IsFilled && touristBlock.Token.DisplayToken.IsValidToken && !touristBlock.IsContingencyIssuing))
            {
                this.SearchCustomer(touristBlock.Token.DisplayToken);
                if (touristBlock.Token.DisplayToken.Type.Equals(TokenTypes.IDCard))
                    touristBlock.DisableMandatoryFields();
            }

        }

        private void InvalidCard(object sender, InvalidTokenEventArgs e)
        {
            // An active VAT-off card field takes priority: the message concerns the card number
            // whatever the token type.
            if (serviceBlock.VOBlock.CCFieldActive)
            {
                this.State(UILocals.InvalidCCNumber);
                return;
            }
            // An allowed type with bad content gets the invalid-token message; a type switched off
            // in the options gets a message naming that type.
            if (uiOptions.TokenTypeAllowed(e.TokenType))
                this.State(UILocals.StateInvalidToken);
            else
                this.State(string.Format(UILocals.StateTokenDisabled, e.TokenType.ToString()));
        }
        /// <summary>
        /// This event handler will be called if the credit card reader reads a card
        /// </summary>
        private void ccreader_CreditCardInserted(object sender, CreditCardInsertedEventArgs e)
        {
            try
            {
                // Reader events are marshalled onto the form's thread with Invoke, which waits
                // until the handler has finished.
                this.Invoke<CreditCardInsertedEventArgs>(new EventHandler<CreditCardInsertedEventArgs>(HandleCreditCardInsertedOnUiThread), sender, e);
            }
            catch (Exception ex)//if called at shutdown, throws an exception
            {
                ex.ToString();
            }
        }


        private void HandleCreditCardInsertedOnUiThread(object sender, CreditCardInsertedEventArgs e)
        {
            State();
            try
            {
                // During contingency issuing card reads are ignored once the status has been
                // reset.
                if (touristBlock.IsContingencyIssuing)
                {
                    return;
                }
                if (serviceBlock.IsVATOff)
                {
                    // The values "always" and "pop-up", compared case-insensitively in the current
                    // culture, both copy the cardholder name into the tourist fields; any other
                    // value copies nothing.
                    if (!string.IsNullOrEmpty(deskInfo.VatOffConfig.UseCardHolderName))
                    {
                        if (deskInfo.VatOffConfig.UseCardHolderName.Equals("always", StringComparison.CurrentCultureIgnoreCase))
                        {
                            touristBlock.SetTouristName(e.CCToken.FirstName, e.CCToken.LastName);
                        }
                        if (deskInfo.VatOffConfig.UseCardHolderName.Equals("pop-up", StringComparison.CurrentCultureIgnoreCase))
                        {
                            touristBlock.SetTouristName(e.CCToken.FirstName, e.CCToken.LastName);
                        }
                    }
                    // With the VAT-off card field active the card goes only there and is not used
                    // as a token.
                    if (serviceBlock.VOBlock.CCFieldActive)
                    {
                        serviceBlock.VOBlock.Token = e.CCToken;
                        return;
                    }
                }
                // Routing order: passport-reader input always goes to SetToken; otherwise a
                // visible token field takes the card as a token, then an enabled card number field
                // takes it as a card number, and if neither applies the user is warned.
                if (e.FromPassportReader)
                    this.SetToken(e.CCToken);
                else if (!object.Equals(currentTokenField, null) && currentTokenField.Visible)
                {
                    SetToken(e.CCToken);
                    if (uiOptions.UseCcAsPaymentTargetIfUsedAsToken && uiOptions.TokenTypeAllowed(e.CCToken.Type))
                        if (e.CCToken.Type.Equals(TokenTypes.CreditCard))
                            serviceBlock.SetCCPaymentInfo(e.CCToken);
                }
                else if (touristBlock.CCFieldEnabled && this.CanFocus)
                {
                    SetCardNumber(e.CCToken);
                }
                else
                {
                    MessageBox.Show(UILocals.MsgWarnCCEnter, UILocals.MsgCaptionWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception cie)
            {
                // TopMost is raised around the error dialog so it shows above other windows, then
                // lowered again.
                this.TopMost = true;
                ErrorMsg.Show(cie);
                this.TopMost = false;
            }
        }


        private void SetToken(TokenDisplayType token)
        {
            // While the search dialog is visible the token goes to it instead of the tourist
            // block, after the dialog is cleared.
            if (search != null && search.Visible)
            {
                search.Clear();
                // For an allowed passport from the reader with PassportReaderTokenLookup on, only
                // currentTokenField is updated, or it is cleared and reported invalid. With the
                // lookup off, the search receives the token and its token box is emptied
                // afterwards.
                if (token.IsFromPassportReader && token.Type == TokenTypes.Passport && uiOptions.TokenTypeAllowed(token.Type))
                {
                    search.Token.Validate();
                    search.Token.SetTokenSilent(token);
                    if (inputConfig.PassportReaderTokenLookup)
                    {
                        if (!token.IsValidToken)
                        {
                            this.currentTokenField.Clear();

                            InvalidEntry(this, new UserInterface.Controls.InvalidEntryEventArgs(touristBlock.Token.Name));
                        }
                        else
                            this.currentTokenField.DisplayToken = token;
                        return;
                    }

                    search.SetToken(token);
                    search.Token.Clear();
                    return;
                }
                // Any other token is validated, set silently on the search token box and passed to
                // the search.
                search.Token.Validate();
                this.search.Token.SetTokenSilent(token);
                search.SetToken(token);
                return;
            }
            // Outside the search dialog an allowed reader passport first clears the tourist block;
            // the lookup flag then decides between keeping the token in the token field and
            // publishing the passport fields into the tourist block.
            if (token.IsFromPassportReader && token.Type == TokenTypes.Passport && uiOptions.TokenTypeAllowed(token.Type))
            {
                touristBlock.Clear();
                touristBlock.Token.SetTokenSilent(token);
                touristBlock.Token.Validate();
                if (inputConfig.PassportReaderTokenLookup)
                {
                    if (!token.IsValidToken)
                    {
                        this.currentTokenField.Clear();

                        InvalidEntry(this, new UserInterface.Controls.InvalidEntryEventArgs(touristBlock.Token.Name));
                    }
                    else
                        this.currentTokenField.DisplayToken = token;
                    return;
                }
                this.currentTokenField.Clear();
                touristBlock.PublishTokenFields(token);
                return;
            }
            
            // Any other token replaces the display token of currentTokenField, which must be set
            // at this point.
            currentTokenField.DisplayToken = token;
            return;
            
        }
        private void SetTokenSilent(TokenDisplayType token)
        {
            // Delegates to currentTokenField, which must be non-null.
            this.currentTokenField.SetTokenSilent(token);
        }

        private void SetCardNumber(TokenDisplayType token)
        {
            // Invalid cards are dropped without a message. A valid card fills the tourist card
            // field with the clear number, relaxes mandatory fields for that token, runs the
            // reader validation path and mirrors the number into the service block's card field.
            if (token.IsValidCard)
            {
                touristBlock.CardNumber.Text = token.ClearCardNumber;
                touristBlock.DisableMandatoryFields(token);
                // The form itself is passed as sender; the early return in
                // HandleValidCardOnUiThread applies only to a control named like the credit card
                // number field.
                OnCardValidated(this, new CardValidationEventArgs(token));
                serviceBlock.SetFieldValue(DisplayOptions.Field.CreditCardNumber.ToString(), token.ClearCardNumber, true);
            }
        }
        /// <summary>
        /// This event handler will be called if non program entry was made
        /// so it is either the cheque or a token
        /// </summary>
        private void kbeBarCode_KeyBoartEntryTriggered(object sender, KeyBoardTriggerEventArgs e)
        {
            // Scanner input is ignored during contingency issuing.
            if (touristBlock.IsContingencyIssuing)
            {
                return;
            }
            if (!object.Equals(e.Input, null))
            {
                switch (e.Type)
                {
                    case KeyBoardInputTypes.ChequeNo:
                        // A cheque number of exactly 22 characters only moves focus to the receipt
                        // number field; any other length is searched as a document identifier.
                        if (e.Input.ToString().Length == 22)
                        {
                            detailedAmountsBlock.ReceiptBlock.Controls["ReceiptNumber"].Focus();
                        }
                        else
                        {
                            SearchCheque(e.Input.ToString());
                        }
                        break;
                    // Tokens are accepted only while the tourist token field is enabled; other
                    // input types report an unsupported barcode.
                    case KeyBoardInputTypes.Token:
                        TokenDisplayType td = e.Input as TokenDisplayType;
                        if (!object.Equals(td, null))
                        {
                            if (touristBlock.TokenFieldEnabled)
                                SetToken(td);
                        }
                        break;
                    default:
                        State(UILocals.MsgBarcodeNotSupported);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns an TransactionSearchItem from a barcode string
        /// based on the document identifier
        /// </summary>
        /// <param name="docID">a barcode string</param>
        /// <returns>the TransactionSearchItem</returns>
        internal ITransactionSearchItem GetDetailedItemFromDocID(string docID)
        {
            ITransactionSearchItem item = new TransactionSearchItem();
            // One response group slot is allocated and left empty.
            item.ResponseGroups = new TransactionResponseGroup[1];
            // An empty docID returns an item with no identifier and no shop.
            if (docID.Length > 0)
            {
                // The identifier is parsed against the known shop list. It must be valid and
                // resolve to a shop, and outside an issuing center that shop must be the selected
                // one. Each failure throws DocumentIdException, which SearchCheque shows as status
                // text.
                UserInterface.Controls.DocIdItem docId = new DocIdItem(docID, GetShopList());
                if (!docId.IsValid)
                {
                    throw new DocumentIdException(this, UILocals.MsgDocIdInvalid);
                }
                if (docId.ShopData == null)
                {
                    throw new DocumentIdException(this, UILocals.MsgChequeWrongShop);
                }

                if (!this.IsIssuingCenter && SelectedShop.ShopCode != docId.ShopData.ShopCode)
                {
                    throw new DocumentIdException(this, UILocals.MsgChequeWrongShop);
                }

                item.NumericDocIdentifier = docID;
                item.ShopInformationI = docId.ShopData.GetShopInfo();
                // The matched shop also becomes SelectedShop, so at an issuing center the form
                // switches to the cheque's shop.
                SelectedShop = docId.ShopData;
            }
            return (item);
        }

        /// <summary>
        /// Makes a search against a database
        /// </summary>
        /// <param name="docID">a barcode string</param>
        private void SearchCheque(string docID)
        {
            try
            {
                this.WaitState(UILocals.StateSearch);
                // In Issue mode a scan searches for the cheque, and a hit moves the form to
                // ReIssue mode.
                if (printBehavior.Equals(PrintBehaviors.Issue))
                {
                    SearchResults searchResult = new SearchResults(this.OnSearchTransaktion1205(this.GetDetailedItemFromDocID(docID)));
                    if (searchResult.Count > 0)
                    {
                        this.ShowSingleSearchResult(searchResult);
                        printBehavior = PrintBehaviors.ReIssue;
                        this.UpdateButtons();
                        this.State();
                    }
                    else
                        //nothing found in search
                        State(UILocals.MsgSearchNothingFound);
                }
                // This check follows the Issue branch, which can only switch to ReIssue, so a
                // single scan never both searches and amends.
                if (printBehavior.Equals(PrintBehaviors.Amend))
                {
                    this.Amend(docID);
                    this.State();
                }
            }
            catch (DocumentIdException dex)
            {
                // Identifier problems only show a status message; other exceptions open the error
                // dialog.
                State(dex.Message);
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
                State();
            }
        }
        /// <summary>
        /// Eventhandler for closing the application
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (YNQuestion(UILocals.MsgQuestionCloseApplication))
                this.Close();
        }

        /// <summary>
        /// All texts come from UILocals, so the current UI culture decides the language.
        /// </summary>
        private void UpdateMenuItems()
        {
            //set menu items
            this.fileToolStripMenuItem.Text = UILocals.MenuFile;
            this.editToolStripMenuItem.Text = UILocals.MenuEdit;
            this.searchToolStripMenuItem.Text = UILocals.MenuSearch;
            this.helpToolStripMenuItem.Text = UILocals.MenuHelp;
            this.wizardToolStripMenuItem.Text = UILocals.MenuWizard;
            this.cmdVoidLastIssuedChequeToolStripMenuItem.Text = UILocals.MenuVoidLastIssuedCheque;
            this.cmdExit.Text = UILocals.cmdExit;
            this.cmdAbout.Text = UILocals.cmdAbout;
            this.cmdConfigure.Text = UILocals.cmdConfigure;
            UpdateMenuItem(this.cmdNewCheque, this.toolcmdNewCheque, UILocals.cmdNewCheque);
            UpdateMenuItem(this.cmdPrintCheque, this.toolcmdPrintCheque, UILocals.cmdPrintCheque);
            UpdateMenuItem(this.cmdEditCheque, this.toolcmdEditCheque, UILocals.cmdEditCheque);
            // The void-last-issued menu item is disabled here every time.
            this.cmdVoidLastIssuedChequeToolStripMenuItem.Enabled = false;
            // After a printed cheque the reprint menu item is enabled unless the last state was
            // Voided, while the toolbar reprint button stays enabled; otherwise both are synced
            // like the other commands.
            if (this.lastChequePrinted)
            {
                this.cmdReprintCheque.Enabled = !this.lastState.Equals(States.Voided);
                this.toolcmdReprintCheque.Enabled = true;
            }
            else
                UpdateMenuItem(this.cmdReprintCheque, this.toolcmdReprintCheque, UILocals.cmdReprintCheque);
            UpdateMenuItem(this.cmdVoidCheque, this.toolcmdVoidCheque, UILocals.cmdVoidCheque);
            UpdateMenuItem(this.cmdCustomerSearch, this.toolcmdCustomerSearch, UILocals.cmdCustomerSearch);
            UpdateMenuItem(this.cmdChequeSearch, this.toolcmdChequeSearch, UILocals.cmdChequeSearch);
            UpdateMenuItem(this.cmdPreviousCheque, this.toolcmdPreviousCheque, UILocals.cmdPrevCheque);
            UpdateMenuItem(this.cmdPreviousCustomer, this.toolcmdPreviousCustomer, UILocals.cmdPrevCustomer);
            UpdateMenuItem(this.cmdAmendCheque, this.toolcmdAmendCheque, UILocals.cmdAmendCheque);
            UpdateMenuItem(this.cmdWizardPrevious, this.btnPrevious, UILocals.cmdWizardPrevious);
            UpdateMenuItem(this.cmdWizardNext, this.btnNext, UILocals.cmdWizardNext);
            UpdateMenuItem(this.cmdWizardCancel, this.btnCancel, UILocals.cmdWizardCancel);
            UpdateMenuItem(cmdGripsMXReport, UILocals.cmdGripsMXReport);
            UpdateMenuItem(cmdCalculateRefund, this.toolcmdCalculateRefund, UILocals.cmdCalculateRefund);
            UpdateMenuItem(cmdDownloadConfig, UILocals.cmdDownloadConfig);
            UpdateMenuItem(cmdGetDeskConfig, UILocals.cmdGetDeskConfig);
            UpdateMenuItem(cmdGetGlobalConfig, UILocals.cmdGetGlobalConfig);
            UpdateMenuItem(cmdGetTred, UILocals.cmdGetTred);
            UpdateMenuItem(cmdGetBlockedCountries, UILocals.cmdGetBlockedCountries);

        }

        /// <summary>
        /// The button gets the text, SetMenuOptions configures the menu from it, and the button
        /// copies the menu's resulting Enabled so the two stay in step; the out value is discarded.
        /// </summary>
        private static void UpdateMenuItem(ToolStripMenuItem menu, Button cmdButton, string text)
        {
            cmdButton.Text = text;
            string re = string.Empty;
            SetMenuOptions(text, menu, out re);
            cmdButton.Enabled = menu.Enabled;
        }
        /// <summary>
        /// Overload for menu items that have no matching button.
        /// </summary>
        private static void UpdateMenuItem(ToolStripMenuItem menu, string text)
        {
            string re = string.Empty;
            SetMenuOptions(text, menu, out re);
        }
    }
}
