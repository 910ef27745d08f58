// Thermal printing: the cheque data is transformed by the layout XSLT, the layout by the printer driver
// XSLT into the printer's command text. The device is a stand-in: the text goes to the serial port when
// the port exists, otherwise to the file the port setting names, or to the printer through lp.
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace ThermalPrinter
{
    /// <summary>
    /// Both print paths share Render, which turns the data XML into printer command text in two
    /// XSLT passes, then encode that text to bytes before sending it.
    /// </summary>
    public class TPrinter
    {
        /// <summary>
        /// ISO-8859-1 maps each character from 0 to 255 to a single byte of the same value, so
        /// driver control codes such as ESC (27) reach the device unchanged.
        /// </summary>
        private static readonly Encoding PrinterEncoding = Encoding.GetEncoding("ISO-8859-1");

        public void PortPrintingConfig(string dataXml, string layoutXslt, string driverXslt, string port, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            byte[] output = PrinterEncoding.GetBytes(Render(dataXml, layoutXslt, driverXslt));

            // The port string must exactly match a system port name. Otherwise it is treated as a
            // file path, and FileMode.Append creates the file if needed and adds each job after
            // the previous ones.
            if (SerialPort.GetPortNames().Contains(port))
            {
                using (SerialPort serialPort = new SerialPort(port, baudRate, parity, dataBits, stopBits))
                {
                    serialPort.Open();
                    serialPort.Write(output, 0, output.Length);
                }
            }
            else
            {
                using (FileStream file = new FileStream(port, FileMode.Append, FileAccess.Write))
                    file.Write(output, 0, output.Length);
            }
        }

        public void PrintToWindowsPrinter(string dataXml, string layoutXslt, string driverXslt, string printerName)
        {
            byte[] output = PrinterEncoding.GetBytes(Render(dataXml, layoutXslt, driverXslt));

            // The -o raw option asks lp to pass the bytes through unfiltered. Without a name, lp
            // prints to its default destination.
            ProcessStartInfo info = new ProcessStartInfo("lp", "-o raw" + (string.IsNullOrEmpty(printerName) ? string.Empty : " -d \"" + printerName + "\""));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            using (Process lp = Process.Start(info))
            {
                // Writing to BaseStream keeps the encoded bytes as they are. Closing stdin ends
                // lp's input, so WaitForExit can return.
                lp.StandardInput.BaseStream.Write(output, 0, output.Length);
                lp.StandardInput.Close();
                lp.WaitForExit();
                if (lp.ExitCode != 0)
                    throw new IOException("lp exited with code " + lp.ExitCode);
            }
        }

        private static string Render(string dataXml, string layoutXslt, string driverXslt)
        {
            // The first pass reads dataXml as a path or URI. Its output is kept as a string and
            // read back through a StringReader as input to the driver pass.
            string layout = Transform(layoutXslt, dataXml);
            using (XmlReader layoutReader = XmlReader.Create(new StringReader(layout)))
                return Transform(driverXslt, layoutReader);
        }

        private static string Transform(string xslt, string inputFile)
        {
            using (XmlReader reader = XmlReader.Create(inputFile))
                return Transform(xslt, reader);
        }

        private static string Transform(string xslt, XmlReader input)
        {
            // Printer drivers write control characters (ESC, GS) as character references.
            XslCompiledTransform transform = new XslCompiledTransform();
            using (XmlReader stylesheet = XmlReader.Create(xslt, new XmlReaderSettings { CheckCharacters = false }))
                transform.Load(stylesheet);
            // Cloning keeps the stylesheet's xsl:output settings. Turning off CheckCharacters lets
            // the writer emit characters such as ESC that XML forbids, which would otherwise
            // throw.
            XmlWriterSettings settings = transform.OutputSettings.Clone();
            settings.CheckCharacters = false;
            StringWriter writer = new StringWriter();
            using (XmlWriter output = XmlWriter.Create(writer, settings))
                transform.Transform(input, null, output);
            return writer.ToString();
        }
    }
}
