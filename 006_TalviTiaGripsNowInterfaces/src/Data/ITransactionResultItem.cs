/*
 * Holds the cheques of one transaction result as a settable array.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITransactionResultItem
    {
        ICheque[] ChequeI
        {
            get;
            set;
        }
    }
}
