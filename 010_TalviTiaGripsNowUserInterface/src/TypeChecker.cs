/*
 * Converts values to a named or given type and checks whether a value lies within optional minimum
 * and maximum bounds. TryConvert does the conversion: CheckType tests whether it gives a non-null
 * result, and CheckValue uses it to bring both bounds to the value's own type before comparing
 * them with a culture-aware comparer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    internal class TypeChecker
    {

        #region TypeChecker Functions
        /// <summary>
        /// Type.GetType returns null for a name it cannot resolve, which the overload below turns
        /// into a null result.
        /// </summary>
        public static object TryConvert(object obj, string typeName)
        {
            return TryConvert(obj, Type.GetType(typeName));
        }

        public static object TryConvert(object obj, Type newType)
        {
            if (!object.Equals(obj, null) && !object.Equals(newType, null))
            {
                try
                {
                    // Enum targets go through Enum.Parse on the value's text, so a member name
                    // such as the string form of an enum value parses back to that member.
                    if (newType.BaseType.Equals(typeof(Enum)))
                    {
                        return Enum.Parse(newType, obj.ToString());
                    }
                    return Convert.ChangeType(obj, newType);
                }
                catch (FormatException fExc)
                {
                    String tmp = fExc.ToString();
                }
                catch (ArgumentException)
                {
                }
                catch (OverflowException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
            // Null input, a null type or a failed conversion all give null, so CheckType reports
            // false.
            return null;
        }

        public static bool CheckType(object obj, Type type)
        {
            return !object.Equals(TryConvert(obj, type), null);
        }

        public static bool CheckType(object obj, string typeName)
        {
            return !object.Equals(TryConvert(obj, Type.GetType(typeName)), null);
        }

        public static bool CheckValue(object obj, object minVal, object maxVal)
        {
            //try convert notchecked values
            if (!object.Equals(obj, null) && !object.Equals(minVal, null) && !minVal.GetType().Equals(obj.GetType()))
            {
                // A bound that cannot be converted becomes null, so that side is not checked at
                // all. Example: obj 5 (int) with min "1" converts min to 1.
                minVal = TryConvert(minVal, obj.GetType());
            }
            if (!object.Equals(obj, null) && !object.Equals(maxVal, null) && !maxVal.GetType().Equals(obj.GetType()))
            {
                // For string values only an empty or null max is dropped; any other max keeps its
                // own type and is compared as is.
                if (obj is String)
                {
                    if (String.IsNullOrEmpty(Convert.ToString(maxVal)))
                    {
                        maxVal = null;
                    }
                }
                else
                { 
                    maxVal = TryConvert(maxVal, obj.GetType());
                }
            }
            //do check
            if (!object.Equals(obj, null))
            {
                // Comparer orders strings by the application's current culture and other values
                // through IComparable; both bounds are inclusive, so min 1, max 10 and obj 5 give
                // true.
                System.Collections.Comparer cmp = new System.Collections.Comparer(Application.CurrentCulture);
                if (object.Equals(minVal, null) && !object.Equals(maxVal, null))
                {
                    return cmp.Compare(maxVal, obj) >= 0;
                }
                else if(!object.Equals(minVal, null) && object.Equals(maxVal, null))
                {
                    return cmp.Compare(minVal, obj) <= 0;
                }
                else if (!object.Equals(minVal, null) && !object.Equals(maxVal, null))
                {
                    return (cmp.Compare(maxVal, obj) >= 0) && (cmp.Compare(minVal, obj) <= 0);
                }
                else if (object.Equals(minVal, null) && object.Equals(maxVal, null))
                {
                    return true;
                }
            }
            // Reached only when obj is null.
            return false;
        }
        #endregion TypeChecker Functions
    }
}
