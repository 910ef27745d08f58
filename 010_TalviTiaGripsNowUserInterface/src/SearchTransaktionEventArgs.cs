/*
 * Holds two payloads for transaction events: one carries the search parameters for a transaction
 * search, and the other carries only a long request value.
 */
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class SearchTransaktionEventArgs
    {
        private ITransactionSearchItem searchParamenters;

        public SearchTransaktionEventArgs(ITransactionSearchItem searchParamenters)
        {
            this.searchParamenters = searchParamenters;
        }

        public ITransactionSearchItem SearchParamenters
        {
            get
            {
                return searchParamenters;
            }

            set
            {
                searchParamenters = value;
            }
        }
    }


    public class GetTransaktionEventArgs
    {
        /// <summary>
        /// A plain value that only the constructor or the setter assigns, and zero gets no special
        /// treatment here.
        /// </summary>
        private long request;

        public GetTransaktionEventArgs(long request)
        {
            this.request = request;
        }

        public long Request
        {
            get
            {
                return request;
            }

            set
            {
                request = value;
            }
        }

    }
}
