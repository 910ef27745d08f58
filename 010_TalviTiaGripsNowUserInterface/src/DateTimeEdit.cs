/*
 * A text box that keeps a date as both display text and a DateTime value. Text is parsed first
 * against the exact ValidationFormat patterns, then by the current UI culture, and is shown again
 * in DateTimeFormat. This rewriting happens in the Text setter, on Leave, and on every text change
 * when AutoValidate is set. With AllowScan on, Leave instead treats an unparsable 16-character
 * entry as scan data and raises ScanCompleted with a ReceiptScanEventArgs. Other invalid input is
 * cleared. GotFocus and Click together select all text on the click that brings focus.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalviTia.GripsNow.UserInterface
{
    public class DateTimeEdit : TextBox
    {              
        /// <summary>
        /// Guards DateTimeEdit_TextChanged against re-entry, since that handler assigns Text
        /// itself.
        /// </summary>
        private bool selfchange = false;
        private bool autoValidat = false;
        private bool allowScan = false;
        /// <summary>
        /// Set by GotFocus and cleared by the next Click, so only the click that gives the box
        /// focus selects all text.
        /// </summary>
        private bool focus;
        private bool _mandatory = false;


        #region Constructor

        public DateTimeEdit()
        {
            InitializeComponent();

            GotFocus += new EventHandler(DateTimeEdit_GotFocus);
            Click += new EventHandler(DateTimeEdit_Click);

            TextChanged += new EventHandler(DateTimeEdit_TextChanged);
            Leave += new EventHandler(DateTimeEdit_Leave);
        }

        #endregion

        #region Public Members
      
        [Category("Date")]
        public string DateTimeFormat
        {
            get { return dateTimeFormat; }
            set { dateTimeFormat = value; }
        }

       
        [Category("Date")]
        public string[] ValidationFormat
        {
            get { return validationFormat; }
            set { validationFormat = value; }
        }

      
        [Category("Date")]
        public bool AutoValidate
        {
            get { return autoValidat; }
            set { autoValidat = value; }
        }

        [Category("Date")]
        public bool isValidDateTime
        {
            get { return isValid(Text); }
        }

        [Category("AllowScan")]
        public bool AllowScan
        {
            get { return allowScan; }
            set { allowScan = value; }
        }

        /// <summary>
        /// Raised from Leave after a null check; the sender passed is a new plain object, not this
        /// control.
        /// </summary>
        public EventHandler ScanCompleted;

        #endregion

        #region Base Membres

        public override string Text
        {
            get
            {
                string str =  base.Text;
                return str;
            }
            set
            {
                base.Text = value;

                // Empty text counts as valid; clearing the box resets dateValue to MinValue.
                if (isValid(value))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        dateValue = GetDate(value);
                        // For example, "5.1.2024" matches d.M.yyyy, becomes 5 January 2024 and is
                        // shown as "05.01.2024".
                        base.Text = GetText(dateValue);
                    }
                    else
                    {
                        base.Text = string.Empty;
                        dateValue = DateTime.MinValue;
                    } 
                }
                else
                {
                    // Invalid text stays in the box; only the value is reset, so Value and Text no
                    // longer agree.
                    dateValue = DateTime.MinValue;
                }
            }
        } 
        #endregion

        #region Properties

        /// <summary>
        /// Type DateTime
        /// </summary>
        [Category("Date")]
        public DateTime Value
        {
            get
            {
                return dateValue;
            }
            set
            {
                // The Text setter parses and sets dateValue from the formatted text. Assigning
                // value afterwards keeps parts the display format drops, such as the time of day.
                this.Text = GetText(value);
                dateValue = value;
            }
        }

        /// <summary>
        /// Mandatory (required field)
        /// </summary>
        [Category("Advanced")]
        public bool IsMandatory
        {
            get
            {
                return _mandatory;
            }
            set
            {
                _mandatory = value;
            }
        }

        /// <summary>
        /// Output format used by GetText for every rewrite of the text.
        /// </summary>
        private string dateTimeFormat = "dd.MM.yyyy";
        /// <summary>
        /// Exact patterns tried before the culture-based fallback in isValid and GetDate.
        /// </summary>
        private string[] validationFormat = { "ddMMyy", "ddMMyyyy", "d.M.yyyy", "d.MM.yyyy", "dd.M.yyyy" };
        /// <summary>
        /// MinValue stands for an empty box throughout the class.
        /// </summary>
        private DateTime dateValue = DateTime.MinValue;


      
        #endregion

        #region Events
        private void DateTimeEdit_Leave(object sender, EventArgs e)
        {
            #region Active Scan
            if (allowScan)
            {                
                if (isValid(Text))
                {
                    if (!string.IsNullOrEmpty(Text))
                    {
                        dateValue = GetDate(Text);
                        Text = GetText(dateValue);
                    }
                }
                else
                {
                    // An unparsable entry of exactly 16 characters is passed on as scan data and
                    // left in the box; anything else invalid is cleared.
                    if (Text.Length == 16)
                    {
                        ReceiptScanEventArgs rsea = new ReceiptScanEventArgs();
                        rsea.ScanData = Text;
                        if (ScanCompleted != null)
                            ScanCompleted(new object() , rsea);  
                    }
                    else
                    {
                        Text = "";
                    }                     
                }
            }

            #endregion

            #region Standard Datetimepicker

            if (!allowScan)
            {
                // With AutoValidate set, DateTimeEdit_TextChanged has already rewritten the text,
                // so Leave does nothing here.
                if (!autoValidat)
                {
                    if (isValid(Text))
                    {
                        if (string.IsNullOrEmpty(Text))
                        {
                            dateValue = DateTime.MinValue;
                        }
                        else if (Text != GetText(dateValue))
                        {
                            dateValue = GetDate(Text);
                            Text = GetText(dateValue);
                        }
                    }
                    else
                    {
                        Text = "";
                    }
                }
            }

            #endregion
        }
        
        /// <summary>
        /// Empty or null text counts as valid. Otherwise the text must parse by an exact pattern or
        /// by the current UI culture.
        /// </summary>
        private bool isValid(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            DateTime dt;

            if (DateTime.TryParseExact(value, validationFormat, null, System.Globalization.DateTimeStyles.RoundtripKind, out dt))
            {
                return true;
            }

            return DateTime.TryParse(value, System.Globalization.CultureInfo.CurrentUICulture, System.Globalization.DateTimeStyles.RoundtripKind, out dt);        }

        private string GetText(DateTime value)
        {
            return value.ToString(dateTimeFormat);
        }

        private DateTime GetDate(string value)
        {
            DateTime date = new DateTime();
            if (DateTime.TryParseExact(value, validationFormat, null, System.Globalization.DateTimeStyles.RoundtripKind, out date))
            {
                return date;
            }
            // If both parses fail, the out value is left at default, so the caller gets
            // DateTime.MinValue.
            DateTime.TryParse(value, System.Globalization.CultureInfo.CurrentUICulture, System.Globalization.DateTimeStyles.RoundtripKind, out date);
            return date;
        }

       

        /// <summary>
        /// Only runs when AutoValidate is set. Each text that parses is rewritten at once in
        /// display format.
        /// </summary>
        private void DateTimeEdit_TextChanged(object sender, EventArgs e)
        {
            if (selfchange || !autoValidat)
            {
                return;
            }

            selfchange = true;

            if (isValid(Text))
            {
                dateValue = GetDate(Text);
                Text = GetText(dateValue);
                // Assigning Text resets the caret, so it is moved back to the end for continued
                // typing.
                SelectionStart = Text.Length;
            }

            selfchange = false;
        }

        
        private void DateTimeEdit_GotFocus(object sender, EventArgs e)
        {
            focus = true;
            SelectAll();
        }

        private void DateTimeEdit_Click(object sender, EventArgs e)
        {
            if (focus)
                SelectAll();

            focus = false;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 

        /// <summary>
        /// Value is still MinValue at this point, so Text is cleared through the overridden setter.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DateTimeEdit
            // 
            this.Name = "DateTimeEdit";

            if (Value.Equals(DateTime.MinValue))
            {
                this.Text = string.Empty;
            }

            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        #endregion
    }
}
