/*
 * Shows the given countries in a list filling the dialog, with an OK button docked below. OK,
 * Enter or a double-click on a selected item sets DialogResult.OK, which closes the dialog when it
 * was opened with ShowDialog. SelectedCountry then returns the chosen item.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Lets the user choose one country from a list.
    /// </summary>
    public class CountryPicker : Form
    {
        private readonly ListBox lbCountries;

        public CountryPicker(List<ICountry> countries)
        {
            Text = "Country";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 360);
            // DisplayMember makes each entry show its Name property, while the items stay ICountry
            // objects that SelectedCountry casts back.
            lbCountries = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
            if (countries != null)
                lbCountries.Items.AddRange(countries.ToArray());
            Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            lbCountries.DoubleClick += (s, e) => { if (lbCountries.SelectedItem != null) DialogResult = DialogResult.OK; };
            Controls.Add(lbCountries);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        public ICountry SelectedCountry
        {
            get { return (ICountry)lbCountries.SelectedItem; }
        }
    }
}
