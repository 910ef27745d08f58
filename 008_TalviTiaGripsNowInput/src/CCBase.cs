/*
 * Base for the card input classes: it holds the CreditCardInserted event, whose initial empty
 * handler lets OnCreditCardInserted raise it without a null check, and turns the first two track
 * strings into a TokenDisplayType.
 */
using System.Reflection;   
using log4net;


namespace TalviTia.GripsNow.Input
{
    /// <summary>
	/// Event Handlers and Event Arg classes for CCEvents
	/// </summary>
    public class CCBase
    {
        public event CreditCardInsertedEventHandler CreditCardInserted = new CreditCardInsertedEventHandler(delegate { });
        public void OnCreditCardInserted(object sender, CreditCardInsertedEventArgs e)
        {
            CreditCardInserted(sender, e);
        }

        public static TokenDisplayType ParseNumber(string[] tracks)
        {
            var isoObject = new CyroNia.common.card.CardParser().parseCardData(tracks[0], tracks[1]);
            return new TokenDisplayType(isoObject);
        }

        protected readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
