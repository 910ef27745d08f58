/*
 * An exception that carries a numeric STC error code from 1 to 4 and an optional cause. ToString
 * turns the code into a fixed message.
 */
using System;

namespace CyroNia.common.stc
{
    [Serializable]
    public class STCNotValidException : Exception
    {
        public const int INVALID_CONTENT = 4;
        public const int INVALID_LENGTH = 3;
        public const int MISSING_ARGUMENT = 1;
        public const int UNFORMAT_FAILED = 2;
        /// <summary>
        /// The cause is held only here and shown by ToString; the base Exception constructor
        /// receives neither a message nor this cause.
        /// </summary>
        private readonly Exception cause;
        private readonly int nErrorCode;

        public STCNotValidException(int nErrorCode)
        {
            this.nErrorCode = nErrorCode;
        }

        public STCNotValidException(int nErrorCode, Exception cause)
        {
            this.nErrorCode = nErrorCode;
            this.cause = cause;
        }

        public virtual int ErrorCode
        {
            get
            {
                return nErrorCode;
            }
        }

        public override String ToString()
        {
            String sCause = "";
            if (cause != null)
            {
                // The cause is appended in parentheses, so code 3 with a cause e gives "invalid
                // length (" + e + ")".
                sCause = " (" + cause + ")";
            }
            switch (ErrorCode)
            {
            case MISSING_ARGUMENT:
                return "argument missing (null or empty string passed)" + sCause;
            case UNFORMAT_FAILED:
                return "failed to unformat STC" + sCause;
            case INVALID_LENGTH:
                return "invalid length" + sCause;
            case INVALID_CONTENT:
                return "invalid content" + sCause;
            default:
                // Codes outside 1-4, such as 7, give "unknown error code 7".
                return "unknown error code " + ErrorCode + sCause;
            }
        }
    }
}
