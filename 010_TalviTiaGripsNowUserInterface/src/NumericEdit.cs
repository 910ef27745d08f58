using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Globalization;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Text box for numbers: it filters keystrokes, allows inline arithmetic when OnTheFlyCalc is
    /// enabled, and reformats its value when focus leaves.
    /// </summary>
    public class NumericEdit : System.Windows.Forms.TextBox
    {

        #region Properties

        private string textFormat = string.Empty;
        private string lastText = string.Empty;
        /// <summary>
        /// Text format to use.
        /// </summary>
        [Category("Format")]
        public string TextFormat
        {
            get { return textFormat; }
            set { textFormat = value; }
        }

        /// <summary>
        /// Get or sets the int value of the control.
        /// </summary>
        [Category("Numeric")]
        public int IntValue
        {
            get 
            {
                if (isValid(this.Text))
                    return System.Convert.ToInt32(GetNumeric(this.Text));
                else
                    return 0;
            }
            set 
            {
                this.Text = GetFormatedText(value);
            }
        }

        /// <summary>
        /// Get or sets the double value of the control.
        /// </summary>
        [Category("Numeric")]
        public double DoubleValue
        {
            get
            {
                if (isValid(this.Text))
                    return System.Convert.ToDouble(GetNumeric(this.Text));
                else
                    return 0;
            }
            set 
            {
                this.Text = GetFormatedText(System.Convert.ToDecimal(value));
            }
        }

        /// <summary>
        /// Get or sets the decimal value of the control.
        /// </summary>
        [Category("Numeric")]
        public decimal DecimalValue
        {
            get 
            {
                if (isValid(this.Text))
                    return GetNumeric(this.Text);
                else
                    return 0;
            }
            set 
            {
                this.Text = GetFormatedText(value);
            }
        }

        /// <summary>
        /// Determines if the value is valid.
        /// </summary>
        [Category("Numeric")]
        public bool ValidNumeric
        {
            get { return isValid(this.Text); }
        }

        /// <summary>
        /// These limits are static, so they are shared by every NumericEdit.
        /// </summary>
        private static int maxDigitsBeforeDecimalPoint;

        /// <summary>
        /// Max digits allowed before decimal point.
        /// </summary>
        [Category("Format")]
        public static int MaxDigitsBeforeDecimalPoint
        {
            get { return maxDigitsBeforeDecimalPoint; }
            set { maxDigitsBeforeDecimalPoint = value; }
        }

        private static int maxDigitsAfterDecimalPoint;

        /// <summary>
        /// Get or set the number of digits that is accepted after the decimal point.
        /// </summary>
        [Category("Format")]
        public static int MaxDigitsAfterDecimalPoint
        {
            get { return maxDigitsAfterDecimalPoint; }
            set { maxDigitsAfterDecimalPoint = value; }

        }

        bool selfchange = false;

        /// <summary>
        /// Gets or sets if the control is capable of changing its own value.
        /// </summary>
        [Category("Format")]
        public bool IsSelfEditingControl
        {
            get { return selfchange; }
            // The stored flag is the inverse of the value set, so setting true makes the getter
            // return false. Because TextChanged filtering needs both this getter true and
            // selfchange false, it never runs on that path.
            set { selfchange = !value; }
        }


        /// <summary>
        /// Static: setting FormatProvider on one instance changes formatting for all of them unless
        /// an instance sets IgnoreFormatProvider.
        /// </summary>
        private static IFormatProvider _formatProvider;

        /// <summary>
        /// Gets or sets the IFormatProvider object of the control.
        /// </summary>
        [Category("Format")]
        public IFormatProvider FormatProvider
        {
            get { return NumericEdit._formatProvider; }
            set { NumericEdit._formatProvider = value; }
        }

        /// <summary>
        /// Gets or sets the text of the control.
        /// </summary>
        public new string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private bool _ignoreFormatProvider;
        public bool IgnoreFormatProvider
        {
            get { return _ignoreFormatProvider; }
            set { _ignoreFormatProvider = value; }
        }
        #endregion

        #region Constructors

        public NumericEdit()
        {
            InitializeComponent();
        }

        #endregion




        #region Private Methods

        private int lastPos = 0;

        /// <summary>
        /// Determine if a string can be parsed as a numeric.
        /// </summary>
        /// <param name="text">Text being tested for numeric value.</param>
        /// <returns>True if text is a numeric value</returns>
        private static bool isValid(string text)
        {
            decimal dec = 0;
            return decimal.TryParse(text, out dec);
        }

        /// <summary>
        /// Parse a string value and return a decimal.  This does not check for 
        /// validity.
        /// </summary>
        /// <param name="text">Text to parse.</param>
        /// <returns>A decimal value.</returns>
        private static decimal GetNumeric(string text)
        {
            decimal dec = 0;
            decimal.TryParse(text, out dec);
            return dec;
        }

        /// <summary>
        /// Format the value using either a IFormatProvider or a format string.
        /// </summary>
        /// <param name="value">Value to format.</param>
        /// <returns>Formatted text..</returns>
        private string GetFormatedText(decimal value)
        {
            // A format provider, when set and not ignored, takes priority over TextFormat.
            if (_formatProvider == null || _ignoreFormatProvider)
            {
                if (string.IsNullOrEmpty(textFormat))
                    return value.ToString();
                else
                    return value.ToString(textFormat);
            }
            else
                return String.Format(_formatProvider, "{0}", value);
        }

        #endregion

        #region Eventhandlers
        /// <summary>
        /// Perform validation.
        /// </summary>
        public void ValidateData()
        {
            if (!isValid(this.Text))
            {
                // Tries to evaluate the text as an expression; any failure clears the box.
                try { this.Text = OnTheFlyCalc.TryDoCalc(this.Text).ToString(); }
                catch (Exception x) { x.ToString(); this.Text = ""; }
            }
            if (isValid(this.Text))
            {
                // selfchange stops the formatted write from being filtered by TextChanged.
                selfchange = true;
                this.Text = GetFormatedText(GetNumeric(this.Text));
                selfchange = false;
            }
        }

        private void NumericEdit_Enter(object sender, EventArgs e)
        {
            NumberFormatInfo numberInfo = CultureInfo.CurrentCulture.NumberFormat;
            // Removes group separators while the box is being edited, so the text parses and edits
            // cleanly.
            if (Text.IndexOf(numberInfo.CurrencyGroupSeparator) > -1)
            {
                this.Text = this.Text.Replace(numberInfo.CurrencyGroupSeparator, "");
            }
        }
        private void NumericEdit_Leave(object sender, EventArgs e)
        {
            string text = this.Text;
            try
            {
                text = OnTheFlyCalc.TryDoCalc(text).ToString();
                decimal result = 0;
                decimal.TryParse(text, out result);
                // Rounds to the shared MaxDigitsAfterDecimalPoint. The result is kept only in
                // lastText, and the control text is then normalized by ValidateData.
                text = decimal.Round(result, NumericEdit.MaxDigitsAfterDecimalPoint).ToString();
                lastText = text;
            }
            catch (Exception x)
            {
                x.ToString();
                // The restored text is not written back to the control.
                text = lastText;
            }
            ValidateData();
        }

        private void NumericEdit_TextChanged(object sender, EventArgs e)
        {
            string rawText = this.Text;
            if (!selfchange && this.IsSelfEditingControl)
            {
                selfchange = true;
                NumberFormatInfo numberInfo = CultureInfo.CurrentCulture.NumberFormat;
                string pat = UILocals.AmountsValidData;
                if (OnTheFlyCalc.UseOnTheFlyCalc)
                {
                    // Allows digits, the culture's decimal and group separators, and + - / *; two
                    // operators in a row, or two decimal separators, restore the last accepted
                    // text.
                    pat = @"[^\d\" + CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator + CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator + "\\+\\-/\\*]";
                    if (rawText.IndexOf(numberInfo.CurrencyDecimalSeparator + numberInfo.CurrencyDecimalSeparator) > -1 || rawText.IndexOf("++") > -1 || rawText.IndexOf("+*") > -1 || rawText.IndexOf("+/") > -1 || rawText.IndexOf("--") > -1 || rawText.IndexOf("-+") > -1 || rawText.IndexOf("-*") > -1 || rawText.IndexOf("-/") > -1 || rawText.IndexOf("**") > -1 || rawText.IndexOf("*+") > -1 || rawText.IndexOf("*/") > -1 || rawText.IndexOf("//") > -1 || rawText.IndexOf("/*") > -1 || rawText.IndexOf("/+") > -1)
                    {
                        rawText = lastText;
                        this.SelectionStart = lastPos;
                    }
                }
                else
                {
                    pat = @"[^\d\" + CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator + CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator + "]";
                }

                Regex r = new Regex(pat);
                if (r.IsMatch(rawText))
                {
                    // A rejected keystroke restores the last accepted text and moves the caret
                    // back one position.
                    rawText = this.lastText;
                    if (this.SelectionStart > 0)
                        this.SelectionStart -= 1;
                }

                lastText = rawText;
                lastPos = this.SelectionStart + this.SelectionLength;
                Text = rawText;
                this.SelectionStart = lastPos;
                selfchange = false;
            }
        }

        #endregion

        #region Overidden Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NumericEdit
            // 
            this.Size = new System.Drawing.Size(80, 20);
            this.Leave += new System.EventHandler(this.NumericEdit_Leave);
            this.TextChanged += new System.EventHandler(this.NumericEdit_TextChanged);
            this.Enter += new System.EventHandler(this.NumericEdit_Enter);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
