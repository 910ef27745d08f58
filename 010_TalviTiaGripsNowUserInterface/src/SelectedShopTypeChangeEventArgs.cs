/*
 * Carries the country favourites and invoice configuration that go with a newly selected shop
 * type, and handlers can read or replace either one.
 */
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
    public class SelectedShopTypeChangeEventArgs
    {
        /// <summary>
        /// The array reference is stored as given, so later changes the caller makes to its
        /// elements show through CountryFavourites.
        /// </summary>
        private string[] countryFavourites;
        private InvoiceConfig invoiceConfig;

        public SelectedShopTypeChangeEventArgs(string[] countryFavs,
                                               InvoiceConfig iConfig)
        {
            countryFavourites = countryFavs;
            invoiceConfig = iConfig;
        }

        public string[] CountryFavourites
        {
            get
            {
                return countryFavourites;
            }

            set
            {
                countryFavourites = value;
            }
        }

        public InvoiceConfig InvoiceConfig
        {
            get
            {
                return invoiceConfig;
            }

            set
            {
                invoiceConfig = value;
            }
        }


    }
}
