/*
 * Builds a small operator window with four buttons above a status line. The void, reissue and
 * reprint buttons each open a new SimpleInterface for that click. It uses the default
 * configuration when ConfigFolder is empty and that folder otherwise. The action runs only when
 * the configuration is valid, and the interface is disposed afterwards. Result codes and
 * descriptions go to lblStatus. The setup button opens the Impostazioni dialog modally with the
 * same ConfigFolder.
 */
using System;
using System.Windows.Forms;

namespace I1UserInterface
{
    /// <summary>
    /// The operator menu: void, reissue, reprint and setup with the configuration in ConfigFolder
    /// (empty: the default one). The last result shows in the status line.
    /// </summary>
    public class QuickMenu : Form
    {
        /// <summary>
        /// Read on every click, so a change after construction applies to the next button press.
        /// The empty string selects the parameterless SimpleInterface constructor.
        /// </summary>
        public string ConfigFolder = "";

        private readonly Label lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 40 };

        public QuickMenu()
        {
            Text = "I1 Menu";
            ClientSize = new System.Drawing.Size(260, 220);
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            // Void and reissue pass null and 0 instead of a document number and amount.
            panel.Controls.Add(MenuButton("btnVoid", "Void cheque", si => ShowResult(si.VoidCheque(null, 0))));
            panel.Controls.Add(MenuButton("btnReissue", "Reissue cheque", si => ShowResult(si.ReissueCheque(null, 0, false, ""))));
            // Reprint has its own response type, so only code and description are shown, without a
            // DocID.
            panel.Controls.Add(MenuButton("btnReprint", "Reprint last cheque", si => { SimpleInterface.ResponseReprint r = si.Reprint(); lblStatus.Text = string.Format("{0} {1}", r.code, r.ErrorDescription); }));
            Button setup = new Button { Name = "btnSetup", Text = "Setup", Width = 220 };
            setup.Click += (s, e) => new Impostazioni { ConfigFolder = ConfigFolder }.ShowDialog();
            panel.Controls.Add(setup);
            Controls.Add(panel);
            Controls.Add(lblStatus);
        }

        private Button MenuButton(string name, string text, Action<SimpleInterface> action)
        {
            Button button = new Button { Name = name, Text = text, Width = 220 };
            button.Click += (s, e) =>
            {
                // With an invalid configuration the action is skipped silently and the status line
                // keeps its previous text.
                using (SimpleInterface si = ConfigFolder == "" ? new SimpleInterface() : new SimpleInterface(ConfigFolder))
                    if (si.ValidConfig)
                        action(si);
            };
            return button;
        }

        private void ShowResult(SimpleInterface.ResponseVoidReissue r)
        {
            lblStatus.Text = string.Format("{0} {1} {2}", r.code, r.ErrorDescription, r.DocID);
        }
    }
}
