/*
 * Handles the form's command buttons for tax-free cheques: print, amend, reprint, void, search,
 * edit, previous cheque and wizard steps. Most handlers show a status with WaitState, stop the
 * totals timer, show a Splasher loading form, pass the work to an event handler whose results are
 * read back, reset the form and call State(). The printBehavior field decides what the print
 * command does, and the amend, search, edit, previous-cheque and print-result code sets it.
 * lastRequest holds the latest request and its status, lastSuccessfulRequest the last one that got
 * through printing, and currentTokenField the active token input.
 */
#region

using System;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Input;

#endregion

namespace TalviTia.GripsNow.UserInterface
{
    public partial class POSUI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Validates the form, then carries out whatever printBehavior calls for. A failed
        /// validation rolls lastRequest.ChequeRequest back to lastSuccessfulRequest's request.
        /// Success runs the behaviour's handler, the invoice number step, the print result dialog
        /// and a form reset.
        /// </summary>
        private void cmdPrintCheque_Click(object sender, System.EventArgs e)
        {
            // Disabled so a second click cannot start another print while this one runs; the
            // finally block re-enables it on every path, including validation failure and
            // exceptions.
            cmdPrintCheque.Enabled = false;

            WaitState(UILocals.StateCheck);

            var amountCheck = true;
            var reReload = false;
            // Commits any cell still being edited in whichever amounts grid is active, Nordic or
            // standard, so that GetChequeRequest below reads the edited value rather than the one
            // before the edit.
            if (NordicBlock.FormIsLoadedNordic)
            {
                nordicdetailedAmountsBlock.ValidateCurrentCell();
                nordicdetailedAmountsBlock.Grid.EndEdit();
            }
            else
            {
                detailedAmountsBlock.ValidateCurrentCell();
                detailedAmountsBlock.Grid.EndEdit();
            }

            if (serviceBlock.IsVATOff)
            {
                refundAmounts.CheckFee();
            }

            try
            {
                // The splash resource key is "load" followed by the enum name, so
                // PrintBehaviors.Amend looks up "loadAmend".
                Splasher.Status = UILocals.ResourceManager.GetString(string.Format("load{0}", printBehavior));
                TouristBlock.PrintBehaviorIsReIssue = printBehavior;
                Select(true, true);
                Application.DoEvents();

                // The request is built here so the negative-total check and TouristCountryValid
                // can inspect it. amountCheck keeps the negative-total outcome for the combined
                // condition below.
                lastRequest.ChequeRequest = GetChequeRequest();
                // Check for negative total amounts per VAT value
                if (hasNegativeTotalsPerVAT(lastRequest.ChequeRequest))
                {
                    MessageBox.Show(UILocals.ExInvalidAmountsSpecified,
                        UILocals.MsgCaptionWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    amountCheck = false;
                }

                // All four checks must pass: the block entries, cdv with GetFieldValue as its
                // field lookup, the tourist country and the amount check. Because &&
                // short-circuits, later checks are skipped once one fails.
                if (EntriesValid() && cdv.IsValid(
                    GetFieldValue) && TouristCountryValid(
                        lastRequest.ChequeRequest) && amountCheck != false)
                {
                    // The request is built a second time after validation, and this fresh copy is
                    // the one passed on to the handlers.
                    lastRequest.ChequeRequest = GetChequeRequest();

                    // reReload is only set on this path, so State() runs after the finally block
                    // only when the print flow was entered and not after a validation failure.
                    reReload = true;


                    // Pending total requests are dropped and the totals timer is stopped before
                    // any handler runs.
                    totalRequest.Clear();
                    TotalsTimer.Stop();

                    Splasher.Show(typeof(LoadingForm), this);
                    // Voiding only updates the splash text here. Amend, consolidate and reissue
                    // each call their own handler. Every other behaviour goes to the issue handler
                    // IssueRenderedChequeRequest.
                    switch (printBehavior)
                    {
                        case PrintBehaviors.Voiding:
                            Splasher.Status = UILocals.ResourceManager.GetString(string.Format("load{0}", printBehavior));
                            break;
                        case PrintBehaviors.Amend:
                            WaitState(UILocals.StateAmend);

                            // OnAmendCheque receives the amend request and lastRequest is then
                            // marked Amended. The confirmation below uses lastNumericDocIdentifier
                            // as it stands after that call.
                            OnAmendCheque(GetAmendRequest());
                            lastRequest.Status = States.Amended;
                            // This confirmation condition recurs in each branch: VAT off, a
                            // selected shop and a non-empty document identifier. A missing shop or
                            // an empty identifier skips ConfirmationRequest without notice.
                            if (serviceBlock.IsVATOff && (!Equals(serviceBlock.SelectedShop, null)
                                && !string.IsNullOrEmpty(lastNumericDocIdentifier)))
                            {
                                var ncea = new ConfirmationEventArgs(
                                    lastNumericDocIdentifier, serviceBlock.SelectedShop.GetShopInfo());
                                ConfirmationRequest(this, ncea);
                            }

                            break;
                        case PrintBehaviors.Consolidate:
                            WaitState(UILocals.StateConsolidate);

                            // Consolidation follows the amend pattern: its own request and
                            // handler, then the status Consolidated and the same optional
                            // confirmation.
                            OnConsolidate(GetConsolidatRequest());
                            lastRequest.Status = States.Consolidated;
                            if (serviceBlock.IsVATOff && (!Equals(serviceBlock.SelectedShop, null)
                                && !string.IsNullOrEmpty(lastNumericDocIdentifier)))
                            {
                                var cncea = new ConfirmationEventArgs(
                                    lastNumericDocIdentifier, serviceBlock.SelectedShop.GetShopInfo());
                                ConfirmationRequest(this, cncea);
                            }

                            break;
                        case PrintBehaviors.ReIssue:
                            // ServiceBlock.PrintBehaviorIsReIssue is set here in the same way
                            // TouristBlock.PrintBehaviorIsReIssue was at the start of the method.
                            ServiceBlock.PrintBehaviorIsReIssue = printBehavior;

                            // If no handler is subscribed to ReissueRenderedChequeRequest, a reissue does nothing. The flow
                            // still continues to the result dialog and the form reset.
                            if (!Equals(ReissueRenderedChequeRequest, null))
                            {
                                WaitState(UILocals.StatePrint);

                                var reir = new ReissueRequestEventArgs(GetReIssueRequest());
                                ReissueRenderedChequeRequest(this, reir);

                                // The handler fills reir. lastRequest takes the identifier from
                                // the reissue request, while lastNumericDocIdentifier and the
                                // confirmation use ReissuedDIC, so the two fields can hold
                                // different values after a reissue.
                                lastRequest.NumericDocIdentifier = reir.ReissueRequest.NumericDocIdentifier;
                                lastNumericDocIdentifier = reir.ReissuedDIC;
                                lastRequest.Status = States.ReIssued;
                                if (serviceBlock.IsVATOff && (!Equals(serviceBlock.SelectedShop, null)
                                    && !string.IsNullOrEmpty(reir.ReissuedDIC)))
                                {
                                    var cncea = new ConfirmationEventArgs(
                                        reir.ReissuedDIC, serviceBlock.SelectedShop.GetShopInfo());
                                    ConfirmationRequest(this, cncea);
                                }
                            }

                            break;
                        default:
                            if (!Equals(IssueRenderedChequeRequest, null))
                            {
                                WaitState(UILocals.StatePrint);

                                var cr = new ChequeRequestEventArgs(lastRequest.ChequeRequest);
                                // The status is set to Nothing before the handler runs, so an
                                // exception from the handler leaves it at Nothing and not at the
                                // earlier state.
                                lastRequest.Status = States.Nothing;

                                IssueRenderedChequeRequest(this, cr);

                                // The document number and printed flag are read back from the
                                // event args, which the IssueRenderedChequeRequest handler fills in.
                                lastRequest.NumericDocIdentifier = cr.NumericDocIdentifier;
                                lastNumericDocIdentifier = cr.NumericDocIdentifier;
                                lastChequePrinted = cr.Printed;
                                if (serviceBlock.IsVATOff && (!Equals(serviceBlock.SelectedShop, null)
                                    && !string.IsNullOrEmpty(cr.NumericDocIdentifier)))
                                {
                                    var ncea = new ConfirmationEventArgs(
                                        cr.NumericDocIdentifier, serviceBlock.SelectedShop.GetShopInfo());
                                    ConfirmationRequest(this, ncea);
                                }
                            }

                            break;
                    }

                    // The invoice number is not incremented after a reissue or after an edit. When
                    // it is incremented, SaveConfiguration is raised so the changed configuration is stored.
                    if (!btnEditPressed && serviceBlock.InvoiceNumberVisible() &&
                        printBehavior != PrintBehaviors.ReIssue)
                    {
                        serviceBlock.IncrementInvoiceNumber();

                        SaveConfiguration(this, new ChangeConfigurationEventArgs());
                    }

                    // The dialog may switch printBehavior and start a reprint or a void, each of
                    // which resets the form itself. The luxury/standard resets and the bookkeeping
                    // below still run afterwards.
                    ShowPrintResultDialog();

                    serviceBlock.ResetFromLuxury();
                    serviceBlock.ResetFromStandard();

                    // lastSuccessfulRequest only takes the new request here, after the print path
                    // has run without an exception; the else branch restores from it.
                    lastSuccessfulRequest.ChequeRequest = lastRequest.ChequeRequest;
                    resetForm();
                }
                else
                {
                    // Validation failed, so the request built at the top is discarded and
                    // lastRequest returns to the last completed one. cmdPreviousCheque_Click
                    // therefore keeps loading that earlier request.
                    lastRequest.ChequeRequest = lastSuccessfulRequest.ChequeRequest;
                }
            }
            catch (Exception ex)
            {
                // The splash is closed before ErrorMsg.Show, so the loading form is gone while the
                // error is displayed.
                Splasher.Close();
                ErrorMsg.Show(ex);
            }
            finally
            {
                cmdPrintCheque.Enabled = true;
                Cursor = Cursors.Default;
                Splasher.Close();

                // Clears the flag that cmdPreviousCheque_Click sets, after success and failure
                // alike.
                setFlgPrevChequePrevTraveller(false);
            }
            // Runs after the finally block, so State() sees the button re-enabled and the splash
            // closed; lastState is cleared first so the refresh does not reuse an earlier state.
            if (reReload)
            {
                lastState = States.Nothing;
                State();
            }
        }

        /// <summary>
        /// Sets the previous-cheque/previous-traveller flag on the active token field. When
        /// currentTokenField is null, as Amend leaves it while its dialog is open, nothing happens.
        /// </summary>
        private void setFlgPrevChequePrevTraveller(bool b)
        {
            if (!Equals(currentTokenField, null))
            {
                currentTokenField.IsPrevChequeOrPrevTravellerOperation = b;
            }
        }

        private void cmdNewCheque_Click(object sender, System.EventArgs e)
        {
            // Resets the form through resetFormWithQuestion, refreshes the state and clears the
            // previous-cheque flag.
            WaitState(UILocals.StateNewCheque);
            resetFormWithQuestion();
            State();
            setFlgPrevChequePrevTraveller(false);
        }

        private void cmdAmendCheque_Click(object sender, System.EventArgs e)
        {
            // Passes string.Empty as docID; the Amend dialog receives it unchanged.
            Amend(string.Empty);
        }

        /// <summary>
        /// Opens the amend dialog and loads the selected cheque for amending.
        /// </summary>
        /// <param name="docID"></param>
        private void Amend(string docID)
        {
            try
            {
                // Pending totals are dropped and the timer stopped before the dialog opens.
                totalRequest.Clear();
                TotalsTimer.Stop();

                Amend dlg = new Amend(this, docID);
                bool amountvalid = true;

                // currentTokenField stays null while the dialog is shown. After the try block it
                // is set to touristBlock.Token, whatever the dialog result or any exception.
                currentTokenField = null;

                DialogResult dr = dlg.ShowDialog();

                // OK and Yes both switch to Amend and load the chosen result. They differ in
                // ShowSearchResults's second argument (true for OK, false for Yes), in Yes also
                // setting ServiceBlock.PrintBehaviorIsReIssue, and in the message shown. Any other
                // result clears tokenSearchResult.
                if (dr.Equals(DialogResult.OK))
                {
                    printBehavior = PrintBehaviors.Amend;
                    searchResult = dlg.SearchResult;
                    searchResult.AmendCheque = true;

                    ShowSearchResults(searchResult, true);
                    serviceBlock.RenewInvoiceNumber();

                    // A loaded cheque that fails validation and is not voided sets amountvalid to
                    // false. Only the message is shown here; edit mode is opened further down.
                    if ((!EntriesValid() || !cdv.IsValid(
                         GetFieldValue)) && !SearchResultIsVoided())
                    {
                        amountvalid = false;
                        MessageBox.Show(UILocals.MsgConfigurationChanged,
                            UILocals.CaptionInfo, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (dr.Equals(DialogResult.Yes))
                {
                    printBehavior = PrintBehaviors.Amend;
                    ServiceBlock.PrintBehaviorIsReIssue = PrintBehaviors.Amend;
                    searchResult = dlg.SearchResult;
                    searchResult.AmendCheque = true;

                    ShowSearchResults(searchResult, false);
                    serviceBlock.RenewInvoiceNumber();

                    if ((!EntriesValid() || !cdv.IsValid(
                         GetFieldValue)) && !SearchResultIsVoided())
                    {
                        amountvalid = false;
                        printBehavior = PrintBehaviors.Amend;
                        MessageBox.Show(UILocals.MsgWarningConsolidate2Amend,
                            UILocals.MsgCaptionWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    tokenSearchResult = null;
                }

                UpdateButtons();

                if (!amountvalid)
                {
                    // With printBehavior at Amend, cmdEditCheque_Click calls DisableBlocks(false)
                    // and, if the invoice number is visible, DisableInvoiceNumber(true), opening
                    // the cheque for correction.
                    cmdEditCheque_Click(this, new EventArgs());
                }

                // Incremented on every pass, including a cancelled dialog, but not when an
                // exception is caught. cmdSearchCheque_Click resets it to 0.
                counterForAmend++;
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
            }
            currentTokenField = touristBlock.Token;
        }

        /// <summary>
        /// Shows the print result dialog again and again while displayPrintResultDialog stays true.
        /// Reprint keeps the loop going, while Void and any other result end it. The dialog is not
        /// shown at all when uiOptions.DisplayPrintResultDialog is false.
        /// </summary>
        private void ShowPrintResultDialog()
        {
            try
            {
                Splasher.Close();

                var displayPrintResultDialog = uiOptions.DisplayPrintResultDialog;
                var numberOfIterations = 5;
                while (displayPrintResultDialog && numberOfIterations > 0)
                {
                    var printResultDialog = new PrintResultDialog();
                    printResultDialog.ShowDialog();
                    switch (printResultDialog.PrintResult)
                    {
                        case PrintResultEnum.Reprint:
                            printBehavior = PrintBehaviors.Reprint;
                            CallReprintCheque();
                            break;
                        case PrintResultEnum.Void:
                            printBehavior = PrintBehaviors.Voiding;
                            // Void rebuilds searchResult from the detailed item for
                            // lastNumericDocIdentifier through OnSearchTransaktion1205. That way
                            // cmdVoidCheque_Click, which reads searchResult[0], voids the cheque
                            // just printed. Null sender and args are passed because that handler
                            // uses neither.
                            searchResult = new SearchResults(
                                OnSearchTransaktion1205(GetDetailedItemFromDocID(lastNumericDocIdentifier)));
                            cmdVoidCheque_Click(null, null);
                            displayPrintResultDialog = false;
                            break;
                        default:
                            displayPrintResultDialog = false;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from the loop are shown in a plain message box titled PrintResultDialog,
                // not through ErrorMsg, and are not rethrown to the print command.
                MessageBox.Show(e.Message, "PrintResultDialog", MessageBoxButtons.OK);
            }
        }

        private void cmdReprintCheque_Click(object sender, System.EventArgs e)
        {
            // Asks for confirmation in a YesNoMessageBox whose buttons are relabelled OK and
            // Cancel; only the Yes result, which the OK button gives, goes on to the reprint.
            if (new YesNoMessageBox
            {
                ButtonYes =
                {
                    Text = UILocals.btnOK
                },
                ButtonNo =
                {
                    Text = UILocals.btnCancel
                },
                Text = UILocals.cmdReprintLastIssuedTaxFreeForm,
                Content =
                {
                    Text = string.Format(
                        UILocals.cmdReprintLastIssuedTaxFreeFormMsgPrompt)
                }
            }.ShowDialog() == DialogResult.Yes)
            {
                WaitState(UILocals.StatePrint);
                try
                {
                    Splasher.Show(typeof(LoadingForm), this);

                    printBehavior = PrintBehaviors.Reprint;
                    Splasher.Status = UILocals.ResourceManager.GetString(string.Format("load{0}", printBehavior));

                    // Without a ReprintCheque subscriber nothing is printed and the result dialog
                    // is skipped, but the form is still reset.
                    if (!Equals(ReprintCheque, null))
                    {
                        ReprintCheque(this, new System.EventArgs());

                        Splasher.Close();

                        ShowPrintResultDialog();
                    }

                    resetForm();
                }
                catch (Exception ex)
                {
                    Splasher.Close();
                    ErrorMsg.Show(ex);
                }
                finally
                {
                    Splasher.Close();
                }
                State();
            }
        }

        /// <summary>
        /// Reprint started from the print result dialog. Unlike cmdReprintCheque_Click it asks for
        /// no confirmation, shows no result dialog (the caller's loop does) and does not call
        /// State(). The splash key is the literal "loadReprint" because the caller has already set
        /// printBehavior.
        /// </summary>
        private void CallReprintCheque()
        {
            WaitState(UILocals.StatePrint);
            try
            {
                Splasher.Show(typeof(LoadingForm), this);

                Splasher.Status = UILocals.ResourceManager.GetString("loadReprint");

                if (!Equals(ReprintCheque, null))
                {
                    ReprintCheque(this, new System.EventArgs());
                }

                resetForm();
            }
            catch (Exception ex)
            {
                Splasher.Close();
                ErrorMsg.Show(ex);
            }
            finally
            {
                Splasher.Close();
            }
        }

        private void cmdVoidCheque_Click(object sender, System.EventArgs e)
        {
            // Voids the first entry of searchResult after the user confirms it in
            // VoidChequeMessageBox, which shows its document number, gross amount and refund
            // amount.
            WaitState(UILocals.StateCheck);
            try
            {
                // Without a VoidRequest subscriber, or with no search result loaded, the method
                // returns before any dialog is shown.
                if (Equals(VoidRequest, null))
                {
                    return;
                }
                if (searchResult == null || searchResult.Count == 0)
                {
                    return;
                }

                var voidChequeMessageBox = new VoidChequeMessageBox();
                voidChequeMessageBox.SetAmounts(
                    searchResult[0].NumericDocIdentifier, searchResult[0].TotalGrossAmount,
                    searchResult[0].TotalRefundAmount);
                if (voidChequeMessageBox.ShowDialog() == DialogResult.Yes)
                {
                    totalRequest.Clear();
                    TotalsTimer.Stop();
                    Splasher.Close();
                    WaitState(UILocals.StateVoid);

                    Splasher.Show(typeof(LoadingForm), this);
                    printBehavior = PrintBehaviors.Voiding;
                    Splasher.Status = UILocals.ResourceManager.GetString(string.Format("load{0}", printBehavior));

                    // VoidRequest returns its result directly, not through the event args. A
                    // ResultCode of 0 shows the success text with the voided document number; any
                    // other code shows ResultMessage, with the code in the caption in both cases.
                    var vr = VoidRequest(this, new VoidRequestEventArgs(GetVoidRequest()));
                    Splasher.Close();
                    if (vr.ResultCode == 0)
                    {
                        MessageBox.Show(
                            string.Format(UILocals.MsgVoidResultOk, vr.NumericDocIdentifier),
                            string.Format(UILocals.MsgVoidCaption, vr.ResultCode));
                    }
                    else
                    {
                        MessageBox.Show(vr.ResultMessage, string.Format(
                            UILocals.MsgVoidCaption, vr.ResultCode));
                    }

                    // lastState becomes Voided whatever the result code. lastRequest's status
                    // changes only when its identifier equals the voided one, so voiding an older
                    // cheque leaves the last request untouched.
                    lastState = States.Voided;
                    if (!string.IsNullOrEmpty(lastRequest.NumericDocIdentifier) &&
                        lastRequest.NumericDocIdentifier.Equals(vr.NumericDocIdentifier))
                    {
                        lastRequest.Status = States.Voided;
                    }

                    resetForm();
                }
            }
            catch (Exception ex)
            {
                Splasher.Close();
                ErrorMsg.Show(ex);
            }

            State();
        }

        private void cmdVoidLastIssuedCheque_Click(object sender, System.EventArgs e)
        {
            // Same flow as cmdVoidCheque_Click, but it voids tmp_searchResult_ToVoid[0] through
            // GetVoidLastIssuedRequest.
            WaitState(UILocals.StateCheck);
            try
            {
                if (Equals(VoidRequest, null))
                {
                    return;
                }
                // lastRequest is required as well, because its status is written after the void.
                if (Equals(tmp_searchResult_ToVoid, null) || lastRequest == null)
                {
                    return;
                }
                
                var voidChequeMessageBox = new VoidChequeMessageBox();
                // ReSharper disable once RedundantArgumentName
                voidChequeMessageBox.SetAmounts(
                    numericDocIdentifier: tmp_searchResult_ToVoid[0].NumericDocIdentifier, totalGrossAmount: tmp_searchResult_ToVoid[0].TotalGrossAmount,
                     totalRefundAmount: tmp_searchResult_ToVoid[0].TotalRefundAmount);
                if (voidChequeMessageBox.ShowDialog() == DialogResult.Yes)
                {
                    totalRequest.Clear();
                    TotalsTimer.Stop();
                    Splasher.Close();
                    WaitState(UILocals.StateVoid);

                    Splasher.Show(typeof(LoadingForm), this);
                    printBehavior = PrintBehaviors.Voiding;
                    Splasher.Status = UILocals.ResourceManager.GetString(
                        string.Format("load{0}", printBehavior));

                    var vr = VoidRequest(this, new VoidRequestEventArgs(GetVoidLastIssuedRequest()));
                    Splasher.Close();
                    if (vr.ResultCode == 0)
                    {
                        MessageBox.Show(
                            string.Format(UILocals.MsgVoidResultOk, vr.NumericDocIdentifier),
                            string.Format(UILocals.MsgVoidCaption, vr.ResultCode));
                        // On success the pending entry is cleared, so a second click returns
                        // early, and lastRequest is marked Voided without the identifier match
                        // that follows.
                        tmp_searchResult_ToVoid = null;
                        lastRequest.Status = States.Voided;
                    }
                    else
                        MessageBox.Show(vr.ResultMessage, string.Format(
                            UILocals.MsgVoidCaption, vr.ResultCode));

                    lastState = States.Voided;
                    if (!string.IsNullOrEmpty(lastRequest.NumericDocIdentifier) &&
                        lastRequest.NumericDocIdentifier.Equals(vr.NumericDocIdentifier))
                    {
                        lastRequest.Status = States.Voided;
                    }

                    resetForm();
                }
            }
            catch (Exception ex)
            {
                Splasher.Close();
                ErrorMsg.Show(ex);
            }

            State();
        }

        private void cmdSearchCustomer_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens CustomerSearch with currentTokenField pointing at the dialog's token box,
                // so token input goes there while the dialog is open.
                WaitState(UILocals.StateSearch);

                var cs = new CustomerSearch(this);
                currentTokenField = cs.SearchToken;
                if (cs.ShowDialog().Equals(DialogResult.OK))
                {
                    // tokenSearchResult is overwritten on OK even when it is null. A result with a
                    // tourist fills touristBlock and refreshes the buttons; otherwise the dialog's
                    // plain SearchResult, if any, fills it.
                    tokenSearchResult = cs.TokenSearchResult;
                    if (!Equals(tokenSearchResult, null) && !Equals(tokenSearchResult.Tourist, null))
                    {
                        UpdateButtons();
                        touristBlock.TouristDetails = tokenSearchResult.Tourist;
                    }
                    else if (!Equals(cs.SearchResult, null))
                    {
                        touristBlock.TouristDetails = cs.SearchResult;
                    }
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                ErrorMsg.Show(ex);
            }

            // Runs after the try block even when an error occurred, so the form's own token field
            // becomes active again.
            currentTokenField = touristBlock.Token;
            State();
        }

        /// <summary>
        /// Looks up the traveller for the given token and fills the tourist block.
        /// </summary>
        /// <param name="displayToken"></param>
        public void SearchCustomer(TokenDisplayType displayToken)
        {
            var token = displayToken.Token;
            // A null token does nothing, not even a status update.
            if (!Equals(token, null))
            {
                WaitState(UILocals.StateSearch);
                ITouristDetails td = null;
                try
                {
                    // Lookup errors are reported through State(ex.Message). td then stays null, so
                    // the not-found branch below runs and replaces that status with
                    // MsgSearchNothingFound.
                    td = OnGetTourist(new TravellerRequest(token, SelectedShop.GetShopInfo()));
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    State(ex.Message);
                }
                var validated = false;
                if (!Equals(td, null))
                {
                    Application.DoEvents();

                    var identityCheckOnUnknownTouristAllowed = false;
                    // The identity check is allowed when the active token field's type text equals
                    // the name of one of seven TokenTypes values: CreditCard, Payment,
                    // GiftVoucher, MilesAndMore, MileageCard, Ticket or Unknown.
                    if (!Equals(currentTokenField, null) && !string.IsNullOrEmpty(currentTokenField.TokenType))
                    {
                        identityCheckOnUnknownTouristAllowed =
                            currentTokenField.TokenType.Equals(TokenTypes.CreditCard.ToString()) ||
                            currentTokenField.TokenType.Equals(TokenTypes.Payment.ToString()) ||
                            currentTokenField.TokenType.Equals(TokenTypes.GiftVoucher.ToString()) ||
                            currentTokenField.TokenType.Equals(TokenTypes.MilesAndMore.ToString()) ||
                            currentTokenField.TokenType.Equals(TokenTypes.MileageCard.ToString()) ||
                            currentTokenField.TokenType.Equals(TokenTypes.Ticket.ToString()) ||
                            currentTokenField.TokenType.Equals(TokenTypes.Unknown.ToString());
                    }
                    // It is also allowed when the first search result's cheque carries a token
                    // type that TokenDisplayType.TypeMapper maps to a defined TokenTypes name.
                    // Enum.GetName returns null for undefined values, which leaves the flag as it
                    // was.
                    if (!Equals(searchResult, null) && searchResult.Count > 0 && !Equals(searchResult[0].Cheques, null) && !Equals(
                        searchResult[0].Cheques.TouristI, null) && !Equals(
                            searchResult[0].Cheques.TouristI.TokenI, null) && !string.IsNullOrEmpty(
                                searchResult[0].Cheques.TouristI.TokenI.TokenType))
                    {
                        var st =
                            Enum.GetName(
                                typeof(TokenTypes), TokenDisplayType.TypeMapper(searchResult[0].Cheques.TouristI.TokenI.TokenType));
                        if (!string.IsNullOrEmpty(st))
                        {
                            identityCheckOnUnknownTouristAllowed = true;
                        }
                    }

                    // The check needs all three conditions: the option enabled, printBehavior at
                    // Issue or Amend, and the flag above. For example, an Amend with an
                    // Unknown-type token and the option on opens IDCheck, while the same token
                    // under ReIssue skips it.
                    var identityCheck = UIOptions.TravellerIdentityCheckEnabled && (printBehavior.Equals(
                        PrintBehaviors.Issue) || printBehavior.Equals(PrintBehaviors.Amend)) && identityCheckOnUnknownTouristAllowed;

                    Application.DoEvents();

                    if (identityCheck)
                    {
                        var idCheck = new IDCheck(td, deskInfo.Countries);
                        // Yes stores a result marked identity-checked together with the sales
                        // assistant code and marks the block validated. Any other answer clears
                        // the token, leaves Validated false and does not replace
                        // tokenSearchResult.
                        if (idCheck.ShowDialog().Equals(DialogResult.Yes))
                        {
                            tokenSearchResult = new TokenSearchResult(
                                td,
                                true,
                                idCheck.SalesAssistentCode);

                            if (!Equals(tokenSearchResult.Tourist, null))
                            {
                                touristBlock.DisableMandatoryFields();
                                UpdateButtons();
                                touristBlock.TouristDetails = tokenSearchResult.Tourist;
                                touristBlock.Refresh();
                                Application.DoEvents();
                            }
                            validated = true;
                            State();
                        }
                        else
                        {
                            touristBlock.Token.Clear();
                        }
                    }
                    else
                    {
                        // Without an identity check a plain TokenSearchResult is stored and
                        // validated stays false, so no Tab is sent.
                        tokenSearchResult = new TokenSearchResult(td);
                        if (!Equals(tokenSearchResult.Tourist, null))
                        {
                            touristBlock.DisableMandatoryFields();
                            UpdateButtons();
                            touristBlock.TouristDetails = tokenSearchResult.Tourist;
                        }
                        State();
                    }

                    touristBlock.Validated = validated;
                    touristBlock.SelectTokenField();
                    if (validated)
                    {
                        // A validated traveller moves the focus past the token field by sending a
                        // Tab keystroke.
                        SendKeys.Send("{TAB}");
                    }
                }
                else
                {
                    //Amplifying identification-> show CI-blok, hide token fields to avoid mis-understanding with customer
                    if (displayToken.IsFromPassportReader
                        && displayToken.Type == TokenTypes.CreditCard)
                    {
                        // For a credit-card token read by the passport reader, the active token
                        // field is cleared and the token is handed to
                        // touristBlock.PublishTokenFields. currentTokenField is dereferenced here
                        // and must be non-null.
                        currentTokenField.Clear();
                        touristBlock.PublishTokenFields(displayToken);
                    }
                    else
                    {
                        // Any other unknown token resets the tourist block's token and validation
                        // and leaves the token field selected for new input.
                        touristBlock.SelectTokenField();
                        touristBlock.Validated = false;
                        touristBlock.Token.Clear();
                        touristBlock.ResetValidation();
                    }

                    State(UILocals.MsgSearchNothingFound);
                }
            }
        }

        private void cmdSearchCheque_Click(object sender, System.EventArgs e)
        {
            // Resets counterForAmend and opens Search with handlers for card-type checks and
            // status text. OK shows the single result in ReIssue mode.
            counterForAmend = 0;
            WaitState(UILocals.StateSearch);
            try
            {
                search = new Search(this);
                search.Countries = DeskInfo.Countries;
                search.CardTypeAllowed += CardTypeAllowed;
                search.SetStatus += touristBlock_SetStatus;

                currentTokenField = search.Token;

                if (search.ShowDialog().Equals(DialogResult.OK))
                {
                    ShowSingleSearchResult(search.SearchResult);
                }
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
            }
            currentTokenField = touristBlock.Token;
            State();

            // Runs after State() and outside the try block. It uses this.searchResult, which
            // ShowSingleSearchResult replaced on OK, and stores either a filled token description
            // or null.
            currentTokenField.SearchResultValidTokenDisplayType = GetSearchResultValidTokenDisplayType();
        }

        /// <summary>
        /// Returns a TokenDisplayType marked valid, valid card and filled for the first search
        /// result's token when its type is one of the seven listed letters; otherwise it returns
        /// null. For example, type "G" yields a filled display whose Type is TypeMapper("G").
        /// </summary>
        private TokenDisplayType GetSearchResultValidTokenDisplayType()
        {
            TokenDisplayType tokenDisplayType = null;
            // Valid Token-Types are C.I.G.O.B.M.T
            if (!Equals(searchResult, null) && searchResult.Count > 0 && !Equals(
                searchResult[0].TouristI, null) && !Equals(
                    searchResult[0].TouristI.TokenI, null)
                &&
                (searchResult[0].TouristI.TokenI.TokenType.Equals("C") ||
                 searchResult[0].TouristI.TokenI.TokenType.Equals("I") ||
                 searchResult[0].TouristI.TokenI.TokenType.Equals("G") ||
                 searchResult[0].TouristI.TokenI.TokenType.Equals("O") ||
                 searchResult[0].TouristI.TokenI.TokenType.Equals("B") ||
                 searchResult[0].TouristI.TokenI.TokenType.Equals("M") ||
                 searchResult[0].TouristI.TokenI.TokenType.Equals("T")))
            {
                tokenDisplayType = new TokenDisplayType();
                tokenDisplayType.Token = searchResult[0].TouristI.TokenI;
                tokenDisplayType.IsValidCard = true;
                tokenDisplayType.IsValidToken = true;
                tokenDisplayType.IsFilled = true;
                tokenDisplayType.Type = TokenDisplayType.TypeMapper(tokenDisplayType.Token.TokenType);
            }

            return tokenDisplayType;
        }

        private void ShowSingleSearchResult(SearchResults searchResult)
        {
            // The field is assigned even when the argument is null. Only a non-null result
            // switches printBehavior to ReIssue and loads it, and AmendCheque is cleared when it
            // has entries.
            this.searchResult = searchResult;
            if (!Equals(searchResult, null))
            {
                if (searchResult.Count > 0)
                {
                    searchResult.AmendCheque = false;
                }
                printBehavior = PrintBehaviors.ReIssue;
                ShowSearchResults(searchResult, false);
                UpdateButtons();
            }
        }


        private void cmdPreviousCheque_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The flag is set for the whole reload and is not cleared on any path here;
                // cmdPrintCheque_Click and cmdNewCheque_Click clear it.
                setFlgPrevChequePrevTraveller(true);
                var load = true;

                // A form with any filled block asks before it is discarded; a No answer leaves
                // everything as it is.
                if (touristBlock.Filled || serviceBlock.Filled || detailedAmountsBlock.Filled ||
                    nordicdetailedAmountsBlock.Filled)
                {
                    load = YNQuestion(UILocals.MsgQuestionClearFilledCheque);
                }
                if (load)
                {
                    resetForm();
                    // lastState is restored from the stored status, for example Voided when that
                    // cheque was voided afterwards.
                    lastState = lastRequest.Status;

                    // For shop country code 410 and shop name Obrora, a 16-character receipt
                    // number with a set receipt date gets the date prepended as yyyyMMdd: 8 + 16
                    // gives 24 characters. Numbers of any other length are left as they are.
                    if (lastRequest.ChequeRequest.ShopInfoI.ShopCountryCode == 410 && krShopName == "Obrora")
                    {
                        foreach (var amount in lastRequest.ChequeRequest.ChequeDetailsI.AmountsI)
                        {
                            // Each amount is cast to DetailedAmounts; an entry of another type
                            // throws InvalidCastException, which the catch below reports.
                            var detailedAmounts = (DetailedAmounts)amount;
                            if (detailedAmounts.ReceiptNumber.Length != 24 &&
                                detailedAmounts.ReceiptNumber.Length == 16 &&
                                detailedAmounts.ReceiptDate != DateTime.MinValue)
                            {
                                var sReceiptDate = detailedAmounts.ReceiptDate.ToString("yyyyMMdd");
                                if (!string.IsNullOrEmpty(detailedAmounts.ReceiptNumber))
                                {
                                    detailedAmounts.ReceiptNumber = sReceiptDate + detailedAmounts.ReceiptNumber;
                                }
                            }
                        }
                    }
                    else if (lastRequest.ChequeRequest.ShopInfoI.ShopCountryCode == 410 && krShopName == "Galleria")
                    {
                        // For Galleria the yyMMdd date (6 characters) is inserted after the first
                        // two characters, so a 16-character number becomes 2 + 6 + 14 = 22
                        // characters.
                        foreach (var amount in lastRequest.ChequeRequest.ChequeDetailsI.AmountsI)
                        {
                            var detailedAmounts = (DetailedAmounts)amount;
                            if (detailedAmounts.ReceiptNumber.Length != 22 &&
                                detailedAmounts.ReceiptNumber.Length == 16 &&
                                detailedAmounts.ReceiptDate != DateTime.MinValue)
                            {
                                var sReceiptDate = detailedAmounts.ReceiptDate.ToString("yyMMdd");
                                if (!string.IsNullOrEmpty(detailedAmounts.ReceiptNumber))
                                {
                                    detailedAmounts.ReceiptNumber = detailedAmounts.ReceiptNumber.Substring(0, 2) +
                                                                     sReceiptDate + detailedAmounts.ReceiptNumber.Substring(2);
                                }
                            }
                        }
                    }

                    // amountsBlock_AmountChanged runs twice: once after the PLU reversal and again
                    // after the token input has been restored from the last request.
                    LoadRequest(lastRequest.ChequeRequest, basicAmountsConfig);
                    HideCntgTokenOnClick_PrevTraveller_PrevCheque();
                    detailedAmountsBlock.ReversePLUCheck();
                    nordicdetailedAmountsBlock.ReversePLUCheck();
                    amountsBlock_AmountChanged(this, System.EventArgs.Empty);

                    // Rebuilds the token result from the stored request, keeping whether the
                    // identity was checked and the sales assistant code.
                    tokenSearchResult = new TokenSearchResult(lastRequest.ChequeRequest.TouristInfoI,
                        lastRequest.ChequeRequest.IsIdentityChecked, lastRequest.ChequeRequest.SalesAssistantCode);

                    LastRequest_PrevCheqPrevTravellerTokenInput();
                    amountsBlock_AmountChanged(this, System.EventArgs.Empty);

                    touristBlock.DisableMandatoryFields();
                    // The reloaded cheque is handled as a new issue, so printing goes through
                    // IssueRenderedChequeRequest and may increment the invoice number.
                    printBehavior = PrintBehaviors.Issue;
                    serviceBlock.ClearCreditCardBlock();
                    UpdateButtons();
                }
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
            }
        }

        private void cmdEditCheque_Click(object sender, System.EventArgs e)
        {
            // The checks run one after another on the updated printBehavior, so ReIssue becomes
            // Amend and then also enters the Amend block. DisableBlocks(false) is then called
            // twice and, with a visible invoice number, DisableInvoiceNumber(false) is followed by
            // DisableInvoiceNumber(true).
            if (printBehavior.Equals(PrintBehaviors.ReIssue))
            {
                DisableBlocks(false);

                serviceBlock.DisableInvoiceNumber(false);

                printBehavior = PrintBehaviors.Amend;
                UpdateButtons();
                // btnEditPressed keeps cmdPrintCheque_Click from incrementing the invoice number
                // for this cheque.
                btnEditPressed = true;
            }

            if (printBehavior.Equals(PrintBehaviors.Consolidate))
            {
				WaitState(UILocals.StateConsolidate);
                EnableConsolidateBlocks();
            }

            if (printBehavior.Equals(PrintBehaviors.Amend))
            {
                DisableBlocks(false);

                if (serviceBlock.InvoiceNumberVisible())
                {
                    serviceBlock.DisableInvoiceNumber(true);
                }
            }

            // The edit button is disabled here on every path, including behaviours that matched
            // none of the blocks above.
            cmdEditCheque.Enabled = false;
            State();
        }

        #region Wizard commands

        /// <summary>
        /// Wizard command
        /// </summary>
        private void cmdWizardNext_Click(object sender, System.EventArgs e)
        {
            // Drops pending totals first. It only acts when the main panel holds exactly one
            // control.
            WaitState(UILocals.StateCheck);
            totalRequest.Clear();
            TotalsTimer.Stop();
            if (MainPanel.Controls.Count.Equals(1))
            {
                var controlBlock = MainPanel.Controls[0] as IBlockControl;
                if (!Equals(controlBlock, null))
                {
                    // An IBlockControl must pass EntriesValid. On the last step, where the button
                    // text equals the Finish label, the print button is clicked; otherwise the
                    // next block from the collection is loaded.
                    if (controlBlock.EntriesValid())
                    {
                        if (btnNext.Text.Equals(UILocals.cmdWizardFinish))
                        {
                            cmdPrintCheque.PerformClick();
                        }
                        else
                        {
                            LoadBlockSettings(uiOptions.BlockCollection.GetNext());
                            State();
                        }
                    }
                }
                else if (MainPanel.Controls[0] is TableLayoutPanel && btnNext.Enabled)
                {
                    // A TableLayoutPanel counts as a finished page and prints directly, but only
                    // while the Next button is enabled.
                    cmdPrintCheque.PerformClick();
                }
            }
        }

        /// <summary>
        /// Wizard command
        /// </summary>
        private void cmdWizardPrevious_Click(object sender, System.EventArgs e)
        {
            // Loads the previous block from the collection without validating the current block or
            // stopping the totals timer.
            LoadBlockSettings(uiOptions.BlockCollection.GetPreviouse());
        }

        #endregion Wizard commands
    }
}
