/*
 * A configuration window: a TopConfig selector at the top picks which editor fills panel1
 * (FixedFileConfig for index 0, XMLConfig for 1, nothing for 2), and Confirm saves that editor and
 * stores the index as the FileType user setting. On load, and again in AdvancedSetup, GripsNow's
 * configuration paths are pointed at ConfigFolder when it is set, and the editable config is
 * loaded. That loaded config and the user settings fill hidden menu items for the invoice number,
 * menu-bar display and minimum amount per VAT rate, whose handlers write changes straight back. A
 * StringWriter variant that reports a chosen encoding is also declared.
 */
using System;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface;
using System.Text;
using System.IO;

namespace I1Console {
    /// <summary>
    /// StringWriter reports UTF-16 as its Encoding by default; overriding the property makes
    /// writers that read it, such as XmlWriter, declare the encoding passed to the constructor
    /// instead.
    /// </summary>
    public sealed class StringWriterWithEncoding : StringWriter {
        private readonly Encoding encoding;
        public StringWriterWithEncoding(Encoding encoding) {
            this.encoding = encoding;
        }

        public override Encoding Encoding {
            get { return encoding; }
        }
    }


    public partial class FEG_cfg : Form
    {
        /// <summary>
        /// Empty means keep GripsNow's existing UserDocumentPath; it must be set before the form
        /// loads for FEG_cfg_Load to use it.
        /// </summary>
        public string ConfigFolder = "";

        /// <summary>
        /// One instance of each editor lives for the whole form, so switching the selection back
        /// and forth keeps what was typed.
        /// </summary>
        public FixedFileConfig FC1 = new FixedFileConfig();
        public XMLConfig XC1 = new XMLConfig();

        public FEG_cfg()
        {
            InitializeComponent();

            System.AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                var assemblyName = new System.Reflection.AssemblyName(e.Name).Name;
                var path = $@".\I1Integration\{assemblyName}.dll";

                return System.Reflection.Assembly.LoadFrom(path);
            };
        }

        private void textBox1_MouseClick(object sender, MouseEventArgs e)
        {
            folderBrowserDialog1.ShowDialog();
        }

