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
            Text = header;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            Label headerLabel = new Label();
            headerLabel.AutoSize = true;
            headerLabel.MaximumSize = new Size(460, 0);
            headerLabel.Font = new Font(Font, FontStyle.Bold);
            headerLabel.Text = header;

            CheckBox confirm = new CheckBox();
            confirm.AutoSize = true;
            confirm.MaximumSize = new Size(460, 0);
            confirm.Text = check;

            Button buttonYes = new Button();
            buttonYes.AutoSize = true;
            buttonYes.Text = yes;
            buttonYes.DialogResult = DialogResult.Yes;
            buttonYes.Enabled = false;
            confirm.CheckedChanged += delegate { buttonYes.Enabled = confirm.Checked; };

            Button buttonNo = new Button();
            buttonNo.AutoSize = true;
            buttonNo.Text = no;
            buttonNo.DialogResult = DialogResult.No;
            CancelButton = buttonNo;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Fill;
            buttons.Controls.Add(buttonNo);
            buttons.Controls.Add(buttonYes);

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Controls.Add(headerLabel, 0, 0);
            layout.Controls.Add(confirm, 0, 1);
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);
        }
    }
}
