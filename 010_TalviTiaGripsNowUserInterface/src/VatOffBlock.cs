/*
 * Collects a VAT-off credit card entry (number, a read-only scheme box and an expiration
 * month/year) and turns it into a validation state, a credit card record and cheque details.
 * Leaving the number box builds a token from the typed text through the Token setter, which checks
 * it and fills the scheme. EntriesValid then runs CheckCreditCard for the expiration date and
 * number, and checks the vendor against AMEX, MASTER and VISA, possibly asking the merchant to
 * take the risk. The shared vatOffState field decides what GetCreditCardInfo and GetChequeDetails
 * produce. Status texts leave through the SetStatus event.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    public partial class VatOffBlock : TalviTia.GripsNow.UserInterface.Controls.BlockControlBase, IBlockControl
    {
        #region Deklaration
        /// <summary>
        /// Holds one of Valid, InValid or ShopTakesRisk. ShopTakesRisk stays set across
        /// EntriesValid calls until Clear, ResetValidation or ReloadUI puts it back to InValid.
        /// </summary>
        VATOffStates vatOffState = VATOffStates.InValid;
        TalviTia.GripsNow.UserInterface.DisplayOptions.TextBlockOptionsType options = null;
        TalviTia.GripsNow.Interfaces.Data.ICreditCardInformation creditCardInfo = null;
        /// <summary>
        /// Static, so the value is shared by every VatOffBlock instance.
        /// </summary>
        static bool formIsLoaded = false;
        TalviTia.GripsNow.Interfaces.Data.IVatOffConfiguration vatConfig;
        int MinimumCreditcardValidityInMonthsField;
        /// <summary>
        /// Null until Token is set or Clear runs. Each time the number box is left, it is replaced
        /// by a token built from the box text.
        /// </summary>
        TalviTia.GripsNow.Input.TokenDisplayType token;

        #endregion

        /// <summary>
        /// Both events start with an empty delegate, so SetState can raise SetStatus without a null
        /// check even when nobody subscribed.
        /// </summary>
        public event TalviTia.GripsNow.Input.TokenInput.SetStatusEventHandler SetStatus = delegate { };
        public event TalviTia.GripsNow.UserInterface.Controls.FieldValueChangeEventHandler FieldValueChanged = delegate { };

        public TalviTia.GripsNow.UserInterface.VATOffStates VatOffState
        {
            get { return vatOffState; }
            set { vatOffState = value; }
        }

        public TalviTia.GripsNow.Input.TokenDisplayType Token
        {
            get { return token; }
            set
            {
                // The token is stored before CheckCardNumber runs, because that check reads the
                // field. For an empty or invalid token, it only marks the number box and possibly
                // posts a status. Only a valid token rewrites the number box with ClearCardNumber
                // and fills the scheme.
                token = value;
                if (CheckCardNumber())
                {
                    this.ResetValidation();
                    VatOffCardNumber.Text = token.ClearCardNumber;
                    VatOffCardScheme.Text = token.CcVendor.ToString();
                }
            }
        }

        public TalviTia.GripsNow.Interfaces.Data.IVatOffConfiguration VatOffConfig
        {
            get { return vatConfig; }
            set { vatConfig = value; }
        }

        [System.ComponentModel.Category("GripsProperties")]
        public bool Filled
        {
            get
            {
                // Same test as isControlFilled: card number or expiration text present.
                return isControlFilled();
            }
        }

        public static bool FormIsLoaded
        {
            get { return formIsLoaded; }
            set { formIsLoaded = value; }
        }

        public VatOffBlock()
        {
            // InitializeComponent must run first, because the texts below are written into the
            // controls it creates.
            InitializeComponent();
            VatOffCardNumber.Text = string.Empty;
            VatOffExpirationDate.Text = string.Empty;
            VatOffCardScheme.Text = string.Empty;

            Tlp = tlpVatOff;
        }


        /// <summary>
        /// Returns true, if the VatOffCardNumber control is focused
        /// </summary>
        public bool CCFieldActive
        {
            get
            {
                // True only when the number box is the active control and also has focus; a null
                // ActiveControl gives false.
                return !object.Equals(this.ActiveControl, null) &&
                    this.ActiveControl.Equals(this.VatOffCardNumber) &&
                    this.VatOffCardNumber.Focused;
            }
        }


        /// <summary>
        /// Erzeugt ein CreditCartInformation-Objekt f¸r den Cheque aus den Informationen dieses Steuerm·cklerBlocks
        /// </summary>
        /// <returns></returns>
        public TalviTia.GripsNow.Interfaces.Data.ICreditCardInformation GetCreditCardInfo()
        {
            // Data is produced only in the Valid state. In ShopTakesRisk the fields were cleared,
            // so the result is null, as it is for InValid or a token without a Token value.
            if (VatOffState.Equals(VATOffStates.Valid) && token.Token != null)
            {
                TalviTia.GripsNow.Interfaces.Data.ICreditCardInformation creditCardInfo = new TalviTia.GripsNow.Interfaces.CreditCardInformation();

                creditCardInfo.CreditCardCompany = VatOffCardScheme.Text;
                creditCardInfo.CreditCardNumberEncrypted = token.CcEncrypted;
                creditCardInfo.CreditCardNumberHashed = token.CcHash;
                creditCardInfo.CreditCardNumberMasked = token.Token.TokenDisplayValue;
                creditCardInfo.KeyId = token.CcSKID;

                // Month and year are copied only from a valid expiration date. Otherwise they keep
                // whatever the new CreditCardInformation object starts with.
                if (VatOffExpirationDate.isValid)
                {
                    creditCardInfo.ExpirationMonth = VatOffExpirationDate.Value.Month;
                    creditCardInfo.ExpirationYear = VatOffExpirationDate.Value.Year;
                }

                return creditCardInfo;
            }

            return null;
        }


        /// <summary>
        /// Sets the VatOff data of the given cheque details
        /// </summary>
        /// <returns></returns>
        public TalviTia.GripsNow.Interfaces.Data.IChequeDetails GetChequeDetails(
            TalviTia.GripsNow.Interfaces.Data.IChequeDetails chequeDetails)
        {
            // A fresh VatOffData replaces any earlier one on each call. ShopTakesRisk is true only
            // in that exact state. A null argument is returned unchanged.
            if (!object.Equals(chequeDetails, null))
            {
                chequeDetails.VatOffDataI = new TalviTia.GripsNow.Interfaces.VatOffData();
                chequeDetails.VatOffDataI.ShopTakesRisk = VatOffState.Equals(VATOffStates.ShopTakesRisk);
            }

            return chequeDetails;
        }

        public int MinimumCreditcardValidityInMonths
        {
            get
            {
                return this.MinimumCreditcardValidityInMonthsField;
            }
            set
            {
                this.MinimumCreditcardValidityInMonthsField = value;
            }
        }
        #region IBlockControl Members


        /// <summary>
        /// Only the number and expiration date are toggled; the scheme box is read-only and keeps
        /// its state.
        /// </summary>
        public void EnableFields()
        {
            VatOffCardNumber.Enabled = true;
            VatOffExpirationDate.Enabled = true;
            TalviTia.GripsNow.UserInterface.Controls.FieldColors.ResetControl(this.VatOffCardNumber);
            TalviTia.GripsNow.UserInterface.Controls.FieldColors.ResetControl(this.VatOffExpirationDate);
        }

        public void DisableFields()
        {
            VatOffCardNumber.Enabled = false;
            VatOffExpirationDate.Enabled = false;
            TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetDisabledColor(this.VatOffCardNumber);
            TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetDisabledColor(this.VatOffExpirationDate);
        }

        public void Clear()
        {
            // The token becomes an empty TokenDisplayType, not null, so later IsFilled checks see
            // an unfilled token.
            token = new TalviTia.GripsNow.Input.TokenDisplayType();
            this.vatOffState = VATOffStates.InValid;

            VatOffCardNumber.Clear();
            VatOffCardScheme.Clear();
            VatOffExpirationDate.Clear();
        }

        public void ReloadUI()
        {
            // Applies the localized header and label texts. LoadOptions calls this at its end, so
            // labels are refreshed after every option load.
            this.vatOffState = VATOffStates.InValid;
            grVatOff.Text = UILocals.HeaderVATOff;
            labCardNumber.Text = UILocals.labVACardNumber;
            labCardScheme.Text = UILocals.labVACardScheme;
            labExpirationDate.Text = UILocals.labVAExpirationDate;

            this.ResetValidation();
        }

        public void ResetValidation()
        {
            // Also drops a ShopTakesRisk decision, so the merchant has to confirm again on the
            // next EntriesValid.
            this.vatOffState = VATOffStates.InValid;
            TalviTia.GripsNow.UserInterface.Controls.FieldColors.ResetControl(this.VatOffCardNumber);
            TalviTia.GripsNow.UserInterface.Controls.FieldColors.ResetControl(this.VatOffExpirationDate);
        }

        /// <summary>
        /// Checks, if credit card data has been filled in
        ///     and if so, notifies the description in case of the credit card not being listed, asks per message
        ///     confirmation by the shop assistant
        /// </summary>
        public bool EntriesValid()
        {
            // A merchant who has already accepted the risk is not asked again; the fields were
            // cleared at that point and are not rechecked.
            if (object.Equals(vatOffState, VATOffStates.ShopTakesRisk))
                return true;

            // State is assumed Valid here. CheckCreditCard and the vendor check can only lower it,
            // never raise it back.
            vatOffState = VATOffStates.Valid;

            // With the card block hidden in configuration, the fields are not checked at all and
            // the shop takes the risk.
            if (VatOffConfig.HideCreditCardBlock)
            {
                vatOffState = VATOffStates.ShopTakesRisk;
                return true;
            }

            // This may already set InValid, for example for an expired date. The vendor check
            // below still runs and can still show the merchant dialog.
            CheckCreditCard();

            //Ist ggf. eine Aktion nˆtig, wenn die Kreditkartenkennung ung¸ltig ist/keine Blue-Card ist
            if (!object.Equals(token, null) && token.IsFilled)
            {
                // Only these three vendors are accepted. For instance, a valid card whose vendor
                // is not listed reaches the unsupported-card handling.
                CyroNia.common.card.IsoCard.Vendor[] visaCardSubType = { CyroNia.common.card.IsoCard.Vendor.AMEX, CyroNia.common.card.IsoCard.Vendor.MASTER, CyroNia.common.card.IsoCard.Vendor.VISA };

                if (!visaCardSubType.Contains<CyroNia.common.card.IsoCard.Vendor>(token.CcVendor))
                {
                    //If VATOff doesn't accept the credit card it should be set to invalid and the field shows invalid
                    TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetInvalidColor(this.VatOffCardNumber);
                    if (vatConfig.NotSupportedCardBehaviour != null)
                    {
                        // Both spellings are accepted, case-insensitively. Yes clears all three
                        // fields, resets their colors, sets ShopTakesRisk and blanks the status.
                        // No sets InValid and marks the token unfilled.
                        if (vatConfig.NotSupportedCardBehaviour.Equals("alert to merchant", StringComparison.CurrentCultureIgnoreCase) ||
                            vatConfig.NotSupportedCardBehaviour.Equals("alerttomerchant", StringComparison.CurrentCultureIgnoreCase))
                        {
                            using (RiskConfirmation msgForm = new RiskConfirmation(UILocals.labConfirmHeader, UILocals.labConfirmCheck,
                                                                           UILocals.VABtnYes, UILocals.VABtnNo))
                            {
                                if (msgForm.ShowDialog().Equals(System.Windows.Forms.DialogResult.Yes))
                                {
                                    VatOffCardNumber.Clear();
                                    VatOffCardScheme.Clear();
                                    VatOffExpirationDate.Clear();
                                    TalviTia.GripsNow.UserInterface.Controls.FieldColors.ResetControl(this.VatOffCardNumber);
                                    TalviTia.GripsNow.UserInterface.Controls.FieldColors.ResetControl(this.VatOffExpirationDate);
                                    vatOffState = VATOffStates.ShopTakesRisk;
                                    SetState(string.Empty);
                                }
                                else
                                {
                                    vatOffState = VATOffStates.InValid;
                                    token.IsFilled = false;
                                }
                            }
                        }
                        // This is a separate test, not an else. For a null or unrecognized
                        // behaviour value, the number box turns red but the state stays as
                        // CheckCreditCard left it, which may be Valid.
                        if (vatConfig.NotSupportedCardBehaviour.Equals("stop transaction", StringComparison.CurrentCultureIgnoreCase))
                        {
                            MessageBox.Show(UILocals.MsgErrorCCNotSupported,
                                            UILocals.CaptionVAtOff,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);
                            vatOffState = VATOffStates.InValid;
                            token.IsFilled = false;
                        }
                    }
                }
            }
            else
            {
                // A null or unfilled token always ends InValid with the number box marked.
                vatOffState = VATOffStates.InValid;
                TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetInvalidColor(this.VatOffCardNumber);
            }

            // Only Valid or ShopTakesRisk count as passing; InValid gives false.
            return vatOffState.Equals(VATOffStates.ShopTakesRisk) || vatOffState.Equals(VATOffStates.Valid);
        }

        public void LoadOptions(
            TalviTia.GripsNow.UserInterface.DisplayOptions.TextBlockOptionsType options,
            bool showOptionalFields)
        {
            ShowOptionalFields = showOptionalFields;
            // With null options, only ShowOptionalFields is stored and the labels are reloaded;
            // visibility and size stay unchanged.
            if (!object.Equals(options, null))
            {
                this.options = options;
                SetInvalidEntryEvent(options);
                options.FieldsCollection.SetAllOptions(tlpVatOff, showOptionalFields);
                this.Visible = true;
                // If the options hide every child of the layout panel, the block hides and shrinks
                // to 0x0 so it takes no space. Otherwise its height is fitted to the content.
                if (!AnyVisibleItem())
                {
                    this.Visible = false;
                    this.MinimumSize = new System.Drawing.Size(0, 0);
                    this.Size = this.MinimumSize;
                }
                else
                    SetMinHeigth();
            }
            ReloadUI();
        }

        private void SetCardNumber(TalviTia.GripsNow.Input.TokenDisplayType token)
        {
        }

        /// <summary>
        /// The scheme box is ignored, because it is derived from the number. Either of the two
        /// editable fields being non-empty is enough.
        /// </summary>
        public bool isControlFilled()
        {
            bool entryFilled = false;

            entryFilled = entryFilled || !string.IsNullOrEmpty(VatOffCardNumber.Text);
            entryFilled = entryFilled || !string.IsNullOrEmpty(VatOffExpirationDate.Text);

            return entryFilled;
        }

        private void SetMinHeigth()
        {
            // Width stays as it is; only the height comes from GetMinHeight, and the current size
            // is snapped to the new minimum.
            int height = GetMinHeight();
            this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, height);
            this.Size = this.MinimumSize;
        }
        #endregion


        private void ValidationControl_Enter(object sender, EventArgs e)
        {
            // Entering the number or date box recolors it through FieldColors.SetControl.
            TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetControl(sender as Control);
        }

        private void CreditCardNumber_Leave(object sender, EventArgs e)
        {
            // Ready is posted first. The Token setter and the check below may then overwrite it,
            // and the last posted message wins. For an invalid number, InvalidCCNumber replaces
            // VATOffCCInvalid.
            SetState(UILocals.StateReady);
            Token = new TalviTia.GripsNow.Input.TokenDisplayType(VatOffCardNumber.Text);
            if (!object.Equals(token, null) && token.IsFilled)
            {
                if (!token.IsValidCard)
                {
                    TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetInvalidColor(this.VatOffCardNumber);
                    SetState(UILocals.InvalidCCNumber);
                }
                else
                    this.VatOffCardScheme.Text = token.CcVendor.ToString();
            }
        }

        /// <summary>
        /// If one entry of a block is visible the block is true, if not the block is false
        /// </summary>
        /// <returns></returns>
        private bool AnyVisibleItem()
        {
            // Labels count too, so a single visible label keeps the block shown.
            foreach (Control c in tlpVatOff.Controls)
            {
                if (c.Visible) return true;
            }

            return false;
        }

        /// <summary>
        /// Checks, if creditcard data is according to defined patterns
        /// </summary>
        private void CheckCreditCard()
        {
            vatOffState = VATOffStates.Valid;


            // Gives the last day of the current month plus the configured months, with time
            // removed. Example: today 15 March, 3 months: 15 April, minus 15 days is 31 March,
            // plus 3 months is 30 June. Any expiration value before that date fails.
            DateTime MinimumCreditcardValidityDate = DateTime.Now.AddMonths(1).AddDays(-DateTime.Now.Day).AddMonths(this.MinimumCreditcardValidityInMonths).Date;
            if (VatOffExpirationDate.isValid)
            {
                if (VatOffExpirationDate.Value < MinimumCreditcardValidityDate)
                {
                    SetState(string.Format(UILocals.StateInvalidExpirationDate, this.MinimumCreditcardValidityInMonths));
                    TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetInvalidColor(VatOffExpirationDate);
                    vatOffState = VATOffStates.InValid;
                }
            }
            else
            {
                // An invalid or empty expiration date marks the date box and sets InValid, with no
                // status message.
                TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetInvalidColor(VatOffExpirationDate);
                vatOffState = VATOffStates.InValid;
            }

            // The number is checked last. Its failure only confirms InValid and cannot undo an
            // earlier date failure.
            if (!CheckCardNumber())
            {
                vatOffState = VATOffStates.InValid;
                return;
            }
        }


        /// <summary>
        /// Returns true only for a filled, valid token. A null or empty token clears the scheme and
        /// marks the number box without posting a status.
        /// </summary>
        private bool CheckCardNumber()
        {
            //Check the CC number: if not valid, mark the ccNumberControl
            if (!object.Equals(token, null) && token.IsFilled)
            {
                if (!token.IsValidCard)
                {
                    TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetInvalidColor(this.VatOffCardNumber);
                    SetState(UILocals.VATOffCCInvalid);
                    return false;
                }
            }
            else
            {
                VatOffCardScheme.Clear();
                TalviTia.GripsNow.UserInterface.Controls.FieldColors.SetInvalidColor(this.VatOffCardNumber);
                return false;
            }

            return true;
        }

        private void SetState(string text)
        {
            // The block itself is the sender, and the text becomes the event argument.
            SetStatus(this, new TalviTia.GripsNow.Input.SetStatusEventArgs(text));
        }

        public string CurrencyFormat
        {
            set { }
        }
    }
}
