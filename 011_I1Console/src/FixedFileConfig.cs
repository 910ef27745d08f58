using System.IO;
using System.Windows.Forms;
using System.Xml;
using I1UserInterface.Properties;

namespace I1Console
{
    /// <summary>
    /// Settings of the fixed-width input: input and output file names, and FixedMapping.xml (the
    /// columns of the header, record and footer lines), edited as text.
    /// </summary>
    public class FixedFileConfig : UserControl
    {
        private const string MappingFile = @".\FixedMapping.xml";

        private readonly TextBox txtInput = new TextBox { Name = "txtInput", Dock = DockStyle.Top };
        private readonly TextBox txtOutput = new TextBox { Name = "txtOutput", Dock = DockStyle.Top };
        private readonly TextBox txtMapping = new TextBox { Name = "txtMapping", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public FixedFileConfig()
        {
            Dock = DockStyle.Fill;
            Controls.Add(txtMapping);
            Controls.Add(new Label { Text = "FixedMapping.xml", Dock = DockStyle.Top });
            Controls.Add(txtOutput);
            Controls.Add(new Label { Text = "Output file", Dock = DockStyle.Top });
            Controls.Add(txtInput);
            Controls.Add(new Label { Text = "Input file", Dock = DockStyle.Top });
            Load += (s, e) =>
            {
                txtInput.Text = Settings.Default.InputFilename;
                txtOutput.Text = Settings.Default.OutputFilename;
                txtMapping.Text = File.Exists(MappingFile) ? File.ReadAllText(MappingFile) : "";
            };
        }

        /// <summary>
        /// Stores the file names and, when it is well-formed XML, the mapping.
        /// </summary>
        public void Save()
        {
            Settings.Default.InputFilename = txtInput.Text.Trim();
            Settings.Default.OutputFilename = txtOutput.Text.Trim();
            Settings.Default.Save();
            XmlDocument mapping = new XmlDocument();
            mapping.XmlResolver = null;
            mapping.LoadXml(txtMapping.Text);
            mapping.Save(MappingFile);
        }
    }
}
