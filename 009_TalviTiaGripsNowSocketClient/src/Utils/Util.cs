/*
 * Small static helpers: UTF-8 encoding of strings, locating the assembly's folder, mapping the
 * public response-group enum onto the wire enum, and writing request and response XML to a debug
 * folder that keeps a bounded number of files. Errors are rethrown as ApplicationException with
 * the method name in the text.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.SocketClient.GMX.V1303;

namespace TalviTia.GripsNow.SocketClient.Utils
{
    public class Util
    {
        /// <summary>
        /// GetBytes writes no byte-order mark. A null string fails and is rethrown wrapped.
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            try
            {
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                Byte[] writeByte = encoding.GetBytes(str);
                return writeByte;
            }
            catch (Exception ex)
            {
                string msg = String.Format("gripsnow_SocketClientUtil.StrToByteArray: {0}", ex.Message);
                ApplicationException applicationExcp = new ApplicationException(msg, ex);
                throw applicationExcp;
            }
        }

        /// <summary>
        /// Returns the folder of the executing assembly with a trailing separator. For
        /// "C:\app\bin\Client.dll" the name "Client.dll" (10 chars) is cut from the 21-char path,
        /// giving "C:\app\bin\". DirectoryInfo is used only to split off the last path segment.
        /// </summary>
        public static string GetAssamblyDirectory()
        {
            try
            {
                string assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                DirectoryInfo assemblyDir = new DirectoryInfo(assemblyPath);
                string assemblyName = assemblyDir.Name;
                int assemblyPathLength = assemblyDir.FullName.Length - assemblyName.Length;
                return System.Reflection.Assembly.GetExecutingAssembly().Location.Substring(0, assemblyPathLength);
            }
            catch (Exception ex)
            {
                string msg = String.Format("gripsnow_SocketClientUtil.GetAssamblyDirectory: {0}", ex.Message);
                ApplicationException exc = new ApplicationException(msg, ex);
                throw exc;
            }
        }

        /// <summary>
        /// The wire knows three response groups: DailyJournal asks for the travellers
        /// (TxTravellerList), so it goes as Tourist.
        /// </summary>
        public static TransactionResponseGroupType ToResponseGroupType(TransactionResponseGroup group)
        {
            switch (group)
            {
                case TransactionResponseGroup.Full:
                    return TransactionResponseGroupType.Full;
                case TransactionResponseGroup.Overview:
                    return TransactionResponseGroupType.Overview;
                case TransactionResponseGroup.Tourist:
                case TransactionResponseGroup.DailyJournal:
                    return TransactionResponseGroupType.Tourist;
                // Any value other than the four handled ones is rejected.
                default:
                    throw new ArgumentException("Invalid Transaction Response Group type");
            }
        }

        /// <summary>
        /// Writes the XML of the Request- and/or Response-Message to the Harddrive.
        /// </summary>
        /// <param name="request">Request Object</param>
        /// <param name="response">Response Object</param>
        /// <param name="debugRequestResponsePath">relative path where xml files will be written</param>
        /// <param name="maxMsgCount">int that says how many messages you want to have available</param>
        public static void WriteResponseRequestXml(string request, string response, string operation,
                                                   string debugRequestResponsePath, int maxMsgCount)
        {
            try
            {
                string debugDirectory = debugRequestResponsePath;

                // A path containing a backslash is combined with the assembly folder, while one
                // without is used as given. For a rooted value such as "C:\logs", Path.Combine
                // returns it unchanged.
                if (debugRequestResponsePath.Contains("\\"))
                {
                    var assemblyDirectory = GetAssamblyDirectory();
                    debugDirectory = Path.Combine(assemblyDirectory, debugRequestResponsePath);
                }

                // Request and response are written in separate calls, so pruning runs after each
                // write, and the message limit counts both kinds of file together.
                if (request != null)
                {
                    WriteTheFile(debugDirectory, request, "Request.xml", operation, maxMsgCount);
                }
                if (response != null)
                {
                    WriteTheFile(debugDirectory, response, "Response.xml", operation, maxMsgCount);
                }
            }
            catch (Exception ex)
            {
                var msg = String.Format("gripsnow_SocketClientUtil.WriteResponseRequestXml: {0}", ex.Message);
                var exc = new ApplicationException(msg, ex);
                throw exc;
            }
        }

        private static void WriteTheFile(string debugDirectory, string debugXml, string requestOrResponse,
                                         string operation, int maxMessages)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(debugDirectory);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                // The name is the operation, an underscore, a timestamp and "Request.xml" or
                // "Response.xml". The hour uses hh (12-hour) with no AM/PM marker and seconds are
                // the finest unit. Two writes of the same kind and operation in the same second,
                // or twelve hours apart at the same clock time, map to one name, and the later
                // write replaces the file.
                string dateNow = DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss_");
                string debugXmlPath = Path.Combine(debugDirectory, operation + "_" + dateNow + requestOrResponse);

                // With a limit of zero no file is written, yet pruning below still runs.
                if (maxMessages > 0)
                {
                    File.WriteAllText(debugXmlPath, debugXml);
                }

                // keep only as many messages as allowed
                var directoryContent = directoryInfo.GetFiles("*.xml", SearchOption.AllDirectories);
                int directoryFileCount = directoryContent.Length;

                // Sorted oldest first by last write time, so the deletion loop removes the oldest
                // files.
                Array.Sort(directoryContent, (a, b) => a.LastWriteTime.CompareTo(b.LastWriteTime));

                // Every *.xml file in the folder tree is counted, not only this writer's. For
                // example, a limit of 5 with 7 files deletes the 2 oldest, and a limit of 0
                // deletes them all.
                int filesToDelete = directoryFileCount - maxMessages;

                if (filesToDelete > 0)
                {
                    for (int n = 0; n < filesToDelete; n++)
                    {
                        File.Delete(directoryContent[n].FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = String.Format("gripsnow_SocketClientUtil.WriteTheFile: {0}", ex.Message);
                var exc = new ApplicationException(msg, ex);
                throw exc;
            }
        }
    }
}
