/*
 * Identifies a desk and shop by numeric and legacy IDs plus a numeric country code.
 */
using System.Xml.Serialization;
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IShopInformation
    {
        long DeskID { get; set; }
        string DeskLegacyID { get; set; }
        int ShopCountryCode { get; set; }
        long ShopID { get; set; }
        string ShopLegacyID { get; set; }

    }
}
