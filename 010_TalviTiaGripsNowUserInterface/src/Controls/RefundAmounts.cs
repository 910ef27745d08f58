/*
 * Shows refund totals for a transaction as read-only numeric fields in a two-row table: purchase,
 * VAT, net, refund, admin charge, traveller fee, VAT-off discount and VAT-off payment. Amounts
 * come in four ways: RefundDetails replaces everything, SetClientCalcValues and
 * SetRealTimeCalcValues overwrite some fields, and AddRefundDetails adds to the shown totals. The
 * stored refundDetails and vatOffConfig drive CalcFee, which derives the traveller fee, rounds it
 * with VatOffRound and clamps it with CheckFee. VAT-off payment is shown as net plus that fee.
 * VatOffConfig must be set before amounts arrive, or no fee is computed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface.DisplayOptions;
using TalviTia.GripsNow.UserInterface.Utils;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    ///     refund amounts block
    /// </summary>
    public class RefundAmounts : BlockControlBase, IBlockControl
    {
        /// <summary>
        /// These five constants are matched, ignoring case, against TravellerFeeI.Base and
        /// TravellerFeeI.Type in CalcFee.
        /// </summary>
        private const string GROSS = "gross";
        private const string NET = "net";
        private const string VAT = "vat";
        private const string FIXAMOUNT = "fix";
        private const string PERCENT = "percentage";
        /// <summary>
        /// The constructor applies this format to all eight amount fields. Setting CurrencyFormat
        /// replaces it on seven of them.
        /// </summary>
        private const string DecimalFormat = "0,0.#0";
        /// <summary>
        /// Set only by LoadOptions with a non-null value. EntriesValid skips validation while this
        /// is null.
        /// </summary>
        private TextBlockOptionsType options;
        /// <summary>
        /// The fee base that CalcFee reads. The Calc-value setters adopt their first non-null
        /// argument here and then copy fields into it. AddRefundDetails never changes it.
        /// </summary>
        private IRefundDetails refundDetails;
        /// <summary>
        /// Static, so one flag is shared by every instance. This class only stores and returns it.
        /// </summary>
        private static bool formIsLoaded;
        private IVatOffConfiguration vatOffConfig;
        /// <summary>
        /// Holds the final fee in NetAmount and is exposed through Fee. CalcFee replaces it on each
        /// run, and CheckFee creates it when it is still null, so Fee returns null until one of
        /// them has run with a configuration.
        /// </summary>
        private ITravellerFee amounts;
        /// <summary>
        /// Only the value "down", in any case, makes TravellerFeeBaseRoundDown truncate the fee
        /// base. Every other value leaves the base unchanged.
        /// </summary>
        private string _travellerFeeBaseRounding = "";

        /// <summary>
        /// The empty delegate lets SetToolTipText(Exception) raise the event without a null check
        /// when nobody has subscribed.
        /// </summary>
        public event TokenInput.SetStatusEventHandler SetStatus = delegate { };

        public string TravellerFeeBaseRounding
        {
            get { return _travellerFeeBaseRounding; }
            set { _travellerFeeBaseRounding = value; }
        }
        
        /// <summary>
        /// A non-null configuration makes the fee box editable exactly when
        /// TravellerFeeI.IsChangeable is true. Setting null leaves ReadOnly as it was. No fee is
        /// recalculated here.
        /// </summary>
        public IVatOffConfiguration VatOffConfig
        {
            get { return vatOffConfig; }
            set
            {
                vatOffConfig = value;
                if (!Equals(vatOffConfig, null))
                {
                    TravellerFee.ReadOnly = !vatOffConfig.TravellerFeeI.IsChangeable;                    
                }
            }
        }

        /// <summary>
        /// Shows or hides the fee box and its label together. The getter reflects only the box.
        /// </summary>
        public bool VatOffVisible
        {
            get { return TravellerFee.Visible; }
            set
            {
                TravellerFee.Visible = value;
                labFee.Visible = value;
            }
        }

        public ITravellerFee Fee
        {
            get
            {
                return amounts;
            }
        }

        /// <summary>
        ///     Get/Set the refund details from the business logic layer (=travel)
        /// </summary>
        public IRefundDetails RefundDetails
        {
            get { return refundDetails; }
            // Any assignment, null included, clears all fields first and then redisplays from the
            // new details.
            set
            {
                refundDetails = value;
                SetRefundDetails();
            }
        }

        /// <summary>
        /// Shares TravellerFee.ReadOnly with the VatOffConfig setter, so whichever runs last
        /// decides.
        /// </summary>
        public bool IsChangeable
        {
            get { return !TravellerFee.ReadOnly; }
            set { TravellerFee.ReadOnly = !value; }
        }

        public static bool FormIsLoaded
        {
            get { return formIsLoaded; }
            set { formIsLoaded = value; }
        }

        /// <summary>
        /// Overrides the localized charge label that the constructor sets.
        /// </summary>
        public void TranslateChargeVatOffForITA(string strval)
        {
            labCharge.Text = strval;
        }

        private string _currencyFormat = string.Empty;

        /// <summary>
        ///     standard c'tor
        /// </summary>
        public RefundAmounts()
        {
            // needed by designer
            InitializeComponent();

            TotalChargeAmount.TextFormat = DecimalFormat;
            TotalPurchaseAmount.TextFormat = DecimalFormat;
            TotalRefundAmount.TextFormat = DecimalFormat;
            TotalVATAmount.TextFormat = DecimalFormat;
            TravellerFee.TextFormat = DecimalFormat;
            TotalNetPurchaseAmount.TextFormat = DecimalFormat;
            TotalVATOffDiscountAmount.TextFormat = DecimalFormat;
            TotalVATOffPayment.TextFormat = DecimalFormat;

            labCharge.Text = UILocals.labRACharge;
            labTotalNetPurchaseAmount.Text = UILocals.labRefundable;
            labPurchace.Text = UILocals.labRAPurchase;
            labRefund.Text = UILocals.labRefund;
            labVAT.Text = UILocals.labRAVat;
            labFee.Text = UILocals.labTravellerFee;
            labTotalVATOffDiscountAmount.Text = UILocals.labTotalVATOffDiscountAmount;
	        labTotalVATOffPayment.Text = UILocals.labTotalVATOffPayment;
            // Puts every amount field at "0" before any data arrives.
            Clear();

            // define actual visible table layout panel
            Tlp = tlpRefundAmounts;

            // These start hidden. VatOffVisible is what shows the fee box and its label again.
            TravellerFee.Visible = false;
            labCharge.Visible = false;
            TotalChargeAmount.Visible = false;
        }

        /// <summary>
        /// The min/max tooltip appears only when isVatOff is true and a fee configuration exists.
        /// In every other case the tooltips of the whole block are cleared.
        /// </summary>
        public void SetMinMaxFeeToolTip(bool isVatOff)
        {
            if (!Equals(vatOffConfig, null) && !Equals(vatOffConfig.TravellerFeeI, null))
            {
                if (isVatOff)
                {
                    SetToolTipText(string.Format(UILocals.ToolTipTravellerFee,
                        vatOffConfig.TravellerFeeI.MinimumFee,
                        vatOffConfig.TravellerFeeI.MaximumFee));
                    return;
                }
            }

            SetToolTipText(string.Empty);
        }

        /// <summary>
        /// Updates only the refund and charge fields, plus net and VAT-off payment when the net
        /// amount is flagged as set. The fee is not recalculated, so payment adds the fee currently
        /// shown.
        /// </summary>
        public void SetRealTimeCalcValues(IRefundDetails refundDetails)
        {
            if (!Equals(refundDetails, null))
            {
                if (Equals(this.refundDetails, null))
                {
                    this.refundDetails = refundDetails;
                }

                // Only TotalRefundAmount is copied into the stored details, so a later CalcFee
                // still uses the stored gross, net and VAT values.
                this.refundDetails.TotalRefundAmount = refundDetails.TotalRefundAmount;
                TotalRefundAmount.DecimalValue = refundDetails.TotalRefundAmount;
                FieldColors.ResetControl(TotalRefundAmount);

                TotalChargeAmount.DecimalValue = refundDetails.AdminCharge;
                FieldColors.ResetControl(TotalChargeAmount);
                
                //Set Only when set by the responding device
                if(refundDetails.TotalNetAmountIsSet)
                {
                    TotalNetPurchaseAmount.DecimalValue = refundDetails.TotalNetAmount;
                    FieldColors.ResetControl(TotalNetPurchaseAmount);

                    TotalVATOffPayment.DecimalValue = TotalNetPurchaseAmount.DecimalValue + TravellerFee.DecimalValue;
                    FieldColors.ResetControl(TotalVATOffPayment);                
                }
            }
        }

        /// <summary>
        /// Copies gross, VAT, net and fee into the stored details, so the following CalcFee uses
        /// these new values as its base.
        /// </summary>
        public void SetClientCalcValues(IRefundDetails refundDetails)
        {
            if (!Equals(refundDetails, null))
            {
                if (Equals(this.refundDetails, null))
                {
                    this.refundDetails = refundDetails;
                }

                this.refundDetails.TotalGrossAmount = refundDetails.TotalGrossAmount;
                this.refundDetails.TotalVATAmount = refundDetails.TotalVATAmount;
                this.refundDetails.TotalNetAmount = refundDetails.TotalNetAmount;
	            this.refundDetails.TotalFeeAmount = refundDetails.TotalFeeAmount;
                // The VAT field shows the fee amount of the argument, not its TotalVATAmount.
                TotalVATAmount.DecimalValue = refundDetails.TotalFeeAmount;
                FieldColors.ResetControl(TotalChargeAmount);

                // A gross of zero or less leaves the purchase field at its previous value.
                if (refundDetails.TotalGrossAmount > 0)
                {
                    TotalPurchaseAmount.DecimalValue = refundDetails.TotalGrossAmount;
                    FieldColors.ResetControl(TotalRefundAmount);                    
                }

                TotalNetPurchaseAmount.DecimalValue = refundDetails.TotalNetAmount;
                FieldColors.ResetControl(TotalNetPurchaseAmount);

                // The fee is computed before the payment line below, so payment includes the new
                // fee.
                if (!Equals(vatOffConfig, null))
                {
                    CalcFee();
                }
                FieldColors.ResetControl(TravellerFee);

                TotalVATOffPayment.DecimalValue = TotalNetPurchaseAmount.DecimalValue + TravellerFee.DecimalValue;
                FieldColors.ResetControl(TotalVATOffPayment);
            }
        }

        /// <summary>
        /// Clear runs first, so any field this method skips shows "0" instead of an older value.
        /// For example, purchase stays "0" when gross is not positive.
        /// </summary>
        private void SetRefundDetails()
        {
            Clear();
            if (!Equals(refundDetails, null))
            {
                TotalVATAmount.DecimalValue = refundDetails.TotalVATAmount;

                FieldColors.ResetControl(TotalVATAmount);
                
                // When a per-rate list is present, its sum replaces TotalVATAmount. Rates of 1.90
                // and 3.50 show 5.40, and an empty list shows 0.
                if (refundDetails.RefundPerVATI != null)
                {
                    TotalVATAmount.Text = "0";
                    foreach (IRefundPerVATRate rpv in refundDetails.RefundPerVATI)
                    {
                        TotalVATAmount.DecimalValue += rpv.VATAmount;
                    }
                }

                TotalChargeAmount.DecimalValue = refundDetails.AdminCharge;
                FieldColors.ResetControl(TotalChargeAmount);

                if (refundDetails.TotalGrossAmount > 0)
                {
                    TotalPurchaseAmount.DecimalValue = refundDetails.TotalGrossAmount;
                    FieldColors.ResetControl(TotalPurchaseAmount);
                }

                TotalRefundAmount.DecimalValue = refundDetails.TotalRefundAmount;
                FieldColors.ResetControl(TotalRefundAmount);

                TotalNetPurchaseAmount.DecimalValue = refundDetails.TotalNetAmount;
                FieldColors.ResetControl(TotalNetPurchaseAmount);

                // The fee has to be computed before the payment sum below uses TravellerFee.
                if (!Equals(vatOffConfig, null))
                {
                    CalcFee();
                }
                FieldColors.ResetControl(TravellerFee);
                TotalVATOffPayment.DecimalValue = TotalNetPurchaseAmount.DecimalValue + TravellerFee.DecimalValue;
                FieldColors.ResetControl(TotalVATOffPayment);
            }
        }

        /// <summary>
        /// Adds the argument to the totals already shown instead of replacing them. The fee base is
        /// still the stored refundDetails, not these summed fields.
        /// </summary>
        public void AddRefundDetails(IRefundDetails refundDetails)
        {
            if (!Equals(refundDetails, null))
            {
                try
                {


                    // The VAT field accumulates TotalFeeAmount, and the charge field accumulates
                    // TotalDebitAmount.
                    TotalVATAmount.DecimalValue =
                        TotalVATAmount.DecimalValue + refundDetails.TotalFeeAmount;
                    FieldColors.ResetControl(TotalVATAmount);

                    TotalChargeAmount.DecimalValue =
                        TotalChargeAmount.DecimalValue + refundDetails.TotalDebitAmount;
                    FieldColors.ResetControl(TotalChargeAmount);

                  // The purchase field is updated only if the new sum is positive. Otherwise it
                  // keeps its old value.
                  if (TotalPurchaseAmount.DecimalValue + refundDetails.TotalGrossAmount > 0)
                  {
                    TotalPurchaseAmount.DecimalValue = TotalPurchaseAmount.DecimalValue + refundDetails.TotalGrossAmount;
                    FieldColors.ResetControl(TotalPurchaseAmount);
                  }

                    TotalRefundAmount.DecimalValue =
                        TotalRefundAmount.DecimalValue + refundDetails.TotalRefundAmount;
                    FieldColors.ResetControl(TotalRefundAmount);

                    TotalNetPurchaseAmount.DecimalValue = TotalNetPurchaseAmount.DecimalValue + refundDetails.TotalNetAmount;
                    FieldColors.ResetControl(TotalNetPurchaseAmount);

                    // Payment is summed before CalcFee runs, so it uses the fee shown before this
                    // call.
                    TotalVATOffPayment.DecimalValue = TotalNetPurchaseAmount.DecimalValue + TravellerFee.DecimalValue;
                    FieldColors.ResetControl(TotalVATOffPayment);      
              
                    if (!Equals(vatOffConfig, null))
                    {
                        CalcFee();
                    }
                    FieldColors.ResetControl(TravellerFee);
                }
                catch (Exception r)
                {

                    r.ToString();
                }
            }
        }

        /// <summary>
        /// Uses the message of the innermost inner exception. For A with inner B with inner C, the
        /// text is C's message. An exception without an inner one shows MsgErrorUnknown instead of
        /// its own message. The same text also goes to SetStatus listeners.
        /// </summary>
        public void SetToolTipText(Exception ex)
        {
            if (!Equals(ex, null))
            {
                String errormessage = UILocals.MsgErrorUnknown;
                Exception i = ex.InnerException;
                while (!Equals(i, null))
                {
                    errormessage = i.Message;
                    i = i.InnerException;
                }

                SetToolTipText(errormessage);
                SetStatus(this, new SetStatusEventArgs(errormessage));
            }
        }

        /// <summary>
        /// Sets the tip on the panel and its direct children only. Passing an empty string clears
        /// them.
        /// </summary>
        public void SetToolTipText(String text)
        {
            toolTip1.SetToolTip(tlpRefundAmounts, text);
            foreach (Control c in tlpRefundAmounts.Controls)
            {
                toolTip1.SetToolTip(c, text);
            }
        }

        /// <summary>
        ///     is set programmatically, always true here,
        ///     checks must be done at a higher level
        /// </summary>
        public bool Filled
        {
            get { return true; }
        }

        /// <summary>
        ///     check entries for syntax and length
        /// </summary>
        /// <returns>false, if entries are not valid</returns>
        public bool EntriesValid()
        {
            // Any failure inside validation is rethrown as a new Exception that keeps the original
            // as InnerException.
            try
            {
                bool entriesValid = true;

                //only if present, not in all scenarios
                if (!Equals(options, null))
                {
                    entriesValid &= options.FieldsCollection.ValidateAll(this);
                }

                return entriesValid;
            }
            catch (Exception e)
            {
                throw new Exception("DetailedAmountsBlock.EntriesValid: ", e);
            }
        }

        /// <summary>
        /// Two thresholds are checked in turn. Each is active only when it is positive and the
        /// purchase total is strictly above it. For example, with NotificationAmount 1000, a
        /// purchase of 1200 prompts and a purchase of 1000 does not. Cancel on the first prompt
        /// returns Reset at once. Any answer but Yes on the second returns Stop.
        /// </summary>
        public NotificationActions CheckNotification()
        {
            if ((vatOffConfig.NotificationAmount > 0)
                && (vatOffConfig.NotificationAmount < TotalPurchaseAmount.DecimalValue))
            {
                string message = string.Format(UILocals.MsgVatOffNotification, vatOffConfig.NotificationAmount, vatOffConfig.NotificationPhoneNumber);
                DialogResult result = MessageBox.Show(message, 
                                                      UILocals.CaptionPhoneApproval,
                                                      MessageBoxButtons.OKCancel, 
                                                      MessageBoxIcon.Question);

                if (result.Equals(DialogResult.Cancel))
                {
                    return NotificationActions.Reset;
                }
            }
            
            if ((vatOffConfig.VatOffPlusNotificationAmount > 0) 
                && (vatOffConfig.VatOffPlusNotificationAmount < TotalPurchaseAmount.DecimalValue))
            {
                var riskConfirmation = new RiskConfirmation(UILocals.NotificationPlusHeader,
                                                            UILocals.NotificationPlusText,
                                                            UILocals.NotificationYes,
                                                            UILocals.NotificationNo);

                DialogResult result = riskConfirmation.ShowDialog();

                if (!result.Equals(DialogResult.Yes))
                {
                    return NotificationActions.Stop;                    
                }
            }

            return NotificationActions.None;
        }

        /// <summary>
        /// ShowOptionalFields is set even when options is null. In that case the previously loaded
        /// options stay in place.
        /// </summary>
        public void LoadOptions(TextBlockOptionsType options, bool showOptionalFields)
        {
            ShowOptionalFields = showOptionalFields;
            if (!Equals(options, null))
            {
                this.options = options;
                SetInvalidEntryEvent(options);

                options.FieldsCollection.SetAllOptions(tlpRefundAmounts, showOptionalFields);
            }
        }

        /// <summary>
        /// Only the displayed text is reset. The stored refundDetails and the amounts object keep
        /// their values.
        /// </summary>
        public void Clear()
        {
            TotalVATAmount.Text = "0";
            TotalChargeAmount.Text = "0";
            TotalPurchaseAmount.Text = "0";
            TotalRefundAmount.Text = "0";
            TravellerFee.Text = "0";
            TotalNetPurchaseAmount.Text = "0";
            TotalVATOffDiscountAmount.Text = "0";

            TotalVATOffPayment.Text = "0";
        }

        /// <summary>
        ///     enables this blocks fields depending on their options.
        ///     used for dynamic master data inheritance.
        /// </summary>
        public void EnableFields()
        {
            //nothign to do here
        }

        /// <summary>
        ///     disables this blocks fields depending on their options.
        ///     used for dynamic master data inheritance.
        /// </summary>
        public void DisableFields()
        {
            //nothign to do here
        }

        /// <summary>
        ///     reset red validation color background
        /// </summary>
        public void ResetValidation()
        {
            //nothing to do
        }

        /// <summary>
        ///     set the focus at the first control in the block, if there is one
        ///     and the block is not totally empty (everything disabled)
        /// </summary>
        /// <returns>false, if not supported</returns>
        public override bool SelectFirstControl()
        {
            return false;
        }

        /// <summary>
        ///     return minimum height, necessary before paging
        /// </summary>
        public override int GetMinHeight()
        {
            return MinimumSize.Height;
        }

        /// <summary>
        ///     Round the vat off traveller fee with the configured values.
        /// </summary>
        /// <param name="value">the not rounded val</param>
        /// <returns>the rounded value</returns>
        private decimal VatOffRound(decimal value)
        {
            // Scales by 10 to the power of RoundingPrecision. With a precision of 2 the factor is
            // 100.
            decimal powerPrecision = (decimal)Math.Pow(10, vatOffConfig.TravellerFeeI.RoundingPrecision);

            // Rounding type is compared ignoring case. A value other than "up" or "down" falls
            // through to rounding half away from zero.
            if (vatOffConfig.TravellerFeeI.RoundingType.Equals("up", StringComparison.CurrentCultureIgnoreCase))
            {
                if (vatOffConfig.TravellerFeeI.RoundingPrecision == 0)
                {
                    return Math.Ceiling(value);
                }
                // workaround for rounding up at values >= x xx5 x, x = number but not all 5
                decimal expMin = new decimal(0.4) / powerPrecision;
                
                return (Math.Round(value + expMin, vatOffConfig.TravellerFeeI.RoundingPrecision));
            }

            if (vatOffConfig.TravellerFeeI.RoundingType.Equals("down", StringComparison.CurrentCultureIgnoreCase))
            {
                // Truncation at the scaled value: with precision 2, 1.239 becomes 123.9, then 123,
                // then 1.23.
                return Math.Truncate(value * powerPrecision) / powerPrecision;
            }

            // For example, 12.345 with precision 2 gives 12.35, because midpoints round away from
            // zero.
            return Math.Round(value, vatOffConfig.TravellerFeeI.RoundingPrecision, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// A new amounts object is created on each run. For a percentage fee, the chosen base is
        /// divided by 100, multiplied by Value and rounded. For example, gross 123.45 at Value 10
        /// with precision 2 gives 12.345, which rounds to 12.35. With base rounding "down" the base
        /// becomes 123 and the fee 12.30.
        /// </summary>
        private void CalcFee()
        {
            if (!Equals(vatOffConfig, null))
            {
                try
                {
                    amounts = new TravellerFee();
                    // When Base matches none of gross, net or vat, NetAmount keeps whatever a new
                    // TravellerFee holds.
                    if (vatOffConfig.TravellerFeeI.Type.Equals(PERCENT, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (vatOffConfig.TravellerFeeI.Base.Equals(GROSS, StringComparison.CurrentCultureIgnoreCase))
                        {
                            amounts.NetAmount =
                                VatOffRound((TravellerFeeBaseRoundDown(refundDetails.TotalGrossAmount)/100)*
                                            vatOffConfig.TravellerFeeI.Value);
                        }
                        if (vatOffConfig.TravellerFeeI.Base.Equals(NET, StringComparison.CurrentCultureIgnoreCase))
                        {
                            amounts.NetAmount =
                                VatOffRound((TravellerFeeBaseRoundDown(refundDetails.TotalNetAmount)/100)*
                                            vatOffConfig.TravellerFeeI.Value);
                        }
                        if (vatOffConfig.TravellerFeeI.Base.Equals(VAT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            amounts.NetAmount =
                                VatOffRound((TravellerFeeBaseRoundDown(refundDetails.TotalVATAmount)/100)*
                                            vatOffConfig.TravellerFeeI.Value);
                        }
                    }
                    TravellerFee.DecimalValue = amounts.NetAmount;

                    // A fixed fee uses Value as it is, without VatOffRound, and overwrites what
                    // the percentage branch wrote above.
                    if (vatOffConfig.TravellerFeeI.Type.Equals(FIXAMOUNT, StringComparison.CurrentCultureIgnoreCase))
                    {
                        amounts.NetAmount = vatOffConfig.TravellerFeeI.Value;
                        TravellerFee.DecimalValue = vatOffConfig.TravellerFeeI.Value;
                    }
                    // The discount is VAT minus fee, and it is written only when the VAT field is
                    // positive. Otherwise the field keeps its previous value.
                    if (TotalVATAmount.DecimalValue > 0)
                    {
                        TotalVATOffDiscountAmount.DecimalValue = 
                            TotalVATAmount.DecimalValue - TravellerFee.DecimalValue;
                    }
                }
                catch (Exception r)
                {
                    r.ToString();
                }
            }
            // A zero fee skips CheckFee, so MinimumFee is not applied to it.
            if (TravellerFee.DecimalValue != 0)
            {
                CheckFee();
            }
        }

        /// <summary>
        /// The factor 10 to the power 0 is 1, so this truncates to whole units: 123.45 becomes 123.
        /// Amounts of zero or less are returned unchanged.
        /// </summary>
        private decimal TravellerFeeBaseRoundDown(decimal amount)
        {
            if ((amount > 0) && (_travellerFeeBaseRounding.Equals("down", StringComparison.CurrentCultureIgnoreCase)))
            {
                decimal powerPrecision = (decimal)Math.Pow(10, 0);
                return Math.Truncate(amount * powerPrecision) / powerPrecision;
            }

            return amount;
        }
        
        /// <summary>
        /// A limit of -1 or lower disables that bound. The maximum is applied first and the minimum
        /// second, so a minimum above the maximum wins. For example, a fee of 2.00 with minimum 5
        /// and maximum 50 becomes 5. The final shown value is copied into amounts.NetAmount.
        /// </summary>
        internal void CheckFee()
        {
            if (!Equals(vatOffConfig, null))
            {
                if (Equals(amounts, null))
                {
                    amounts = new TravellerFee();
                }

                if ((vatOffConfig.TravellerFeeI.MaximumFee > -1)
                    && (TravellerFee.DecimalValue > vatOffConfig.TravellerFeeI.MaximumFee))
                {
                    TravellerFee.DecimalValue = vatOffConfig.TravellerFeeI.MaximumFee;
                }

                if ((vatOffConfig.TravellerFeeI.MinimumFee > -1)
                    && (TravellerFee.DecimalValue < vatOffConfig.TravellerFeeI.MinimumFee))
                {
                    TravellerFee.DecimalValue = vatOffConfig.TravellerFeeI.MinimumFee;
                }
                amounts.NetAmount = TravellerFee.DecimalValue;
            }
        }

        /// <summary>
        ///     handler for the validated event
        /// </summary>
        private void TravellerFee_Validated(object sender, EventArgs e)
        {
            CheckFee();
        }

        /// <summary>
        /// Write-only. Null and the current value are ignored, so the fields are reformatted only
        /// on a real change.
        /// </summary>
        public string CurrencyFormat
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (_currencyFormat.Equals(value))
                {
                    return;
                }

                _currencyFormat = value;

                UpdateCurrencyFormat();
            }
        }

        /// <summary>Sets the new currency format</summary>
        private void UpdateCurrencyFormat()
        {
            if (_currencyFormat == null)
            {
                return;
            }

            // Each field gets its own RoundFormatProvider. TotalVATOffPayment is not covered here
            // and keeps the format set in the constructor.
            TotalVATAmount.TextFormat = _currencyFormat;
            TotalVATAmount.FormatProvider = new RoundFormatProvider();
            TotalChargeAmount.TextFormat = _currencyFormat;
            TotalChargeAmount.FormatProvider = new RoundFormatProvider();
            TotalPurchaseAmount.TextFormat = _currencyFormat;
            TotalPurchaseAmount.FormatProvider = new RoundFormatProvider();
            TotalRefundAmount.TextFormat = _currencyFormat;
            TotalRefundAmount.FormatProvider = new RoundFormatProvider();
            TravellerFee.TextFormat = _currencyFormat;
            TravellerFee.FormatProvider = new RoundFormatProvider();
            TotalNetPurchaseAmount.TextFormat = _currencyFormat;
            TotalNetPurchaseAmount.FormatProvider = new RoundFormatProvider();
            TotalVATOffDiscountAmount.TextFormat = _currencyFormat;
            TotalVATOffDiscountAmount.FormatProvider = new RoundFormatProvider();
        }

        #region Designer stuff...

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The constructor assigns this panel to Tlp. SetToolTipText and LoadOptions act on its
        /// controls.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpRefundAmounts;
        private System.Windows.Forms.Label labRefund;
        private System.Windows.Forms.Label labPurchace;
        private System.Windows.Forms.Label labCharge;
        private System.Windows.Forms.Label labVAT;
        internal NumericEdit TotalRefundAmount;
        internal NumericEdit TotalPurchaseAmount;
        private System.Windows.Forms.ToolTip toolTip1;
        private NumericEdit TravellerFee;
        private System.Windows.Forms.Label labFee;
        internal NumericEdit TotalVATAmount;
        internal NumericEdit TotalChargeAmount;
        private System.Windows.Forms.Label labTotalNetPurchaseAmount;
        private NumericEdit TotalNetPurchaseAmount;
        internal NumericEdit TotalVATOffDiscountAmount;
        private System.Windows.Forms.Label labTotalVATOffDiscountAmount;
        private NumericEdit TotalVATOffPayment;
        private System.Windows.Forms.Label labTotalVATOffPayment;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds an 8-column, 2-row table with RightToLeft set, which puts column 0 at the right
        /// edge. Each amount box sits with its label in the next column. Every field starts hidden,
        /// read-only and at 0, and the fee box's Validated event is wired to CheckFee.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tlpRefundAmounts = new System.Windows.Forms.TableLayoutPanel();
            TotalVATOffDiscountAmount = new NumericEdit();
            labTotalVATOffDiscountAmount = new System.Windows.Forms.Label();
            TotalNetPurchaseAmount = new NumericEdit();
            labTotalNetPurchaseAmount = new System.Windows.Forms.Label();
            TotalPurchaseAmount = new NumericEdit();
            labPurchace = new System.Windows.Forms.Label();
            TotalVATAmount = new NumericEdit();
            labVAT = new System.Windows.Forms.Label();
            TotalRefundAmount = new NumericEdit();
            labRefund = new System.Windows.Forms.Label();
            TotalChargeAmount = new NumericEdit();
            labCharge = new System.Windows.Forms.Label();
            labFee = new System.Windows.Forms.Label();
            TravellerFee = new NumericEdit();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            TotalVATOffPayment = new NumericEdit();
            labTotalVATOffPayment = new System.Windows.Forms.Label();
            tlpRefundAmounts.SuspendLayout();
            SuspendLayout();
            // 
            // tlpRefundAmounts
            // 
            tlpRefundAmounts.ColumnCount = 8;
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpRefundAmounts.Controls.Add(TotalVATOffDiscountAmount, 0, 0);
            tlpRefundAmounts.Controls.Add(labTotalVATOffDiscountAmount, 1, 0);
            tlpRefundAmounts.Controls.Add(TotalNetPurchaseAmount, 6, 1);
            tlpRefundAmounts.Controls.Add(labTotalNetPurchaseAmount, 7, 1);
            tlpRefundAmounts.Controls.Add(TotalPurchaseAmount, 2, 0);
            tlpRefundAmounts.Controls.Add(labPurchace, 3, 0);
            tlpRefundAmounts.Controls.Add(TotalVATAmount, 4, 0);
            tlpRefundAmounts.Controls.Add(labVAT, 5, 0);
            tlpRefundAmounts.Controls.Add(TotalRefundAmount, 2, 1);
            tlpRefundAmounts.Controls.Add(labRefund, 3, 1);
            tlpRefundAmounts.Controls.Add(TotalChargeAmount, 4, 1);
            tlpRefundAmounts.Controls.Add(labCharge, 5, 1);
            tlpRefundAmounts.Controls.Add(labFee, 7, 0);
            tlpRefundAmounts.Controls.Add(TravellerFee, 6, 0);
            tlpRefundAmounts.Controls.Add(TotalVATOffPayment, 0, 1);
            tlpRefundAmounts.Controls.Add(labTotalVATOffPayment, 1, 1);
            tlpRefundAmounts.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpRefundAmounts.Location = new System.Drawing.Point(3, 3);
            tlpRefundAmounts.Name = "tlpRefundAmounts";
            tlpRefundAmounts.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            tlpRefundAmounts.RowCount = 2;
            tlpRefundAmounts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpRefundAmounts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpRefundAmounts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpRefundAmounts.Size = new System.Drawing.Size(834, 51);
            tlpRefundAmounts.TabIndex = 0;
            // 
            // TotalVATOffDiscountAmount
            // 
            TotalVATOffDiscountAmount.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TotalVATOffDiscountAmount.Dock = System.Windows.Forms.DockStyle.Fill;
            TotalVATOffDiscountAmount.DoubleValue = 0D;
            TotalVATOffDiscountAmount.FormatProvider = null;
            TotalVATOffDiscountAmount.IgnoreFormatProvider = false;
            TotalVATOffDiscountAmount.IntValue = 0;
            TotalVATOffDiscountAmount.IsSelfEditingControl = true;
            TotalVATOffDiscountAmount.Location = new System.Drawing.Point(741, 3);
            TotalVATOffDiscountAmount.MinimumSize = new System.Drawing.Size(80, 4);
            TotalVATOffDiscountAmount.Name = "TotalVATOffDiscountAmount";
            TotalVATOffDiscountAmount.ReadOnly = true;
            TotalVATOffDiscountAmount.Size = new System.Drawing.Size(90, 20);
            TotalVATOffDiscountAmount.TabIndex = 13;
            TotalVATOffDiscountAmount.Text = "0";
            TotalVATOffDiscountAmount.TextFormat = "n";
            TotalVATOffDiscountAmount.Visible = false;
            // 
            // labTotalVATOffDiscountAmount
            // 
            labTotalVATOffDiscountAmount.AutoSize = true;
            labTotalVATOffDiscountAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labTotalVATOffDiscountAmount.Location = new System.Drawing.Point(566, 6);
            labTotalVATOffDiscountAmount.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labTotalVATOffDiscountAmount.Name = "labTotalVATOffDiscountAmount";
            labTotalVATOffDiscountAmount.Size = new System.Drawing.Size(169, 13);
            labTotalVATOffDiscountAmount.TabIndex = 12;
            labTotalVATOffDiscountAmount.Text = "TotalVATOffDiscountAmount";
            labTotalVATOffDiscountAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labTotalVATOffDiscountAmount.Visible = false;
            // 
            // TotalNetPurchaseAmount
            // 
            TotalNetPurchaseAmount.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TotalNetPurchaseAmount.Dock = System.Windows.Forms.DockStyle.Fill;
            TotalNetPurchaseAmount.DoubleValue = 0D;
            TotalNetPurchaseAmount.FormatProvider = null;
            TotalNetPurchaseAmount.IgnoreFormatProvider = false;
            TotalNetPurchaseAmount.IntValue = 0;
            TotalNetPurchaseAmount.IsSelfEditingControl = true;
            TotalNetPurchaseAmount.Location = new System.Drawing.Point(159, 29);
            TotalNetPurchaseAmount.MinimumSize = new System.Drawing.Size(80, 4);
            TotalNetPurchaseAmount.Name = "TotalNetPurchaseAmount";
            TotalNetPurchaseAmount.ReadOnly = true;
            TotalNetPurchaseAmount.Size = new System.Drawing.Size(90, 20);
            TotalNetPurchaseAmount.TabIndex = 11;
            TotalNetPurchaseAmount.Text = "0";
            TotalNetPurchaseAmount.TextFormat = "n";
            TotalNetPurchaseAmount.Visible = false;
            // 
            // labTotalNetPurchaseAmount
            // 
            labTotalNetPurchaseAmount.AutoSize = true;
            labTotalNetPurchaseAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labTotalNetPurchaseAmount.Location = new System.Drawing.Point(81, 32);
            labTotalNetPurchaseAmount.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labTotalNetPurchaseAmount.Name = "labTotalNetPurchaseAmount";
            labTotalNetPurchaseAmount.Size = new System.Drawing.Size(72, 13);
            labTotalNetPurchaseAmount.TabIndex = 10;
            labTotalNetPurchaseAmount.Text = "Refundable";
            labTotalNetPurchaseAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labTotalNetPurchaseAmount.Visible = false;
            // 
            // TotalPurchaseAmount
            // 
            TotalPurchaseAmount.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TotalPurchaseAmount.Dock = System.Windows.Forms.DockStyle.Fill;
            TotalPurchaseAmount.DoubleValue = 0D;
            TotalPurchaseAmount.FormatProvider = null;
            TotalPurchaseAmount.IgnoreFormatProvider = false;
            TotalPurchaseAmount.IntValue = 0;
            TotalPurchaseAmount.IsSelfEditingControl = false;
            TotalPurchaseAmount.Location = new System.Drawing.Point(470, 3);
            TotalPurchaseAmount.MinimumSize = new System.Drawing.Size(80, 4);
            TotalPurchaseAmount.Name = "TotalPurchaseAmount";
            TotalPurchaseAmount.ReadOnly = true;
            TotalPurchaseAmount.Size = new System.Drawing.Size(90, 20);
            TotalPurchaseAmount.TabIndex = 6;
            TotalPurchaseAmount.Text = "0";
            TotalPurchaseAmount.TextFormat = "n";
            TotalPurchaseAmount.Visible = false;
            // 
            // labPurchace
            // 
            labPurchace.AutoSize = true;
            labPurchace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labPurchace.Location = new System.Drawing.Point(404, 6);
            labPurchace.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labPurchace.Name = "labPurchace";
            labPurchace.Size = new System.Drawing.Size(60, 13);
            labPurchace.TabIndex = 2;
            labPurchace.Text = "Purchase";
            labPurchace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labPurchace.Visible = false;
            // 
            // TotalVATAmount
            // 
            TotalVATAmount.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TotalVATAmount.Dock = System.Windows.Forms.DockStyle.Fill;
            TotalVATAmount.DoubleValue = 0D;
            TotalVATAmount.FormatProvider = null;
            TotalVATAmount.IgnoreFormatProvider = false;
            TotalVATAmount.IntValue = 0;
            TotalVATAmount.IsSelfEditingControl = true;
            TotalVATAmount.Location = new System.Drawing.Point(308, 3);
            TotalVATAmount.MinimumSize = new System.Drawing.Size(80, 4);
            TotalVATAmount.Name = "TotalVATAmount";
            TotalVATAmount.ReadOnly = true;
            TotalVATAmount.Size = new System.Drawing.Size(90, 20);
            TotalVATAmount.TabIndex = 4;
            TotalVATAmount.Text = "0";
            TotalVATAmount.TextFormat = "n";
            TotalVATAmount.Visible = false;
            // 
            // labVAT
            // 
            labVAT.AutoSize = true;
            labVAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labVAT.Location = new System.Drawing.Point(271, 6);
            labVAT.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labVAT.Name = "labVAT";
            labVAT.Size = new System.Drawing.Size(31, 13);
            labVAT.TabIndex = 0;
            labVAT.Text = "VAT";
            labVAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labVAT.Visible = false;
            // 
            // TotalRefundAmount
            // 
            TotalRefundAmount.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TotalRefundAmount.Dock = System.Windows.Forms.DockStyle.Fill;
            TotalRefundAmount.DoubleValue = 0D;
            TotalRefundAmount.FormatProvider = null;
            TotalRefundAmount.IgnoreFormatProvider = false;
            TotalRefundAmount.IntValue = 0;
            TotalRefundAmount.IsSelfEditingControl = false;
            TotalRefundAmount.Location = new System.Drawing.Point(470, 29);
            TotalRefundAmount.MinimumSize = new System.Drawing.Size(80, 4);
            TotalRefundAmount.Name = "TotalRefundAmount";
            TotalRefundAmount.ReadOnly = true;
            TotalRefundAmount.Size = new System.Drawing.Size(90, 20);
            TotalRefundAmount.TabIndex = 7;
            TotalRefundAmount.Text = "0";
            TotalRefundAmount.TextFormat = "n";
            TotalRefundAmount.Visible = false;
            // 
            // labRefund
            // 
            labRefund.AutoSize = true;
            labRefund.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labRefund.Location = new System.Drawing.Point(416, 32);
            labRefund.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labRefund.Name = "labRefund";
            labRefund.Size = new System.Drawing.Size(48, 13);
            labRefund.TabIndex = 3;
            labRefund.Text = "Refund";
            labRefund.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labRefund.Visible = false;
            // 
            // TotalChargeAmount
            // 
            TotalChargeAmount.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TotalChargeAmount.Dock = System.Windows.Forms.DockStyle.Fill;
            TotalChargeAmount.DoubleValue = 0D;
            TotalChargeAmount.FormatProvider = null;
            TotalChargeAmount.IgnoreFormatProvider = false;
            TotalChargeAmount.IntValue = 0;
            TotalChargeAmount.IsSelfEditingControl = true;
            TotalChargeAmount.Location = new System.Drawing.Point(308, 29);
            TotalChargeAmount.MinimumSize = new System.Drawing.Size(80, 4);
            TotalChargeAmount.Name = "TotalChargeAmount";
            TotalChargeAmount.ReadOnly = true;
            TotalChargeAmount.Size = new System.Drawing.Size(90, 20);
            TotalChargeAmount.TabIndex = 5;
            TotalChargeAmount.Text = "0";
            TotalChargeAmount.TextFormat = "n";
            TotalChargeAmount.Visible = false;
            // 
            // labCharge
            // 
            labCharge.AutoSize = true;
            labCharge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labCharge.Location = new System.Drawing.Point(255, 32);
            labCharge.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labCharge.Name = "labCharge";
            labCharge.Size = new System.Drawing.Size(47, 13);
            labCharge.TabIndex = 1;
            labCharge.Text = "Charge";
            labCharge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labCharge.Visible = false;
            // 
            // labFee
            // 
            labFee.AutoSize = true;
            labFee.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labFee.Location = new System.Drawing.Point(71, 6);
            labFee.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labFee.Name = "labFee";
            labFee.Size = new System.Drawing.Size(82, 13);
            labFee.TabIndex = 8;
            labFee.Text = "Traveller Fee";
            labFee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labFee.Visible = false;
            // 
            // TravellerFee
            // 
            TravellerFee.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TravellerFee.Dock = System.Windows.Forms.DockStyle.Fill;
            TravellerFee.DoubleValue = 0D;
            TravellerFee.FormatProvider = null;
            TravellerFee.IgnoreFormatProvider = false;
            TravellerFee.IntValue = 0;
            TravellerFee.IsSelfEditingControl = false;
            TravellerFee.Location = new System.Drawing.Point(159, 3);
            TravellerFee.MinimumSize = new System.Drawing.Size(80, 4);
            TravellerFee.Name = "TravellerFee";
            TravellerFee.ReadOnly = true;
            TravellerFee.Size = new System.Drawing.Size(90, 20);
            TravellerFee.TabIndex = 9;
            TravellerFee.Text = "0";
            TravellerFee.TextFormat = "n";
            TravellerFee.Visible = false;
            TravellerFee.Validated += new System.EventHandler(TravellerFee_Validated);
            // 
            // TotalVATOffPayment
            // 
            TotalVATOffPayment.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            TotalVATOffPayment.Dock = System.Windows.Forms.DockStyle.Fill;
            TotalVATOffPayment.DoubleValue = 0D;
            TotalVATOffPayment.FormatProvider = null;
            TotalVATOffPayment.IgnoreFormatProvider = false;
            TotalVATOffPayment.IntValue = 0;
            TotalVATOffPayment.IsSelfEditingControl = false;
            TotalVATOffPayment.Location = new System.Drawing.Point(741, 29);
            TotalVATOffPayment.Name = "TotalVATOffPayment";
            TotalVATOffPayment.ReadOnly = true;
            TotalVATOffPayment.Size = new System.Drawing.Size(90, 20);
            TotalVATOffPayment.TabIndex = 14;
            TotalVATOffPayment.Text = "0";
            TotalVATOffPayment.TextFormat = "n";
            TotalVATOffPayment.Visible = false;
            // 
            // labTotalVATOffPayment
            // 
            labTotalVATOffPayment.AutoSize = true;
            labTotalVATOffPayment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labTotalVATOffPayment.Location = new System.Drawing.Point(610, 32);
            labTotalVATOffPayment.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            labTotalVATOffPayment.Name = "labTotalVATOffPayment";
            labTotalVATOffPayment.Size = new System.Drawing.Size(125, 13);
            labTotalVATOffPayment.TabIndex = 15;
            labTotalVATOffPayment.Text = "TotalVATOffPayment";
            labTotalVATOffPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labTotalVATOffPayment.Visible = false;
            // 
            // RefundAmounts
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tlpRefundAmounts);
            Name = "RefundAmounts";
            Padding = new System.Windows.Forms.Padding(3);
            Size = new System.Drawing.Size(840, 57);
            tlpRefundAmounts.ResumeLayout(false);
            tlpRefundAmounts.PerformLayout();
            ResumeLayout(false);

        }
        #endregion
    }
}
