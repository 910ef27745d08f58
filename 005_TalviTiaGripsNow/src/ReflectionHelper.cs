/*
 * Converts loosely typed values to a target type and reads or writes members by name through
 * reflection. This lets configuration values given as strings be stored in typed fields.
 */
using System;
using System.Reflection;

namespace TalviTia.GripsNow
{
    internal class ReflectionHelper
    {
        public static object TryConvert(object obj, string typeName)
        {
            // An unresolved type name gives a null Type, which the overload below turns into a
            // null result.
            return TryConvert(obj, Type.GetType(typeName));
        }

        public static object TryConvert(object obj, Type newType)
        {
            
            try
            {
                if (!object.Equals(obj, null) && !object.Equals(newType, null))
                {
                    try
                    {
                        // Enums are parsed from the value's text, so both a member name and its
                        // numeric string work. Every other type goes through Convert.ChangeType;
                        // for example, "8080" to int gives 8080.
                        if (newType.BaseType.Equals(typeof(Enum)))
                        {
                            return Enum.Parse(newType, obj.ToString());
                        }
                        else
                        {
                            return Convert.ChangeType(obj, newType);
                        }
                    }
                    catch (FormatException ex)
                    {
                        // A FormatException, such as converting "abc" to int, yields null; any
                        // other failure is rethrown wrapped in the outer catch.
                        ex.ToString();
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("ReflectionHelper.TryConvert: ", ex);
            }
        }

        public static object GetPropertyValue(string property, object obj)
        {
            PropertyInfo pi = obj.GetType().GetProperty(property);
            if (!object.Equals(pi, null))
            {
                return pi.GetValue(obj, null);
            }

            return null;
        }

        public static bool SetFieldValue(object value, string fieldName, object obj)
        {
            try
            {
                BindingFlags bindingFlags = BindingFlags.Default;
                bindingFlags |= BindingFlags.NonPublic;
                bindingFlags |= BindingFlags.Public;
                bindingFlags |= BindingFlags.Instance;

                // NonPublic is needed to reach internal fields, and the name match is
                // case-sensitive.
                FieldInfo fi = obj.GetType().GetField(fieldName, bindingFlags);
                if (!object.Equals(fi, null))
                {
                    // When conversion yields null for a value-type field, reflection stores that
                    // type's default, such as 0 for an int.
                    fi.SetValue(obj, TryConvert(value, fi.FieldType));

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("ReflectionHelper.SetFieldValue: ", ex);
            }
        }

    }
}
