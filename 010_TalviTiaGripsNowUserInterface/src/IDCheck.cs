using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Shows the traveller found for a token so that the sales assistant compares it with the
    /// identity document; Yes means checked, with the assistant's code.
    /// </summary>
    public class IDCheck : Form
    {
        private readonly TextBox salesAssistentCode = new TextBox();

        public IDCheck(ITouristDetails tourist, List<ICountry> countries)
        {
            Text = "Identity check";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            string countryName = tourist.CountryName;
            if (countries != null)
            {
                ICountry country = countries.Find(delegate(ICountry c) { return c.CountryCode == tourist.CountryCode; });
                if (country != null)
                    countryName = country.Name;
            }

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 2;
            Label intro = new Label();
            intro.AutoSize = true;
            intro.Text = "Compare the traveller's identity document with these details:";
            layout.Controls.Add(intro, 0, 0);
            layout.SetColumnSpan(intro, 2);
            AddRow(layout, 1, UILocals.labSearchFirstName, tourist.FirstName);
            AddRow(layout, 2, UILocals.labSearchLastName, tourist.LastName);
            AddRow(layout, 3, UILocals.labSearchPassport, tourist.PassportNumber);
            AddRow(layout, 4, UILocals.labTouristCountry, countryName);
            AddRow(layout, 5, "Date of birth", tourist.DateOfBirth.HasValue ? tourist.DateOfBirth.Value.ToShortDateString() : string.Empty);

            Label codeLabel = new Label();
            codeLabel.AutoSize = true;
            codeLabel.Text = UILocals.labCode;
            layout.Controls.Add(codeLabel, 0, 6);
            salesAssistentCode.Width = 160;
            layout.Controls.Add(salesAssistentCode, 1, 6);

            Button buttonYes = new Button();
            buttonYes.AutoSize = true;
            buttonYes.Text = "Identity checked";
            buttonYes.DialogResult = DialogResult.Yes;
            Button buttonNo = new Button();
            buttonNo.AutoSize = true;
            buttonNo.Text = UILocals.btnCancel;
            buttonNo.DialogResult = DialogResult.No;
            AcceptButton = buttonYes;
            CancelButton = buttonNo;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Fill;
            buttons.Controls.Add(buttonNo);
            buttons.Controls.Add(buttonYes);
            layout.Controls.Add(buttons, 0, 7);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
        }

        public string SalesAssistentCode
        {
            get { return salesAssistentCode.Text; }
        }

        private static void AddRow(TableLayoutPanel layout, int row, string caption, string value)
        {
            Label captionLabel = new Label();
            captionLabel.AutoSize = true;
            captionLabel.Text = caption;
            Label valueLabel = new Label();
            valueLabel.AutoSize = true;
            valueLabel.Font = new Font(valueLabel.Font, FontStyle.Bold);
            valueLabel.Text = value;
            layout.Controls.Add(captionLabel, 0, row);
            layout.Controls.Add(valueLabel, 1, row);
        }
    }
}
