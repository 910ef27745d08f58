/*
 * Buffers key presses on a form to recognise two framed inputs. Text between the configurable
 * wedge prefix and suffix goes to ValidateTriggerInput, which raises KeyBoartEntryTriggered for a
 * 20-character cheque number or a valid card token, and InvalidKeyBoardEntryTriggered otherwise.
 * Text between the MSR prefix and suffix is reshaped into track lines and raised as
 * CreditCardInserted. Both paths share one buffer and one 2-second timer started on the first key,
 * which clears the buffer when it elapses.
 */
using System;
using System.Windows.Forms;
using CyroNia.common.card;
using System.Timers;

namespace TalviTia.GripsNow.Input
{
    /// <summary>
    /// Input is the raw string for ChequeNo and a TokenDisplayType for Token, as
    /// ValidateTriggerInput creates them.
    /// </summary>
    public class KeyBoardTriggerEventArgs : EventArgs
    {
        private readonly object input;
        private KeyBoardInputTypes type;
        public KeyBoardTriggerEventArgs(object input, KeyBoardInputTypes type)
        {
            this.input = input;
            this.type = type;
        }

        public object Input
        {
            get { return input; }
        }

        public KeyBoardInputTypes Type
        {
            get { return type; }
        }
    }

    public class KeyBoardEvents : CCBase
    {
        #region get/set

        /// <summary>
        /// True while the buffer starts with either the keyboard-wedge prefix (when one is set) or the MSR prefix.
        /// </summary>
        public bool IsTriggerString
        {
            get
            {
                return (!string.IsNullOrEmpty(TriggerPrefix) && tmp.StartsWith(TriggerPrefix)) || tmp.StartsWith(triggerPrefixMSR);
            }
        }

        public string TriggerPrefix
        {
            get { return triggerPrefix; }
            set { triggerPrefix = value; }
        }

        public string TriggerSuffix
        {
            get { return triggerSuffix; }
            set { triggerSuffix = value; }
        }

        public string TriggerPrefixMSR
        {
            get { return triggerPrefixMSR; }
            set { triggerPrefixMSR = value; }
        }

        public string TriggerSuffixMSR
        {
            get { return triggerSuffixMSR; }
            set { triggerSuffixMSR = value; }
        }
        #endregion

        #region vars
        /// <summary>
        /// An empty wedge prefix or suffix switches the wedge path off; the MSR pair below has
        /// defaults and stays active unless cleared.
        /// </summary>
        private string triggerPrefix = string.Empty;
        private string triggerSuffix = string.Empty;
        private string triggerPrefixMSR = "!&";
        private string triggerSuffixMSR = "&!";
        private string tmp = string.Empty;
        private readonly System.Timers.Timer trigger = new System.Timers.Timer(2000);
        #endregion

        #region

        public KeyBoardEvents(Form supervise, string triggerPrefix, string triggerSuffix)
        {
            TriggerPrefix = triggerPrefix;
            TriggerSuffix = triggerSuffix;
            supervise.KeyPreview = true;
            supervise.KeyPress += new KeyPressEventHandler(supervise_KeyPress);
            trigger.Elapsed += new ElapsedEventHandler(trigger_Elapsed);

        }

        #endregion

        #region events
        // Key pressed event
        public event KeyBoartEntryTriggeredEventHandler KeyBoartEntryTriggered = new KeyBoartEntryTriggeredEventHandler(delegate { });
        // Invalid keyboard entry event
        public event EventHandler InvalidKeyBoardEntryTriggered = new EventHandler(delegate { });

        /// <summary>
        /// Drops whatever partial input the buffer holds; the next key restarts the timer.
        /// </summary>
        private void trigger_Elapsed(object sender, ElapsedEventArgs e)
        {
            trigger.Enabled = false;
            tmp = string.Empty;
        }

        
        // Process key pressed
        private void supervise_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys are buffered only while at least one prefix/suffix pair is fully set; both
            // paths below read the same buffer.
            if ((!string.IsNullOrEmpty(TriggerPrefix) && !string.IsNullOrEmpty(TriggerSuffix)) ||
                (!string.IsNullOrEmpty(TriggerPrefixMSR) && !string.IsNullOrEmpty(TriggerSuffixMSR)))
            {
               tmp += e.KeyChar;
            }

