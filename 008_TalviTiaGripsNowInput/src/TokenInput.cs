using System;
using System.Windows.Forms;
using CyroNia.common.token;
using TalviTia.GripsNow.Interfaces.Data;
using Token = CyroNia.common.token.Token;

namespace TalviTia.GripsNow.Input
{
    /// <summary>
    /// Entry field for the traveller token. Typed text is turned into a TokenDisplayType when the
    /// field is left or Validate is called; a swiped card or a passport read is handed in through
    /// DisplayToken or SetTokenSilent.
    /// </summary>
    public class TokenInput : UserControl
    {
        public delegate void SetStatusEventHandler(object sender, SetStatusEventArgs e);

        private readonly Label prefixLabel = new Label();
        private readonly TextBox textBox = new TextBox();
        private TokenDisplayType displayToken = new TokenDisplayType();
        /// <summary>
        /// The text that belongs to displayToken; Validate parses only text that differs from it.
        /// </summary>
        private string shownText = string.Empty;
        private string contingencyPrefix;
        private string tokenType = string.Empty;

        /// <summary>Reports why typed text was refused.</summary>
        public event SetStatusEventHandler SetStatus = delegate { };
        /// <summary>Raised when a new token was accepted.</summary>
        public event ValidatedCardEventHandler ValidatedCard = delegate { };
        /// <summary>Raised before a token is accepted; Allowed = false refuses it.</summary>
        public event EventHandler<CardTypeAllowedEventArgs> CardTypeAllowed = delegate { };
        /// <summary>Asks for the issuing country of a passport number typed without one.</summary>
        public event EventHandler<CountryEventArgs> IssuingCountry = delegate { };

