using System.IO;
using System.Security.Permissions;

namespace TalviTia.GripsNow.Printer
{
    /// <summary>
    /// Interface for printer Pdf
    /// </summary>
    public interface IPrinterPdf
    {
        /// <summary>
        /// Connects and return connected status
        /// </summary>
        /// <returns></returns>
        bool Connect();

        /// <summary>
        /// Prints a document
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="printerName">pDF selected printer</param>
        /// <returns>true-if succeded,false- cancelled operation or exception</returns>
        bool PrintDocument(string fileName, string printerName);

        /// <summary>
        /// Opens the document
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>True- if succeed</returns>
        bool OpenDocument(string fileName);

        /// <summary>
        /// Returns true if it pass foxit version
        /// </summary>
        /// <param name="minimumVersion">version</param>
        /// <returns></returns>
        bool MinimumVersionInstalled(decimal minimumVersion);

        /// <summary>
        /// Remove protected mode
        /// </summary>
        /// <returns>true- if sucess</returns>
        bool RemoveReaderXProtectedMode();

        /// <summary>
        /// Queries for limited permission
        /// </summary>
        /// <returns>True,if limited</returns>
        bool UserHasLimitedPermission();

        /// <summary>
        /// Clean up objects
        /// </summary>
        void Cleanup();

    }
}
