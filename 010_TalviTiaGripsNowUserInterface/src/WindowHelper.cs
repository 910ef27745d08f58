/*
 * Brings a window to the front through User32. The Form overload pins the form as TopMost and
 * focuses it, then on Windows NT passes its handle to the int overload and elsewhere calls
 * Activate. When the current foreground window belongs to another thread, the int overload joins
 * the input of both threads around SetForegroundWindow and detaches them again. It then restores
 * or shows the window.
 */
using System;
using System.Windows.Forms;


namespace TalviTia.GripsNow.UserInterface
{
    public class WindowHelper
    {
        public const int BitBltSrcCopy = 0x00CC0020; /* dest = source                   */
        /// <summary>
        /// These are ShowWindow command values: 9 restores a minimized window, and 5 shows it at
        /// its current size and position.
        /// </summary>
        public const int SwRestore = 9;
        public const int SwShow = 5;

        public static bool ForceForegroundWindow(int hWnd)
        {
            int foreGroundWindow = NativeMethods.GetForegroundWindow();

            //nothing to do if forecground window is the same as the desired window
            if (hWnd == foreGroundWindow)
                return true;


            int result;

            //no affect if foreground and wanted window are owned by same process
            int foreGroundWindowProcessID = NativeMethods.GetWindowThreadProcessId(foreGroundWindow, 0);
            // GetWindowThreadProcessId returns the thread identifier, which is what
            // AttachThreadInput takes, and passing 0 skips retrieving the process id.
            int userdWindowProcessID = NativeMethods.GetWindowThreadProcessId(hWnd, 0);
            if (foreGroundWindowProcessID != userdWindowProcessID)
            {
                NativeMethods.AttachThreadInput(foreGroundWindowProcessID, userdWindowProcessID, 1);
                result = NativeMethods.SetForegroundWindow(hWnd);
                NativeMethods.AttachThreadInput(foreGroundWindowProcessID, userdWindowProcessID, 0);
            }
            else
                result = NativeMethods.SetForegroundWindow(hWnd);

            if (NativeMethods.IsIconic(hWnd) != 0)
            {
                NativeMethods.ShowWindow(hWnd, SwRestore);
            }
            else
            {
                NativeMethods.ShowWindow(hWnd, SwShow);
            }
            // Only SetForegroundWindow's result decides the return value, ShowWindow's outcome is
            // ignored, and the early return skips ShowWindow altogether.
            return (result != 0) ? true : false;
        }

        public static void ForceForegroundWindow(Form form)
        {
            if (form == null)
                throw new ArgumentNullException("form", "You need a valid form to perform ForceForegroundWindow");
            bool tmpTopMost = form.TopMost;
            form.TopMost = true;
            form.Focus();
            // User32 exists only on Windows; elsewhere WinForms activates the form itself.
            // ToInt32 truncates the handle on a 64-bit process.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                ForceForegroundWindow(form.Handle.ToInt32());
            else
                form.Activate();
            // TopMost is reset only if it was false before, so a form that was already topmost
            // stays that way.
            if (tmpTopMost == false)
                form.TopMost = false;
        }
    }

    /// <summary>
    /// The private constructor blocks instances, and all members are static User32 imports that
    /// pass window handles as int.
    /// </summary>
    internal class NativeMethods
    {
        private NativeMethods()
        {
        }

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern int GetForegroundWindow();

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern int SetForegroundWindow(int hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int GetWindowThreadProcessId(int window, int processId);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern int AttachThreadInput(int idAttach, int idAttachTo, int fAttach);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern int IsIconic(int hWnd);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern int ShowWindow(int hWnd, int nCmdShow);
    }
}
