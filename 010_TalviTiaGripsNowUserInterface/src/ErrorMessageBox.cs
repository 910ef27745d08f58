/*
 * Shows an error message with a Details button that toggles a hidden, read-only, scrollable text
 * box below the buttons. The button is disabled when no detail text was given.
 */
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
            DialogLayout.Setup(this, UILocals.CaptionError);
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
            // Hidden at first; because the dialog sizes itself to its content, showing the box
            // makes the form grow and hiding it shrinks it again.
            details.Visible = false;

            Button ok = DialogLayout.Button(UILocals.btnOK, DialogResult.OK);
            AcceptButton = ok;
            CancelButton = ok;
            // DialogResult.None keeps the dialog open while toggling the details.
            Button showDetails = DialogLayout.Button("Details", DialogResult.None);
            showDetails.Enabled = !string.IsNullOrEmpty(detail);
            showDetails.Click += delegate { details.Visible = !details.Visible; };

            // The details box is the last row, so it appears under the button row.
            DialogLayout.Column(this, text, DialogLayout.Buttons(showDetails, ok), details);
        }
    }
}
