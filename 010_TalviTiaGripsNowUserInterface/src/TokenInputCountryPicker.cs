using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Asks for the issuing country of a passport number typed into a token field. The countries
    /// and favourites are set once for all pickers.
    /// </summary>
    public class TokenInputCountryPicker : Form
    {
        private static List<ICountry> countries = new List<ICountry>();
        private static string[] favourites;

        private readonly AdvancedItemPicker country = new AdvancedItemPicker();

        public static void SetCountries(List<ICountry> countryList, string[] favouriteIds)
        {
            countries = countryList ?? new List<ICountry>();
            favourites = favouriteIds;
        }

        public TokenInputCountryPicker()
        {
            Text = "Passport issuing country";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            Label label = new Label();
            label.AutoSize = true;
            label.Text = UILocals.labConfigCountry;

            country.Width = 260;
            country.ReadFilterList(countries);
            country.SetFavorits(favourites);

            Button ok = new Button();
            ok.Text = UILocals.btnOK;
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = UILocals.btnCancel;
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Fill;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Controls.Add(label, 0, 0);
            layout.Controls.Add(country, 0, 1);
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);
        }

        /// <summary>The chosen country, null when none is chosen.</summary>
        public ICountry SelectedCountry
        {
            get { return country.SelectedObject as ICountry; }
        }
    }
}
