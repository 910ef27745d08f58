/*
 * Pairs a settable count with the found items, and each is set on its own.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITransactionSearchResult
    {
        int Count
        {
            get;
            set;
        }

        ITransactionSearchResultItem[] ItemsI
        {
            get;
            set;
        }
    }
}