            // Barcode scanner & Card scanner (keyboard wedge)
            if (!string.IsNullOrEmpty(TriggerPrefix) && !string.IsNullOrEmpty(TriggerSuffix))
            {
                if (!trigger.Enabled)
                {
                    trigger.Start();
                }

                // Keys are swallowed while the buffer could still become the prefix or already
                // starts with it. Example with prefix "##": "#" and "##a" are handled, "a" is
                // passed on.
                if (TriggerPrefix.StartsWith(tmp) || tmp.StartsWith(TriggerPrefix))
                {
                    e.Handled = true;
                }

                // Is Card or Barcode completed?
                if (tmp.StartsWith(TriggerPrefix) && tmp.EndsWith(TriggerSuffix))
                {
                    trigger.Enabled = false;
                    // Strips the suffix, then the prefix. Example with prefix "##" and suffix
                    // "\r": "##12345\r" gives "12345".
                    var input = tmp.Substring(0, tmp.Length - TriggerSuffix.Length).Substring(TriggerPrefix.Length);
                    tmp = string.Empty;

                    // Validate barcode and card number
                    ValidateTriggerInput(input);
                }
            }


            // Credit Card terminal (TeloPay PinPad Pro)
            if (!string.IsNullOrEmpty(TriggerPrefixMSR) && !string.IsNullOrEmpty(TriggerSuffixMSR))
            {
                if (!trigger.Enabled)
                {
                    trigger.Start();
                }

                if (TriggerPrefixMSR.StartsWith(tmp) || tmp.StartsWith(TriggerPrefixMSR))
                {
                    e.Handled = true;
                }

                if (tmp.StartsWith(TriggerPrefixMSR) && tmp.EndsWith(TriggerSuffixMSR))
                {
                    trigger.Enabled = false;
                    // Only the prefix is removed; the trailing "&!" stays and PrepareOutputMSR
                    // consumes its "&".
                    string input = tmp.Substring(TriggerPrefixMSR.Length);
                    tmp = string.Empty;

                    string[] track = new string[2];
                    track = PrepareOutputMSR(input).Split("\n".ToCharArray());

                    try
                    {
                        // A parse failure, such as fewer than two lines, is reported as an empty
                        // read.
                        OnCreditCardInserted(this, new CreditCardInsertedEventArgs(ParseNumber(track)));
                    }
                    catch
                    {
                        OnCreditCardInserted(this, new CreditCardInsertedEventArgs());
                    }
                }
            }
        }


        /// <summary>
        /// Rule checks for input coming from KeyBoardEntry
        /// </summary>
        /// <param name="input"></param>
        private void ValidateTriggerInput(string input)
        {
            // key strokes correct
            if (!string.IsNullOrEmpty(input))
            {
                // input has length 20, most likely to be Barcode
                if (input.Length.Equals(20))
                {
                    // Exactly 20 characters are passed on as a cheque number without further
                    // checks.
                    KeyBoartEntryTriggered(this, new KeyBoardTriggerEventArgs(input, KeyBoardInputTypes.ChequeNo));
                }
                else // must be a card, or at least input claims it to be
                {
                    // try to parse it
                    TokenDisplayType tokenDisplayType = new TokenDisplayType(input, -1, TokenTypes.CyroNia);
                    // check the true validity of the card
                    if (tokenDisplayType.IsValidToken)
                    {
                        // Any other length is parsed as a token and raised only if IsValidToken
                        // holds.
                        KeyBoartEntryTriggered(this, new KeyBoardTriggerEventArgs(tokenDisplayType, KeyBoardInputTypes.Token));
                    }
                    else
                    {
                        InvalidKeyBoardEntryTriggered(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                // Prefix directly followed by suffix leaves empty input, which counts as invalid.
                InvalidKeyBoardEntryTriggered(this, EventArgs.Empty);
            }
        }
        #endregion

        #region PrepareOutput

        /// <summary>
        /// Example trace: input "X12?\r!&amp;;34?&amp;!" loses its first character, becomes
        /// "12#LL#34#LL#!" and returns "12\r\n34\r\n!", which Split on '\n' turns into "12\r",
        /// "34\r" and "!".
        /// </summary>
        private string PrepareOutputMSR(string content)
        {
            content = content.Substring(1);
            content = content.Replace("?\r!&;", "#LL#");
            content = content.Replace("?&", "#LL#");
            content = content.Replace("#LL#", "\r\n");
            return content;
        }
        #endregion
    }
}
