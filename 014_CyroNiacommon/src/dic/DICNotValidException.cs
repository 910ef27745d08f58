using System;

namespace CyroNia.common.dic
{
    /// <summary>
    /// Thrown when a string cannot be read as a DIC. ErrorCode says which check failed.
    /// </summary>
    [Serializable]
    public class DICNotValidException : Exception
    {
        #region Fields and properties
        private Error errorCode;
        /// <summary>
        /// Parsers report UNDEFINED alongside success. DIC.parse throws the last failing parser's
        /// code.
        /// </summary>
        public enum Error
        {
            /// <summary>
            /// unknown error
            /// </summary>
            UNDEFINED = 0,
            /// <summary>
            /// the passed String does not have the required length according to its
            /// prefix.
            /// </summary>
            INVALID_LENGTH = 1,
            /// <summary>
            /// the passed String contains undefined characters, e.g. characters (not
            /// numbers).
            /// </summary>
            INVALID_CHARACTER = 2,
            /// <summary>
            /// the passed String comprises an invalid packet type identifier (or
            /// prefix). It is not possible to derive a specific packet type.
            /// </summary>
            INVALID_PREFIX = 3,
            /// <summary>
            /// if the structure of a DIC packet has been successfully determined but
            /// contains any invalid content, e.g. invalid country code.
            /// </summary>
            INVALID_CONTENT = 4,
            /// <summary>
            /// the packet contains an unknown VAT Refund Operator (VRO).
            /// </summary>
            INVALID_VRO = 5,
            /// <summary>
            /// the clear message contains an invalid REFUND_RULE
            /// </summary>
            INVALID_REFUNDRULE = 6,
            /// <summary>
            /// the checkdigit
            /// </summary>
            INVALID_CHECKDIGIT = 7,
            
            /// <summary>
            /// the type is not allowed. Used for parsing only certain types of DICs
            /// </summary>
            TYPE_DISABLED = 8
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The message is the member name, e.g. "INVALID_LENGTH", so renaming a member changes the
        /// text callers see.
        /// </summary>
        internal DICNotValidException(Error errorCode)
            : base(errorCode.ToString())
        {
            this.errorCode = errorCode;
        }
        #endregion

        #region Methods

        #region Methods (public & internal)
        public Error ErrorCode
        {
            get { return errorCode; }
        }
        #endregion

        #endregion

    }
}
