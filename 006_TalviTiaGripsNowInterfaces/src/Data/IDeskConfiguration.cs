using System;
using System.Xml.Serialization;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// A desk's configuration as returned by GetDeskConfiguration.
    /// </summary>
    public interface IDeskConfiguration
    {
        /// <summary>
        /// The goods that can be used for this airport/desk.
        /// </summary>
        IGood[] GoodsI { get; set; }

        /// <summary>
        /// The array of logical blocks.
        /// </summary>
        ILogicalBlock[] LogicalBlocksI { get; set; }

        /// <summary>
        /// The services available for this airport/desk.
        /// </summary>
        IService[] ServicesI { get; set; }

        /// <summary>
        /// The shop data.
        /// </summary>
        IShopData ShopI { get; set; }

        /// <summary>
        /// The applicable VAT rates.
        /// </summary>
        VATRate[] VATRates { get; set; }

        /// <summary>
        /// eTFS enabling indicator (is set)
        /// </summary>
        bool IsETFSEnabledSpecified { get; }

        /// <summary>
        /// eTFS only enabling indicator 
        /// </summary>
        Boolean IsXtfsOnlyEnabled { get; set; }
        /// <summary>
        /// The eTFS flag. Read it together with IsETFSEnabledSpecified, because false can also mean
        /// the value was not sent.
        /// </summary>
        Boolean IsEtfsEnabled { get; set; }
		
        /// <summary>
        /// VAT off configuration data
        /// </summary>
        IVatOffConfiguration VatOffConfigI { get; }
    }
}
