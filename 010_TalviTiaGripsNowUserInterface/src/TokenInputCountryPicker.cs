using System.Collections.Generic;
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
            DialogLayout.Setup(this, "Passport issuing country");
            Label label = new Label();
            label.AutoSize = true;
            label.Text = UILocals.labConfigCountry;
            country.Width = 260;
            country.ReadFilterList(countries);
            country.SetFavorits(favourites);
            Button ok = DialogLayout.Button(UILocals.btnOK, DialogResult.OK);
            Button cancel = DialogLayout.Button(UILocals.btnCancel, DialogResult.Cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            DialogLayout.Column(this, label, country, DialogLayout.Buttons(ok, cancel));
        }

        /// <summary>The chosen country, null when none is chosen.</summary>
        public ICountry SelectedCountry
        {
            get { return country.SelectedObject as ICountry; }
        }
    }
}
