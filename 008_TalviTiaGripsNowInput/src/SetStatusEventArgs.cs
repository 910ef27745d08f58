/*
 * Event arguments carrying a status message; it starts empty, the constructor sets it, and
 * handlers may replace it through the setter.
 */
using System;


namespace TalviTia.GripsNow.Input 
{

    /// <summary>
	///set status mask event
	///</summary>
    public class SetStatusEventArgs : EventArgs
    {
        #region vars
        string _message = string.Empty;
        #endregion

        #region Constructor

        public SetStatusEventArgs(string msg)
        {
            _message = msg;
        }

        #endregion

        #region get/set

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        #endregion
    }
}
