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
            Text = UILocals.cmdAbout;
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
            text.Text = string.Join("\n", new string[] {
                info.Product, "Version " + info.Version, info.Copyright, info.Company, string.Empty, connectionInfo });

            Button ok = new Button();
            ok.Text = UILocals.btnOK;
            ok.DialogResult = DialogResult.OK;
            AcceptButton = ok;
            CancelButton = ok;

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Controls.Add(text, 0, 0);
            layout.Controls.Add(ok, 0, 1);
            ok.Anchor = AnchorStyles.Right;
            Controls.Add(layout);
        }
    }
}
