/*
 * Evaluates typed arithmetic with Lua and checks values against additional validation rules.
 * TryDoCalc strips a string down to digits, the culture's decimal separator and the operators + -
 * / *, runs it as a Lua assignment and returns the result in the current culture's notation.
 * Validate sends null, array and scalar input to SingleValidate, which uses the rule's Condition
 * either as a regular expression or, when a Treshold is set, as a Lua comparison operator. Each
 * evaluation creates its own Lua state.
 */
using System;
using NLua;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    public class OnTheFlyCalc
    {
        /// <summary>
        /// Process-wide switch read only by TryDoCalc; when false the input is returned untouched,
        /// while validation still runs.
        /// </summary>
        public static bool UseOnTheFlyCalc = true;

        public static object TryDoCalc(object value)
        {
            if (!UseOnTheFlyCalc)
                return value;
            // Only non-empty strings are calculated; any other type, null or "" falls through to
            // the final return unchanged.
            if (string.IsNullOrEmpty(value as string) == false)
            {
                string temp = value.ToString();
                System.Globalization.NumberFormatInfo nfi =
                    System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                System.Globalization.NumberFormatInfo nfi_usa =
                    System.Globalization.CultureInfo.CreateSpecificCulture("en-US").NumberFormat;

                // Matches runs of characters other than digits, the local decimal separator and +
                // - / *, so parentheses and letters are deleted too.
                System.Text.RegularExpressions.Regex exp =
                    new System.Text.RegularExpressions.Regex(
                        @"[^\d\" + nfi.CurrencyDecimalSeparator + @"\" + @"+\" + @"-/\" + @"*]*");
                temp = exp.Replace(temp, string.Empty);
                // LUA requires decimal separator to be period
                if (nfi.CurrencyDecimalSeparator.Equals(nfi_usa.CurrencyDecimalSeparator) == false)
                    temp = temp.Replace(nfi.CurrencyDecimalSeparator, nfi_usa.CurrencyDecimalSeparator);

                // With a comma culture, "1,5*2" has become "1.5*2" here, so Lua runs "x = 1.5*2".
                string calculation = "x = " + temp;
                Lua lua = new Lua();
                lua.DoString(calculation);
                string res = lua["x"].ToString();
                // LUA result would be with decimal separator as period
                if (nfi.CurrencyDecimalSeparator.Equals(nfi_usa.CurrencyDecimalSeparator) == false)
                    res = res.Replace(nfi_usa.CurrencyDecimalSeparator, nfi.CurrencyDecimalSeparator);

                return res;
            }
            return value;
        }

        public static bool Validate(DisplayOptions.AdditionalValidationType avt, object value)
        {
            // Null passes validation here, though SingleValidate alone would reject it.
            if (object.Equals(value, null) == false)
            {
                // for numeric arrays sum up values and then validate
                if (value.GetType().IsArray)
                {
                    // Without a threshold every element must match the pattern; & keeps checking
                    // all elements, and a null element fails.
                    if (string.IsNullOrEmpty(avt.Treshold))
                    {
                        bool result = true;
                        System.Array val = value as System.Array;
                        if (object.Equals(val, null) == false)
                            foreach (object v in val)
                                result = result & SingleValidate(avt, v);
                        return result;
                    }
                    else
                    {
                        // With a threshold the elements are summed first, unparsable ones skipped:
                        // {"2","3","x"} gives 5, which is then compared once.
                        decimal sum = 0;
                        System.Array val = value as System.Array;
                        if (object.Equals(val, null) == false)
                            foreach (object v in val)
                            {
                                if (object.Equals(v, null) == false)
                                {
                                    decimal decimalval = 0;
                                    if (decimal.TryParse(v.ToString(), out decimalval))
                                        sum = sum + decimalval;
                                }
                            }
                        return SingleValidate(avt, sum);
                    }
                }
                else return SingleValidate(avt, value);
            }

            return true;
        }

        private static bool SingleValidate(DisplayOptions.AdditionalValidationType avt, object value)
        {
            if (object.Equals(value, null) == false)
            {
                string val = value.ToString();

                // No threshold means Condition is a regex; an empty string always passes.
                if (string.IsNullOrEmpty(avt.Treshold))
                {
                    if (string.IsNullOrEmpty(val))
                        return true;
                    System.Text.RegularExpressions.Regex exp = new System.Text.RegularExpressions.Regex(avt.Condition);
                    return exp.IsMatch(value.ToString());
                }
                else
                {
                    System.Text.RegularExpressions.Regex decimalreg = 
                        new System.Text.RegularExpressions.Regex(@"\d");
                    bool numeric = false;
                    if (decimalreg.IsMatch(val))
                    {
                        decimal decimalval = 0;
                        // Parsed in the current culture, then written with a period and two
                        // decimals so Lua reads it as a number.
                        if (decimal.TryParse(val.ToString(), out decimalval))
                        {
                            val = decimalval.ToString("0.00", new System.Globalization.CultureInfo("en-US"));
                            numeric = true;
                        }
                    }
                    Lua lua = new Lua();
                    string operand;
                    if (numeric)
                        operand = val;
                    else
                    {
                        // non-numeric values are handed to Lua as data, not as source
                        lua["v"] = val;
                        operand = "v";
                    }
                    // For Condition ">" and Treshold "10", value 12.5 gives "x = (12.50 > 10)",
                    // which sets x to true.
                    string calculation = string.Format("x = ({0} {1} {2})",
                        operand, avt.Condition, avt.Treshold);
                    try
                    {
                        lua.DoString(calculation);
                    }
                    catch (NLua.Exceptions.LuaException)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(lua["x"].ToString());
                }
            }

            return false;
        }
    }
}
