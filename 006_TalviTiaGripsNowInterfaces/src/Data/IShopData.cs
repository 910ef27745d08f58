/*
 * Describes a shop and its desk by numeric IDs, legacy string IDs, names, address, country code
 * and a 24-hour flag, and can produce the smaller IShopInformation shape.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IShopData
    {
        /// <summary>
        /// DeskID, DeskLegacyID, ShopCountryCode, ShopID and ShopLegacyID are the same five members
        /// IShopInformation declares.
        /// </summary>
        long DeskID { get; set; }
        string DeskLegacyID { get; set; }
        string ShopAddress1 { get; set; }
        string ShopAddress2 { get; set; }
        string ShopCity { get; set; }
        string ShopCode { get; set; }
        int ShopCountryCode { get; set; }
        long ShopID { get; set; }
        string ShopLegacyID { get; set; }
        string ShopName1 { get; set; }
        string ShopName2 { get; set; }
        string ShopZip { get; set; }
        bool Is24HrShop { get; set; }

        /// <summary>
        /// Get ShopInfo object defining the shop (IShopInformation)
        /// </summary>
        /// <returns></returns>
        IShopInformation GetShopInfo();
    }
}
