/*
 * Builds IShopInformation objects from configuration. Both methods take DeskID and ShopID from
 * HandleConfiguration.ShopData once that is set, and from EditableConfig otherwise. They always
 * copy the legacy IDs from GripsNowProperties. The detailed version also copies ShopCountryCode,
 * but only when ShopData is present.
 */
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.ConfigurationHandle;

namespace TalviTia.GripsNow.Helper
{
    class Helper
    {
        internal static IShopInformation CreateShopinformation()
        {
            IShopInformation shopInformation = new ShopInformation();

            // One null check picks the source for both IDs together, so DeskID and ShopID never
            // mix ShopData and EditableConfig values.
            if (HandleConfiguration.ShopData == null)
            {
                shopInformation.DeskID = EditableConfig.DeskId;
                shopInformation.ShopID = EditableConfig.ShopId;
            }
            else
            {
                shopInformation.DeskID = HandleConfiguration.ShopData.DeskID;
                shopInformation.ShopID = HandleConfiguration.ShopData.ShopID;
            }
            shopInformation.DeskLegacyID = GripsNowProperties.DeskLegacyID;
            shopInformation.ShopLegacyID = GripsNowProperties.ShopLegacyID;

            return shopInformation;
        }

        internal static IShopInformation CreateDetailedShopinformation()
        {
            IShopInformation shopInformation = new ShopInformation();

            if (HandleConfiguration.ShopData == null)
            {
                shopInformation.DeskID = EditableConfig.DeskId;
                shopInformation.ShopID = EditableConfig.ShopId;
            }
            else
            {
                shopInformation.DeskID = HandleConfiguration.ShopData.DeskID;
                shopInformation.ShopID = HandleConfiguration.ShopData.ShopID;
            }
            shopInformation.DeskLegacyID = GripsNowProperties.DeskLegacyID;
            shopInformation.ShopLegacyID = GripsNowProperties.ShopLegacyID;
            // Without ShopData no country code is assigned, so the object keeps whatever default
            // ShopInformation gives it.
            if (HandleConfiguration.ShopData != null)
                shopInformation.ShopCountryCode = HandleConfiguration.ShopData.ShopCountryCode;

            return shopInformation;
        }
    }
}
