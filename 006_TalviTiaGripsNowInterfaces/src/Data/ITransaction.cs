/*
 * Groups the parts of one transaction as settable properties: amount arrays, an overview, payment,
 * refund, shop, tourist and additional data.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITransaction
    {
        /// <summary>
        /// The basic and detailed amount arrays are set independently, and this contract does not
        /// link their lengths or totals.
        /// </summary>
        IAmounts[] BasicAmountsI
        {
            get;
            set;
        }

        IDetailedAmounts[] DetailedAmountsI
        {
            get;
            set;
        }

        ITransactionOverview OverviewI
        {
            get;
            set;
        }

        IPaymentInformation PaymentInformationI
        {
            get;
            set;
        }

        IRefundDetails RefundDetailsI
        {
            get;
            set;
        }

        IShopData ShopDataI
        {
            get;
            set;
        }

        ITouristDetails TouristInformationI
        {
            get;
            set;
        }

        AdditionalData AdditionalDataI
        {
            get;
            set;
        }
    }
}
