/*
 * Keeps the point-of-sale form's menus, toolbar and wizard buttons in step, loads cheque requests
 * into the form's blocks, moves focus on Enter, and runs the real-time refund totals. Each amount
 * change restarts TotalsTimer. Its tick calls CalculateTotals, which checks the entries, queues a
 * cheque request in totalRequest and starts bwTotals. That worker drains the queue through
 * OnGetTotals, and its completion handler writes the refund figures and re-enables the Next
 * button. The searchResult, lastRequest, uiOptions and printBehavior fields drive the command
 * states and the amend and consolidation requests. The shift field, kept current by the key
 * handlers, sets the direction in which Enter moves focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public partial class POSUI : Form
    {
        /// <summary>
        /// Sets the menu text and builds a tooltip suffix from the item's shortcut, with modifiers
        /// first in Control, Shift, Alt, Space order. Example: a shortcut of Control+P gives
        /// Keys.ToString() as "P, Control"; that splits into ["P","Control"], Control is taken
        /// first, then P is added, giving " (Control+P)".
        /// </summary>
        private static void SetMenuOptions(string text, ToolStripMenuItem menu, out string newKeyToolTip)
        {
            menu.Text = text;
            string str2 = menu.ShortcutKeys.ToString();
            var source = new List<string>();
            SortKey(str2, source);
            ICollection<string> destination = new List<string>();
            destination.Add(DisplayOptions.HotKeyType.Control.ToString());
            destination.Add(DisplayOptions.HotKeyType.Shift.ToString());
            destination.Add(DisplayOptions.HotKeyType.Alt.ToString());
            destination.Add(DisplayOptions.HotKeyType.Space.ToString());
            // Filled in the fixed modifier order, whatever order the Keys formatting produced.
            var list2 = new List<string>();
            foreach (string str3 in destination)
            {
                SortHotKeyCollection(source, list2, str3);
            }
            // Fewer entries than the source means some names are not modifiers, so they are
            // appended after the modifiers in their original order.
            if (list2.Count < source.Count)
            {
                AddRestHotkey(source, list2, destination);
            }
            int num = 1;
            newKeyToolTip = string.Empty;
            foreach (string str4 in list2)
            {
                newKeyToolTip = newKeyToolTip + str4;
                if (num < list2.Count)
                {
                    newKeyToolTip = newKeyToolTip + "+";
                }
                num++;
            }
            // A menu item with no shortcut formats as "None", which becomes " (None)" here and is
            // then replaced by an empty suffix.
            newKeyToolTip = " (" + newKeyToolTip + ")";
            if (newKeyToolTip == " (None)")
            {
                newKeyToolTip = string.Empty;
            }
        }

        /// <summary>
        /// Mirrors a menu item onto its toolbar button: the text, the shortcut suffix on the
        /// tooltip, and the enabled state.
        /// </summary>
        private static void UpdateMenuItem(ToolStripMenuItem menu, ToolStripItem cmdButton, string text)
        {
            cmdButton.Text = text;
            string newKeyToolTip = string.Empty;
            SetMenuOptions(text, menu, out newKeyToolTip);
            // The EndsWith check stops repeated calls from stacking the suffix. An empty suffix
            // always matches, so nothing is appended for items without a shortcut.
            if (!cmdButton.ToolTipText.EndsWith(newKeyToolTip))
            {
                cmdButton.ToolTipText += newKeyToolTip;
            }
            cmdButton.Enabled = menu.Enabled;
        }
        /// <summary>
        /// Appends, in source order, every key name that is not one of the known modifier names.
        /// </summary>
        private static void AddRestHotkey(IEnumerable<string> hotKeys, ICollection<string> newHotKeyCol, ICollection<string> hotKeyCol)
        {
            foreach (string str in hotKeys)
            {
                if (!hotKeyCol.Contains(str))
                {
                    newHotKeyCol.Add(str);
                }
            }
        }
        /// <summary>
        /// Adds hKeyType to the output at most once, and only if it occurs in the input; the break
        /// stops at the first match, so duplicates are not copied.
        /// </summary>
        private static void SortHotKeyCollection(IEnumerable<string> hotKeyCol, ICollection<string> newHotKeyCol, string hKeyType)
        {
            foreach (string str in hotKeyCol)
            {
                if (hKeyType != str)
                {
                    continue;
                }
                newHotKeyCol.Add(str);
                break;
            }
        }

        /// <summary>
        /// Splits the Keys flag text on commas and trims each part, so "P, Control" yields "P" and
        /// "Control".
        /// </summary>
        private static void SortKey(string key, ICollection<string> newKeys)
        {
            char[] separator = { ',' };
            string[] strings = key.Split(separator);
            foreach (string str in strings)
            {
                string item = str.Trim();
                newKeys.Add(item);
            }
        }
        /// <summary>
        /// Loads a whole request in order: tourist data first, because that also resets validation,
        /// then payment info, additional data and amounts. A null request leaves the form
        /// unchanged.
        /// </summary>
        private void LoadRequest(IChequeRequest chequerequest, bool basicAmounts)
        {
            if (!Equals(chequerequest, null))
            {
                LoadTouristData(chequerequest);
                serviceBlock.SetPaymentInfo(chequerequest.PaymentInfoI);
                serviceBlock.SetAdditionalData(chequerequest);
                LoadAmounts(chequerequest);
            }
        }
        public void UpdateContingencyTokenPrefixOnSaveConfig(string passPrefix)
        {
            currentTokenField.ContingencyIssuingOn(passPrefix);
        }
        // this method will be used by PosSimulator
        public void LoadToken(IChequeRequest chequerequest)
        {
            // Marks the load as simulator-driven when the request carries tourist info or at least
            // one amount line; CalledFromPosSimulator then controls update suppression on the
            // amounts block below.
            _calledFromPosSimulator = chequerequest.TouristInfoI != null
                                      || (!Equals(chequerequest.ChequeDetailsI, null) &&
                                          !Equals(chequerequest.ChequeDetailsI.AmountsI, null) &&
                                          chequerequest.ChequeDetailsI.AmountsI.Length > 0);
            // A supplied token is shown as already valid and filled, with its display type mapped
            // from the token type, and a customer search is started for it.
            if (!Equals(chequerequest.TouristInfoI, null) && !Equals(chequerequest.TouristInfoI.TokenI, null))
            {
                TokenDisplayType displayToken = new TokenDisplayType();
                displayToken.Token = chequerequest.TouristInfoI.TokenI;
                displayToken.IsValidCard = true;
                displayToken.IsValidToken = true;
                displayToken.IsFilled = true;
                displayToken.Type = TokenDisplayType.TypeMapper(displayToken.Token.TokenType);
                touristBlock.Token.DisplayToken = displayToken;
                SearchCustomer(displayToken);
            }

            detailedAmountsBlock.SurpressUpdate = CalledFromPosSimulator;
            LoadAmounts(chequerequest);
            detailedAmountsBlock.SurpressUpdate = CalledFromPosSimulator;
            serviceBlock.SetPaymentInfo(chequerequest.PaymentInfoI);
            // Calling the amount-changed handler directly, with null event args, refreshes the
            // refund figures and restarts the totals timer for the freshly loaded amounts.
            amountsBlock_AmountChanged(this, null);
            // Processes pending window messages so the loaded values are painted before control
            // returns to the caller.
            Application.DoEvents();
        }

        public void LoadAmounts(IChequeRequest chequerequest)
        {
            // With no amount lines, the current amounts blocks are left untouched rather than
            // cleared.
            if (!Equals(chequerequest.ChequeDetailsI, null) && !Equals(chequerequest.ChequeDetailsI.AmountsI, null) &&
                chequerequest.ChequeDetailsI.AmountsI.Length > 0)
            {
                nordicdetailedAmountsBlock.Clear();

                if (NordicBlock.FormIsLoadedNordic)
                {
                    nordicdetailedAmountsBlock.Clear();
                }
                else
                {
                    detailedAmountsBlock.Clear();
                }
              
                refundAmounts.Clear();
                // The nordicAmounts field picks the target block; only that block receives the new
                // lines.
                if (nordicAmounts)
                {
                    IDetailedAmounts[] nordicArray =
                        new IDetailedAmounts[chequerequest.ChequeDetailsI.AmountsI.Length];
                    int j = 0;
                    foreach (IAmounts nordicamount in chequerequest.ChequeDetailsI.AmountsI)
                    {
                        // Entries that are not DetailedAmounts become null slots in the array,
                        // because the as cast yields null for them.
                        nordicArray[j] = nordicamount as DetailedAmounts;
                        j++;
                    }
                    nordicdetailedAmountsBlock.N_SetNordicAmounts(nordicArray);

                    if (NordicBlock.FormIsLoadedNordic)
                    {
                        List<DetailedAmounts> masterDetailedAmountsLR = new List<DetailedAmounts>();
                        foreach (IAmounts amounts in chequerequest.ChequeDetailsI.AmountsI)
                        {
                            masterDetailedAmountsLR.Add(amounts as DetailedAmounts);
                        }
                        nordicdetailedAmountsBlock.DetailedAmounts = new DetailedAmountsList(masterDetailedAmountsLR);
                        nordicdetailedAmountsBlock.UpdateRowHeaders();
                    }
                }
                else
                {
                    List<DetailedAmounts> masterDetailedAmounts = new List<DetailedAmounts>();
                    foreach (IAmounts amounts in chequerequest.ChequeDetailsI.AmountsI)
                    {
                        masterDetailedAmounts.Add(amounts as DetailedAmounts);
                    }
                    detailedAmountsBlock.DetailedAmounts = new DetailedAmountsList(masterDetailedAmounts);
                    detailedAmountsBlock.UpdateRowHeaders();
                }

                // The card number is copied into the tourist block only when its card field is
                // enabled and the request carries a credit card.
                if (touristBlock.CCFieldEnabled && !Equals(chequerequest.PaymentInfoI, null) &&
                    !Equals(chequerequest.PaymentInfoI.CreditCardI, null))
                {
                    touristBlock.SetFieldValue(DisplayOptions.Field.CardNumber.ToString(),
                                               chequerequest.PaymentInfoI.CreditCardI.CreditCardNumber, true);
                }
            }
        }
        /// <summary>
        /// Validation is reset even for a null request; the tourist details are then copied to both
        /// the tourist and service blocks.
        /// </summary>
        private void LoadTouristData(IChequeRequest chequerequest)
        {
            ResetValidation();
            if (!Equals(chequerequest, null))
            {
                touristBlock.TouristDetails = chequerequest.TouristInfoI;
                serviceBlock.SetTouristDetails(chequerequest.TouristInfoI);
            }
        }

        /// <summary>
        /// Recomputes the cheque command states from uiOptions, printBehavior, the search results
        /// and the last request. Later steps override earlier ones: a voided search result disables
        /// print, edit and void, and a stored last request decides the previous, reprint and
        /// void-last commands.
        /// </summary>
        private void UpdateButtons()
        {
            try
            {
                // Void and reprint need exactly one search result, while edit accepts one or more
                // selected results.
                bool bIsValidSearchresult = !Equals(searchResult, null) && searchResult.Count.Equals(1);
                bool rowIsSelected = !(Equals(searchResult, null)) && searchResult.Count > 0;
                if (!Equals(uiOptions, null))
                {
                    cmdReprintCheque.Enabled = lastChequePrinted;
                    cmdPreviousCheque.Enabled = false;
                    cmdPreviousCustomer.Enabled = false;
                    switch (printBehavior)
                    {
                        // Amend allows print and edit, ReIssue also allows void, and Consolidate
                        // and any other behavior allow print only.
                        case PrintBehaviors.Amend:
                            cmdPrintCheque.Enabled = true;
                            cmdEditCheque.Enabled = true;
                            cmdVoidCheque.Enabled = false;
                            break;
                        case PrintBehaviors.ReIssue:
                            cmdPrintCheque.Enabled = true;
                            cmdEditCheque.Enabled = true;
                            cmdVoidCheque.Enabled = true;
                            break;
                        case PrintBehaviors.Consolidate:
                            cmdPrintCheque.Enabled = true;
                            cmdEditCheque.Enabled = false;
                            cmdVoidCheque.Enabled = false;
                            break;
                        default:
                            cmdPrintCheque.Enabled = true;
                            cmdEditCheque.Enabled = false;
                            cmdVoidCheque.Enabled = false;
                            break;
                    }
                    if (SearchResultIsVoided())
                    {
                        cmdPrintCheque.Enabled = false;
                        cmdEditCheque.Enabled = false;
                        cmdVoidCheque.Enabled = false;
                    }
                    if (lastRequest.ChequeRequest != null)
                    {
                        cmdPreviousCheque.Enabled = !Equals(lastRequest.ChequeRequest.ChequeDetailsI, null);
                        cmdPreviousCustomer.Enabled = !Equals(lastRequest.ChequeRequest.ChequeDetailsI, null);
                        // Reprint and void-last need the last request to have cheque details and
                        // not to be voided; void-last also needs DisplayVoidLastIssuedCheque to be
                        // set in the options.
                        cmdReprintCheque.Enabled = !Equals(lastRequest.ChequeRequest.ChequeDetailsI, null) &&
                                                   lastRequest.Status != States.Voided;
                        cmdVoidLastIssuedChequeToolStripMenuItem.Enabled =
                            !Equals(lastRequest.ChequeRequest.ChequeDetailsI, null) &&
                            lastRequest.Status != States.Voided && uiOptions.DisplayVoidLastIssuedCheque;
                    }
                }
                else
                {
                    cmdVoidCheque.Enabled = bIsValidSearchresult;
                    cmdEditCheque.Enabled = rowIsSelected;
                    cmdReprintCheque.Enabled = bIsValidSearchresult && lastRequest.Status != States.Voided;
                    // This branch runs only when uiOptions is null; DisplayVoidLastIssuedCheque then
                    // keeps its default (true), so it does not restrict the command.
                    cmdVoidLastIssuedChequeToolStripMenuItem.Enabled = bIsValidSearchresult &&
                                                                       lastRequest.Status != States.Voided &&
                                                                       (Equals(uiOptions, null) || uiOptions.DisplayVoidLastIssuedCheque);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // The bare throw passes the exception on with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// True when any non-null search result has a status starting with "Voided"; a null list,
        /// or an exception while scanning, gives false.
        /// </summary>
        private bool SearchResultIsVoided()
        {
            try
            {
                if (searchResult != null)
                {
                    foreach (var tmpsearchresult in searchResult)
                    {
                        if (!Equals(tmpsearchresult, null) && !string.IsNullOrEmpty(tmpsearchresult.Status) &&
                            tmpsearchresult.Status.StartsWith("Voided"))
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return false;
        }

        /// <summary>
        /// Fills the country lists and favorites on all blocks and the token country picker from
        /// DeskInfo.Countries. The purchase date falls back to today only while it is still
        /// DateTime.MinValue, so a date that is already set is kept.
        /// </summary>
        private void InitUI(IShopData shopData)
        {
            SetCaption(shopData.ShopName1);
            touristBlock.Countries = DeskInfo.Countries;
            touristBlock.PassPortIssuingCountries = DeskInfo.Countries;
            if (serviceBlock.PurchaseDateTime.Equals(DateTime.MinValue))
            {
                serviceBlock.PurchaseDateTime = DateTime.Today;
            }

            TokenInputCountryPicker.SetCountries(DeskInfo.Countries, countryFavorits);
            touristBlock.SetFavoritCountries(countryFavorits);
            serviceBlock.SetFavoritCountries(countryFavorits);
        }

        private void SetCaption(string shopInfo)
        {
            AssemblyInfo entryAssemblyInfo = new AssemblyInfo(Assembly.GetEntryAssembly());
            string[] info = new string[3] { "GRIPS!now", entryAssemblyInfo.Version, shopInfo };
            // The localized caption format receives the product name, the entry assembly version
            // and the shop name as arguments 0, 1 and 2.
            Text = string.Format(UILocals.PosCaption, info);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox abb = new AboutBox(connectionInfo);
            abb.ShowDialog();
        }
        /// <summary>
        /// Records the Shift state for KeyPress. On Enter in a control whose runtime type is
        /// exactly ComboBox, it moves focus here and sets SuppressKeyPress, so KeyPress is not
        /// raised and focus does not move twice.
        /// </summary>
        private void POSUI_KeyDown(object sender, KeyEventArgs e)
        {
            shift = e.Shift;
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                var ctrl = GetActiveControl(ActiveControl);
                if (!Equals(ctrl, null))
                {
                    if (ctrl.GetType().Name.Equals("ComboBox"))
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        SelectNextControl(!e.Shift);
                    }
                }
            }
        }

        /// <summary>
        /// Moves focus along the tab order using only tab stops, through nested children and
        /// without wrapping. At the end of the order, it instead clicks the wizard Next command in
        /// wizard style, or the print command when btnNext is enabled.
        /// </summary>
        private void SelectNextControl(bool forward)
        {
            Control ctrl = GetActiveControl(ActiveControl);
            if (!Equals(ctrl, null))
            {
                if (!SelectNextControl(ctrl, forward, true, true, false))
                {
                    if (useWizardStyle)
                    {
                        cmdWizardNext.PerformClick();
                    }
                    else if (btnNext.Enabled)
                    {
                        cmdPrintCheque.PerformClick();
                    }
                }
                // If focus has landed on a block container, focus goes into its first control; a
                // block with nothing to select is skipped by recursing forward.
                ctrl = GetActiveControl(ActiveControl);
                var blockControl = ctrl as TalviTia.GripsNow.UserInterface.Controls.BlockControlBase;
                if (!Equals(blockControl, null))
                {
                    if (! blockControl.SelectFirstControl()) 
                    {
                        SelectNextControl(true);
                    }
                }
            }
            else
            {
                if (useWizardStyle)
                {
                    cmdWizardNext.PerformClick();
                    return;
                }
                if (btnNext.Enabled)
                {
                    cmdPrintCheque.PerformClick();
                }
            }
        }
        /// <summary>
        /// Follows the ActiveControl chain down through nested containers to the innermost focused
        /// control. A non-container, including null, is returned as given.
        /// </summary>
        internal static Control GetActiveControl(Control ctrl)
        {
            var container = ctrl as IContainerControl;
            if (container != null && !Equals(container.ActiveControl, null))
            {
                return GetActiveControl(container.ActiveControl);
            }
            return ctrl;
        }


        /// <summary>
        /// Builds a consolidation request from the selected service, shop and card plus one
        /// document ID and transaction ID per search result. With no search results, an empty
        /// request is returned.
        /// </summary>
        private IConsolidationRequest GetConsolidatRequest()
        {
            IConsolidationRequest request = new ConsolidationRequest();
            if (!Equals(searchResult, null))
            {
                if (!Equals(serviceBlock.SelectedService, null))
                {
                    request.NewServiceID = serviceBlock.SelectedService.ServiceID;
                }
                if (!Equals(serviceBlock.SelectedShop, null))
                {
                    request.ShopI = serviceBlock.SelectedShop.GetShopInfo();
                }

                // The card is attached only when it has a card number; an empty number leaves
                // CreditCardI unset.
                if (!string.IsNullOrEmpty(serviceBlock.CreditCardInfo.CreditCardNumber))
                {
                    request.CreditCardI = serviceBlock.CreditCardInfo;
                }

                // The two arrays are parallel: index i in each refers to the same search result.
                request.NumericDocIDs = new string[searchResult.Count];
                request.TransactionIDs = new long[searchResult.Count];
                int i = 0;
                foreach (SearchResult result in searchResult)
                {
                    request.NumericDocIDs[i] = result.NumericDocIdentifier;
                    request.TransactionIDs[i] = result.TransactionID;
                    i++;
                }
            }
            return request;
        }
        /// <summary>
        /// Builds an amend request around the last issued cheque request, plus the IDs of every
        /// search result.
        /// </summary>
        private IAmendRequest GetAmendRequest()
        {
            IAmendRequest request = new AmendRequest();
            if (!Equals(searchResult, null))
            {
                request.ChequeRequestI = lastRequest.ChequeRequest;
                // For shop country code 410 with the first shop name, a 24-character receipt
                // number is split: the first 8 characters are parsed as yyyyMMdd into ReceiptDate,
                // and the remaining 16 become the receipt number. Other lengths are left as they
                // are, and a prefix that is not a valid date makes ParseExact throw.
                if (request.ChequeRequestI.ShopInfoI.ShopCountryCode == 410 && (krShopName == "Obrora"))
                {
                    foreach (DetailedAmounts amounts in request.ChequeRequestI.ChequeDetailsI.AmountsI)
                    {
                        string receiptNum = string.Empty;
                        if (amounts.ReceiptNumber.Length == 24)
                        {
                            receiptNum = amounts.ReceiptNumber.Substring(8);
                            string receiptDate = amounts.ReceiptNumber.Substring(0, 8);
                            amounts.ReceiptDate = DateTime.ParseExact(receiptDate, "yyyyMMdd", CultureInfo.InvariantCulture);
                            amounts.ReceiptNumber = receiptNum;
                        }
                    }
                }
                else if (lastRequest.ChequeRequest.ShopInfoI.ShopCountryCode == 410 && (krShopName == "Zenverel"))
                {
                    foreach (DetailedAmounts amounts in request.ChequeRequestI.ChequeDetailsI.AmountsI)
                    {
                        string receiptNum = string.Empty;
                        if (amounts.ReceiptNumber.Length == 22)
                        {
                            receiptNum = amounts.ReceiptNumber.Substring(0, 2) + amounts.ReceiptNumber.Substring(8);
                            string receiptDate = amounts.ReceiptNumber.Substring(2, 6);
                            amounts.ReceiptDate = DateTime.ParseExact(receiptDate, "yyMMdd", CultureInfo.InvariantCulture);
                            amounts.ReceiptNumber = receiptNum;
                        }
                    }
                }

                request.NumericDocIDs = new string[searchResult.Count];
                request.TransactionIDs = new long[searchResult.Count];
                int i = 0;
                foreach (SearchResult result in searchResult)
                {
                    request.NumericDocIDs[i] = result.NumericDocIdentifier;
                    request.TransactionIDs[i] = result.TransactionID;
                    i++;
                }
            }
            return request;
        }

        /// <summary>
        /// EnabledChanged handler for menu commands. The command bar configuration can force a
        /// command off; otherwise the menu's own state is copied to its toolbar twin and, for the
        /// wizard cancel and previous commands, to the matching form buttons.
        /// </summary>
        private void UpdateCmd_EnabledChanged(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;
            if (!Equals(menu, null))
            {
                bool isDisabled = !uiOptions.CommandBarCollection.GetEnabledState(menu);
                if (isDisabled)
                {
                    // Setting Enabled raises EnabledChanged again. Checking first means the
                    // re-entrant call finds the item already disabled and goes no further.
                    if (menu.Enabled)
                    {
                        menu.Enabled = false;
                    }
                }

                ToolStripItem button = GetToolStripItem(menu);
                if (!Equals(button, null))
                {
                    if (isDisabled)
                    {
                        if (button.Enabled)
                        {
                            button.Enabled = false;
                        }
                    }
                    else
                    {
                        button.Enabled = menu.Enabled;
                    }
                }

                if (menu.Name.Equals(DisplayOptions.Command.cmdWizardCancel.ToString()))
                {
                    if (isDisabled)
                    {
                        if (btnCancel.Enabled)
                        {
                            btnCancel.Enabled = false;
                        }
                    }
                    else
                    {
                        btnCancel.Enabled = menu.Enabled;
                    }
                }
                if (menu.Name.Equals(DisplayOptions.Command.cmdWizardPrevious.ToString()))
                {
                    if (isDisabled)
                    {
                        if (btnPrevious.Enabled)
                        {
                            btnPrevious.Enabled = false;
                        }
                    }
                    else
                    {
                        btnPrevious.Enabled = menu.Enabled;
                    }
                }
                // The Next button is re-evaluated on every command change, since its state depends
                // on the print and wizard-next commands.
                NextButtonEnabled(true);
            }
        }
        /// <summary>
        /// Finds the toolbar item named "tool" plus the menu name, so menu cmdPrintCheque maps to
        /// toolcmdPrintCheque. Returns null when there is none.
        /// </summary>
        private ToolStripItem GetToolStripItem(ToolStripMenuItem tsmi)
        {
            if (tsmi != null)
            {
                string key = "tool" + tsmi.Name;
                if (ToolBar.Items.ContainsKey(key))
                {
                    return ToolBar.Items[key];
                }
            }
            return null;
        }
        /// <summary>
        /// Hides the table layout and makes the given control the only child of MainPanel, filling
        /// it.
        /// </summary>
        private void LoadWizardStyle(Control c)
        {
            tlpUI.Visible = false;
            c.Dock = DockStyle.Fill;
            MainPanel.Controls.Clear();
            MainPanel.Controls.Add(c);
        }

        private void configureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnChangeConfiguration();
        }
        /// <summary>
        /// The VAT-off calculation runs first so the request built next reflects it. The refund
        /// details are then fetched at once; on any failure the previous figures stay.
        /// </summary>
        private void amountsBlock_AmountChanged(object sender, EventArgs e)
        {
            if (serviceBlock.IsVATOff) 
            {
                CalcVatOff();
            }

            try
            {
                refundAmounts.RefundDetails = OnGetClientAmounts(GetChequeRequest()).RefundI;
            }
            catch
            {
            }

            if (uiOptions.DoRealTimeCalculation)
            {
                // Stop followed by Start restarts the countdown, so each change postpones the
                // server totals until edits pause for a full interval.
                TotalsTimer.Stop();
                TotalsTimer.Start();
            }
        }
        /// <summary>
        /// Puts receipt search results into whichever amounts block is loaded, then returns the
        /// same array to the caller.
        /// </summary>
        private DetailedAmounts[] amountsBlock_ReceiptSearchRequest(object sender, POSServerInvokeEventArgs e)
        {
            DetailedAmounts[] amounts = OnGetReceiptSearchResult(e);
            if (NordicBlock.FormIsLoadedNordic)
            {
                nordicdetailedAmountsBlock.AddReceiptBlockSearchResults(amounts);
            }
            else
            {
                detailedAmountsBlock.AddReceiptBlockSearchResults(amounts);
            }

            return amounts;
        }

        /// <summary>
        /// Sums each amount line per VAT rate and reports whether any rate total is zero or below.
        /// A null request, details or amount list also counts as true. Each line adds its gross
        /// amount if non-zero, else its net, else its VAT amount. Example: lines at rate 24 with
        /// gross 100 and gross −150 sum to −50, giving true. An empty list gives false.
        /// </summary>
        private static bool hasNegativeTotalsPerVAT(IChequeRequest req)
        {
            bool retVal = false;    
            Dictionary<decimal, decimal> VATRateTotals = new Dictionary<decimal, decimal>();
          
            if (!Equals(req, null) && !Equals(req.ChequeDetailsI, null) && !Equals(req.ChequeDetailsI.AmountsI, null))
            {
                // walk through detailed amounts and sum up the receipts per tax rate 
                foreach (IAmounts a in req.ChequeDetailsI.AmountsI)
                {
                    if (!Equals(a, null))
                    {
                        if (VATRateTotals.ContainsKey(a.VATRate))
                        {
                            decimal prevValue = 0;
                            decimal newValue = 0;
                            if (a.GrossAmount != 0)
                            {
                                VATRateTotals.TryGetValue(a.VATRate, out prevValue);
                                newValue = prevValue + a.GrossAmount;

                                // Remove followed by Add replaces the stored total for the rate
                                // with the new sum.
                                VATRateTotals.Remove(a.VATRate);
                                VATRateTotals.Add(a.VATRate, newValue);
                            }
                            else if (a.NetAmount != 0)
                            {
                                VATRateTotals.TryGetValue(a.VATRate, out prevValue);
                                newValue = prevValue + a.NetAmount;

                                VATRateTotals.Remove(a.VATRate);
                                VATRateTotals.Add(a.VATRate, newValue);
                            }
                            else if (a.VATAmount != 0)
                            {
                                VATRateTotals.TryGetValue(a.VATRate, out prevValue);
                                newValue = prevValue + a.VATAmount;

                                VATRateTotals.Remove(a.VATRate);
                                VATRateTotals.Add(a.VATRate, newValue);
                            }
                        }

                        else
                        {
                            // A line whose three amounts are all zero adds nothing, and if it is
                            // the first line at its rate, no entry for that rate is created.
                            if (a.GrossAmount != 0)
                            {
                                VATRateTotals.Add(a.VATRate, a.GrossAmount);
                            }
                            else if (a.NetAmount != 0)
                            {
                                VATRateTotals.Add(a.VATRate, a.NetAmount);
                            }
                            else if (a.VATAmount != 0)
                            {
                                VATRateTotals.Add(a.VATRate, a.VATAmount);
                            }
                        }
                    }
                }

                decimal totAmount;
                {
                    var itemsToRemove = new List<decimal>();
                    foreach (decimal key in VATRateTotals.Keys)
                    {   // determine if we have any entry <= 0 in relevant keyValue Pairs
                        totAmount = 0;
                        VATRateTotals.TryGetValue(key, out totAmount);
                        // Zero counts as invalid as well as negative totals.
                        if (totAmount <= 0)
                        {
                            itemsToRemove.Add(key);
                            retVal = true;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return retVal;
        }

        /// <summary>
        /// Runs on the worker thread. It drains totalRequest, so requests queued while it runs are
        /// handled in the same pass, but e.Result keeps only the last response. Cancellation is
        /// checked before starting and after each call, and an exception is handed to the
        /// completion handler as the result.
        /// </summary>
        private void bwTotals_DoWork(object sender, DoWorkEventArgs e)
        {
            TotalsTimer.Stop();
            try
            {
                if (bwTotals.CancellationPending || e.Cancel)
                {
                    e.Cancel = true;
                    e.Result = null;
                    return;
                }
                while (totalRequest.Count > 0)
                {
                    State(UILocals.StateRealTimeCalc);

                    e.Result = OnGetTotals(totalRequest.Dequeue());
                    if (bwTotals.CancellationPending || e.Cancel)
                    {
                        e.Cancel = true;
                        e.Result = null;
                        break;
                    }
                    State(UILocals.StateReady);
                }
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// btnNext acts either as the finish (print) command or as wizard next, depending on its
        /// text. If the command bar disables that command, the button is off whatever trySet says.
        /// </summary>
        private void NextButtonEnabled(bool trySet)
        {
            if (btnNext.Text.Equals(UILocals.cmdWizardFinish))
            {
                if (!uiOptions.CommandBarCollection.GetEnabledState(cmdPrintCheque))
                {
                    btnNext.Enabled = false;    
                    return;
                }
                btnNext.Enabled =  trySet;
            }
            else
            {
                if (!uiOptions.CommandBarCollection.GetEnabledState(cmdWizardNext))
                {
                    btnNext.Enabled = false;    
                    return;
                }
                btnNext.Enabled = trySet;
            }
        }

        /// <summary>
        /// Reads the worker result: an exception sets the status message, and a cheque updates the
        /// refund figures. With VAT off the real-time values are always applied; otherwise only a
        /// non-null refund replaces the details. A null result resets the status.
        /// </summary>
        private void bwTotals_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Cancelled || bwTotals.CancellationPending)
                {
                    return;
                }
                if (!Equals(e.Result, null))
                {
                    //read errormsg
                    var error_msg = e.Result as Exception;
                    if (!Equals(error_msg, null))
                    {
                        State(error_msg.Message);
                    }
                    var data = e.Result as ICheque;
                    if ((!Equals(data, null)) && (!e.Cancelled))
                    {
                        if (serviceBlock.IsVATOff)
                        {
                            refundAmounts.SetRealTimeCalcValues(data.RefundI);
                        }
                        else if (!Equals(data.RefundI, null)) 
                        {
                            refundAmounts.RefundDetails = data.RefundI;
                        }
                    }
                }
                else
                {
                    State();
                }
                // Requests still queued after the worker finished start a new run, so no queued
                // request is left waiting.
                if (totalRequest.Count > 0 && !bwTotals.IsBusy)
                {
                    bwTotals.RunWorkerAsync();
                }

                NextButtonEnabled(!bwTotals.IsBusy);
                // Focus goes back to the Next button if it was focused when CalculateTotals queued
                // the request; the flag is then cleared for the next calculation.
                if (printBtnSelected)
                {
                    if (btnNext.CanFocus)
                    {
                        btnNext.Focus();
                    }
                    if (btnNext.CanSelect)
                    {
                        btnNext.Select();
                    }
                }
                printBtnSelected = false;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Enter moves focus forward, or backward while Shift is held, unless the barcode entry
        /// reports IsTriggerString.
        /// </summary>
        private void POSUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('\r') && !kbeBarCode.IsTriggerString)
            {
                SelectNextControl(!shift);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Disconnects the card reader and detaches the reader and barcode handlers, then ends the
        /// process with exit code 0. Closing always ends in Environment.Exit, even after an
        /// exception here, so it is never cancelled.
        /// </summary>
        private void POSUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!Equals(ccreader, null))
                {
                    ccreader.Disconnect();
                    ccreader.CreditCardInserted -= ccreader_CreditCardInserted;
                }

                kbeBarCode.CreditCardInserted -= ccreader_CreditCardInserted;
                kbeBarCode.KeyBoartEntryTriggered -= kbeBarCode_KeyBoartEntryTriggered;
                kbeBarCode.InvalidKeyBoardEntryTriggered -= kbeBarCode_InvalidKeyBoardEntryTriggered;
                Application.DoEvents();

            }
            catch (Exception ex)
            {
                ex.ToString();
                ccreader = null;
            }
            Environment.Exit(0);
        }

        private void TotalsTimer_Tick(object sender, EventArgs e)
        {
            // Timer-driven runs report errors in the status line, not in message boxes.
            CalculateTotals(false);
        }

        /// <summary>
        /// Checks the entries and the availability of luxury and standard services, then queues a
        /// totals request for the background worker. Each failed check returns before
        /// TotalsTimer.Stop, and the final Next button update is skipped.
        /// </summary>
        private void CalculateTotals(bool errorsAsMessageBox)
        {
            if (!detailedAmountsBlock.EntriesValid())
            {
                return;
            }
            
            if (detailedAmountsBlock.ContainsLuxuryGoods && !serviceBlock.SelectLuxuryService())
            {
                if (errorsAsMessageBox)
                {
                    ErrorMsg.Show(new
                        ApplicationException(
                        UILocals.ExNoLuxuryAvailable));
                    return;
                }
                else
                {
                    State(UILocals.ExNoLuxuryAvailable);
                    return;
                }
            }
            if (detailedAmountsBlock.ContainsStandardGoods && !serviceBlock.SelectStandardService())
            {
                if (errorsAsMessageBox)
                {
                    ErrorMsg.Show(new
                        ApplicationException(
                        UILocals.ExNoStandardAvailable));
                    return;
                }
                else
                {
                    State(UILocals.ExNoStandardAvailable);
                    return;
                }
            }
            TotalsTimer.Stop();
            var control = GetActiveControl(ActiveControl);
            // Remembers whether btnNext was focused so the completion handler can put focus back
            // there.
            printBtnSelected = !Equals(control, null) && control.Equals(btnNext);
            try
            {
                TalviTia.GripsNow.Interfaces.Data.IChequeRequest request = GetChequeRequest();
                refundAmounts.SetMinMaxFeeToolTip(serviceBlock.IsVATOff); 

                // A null request or null details also lands in this branch, so the AmountsI length
                // check below only ever sees non-null details.
                if (hasNegativeTotalsPerVAT(request))
                {
                    refundAmounts.Clear();
                    refundAmounts.SetToolTipText(UILocals.ExInvalidAmountsSpecified);
                }
                else if (request.ChequeDetailsI.AmountsI.Length > 0)
                {
                    totalRequest.Enqueue(request);
                    // When the worker is already busy, its DoWork loop picks up the newly queued
                    // request.
                    if (bwTotals.IsBusy == false)
                    {
                        bwTotals.RunWorkerAsync();
                    }
                }
                else
                {
                    refundAmounts.Clear();
                }
            }
            catch(Exception ex) 
            { 
                ex.ToString(); 
            }
            finally
            {
                // A pending isDisabled flag disables the blocks once and is cleared, whether or
                // not queuing succeeded.
                if (isDisabled)
                {
                    DisableBlocks(true);
                }
                isDisabled = false;
            }
            NextButtonEnabled(!bwTotals.IsBusy);
        }

        private void POSUI_KeyUp(object sender, KeyEventArgs e)
        {
            shift = e.Shift;
        }
        /// <summary>
        /// Resumes the form panel layout, clears the startup flag, sends the overlay to the back
        /// and closes the splash window; the card readers are started last.
        /// </summary>
        private void POSUI_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            FormPanel.ResumeLayout();
            startup = false;
            Application.DoEvents();
            OverLayPanel.SendToBack();

            //close splashwindow
            Splasher.Close();
            //start readers
            StartMsr();
        }

        private void toolStripTextBoxNumericDocId_DoubleClick(object sender, EventArgs e)
        {
            if (!Equals(e, null))
            {
                toolStripTextBoxNumericDocId.ToString();
            }
        }
        /// <summary>
        /// Opens the reports URL through Process.Start. Any failure is rethrown as an
        /// ArgumentException carrying the localized ErrGripsMXReportArgument message.
        /// </summary>
        private void gripsMXReportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(GripsMXReportsUrl);             
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw new ArgumentException(UILocals.ErrGripsMXReportArgument);
            }
        }      
    }
}
