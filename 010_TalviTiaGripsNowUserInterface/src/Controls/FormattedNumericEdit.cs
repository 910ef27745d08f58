/*
 * Numeric text box built on NumericEdit that limits typing to digits and the current culture's
 * currency separators, plus + - * / when OnTheFlyCalc.UseOnTheFlyCalc is set, and rolls back to
 * the last accepted text after a bad keystroke. On Enter the group separators are stripped. On
 * Leave the text is evaluated through OnTheFlyCalc.TryDoCalc and rounded, that result becomes the
 * rollback baseline, and ValidateData reformats the text. The typed value properties parse Text
 * with decimal.TryParse and fall back to zero. The format settings are static and so shared by
 * every instance, and _selfchange keeps code-driven Text writes out of the keystroke filter.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;


using System.Globalization;

using TalviTia.GripsNow.UserInterface.Controls;
using log4net;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    public partial class FormattedNumericEdit : NumericEdit
    {

        #region Formatter

        /// <summary>
        /// Shared by all instances. When it is non-null, Text keeps an unformatted copy and
        /// displays it through string.Format.
        /// </summary>
        private static IFormatProvider _formatProvider;
        /// <summary>
        /// Set while this code rewrites Text, so NumericEditTextChanged returns at once instead of
        /// filtering its own write.
        /// </summary>
        private bool _selfchange;

        private static int maxDigitsAfterDecimalPoint;
        private static int maxDigitsBeforeDecimalPoint;

        [System.ComponentModel.Category("Numeric")]
        public int IntValue
        {
            // Convert.ToInt32 on a decimal rounds half to even, so "2.5" gives 2 and "3.5" gives
            // 4. Unparseable text gives 0.
            get { if (isValid(Text)) return Convert.ToInt32(GetNumeric(Text)); else return 0; }
            set { this.Text = GetFormatedText((Decimal)value); }
        }

        [System.ComponentModel.Category("Numeric")]
        public double DoubleValue
        {
            get { if (isValid(Text)) return Convert.ToDouble(GetNumeric(Text)); else return 0; }
            set { this.Text = GetFormatedText(Convert.ToDecimal(value)); }
        }

        [System.ComponentModel.Category("Numeric")]
        public decimal DecimalValue
        {
            get { if (isValid(Text)) return GetNumeric(Text); else return new decimal(0); }
            set { this.Text = GetFormatedText(value); }
        }

        [System.ComponentModel.Category("Numeric")]
        public bool ValidNumeric
        {
            get
            {
                return isValid(this.Text);
            }
        }

        [System.ComponentModel.Category("Format")]
        public static int MaxDigitsBeforeDecimalPoint
        {
            get { return maxDigitsBeforeDecimalPoint; }
            set { maxDigitsBeforeDecimalPoint = value; }
        }
        [System.ComponentModel.Category("Format")]
        public static int MaxDigitsAfterDecimalPoint
        {
            get { return maxDigitsAfterDecimalPoint; }
            set { maxDigitsAfterDecimalPoint = value; }
        }
        [System.ComponentModel.Category("Format")]
        public static IFormatProvider FormatProvider
        {
            get
            {
                return _formatProvider;
            }
            set
            {
                _formatProvider = value;
            }
        }
        private string _unformattedText = string.Empty;

        /// <summary>
        /// Hides the base Text, and every this.Text in this class goes through it. With a
        /// FormatProvider the getter returns the string last assigned through this setter, not the
        /// text on screen.
        /// </summary>
        public new string Text
        {
            get
            {
                if (FormatProvider == null)
                    return base.Text;
                else
                    return _unformattedText;
            }
            set
            {
                if (FormatProvider != null)
                {
                    this._unformattedText = value;
                    base.Text = string.Format(FormatProvider, "{0}", value);
                }
                else
                    base.Text = value;
            }
        }

        /// <summary>
        /// Stays empty, so GetFormatedText without a provider uses decimal's general format, which
        /// keeps the scale: 12.50m becomes "12.50".
        /// </summary>
        private readonly string textFormat = string.Empty;

        #endregion


        public FormattedNumericEdit()
        {
            InitializeComponent();
        }

        private string _lastText = string.Empty;
        private int _lastPos;

        /// <summary>
        /// Parses with the current culture's defaults, which accept group separators, so "1,234.5"
        /// counts as valid under en-US.
        /// </summary>
        private static bool isValid(string text)
        {
            decimal d;
            return decimal.TryParse(text, out d);
        }

        private static decimal GetNumeric(string text)
        {
            decimal d;
            decimal.TryParse(text, out d);
            return d;
        }
        private string GetFormatedText(Decimal value)
        {
            if (FormatProvider != null)
                return string.Format(FormatProvider, "{0}", value);
            else
                return value.ToString(textFormat);
        }

        /// <summary>
        /// A non-numeric text is evaluated as an expression and blanked if evaluation throws. Any
        /// numeric result is then rewritten in display format under _selfchange, so the keystroke
        /// filter leaves it alone.
        /// </summary>
        public void ValidateData()
        {
            if (!isValid(this.Text))
            {
                try
                {
                    this.Text = OnTheFlyCalc.TryDoCalc(this.Text).ToString();
                }
                catch (Exception e)
                {
                    e.ToString();
                    this.Text = "";
                }
            }
            if (isValid(this.Text))
            {
                _selfchange = true;
                this.Text = GetFormatedText(GetNumeric(this.Text));
                _selfchange = false;
            }
        }

        /// <summary>
        /// Removes group separators so editing starts from bare digits. For example, "1,234.50"
        /// becomes "1234.50" under en-US.
        /// </summary>
        private void NumericEditEnter(object sender, EventArgs e)
        {
            NumberFormatInfo n = CultureInfo.CurrentCulture.NumberFormat;
            if (this.Text.IndexOf(n.CurrencyGroupSeparator) > -1)
                this.Text = this.Text.Replace(n.CurrencyGroupSeparator, "");
        }

        /// <summary>
        /// Evaluates the text and rounds it to MaxDigitsAfterDecimalPoint, half to even, so 2.345
        /// at two digits gives 2.34. The result is stored only as the rollback baseline;
        /// ValidateData rewrites the visible text afterwards. Any exception, including a negative
        /// digit count passed to Decimal.Round, leaves _lastText unchanged.
        /// </summary>
        private void NumericEditLeave(object sender, EventArgs e)
        {
            string calculatedText = this.Text;
            try
            {
                calculatedText = OnTheFlyCalc.TryDoCalc(calculatedText).ToString();

                decimal temp = new decimal(0);
                decimal.TryParse(calculatedText, out temp);
                calculatedText = Decimal.Round(temp, FormattedNumericEdit.MaxDigitsAfterDecimalPoint).ToString();
                _lastText = calculatedText;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            ValidateData();
        }

        private void NumericEditTextChanged(object sender, EventArgs e)
        {

            string text = this.Text;

            // Code-driven writes, and any change while IsSelfEditingControl is false, skip
            // filtering entirely.
            if (_selfchange || !this.IsSelfEditingControl)
                return;
            _selfchange = true;

            NumberFormatInfo n = CultureInfo.CurrentCulture.NumberFormat;
            string pattern;
            if (OnTheFlyCalc.UseOnTheFlyCalc)
            {
                // The backslash escapes the decimal separator inside the character class. Any
                // character other than digits, both separators and the four operators matches the
                // pattern and rejects the edit.
                pattern = @"[^\d\" + CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator
                                + CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator
                                + @"\+\-/\*]";
                // A doubled decimal separator or two adjacent operators restores the last text and
                // caret. A minus after another operator is not in the list, so "5*-2" passes while
                // "5-*2" is rolled back.
                if ((text.IndexOf(n.CurrencyDecimalSeparator + n.CurrencyDecimalSeparator) > -1)
                    || (text.IndexOf(@"++") > -1) || (text.IndexOf(@"+*") > -1) || (text.IndexOf(@"+/") > -1)
                    || (text.IndexOf(@"--") > -1) ||(text.IndexOf(@"-+") > -1) || (text.IndexOf(@"-*") > -1) || (text.IndexOf( @"-/") > -1)
                    ||(text.IndexOf(@"**") > -1) || (text.IndexOf(@"*+") > -1) || (text.IndexOf(@"*/") > -1)
                    ||(text.IndexOf(@"//") > -1) ||(text.IndexOf(@"/*") > -1) ||(text.IndexOf(@"/+") > -1))
                {
                    text = _lastText;
                    this.SelectionStart = _lastPos;
                }
            }
            else
            {
                pattern = @"[^\d\" + CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator
                                + CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator
                                + @"]";
             
            }
            Regex r = new Regex(pattern);
            // The edit is rejected: the last accepted text is restored and the caret moves back
            // one, to about where it was before the keystroke.
            if (r.IsMatch(text))
            {
                text = _lastText;
                if (this.SelectionStart > 0)
                    this.SelectionStart -= 1;
            }
            _lastText = text;
            // Records the end of the selection, because assigning Text below resets it; the
            // position is restored right after.
            _lastPos = this.SelectionStart + this.SelectionLength;

            this.Text = text;

            this.SelectionStart = _lastPos;
            _selfchange = false;
        }
    }
}
