/*
 * Edits two stores of configuration: the GripsNow editable configuration (credentials, shop, desk,
 * printer) and the I1 Settings. loadConfig runs on Load and can also be called directly. It first
 * reloads Settings and, when ConfigFolder is set, points the GripsNow paths at files inside that
 * folder before EditableConfig.LoadConfig reads them. OK writes both stores, then reloads the
 * editable configuration and closes only if it is valid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TalviTia.GripsNow;
using I1UserInterface.Properties;

namespace I1UserInterface
{
    /// <summary>
    /// The I1 settings dialog: credentials, shop, desk and printer of the GripsNow editable configuration,
    /// and the I1 file settings. It closes with OK only once the configuration is valid; closing it
    /// otherwise gives Cancel.
    /// </summary>
    public class Impostazioni : Form
    {
        /// <summary>
        /// When set, every GripsNow configuration file is read from and written to this folder,
        /// which is created if missing.
        /// </summary>
        public string ConfigFolder = "";
        /// <summary>
        /// Changes only the title, which then shows SenderID and ProductID.
        /// </summary>
        public bool firstInstallation = false;
        public string SenderID = "";
        public string ProductID = "";

        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly TextBox txtUser, txtPassword, txtShop, txtDesk, txtPrinter, txtInput, txtOutput, txtXslt, txtXsltOutput, txtSaveTF;
        private readonly CheckBox chkUInterface;
        private readonly Button btnOk = new Button { Name = "btnOk", Text = "OK", Dock = DockStyle.Fill };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Dock = DockStyle.Fill, DialogResult = DialogResult.Cancel };

        public Impostazioni()
        {
            Text = "I1 Settings";
            ClientSize = new System.Drawing.Size(520, 400);
            StartPosition = FormStartPosition.CenterScreen;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            txtUser = AddField("txtUser", "User");
            txtPassword = AddField("txtPassword", "Password");
            txtPassword.UseSystemPasswordChar = true;
            txtShop = AddField("txtShop", "Shop ID");
            txtDesk = AddField("txtDesk", "Desk ID");
            txtPrinter = AddField("txtPrinter", "Printer");
            txtInput = AddField("txtInput", "Input file");
            txtOutput = AddField("txtOutput", "Output file");
            txtXslt = AddField("txtXslt", "Input XSLT");
            txtXsltOutput = AddField("txtXsltOutput", "Output XSLT");
            txtSaveTF = AddField("txtSaveTF", "Save forms in folder");
            chkUInterface = new CheckBox { Name = "chkUInterface", Text = "Show the issue screen", Dock = DockStyle.Fill };
            // Incrementing RowCount after each row puts the next control on a new row; OK and
            // Cancel share the last row.
            table.Controls.Add(chkUInterface, 1, table.RowCount++);
            table.Controls.Add(btnOk, 0, table.RowCount);
            table.Controls.Add(btnCancel, 1, table.RowCount++);
            Controls.Add(table);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
            Load += Impostazioni_Load;
        }

        /// <summary>
        /// Adds a label in column 0 and the box in column 1 of a new row, so rows follow the order
        /// of the calls.
        /// </summary>
        private TextBox AddField(string name, string label)
        {
            TextBox box = new TextBox { Name = name, Dock = DockStyle.Fill };
            table.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, table.RowCount);
            table.Controls.Add(box, 1, table.RowCount++);
            return box;
        }

        /// <summary>
        /// Loads the I1 settings and the editable configuration, from ConfigFolder when one is set.
        /// </summary>
        public void loadConfig()
        {
            // Discards unsaved Settings changes and reads the values again from
            // I1SettingsProvider.
            Settings.Default.Reload();
            if (!string.IsNullOrEmpty(ConfigFolder))
            {
                if (!Directory.Exists(ConfigFolder)) Directory.CreateDirectory(ConfigFolder);
                // All file names are fixed and sit directly in ConfigFolder, so one folder holds a
                // whole configuration.
                GripsNowProperties.OverridePathSettings(
                    $@"{ConfigFolder}\globalConfig.conf",
                    $@"{ConfigFolder}\issuingCenter.conf",
                    ConfigFolder,
                    $@"{ConfigFolder}\tredTable.conf",
                    $@"{ConfigFolder}\BlockedCountries.conf",
                    $@"{ConfigFolder}\editableConfig.conf",
                    ConfigFolder,
                    $@"{ConfigFolder}\UIOptions.xml");
                // Store also keeps the encrypted cheque in this folder.
                GripsNowProperties.UserDocumentPath = ConfigFolder;
                GripsNowProperties.DeskConfigPath = $@"{ConfigFolder}\deskConfig.conf";
            }
            // Runs with or without ConfigFolder; without it the paths already held by
            // GripsNowProperties are used.
            EditableConfig.LoadConfig();
        }

        public void loadConfig(string folder)
        {
            // The folder stays set, so the loadConfig call on Load reads from it as well.
            ConfigFolder = folder;
            loadConfig();
        }

        public bool IsServerReachable()
        {
            return new TalviTia.GripsNow.GripsNow().IsServerReachable();
        }

        private void Impostazioni_Load(object sender, EventArgs e)
        {
            loadConfig();
            if (firstInstallation)
                Text = string.Format("I1 Installation - Sender {0}, Product {1}", SenderID, ProductID);
            txtUser.Text = EditableConfig.Username;
            txtPassword.Text = EditableConfig.Password;
            // An ID of zero or less shows as empty, so the user must type one before OK.
            txtShop.Text = EditableConfig.ShopId > 0 ? EditableConfig.ShopId.ToString() : "";
            txtDesk.Text = EditableConfig.DeskId > 0 ? EditableConfig.DeskId.ToString() : "";
            txtPrinter.Text = EditableConfig.Printer == null ? "" : EditableConfig.Printer.PrinterName;
            txtInput.Text = Settings.Default.InputFilename;
            txtOutput.Text = Settings.Default.OutputFilename;
            txtXslt.Text = Settings.Default.XSLTFile;
            txtXsltOutput.Text = Settings.Default.XSLT_output;
            txtSaveTF.Text = Settings.Default.SaveTFFolder;
            chkUInterface.Checked = Settings.Default.UInterface;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            long shop, desk;
            // The user is trimmed before the test but the password is not, so a password of spaces
            // passes. Shop and desk must parse as long: "12a" and "" fail, while "0" passes.
            if (txtUser.Text.Trim() == "" || txtPassword.Text == "" || !long.TryParse(txtShop.Text.Trim(), out shop) || !long.TryParse(txtDesk.Text.Trim(), out desk))
            {
                MessageBox.Show("User, password, shop ID and desk ID (numbers) are needed", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            EditableConfig.Username = txtUser.Text.Trim();
            EditableConfig.Password = txtPassword.Text;
            EditableConfig.ShopId = shop;
            EditableConfig.DeskId = desk;
            // An existing printer configuration is kept and only its name is changed.
            EditableConfig.PrinterConfig printer = EditableConfig.Printer ?? new EditableConfig.PrinterConfig();
            printer.PrinterName = txtPrinter.Text.Trim();
            EditableConfig.Printer = printer;
            // Both stores are saved before the validity check, so the values stay saved even when
            // the dialog then remains open.
            EditableConfig.saveConfig();

            Settings.Default.InputFilename = txtInput.Text.Trim();
            Settings.Default.OutputFilename = txtOutput.Text.Trim();
            Settings.Default.XSLTFile = txtXslt.Text.Trim();
            Settings.Default.XSLT_output = txtXsltOutput.Text.Trim();
            Settings.Default.SaveTFFolder = txtSaveTF.Text.Trim();
            Settings.Default.UInterface = chkUInterface.Checked;
            Settings.Default.Save();

            // Reloads from disk so that IsConfigValid judges the values just saved.
            EditableConfig.LoadConfig();
            // Returns with no message; the form stays open and DialogResult stays unset.
            if (!EditableConfig.IsConfigValid)
                return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
