using System;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Interface defining the information carried by the deskInfo. This info is The GlobalConfiguration associated with a desk.
    /// </summary>
    public interface IDeskInfo
    {
        /// <summary>
        /// The lists mirror the arrays in the global and desk configuration, as mutable collections
        /// for use on the client.
        /// </summary>
        List<ICountry> Countries { get; set; }
        List<ICurrency> Currencies { get; set; }
        List<IGood> Goods { get; set; }
        List<ILogicalBlock> LogicalBlocks { get; set; }

        List<IService> Services { get; set; }
        IShopData ShopData { get; set; }
        List<IVATRate> VATRates { get; set; }

        /// <summary>
        /// This tells whether IsETFSEnabled actually carries a value or only its default.
        /// </summary>
        bool IsETFSEnabledSpecified { get; }
        bool IsETFSEnabled { get; set; }


        /// <summary>
        /// When true, the desk works in XTFS-only mode.
        /// </summary>
        Boolean XTFSOnly { get; set; }

        /// <summary>
        /// GetShops retrieves all Shops R children
        /// </summary>
        List<ShopResponse> ChildShops { get; set; }

        /// <summary>
        /// Indicates whether the shop is a 24 hours shop or not
        /// </summary>
        Boolean Is24HoursShop { get; set; }

        /// <summary>
        /// Object that stores VAT-off configuration data
        /// </summary>
        IVatOffConfiguration VatOffConfig { get; set; }

        /// <summary>
        /// Indicates whether detail description should be shown in the GUI
        /// </summary>
        Boolean DetailDescriptionVisible { get; set; }
    }
}
