using System;
using System.Text;
namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// A rendered cheque document. Content holds raw bytes, and MimeType tells how to display them.
    /// </summary>
    public interface IMimeObject
    {
        /// <summary>
        /// The binary content of the rendered object
        /// </summary>
        byte[] Content { get; set; }

        /// <summary>
        /// The encoding
        /// </summary>
        String Encoding { get; set; }

        /// <summary>
        /// The mime type
        /// </summary>
        String MimeType { get; set; }

        /// <summary>
        /// The numeric doc id
        /// </summary>
        String NumericDocIdentifier { get; set; }

        /// <summary>
        /// The transaction ID
        /// </summary>
        long TransactionID { get; set; }
    }
}
