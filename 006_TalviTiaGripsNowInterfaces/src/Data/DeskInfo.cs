/*
 * Holds a desk's configuration as plain settable properties: lists of countries, currencies, VAT
 * rates, services, logical blocks and goods, plus shop data, child shops and several flags. The
 * lists start empty, except ChildShops, which starts null; ShopData and VatOffConfig also start
 * null. Every list setter stores the caller's list reference, so later changes to that list show
 * through here, and assigning null replaces the empty default. IsETFSEnabled is the one property
 * with a side effect: assigning it also marks it as specified.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System.Collections.Generic;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The global configuration associated with a desk.
    /// </summary>
    public class DeskInfo : IDeskInfo
    {
        #region IDeskInfo Members

        /// <summary>
        /// Created empty so a fresh instance can be added to without a null check; the setters
        /// below may still swap in null.
        /// </summary>
        private List<ICountry> countries = new List<ICountry>();
        private List<ICurrency> currencies = new List<ICurrency>();
        private List<IVATRate> vATRates = new List<IVATRate>();
        private List<IService> services = new List<IService>();
        private List<ILogicalBlock> logicalBlocks = new List<ILogicalBlock>();
        private List<IGood> goods = new List<IGood>();
        private IShopData shopData;
        /// <summary>
        /// Unlike the other lists, this one stays null until assigned, so readers of ChildShops
        /// must allow for null.
        /// </summary>
        private List<TalviTia.GripsNow.Interfaces.ShopResponse> childShops;

        private bool IsETFSEnabledField;

        /// <summary>
        /// Tracks whether IsETFSEnabled was ever assigned; it turns true on the first assignment,
        /// and nothing here turns it back to false.
        /// </summary>
        private bool IsETFSEnabledSpecifiedField;

        public IVatOffConfiguration VatOffConfig { get; set; }

        private bool XTFSOnlyField;

        public bool XTFSOnly
        {
            get
            {
                return this.XTFSOnlyField;
            }
            set
            {
                this.XTFSOnlyField = value;
            }
        }

        /// <summary>
        /// Read-only: the only way to make it true is to assign IsETFSEnabled.
        /// </summary>
        public bool IsETFSEnabledSpecified
        {
            get
            {
                return this.IsETFSEnabledSpecifiedField;
            }
        }

        public bool IsETFSEnabled
        {
            get
            {
                return this.IsETFSEnabledField;
            }
            set
            {
                // Set before the value, so even assigning false records the flag as given;
                // IsETFSEnabled false together with IsETFSEnabledSpecified false means it was
                // never assigned.
                this.IsETFSEnabledSpecifiedField = true;
                this.IsETFSEnabledField = value;
            }
        }

        public List<ICountry> Countries
        {
            get
            {
                return countries;
            }
            set
            {
                countries = value;
            }
        }

        public List<ICurrency> Currencies
        {
            get
            {
                return currencies;
            }
            set
            {
                currencies = value;
            }
        }

        public List<IVATRate> VATRates
        {
            get
            {
                return vATRates;
            }
            set
            {
                vATRates = value;
            }
        }

        public IShopData ShopData
        {
            get
            {
                return shopData;
            }
            set
            {
                shopData = value;
            }
        }

        public List<IService> Services
        {
            get
            {
                return services;
            }
            set
            {
                services = value;
            }
        }

        public List<ILogicalBlock> LogicalBlocks
        {
            get
            {
                return logicalBlocks;
            }
            set
            {
                logicalBlocks = value;
            }
        }

        public List<IGood> Goods
        {
            get
            {
                return goods;
            }
            set
            {
                goods = value;
            }
        }

        public List<TalviTia.GripsNow.Interfaces.ShopResponse> ChildShops
        {
            get
            {
                return childShops;
            }
            set
            {
                childShops = value;
            }
        }
        #endregion

        #region IDeskInfo Members

        private bool is24hoursShop;

        public bool Is24HoursShop
        {
            get
            {
                return is24hoursShop;
            }
            set
            {
                is24hoursShop = value;
            }
        }

        private bool detailDescriptionVisible;
        public bool DetailDescriptionVisible 
        {
            get
            {
                return detailDescriptionVisible;
            }
            set
            {
                detailDescriptionVisible = value;
            }
        }
        #endregion
    }
}
