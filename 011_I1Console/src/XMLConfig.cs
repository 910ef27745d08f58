/*
 * Edits four file settings of the XML input in a two-column grid. It loads them from Settings when
 * the control loads and writes them back on Save. Ticking checkBox1 hides the grid and makes Save
 * leave the stored values untouched. Each change of the tick raises RespEvent so the host can
 * react.
 */
using System;
using System.Windows.Forms;
using I1UserInterface.Properties;

namespace I1Console
{
    /// <summary>
    /// Settings of the XML input: input and output file names and the input and output XSLT files.
    /// checkBox1 keeps the stored settings and hides the fields; RespEvent tells of its change.
    /// </summary>
    public class XMLConfig : UserControl
    {
        public event EventHandler RespEvent;

        public CheckBox checkBox1 = new CheckBox { Name = "checkBox1", Text = "Keep the current file settings", Dock = DockStyle.Top };

        private readonly TextBox txtInput = new TextBox { Name = "txtInput" };
        private readonly TextBox txtOutput = new TextBox { Name = "txtOutput" };
        private readonly TextBox txtXslt = new TextBox { Name = "txtXslt" };
        private readonly TextBox txtXsltOutput = new TextBox { Name = "txtXsltOutput" };
        private readonly TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };

        public XMLConfig()
        {
            Dock = DockStyle.Fill;
            // Captions get a fixed 140-pixel column, and the text boxes stretch across the rest.
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddField("Input file", txtInput);
            AddField("Output file", txtOutput);
            AddField("Input XSLT", txtXslt);
            AddField("Output XSLT", txtXsltOutput);
            // Docking handles the later-added checkbox first, so it takes the top and the grid
            // fills the space below.
            Controls.Add(fields);
            Controls.Add(checkBox1);
            checkBox1.CheckedChanged += (s, e) =>
            {
                // The fields are only hidden, not cleared, so unticking shows them again with
                // their values.
                fields.Visible = !checkBox1.Checked;
                RespEvent?.Invoke(this, EventArgs.Empty);
            };
            // Text set in the boxes before Load is overwritten by the stored settings.
            Load += (s, e) =>
            {
                txtInput.Text = Settings.Default.InputFilename;
                txtOutput.Text = Settings.Default.OutputFilename;
                txtXslt.Text = Settings.Default.XSLTFile;
                txtXsltOutput.Text = Settings.Default.XSLT_output;
            };
        }

        private void AddField(string label, TextBox box)
        {
            box.Dock = DockStyle.Fill;
            // Caption and box share the current RowCount as their row, and the post-increment
            // moves the next pair one row down. For example, the fourth call uses row 3 and leaves
            // RowCount at 4.
            fields.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill }, 0, fields.RowCount);
            fields.Controls.Add(box, 1, fields.RowCount++);
        }

        public void Save()
        {
            // When ticked, nothing is written and Settings.Default.Save is not called.
            if (checkBox1.Checked)
                return;
            // Trimming drops stray spaces around pasted paths before they are stored.
            Settings.Default.InputFilename = txtInput.Text.Trim();
            Settings.Default.OutputFilename = txtOutput.Text.Trim();
            Settings.Default.XSLTFile = txtXslt.Text.Trim();
            Settings.Default.XSLT_output = txtXsltOutput.Text.Trim();
            Settings.Default.Save();
        }
    }
}
