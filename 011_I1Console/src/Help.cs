/*
 * Shows a fixed-size about window, centred on the screen. Its label gives the program version and
 * the command-line switches. When the window is shown as a dialog, its OK button closes it with
 * DialogResult.OK.
 */
using System.Reflection;
using System.Windows.Forms;

namespace I1Console
{
    /// <summary>
    /// About I1Console: its version and its switches.
    /// </summary>
    public class Help : Form
    {
        public Help()
        {
            Text = "About I1Console";
            ClientSize = new System.Drawing.Size(460, 330);
            StartPosition = FormStartPosition.CenterScreen;
            Button ok = new Button { Name = "btnOk", Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Label text = new Label
            {
                Name = "lblText",
                Dock = DockStyle.Fill,
                Text = "I1Console " + Assembly.GetExecutingAssembly().GetName().Version + "\n\n" +
                       "-f <file>          issue (or run the request in) the file\n" +
                       "(no argument)      run the input file of the settings\n" +
                       "-void, -reissue    find a cheque and void or reissue it\n" +
                       "-reprint           reprint the last cheque\n" +
                       "-config, -inst     settings (installation: -SenderID, -ProductID)\n" +
                       "-fi                input type and file settings\n" +
                       "-m                 operator menu\n" +
                       "-tt                test issue\n" +
                       "-folder <dir>      configuration folder\n" +
                       "-help              this window"
            };
            // Docking lays out later-added controls first. So the OK button takes the bottom
            // strip, and the label then fills what is left. Adding the label last would let it
            // cover the button.
            Controls.Add(text);
            Controls.Add(ok);
            // Enter clicks OK.
            AcceptButton = ok;
        }
    }
}
