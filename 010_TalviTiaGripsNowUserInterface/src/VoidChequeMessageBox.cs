using System.Globalization;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Asks whether the cheque shown by its document id and amounts is voided.
    /// </summary>
    public class VoidChequeMessageBox : YesNoMessageBox
    {
        public VoidChequeMessageBox()
        {
            Text = UILocals.MsgVoidCaption;
        }

        public void SetAmounts(string numericDocIdentifier, decimal totalGrossAmount, decimal totalRefundAmount)
        {
            Content.Text = string.Format(CultureInfo.CurrentCulture,
                "Void this cheque?\n\nDocument id: {0}\nGross amount: {1:N2}\nRefund amount: {2:N2}",
                numericDocIdentifier, totalGrossAmount, totalRefundAmount);
        }
    }
}
