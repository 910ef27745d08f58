/*
 * Reads a printer's status over WMI and temporarily switches the system default printer.
 * GetPrinterStat builds a Win32_Printer object path from the configured or the given device ID,
 * escaped by EscapeWmiValue. It turns the numeric PrinterStatus into the PrinterStatus enum and
 * PrinterState into text through the PrinterState lookup table. SaveOldAndSetNewDefaultPrinter and
 * RestoreOldDefaultPrinter share the static saveOldDefault field, so they work as a pair: set
 * first, restore afterwards.
 */
using System;
using System.Collections.Generic;
using WMI;

namespace TalviTia.GripsNow.Print
{
    /// <summary>
    /// Printer status queries and default printer handling over WMI
    /// </summary>
    public class GetPrinterStatus
    {
        /// <summary>
        /// Printer that was the default before SaveOldAndSetNewDefaultPrinter ran; null when there
        /// is nothing to restore.
        /// </summary>
        private static ManagementObject saveOldDefault;

        /// <summary>
        /// Returns Printer Status for the actual printer as an string
        /// </summary>
        public static string GetPrinterStat()
        {
            string message;

            string query = "win32_printer.DeviceId='" + EscapeWmiValue(EditableConfig.Printer.PrinterName) + "'";
            using (ManagementObject searcher = new ManagementObject(query))
            {
                 searcher.Get();
                 PrinterStatus ps = (PrinterStatus)Convert.ToInt32(searcher.Properties["PrinterStatus"].Value);
                 int state = Convert.ToInt32(searcher.Properties["PrinterState"].Value);

                 string outState;
                 // A state with no entry in the table, such as 0, leaves outState null, and the
                 // concatenation below then prints nothing after "PrinterState:".
                 PrinterState.State.TryGetValue(state, out outState);
                 message = "PrinterStatus: " + ps + " PrinterState: " + outState;
            }
            
            return message;
        }

        public static string GetPrinterStat(string printerDevice)
        {
            string message;

            string query = "win32_printer.DeviceId='" + EscapeWmiValue(printerDevice) + "'";

            using (ManagementObject searcher = new ManagementObject(query))
            {
                PrinterStatus ps = (PrinterStatus)Convert.ToInt32(searcher.Properties["PrinterStatus"].Value);
                int state = Convert.ToInt32(searcher.Properties["PrinterState"].Value);

                string outState;
                PrinterState.State.TryGetValue(state, out outState);
                message = "PrinterStatus: " + ps + " PrinterState: " + outState;
            }

            return message;
        }

        private static string EscapeWmiValue(string value)
        {
            if (value == null)
            {
                return value;
            }
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of a quote is not doubled again; for example \\srv\a'b becomes \\\\srv\\a\'b. Null
            // is passed through unchanged.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        internal static void SaveOldAndSetNewDefaultPrinter(string newPrinter)
        {
            string query = "SELECT * FROM Win32_Printer";
            ObjectQuery objectQuery = new ObjectQuery(query);
            ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher(objectQuery);

            ManagementObjectCollection printers = objectSearcher.Get();

            // Every printer is visited. The current default is remembered unless it is already the
            // requested one, and the printer whose trimmed Name equals newPrinter exactly
            // (case-sensitive) is made the default. If newPrinter is already the default, nothing
            // is saved for it, so a later restore has no new printer to switch back to.
            foreach (ManagementObject printer in printers)
            {
                if ((bool)printer["Default"] && printer["Name"].ToString().Trim() != newPrinter)
                {
                    saveOldDefault = printer;
                }
                else if (printer["Name"].ToString().Trim() == newPrinter)
                {
                    ManagementObject newDefaultPrinter = printer;
                    newDefaultPrinter.InvokeMethod("SetDefaultPrinter", null, null);
                }
            }
        }

        internal static void RestoreOldDefaultPrinter()
        {
            if (saveOldDefault != null)
            {
                // Clearing the field after restoring turns a second call into a no-op until the
                // next save.
                saveOldDefault.InvokeMethod("SetDefaultPrinter", null, null);
                saveOldDefault = null;
            } 
        }
    }

    public class PrinterState
    {
        internal static Dictionary<int, string> state;
        static PrinterState()
        {
            state = new Dictionary<int, string>();
            int i = 1;
            // Keys run upward from 1 through the pre-increments: Paused is 1, Error 2, Pending
            // Deletion 3, and so on up to Power Save at 25.
            state.Add(i,"Paused");
            state.Add(++i,"Error");
            state.Add(++i,"Pending Deletion");
            state.Add(++i,"Paper Jam");
            state.Add(++i,"Paper Out");
            state.Add(++i,"Manual Feed");
            state.Add(++i,"Paper Problem");
            state.Add(++i,"Offline");
            state.Add(++i,"IO Active");
            state.Add(++i,"Busy");
            state.Add(++i,"Printing");
            state.Add(++i,"Output Bin Full");
            state.Add(++i,"Not Available");
            state.Add(++i,"Waiting");
            state.Add(++i,"Processing");
            state.Add(++i,"Initialization");
            state.Add(++i,"Warming Up");
            state.Add(++i,"Toner Low");
            state.Add(++i,"No Toner");
            state.Add(++i,"Page Punt");
            state.Add(++i,"User Intervention Required");
            state.Add(++i,"Out of Memory");
            state.Add(++i,"Door Open");
            state.Add(++i,"Server_Unknown");
            state.Add(++i,"Power Save");   
        }

        public static Dictionary<int, string> State
        {
            get { return state; }
        }
    }
}
