/*
 * Carries a reissue request to an event handler and brings back, through ReissuedDIC, a string
 * that the handler sets for the reissued document.
 */
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class ReissueRequestEventArgs
    {
        #region Vars

        private IReIssueRequest request;
        /// <summary>
        /// Null until a handler assigns it.
        /// </summary>
        private string rDic;

        #endregion

        public ReissueRequestEventArgs(IReIssueRequest request)
        {
            this.request = request;
        }

        public IReIssueRequest ReissueRequest
        {
            get { return request; }

            set { request = value; }
        }

        public string ReissuedDIC
        {
            get { return rDic; }

            set { rDic = value; }
        }
    }
}
