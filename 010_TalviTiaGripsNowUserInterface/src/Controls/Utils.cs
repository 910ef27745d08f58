namespace TalviTia.GripsNow.UserInterface.Controls
{
    using System.Windows.Forms;


    public class Utils
    {
        #region Public Methods and Operators

        public static bool ValidateAmountValue(string value)
        {
            decimal result;
            // Empty text passes; text that is not a number, or too large to parse, does not.
            bool parsed = decimal.TryParse(value, out result);

            // Below one trillion passes: 999999999999 is accepted, 1000000000000 is rejected.
            // Negative values also pass.
            if (string.IsNullOrEmpty(value) || parsed && result < Constants.maxAmount)
            {
                return true;
            }

            if (UILocals.MsgPassportNumberInvalidCaracter != null)
            {
                MessageBox.Show(UILocals.MsgAmountValueToHigh, UILocals.MsgCaptionWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        #endregion
    }
}
