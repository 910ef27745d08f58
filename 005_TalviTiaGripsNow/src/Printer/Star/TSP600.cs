/*
 * Drives a serial receipt printer through a SerialPort. Open, Close, Write, WriteLine and all but
 * the parameterless constructor log any exception and rethrow it wrapped in a GripsNowException.
 * The Print overloads share one sequence: open the port if needed, send a status request and read
 * the reply (GetStatus), write margin and font settings (UseSettings), then write every line.
 * After the lines they send ESC, 'd' and char 3, and close the port in finally. Except in the raw
 * overload, each line first passes through ReplaceToken, which swaps markup tags for strings from
 * the ReplaceChequeToken map. The barcodeToPrint flag links the two: ReplaceToken sets it on a
 * <BC> tag, and the print loop uses it for one line and then clears it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using log4net;

using TalviTia.GripsNow.UserDefinedExceptions;
using TalviTia.GripsNow.Printer.Star.PrinterSettings;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.Print;

using TalviTia.GripsNow.localization;

#endregion Using Directives

namespace TalviTia.GripsNow.Printer.Star
{
    public partial class TSP600
    {
        /// <summary>
        /// The one port that every method writes to and reads from; PortToPrint can replace it
        /// wholesale.
        /// </summary>
        private SerialPort comToPrint;

        /// <summary>
        /// Defaults to UTF-8 but only reaches the port through the six-argument constructor. The
        /// other constructors leave the SerialPort's own encoding in place, and the byte-array
        /// Print ignores this field.
        /// </summary>
        private System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        private Parity parity;
        private string portName;
        private StopBits stopbits;

        /// <summary>
        /// Cached copy of comToPrint.IsOpen, refreshed only by the constructors, Open and Close.
        /// The Print methods and GetStatus decide whether to open the port from this value, not
        /// from the port itself.
        /// </summary>
        private bool isOpen;

        /// <summary>
        /// Set by ReplaceToken when a line holds &lt;BC&gt;. The print loops then send an extra
        /// "\r" line before that line and clear the flag, so it affects one line only.
        /// </summary>
        private bool barcodeToPrint;

        /// <summary>
        /// Milliseconds that each ReadByte in Status waits for the printer's reply before
        /// SerialPort throws a TimeoutException.
        /// </summary>
        private const int DEFAULT_READ_TIMEOUT = 5000;

		private static readonly ILog logger = Logging.InitLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Builds a port with SerialPort defaults and leaves the portName field unset. Unlike the
        /// other constructors it has no catch, so a failure here is neither logged nor wrapped.
        /// </summary>
        public TSP600()
        {
            comToPrint = new SerialPort();
            comToPrint.ReadTimeout = DEFAULT_READ_TIMEOUT;
            isOpen = comToPrint.IsOpen;
        }

        /// <summary>
        /// A newly built SerialPort is not open, so isOpen starts false here and in every
        /// constructor. The port is opened later by Open, or on demand by Print or GetStatus.
        /// </summary>
        public TSP600(string portName)
        {
            try
            {
                this.portName = portName;
                comToPrint = new SerialPort(this.portName);
                comToPrint.ReadTimeout = DEFAULT_READ_TIMEOUT;
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExInitSerialPortException, ex, GripsNowException.ErrorCodes.InitSerialPortConfigException);
            }
        }

        public TSP600(string portName, BaudRate baudRate)
        {
            try
            {
                this.portName = portName;
                // SetBaudrate turns BRNone into the BR9600 value, so passing BRNone still yields a
                // usable rate.
                comToPrint = new SerialPort(this.portName, SetBaudrate(baudRate));
                comToPrint.ReadTimeout = DEFAULT_READ_TIMEOUT;
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExInitSerialPortException, ex, GripsNowException.ErrorCodes.InitSerialPortConfigException);
            }
        }

        public TSP600(string portName, BaudRate baudRate, Parity parity)
        {
            try
            {
                this.portName = portName;
                this.parity = parity;
                comToPrint = new SerialPort(this.portName, SetBaudrate(baudRate), this.parity);
                comToPrint.ReadTimeout = DEFAULT_READ_TIMEOUT;
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExInitSerialPortException, ex, GripsNowException.ErrorCodes.InitSerialPortConfigException);
            }
        }

        public TSP600(string portName, BaudRate baudRate, Parity parity, DataBits dataBits)
        {
            try
            {
                this.portName = portName;
                this.parity = parity;
                // SetDataBits turns DBNone into the DB7 value before the port is built.
                comToPrint = new SerialPort(this.portName, SetBaudrate(baudRate), this.parity, SetDataBits(dataBits));
                comToPrint.ReadTimeout = DEFAULT_READ_TIMEOUT;
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExInitSerialPortException, ex, GripsNowException.ErrorCodes.InitSerialPortConfigException);
            }
        }

        public TSP600(string portName, BaudRate baudRate, Parity parity, DataBits dataBits, StopBits stopbits)
        {
            try
            {
                this.portName = portName;
                this.parity = parity;
                this.stopbits = stopbits;
                comToPrint = new SerialPort(this.portName, SetBaudrate(baudRate), this.parity, SetDataBits(dataBits), this.stopbits);
                comToPrint.ReadTimeout = DEFAULT_READ_TIMEOUT;
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExInitSerialPortException, ex, GripsNowException.ErrorCodes.InitSerialPortConfigException);
            }
        }

        /// <summary>
        /// The only overload that applies the encoding to the port; WriteLine and Write then encode
        /// text with it.
        /// </summary>
        public TSP600(string portName, BaudRate baudRate, Parity parity, DataBits dataBits, StopBits stopbits, Encoding encoding)
        {
            try
            {
                this.portName = portName;
                this.parity = parity;
                this.stopbits = stopbits;
                this.encoding = encoding;
                comToPrint = new SerialPort(this.portName, SetBaudrate(baudRate), this.parity, SetDataBits(dataBits), this.stopbits);
                comToPrint.ReadTimeout = DEFAULT_READ_TIMEOUT;
                comToPrint.Encoding = this.encoding;
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExInitSerialPortException, ex, GripsNowException.ErrorCodes.InitSerialPortConfigException);
            }
        }



        /// <summary>
        /// The setters for Encoding, Parity, PortName and Stopbits change only the stored field.
        /// The SerialPort already built keeps the settings it was given in the constructor.
        /// </summary>
        public Encoding Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        public Parity Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        public string PortName
        {
            get { return portName; }
            set { portName = value; }
        }

        /// <summary>
        /// Swapping the port here does not update isOpen. IsOpen keeps the state recorded for the
        /// previous port until Open or Close runs.
        /// </summary>
        public SerialPort PortToPrint
        {
            get { return comToPrint; }
            set { comToPrint = value; }
        }

        public StopBits Stopbits
        {
            get { return stopbits; }
            set { stopbits = value; }
        }

        /// <summary>
        /// Reports the cached flag, not a live query of the port.
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
        }

        public bool BarcodeToPrint
        {
            get { return barcodeToPrint;}
            set { barcodeToPrint = value; }
        }
        /// <summary>
        /// Returns the enum member's integer value. BRNone falls back to the integer of BR9600, so
        /// BRNone's own value is never returned.
        /// </summary>
        public static int SetBaudrate(BaudRate baudRate)
        {
            int retVal = Convert.ToInt32(BaudRate.BR9600);
            if (baudRate != BaudRate.BRNone)
                retVal = Convert.ToInt32(baudRate);
            return retVal;

        }
        /// <summary>
        /// Same pattern as SetBaudrate: DBNone falls back to the integer of DB7, and any other
        /// member gives its own integer value.
        /// </summary>
        public static int SetDataBits(DataBits dataBits)
        {
            int retVal = Convert.ToInt32(DataBits.DB7);
            if (dataBits != DataBits.DBNone)
                retVal = Convert.ToInt32(dataBits);
            return retVal;
        }

        /// <summary>
        /// SerialPort.Open throws if the port is already open, and that also comes back as a
        /// GripsNowException with OpenSerialPortException. The callers in this class check isOpen
        /// first.
        /// </summary>
        public void Open()
        {
            try
            {
                comToPrint.Open();
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExOpenSerialPortException, ex, GripsNowException.ErrorCodes.OpenSerialPortException);
            }

        }

        public void Close()
        {
            try
            {
                comToPrint.Close();
                isOpen = comToPrint.IsOpen;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExCloseSerialPortException, ex, GripsNowException.ErrorCodes.CloseSerialPortException);
            }
        }

        /// <summary>
        /// SerialPort.WriteLine appends the port's NewLine after the text, which Write does not.
        /// Both encode the text with the port's Encoding.
        /// </summary>
        public void WriteLine(string text)
        {
            try
            {
                comToPrint.WriteLine(text);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteLineException, ex, GripsNowException.ErrorCodes.WriteLineException);
            }
        }

        public void Write(string text)
        {
            try
            {
                comToPrint.Write(text);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteException, ex, GripsNowException.ErrorCodes.WriteException);
            }
        }

        /// <summary>
        /// Reads the file line by line, passes each line through ReplaceToken and writes it. An
        /// empty file still gets the status query, the settings and the closing sequence.
        /// </summary>
        public void Print(string file)
        {
            StreamReader source = null;
            try
            {
                // The reader is created before the port is touched, so a missing file fails before
                // any status request, and the finally block still runs Close.
                source = new StreamReader(file);
                if (!isOpen)
                    this.Open();
                if (isOpen)
                {
                    GetStatus();
                    UseSettings();

                    while (!source.EndOfStream)
                    {
                        // ReplaceToken runs before the barcode check, so a <BC> in this line sets
                        // the flag in time for the extra "\r" below. If a caller set
                        // BarcodeToPrint to true before Print, the first line gets that "\r" as
                        // well.
                        string line = ReplaceToken(source.ReadLine());

                        if (barcodeToPrint)
                            this.WriteLine("\r");

                        this.WriteLine(line);

                        // Cleared after one line, so the next line is not treated as a barcode
                        // line.
                        if (barcodeToPrint)
                            barcodeToPrint = false;

                    }
                    // Sent once after all lines: ESC (27), the letter d, and the character with
                    // code 3.
                    this.Write(Convert.ToChar(27) + "d" + Convert.ToChar(3));
                }
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExPrintException, ex, GripsNowException.ErrorCodes.PrintException);
            }
            finally
            {
                // Runs on success and failure alike. The reader is closed if it was created, and
                // the port is always closed, so each Print call leaves the port shut and the next
                // call reopens it.
                if (source != null)
                    source.Close();
                this.Close();
            }
        }

        /// <summary>
        /// Same steps as the file version, but the data is split on "\r\n", "\r" and "\n" with
        /// empty entries kept. So "a\r\nb" gives two lines, while an empty line in the data still
        /// prints as a blank line.
        /// </summary>
        public void Print(byte[] dataToPrint)
        {
            // A local that hides the Encoding field: the bytes are always decoded as UTF-8,
            // whatever encoding the instance was given.
            Encoding encoding = Encoding.UTF8;

            try
            {
                // A null array throws here inside the try and surfaces as a GripsNowException with
                // PrintException. Data ending in a line break yields one more empty element after
                // the split, so one more line is written.
                string stringData = encoding.GetString(dataToPrint, 0, dataToPrint.Length);

                string[] lines = stringData.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

                if (!isOpen)
                    this.Open();
                if (isOpen)
                {
                    GetStatus();
                    UseSettings();

                    foreach (var singleLine in lines)
                    {
                        string line = ReplaceToken(singleLine);

                        if (barcodeToPrint)
                            this.WriteLine("\r");

                        this.WriteLine(line);

                        if (barcodeToPrint)
                            barcodeToPrint = false;

                    }
                    this.Write(Convert.ToChar(27) + "d" + Convert.ToChar(3));
                }
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExPrintException, ex, GripsNowException.ErrorCodes.PrintException);
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Same flow as Print(string), but lines are written unchanged. Because ReplaceToken is
        /// skipped, tags reach the printer as plain text and barcodeToPrint is neither set nor
        /// cleared.
        /// </summary>
        public void Print(string file, bool console)
        {
            StreamReader source = null;
            try
            {
                source = new StreamReader(file);
                if (!isOpen)
                    this.Open();
                if (isOpen)
                {
                    GetStatus();
                    UseSettings();

                    while (!source.EndOfStream)
                    {
                        this.WriteLine(source.ReadLine());
                    }
                    this.Write(Convert.ToChar(27) + "d" + Convert.ToChar(3));
                }
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExPrintException, ex, GripsNowException.ErrorCodes.PrintException);
            }
            finally
            {
                if (source != null)
                    source.Close();
                this.Close();
            }
        }

        /// <summary>
        /// Opens the port if needed, raises RTS and DTR, sends the three characters 27, 6 and 1,
        /// and reads the reply in Status. Any failure, including a read timeout, is rethrown with
        /// the PrintException error code.
        /// </summary>
        public void GetStatus()
        {
            try
            {
                if (!isOpen)
                    this.Open();

                if (isOpen)
                {
                    // Both lines are raised before the request is sent, so they are already set
                    // when the reply is read.
                    this.comToPrint.RtsEnable = true;
                    this.comToPrint.DtrEnable = true;

                    this.comToPrint.Write("\x1b\x06\x01");

                    Status();
                }
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExGetStatusException, ex, GripsNowException.ErrorCodes.PrintException);
            }
        }

        /// <summary>
        /// Reads exactly seven reply bytes in order. Each ReadByte waits up to
        /// DEFAULT_READ_TIMEOUT, so a printer that sends fewer bytes makes this throw. Bytes 1, 2
        /// and 7 are read only to consume them.
        /// </summary>
        private void Status()
        {
            int dummy;

            dummy = comToPrint.ReadByte();
            dummy = comToPrint.ReadByte();
            int byte3Status = comToPrint.ReadByte();
            int byte4Status = comToPrint.ReadByte();
            int byte5Status = comToPrint.ReadByte();
            int byte6Status = comToPrint.ReadByte();
            // Zero Code
            dummy = comToPrint.ReadByte();

            // Decoding starts only after all seven bytes are read, so the whole reply is consumed
            // before any of it is examined.
            StatusByte3(byte3Status);
            StatusByte4(byte4Status);
            StatusByte5(byte5Status);
            StatusByte6(byte6Status);
        }

        /// <summary>
        /// Tests bits by position in an 8-character binary string, where index 0 is bit 7 and index
        /// 7 is bit 0. Example: status 34 gives "00100010", so indexes 2 and 6 are set. The result
        /// is a newline plus MsgETBCommandExecuted, then a newline plus MsgCoverOpen. Zero returns
        /// an empty string at once.
        /// </summary>
        private static string StatusByte3(int status)
        {
            String retVal = String.Empty;
            if (status == 0)
                return retVal;

            // PadLeft keeps the positions fixed for small values: 6 becomes "00000110" rather than
            // "110".
            string bitsOfNumber = Convert.ToString(status, 2).PadLeft(8, '0');

            if (bitsOfNumber.Substring(6, 1) == "1")
                retVal = Environment.NewLine + Locals.MsgETBCommandExecuted;

            if (bitsOfNumber.Substring(5, 1) == "1")
                retVal = retVal + Environment.NewLine + Locals.MsgComplusionSwitchClose;

            if (bitsOfNumber.Substring(4, 1) == "1")
                retVal = retVal + Environment.NewLine + Locals.MsgPrinterOffLine;

            if (bitsOfNumber.Substring(2, 1) == "1")
                retVal = retVal + Environment.NewLine + Locals.MsgCoverOpen;

            return retVal;
        }

        /// <summary>
        /// Same bit-position scheme as StatusByte3. Indexes 5, 4, 2 and 1 select
        /// MsgMechanicalError, MsgAutoCutterError, MsgUnrecoverableError and
        /// MsgPrintHeadTemperatureHigh, and each set bit adds a newline followed by its text.
        /// </summary>
        private static string StatusByte4(int status)
        {
            String retVal = String.Empty;
            if (status == 0)
                return retVal;

            string bitsOfNumber = Convert.ToString(status, 2).PadLeft(8, '0');

            if (bitsOfNumber.Substring(5, 1) == "1")
                retVal = Environment.NewLine + Locals.MsgMechanicalError;

            if (bitsOfNumber.Substring(4, 1) == "1")
                retVal = retVal + Environment.NewLine + Locals.MsgAutoCutterError;

            if (bitsOfNumber.Substring(2, 1) == "1")
                retVal = retVal + Environment.NewLine + Locals.MsgUnrecoverableError;

            if (bitsOfNumber.Substring(1, 1) == "1")
                retVal = retVal + Environment.NewLine + Locals.MsgPrintHeadTemperatureHigh;

            return retVal;
        }

        /// <summary>
        /// Compares the whole byte rather than a bit. Only exactly 128 gives MsgBufferOverflow; 129
        /// or any other non-zero value returns an empty string.
        /// </summary>
        private static string StatusByte5(int status)
        {
            String retVal = String.Empty;
            if (status == 0)
                return retVal;

            if (status == 128)
                retVal = Locals.MsgBufferOverflow;

            return retVal;
        }

        /// <summary>
        /// Index 5 gives MsgPaperNearEnd with no leading newline, and index 4 appends a newline and
        /// MsgPaperEmpty. Example: 12 is "00001100", with both bits set, so the result is the
        /// near-end text, a newline, then the paper-empty text.
        /// </summary>
        private static string StatusByte6(int status)
        {
            String retVal = String.Empty;
            if (status == 0)
                return retVal;

            string bitsOfNumber = Convert.ToString(status, 2).PadLeft(8, '0');

            if (bitsOfNumber.Substring(5, 1) == "1")
                retVal = Locals.MsgPaperNearEnd;

            if (bitsOfNumber.Substring(4, 1) == "1")
                retVal = retVal + Environment.NewLine + Locals.MsgPaperEmpty;

            return retVal;
        }

        /// <summary>
        /// Writes page settings before the first line. Each margin is sent only when its
        /// PrinterPoperties value is above zero, as the string built by StarCommandsPageFormat. A
        /// font command is sent only for a positive FontSize; zero or a negative size sends none.
        /// </summary>
        private void UseSettings()
        {

            if (PrinterPoperties.MarginLeft > 0)
            {
                Write(StarCommandsPageFormat.SetMarginLeft(PrinterPoperties.MarginLeft));
            }
            if (PrinterPoperties.MarginRight > 0)
            {
                Write(StarCommandsPageFormat.SetMarginRight(PrinterPoperties.MarginRight));
            }
            if (PrinterPoperties.MarginBottom > 0)
            {
                Write(StarCommandsPageFormat.SetMarginBottom(PrinterPoperties.MarginBottom));
            }
			if (PrinterPoperties.FontSize > 0)
			{
				switch(PrinterPoperties.FontSize)	
				{
				   case 12:
						Write("\x1b" + "M");	//font with 12cpi
						break;
				   case 14:
						Write("\x1b" + "p");	//font with 14cpi
						break;
				   case 15:
					   	Write("\x1b" + "P");	//font with 15cpi
						break;
				   case 16:
						Write("\x1b" + ":");	//font with 16cpi
						break;
				   // Any other positive size, such as 13 or 20, gets the same ESC M sequence as
				   // 12.
				   default:
						Write("\x1b" + "M");	//font with 12cpi
						break;
				}
			}
        }

        /// <summary>
        /// Swaps markup in one line for printer strings from ReplaceChequeToken and returns the
        /// result. Only lines containing "&lt;/" get tag processing. Any other line just has the
        /// &lt;LEFT&gt; string appended, so "&lt;CENTER&gt;Hi" without a closing tag keeps its tag
        /// text. Example: when both tags are map keys, "&lt;CENTER&gt;Hi&lt;/CENTER&gt;" has both
        /// replaced and gets no &lt;LEFT&gt; string, while "Total" becomes "Total" plus the
        /// &lt;LEFT&gt; string.
        /// </summary>
        internal string ReplaceToken(string line)
        {
            string retval = line;

            Dictionary<string, string>.KeyCollection keyColl = ReplaceChequeToken.Keys;

            string replaceString = "";

            bool applyCenterText = false;
            bool applyRightText = false;

            // Handled before and apart from the "</" check, so this self-closing tag is replaced
            // even on lines with no closing tag.
            if (retval.Contains("<TEAROFF/>"))
            {
                ReplaceChequeToken.TryGetValue("<TEAROFF/>", out replaceString);
                retval = retval.Replace("<TEAROFF/>", replaceString);
            }

            if (retval.Contains("</"))
            {
                // Only tags that are keys of the map are found, and any other tag text stays in
                // the line. Keys are processed one at a time, so earlier replacements are already
                // in retval when later keys are tested.
                foreach (string key in keyColl)
                {
                    if (retval.Contains(key))
                    {
                        // TryGetValue cannot miss for a key taken from the map itself. The switch
                        // handles the tags that need more than a plain swap before the Replace
                        // below.
                        if (ReplaceChequeToken.TryGetValue(key, out replaceString))
                        {
                            switch (key)
                            {
                                case "<RIGHT>":
                                    applyRightText = true;
                                    break;
                                case "<CENTER>":
                                    applyCenterText = true;
                                    break;
                                case "<INVERSE>":
                                    // HandleInversePrinting removes both inverse tags itself. For
                                    // a short line it wraps the padded text in their mapped
                                    // strings and leaves replaceString set to the </INVERSE>
                                    // string. The Replace below then finds no <INVERSE> left, and
                                    // a later </INVERSE> key no longer matches.
                                    HandleInversePrinting(ref retval, ref replaceString);
                                    break;
								case "<IMG>":
									// The whole line is replaced with a fixed sequence, dropping
									// any text and tags it held, so the Replace below has nothing
									// to change.
									HandleImgPrinting(ref retval);
									break;
								case "</IMG>":
									break;
								case "<BC>":
                                    barcodeToPrint = true;
                                    // Strips every space from the line, then puts ESC, GS, 'a' and
                                    // char 1 in front. The flag also stops the <LEFT> string being
                                    // appended below and makes the print loop send an extra "\r"
                                    // first.
                                    retval = Convert.ToChar(27) + "" + Convert.ToChar(29) + "a" + Convert.ToChar(1) + retval.Replace(" ", "");
                                    break;
                                case "</BC>":
                                    break;
                                default:
                                    break;
                            }
                        }

                        // Replaces every occurrence of the key; if the map holds null for a key,
                        // Replace simply removes it.
                        retval = retval.Replace(key, replaceString);
                    }
                }
                // A closing-tag line with no <RIGHT>, <CENTER> or barcode is treated as
                // left-aligned and gets the <LEFT> string appended. A missing <LEFT> key leaves
                // replaceString null, which appends nothing.
                if (!applyRightText && !applyCenterText && !barcodeToPrint)
                {
                    applyRightText = true;
                    applyCenterText = true;
                    ReplaceChequeToken.TryGetValue("<LEFT>", out replaceString);
                    retval = retval + replaceString;
                }
            }
            else
            {
                // Lines without any closing tag take this path, so the <LEFT> string is their only
                // change apart from <TEAROFF/>.
                ReplaceChequeToken.TryGetValue("<LEFT>", out replaceString);
                retval = retval + replaceString;
            }
            return retval;
        }

        /// <summary>
        /// Discards the line's content entirely: only the five characters 27, 28, 'p', 1 and 0 are
        /// returned through retval.
        /// </summary>
        private static void HandleImgPrinting(ref string retval)
        {
			retval = Convert.ToChar(27) + "" + Convert.ToChar(28) + "p" + "\x01" + "\x00";
        }


        /// <summary>
        /// Centres the text between spaces to fit ChequeWidth, then wraps it in the mapped
        /// &lt;INVERSE&gt; and &lt;/INVERSE&gt; strings. A line that is already ChequeWidth
        /// characters or longer only loses its tags and gets no inverse strings.
        /// </summary>
        private static void HandleInversePrinting(ref string retval, ref string replaceString)
        {
            retval = retval.Replace("<INVERSE>", "");
            retval = retval.Replace("</INVERSE>", "");

            if (retval.Length < PrinterPoperties.ChequeWidth)
            {
                // Left padding is half the free width, rounded down. With ChequeWidth 40, "ABC"
                // gives 18 and is padded to 21; since 21 + 18 = 39, the right side also gets 18,
                // for a total of 39. "ABCD" gives 18 and is padded to 22; since 22 + 18 = 40, the
                // right side drops to 17, again for 39. Either way the padded text ends up
                // ChequeWidth - 1 characters long.
                int numberOfSpaces = (PrinterPoperties.ChequeWidth - retval.Length) / 2;
                retval = retval.PadLeft(retval.Length + numberOfSpaces);
                if (retval.Length + numberOfSpaces == PrinterPoperties.ChequeWidth)
                    numberOfSpaces--;

                if (retval.Length + numberOfSpaces > PrinterPoperties.ChequeWidth)
                    numberOfSpaces = (retval.Length + numberOfSpaces) - PrinterPoperties.ChequeWidth;

                retval = retval.PadRight(retval.Length + numberOfSpaces);

                // replaceString is a ref parameter, so after this method the caller's
                // replaceString holds the </INVERSE> string.
                ReplaceChequeToken.TryGetValue("<INVERSE>", out replaceString);
                retval = replaceString + retval;
                ReplaceChequeToken.TryGetValue("</INVERSE>", out replaceString);
                retval = retval + replaceString;

            }
        }
    }
}
