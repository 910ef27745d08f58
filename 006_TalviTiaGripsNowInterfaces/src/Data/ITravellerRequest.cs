/*
 * Pairs a traveller's token with the requesting shop's information.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITravellerRequest
    {
        ITravellerToken TravellerTokenI
        {
            get;
            set;
        }

        IShopInformation ShopInfoI
        {
            get;
            set;
        }
    }
}
