/*
 * Holds the rule enums and the factory that maps a rounding method name to an IRounding
 * implementation. At construction it scans this assembly for every type implementing IRounding. It
 * keys each type by the lower-cased part of its name before "Rounding", so MathRounding,
 * UpRounding and DownRounding give math, up and down. CreateInstance then builds a new instance of
 * the matched type on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CyroNia.Library.Rounding
{
    public enum RoundingLevel
    {
        Form = 0,
        Receipt = 1,
        Item = 2
    }

    public enum RoundingMethod
    {
        Math = 0,
        Up = 1,
        Down = 2
    }

    public enum BaseAmountType
    {
        GrossAmount = 0,
        NetAmount = 1,
        TaxAmount = 2
    }

    public class RoundingFactory : IRoundingFactory
    {
        private Dictionary<string, Type> _roundings;

        public RoundingFactory()
        {
            LoadTypesICanReturn();
        }

        public IRounding CreateInstance(string roundingMethod)
        {
            Type testType = GetTypeToCreate(roundingMethod);
            if (testType == null)
            {
                return null;
            }
            // Activator needs a public parameterless constructor on the matched type.
            return Activator.CreateInstance(testType) as IRounding;
        }

        /// <summary>
        /// A key matches when it contains the name, not only when it equals it. The first match in
        /// dictionary order wins, so "down" finds DownRounding.
        /// </summary>
        private Type GetTypeToCreate(string roundingMethod)
        {
            foreach (string key in _roundings.Keys)
            {
                if (key.Contains(roundingMethod))
                {
                    return _roundings[key];
                }
            }
            return null;
        }

        private void LoadTypesICanReturn()
        {
            _roundings = new Dictionary<string, Type>();
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (Type type in types)
            {
                if (type.GetInterface(typeof(IRounding).ToString()) != null)
                {
                    // A type whose name lacks "Rounding" makes Remove(-1) throw, and two types
                    // that yield the same key make Add throw.
                    _roundings.Add(
                        type.Name.Remove(type.Name.IndexOf("Rounding", StringComparison.Ordinal)).ToLower(),
                        type);
                }
            }
        }
    }
}
