/*
 * Moves results between objects, files and printers: it serializes objects to XML or binary files
 * and reads them back, writes MIME content bytes to disk, and sends printable output to a printer.
 * Each public entry point checks its arguments and starts a HighPerformanceCounter that a finally
 * block stops. It logs failures at Fatal level and rethrows them as a GripsNowException with a
 * localized message and an error code. ResultToFilesystem picks the writer from the runtime type
 * name. The printing paths first write a file, then hand it to a serial-port, thermal or Windows
 * printer, as chosen by EditableConfig. GUID-named temporary files are built under
 * GripsNowProperties.UserDocumentPath.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using log4net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Deployment.Application;
using TalviTia.GripsNow.Helper;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.Print;
using TalviTia.GripsNow.Printer;
using TalviTia.GripsNow.Printer.Star;
using TalviTia.GripsNow.UserDefinedExceptions;

namespace TalviTia.GripsNow
{
    /// <summary>
    /// Handle GripsMX results by saving file to file system or load package from file system
    /// </summary>
    public class HandleGripsMXResult
    {
        /// <summary>
        /// One logger is shared by every static method of the class; it is created once, from the
        /// declaring type found by reflection.
        /// </summary>
        private static readonly ILog logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This name contains no backslash, so WriteChequeForDebug treats it as a folder placed
        /// beside the executing assembly, not as an absolute path.
        /// </summary>
        public const string DebugChequeDirectory = "DebugCheque";

        private const int ERROR_ACCESS_DENIED = 5;
        private const int ERROR_FILE_NOT_FOUND = 2;

        #region WriteToXML, WriteToBinary, ReadFromBinary, WriteMimeObjectToFile, ReadFromXML, Create class member

        /// <summary>
        /// store serialized infomation to specific file path
        /// </summary>
        /// <param name="obj">the object to be saved as file</param>
        /// <param name="filePath">the completed file path that need to save</param>
        public static void WriteToXML(Object obj, string filePath)
        {
            // Arguments are checked before the counter starts, so a rejected call is logged and
            // thrown with the WriteToXMLException code but is never timed.
            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex, GripsNowException.ErrorCodes.WriteToXMLException);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToXMLException);
            }

            if (obj == null)
            {
                var ex = new ArgumentNullException(MethodBase.GetCurrentMethod() + ", obj == null");
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex, GripsNowException.ErrorCodes.WriteToXMLException);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToXMLException);
            }

            // The counter started here is stopped in the finally block, so the measured time
            // covers deleting, creating and serializing the file.
            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

            // The serializer is built from the runtime type of obj, not the declared Object type.
            // A reader must pass that same type to ReadFromXML to get the object back.
            XmlSerializer objXmlSerial = new XmlSerializer(obj.GetType());

            FileStream fs = null;

            try
            {
                // The existing file is deleted first because FileMode.CreateNew below throws an
                // IOException when the target already exists.
                if (File.Exists(filePath))
                    File.Delete(filePath);

                // FileShare.ReadWrite lets other handles open the file while this stream writes
                // it; ReadFromXML opens with the same sharing mode.
                fs = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite);
                objXmlSerial.Serialize(fs, obj);
            }
            catch (Exception ex)
            {
                // Only failures inside the try block are wrapped here; an exception from the
                // XmlSerializer constructor above leaves the method unwrapped.
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToXMLException);
            }
            finally
            {
                // fs is still null when the delete or the open failed, so the stream is closed
                // only if it was actually created.
                if (fs != null)
                    fs.Close();
                  hpc.StopMeasure();

            }
        }


        /// <summary>
        /// store serialized infomation to specific file path
        /// </summary>
        /// <param name="obj">the object to be saved as file</param>
        /// <param name="filePath">the completed file path that need to save</param>
        public static void WriteToBinary(Object obj, string filePath)
        {
            // Same checks and order as WriteToXML, but both failure cases use the
            // WriteToBinaryException code and the binary-specific message.
            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToBinaryException, ex, GripsNowException.ErrorCodes.WriteToBinaryException);
            }

            if (obj == null)
            {
                var ex = new ArgumentNullException(MethodBase.GetCurrentMethod() + ", mimeObject == null");
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToBinaryException, ex, GripsNowException.ErrorCodes.WriteToBinaryException);
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

            FileStream fs = null;

            try
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);

                // The file is recreated with CreateNew after the delete above, so the binary
                // output never appends to old content.
                fs = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // BinaryFormatter needs the object graph to be marked serializable; a
                // SerializationException is caught below and wrapped with the
                // WriteToBinaryException code.
                binaryFormatter.Serialize(fs, obj);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToBinaryException, ex, GripsNowException.ErrorCodes.WriteToBinaryException);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                hpc.StopMeasure();
            }
        }


        /// <summary>
        /// read information from file of specific file path
        /// </summary>
        /// <param name="filePath">file path to read</param>
        /// <returns>the deserialized object</returns>
        public static object ReadFromBinary(string filePath)
        {
            // An empty or null path is rejected before any file access and reported with the
            // ReadFromBinaryException code.
            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExReadFromBinaryException, ex, GripsNowException.ErrorCodes.ReadFromBinaryException);
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

            FileStream fs = null;

            try
            {
                // This constructor requests read and write access, so the file must exist and be
                // writable. A missing file raises FileNotFoundException, which is wrapped below.
                fs = new FileStream(filePath, FileMode.Open);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The result is returned from inside the try block; the finally block still closes
                // the stream and stops the counter before the caller receives the object, which it
                // must cast itself.
                return binaryFormatter.Deserialize(fs);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExReadFromBinaryException, ex, GripsNowException.ErrorCodes.ReadFromBinaryException);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                hpc.StopMeasure();
            }
        }


        /// <summary>
        /// Store MIME object to FileSystem
        /// <remarks>add MIME object to file in FileSystem, support any MIME type in general</remarks>
        /// </summary>
        /// <param name="mimeObject">MIME object (should be a instance of IMimeObject)</param>
        /// <param name="filePath">Destination Path as String</param>
        public static void WriteMimeObjectToFile(IMimeObject mimeObject, string filePath)
        {
            // Both argument failures carry the WriteToFileException code, which the catch block
            // below also uses for I/O errors.
            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToFileException);
            }

            if (mimeObject == null)
            {
                var ex = new ArgumentNullException(MethodBase.GetCurrentMethod() + ", mimeObject == null");
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToFileException);
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());
            
            // An extension is appended only when the whole path contains no dot. For example,
            // "C:\out\cheque" with MimeType "application/pdf" splits into "application" and "pdf"
            // and becomes "C:\out\cheque.pdf". A MIME type without a slash, such as "pdf", is used
            // whole. A dot in a folder name, as in "C:\v1.2\cheque", counts as an extension, so
            // nothing is appended.
            if (filePath.Split('.').Length <= 1) 
            {
                var extension = mimeObject.MimeType.Split('/');
                filePath += extension.Length > 1 ? "." + extension[1] : "." + extension[0];
            }
            
            try
            {
                // WriteAllBytes overwrites an existing file, so this overload needs no separate
                // delete step.
                File.WriteAllBytes(filePath, mimeObject.Content);
                // The debug copy is written only after the main file succeeds. If the copy fails,
                // the caller still gets a GripsNowException even though the main file is already
                // on disk.
                if (SocketSettings.SaveRenderedCheque)
                {
                    WriteChequeForDebug(mimeObject);
                }
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToFileException);
            }
            finally
            {
                hpc.StopMeasure();
            }
        }

        /// <summary>
        /// Writes a second copy of the MIME content into the debug folder, named by a timestamp,
        /// when SocketSettings.SaveRenderedCheque is on.
        /// </summary>
        private static void WriteChequeForDebug(IMimeObject mimeObject)
        {
            var debugChequePath = DebugChequeDirectory;
            // The constant holds no backslash, so the debug folder is resolved against the
            // assembly directory; an absolute value would be used as it stands.
            if (!DebugChequeDirectory.Contains(@"\"))
            {
                var gripsNowDir = GetAssamblyDirectory();
                debugChequePath = Path.Combine(gripsNowDir, DebugChequeDirectory);
            }
            
            // The name has one-second resolution, so two cheques saved within the same second
            // write to the same file name and the later one replaces the earlier.
            var fileName = DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss");
            if (debugChequePath != null)
            {
                // The folder is created on first use, so callers need not prepare it.
                var dir = new DirectoryInfo(debugChequePath);

                if (!dir.Exists)
                {
                    dir.Create();
                }

                // A file name is appended only for text/plain and application/pdf, with the
                // matching .txt or .pdf extension.
                if (mimeObject.MimeType == "text/plain")
                {
                    debugChequePath += Path.DirectorySeparatorChar + fileName + ".txt";
                }
                else if (mimeObject.MimeType == "application/pdf")
                {
                    debugChequePath += Path.DirectorySeparatorChar + fileName + ".pdf";
                }

                File.WriteAllBytes(debugChequePath, mimeObject.Content);
            }
        }

        /// <summary>
        /// Returns the folder of the executing assembly with its trailing separator, found by
        /// cutting the file name off the assembly Location.
        /// </summary>
        private static string GetAssamblyDirectory()
        {
            try
            {
                var assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                if (assemblyPath != null)
                {
                    var fi = new DirectoryInfo(assemblyPath);
                    var name = fi.Name;
                    // For example, with Location "C:\App\GripsNow.dll", FullName has 19 characters
                    // and Name has 12. The first 7 characters are kept, giving "C:\App\".
                    var pathLength = fi.FullName.Length - name.Length;
                    return System.Reflection.Assembly.GetExecutingAssembly().Location.Substring(0, pathLength);
                }
                return null;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message is prefixed with the
                // method name; WriteChequeForDebug's callers wrap it in their own catch blocks.
                var msg = string.Format("gripsnow_Runtime.GetAssamblyDirectory: {0}", ex.Message);
                var e = new Exception(msg, ex);
                throw e;
            }
        }

        /// <summary>
        /// Store MIME object to FileSystem
        /// <remarks>add MIME object to file in FileSystem, support any MIME type in general</remarks>
        /// </summary>
        /// <param name="mimeObject">MIME object (should be a instance of IMimeObject), filename is created from guid and extension</param>
        public static void WriteMimeObjectToFile(IMimeObject mimeObject)
        {
            // This overload chooses its own GUID-named path, so only the MIME object is checked.
            if (mimeObject == null)
            {
                var ex = new ArgumentNullException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToFileException);
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());
            // The path is built before the try block, so an exception from CreateFilePath is not
            // wrapped in a GripsNowException.
            var path = CreateFilePath(mimeObject);

            try
            {
                if (File.Exists(path))
                    File.Delete(path);

                // The generated name always ends in an extension, so it is written as it is, with
                // no extension handling.
                File.WriteAllBytes(path, mimeObject.Content);
                if (SocketSettings.SaveRenderedCheque)
                {
                    WriteChequeForDebug(mimeObject);
                }
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExWriteToFileException, ex, GripsNowException.ErrorCodes.WriteToFileException);
            }
            finally
            {
                hpc.StopMeasure();
            }
        }

        /// <summary>
        /// Deserialize an object of the given type from an XML file
        /// </summary>
        /// <param name="type">outer layer of variable type</param>
        /// <param name="filePath">file path of the file</param>
        /// <returns>the deserialized object</returns>
        public static Object ReadFromXML(Type type, string filePath)
        {
            // Same path check as the writers, with the ReadFromXMLException code, followed by a
            // check that a target type was given.
            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExReadFromXMLException, ex, GripsNowException.ErrorCodes.ReadFromXMLException);
            }

            if (type == null)
            {
                var ex = new ArgumentNullException(MethodBase.GetCurrentMethod() + " type == null");
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExReadFromXMLException, ex, GripsNowException.ErrorCodes.ReadFromXMLException);
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

            // The type must match the root type the file was written with. Otherwise Deserialize
            // raises an InvalidOperationException, which is wrapped below.
            XmlSerializer objXmlSerial = new XmlSerializer(type);

            FileStream fs = null;

            try
            {
                // Read access with FileShare.ReadWrite lets this open a file that another handle,
                // such as WriteToXML's, still holds for writing.
                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // The result returns from inside the try block; the finally block closes the
                // stream and stops the counter first.
                return objXmlSerial.Deserialize(fs);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExReadFromXMLException, ex, GripsNowException.ErrorCodes.ReadFromXMLException);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                  hpc.StopMeasure();

            }
        }

        #endregion

        #region ResultToFilesystem

        /// <summary>
        /// Store transaction to desired file specific file path
        /// <remarks>support MimeObject, GlobalConfiguration and TredTable</remarks>
        /// </summary>
        /// <param name="toSave">transaction object which is able to be serialized</param>
        /// <param name="path">save path as string</param>
        public static void ResultToFilesystem(Object toSave, string path)
        {
            // Unlike the other methods, these null checks throw a bare ArgumentNullException and
            // do not log. An empty path passes here; the chosen writer rejects it, and its
            // GripsNowException is wrapped once more below.
            if (toSave == null)
                throw new ArgumentNullException("toSave");

            if (path == null)
                throw new ArgumentNullException("path");

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

            try
            {
                // The dispatch uses the simple type name, not the full name. Any class called
                // "MimeObject" takes the first branch and must implement IMimeObject, or the cast
                // throws. A subclass with another name falls to the default branch.
                switch (toSave.GetType().Name)
                {

                    case "MimeObject":
                        // MIME content is written as raw bytes whatever TestMode says.
                        WriteMimeObjectToFile((IMimeObject)toSave, path);
                        Logging.LogMessage(logger, Logging.LogClass.Debug, Locals.MsgWriteMimeObjectToFileSuccess);
                        break;
                    // These four type names are serialized as XML in test mode and as binary
                    // otherwise. To read a file back, the caller must pick ReadFromXML or
                    // ReadFromBinary under the same TestMode setting.
                    case "GlobalConfiguration":
                    case "DeskConfiguration":
                    case "TredTable":
                    case "GripsMXResponseElement":
                        // For testing purpose serializiation is saved in an XML format.
                        // Otherwise the serialization is done in binary format.
                        if (GripsNowProperties.TestMode)
                            WriteToXML(toSave, path);
                        else
                            WriteToBinary(toSave, path);

                        Logging.LogMessage(logger, Logging.LogClass.Debug, Locals.MsgWriteGlobalDeskConfigurationToFileSuccess);

                        break;
                    default:
                        // Every other type is written as XML, and no success message is logged for
                        // it.
                        WriteToXML(toSave, path);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A GripsNowException from an inner writer is wrapped again, so the first error
                // sits two levels down in InnerException.
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToFilesystemObject, ex, GripsNowException.ErrorCodes.WriteToFileException);
            }
            finally
            {
                hpc.StopMeasure();
            }
        }

        #endregion

        #region ResultToPrinter, ResultToGDITest

        #region print file

        /// <summary>
        /// Print file on standard printer
        /// </summary>
        /// <param name="filePath">file path as string</param>
        public static void ResultToPrinter(string filePath, string fileName, FileVerbs verb)
        {
            // filePath is the folder here and fileName the file inside it; both are joined before
            // printing.
            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }

            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod() + ", type == null");
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

            try
            {
                // For example, "C:\Docs" and "bill.pdf" give "C:\Docs\bill.pdf". A rooted fileName
                // replaces the folder entirely, and a null fileName makes Path.Combine throw; that
                // is wrapped below.
                filePath = System.IO.Path.Combine(filePath, fileName);
                SendToPrinterWorker(filePath, verb);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }
            finally
            {
                hpc.StopMeasure();

            }
        }

        /// <summary>
        /// Print file on standard printer
        /// </summary>
        /// <param name="filePath">file path as string</param>
        public static void ResultToPrinter(string filePath, FileVerbs verb)
        {
            // This overload takes the full document path and passes it on unchanged.
            if (string.IsNullOrEmpty(filePath))
            {
                var ex = new ArgumentException(MethodBase.GetCurrentMethod().ToString());
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

            try
            {
                // SendToPrinterWorker already wraps its errors, so a failure reaches the caller as
                // a GripsNowException nested inside another.
                SendToPrinterWorker(filePath, verb);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }
            finally
            {
                hpc.StopMeasure();
            }
        }

        /// <summary>
        /// Print cheque on the configured thermal or windows printer
        /// </summary>
        /// <param name="cheque">cheque to be printed</param>
        public static void ResultToTPrinter(ICheque cheque)
        {
            // A null cheque is not checked here; WriteToXML rejects it, and that exception is
            // wrapped again by the catch block below.
            try
            {
                // The cheque is written as XML to one fixed temp file that every call overwrites;
                // the thermal printer component reads the data from that path.
                HandleGripsMXResult.WriteToXML(cheque, GripsNowProperties.TPrinterTempFilePath);

                ThermalPrinter.TPrinter t_printer = new ThermalPrinter.TPrinter();
                string printerDriverPath, printerLayoutPath;
                // The layout lookup runs before the port and printer-name checks, so an unknown
                // printer type fails here even when a port is configured.
                GetLayoutFilePath(out printerDriverPath, out printerLayoutPath);

                var port = EditableConfig.Printer.PortName;

                // A configured serial port takes precedence: when both a port and a printer name
                // are set, the cheque goes to the port.
                if (EditableConfig.IsConfigValid && !string.IsNullOrEmpty(port))
                {
                    Logging.LogMessage(logger, Logging.LogClass.Info, "Printing on: " + port);
                    Logging.LogMessage(logger, Logging.LogClass.Info, "Layout: " + printerLayoutPath);
                    Logging.LogMessage(logger, Logging.LogClass.Info, "Driver: " + printerDriverPath);
                    Logging.LogMessage(logger, Logging.LogClass.Debug, "Data: " + GripsNowProperties.TPrinterTempFilePath);
                    
                    // The data file, layout, driver and all serial settings (baud rate, parity,
                    // data bits, stop bits) come from configuration and are passed on unchanged.
                    t_printer.PortPrintingConfig(
                      GripsNowProperties.TPrinterTempFilePath,
                      printerLayoutPath,
                      printerDriverPath,
                      port,
                      EditableConfig.Printer.BaudRate,
                      EditableConfig.Printer.Parity,
                      EditableConfig.Printer.DataBits,
                      EditableConfig.Printer.StopBits
                      );
                    Logging.LogMessage(logger, Logging.LogClass.Info, "Printed");
                    
                }
                else if (EditableConfig.IsConfigValid && !string.IsNullOrEmpty(EditableConfig.Printer.PrinterName))
                {
                    // The printer name is resolved through GetConfiguredPrinterName, so the
                    // default-printer entry maps to the system default printer.
                    t_printer.PrintToWindowsPrinter(
                        GripsNowProperties.TPrinterTempFilePath,
                        printerLayoutPath,
                        printerDriverPath,
                        GetConfiguredPrinterName()
                    );
                }
                else
                {
                    // With no valid configuration, or with neither a port nor a printer name,
                    // printing stops with this exception, which the catch block wraps.
                    throw new ConfigfileDoesNotExistsException();
                }

                t_printer = null;
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }
        }

        /// <summary>
        /// Looks up the Epson layout: first under the user document path if one is set, then in the
        /// ClickOnce data directory if the app is network-deployed. Otherwise the relative path
        /// "Printing_Layouts\ThermalEpson\layout.xslt" is returned and resolved against the current
        /// working directory.
        /// </summary>
        public static string GetEpsonLayoutPath()
        {
            var relative_printerLayoutPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing_Layouts", "ThermalEpson"), "layout.xslt");
            if (GripsNowProperties.UserDocumentPathSet)
            {
                return System.IO.Path.Combine(GripsNowProperties.UserDocumentPath, relative_printerLayoutPath);
            }

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                return System.IO.Path.Combine(ApplicationDeployment.CurrentDeployment.DataDirectory, relative_printerLayoutPath);
            }

            return relative_printerLayoutPath;
        }

        /// <summary>
        /// Same lookup order as GetEpsonLayoutPath, applied to the "Printing_Layouts\ThermalStar"
        /// folder.
        /// </summary>
        public static string GetStarLayoutPath()
        {
            var relative_printerLayoutPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing_Layouts", "ThermalStar"), "layout.xslt");
            if (GripsNowProperties.UserDocumentPathSet)
            {
                return System.IO.Path.Combine(GripsNowProperties.UserDocumentPath, relative_printerLayoutPath);
            }

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                return System.IO.Path.Combine(ApplicationDeployment.CurrentDeployment.DataDirectory, relative_printerLayoutPath);
            }

            return relative_printerLayoutPath;
        }

        /// <summary>
        /// Picks the driver and layout XSLT files for the configured printer type. Driver paths are
        /// always relative. Only the two thermal layouts go through the user-document and
        /// deployment lookup; GDI and PCL layouts stay relative.
        /// </summary>
        public static void GetLayoutFilePath(out string printerDriverPath, out string printerLayoutPath)
        {
            if (EditableConfig.Printer.PrinterType == PrinterType.GDI)
            {
                printerDriverPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing", "GDI"), "printer_driver.xslt");
                printerLayoutPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing_Layouts", "GDI"), "layout.xslt");
                return;
            }
            if (EditableConfig.Printer.PrinterType == PrinterType.PCL)
            {
                printerDriverPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing", "PCL"), "printer_driver.xslt");
                printerLayoutPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing_Layouts", "PCL"), "layout.xslt");
                return;
            }
            if (EditableConfig.Printer.PrinterType == PrinterType.THERMALEPSON)
            {
                printerDriverPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing", "ThermalEpson"), "printer_driver.xslt");
                printerLayoutPath = GetEpsonLayoutPath();
                return;
            }
            if (EditableConfig.Printer.PrinterType == PrinterType.THERMALSTAR)
            {
                printerDriverPath = System.IO.Path.Combine(System.IO.Path.Combine("Printing", "ThermalStar"), "printer_driver.xslt");
                printerLayoutPath = GetStarLayoutPath();
                return;
            }
            // A printer type outside the four handled here ends in this exception; the out
            // parameters are never assigned in that case.
            throw new ConfigfileDoesNotExistsException();
        }

        /// <summary>
        /// Print MIME object on standard printer
        /// <remarks>Only Store MIME Object to file system once, as long as the file exists in the file system, it will never be stored again</remarks>
        /// </summary>
        /// <param name="mimeObject">MIME object to be printed, extensionname is identified by the MIME type</param>
        public static void ResultToPrinter(IMimeObject mimeObject, FileVerbs verb)
        {
            // A null MIME object is logged and thrown as the bare ArgumentNullException, not
            // wrapped in a GripsNowException.
            if (mimeObject == null)
            {
                var ex = new ArgumentNullException(MethodBase.GetCurrentMethod() + ", mimeObject == null");
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw ex;
            }

            HighPerformanceCounter hpc = new HighPerformanceCounter(MethodBase.GetCurrentMethod());
            // Starting with an empty string lets the finally block test the path even when
            // CreateFilePath failed; File.Exists returns false for an empty string.
            string path = string.Empty;

            try
            {
                
                // The generated GUID name already carries a dot, so WriteMimeObjectToFile appends
                // no further extension to it.
                path = CreateFilePath(mimeObject);
                WriteMimeObjectToFile(mimeObject, path);


                // As in ResultToTPrinter, a configured port wins over a printer name; on a port,
                // the written file is sent to a Star TSP600.
                if (EditableConfig.IsConfigValid && !string.IsNullOrEmpty(EditableConfig.Printer.PortName))
                {
                    try
                    {
                        var starPrinter = new TalviTia.GripsNow.Printer.Star.TSP600(EditableConfig.Printer.PortName);
                        starPrinter.Print(path);
                    }
                    catch (Exception ex)
                    {
                        // Port errors get a fixed English message here and are wrapped again by
                        // the outer catch block, so the root cause is two levels deep.
                        throw new Exception("The printer is not accessible.", ex);
                    }
                }
                else if (EditableConfig.IsConfigValid && !string.IsNullOrEmpty(EditableConfig.Printer.PrinterName))
                {
                    // Without a port, the file goes through the PDF component to the named Windows
                    // printer.
                    SendToPrinterWorker(path, verb);
                }
                else
                {
                    throw new ConfigfileDoesNotExistsException();
                }

            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }
            finally
            {
                // The temporary file is removed whether printing succeeded or failed, so nothing
                // is left under the user document path.
                if (System.IO.File.Exists(path))
                    System.IO.File.Delete(path);

                hpc.StopMeasure();
            }
        }


        /// <summary>
        /// send file to printer
        /// </summary>
        /// <param name="filePath">the path of the document to be printed</param>
        /// <param name="verb">the Verb indicating the type of operation to undertake</param>
        private static void SendToPrinterWorker(string filePath, FileVerbs verb)
        {
            // Prints or opens a document through a PDF component chosen from configuration, and
            // wraps any failure in a GripsNowException.
            IPrinterPdf printer;

            try
            {
                // Adobe Reader is used only when the configured value equals the AdobeReader enum
                // name exactly; a null, empty or any other value selects Foxit.
                if (!string.IsNullOrEmpty(EditableConfig.Printer.PdfComponent) &&
                    EditableConfig.Printer.PdfComponent.Equals(PdfComponentType.AdobeReader.ToString()))
                {
                    printer = new PrinterAcrobat("");

                    // Acrobat must be version 7 or later, and its protected mode must be turned
                    // off; either failure stops before the component connects.
                    if (!printer.MinimumVersionInstalled(7m))
                        throw new ApplicationException(Locals.ExPrinterAcrobatVersionError);

                    if (!printer.RemoveReaderXProtectedMode())
                        throw new ApplicationException(Locals.MsgAdobeReaderProtectedModeAbortPrint);
                }
                else //Default implementation
                    printer = new PrinterFoxit32();

                // Connect must succeed before either printing or opening a document.
                printer.Connect();

                // Only the Print verb prints to the configured printer and then calls Cleanup; any
                // other verb opens the document and does not call Cleanup.
                if (verb == FileVerbs.Print)
                {
                    printer.PrintDocument(filePath, GetConfiguredPrinterName());
                    printer.Cleanup();
                    printer = null;
                }
                else
                    printer.OpenDocument(filePath);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExSendToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }
        }

        /// <summary>
        /// Gets the configured printer name; when the configuration names the default-printer entry,
        /// gets the name of the system's default printer instead.
        /// </summary>
        /// <returns>The default printer named</returns>
        private static String GetConfiguredPrinterName()
        {
            // Configuration can name a placeholder default-printer entry; when PrinterName equals
            // it, the system default printer's name is used instead.
            String printerName = EditableConfig.Printer.PrinterName;
            if (EditableConfig.Printer.DefaultPrinter.Equals(EditableConfig.Printer.PrinterName))
            {
                // GetDefaultPrinter can give an empty string or null, and that value is passed on
                // to the printing call unchanged.
                printerName = HandleGripsMXResult.GetDefaultPrinter();
            }
            return printerName;
        }

        /// <summary>
        /// Method work with acrobatReader but not with foxit because of the fact, that there is no command line
        /// parameter for foxit to print.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="verb"></param>
        [Obsolete("this uses AcrobatReader CommandLine args; use SendToPrinterWorker instead")]
        private static void SendToPrinterWorker2(string filePath, FileVerbs verb)
        {
            // Starts the document with the shell, using the verb from GetPrinterVerb, and waits
            // for the started process to finish.
            try
            {
                using (var pdfProc = new Process())
                {
                    // For printing, the current default printer is saved and the configured
                    // printer becomes the default; RestoreOldDefaultPrinter below switches it
                    // back.
                    if (verb == FileVerbs.Print)
                        GetPrinterStatus.SaveOldAndSetNewDefaultPrinter(EditableConfig.Printer.PrinterName);

                    GetPrinterStatus.GetPrinterStat(EditableConfig.Printer.PrinterName);

                    // The document path itself is the file to start, so the shell launches the
                    // application registered for that file type and verb.
                    pdfProc.StartInfo.FileName = filePath;
                    pdfProc.StartInfo.Verb = GetPrinterVerb(verb);
                    pdfProc.StartInfo.CreateNoWindow = true;
                    pdfProc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    pdfProc.Start();

                    try
                    {
                        // HasExited throws InvalidOperationException when Start attached no
                        // process, for example when the shell passes the document to an instance
                        // that is already running; the catch block ignores it.
                        if (!pdfProc.HasExited)
                            pdfProc.WaitForExit();
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }

                // The saved default printer is restored after the process ends; this line runs for
                // the Open verb as well.
                GetPrinterStatus.RestoreOldDefaultPrinter();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExSendToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExSendToPrinterException, ex, GripsNowException.ErrorCodes.ResultToPrinterException);
            }
        }

        /// <summary>
        /// render file for eco printer special purpose
        /// </summary>
        /// <param name="input">file path of cheque created with same type defined as serialization of class TredTabler</param>
        /// <param name="output">destination file path of the to fisa printable file</param>
        public static void ResultToRenderTSP600(String input, String output)
        {

            // Both paths must be non-null; the message for each exception comes from the
            // localization resources.
            if (input == null)
                throw new ArgumentNullException(Locals.ExResultToRenderTSP600input);

            if (output == null)
                throw new ArgumentNullException(Locals.ExResultToRenderTSP600output);

            StreamReader sr = null;
            StreamWriter sw = null;

            try
            {
                sr = new StreamReader(input);
                // CreateText replaces an existing output file and writes UTF-8 text.
                sw = System.IO.File.CreateText(output);

                TSP600 tsp = new TSP600();

                while (!sr.EndOfStream)
                {
                    // Each input line goes through ReplaceToken, which can set BarcodeToPrint for
                    // that line.
                    string line = tsp.ReplaceToken(sr.ReadLine());

                    // A flagged line is written with a leading carriage return, and then the flag
                    // is cleared, so only that one line gets the extra "\r".
                    if (tsp.BarcodeToPrint)
                        sw.Write("\r");
                    sw.WriteLine(line);
                    if (tsp.BarcodeToPrint)
                        tsp.BarcodeToPrint = false;
                }
            }
            catch (Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                throw new GripsNowException(Locals.ExResultToRenderTSP600, ex, GripsNowException.ErrorCodes.ResultToRenderTSP600Exception);
            }
            finally
            {
                if (sr != null)
                    sr.Close();

                // The writer is flushed and closed in the finally block, so the text already
                // buffered reaches the output file even if a later line fails.
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// create a valid file path with guid as file name
        /// </summary>
        /// <param name="mimeObject">MIME object to be printed, extensionname is identified by the MIME type</param>
        /// <returns>the absolut path the filename</returns>
        private static string CreateFilePath(IMimeObject mimeObject)
        {
            // Builds a new GUID-named path under the user document path. Only text/plain and
            // application/pdf get their usual extensions; any other MIME type uses the part before
            // its first slash as the extension.
            var path = GripsNowProperties.UserDocumentPath;
            var extension = mimeObject.MimeType.Split('/');
            
            if (mimeObject.MimeType.Equals("text/plain"))
            {
                path = System.IO.Path.Combine(path, Guid.NewGuid() + ".txt");
            }
            else if (mimeObject.MimeType.Equals("application/pdf"))
            {
                path = System.IO.Path.Combine(path, Guid.NewGuid() + ".pdf");
            }
            else
            {
                path = System.IO.Path.Combine(path, Guid.NewGuid() + "." + extension[0]);
            }
            
            return path;

        }

        /// <summary>
        /// create a valid file path with guid as file name
        /// </summary>
        /// <param name="extension">extension of the file name</param>
        /// <returns>the absolut path the filename</returns>
        internal static string CreateFilePath(string extension)
        {
            // The extension is given without a leading dot: "pdf" gives "<guid>.pdf", while ".pdf"
            // would give a double dot.
            var path = GripsNowProperties.UserDocumentPath;
            
            return System.IO.Path.Combine(path, Guid.NewGuid() + "." + extension);
        }

        /// <summary>
        /// Get the verb corresponding to container enum
        /// </summary>
        /// <param name="verb">enum to declare FileVerbs</param>
        /// <returns>String of corressponding verb</returns>
        private static string GetPrinterVerb(FileVerbs verb)
        {
            // Maps the enum to the shell verb string; an unhandled value logs an error and returns
            // an empty string.
            var newVerb = string.Empty;

            switch (verb)
            {
                case FileVerbs.Open:
                    newVerb = "open";
                    break;
                case FileVerbs.Print:
                    newVerb = "print";
                    break;
                default:
                    Logging.LogMessage(logger, Logging.LogClass.Error, Locals.ErrInvalidPrinterVerb);
                    break;
            }

            return newVerb;
        }
        #endregion

        /// <summary>
        /// A new PrinterSettings refers to the system default printer. The method returns its name,
        /// an empty string when that name is empty, or null when PrinterSettings throws, since the
        /// exception is swallowed.
        /// </summary>
        public static string GetDefaultPrinter()
        {
            try
            {
                System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
                if (!string.IsNullOrEmpty(settings.PrinterName))
                {
                    return settings.PrinterName;
                }
                return string.Empty;
            }
            catch
            {
            }
            return null;


        }
        #endregion
    }
}
