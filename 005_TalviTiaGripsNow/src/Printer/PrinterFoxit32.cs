/*
 * Prints a PDF by running Foxit32.exe with file and printer arguments and turning its exit code
 * into a boolean. The other interface members do nothing and report success. A caller that follows
 * the usual IPrinterPdf sequence therefore passes every step up to printing without any setup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using TalviTia.GripsNow.Log;



namespace TalviTia.GripsNow.Printer
{
    public class PrinterFoxit32 : IPrinterPdf
    {
        private static readonly log4net.ILog Logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);


        public bool Connect()
        {
            return true;
        }

        public bool PrintDocument(string fileName, string printerName)
        {
            var printProcess = new Process();

            // The relative name is resolved against the current working directory, so the check
            // fails unless the executable sits there.
            if (File.Exists("Foxit32.exe") == false)
            {
                Logger.DebugFormat("foxit32.exe not found!");
                return false;
            }


            printProcess.StartInfo.FileName = "Foxit32.exe";
            // Both values are wrapped in double quotes so that names with spaces stay single
            // arguments, for example -file:"C:\a b.pdf" -printer:"Office 1".
            printProcess.StartInfo.Arguments = String.Format("-file:\"{0}\" -printer:\"{1}\"", fileName, printerName);
            Logger.DebugFormat("arguments: {0}", printProcess.StartInfo.Arguments);

            Logger.DebugFormat("start process and waitforexit");
            printProcess.Start();
            // Blocks with no timeout until the external process exits.
            printProcess.WaitForExit();

            int exitCode = printProcess.ExitCode;
            Logger.DebugFormat("exitcode was: {0}", exitCode);

            // Only exit codes -1 through -6 give false; 0 and any other code, such as 1 or -7,
            // fall through to true.
            switch (exitCode)
            {
                case (0):
                    Logger.DebugFormat("exitcode was: {0}", exitCode);
                    break;
                case (-1):
                    Logger.DebugFormat("initialize failed (exitcode: {0})", exitCode);
                    return false;
                case (-2):
                    Logger.DebugFormat("control cannot open pdf (exitcode: {0})", exitCode);
                    return false;
                case (-3):
                    Logger.DebugFormat("control failed to print pdf (exitcode: {0})", exitCode);
                    return false;
                case (-4):
                    Logger.DebugFormat("control cannot close pdf (exitcode: {0})", exitCode);
                    return false;
                case (-5):
                    Logger.DebugFormat("filename null or empty (exitcode: {0})", exitCode);
                    return false;
                case (-6):
                    Logger.DebugFormat("file not found (exitcode: {0})", exitCode);
                    return false;
            }

            return true;
        }

        public bool OpenDocument(string fileName)
        {
            return true;
        }

        public bool MinimumVersionInstalled(decimal minimumVersion)
        {
            return true;
        }

        public bool RemoveReaderXProtectedMode()
        {
            return true;
        }

        public bool UserHasLimitedPermission()
        {
            // Same rule as in PrinterAcrobat: not being in the Administrators role, or having no
            // identity, means limited.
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
