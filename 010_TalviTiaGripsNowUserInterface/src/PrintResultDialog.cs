/*
 * Offers three buttons that all close the dialog with DialogResult.OK. Each click first records
 * its PrintResultEnum value, which the caller reads from PrintResult.
 */
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Asks after printing whether the form came out; closing the dialog counts as printed.
    /// </summary>
    public class PrintResultDialog : Form
    {
        /// <summary>
        /// Starts as Successfull, so a dialog closed without any button, such as by the title bar,
        /// reports a successful print.
        /// </summary>
        private PrintResultEnum printResult = PrintResultEnum.Successfull;

        public PrintResultDialog()
        {
            DialogLayout.Setup(this, UILocals.cmdPrintCheque);
            Label question = new Label();
            question.AutoSize = true;
            question.Text = "Was the tax free form printed correctly?";
            DialogLayout.Column(this, question, DialogLayout.Buttons(
                CreateButton("Printed", PrintResultEnum.Successfull),
                CreateButton(UILocals.cmdReprintCheque, PrintResultEnum.Reprint),
                CreateButton(UILocals.cmdVoidCheque, PrintResultEnum.Void)));
        }

        public PrintResultEnum PrintResult
        {
            get { return printResult; }
        }

        private Button CreateButton(string text, PrintResultEnum result)
        {
            Button button = DialogLayout.Button(text, DialogResult.OK);
            // The Click handler runs before ShowDialog returns, so PrintResult already holds the
            // chosen value when the caller reads it.
            button.Click += delegate { printResult = result; };
            return button;
        }
    }
}
