using System;
using System.Xml.Serialization;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// One shop entry in an issuing center or a GetShops result.
    /// </summary>
    public interface IShopResponse
    {
        /// <summary>
        /// The code of the shop.
        /// </summary>
        String ShopCode { get; set; }

        /// <summary>
        /// The information about the shop.
        /// </summary>
        ShopInformation ShopInformation { get; set; }

        /// <summary>
        /// The name of the shop.
        /// </summary>
        String ShopName1 { get; set; }
    }
}
