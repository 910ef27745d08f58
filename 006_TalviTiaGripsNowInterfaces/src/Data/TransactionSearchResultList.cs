/*
 * Lists transaction search result items; the second constructor copies the item references from a
 * search result's ItemsI and keeps their order.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System.Collections.Generic;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// List of the items a transaction search found.
    /// </summary>
    public class TransactionSearchResultList : System.Collections.Generic.List<ITransactionSearchResultItem>
    {
        public TransactionSearchResultList() : base()
        {
        }

        public TransactionSearchResultList(ITransactionSearchResult result) : base()
        {
            // Passing a null result throws before anything is added.
            this.AddRange(result.ItemsI);
        }
    }
}
