// Stand-in for the Foxit Reader SDK ActiveX control (AxFoxitReaderSDKLib.AxFoxitReaderSDK): a plain WinForms
// control that checks the licence, opens and checks a PDF, and prints it through the system's print command (lp).
// It knows no licence: UnLockActiveX throws for every ID/code pair, and nothing else works before an unlock.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FoxitReaderSDKLib;

namespace AxFoxitReaderSDKLib
{
    public class AxFoxitReaderSDK : Control, ISupportInitialize
    {
        private bool _unlocked;
        private string _openFile;

        public AxHost.State OcxState { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        public void UnLockActiveX(string licenseId, string unlockCode)
        {
            throw new LicenseException(GetType(), this, "Unknown licence ID or unlock code: " + licenseId);
        }

        /// <summary>
        /// The password argument is ignored here, unlike the Foxit SDK, which uses it to open a
        /// password-protected PDF.
        /// </summary>
        public void OpenFile(string path, string password)
        {
            CheckUnlocked();
            using (var stream = File.OpenRead(path))
            {
                var header = new byte[5];
                if (stream.Read(header, 0, 5) != 5 || Encoding.ASCII.GetString(header) != "%PDF-")
                    throw new InvalidDataException("Not a PDF file: " + path);
            }
            _openFile = path;
        }

        public void CloseFile()
        {
            if (_openFile == null)
                throw new InvalidOperationException("No file is open.");
            _openFile = null;
        }

        public PDFPrinter Printer
        {
            get
            {
                CheckUnlocked();
                if (_openFile == null)
                    throw new InvalidOperationException("No file is open.");
                return new LpPrinter(_openFile);
            }
        }

        private void CheckUnlocked()
        {
            if (!_unlocked)
                throw new LicenseException(GetType(), this, "The control is locked.");
        }

        private class LpPrinter : PDFPrinter
        {
            private readonly string _file;

            public LpPrinter(string file) { _file = file; numOfCopies = 1; }

            public string printerName { get; set; }
            public int numOfCopies { get; set; }
            public bool AutoCenter { get; set; }

            public void PrintQuiet()
            {
                var args = new StringBuilder();
                if (!string.IsNullOrEmpty(printerName))
                    args.AppendFormat("-d \"{0}\" ", printerName);
                args.AppendFormat("-n {0} ", numOfCopies);
                if (AutoCenter)
                    args.Append("-o fit-to-page ");
                args.AppendFormat("\"{0}\"", _file);
                using (var lp = Process.Start(new ProcessStartInfo("lp", args.ToString()) { UseShellExecute = false }))
                {
                    lp.WaitForExit();
                    if (lp.ExitCode != 0)
                        throw new InvalidOperationException("lp exited with " + lp.ExitCode);
                }
            }

            public void PrintWithDialog() { throw new NotSupportedException(); }
            public void SetPaperSize(int paperSize) { throw new NotSupportedException(); }
            public bool InputPrintInfo() { throw new NotSupportedException(); }
        }
    }
}
