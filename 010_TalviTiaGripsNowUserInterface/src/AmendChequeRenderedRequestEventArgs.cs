/*
 * Carries an amend request to an event handler and brings back the numeric document identifier
 * that the handler gets from the server.
 */
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class AmendChequeRenderedRequestEventArgs
    {
        #region Vars

        private IAmendRequest request;

        #endregion

        public AmendChequeRenderedRequestEventArgs(IAmendRequest request)
        {
            this.request = request;
        }

        public IAmendRequest AmendRequest
        {
            get { return request; }

            set { request = value; }
        }

        /// <summary>
        /// Null until a handler sets it, because the constructor never assigns it.
        /// </summary>
        public string NumericDocIdentifierFromServer { get; set; }
    }
}
