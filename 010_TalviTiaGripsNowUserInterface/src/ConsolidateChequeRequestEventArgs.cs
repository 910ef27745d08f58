/*
 * Carries a consolidation request to an event handler and brings back the numeric document
 * identifier that the handler obtains from the server.
 */
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class ConsolidateChequeRequestEventArgs
    {
        #region Vars

        private IConsolidationRequest request;

        #endregion

        public ConsolidateChequeRequestEventArgs(IConsolidationRequest request)
        {
            this.request = request;
        }

        /// <summary>
        /// Holds the consolidation request given to the constructor.
        /// </summary>
        public IConsolidationRequest ChequeRequest
        {
            get { return request; }

            set { request = value; }
        }

        public string NumericDocIdentifierFromServer { get; set; }
    }
}
