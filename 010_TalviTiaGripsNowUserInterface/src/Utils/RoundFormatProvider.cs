/*
 * Rounds positive decimal values, or strings converted to decimal, to a set number of places
 * before formatting them, while zero, negative and other values are formatted unchanged. The
 * rounding method, the format string and the place count are static, so every instance and caller
 * shares them. Setting FormatString also recomputes the place count that the rounding helpers use.
 * GetFormat hands back the instance for ICustomFormatter, which lets string.Format with this
 * provider route each argument through Format.
 */
using System;
using System.Globalization;

namespace TalviTia.GripsNow.UserInterface.Utils
{
    /// <summary>
    /// Summary description for RoundFormatProvider.
    /// </summary>
    public class RoundFormatProvider : IFormatProvider, ICustomFormatter
    {
        public static RoundMethods RoundMethod = RoundMethods.Mathematical;

        private static string _formatString = @"{0:0.00}";
        private static int _decimalPlace = 2;

        /// <summary>
        /// A bare pattern is wrapped as a composite item, so "0.000" becomes "{0:0.000}", and the
        /// place count then becomes 3.
        /// </summary>
        public static string FormatString
        {
            set
            {
                if (value.StartsWith("{"))
                {
                    _formatString = value;
                }
                else
                {
                    _formatString = "{0:" + value + "}";
                }
                GetDecimalSeperator();
            }
            get { return _formatString; }
        }


        #region ICustomFormatter Members

        public object GetFormat(Type formatType)
        {
            if (formatType != typeof (ICustomFormatter))
                return null;
            return this;
        }

        /// <summary>
        /// The place count always comes from FormatString, even when an explicit format is given:
        /// 1.234 is rounded to 2 places and shown with "0.0000" as 1.2300. A string that is not a
        /// number makes Convert.ToDecimal throw.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            decimal? value = null;
            if (arg is string)
                value = Convert.ToDecimal(arg);
            if (arg is decimal)
                value = (decimal) arg;
            if (value.HasValue && value.Value > 0)
            {
                if (string.IsNullOrEmpty(format))
                {
                    switch (RoundMethod)
                    {
                        case RoundMethods.Commercial:
                            return string.Format(CultureInfo.CurrentCulture, FormatString, CommercialRound(value.Value));
                        case RoundMethods.Up:
                            return string.Format(CultureInfo.CurrentCulture, FormatString, UpRound(value.Value));
                        case RoundMethods.Down:
                            return string.Format(CultureInfo.CurrentCulture, FormatString, DownRound(value.Value));
                        default:
                            return string.Format(CultureInfo.CurrentCulture, FormatString, MathematicalRound(value.Value));
                    }
                }
                else
                {
                    switch (RoundMethod)
                    {
                        case RoundMethods.Commercial:
                            decimal kaufmaennisch = CommercialRound(value.Value);
                            return kaufmaennisch.ToString(format, CultureInfo.CurrentCulture);
                        case RoundMethods.Up:
                            decimal aufrunden = UpRound(value.Value);
                            return aufrunden.ToString(format, CultureInfo.CurrentCulture);
                        case RoundMethods.Down:
                            decimal abrunden = DownRound(value.Value);
                            return abrunden.ToString(format, CultureInfo.CurrentCulture);
                        default:
                            return MathematicalRound(value.Value).ToString(format, CultureInfo.CurrentCulture);
                    }
                }
            }
            // When called through string.Format, formatProvider is this instance, whose GetFormat
            // yields null for number info, so current-culture formatting applies.
            if (arg is IFormattable)
                return ((IFormattable) arg).ToString(format, formatProvider);
            return arg.ToString();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Rounds half away from zero: it scales by 10^places, adds plus or minus 0.5 and truncates
        /// through the long cast. For example, 1.235 scales to 123.5, plus 0.5 gives 124, so the
        /// result is 1.24. A scaled value beyond long range makes the cast throw OverflowException.
        /// </summary>
        private decimal CommercialRound(decimal value)
        {
            int multiplier = (int) Math.Pow(10, _decimalPlace);
            decimal temp = value*multiplier;
            decimal halfUnit = (temp >= 0) ? new decimal(5, 0, 0, false, 1) : new decimal(5, 0, 0, true, 1);
            temp = (long) (temp + halfUnit);
            return temp/multiplier;
        }

        private decimal MathematicalRound(decimal value)
        {
            // Math.Round on decimal rounds midpoints to even, so 1.225 becomes 1.22 and 1.235
            // becomes 1.24.
            return Math.Round(value, _decimalPlace);
        }

        private decimal UpRound(decimal value)
        {
            int multiplier = (int) Math.Pow(10, _decimalPlace);
            decimal temp = value*multiplier;
            // 1.231 scales to 123.1, its ceiling is 124, and the result is 1.24.
            temp = Math.Ceiling(temp);
            return temp/multiplier;
        }

        private decimal DownRound(decimal value)
        {
            int multiplier = (int) Math.Pow(10, _decimalPlace);
            decimal temp = value*multiplier;
            // 1.239 scales to 123.9, its floor is 123, and the result is 1.23.
            temp = Math.Floor(temp);
            return temp/multiplier;
        }

        private static void GetDecimalSeperator()
        {
            if (string.IsNullOrEmpty(_formatString))
                return;
            // The place count is the number of characters after the last dot, minus the closing
            // brace: "{0:0.00}" leaves "00}", which gives 2. A format with no dot, such as
            // "{0:N2}", gives 0.
            int pos = _formatString.LastIndexOf(".");
            if (pos < 0)
            {
                _decimalPlace = 0;
                return;
            }
            string temp = _formatString.Substring(pos + 1).Trim();
            _decimalPlace = temp.Length - 1;
        }

        /// <summary>
        /// Matching ignores case, and any unknown name selects Mathematical, while null or empty
        /// keeps the current method.
        /// </summary>
        public static void SetRoundMethod(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            switch (value.ToLower())
            {
                case "up":
                    RoundMethod = RoundMethods.Up;
                    break;
                case "down":
                    RoundMethod = RoundMethods.Down;
                    break;
                case "commercial":
                    RoundMethod = RoundMethods.Commercial;
                    break;
                default:
                    RoundMethod = RoundMethods.Mathematical;
                    break;
            }
        }

        #endregion
    }
}
