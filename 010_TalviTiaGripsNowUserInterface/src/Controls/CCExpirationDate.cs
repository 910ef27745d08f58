/*
 * Restricts a text box to digits and the '-', '.' and '/' characters, and when focus leaves,
 * parses the text into a card expiry date and rewrites it in DateDisplayFormat. GetDate does the
 * parsing for both the Leave handler and isValid by splitting on any non-digit. The selfchange
 * flag stays set while the control writes its own Text, so the TextChanged filter skips that
 * write.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    /// This is used to input Expiry Date of the card
    /// MM/YY
    /// </summary>
    public class CCExpirationDate : TextBox
    {
        private string dateTimeFormat = "MM/yy";
        Regex filter = new Regex(@"\d|[-./]");//Will only allow digits and the '-', '.' and '/' characters
        Regex findSeperator = new Regex(@"\D");//Find the date seperator
        bool selfchange = false;
        DateTime dtValue = DateTime.MinValue;
        private System.ComponentModel.IContainer components = null;
        public String DateDisplayFormat
        {
            get { return dateTimeFormat; }
            set { dateTimeFormat = value; }
        }

        public DateTime Value
        {
            get { return dtValue; }
            set { dtValue = value; }
        }
        /// <summary>
        /// Reading this also stores the parsed date in Value; it returns false for empty or
        /// unparsable text.
        /// </summary>
        public bool isValid
        {
            get
            {
                DateTime? date = GetDate();
                if (!Object.Equals(date, null))
                {
                    this.Value = date.Value;
                    return true;
                }
                return false;
            }
        }
        public CCExpirationDate()
        {
            InitializeComponent();
            this.Leave += new EventHandler(CCExpirationDate_Leave);
            this.TextChanged += new EventHandler(CCExpirationDate_TextChanged);
        }


        private void CCExpirationDate_TextChanged(object sender, EventArgs e)
        {
            String tmp = String.Empty;
            if (!selfchange)
            {
                selfchange = true;
                // Keeps only the matching characters in their order, so pasting "1a2/2b7" leaves
                // "12/27".
                MatchCollection mc = filter.Matches(this.Text);
                foreach (Match m in mc)
                {
                    tmp += m.Value;
                }
                this.Text = tmp;
                selfchange = false;
            }
        }

        private void CCExpirationDate_Leave(object sender, EventArgs e)
        {
            DateTime? date = GetDate();
            if (!Object.Equals(date, null))
            {
                this.dtValue = date.Value;
                selfchange = true;
                // For example "3/27" becomes 31 March 2027 and shows as "03/27"; unparsable text
                // stays as typed and Value keeps its old date.
                this.Text = dtValue.ToString(DateDisplayFormat);
                selfchange = false;
            }
        }
        private DateTime? GetDate()
        {
            DateTime? dtValue = null;
            try
            {
                if (!String.IsNullOrEmpty(this.Text))
                {
                    String[] DateArray = findSeperator.Split(this.Text);
                    // Two parts are month and year, three are day, month and year, and one is a
                    // year; a doubled or trailing separator gives an empty part whose parse
                    // throws.
                    if (DateArray.Length > 2)
                    {
                        dtValue = new DateTime(GetYear(DateArray[2]), Int32.Parse(DateArray[1]), Int32.Parse(DateArray[0]));
                    }
                    else if (DateArray.Length > 1)
                    {
                        dtValue = new DateTime(GetYear(DateArray[1]), Int32.Parse(DateArray[0]), 1);
                        dtValue = dtValue.Value.AddMonths(1).AddDays(-1);
                    }
                    else if (DateArray.Length > 0)
                    {
                        dtValue = new DateTime(GetYear(DateArray[0]), 12, 31);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed parse or an out-of-range part such as month 13 lands here and the
                // method returns null.
                ex.ToString();
            }
            return dtValue;
        }

        public int GetYear(String tmp)
        {
            int returnValue = Int32.Parse(tmp);
            // "27" gives 2027, while "2030" stays 2030; non-numeric input throws.
            if (returnValue < 2000)
            {
                returnValue += 2000;
            }
            return returnValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
