/*
 * Carries the token read from a card and whether it came from the passport reader.
 */
using System;


namespace TalviTia.GripsNow.Input 
{

    /// <summary>
	/// Event Handlers and Event Arg classes for CCEvents
	/// </summary>
    public class CreditCardInsertedEventArgs : EventArgs
    {
        #region Constructor

        public CreditCardInsertedEventArgs(TokenDisplayType ccToken, bool fromPassportReader)
        {
            this.ccToken = ccToken;
            _fromPassportReader = fromPassportReader;
        }

        /// <summary>
        /// FromPassportReader stays false with this constructor.
        /// </summary>
        public CreditCardInsertedEventArgs(TokenDisplayType ccToken)
        {
            this.ccToken = ccToken;
        }

        /// <summary>
        /// A blank token instead of null; the readers use this to report a failed read, so CCToken
        /// is never null from this constructor.
        /// </summary>
        public CreditCardInsertedEventArgs()
        {
            this.ccToken = new TokenDisplayType();
        }

        #endregion

        #region get/set

        private TokenDisplayType ccToken;
        public TokenDisplayType CCToken { get { return ccToken; } }
        private bool _fromPassportReader;
        public bool FromPassportReader { get { return _fromPassportReader; } set { _fromPassportReader = value; } }

        #endregion
    }
}
