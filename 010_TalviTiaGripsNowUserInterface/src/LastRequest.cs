/*
 * Holds the state of the last request. It starts with status Nothing, no cheque request and an
 * empty numeric document identifier.
 */
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class LastRequest
    {
        public LastRequest()
        {
            Status = States.Nothing;
            ChequeRequest = null;
            NumericDocIdentifier = "";
        }
       
        public States Status { get; set; }
        public IChequeRequest ChequeRequest { get; set; }
        public string NumericDocIdentifier { get; set; }
    }
}
