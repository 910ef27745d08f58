/*
 * Reads card tracks from a serial reader through a SerialNET port. The constructor only configures
 * the port from text settings; Connect or ReConnect enables it, and Disconnect disables and
 * disposes it. snp_OnRead appends each received chunk to readData and treats a null chunk as the
 * end of a read: the buffer is split into lines, parsed by ParseNumber and raised as
 * CreditCardInserted. A forced close or Disconnect sets snp to null. After that, Connect does
 * nothing and only ReConnect creates a new port.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CyroNia.common.cardReader;
using System.Reflection;

namespace TalviTia.GripsNow.Input
{
    public class CCReader : CCBase
    {
        #region get/set
        /// <summary>
        /// Null until a valid port is given, and again after Disconnect or a forced close; the Port and Baud getters
        /// then return -1.
        /// </summary>
        private SerialNET.Port snp;

        public int Port
        {
            get
            {
                if (!Object.Equals(snp, null))
                    return snp.ComPort;
                else
                    return -1;
            }
        }

        public int Baud
        {
            get
            {
                if (!Object.Equals(snp, null))
                    return snp.BaudRate;
                else
                    return -1;
            }
        }

        /// <summary>
        /// Records what Connect, ReConnect, Disconnect and the forced-close handler last did; it is
        /// not read back from the port.
        /// </summary>
        public bool IsConnected
        {
            get { return isConnected; }
        }

        #endregion

        #region vars
        bool isConnected;
        FileInfo exe = new FileInfo(Assembly.GetExecutingAssembly().Location);
        StringBuilder readData = new StringBuilder();
        /// <summary>
        /// Port read timeout in milliseconds, used for every port instance this class creates.
        /// </summary>
        private readonly int CTimeOut = 1000;
        #endregion

        #region SerialPort


        public CCReader(string port, string baudrate)
        {

            //Register using the license key that was given at the time of purchase
            SerialNET.License seriallicense = new SerialNET.License();
            seriallicense.LicenseKey = "YOUR-SERIALNET-LICENSE-KEY";

            // An empty or null port gives -1 and leaves snp null. Text that is still not a number
            // after removing "COM" makes PortToInt throw, so the constructor throws. A bad baud
            // rate falls back to 9600.
            int iport = PortToInt(port);
            int ibaudrate = BaudToInt(baudrate);
            
            if (iport > -1)
            {
                log.DebugFormat("CCReader creates new instance of SerialPort [{0}]", port);
                snp = new SerialNET.Port();
                snp.ComPort = iport;
                snp.BaudRate = ibaudrate;
                snp.Timeout = CTimeOut; //ms
                snp.OnRead += new SerialNET.OnRead(snp_OnRead);
                snp.OnForceClose += new SerialNET.OnForceClose(snp_OnForceClose);
            }
            else 
            {
                log.Debug("CCReader port was not set");
            }
            
        }     

        private void snp_OnForceClose(int errorCode)
        {
            isConnected = false;
            // snp is cleared before the port is disposed, so Port, Baud and Connect see null at
            // once; Disconnect rechecks snp after disabling the port for this reason.
            SerialNET.Port closedPort = snp;
            snp = null;
            if (!Object.Equals(closedPort, null))
                closedPort.Dispose();
            log.ErrorFormat("Serialport was forced to close; Errorcode: [{0}]", errorCode);
        }

        private void snp_OnRead(string data)
        {
            string[] track = new string[2];
            log.DebugFormat("Read SerialPort is enabled: [{0}]", snp.Enabled);
            try
            {
                // A null chunk ends the read. Example: buffer "A\nB" gives tracks "A" and "B". A
                // buffer without a line break gives one element, so ParseNumber throws and the
                // catch below raises an empty read.
                if (null == data)
                {
                    if (readData.Length > 0)
                    {
                        track = readData.ToString().Split("\n".ToCharArray());
                        readData.Length = 0;
                        OnCreditCardInserted(this, new CreditCardInsertedEventArgs(ParseNumber(track)));
                    }
                }
                else
                {
                    readData.Append(data);
                }
            }
            catch (Exception ex)
            {
                log.Error("OnRead: " + ex.Message);
                // Any failure is still reported, as an event whose token is blank.
                OnCreditCardInserted(this, new CreditCardInsertedEventArgs());
            }
        }

        /// <summary>
        /// try to open set port
        /// </summary>
        public void Connect()
        {
            try
            {
                // With no port instance, Connect does nothing and leaves IsConnected unchanged; an
                // open port is disabled first so enabling it reopens it.
                if (!Object.Equals(snp, null))
                {
                    if (snp.Enabled)
                    {
                        log.Debug("Connect closes previous serialport");
                        snp.Enabled = false;                        
                    }
                    log.DebugFormat("Connect opens serialport [{0}]", snp.ComPort);
                    snp.Enabled = true;
                    isConnected = true;
                }
            }
            catch (Exception ex)
            {
                log.Error("Connect: " + ex.Message);
                // Errors are logged and rethrown to the caller.
                throw;
            }
        }
        /// <summary>
        /// try to open port with given parameters
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        public void ReConnect(string port, string baudrate)
        {
            try
            {
                if (!Object.Equals(snp, null))
                {
                    if (snp.Enabled)
                    {
                        log.Debug("Connect closes previous serialport");
                        snp.Enabled = false;
                        isConnected = false;
                    }
                }
                int iport = PortToInt(port);
                int ibaudrate = BaudToInt(baudrate);
                // snp is null after a forced close, after Disconnect, or when the constructor got
                // no port; ReConnect creates a fresh instance here.
                if (Object.Equals(snp, null))
                {
                    log.Debug("serialport was null, create new instance");
                    snp = new SerialNET.Port();
                    snp.Timeout = CTimeOut; //ms
                    snp.OnRead += new SerialNET.OnRead(snp_OnRead);
                    snp.OnForceClose += new SerialNET.OnForceClose(snp_OnForceClose);
                }
                // BaudToInt already returns 9600 for unparsable text; this also maps negative
                // numbers to 9600. Example: "-5" gives 9600, "19200" gives 19200.
                if (ibaudrate > -1)
                    snp.BaudRate = ibaudrate;
                else
                    snp.BaudRate = 9600;

                if (iport > -1)
                {
                    log.DebugFormat("Connect opens serialport [{0}]", iport);
                    snp.ComPort = iport;
                    snp.Enabled = true;
                    isConnected = true;
                }
                else
                {
                    // An empty port leaves the port configured but closed; non-numeric port text
                    // never gets here because PortToInt throws first.
                    log.DebugFormat("port number invalid [{0}]", iport);
                    isConnected = false;
                }
            }
            catch (Exception ex)
            {
                log.Error("Connect: " + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// disconnect attached port
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (!Object.Equals(snp, null))
                {
                    log.Debug("CCReader.Disconnect close serialport");
                    try
                    {
                        snp.Enabled = false;    //triggers OnForceClose duplicate dispose call
                        snp.OnRead -= new SerialNET.OnRead(snp_OnRead);
                    }
                    catch (Exception)
                    {
                        // ignore and continue with dispose
                    }

                    // finish pending read operations before disposing
                    Application.DoEvents();

                    // The forced-close handler may already have disposed the port and set snp to
                    // null while it was being disabled.
                    if (!Object.Equals(snp, null))
                        snp.Dispose();
                    snp = null;
                    isConnected = false;
                }
            }
            catch (Exception ex)
            {
                log.Error("CCReader.Disconnect: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Compares the text with the COM name of the Prolific USB adapter found through WMI, using
        /// exact, case-sensitive string equality: "COM4" matches "COM4" but not "com4". If no
        /// adapter is found the name is "", and any exception gives false.
        /// </summary>
        public bool ValidatePort(string port)
        {
            ProlificPortScanner ps = null;
                    
            try
            {
                ps = new ProlificPortScanner();

                var p = ps.GetProlificComPort();
                return (p.Equals(port));
            }
            catch (Exception ex)
            {
                ex.ToString();

            }
            finally
            {
                ps = null;
            }
            return false;

        }

        #endregion

        #region convert

        private int PortToInt(string port)
        {
            if (string.IsNullOrEmpty(port))
                return -1;
            try
            {
                // Removes every "COM" (case-sensitive) and parses the rest: "COM12" gives 12,
                // while "com3" or "COM" alone throw a FormatException, which is logged and
                // rethrown.
                port = port.Replace("COM", "");
                return Convert.ToInt32(port);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("CCReader.PortToInt: [given port: {0}]; Message: {1}", port, ex.Message);
                throw;
            }
        }

        private int BaudToInt(string baudrate)
        {
            try
            {
                // Null or non-numeric text is logged and replaced by 9600 instead of failing.
                return int.Parse(baudrate);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("CCReader.BaudToInt: [given baudrate: {0}]; Message: {1}", baudrate, ex.Message);
                return 9600; //fallback
            }

        }
        #endregion
    }
}
