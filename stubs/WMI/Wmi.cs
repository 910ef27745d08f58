// Stand-in for WMI (System.Management: ManagementObjectSearcher, ManagementObject), which is Windows-only.
// It answers the two classes GripsNow asks for from this machine:
//  - Win32_ParallelPort: the parallel port devices /dev/lp* and /dev/parport* (DeviceID = device path);
//  - Win32_Printer: the CUPS printers that `lpstat -p -d` lists (DeviceID/Name, Default, PrinterStatus 3 idle,
//    4 printing, 7 offline, PrinterState 0); SetDefaultPrinter runs `lpoptions -d <name>`.
// Any other class gives no objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WMI
{
    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectSearcher(ObjectQuery query) : this(query.QueryString) { }

        public ManagementObjectCollection Get()
        {
            // Only the class name after FROM is read, so any WHERE clause or property list is
            // ignored; an unknown class gives an empty collection here, whereas WMI raises a
            // ManagementException for an invalid class.
            Match match = Regex.Match(_query, @"FROM\s+(\w+)", RegexOptions.IgnoreCase);
            return new ManagementObjectCollection(match.Success ? Wmi.Objects(match.Groups[1].Value) : new List<ManagementObject>());
        }

        public void Dispose() { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        public void Dispose() { }
    }

    public class ManagementObject : IDisposable
    {
        private readonly string _path;

        internal ManagementObject(string className, Dictionary<string, object> values)
        {
            ClassName = className;
            Properties = new PropertyDataCollection(values);
        }

        /// <summary>
        /// An object path of the form class.Key='value'; its properties are read on first use.
        /// </summary>
        public ManagementObject(string path)
        {
            _path = path;
        }

        internal string ClassName { get; private set; }

        public PropertyDataCollection Properties
        {
            get
            {
                if (_properties == null)
                    Get();
                return _properties;
            }
            private set { _properties = value; }
        }
        private PropertyDataCollection _properties;

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }

        public void Get()
        {
            if (_path == null)
                return;
            Match match = Regex.Match(_path, @"^(\w+)\.(\w+)='((?:[^'\\]|\\.)*)'$");
            // A malformed path throws ArgumentException and a missing object throws
            // InvalidOperationException in this stub, where WMI throws ManagementException for
            // both.
            if (!match.Success)
                throw new ArgumentException("Invalid object path: " + _path);
            string key = match.Groups[2].Value;
            string value = Regex.Unescape(match.Groups[3].Value);
            ManagementObject found = Wmi.Objects(match.Groups[1].Value).FirstOrDefault(o =>
                o.Properties.Contains(key) && string.Equals(Convert.ToString(o[key]), value, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw new InvalidOperationException("Not found: " + _path);
            ClassName = found.ClassName;
            _properties = found._properties;
        }

        public object InvokeMethod(string methodName, object inParameters, object options)
        {
            // Returns 0 or 1 as a boxed int, while the WMI method gives back an unsigned integer;
            // any other method throws NotSupportedException here rather than ManagementException.
            if (ClassName == "Win32_Printer" && methodName == "SetDefaultPrinter")
                return Wmi.Run("lpoptions", "-d " + this["Name"]) == null ? 1 : 0;
            throw new NotSupportedException(methodName);
        }

        public void Dispose() { }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, object> _values;

        internal PropertyDataCollection(Dictionary<string, object> values)
        {
            _values = new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase);
        }

        public PropertyData this[string propertyName]
        {
            get
            {
                object value;
                // An unknown property name throws ArgumentException in this stub; WMI throws
                // ManagementException.
                if (!_values.TryGetValue(propertyName, out value))
                    throw new ArgumentException("Not found: " + propertyName);
                return new PropertyData(value);
            }
        }

        internal bool Contains(string propertyName)
        {
            return _values.ContainsKey(propertyName);
        }
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    internal static class Wmi
    {
        internal static List<ManagementObject> Objects(string className)
        {
            List<ManagementObject> objects = new List<ManagementObject>();
            if (className.Equals("Win32_ParallelPort", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string device in Directory.GetFiles("/dev").Where(d => Regex.IsMatch(Path.GetFileName(d), @"^(lp|parport)\d+$")))
                    objects.Add(new ManagementObject("Win32_ParallelPort", new Dictionary<string, object> { { "DeviceID", device } }));
            }
            else if (className.Equals("Win32_Printer", StringComparison.OrdinalIgnoreCase))
            {
                string output = Run("lpstat", "-p -d") ?? string.Empty;
                Match defaultPrinter = Regex.Match(output, @"system default destination: (\S+)");
                foreach (Match printer in Regex.Matches(output, @"^printer (\S+) (.*)$", RegexOptions.Multiline))
                {
                    string name = printer.Groups[1].Value;
                    string state = printer.Groups[2].Value;
                    int status = state.Contains("disabled") ? 7 : state.Contains("printing") ? 4 : 3;
                    objects.Add(new ManagementObject("Win32_Printer", new Dictionary<string, object>
                    {
                        { "DeviceID", name }, { "Name", name }, { "PrinterStatus", status }, { "PrinterState", 0 },
                        { "Default", defaultPrinter.Success && defaultPrinter.Groups[1].Value == name },
                    }));
                }
            }
            return objects;
        }

        /// <summary>
        /// Standard output of the command, or null when it can't be run or fails.
        /// </summary>
        internal static string Run(string command, string arguments)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (Process process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode == 0 ? output : null;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return null;
            }
        }
    }
}
