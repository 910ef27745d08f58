// Stand-in for SerialNET (a commercial serial-port library): Port over System.IO.Ports.SerialPort.
// Enabling opens the port and starts a reader thread that raises OnRead(data) for each chunk read,
// OnRead(null) when the line stays quiet for Timeout ms after data, and OnForceClose(code) when the
// port fails while open. Port n is "COMn" on Windows; elsewhere the device named by the
// environment variable SERIALNET_COMn, else /dev/ttyS(n-1).
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace SerialNET
{
    public delegate void OnRead(string data);

    public delegate void OnForceClose(int errorCode);

    /// <summary>Holds the key the caller registers; the stand-in checks nothing.</summary>
    public class License
    {
        public string LicenseKey { get; set; }
    }

    public class Port : IDisposable
    {
        private static readonly bool windows = Path.DirectorySeparatorChar == '\\';
        private SerialPort port;
        private Stream stream;
        private Thread reader;
        private volatile bool enabled;

        public int ComPort { get; set; }
        public int BaudRate { get; set; } = 9600;
        public int Timeout { get; set; } = 1000;

        public event SerialNET.OnRead OnRead;
        public event SerialNET.OnForceClose OnForceClose;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value == enabled)
                    return;
                if (value)
                    Open();
                else
                    Close();
            }
        }

        private string PortName
        {
            get
            {
                if (windows)
                    return "COM" + ComPort;
                return Environment.GetEnvironmentVariable("SERIALNET_COM" + ComPort) ?? "/dev/ttyS" + (ComPort - 1);
            }
        }

        private void Open()
        {
            try
            {
                port = new SerialPort(PortName, BaudRate);
                port.Open();
                stream = port.BaseStream;
            }
            catch (IOException) when (!windows)
            {
                // Mono's SerialPort fails on a pseudo terminal (a virtual serial port) because it
                // has no modem lines: such a device is set raw with stty and read as a file.
                port = null;
                using (Process stty = Process.Start(new ProcessStartInfo("stty", "-F " + PortName + " raw -echo " + BaudRate) { UseShellExecute = false }))
                {
                    stty.WaitForExit();
                    if (stty.ExitCode != 0)
                        throw;
                }
                stream = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            }
            enabled = true;
            reader = new Thread(ReadLoop) { IsBackground = true, Name = "SerialNET " + PortName };
            reader.Start(stream);
        }

        private void Close()
        {
            enabled = false;
            if (port != null)
                port.Close();
            else if (stream != null)
                stream.Close();
            port = null;
            stream = null;
            if (reader != null && reader != Thread.CurrentThread)
                reader.Join(Timeout + 1000);
            reader = null;
        }

        private void ReadLoop(object state)
        {
            Stream input = (Stream)state;
            byte[] buffer = new byte[256];
            bool pending = false;
            IAsyncResult read = null;
            while (enabled)
            {
                try
                {
                    if (read == null)
                        read = input.BeginRead(buffer, 0, buffer.Length, null, null);
                    if (!read.AsyncWaitHandle.WaitOne(Timeout))
                    {
                        if (pending && enabled)
                        {
                            pending = false;
                            OnRead?.Invoke(null);
                        }
                        continue;
                    }
                    int n = input.EndRead(read);
                    read = null;
                    if (n == 0)
                        throw new EndOfStreamException();
                    pending = true;
                    OnRead?.Invoke(Encoding.ASCII.GetString(buffer, 0, n));
                }
                catch (Exception ex)
                {
                    if (!enabled)
                        break;
                    enabled = false;
                    OnForceClose?.Invoke(ex.HResult);
                    break;
                }
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
