/*
 * Runs the Foxit32.exe console program with the same -file and -printer arguments a caller would
 * pass, and checks its exit code against the program's own ExitCode enum. Each test calls Run,
 * which gives the child process a display of its own from an Xvfb server started for that call.
 * Run keeps pressing a key on that display until the child ends. It then converts the child's exit
 * status so that it can be compared with the enum values.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace GripsNow.Tests.Foxit32
{
    // Runs Foxit32.exe the way 005's PrinterFoxit32 does: -file:"<pdf>" -printer:"<name>", reading the exit code.
    public class Foxit32Tests
    {
        /// <summary>
        /// Resolved next to the test assembly, so Foxit32.exe must be copied into the test output
        /// folder.
        /// </summary>
        private static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Foxit32.exe");

        [Fact]
        public void EmptyFileName_ExitsFileNameEmpty()
        {
            Assert.Equal((int)global::Foxit32.ExitCode.FileNameEmpty, Run("-file:\"\" -printer:\"p\""));
        }

        [Fact]
        public void MissingFile_ExitsFileNotFound()
        {
            Assert.Equal((int)global::Foxit32.ExitCode.FileNotFound, Run("-file:\"" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf") + "\" -printer:\"p\""));
        }

        [Fact]
        public void ExistingPdf_StopsAtTheLicenceCheck()
        {
            var pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            // A minimal PDF text, so the program gets past the file-existence check.
            File.WriteAllText(pdf, "%PDF-1.4\n1 0 obj<<>>endobj\ntrailer<<>>\n%%EOF\n");
            try
            {
                Assert.Equal((int)global::Foxit32.ExitCode.InitializationFailed, Run("-file:\"" + pdf + "\" -printer:\"p\""));
            }
            finally
            {
                // Removed in finally so that a failed assertion still leaves no file in the temp
                // folder.
                File.Delete(pdf);
            }
        }

        // Runs on a private Xvfb display and presses Return there until the program ends, which closes the
        // message box the program shows for an exception.
        private static int Run(string arguments)
        {
            // Display numbers start at 150, and each number with an X lock file in /tmp is
            // skipped, so the Xvfb server gets a number that is not taken.
            int n = 150;
            while (File.Exists("/tmp/.X" + n + "-lock")) n++;
            using (var xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + n + " -nolisten tcp") { UseShellExecute = false }))
            {
                try
                {
                    var display = IntPtr.Zero;
                    // Polls for up to 100 × 100 ms = 10 s until the new server accepts a
                    // connection.
                    for (int i = 0; i < 100 && (display = XOpenDisplay(":" + n)) == IntPtr.Zero; i++)
                        System.Threading.Thread.Sleep(100);
                    var info = new ProcessStartInfo("mono", "\"" + Exe + "\" " + arguments) { UseShellExecute = false };
                    info.EnvironmentVariables["DISPLAY"] = ":" + n;
                    using (var p = Process.Start(info))
                    {
                        // Waits at most 120 × 500 ms = 60 s. After each half second without an
                        // exit, one key press and release is sent and flushed to the display.
                        for (int i = 0; i < 120 && !p.WaitForExit(500); i++)
                        {
                            // Turns the keysym into this display's keycode, which
                            // XTestFakeKeyEvent needs.
                            var key = XKeysymToKeycode(display, (UIntPtr)0xff0d);
                            XTestFakeKeyEvent(display, key, true, UIntPtr.Zero);
                            XTestFakeKeyEvent(display, key, false, UIntPtr.Zero);
                            XFlush(display);
                        }
                        XCloseDisplay(display);
                        // A child still running after the loop is killed, and the test fails with
                        // a TimeoutException.
                        if (!p.HasExited) { p.Kill(); throw new TimeoutException(); }
                        // A status above 127 is read as a signed byte, so 255 gives -1 and 254
                        // gives -2.
                        return p.ExitCode > 127 ? p.ExitCode - 256 : p.ExitCode;
                    }
                }
                finally
                {
                    // Xvfb is killed and awaited however the run ended, so its display number and
                    // lock file can be used again.
                    xvfb.Kill();
                    xvfb.WaitForExit();
                }
            }
        }

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] private static extern int XFlush(IntPtr display);
        [DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, UIntPtr keysym);
        [DllImport("libXtst.so.6")] private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, UIntPtr delay);
    }
}
