/*
 * Event data holding a single IsContingency flag, set by the constructor and still writable
 * afterwards through its public setter.
 */
using System;


namespace TalviTia.GripsNow.UserInterface.Controls
{
    public class ContingencyEventArgs : System.EventArgs
    {
        #region Properties

        public bool IsContingency
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        public ContingencyEventArgs(bool isContingency)
        {
            IsContingency = isContingency;
        }

        #endregion
    }

}
