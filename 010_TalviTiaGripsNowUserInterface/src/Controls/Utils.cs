namespace TalviTia.GripsNow.UserInterface.Controls
{
    using System.Windows.Forms;


    public class Utils
    {
        #region Public Methods and Operators

        public static bool ValidateAmountValue(string value)
        {
            long result;
            // When parsing fails, for example on non-numeric or out-of-range text, result is 0,
            // which passes the check below.
            long.TryParse(value, out result);

            // Below one trillion passes: 999999999999 is accepted, 1000000000000 is rejected.
            // Negative values also pass.
            if (result < 1000000000000)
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
