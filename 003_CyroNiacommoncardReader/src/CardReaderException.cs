/*
 * Defines the exception for card reader failures, built from a driver error code shown in
 * lowercase hex, or from a message with an optional cause.
 */
using System;

namespace CyroNia.common.cardReader
{
    public class CardReaderException : Exception
    {
        public CardReaderException(int errorCode)
            : base(string.Format("Error communicating with reader: {0:x}.", errorCode))
        {
        }

        public CardReaderException(string message, Exception e) : base(message, e)
        {
        }

        public CardReaderException(string message) : base(message)
        {
        }
    }
}
