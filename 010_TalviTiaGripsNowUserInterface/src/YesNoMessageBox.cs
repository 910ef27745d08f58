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
        private readonly Button buttonYes = new Button();
        private readonly Button buttonNo = new Button();

        public YesNoMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            content.AutoSize = true;
            content.MaximumSize = new Size(420, 0);
            content.Margin = new Padding(0, 0, 0, 12);

            buttonYes.Text = "Yes";
            buttonYes.DialogResult = DialogResult.Yes;
            buttonNo.Text = "No";
            buttonNo.DialogResult = DialogResult.No;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Dock = DockStyle.Fill;
            buttons.Controls.Add(buttonNo);
            buttons.Controls.Add(buttonYes);

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Controls.Add(content, 0, 0);
            layout.Controls.Add(buttons, 0, 1);
            Controls.Add(layout);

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