        public TokenInput()
        {
            prefixLabel.AutoSize = true;
            prefixLabel.Dock = DockStyle.Left;
            prefixLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            prefixLabel.Visible = false;
            textBox.Dock = DockStyle.Fill;
            textBox.Name = "TokenText";
            textBox.Leave += delegate { Validate(); };
            Controls.Add(textBox);
            Controls.Add(prefixLabel);
            Height = textBox.PreferredHeight;
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// Setting it shows the token and raises CardTypeAllowed and ValidatedCard as typed input
        /// does.
        /// </summary>
        public TokenDisplayType DisplayToken
        {
            get { return displayToken; }
            set { SetToken(value); }
        }

        /// <summary>TokenTypes name of the current token, empty when there is none.</summary>
        public string TokenType
        {
            get { return tokenType; }
            set { tokenType = value ?? string.Empty; }
        }

        public bool IsPrevChequeOrPrevTravellerOperation { get; set; }

        /// <summary>
        /// Token of the previous cheque or traveller; while IsPrevChequeOrPrevTravellerOperation is
        /// set, its display text stands for this token instead of being parsed again.
        /// </summary>
        public TokenInput PrevChequePrevTravellerTokenInput { get; set; }

        /// <summary>Token of the last search result; its display text stands for it.</summary>
        public TokenDisplayType SearchResultValidTokenDisplayType { get; set; }

        public void Clear()
        {
            textBox.Text = string.Empty;
            shownText = string.Empty;
            displayToken = new TokenDisplayType();
            tokenType = string.Empty;
        }

        /// <summary>Shows a token known from the server without raising events.</summary>
        public void SetToken(ITravellerToken token)
        {
            TokenDisplayType td = new TokenDisplayType();
            td.Token = token;
            td.IsValidCard = true;
            td.IsValidToken = true;
            td.IsFilled = true;
            td.Type = TokenDisplayType.TypeMapper(token.TokenType);
            SetTokenSilent(td);
        }

        public void SetToken(TokenDisplayType token)
        {
            SetTokenSilent(token);
            Accept(token);
        }

        public void SetTokenSilent(TokenDisplayType token)
        {
            displayToken = token ?? new TokenDisplayType();
            shownText = displayToken.Token != null ? displayToken.Token.TokenDisplayValue ?? string.Empty : string.Empty;
            textBox.Text = shownText;
            tokenType = displayToken.IsFilled && displayToken.Token != null ? displayToken.Type.ToString() : string.Empty;
        }

        /// <summary>
        /// Turns the text into a token unless it is still the text of the current token. Text that
        /// is no token is refused: the token stays filled but invalid and SetStatus tells why.
        /// </summary>
        public new void Validate()
        {
            string value = textBox.Text.Trim();
            if (value.Equals(shownText))
                return;
            if (value.Length == 0)
            {
                Clear();
                return;
            }

            TokenDisplayType token;
            string message = null;
            if (IsPrevChequeOrPrevTravellerOperation && PrevChequePrevTravellerTokenInput != null
                && value.Equals(PrevChequePrevTravellerTokenInput.shownText))
                token = PrevChequePrevTravellerTokenInput.DisplayToken;
            else if (SearchResultValidTokenDisplayType != null && SearchResultValidTokenDisplayType.Token != null
                && value.Equals(SearchResultValidTokenDisplayType.Token.TokenDisplayValue))
                token = SearchResultValidTokenDisplayType;
            else
            {
                try
                {
                    token = Parse(value);
                }
                catch (Exception ex)
                {
                    token = null;
                    message = ex.Message;
                }
            }

            if (token == null || !token.IsValidToken)
            {
                displayToken = new TokenDisplayType();
                displayToken.IsFilled = true;
                shownText = value;
                tokenType = string.Empty;
                if (!string.IsNullOrEmpty(message))
                    SetStatus(this, new SetStatusEventArgs(message));
                return;
            }

            displayToken = token;
            tokenType = token.Type.ToString();
            // A contingency number stays as typed behind its prefix; other tokens show their
            // display form.
            if (string.IsNullOrEmpty(contingencyPrefix) && token.Token != null && !string.IsNullOrEmpty(token.Token.TokenDisplayValue))
                textBox.Text = token.Token.TokenDisplayValue;
            shownText = textBox.Text.Trim();
            Accept(token);
        }

        /// <summary>
        /// Typed input counts as a contingency number with this prefix in front; null or empty
        /// switches contingency issuing off.
        /// </summary>
        public void ContingencyIssuingOn(string prefix)
        {
            contingencyPrefix = prefix;
            prefixLabel.Text = prefix;
            prefixLabel.Visible = !string.IsNullOrEmpty(prefix);
        }

        private TokenDisplayType Parse(string value)
        {
            if (!string.IsNullOrEmpty(contingencyPrefix))
            {
                // Parsed here first only for its message; the constructor swallows it.
                TokenUtil.getDocIdToken(contingencyPrefix + value);
                return new TokenDisplayType(contingencyPrefix, value);
            }

            Token t;
            try
            {
                t = TokenParser.get(value);
            }
            catch (PassportTokenMissingCountryException)
            {
                CountryEventArgs e = new CountryEventArgs();
                IssuingCountry(this, e);
                if (e.Invalid)
                    return null;
                return new TokenDisplayType(value, (short)e.Country.CountryCode, TokenTypes.Passport);
            }

            switch (t.tokenType.Value)
            {
                case CyroNia.common.token.TokenType.PASSPORT:
                    return new TokenDisplayType(t.tokenValues.passportNr, t.tokenValues.country, TokenTypes.Passport);
                case CyroNia.common.token.TokenType.MOBILE_PHONE:
                    return new TokenDisplayType(value, -1, TokenTypes.PhoneNumber);
                case CyroNia.common.token.TokenType.DOC_ID:
                case CyroNia.common.token.TokenType.APPROVAL_SLIP:
                case CyroNia.common.token.TokenType.CONTINGENCY:
                    return new TokenDisplayType(string.Empty, value);
                default:
                    return new TokenDisplayType(value);
            }
        }

        private void Accept(TokenDisplayType token)
        {
            if (token == null || !token.IsFilled)
                return;
            CardTypeAllowedEventArgs allowed = new CardTypeAllowedEventArgs(token);
            CardTypeAllowed(this, allowed);
            if (!allowed.Allowed)
            {
                Clear();
                return;
            }
            ValidatedCard(this, new CardValidationEventArgs(token));
        }
    }
}
