using System.Drawing;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Error dialog: the message, and the details behind a button.
    /// </summary>
    public class ErrorMessageBox : Form
    {
        public ErrorMessageBox(string message, string detail)
        {
            Text = UILocals.CaptionError;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            Label text = new Label();
            text.AutoSize = true;
            text.MaximumSize = new Size(460, 0);
            text.Text = message;

            TextBox details = new TextBox();
            details.Multiline = true;
            details.ReadOnly = true;
            details.ScrollBars = ScrollBars.Both;
            details.Size = new Size(460, 160);
            details.Text = detail;
            details.Visible = false;

            Button ok = new Button();
            ok.Text = UILocals.btnOK;
            ok.DialogResult = DialogResult.OK;
            AcceptButton = ok;
            CancelButton = ok;

            Button showDetails = new Button();
            showDetails.AutoSize = true;
            showDetails.Text = "Details";
            showDetails.Enabled = !string.IsNullOrEmpty(detail);
            showDetails.Click += delegate { details.Visible = !details.Visible; };

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Fill;
            buttons.Controls.Add(ok);
            buttons.Controls.Add(showDetails);

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Controls.Add(text, 0, 0);
            layout.Controls.Add(buttons, 0, 1);
            layout.Controls.Add(details, 0, 2);
            Controls.Add(layout);
        }
    }
}
