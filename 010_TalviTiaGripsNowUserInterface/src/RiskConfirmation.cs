/*
 * Shows the header as both caption and bold text, then a confirmation check box and Yes/No
 * buttons. Yes starts disabled and follows the check box, so the merchant must tick it before
 * accepting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Asks the merchant to take a risk: Yes can only be chosen after the confirmation is ticked.
    /// </summary>
    public class RiskConfirmation : Form
    {
        public RiskConfirmation(string header, string check, string yes, string no)
        {
            DialogLayout.Setup(this, header);
            Label headerLabel = new Label();
            headerLabel.AutoSize = true;
            headerLabel.MaximumSize = new Size(460, 0);
            headerLabel.Font = new Font(Font, FontStyle.Bold);
            headerLabel.Text = header;

            CheckBox confirm = new CheckBox();
            confirm.AutoSize = true;
            confirm.MaximumSize = new Size(460, 0);
            confirm.Text = check;

            Button buttonYes = DialogLayout.Button(yes, DialogResult.Yes);
            buttonYes.Enabled = false;
            // Unticking the box disables Yes again.
            confirm.CheckedChanged += delegate { buttonYes.Enabled = confirm.Checked; };
            Button buttonNo = DialogLayout.Button(no, DialogResult.No);
            // No is the cancel button and no accept button is set, so Escape answers No and Enter
            // does not default to Yes.
            CancelButton = buttonNo;

            DialogLayout.Column(this, headerLabel, confirm, DialogLayout.Buttons(buttonYes, buttonNo));
        }
    }
}
