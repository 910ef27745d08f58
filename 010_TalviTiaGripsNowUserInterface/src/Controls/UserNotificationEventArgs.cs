/*
 * Carries one text message to handlers of a user-notification event; the constructor sets it, and
 * Info reads or replaces it afterwards.
 */
using System;


namespace TalviTia.GripsNow.UserInterface.Controls
{
    public class UserNotificationEventArgs : EventArgs
    {
        #region Fields

        private string InfoField;

        #endregion

        #region Public Members

        public string Info
        {
            get
            {
                return this.InfoField;
            }
            set
            {
                this.InfoField = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The text is stored as given, with no check for null or empty.
        /// </summary>
        public UserNotificationEventArgs(string info)
        {
            this.InfoField = info;
        }

        #endregion
    }
}
