/*
 * Builds a question form with a wrapping text label above a row holding a Yes and a No button,
 * arranged by DialogLayout. Callers change the text and captions through the properties that hand
 * out these controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Question box whose text and button captions the caller sets; Yes or No is the result.
    /// </summary>
    public class YesNoMessageBox : Form
    {
        private readonly Label content = new Label();
        private readonly Button buttonYes = DialogLayout.Button("Yes", DialogResult.Yes);
        private readonly Button buttonNo = DialogLayout.Button("No", DialogResult.No);

        public YesNoMessageBox()
        {
            DialogLayout.Setup(this, string.Empty);
            content.AutoSize = true;
            // A height of 0 sets no height limit, so the auto-sized label wraps long text at 420
            // pixels and grows downward.
            content.MaximumSize = new Size(420, 0);
            content.Margin = new Padding(0, 0, 0, 12);
            DialogLayout.Column(this, content, DialogLayout.Buttons(buttonYes, buttonNo));
            // Enter clicks Yes and Escape clicks No.
            AcceptButton = buttonYes;
            CancelButton = buttonNo;
        }

        public Label Content
        {
            get { return content; }
        }

        public Button ButtonYes
        {
            get { return buttonYes; }
        }

        public Button ButtonNo
        {
            get { return buttonNo; }
        }
    }
}
