/*
 * Watches a form's key presses for a card read typed by a keyboard-wedge reader. Two prefix
 * characters in a row arm capture, and every following key is buffered until the suffix character
 * has been seen twice. PrepareOutput then reshapes the buffer into lines that ParseNumber reads as
 * tracks, and CreditCardInserted is raised. A 2-second timer is started by the first key and not
 * restarted while it runs; when it elapses it clears the buffer and both counters, so a read that
 * straddles its end is dropped.
 */
namespace TalviTia.GripsNow.Input
{
    
    using System;
    using System.Security.Permissions;
    using System.Text;
    using System.Windows.Forms;
    using System.Timers;

    using CyroNia.common.card;
    
	///<summary>
	///keyboard input (keyboard wedge) of credit card
	///</summary>
    [Obsolete("use class KeyboardEvents instead!")]
    public class CCKeyboard : CCBase
    {


        #region get/set
        public char[] TriggerPrefix
        {
            get { return triggerPrefix; }
            set { triggerPrefix = value; }
        }

        public char TriggerSuffix
        {
            get { return triggerSuffix; }
            set { triggerSuffix = value; }
        }
        #endregion

        #region vars

        private char[] triggerPrefix = { '!', '&' };
        private char triggerSuffix = '\r';
        /// <summary>
        /// 0 = idle, 1 = first prefix character seen, 2 = capturing.
        /// </summary>
        private int prefixLineOne = 0;
        /// <summary>
        /// Suffix characters seen while capturing; the second one completes the read.
        /// </summary>
        private int suffixLineTwo = 0;
        private StringBuilder tmp = new StringBuilder();
        private readonly System.Timers.Timer trigger = new System.Timers.Timer(2000);
        #endregion

        #region

        public CCKeyboard(Form supervise, char[] triggerPrefix, char triggerSuffix)
        {
           
            TriggerPrefix = triggerPrefix;
            TriggerSuffix = triggerSuffix;
            supervise.KeyPreview = true;
            supervise.KeyPress += new KeyPressEventHandler(supervise_KeyPress);
            trigger.Elapsed += new ElapsedEventHandler(trigger_Elapsed);

        }

        #endregion

        #region events

        private void supervise_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!trigger.Enabled)
            {
                trigger.Start();
            }
            if (prefixLineOne == 2)
            {
                // The first suffix character is appended here and again by the else branch below,
                // so the buffer holds it twice, which is the "?\r\r" pattern PrepareOutput looks
                // for.
                if (e.KeyChar == triggerSuffix)
                {
                    suffixLineTwo++;
                    tmp.Append(e.KeyChar);
                }
                if (suffixLineTwo == 2)
                {
                    prefixLineOne = 0;
                    suffixLineTwo = 0;
                    string[] track = new string[2]; 
                    track = PrepareOutput(tmp.ToString()).Split("\n".ToCharArray());
                    tmp.Length = 0;
                    e.Handled = true;

                    CreditCardInsertedEventArgs args;
                    try
                    {
                        args = new CreditCardInsertedEventArgs(ParseNumber(track));
                    }
                    catch (Exception)
                    {
                        // A failed parse is reported as an empty read, as KeyboardEvents and CCReader do.
                        args = new CreditCardInsertedEventArgs();
                    }
                    OnCreditCardInserted(this, args);
                }
                else
                {
                    tmp.Append(e.KeyChar);
                }
                e.Handled = true;
                return;
            }
            
            if (e.KeyChar == triggerPrefix[0] && prefixLineOne == 0)
            {
                prefixLineOne = 1;
                e.Handled = true;
                return;
            }
            if (prefixLineOne == 1 && e.KeyChar == triggerPrefix[1])
            {
                prefixLineOne = 2;
                e.Handled = true;
                return;
            }
            else
            {
                // Any other key drops a half-seen prefix and passes through to the form; it is not
                // rechecked as a new first prefix character.
                prefixLineOne = 0;
                tmp.Length = 0;
            }
        }

        private void trigger_Elapsed(object sender, ElapsedEventArgs e)
        {    
            trigger.Enabled = false;
            tmp.Length = 0;
            prefixLineOne = 0;
            suffixLineTwo = 0;
        }
        #endregion

        #region PrepareOutput

        /// <summary>
        /// Example trace: buffer "X12?\r\r!&amp;;34?\r" loses its first character, becomes
        /// "12#LL#34#LL#" and returns "12\r\n34\r\n", which Split on '\n' turns into "12\r", "34\r"
        /// and "".
        /// </summary>
        private string PrepareOutput(string content)
        {
            content = content.Substring(1);
            content = content.Replace("?\r\r!&;", "#LL#");
            content = content.Replace("?\r", "#LL#");
            content = content.Replace("#LL#", "\r\n");
            return content;
        }

        #endregion
    }
}
