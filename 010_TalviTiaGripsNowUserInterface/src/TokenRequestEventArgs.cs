/*
 * Carries a traveller request to an event handler, which can read it or swap in another request
 * through the Request setter.
 */
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class TokenRequestEventArgs
    {
        #region Vars

        private ITravellerRequest request;

        #endregion

        public TokenRequestEventArgs(ITravellerRequest request)
        {
            this.request = request;
        }

        public ITravellerRequest Request
        {
            get { return request; }

            set { request = value; }
        }
    }
}
