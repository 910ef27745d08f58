using System.Drawing;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Asks after printing whether the form came out; closing the dialog counts as printed.
    /// </summary>
    public class PrintResultDialog : Form
    {
        private PrintResultEnum printResult = PrintResultEnum.Successfull;

        public PrintResultDialog()
        {
            Text = UILocals.cmdPrintCheque;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            Label question = new Label();
            question.AutoSize = true;
            question.Text = "Was the tax free form printed correctly?";

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Controls.Add(CreateButton("Printed", PrintResultEnum.Successfull));
            buttons.Controls.Add(CreateButton(UILocals.cmdReprintCheque, PrintResultEnum.Reprint));
            buttons.Controls.Add(CreateButton(UILocals.cmdVoidCheque, PrintResultEnum.Void));

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Controls.Add(question, 0, 0);
            layout.Controls.Add(buttons, 0, 1);
            Controls.Add(layout);
        }

        public PrintResultEnum PrintResult
        {
            get { return printResult; }
        }

        private Button CreateButton(string text, PrintResultEnum result)
        {
            Button button = new Button();
            button.AutoSize = true;
            button.Text = text;
            button.DialogResult = DialogResult.OK;
            button.Click += delegate { printResult = result; };
            return button;
        }
    }
}
