/*
 * Prints the test cheque with the shipped thermal layout and Epson driver stylesheets, passing a
 * temporary file name as the port. It then checks the bytes written: ESC @ at the start, the
 * refund line between ESC E commands, and GS V at the end.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using Xunit;

namespace GripsNow.Tests.Core
{
    /// <summary>
    /// Thermal printing with the shipped layouts: cheque XML → layout → Epson ESC/POS commands, written to the port
    /// setting's file (no such serial port exists).
    /// </summary>
    public class ThermalPrinterTests
    {
        [Fact]
        public void AChequeIsPrintedAsEscPosCommands()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string port = Path.Combine(Path.GetTempPath(), "tprinter-" + Guid.NewGuid().ToString("N") + ".prn");
            try
            {
                new ThermalPrinter.TPrinter().PortPrintingConfig(ClientRun.Data("cheque.xml"),
                    Path.Combine(dir, "Printing_Layouts", "ThermalEpson", "layout.xslt"),
                    Path.Combine(dir, "Printing", "ThermalEpson", "printer_driver.xslt"),
                    port, 9600, Parity.None, 8, StopBits.One);

                // ISO-8859-1 maps each byte to the character of the same value, so control bytes
                // such as 0x1B compare one to one with the expected strings.
                string printed = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(port));
                Assert.StartsWith("\x1B@", printed);
                Assert.Contains("\x1B\x45\x01Refund: 12.50 EUR\x1B\x45\x02\n", printed);
                Assert.EndsWith("\x1DV\x01", printed);
            }
            finally
            {
                File.Delete(port);
            }
        }
    }
}
