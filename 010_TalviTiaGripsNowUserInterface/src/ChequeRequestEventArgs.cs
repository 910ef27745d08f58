/*
 * Passes a cheque request to an event handler and lets the handler report back whether the cheque
 * was printed and which numeric document identifier it received.
 */
using System;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class ChequeRequestEventArgs : System.EventArgs
    {
        #region Vars

        private IChequeRequest request;
        private bool printed;
        /// <summary>
        /// Starts as an empty string rather than null, so readers get an empty value when no
        /// handler sets it.
        /// </summary>
        private string numericDocIdentifierField = string.Empty;

        #endregion

        public ChequeRequestEventArgs(IChequeRequest request)
        {
            this.request = request;
        }

        #region Properties

        public IChequeRequest ChequeRequest
        {
            get { return request; }

            set { request = value; }
        }

        public bool Printed
        {
            get { return printed; }
            set { printed = value; }
        }

        #endregion

        public string NumericDocIdentifier
        {
            get
            {
                return numericDocIdentifierField;
            }
            set
            {
                numericDocIdentifierField = value;
            }
        }
    }
}
