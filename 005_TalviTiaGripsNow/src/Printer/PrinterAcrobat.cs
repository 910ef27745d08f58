/*
 * Prints PDF files through Adobe Reader by sending DDE commands over a client bound to the
 * "Control" topic. The server name comes from the caller or from the Reader versions listed in the
 * registry. A caller connects first; PrintDocument then opens the file, sends FilePrintTo, and
 * closes the document and exits Reader. The static _adobeVersion is written by the registry scans,
 * which run in the constructor path and in MinimumVersionInstalled. RemoveReaderXProtectedMode
 * reads it, so one of those scans must run first for that check to see a version.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using TalviTia.GripsNow.Log;
using Microsoft.Win32;
using NDde.Client;
using System.Windows.Forms;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.UserInterface;
using System.Reflection;
using System.Security.Principal;

namespace TalviTia.GripsNow.Printer
{
    public class PrinterAcrobat : IPrinterPdf
    {
        private static readonly log4net.ILog Logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DdeClient _client;
        /// <summary>
        /// Static, so the version found by any instance is shared by all of them; it stays 0 until
        /// a registry scan finds a subkey name that parses as a number.
        /// </summary>
        private static decimal _adobeVersion;

        public PrinterAcrobat(string ddeServer)
        {
            // A null or empty server name falls back to the registry lookup, which also sets
            // _adobeVersion as a side effect.
            _client = string.IsNullOrEmpty(ddeServer) ? new DdeClient(GetDdeNameServer(), "Control") : new DdeClient(ddeServer, "Control");

        }

        public bool Connect()
        {
            bool isConnected = false;
            bool retry = false;
            // A first DDE failure launches AcroRd32.exe and tries once more; a second failure
            // gives up and returns false.
            while (!isConnected || retry)
            {
                try
                {
                    Console.WriteLine("connect");
                    _client.Connect();
                    isConnected = true;
                    retry = false;

                }
                catch (NDde.DdeException exc)
                {
                    exc.ToString();
                    if (retry)
                        break;
                    Console.WriteLine("start new process");
                    Process printProcess = new Process();
                    printProcess.StartInfo.FileName = "AcroRd32.exe";
                    printProcess.Start();
                    printProcess.WaitForInputIdle();
                    Application.DoEvents();
                    retry = true;
                }
            }
            // Returns the client's own state rather than isConnected, so a loop that ended through
            // the second failure reports false.
            return _client.IsConnected;
        }

        public bool PrintDocument(string fileName, string printerName)
        {
            string currentFileName = fileName;
            bool isOpen = false;

            // At most two open attempts are made; each pass waits one second and pumps the message
            // loop, even after a successful open.
            int i = 0;
            while (!isOpen && (i < 2))
            {
                Console.WriteLine("try call openDocument: " + i);
                Logger.Debug("try call openDocument: " + i);
                isOpen = OpenDocument(fileName);
                i++;
                Thread.Sleep(1000);
                Application.DoEvents();
            }

            if (isOpen == false)
                return false;

            try
            {
               // The file and printer name are quoted inside the command and the two trailing
               // arguments are sent empty; the 150000 ms timeout gives Reader up to 150 seconds to
               // accept the command.
               string pdfCmd = string.Format("[FilePrintTo(\"{0}\",\"{1}\",\"\",\"\")]", currentFileName, printerName);
               _client.Execute(pdfCmd, 150000);

            }
            catch (NDde.DdeException e)
            {
                Logger.Error(e.ToString());
                return false;
            }
            finally // Close AcroRd
            {
                // These close commands run after a successful print and also after a DDE failure,
                // so a false return from the catch still passes through them.
                _client.Execute(string.Format("[DocClose(\"{0}\")]", currentFileName), 60000);
                _client.Execute("[AppExit]", 60000);
            }
            return true;
        }

        public bool OpenDocument(string fileName)
        {
            // Connects on demand when the client is not yet connected; the value Connect returns
            // is not used here.
            if (_client.IsConnected == false)
                Connect();

            try
            {
                Console.WriteLine("open document: {0} [exists={1}]", fileName, File.Exists(fileName));
                Logger.DebugFormat("open document: {0} [exists={1}]", fileName, File.Exists(fileName));
                Application.DoEvents();
                _client.Execute(string.Format("[DocOpen(\"{0}\")]", fileName), 150000);
                Application.DoEvents();
            }
            catch (NDde.DdeException e)
            {
                Logger.Error(e.ToString());
                return false;
            }
            return true;
        }

        public bool MinimumVersionInstalled(decimal minimumVersion)
        {
            bool isMininumVersion = false;
            CultureInfo enUS = CultureInfo.GetCultureInfo("en-US");
            

            // The Wow6432Node key is tried first and the native path only when it is absent, so on
            // a system with both keys the Wow6432Node one is read.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Adobe\Acrobat Reader");
            if (rk == null)
            {
                rk = Registry.LocalMachine.OpenSubKey(@"Software\Adobe\Acrobat Reader");
            }

            if ( rk!= null)
            { 
                string[] subKeyNames = rk.GetSubKeyNames();
                foreach (string subKeyName in subKeyNames)
                {
                    // Only subkey names that parse as an en-US decimal, such as "11.0", are used; any
                    // other name is skipped. The version kept is the last parsable one enumerated.
                    decimal version;
                    if (!decimal.TryParse(subKeyName, NumberStyles.Number, enUS, out version))
                        continue;
                    _adobeVersion = version;

                    // Any parsable subkey at or above the minimum makes the result true, even if a
                    // later one is lower; for example, subkeys "9.0" and "11.0" with a minimum of
                    // 10 give true.
                    if (minimumVersion <= _adobeVersion)
                    {
                        isMininumVersion = true;
                    }
                }
            }

            return isMininumVersion;
        }

        private string GetDdeNameServer()
        {
            CultureInfo enUS = CultureInfo.GetCultureInfo("en-US");
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Adobe\Acrobat Reader");

            if (rk == null)
            {
                rk = Registry.LocalMachine.OpenSubKey(@"Software\Adobe\Acrobat Reader");
            }

            if ( rk != null)
            {
                string[] subKeyNames = rk.GetSubKeyNames();
                foreach (string subKeyName in subKeyNames)
                {
                    decimal version;
                    if (!decimal.TryParse(subKeyName, NumberStyles.Number, enUS, out version))
                        continue;
                    _adobeVersion = version;

                    // The first parsable version of 10 or more decides the name: 11.0 formatted
                    // with "00" yields "acroviewR11". Lower versions keep the scan going. With
                    // none at 10 or above the name is "AcroView", and _adobeVersion holds the last
                    // parsable version.
                    if (_adobeVersion >= 10)
                    {
                        return "acroviewR" + _adobeVersion.ToString("00");
                    }
                }
            }
            
            return "AcroView";
        }

        public bool RemoveReaderXProtectedMode()
        {
            // Nothing is changed for versions below 10 or for administrators, and both cases count
            // as success.
            if (_adobeVersion < 10 || !UserHasLimitedPermission())
            {
                return true;
            }

            try
            {
                // The per-user key path uses the version as "0.0", so 11 becomes "11.0";
                // CreateSubKey opens the key if it already exists.
                RegistryKey newKey = Registry.CurrentUser.CreateSubKey(@"Software\Adobe\Acrobat Reader\" + _adobeVersion.ToString("0.0", CultureInfo.GetCultureInfo("en-US")) + @"\Privileged");
                if (newKey != null)
                {
                    // An absent value is read as 1, so a missing setting is treated as protected
                    // mode being on.
                    var regKeyValue = newKey.GetValue("bProtectedMode", 1);
                    if (regKeyValue.ToString().Equals("1"))
                    {
                        if (TopMostMessageBox.Show(Locals.MsgAdobeReaderProtectedModeDetected, Locals.MsgAdobeReaderDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            // Declining the prompt returns false without writing anything to the
                            // registry.
                            return false;
                        }

                        try
                        {
                            newKey.SetValue("bProtectedMode", @"0");
                            return true;
                        }
                        catch
                        {
                            TopMostMessageBox.Show(Locals.MsgAdobeReaderProtectedModeSetFailed, Locals.MsgAdobeReaderDialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while opening or reading the key are only logged, and the method still
                // returns true.
                Logger.Error(ex.Message);
            }
            return true;
        }

        public bool UserHasLimitedPermission()
        {
            // Anyone outside the built-in Administrators role counts as limited, and a null
            // identity is treated as limited too.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            if (identity != null)
            {
                var principal = new WindowsPrincipal(identity);
                return !principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            return true;
        }

        public void Cleanup()
        {
        }

    }
}
