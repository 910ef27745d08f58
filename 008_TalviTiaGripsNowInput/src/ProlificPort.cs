/*
 * Locates serial ports of Prolific USB-to-serial adapters with WMI. Plug-and-play devices from
 * Win32_PnPEntity in root\CIMV2 are paired with COM names from MSSerial_PortName in root\WMI when
 * the port's instance name starts with the device ID, compared case-insensitively.
 * GetProlificPortInfo and GetProlificComPort return a single match, and the ListAll methods append
 * to PortList. ProlificDriverInstalled checks the registry for the driver's image file. PortList
 * is never cleared, so calling a ListAll method twice duplicates its entries.
 */
namespace TalviTia.GripsNow.Input
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Management;
    using Microsoft.Win32;
    using System.Collections.Generic;

    /// <summary>
    /// Data container for Prolific port information
    /// </summary>
    public class ProlificPortInfo
    {
        /// <summary>
        /// Fields start as empty strings so the getters return "" until set.
        /// </summary>
        private string _instanceName = "";
        private string _port = "";
        private string _status = "";
        private string _deviceId = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public ProlificPortInfo()
        {
        }

        public ProlificPortInfo(string instanceName)
        {
            _instanceName = instanceName;
        }

        public ProlificPortInfo(string instanceName, string port)
        {
            _instanceName = instanceName;
            _port = port;
        }

        public string InstanceName
        {
            get { return _instanceName; }
            set { _instanceName = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool IsUsb
        {
            get
            {
                // Case-insensitive: "USB" and "usb" in the instance name both count.
                return _instanceName.ToLower().Contains("usb");
            }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }
    }

    /// <summary>
    /// Scanner for discovering all Prolific serial ports
    /// </summary>
    public class ProlificPortScanner
    {
        /// <summary>
        /// List of collected ports
        /// </summary>
        public List<ProlificPortInfo> PortList { get { return portList; } set { portList = value; } }

        /// <summary>
        /// Get the first prolific port available, handles USB or non-USB COM
        /// </summary>
        /// <returns>First available prolific port</returns>
        public string GetProlificComPort()
        {
            ProlificPortInfo pinfo = this.GetProlificPortInfo();
            // No matching device gives "" instead of null.
            if (null != pinfo) return pinfo.Port;
            return "";
        }

        /// <summary>
        /// Lists all serial ports
        /// </summary>
        public void ListAllPortsSimple()
        {
            string query = "SELECT * FROM MSSerial_PortName";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\WMI", query);
            foreach (ManagementObject port in searcher.Get())
            {
                // One entry per WMI port record, with no device lookup, so Status and DeviceId
                // stay empty.
                portList.Add(new ProlificPortInfo(port["InstanceName"].ToString(), port["PortName"].ToString()));
            }
        }

        /// <summary>
        /// Retrieve information about Serial ports
        /// </summary>
        public void ListAllPorts()
        {
            const string xQueryTemplate = "SELECT * FROM MSSerial_PortName";
            
            ManagementObjectSearcher deviceContext = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity");
            // One entry is added per plug-and-play device, matched or not; Port stays "" when no
            // port's instance name starts with the device ID.
            foreach (ManagementObject deviceInfo in deviceContext.Get())
            {
                // collect device information
                var pinfo = new ProlificPortInfo(Convert.ToString(deviceInfo["Name"]));
                pinfo.Status = Convert.ToString(deviceInfo["Status"]);
                pinfo.DeviceId = deviceInfo["DeviceID"].ToString();
                // match port
                var query = xQueryTemplate;
                // The port query runs again for every device.
                ManagementObjectSearcher portContext = new ManagementObjectSearcher("root\\WMI", query);
                foreach (ManagementObject portInfo in portContext.Get())
                {
                    if (portInfo["InstanceName"].ToString().ToLower().StartsWith(deviceInfo["DeviceID"].ToString().ToLower()))
                    {
                        pinfo.Port = portInfo["PortName"].ToString();
                    }
                }
                portList.Add(pinfo);
            }
        }

        /// <summary>
        /// Returns information about the first prolific port detected, which most likely is the
        /// desired serial port for the RKeyEntry device. Handles USB or non-USB connected ports.
        /// </summary>
        /// <returns>First available prolific port</returns>
        public ProlificPortInfo GetProlificPortInfo()
        {
            const string xQueryTemplate = "SELECT * FROM MSSerial_PortName";
            // A single object is filled in for each matching device and port, so later matches
            // overwrite earlier fields.
            ProlificPortInfo pinfo = new ProlificPortInfo();
            bool found = false;
            ManagementObjectSearcher deviceContext = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity");
            foreach (ManagementObject deviceInfo in deviceContext.Get())
            {
                // collect device information
                var devid = deviceInfo["PnPDeviceID"].ToString();
                // Only devices whose PnP ID starts with "USB" and whose name starts with
                // "Prolific" are considered; both tests are case-sensitive.
                if (devid.StartsWith("USB") && Convert.ToString(deviceInfo["Name"]).StartsWith(CProlificNameprefix))
                {
                    pinfo.InstanceName = deviceInfo["Name"].ToString();
                    pinfo.Status = Convert.ToString(deviceInfo["Status"]);
                    pinfo.DeviceId = deviceInfo["DeviceID"].ToString();
                    // match port
                    var query = xQueryTemplate;

                    ManagementObjectSearcher portContext = new ManagementObjectSearcher("root\\WMI", query);
                    foreach (ManagementObject portInfo in portContext.Get())
                    {
                        if (portInfo["InstanceName"].ToString().ToLower().StartsWith(deviceInfo["DeviceID"].ToString().ToLower()))
                        {
                            pinfo.Port = portInfo["PortName"].ToString();
                            found = true;
                        }
                    }
                }
            }
            // found is set only when a port matched, so a Prolific device without a COM port
            // yields null.
            if (!found) return null;
            return pinfo;
        }

        /// <summary>
        /// Extracts port number from port name.
        /// </summary>
        /// <param name="name">Prolific port name string.</param>
        /// <returns>"COMx" if found in string, othewise "".</returns>
        public string PortFromName(string name)
        {
            // Takes the text after the first "(" minus the last character. Example: "Adapter
            // (COM5)" gives "COM5"; a name without "(" or starting with it gives "". The last
            // character is dropped whatever it is.
            var idx = name.IndexOf("(");
            if (idx > 0)
            {
                return name.Substring(idx + 1, name.Length - idx - 2);
            }
            return string.Empty;
        }

        /// <summary>
        /// Check whether there is a Prolific Driver Software installed on the device
        /// </summary>
        /// <returns>true if installed, false if not</returns>
        public bool ProlificDriverInstalled()
        {
            RegistryKey rk = null;
            try
            {
                // Reads ImagePath of the Ser2pl service under
                // HKLM\SYSTEM\CurrentControlSet\services.
                var key = string.Format("{0}\\{1}", CRegKey, CRegService);
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
                if (null != rk)
                {
                    var imagepath = rk.GetValue(CRegValuepath, "").ToString();
                    if (imagepath.Length > 0)
                    {
                        var si_windir = Environment.ExpandEnvironmentVariables("%windir%");
                        // A relative ImagePath is resolved against the Windows directory;
                        // Path.Combine returns an absolute ImagePath unchanged.
                        var file = Path.Combine(si_windir, imagepath);
                        return File.Exists(file);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any registry or file error is swallowed and the method returns false.
                ex.ToString();
            }
            finally
            {
                rk = null;
            }
            return false;
        }

        #region private vars

        private const string CFriendlyName = "Prolific USB-to-Serial Bridge";
        private const string CProlificNameprefix = "Prolific";
        private const string CRegKey = "SYSTEM\\CurrentControlSet\\services";
        private const string CRegService = "Ser2pl";
        private const string CRegValuepath = "ImagePath";
        private List<ProlificPortInfo> portList = new List<ProlificPortInfo>();
        
        #endregion
    }
}