        /// <summary>
        /// The simple setup dialog gets the same ConfigFolder so it works on the same files.
        /// </summary>
        private void i1SimpleSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            I1UserInterface.Impostazioni impost = new I1UserInterface.Impostazioni();
            impost.ConfigFolder = ConfigFolder;
            impost.ShowDialog();
        }

        /// <summary>
        /// Repeats the path setup from FEG_cfg_Load, then opens the GripsNow configuration dialog
        /// only if the loaded config is valid; otherwise it offers the simple setup. Any exception
        /// is shown as a message instead of propagating.
        /// </summary>
        private void AdvancedSetup()
        {
            try
            {
                if (ConfigFolder != "")
                {
                    if (!Directory.Exists(ConfigFolder)) Directory.CreateDirectory(ConfigFolder);
                    Environment.CurrentDirectory = ConfigFolder;

                    // Redirects every GripsNow config file to ConfigFolder; this must precede
                    // LoadConfig so the config is read from the new location.
                    TalviTia.GripsNow.GripsNowProperties.OverridePathSettings(
                        $@"{ConfigFolder}\globalConfig.conf",
                        $@"{ConfigFolder}\issuingCenter.conf",
                        ConfigFolder,
                        $@"{ConfigFolder}\tredTable.conf",
                        $@"{ConfigFolder}\BlockedCountries.conf",
                        $@"{ConfigFolder}\editableConfig.conf",
                        ConfigFolder,
                        $@"{ConfigFolder}\UIOptions.xml"

                    );

                    TalviTia.GripsNow.EditableConfig.LoadConfig();
                    TalviTia.GripsNow.GripsNowProperties.UserDocumentPath = ConfigFolder;
                    TalviTia.GripsNow.GripsNowProperties.DeskConfigPath = $@"{ConfigFolder}\deskConfig.conf";
                }
                else
                {
                    // Without ConfigFolder, use the last UserDocumentPath, or else the folder of
                    // the assembly containing GNSimpleInterface.
                    if (TalviTia.GripsNow.GripsNowProperties.UserDocumentPath != "")
                        Environment.CurrentDirectory = TalviTia.GripsNow.GripsNowProperties.UserDocumentPath;
                    else
                    {



                        var sourcePath = System.Reflection.Assembly.GetAssembly(typeof(I1UserInterface.GNSimpleInterface)).Location;
                        var sourceFolder = System.IO.Path.GetDirectoryName(sourcePath);
                        Environment.CurrentDirectory = sourceFolder;

                    }

                    TalviTia.GripsNow.EditableConfig.LoadConfig();
                }

                if (TalviTia.GripsNow.EditableConfig.IsConfigValid)
                {
                    // Desk and global config are reloaded first so ShopData is current when
                    // DeskInfo is built from it.
                    TalviTia.GripsNow.GripsNowProperties.ReloadDeskAndGlobalConfig();
                    try
                    {
                        TalviTia.GripsNow.Interfaces.Data.IDeskInfo deskInfo =
                            new TalviTia.GripsNow.Interfaces.Data.DeskInfo
                            {
                                ShopData = TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData
                            };

                        // A failed download is ignored so the configuration dialog still opens.
                        TalviTia.GripsNow.GripsNowProperties.DownloadCountrySpecificData(deskInfo);
                    }
                    catch
                    {
                        //none can do if this failes, so who cares
                    }

                    TalviTia.GripsNow.UserInterface.Configuration configuration =
                        new TalviTia.GripsNow.UserInterface.Configuration(TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.Countrys,
                            TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.ShopID,
                            true,
                            TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.VATRates,
                            false, false, null);

                    configuration.ShowDialog();
                }
                else if (System.Windows.Forms.MessageBox.Show("No initialized configuration found, please insert the credentials before proceed. Do you want insert them now?",
                    "Attention!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Only reached when the user answers Yes; the credentials are entered through
                    // the simple setup in the same folder.
                    I1UserInterface.Impostazioni impost = new I1UserInterface.Impostazioni();
                    impost.ConfigFolder = ConfigFolder;
                    impost.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Shows the innermost exception, usually the actual cause rather than a wrapper.
                System.Windows.Forms.MessageBox.Show(GetFirstException(ex).ToString());
            }

        }

        /// <summary>
        /// Walks InnerException recursively to the end of the chain: if A wraps B and B wraps C, it
        /// returns C; an exception with no inner one is returned itself.
        /// </summary>
        public Exception GetFirstException(Exception ex)
        {
            if (ex.InnerException == null)
                return ex;
            else
                return GetFirstException(ex.InnerException);

        }

        private void i1AdvancedSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AdvancedSetup();
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            // Index 0 saves FC1 and index 1 saves XC1; any other index (2 selects no editor) saves
            // neither, but the index is still stored, e.g. "2", and the settings are persisted
            // before closing.
            switch (topConfig1.selectedIndex)
            {
                case 0:
                    FC1.Save();
                    break;
                case 1:
                    XC1.Save();
                    break;
                default:
                    break;
            }
            I1UserInterface.Properties.Settings.Default.FileType = Convert.ToString(topConfig1.selectedIndex);
            I1UserInterface.Properties.Settings.Default.Save();
            this.Close();
        }

        /// <summary>
        /// Raised by TopConfig when its selection changes; it swaps the editor in panel1 and
        /// resizes the form, 650 high for a full editor and 220 when compact.
        /// </summary>
        protected virtual void MyEventHandler(object sender, EventArgs e)
        {
            switch (((TopConfig)sender).selectedIndex)
            {
                case 0:
                    {
                        if (panel1.Controls.Contains(XC1))
                        {
                            panel1.Controls.Remove(XC1);
                            // XMLRespHandler is detached whenever XC1 leaves the panel, so a
                            // hidden XC1 cannot resize the form.
                            XC1.RespEvent -= this.XMLRespHandler;
                        }
                        panel1.Controls.Add(FC1);
                        this.Height = 650;
                        break;


                    }
                case 1:
                    {
                        if (panel1.Controls.Contains(FC1))
                        {
                            panel1.Controls.Remove(FC1);
                        }
                        panel1.Controls.Add(XC1);
                        XC1.RespEvent += this.XMLRespHandler;
                        // With XC1's checkBox1 checked the form uses the compact 220 height, the
                        // same rule XMLRespHandler applies.
                        if (XC1.checkBox1.Checked) this.Height = 220; else this.Height = 650;
                        break;
                    }
                case 2:
                    {// Gripsnow Config
                        if (panel1.Controls.Contains(XC1))
                        {
                            panel1.Controls.Remove(XC1);
                            XC1.RespEvent -= this.XMLRespHandler;
                        }
                        if (panel1.Controls.Contains(FC1))
                        {
                            panel1.Controls.Remove(FC1);
                        }
                        // GripsNow mode has no editor in the panel, so only the compact height is
                        // needed.
                        this.Height = 220;
                        break;
                    }
            }

        }


        /// <summary>
        /// Reapplies the height rule when XC1 raises RespEvent while shown.
        /// </summary>
        protected virtual void XMLRespHandler(object sender, EventArgs e)
        {
            if (((XMLConfig)sender).checkBox1.Checked) this.Height = 220; else this.Height = 650;

        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help h = new Help();
            h.ShowDialog();

        }

        private void FEG_cfg_Load(object sender, EventArgs e)
        {
            // Same path setup as AdvancedSetup, but with no fallback to the assembly folder when
            // UserDocumentPath is empty.
            if (ConfigFolder != "")
            {
                if (!Directory.Exists(ConfigFolder)) Directory.CreateDirectory(ConfigFolder);
                Environment.CurrentDirectory = ConfigFolder;

                TalviTia.GripsNow.GripsNowProperties.OverridePathSettings(
                $@"{ConfigFolder}\globalConfig.conf",
                $@"{ConfigFolder}\issuingCenter.conf",
                ConfigFolder,
                $@"{ConfigFolder}\tredTable.conf",
                $@"{ConfigFolder}\BlockedCountries.conf",
                $@"{ConfigFolder}\editableConfig.conf",
                ConfigFolder,
                $@"{ConfigFolder}\UIOptions.xml"
                );

                TalviTia.GripsNow.EditableConfig.LoadConfig();
                TalviTia.GripsNow.GripsNowProperties.UserDocumentPath = ConfigFolder;
                TalviTia.GripsNow.GripsNowProperties.DeskConfigPath = $@"{ConfigFolder}\deskConfig.conf";
            }
            else
            {
                if (TalviTia.GripsNow.GripsNowProperties.UserDocumentPath != "")
                    Environment.CurrentDirectory = TalviTia.GripsNow.GripsNowProperties.UserDocumentPath;

                TalviTia.GripsNow.EditableConfig.LoadConfig();

            }
            // The invoice menu stays hidden unless an invoice list exists with at least one entry;
            // only the first entry's RunningNumber is shown.
            if (!object.Equals(TalviTia.GripsNow.EditableConfig.Invoice, null))
            {
                if (TalviTia.GripsNow.EditableConfig.Invoice.Invoice.Count > 0)
                {
                    Inv1.Visible = true;
                    Inv2.Visible = true;
                    // Setting Text raises InvoiceNmb_TextChanged, which writes the same number
                    // back and saves the config.
                    InvoiceNmb.Text = Convert.ToString(TalviTia.GripsNow.EditableConfig.Invoice.Invoice[0].RunningNumber);
                }
            }
            // A change of Checked here raises ShMenu2_CheckedChanged, which saves the same value
            // back to the settings.
            if (I1UserInterface.Properties.Settings.Default.ShowMenuBar)
            {
                ShMenu2.Checked = true;
            }
            else
            {
                ShMenu2.Checked = false;
            }

            // ShowMinAmount decides whether the option is offered at all; MinAmountVat holds its
            // checked state.
            if (I1UserInterface.Properties.Settings.Default.ShowMinAmount)
            {
                MinAm1.Visible = true;
                MinAm2.Visible = true;
                if (I1UserInterface.Properties.Settings.Default.MinAmountVat)
                {
                    MinAm2.Checked = true;
                }
                else
                {
                    MinAm2.Checked = false;
                }

                


            }
            else
            {
                MinAm1.Visible = false;
                MinAm2.Visible = false;

            }


        }

        private void topConfig1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores the typed number in the first invoice entry and saves; non-numeric text, a value
        /// outside the int range or a missing invoice list all end in the error message.
        /// </summary>
        private void InvoiceNmb_Leave(object sender, EventArgs e)
        {
            try
            {
                TalviTia.GripsNow.EditableConfig.Invoice.Invoice[0].RunningNumber = Convert.ToInt32(InvoiceNmb.Text);
                TalviTia.GripsNow.EditableConfig.saveConfig();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Changing Invoice number failed, please retry", "Atention!", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }


        }

        /// <summary>
        /// Runs on every keystroke, so clearing the box gives "" and Convert.ToInt32 throws,
        /// showing the message, as does typing "12a".
        /// </summary>
        private void InvoiceNmb_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TalviTia.GripsNow.EditableConfig.Invoice.Invoice[0].RunningNumber = Convert.ToInt32(InvoiceNmb.Text);
                TalviTia.GripsNow.EditableConfig.saveConfig();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Only numeric value admitted", "Atention!", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Each toggle is persisted at once, without waiting for Confirm.
        /// </summary>
        private void ShMenu2_CheckedChanged(object sender, EventArgs e)
        {
            I1UserInterface.Properties.Settings.Default.ShowMenuBar = ShMenu2.Checked;
            I1UserInterface.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Persisted at once, independent of Confirm.
        /// </summary>
        private void MinAm2_CheckedChanged(object sender, EventArgs e)
        {
            I1UserInterface.Properties.Settings.Default.MinAmountVat = MinAm2.Checked;
            I1UserInterface.Properties.Settings.Default.Save();
        }
    }
}
