/*
 * Bridges a document reader to the shared CreditCardInserted event. Init opens the reader and
 * subscribes to its events. Each event is checked for a card, card data or passport data, in that
 * order, and the first one present becomes a TokenDisplayType marked as coming from the passport
 * reader. Tokens and track data are only logged and raise nothing.
 */
using CyroNia.common.card;
using CyroNia.common.cardReader;

namespace TalviTia.GripsNow.Input
{
    public class CCPassportReader : CCBase
    {
        #region init

        /// <summary>
        /// Returns false rather than throwing when creating or opening the reader fails; the
        /// failure is logged.
        /// </summary>
        public bool Init()
        {
            try
            {
                var cardReader = new DeskoCardReader();
                cardReader.EventHandler += new System.EventHandler<CardReaderEventArgs>(CardReaderEventHandler);
                log.DebugFormat("try to open PassportReader");
                cardReader.Open();
                return true;
            }
            catch (System.Exception ex)
            {
                log.ErrorFormat("Failed to initialize PassportReader. Error: [{0}]", ex.ToString());
                ex.ToString();
                return false;
            }
        }
        #endregion

        #region events
        void CardReaderEventHandler(object sender, CardReaderEventArgs e)
        {
            // Exceptions from building the token or from CreditCardInserted subscribers are logged
            // here and not passed back to the reader's event source.
            try
            {
                CreditCardInsertedEventArgs arg = null;
                if (e.IsoCard != null)
                {
                    log.Debug("IsoCard received");
                    // The true argument sets FromPassportReader on the event args, alongside
                    // IsFromPassportReader on the token.
                    arg = new CreditCardInsertedEventArgs(new TokenDisplayType(e.IsoCard.getCardNumber().ToString()) { IsFromPassportReader = true }, true);
                }
                else if (e.IsoCardData != null)
                {
                    log.DebugFormat("IsoCardData received: [{0}, {1}]", e.IsoCardData.lastName, e.IsoCardData.firstName);
                    arg = new CreditCardInsertedEventArgs(new TokenDisplayType(e.IsoCardData) { IsFromPassportReader = true }, true);
                }
                else if (e.PassportData != null)
                {
                    log.DebugFormat("PassportData received: [{0}, {1}]", e.PassportData.lastname, e.PassportData.firstname);
                    arg = new CreditCardInsertedEventArgs(new TokenDisplayType(e.PassportData) { IsFromPassportReader = true }, true);
                }
                else if (e.Token != null)
                {
                    log.DebugFormat("Token received: [{0}]", e.Token.displayValue);
                }
                else if (e.TrackData != null && e.TrackData.Length > 0)
                {
                    log.DebugFormat("PassportReader triggered, but data may be invalid; TrackData length: [{0}]", e.TrackData.Length);
                }
                else
                {
                    log.DebugFormat("PassportReader triggered, but data may be invalid; TrackData was empty.");
                }
                // arg stays null for the token, track-data and empty cases, so no event is raised
                // for them.
                if (arg != null)
                    OnCreditCardInserted(sender, arg);
            }
            catch (System.Exception ex)
            {
                log.ErrorFormat("PassportReader triggered Error: [{0}]", ex.ToString());
                ex.ToString();
            }
        }
        #endregion
    }
}
