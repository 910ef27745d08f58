using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Shows the program's name, version and copyright and the connection it uses.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox(string connectionInfo)
        {
            AssemblyInfo info = new AssemblyInfo(Assembly.GetEntryAssembly());
            DialogLayout.Setup(this, UILocals.cmdAbout);
            Label text = new Label();
            text.AutoSize = true;
            // A width of 460 with height 0 lets the label wrap long lines and grow downward
            // instead of widening the dialog.
            text.MaximumSize = new Size(460, 0);
            text.Text = string.Join("\n", new string[] {
                info.Product, "Version " + info.Version, info.Copyright, info.Company, string.Empty, connectionInfo });
            Button ok = DialogLayout.Button(UILocals.btnOK, DialogResult.OK);
            // OK is both the accept and the cancel button, so Enter and Escape both close the
            // dialog with DialogResult.OK.
            AcceptButton = ok;
            CancelButton = ok;
            DialogLayout.Column(this, text, DialogLayout.Buttons(ok));
        }
    }
}
