/*
 * Carries a void request to an event handler, and the VoidRequest setter can later replace the
 * request passed to the constructor.
 */
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class VoidRequestEventArgs
    {
        #region Vars

        private IVoidRequest request;

        #endregion

        public VoidRequestEventArgs(IVoidRequest request)
        {
            this.request = request;
        }

        public IVoidRequest VoidRequest
        {
            get { return request; }

            set { request = value; }
        }
    }
}
