/*
 * Event argument types that carry a TokenDisplayType to validation handlers; the derived type adds
 * Allowed, true by default, which handlers can set to false to turn down the card type.
 */
using System;


namespace TalviTia.GripsNow.Input
{

    public class CardValidationEventArgs : EventArgs
    {
        private TokenDisplayType tokenDisplayType;

        public CardValidationEventArgs(TokenDisplayType tokenDisplayType)
        {
            this.tokenDisplayType = tokenDisplayType;
        }

        public TokenDisplayType DisplayToken
        {
            get
            {
                return tokenDisplayType;
            }
        }
    }

    public class CardTypeAllowedEventArgs : CardValidationEventArgs
    {
        private bool allowed = true;
        public bool Allowed
        {
            get { return allowed; }
            set { allowed = value; }
        }

        public CardTypeAllowedEventArgs(TokenDisplayType tokenDisplayType)
            : base(tokenDisplayType)
        {
        }

    }
}
