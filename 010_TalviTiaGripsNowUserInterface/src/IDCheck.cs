/*
 * Identity-check dialog that lists the traveller's name, passport number, country and date of
 * birth as caption and value pairs in a two-column table. An entry field for the sales assistant's
 * code follows. The caller reads SalesAssistentCode after the dialog closes. Yes is the accept
 * button and No the cancel button, so Enter confirms and Escape declines.
 */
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
            DialogLayout.Setup(this, "Identity check");
            // The country name starts from the tourist record and is replaced by the list's name
            // when an entry has the same CountryCode; with a null list or no match the record's
            // own name stays.
            string countryName = tourist.CountryName;
            if (countries != null)
            {
                // Find returns the first match, so with duplicate codes the earlier entry wins.
                ICountry country = countries.Find(delegate(ICountry c) { return c.CountryCode == tourist.CountryCode; });
                if (country != null)
                    countryName = country.Name;
            }

            // Rows are filled by adding controls in pairs: in a two-column table each Add takes
            // the next free cell, so caption and value land side by side, e.g. the first AddRow
            // fills cells (0,0) and (1,0).
            TableLayoutPanel details = new TableLayoutPanel();
            details.AutoSize = true;
            details.ColumnCount = 2;
            AddRow(details, UILocals.labSearchFirstName, tourist.FirstName);
            AddRow(details, UILocals.labSearchLastName, tourist.LastName);
            AddRow(details, UILocals.labSearchPassport, tourist.PassportNumber);
            AddRow(details, UILocals.labTouristCountry, countryName);
            // A missing date of birth shows as an empty value instead of dropping the row, so the
            // pairs stay aligned.
            AddRow(details, "Date of birth", tourist.DateOfBirth.HasValue ? tourist.DateOfBirth.Value.ToShortDateString() : string.Empty);
            Label codeLabel = new Label();
            codeLabel.AutoSize = true;
            codeLabel.Text = UILocals.labCode;
            salesAssistentCode.Width = 160;
            // Added the same way as the AddRow pairs, so the code label and its box form the last
            // row.
            details.Controls.Add(codeLabel);
            details.Controls.Add(salesAssistentCode);

            Label intro = new Label();
            intro.AutoSize = true;
            intro.Text = "Compare the traveller's identity document with these details:";
            Button buttonYes = DialogLayout.Button("Identity checked", DialogResult.Yes);
            Button buttonNo = DialogLayout.Button(UILocals.btnCancel, DialogResult.No);
            AcceptButton = buttonYes;
            CancelButton = buttonNo;
            DialogLayout.Column(this, intro, details, DialogLayout.Buttons(buttonYes, buttonNo));
        }

        public string SalesAssistentCode
        {
            get { return salesAssistentCode.Text; }
        }

        private static void AddRow(TableLayoutPanel layout, string caption, string value)
        {
            Label captionLabel = new Label();
            captionLabel.AutoSize = true;
            captionLabel.Text = caption;
            Label valueLabel = new Label();
            valueLabel.AutoSize = true;
            // Values are bold, derived from the label's current font, to set them apart from the
            // captions.
            valueLabel.Font = new Font(valueLabel.Font, FontStyle.Bold);
            valueLabel.Text = value;
            layout.Controls.Add(captionLabel);
            layout.Controls.Add(valueLabel);
        }
    }
}
