/*
 * Asks to void a transaction for a shop, giving its document identifier, transaction ID and total
 * gross amount.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IVoidRequest
    {
        string NumericDocIdentifier
        {
            get;
            set;
        }

        IShopInformation ShopI
        {
            get;
            set;
        }

        decimal TotalGrossAmount
        {
            get;
            set;
        }

        long TransactionID
        {
            get;
            set;
        }
    }
}
