using System;
using System.IO;
using System.Text;

namespace CyroNia.common.encoding
{
    /// <summary>
    /// This is the base class used for performing different text encoding.
    /// </summary>
    public abstract class TextEncoderBase : ITextEncoder
    {

        /// <summary>
        /// When overridden in a derived class, gets the encoding for the source based upon
        /// specific encoding strategy.
        /// </summary>
        /// <value>
        /// The <see cref="Encoding"/> used for the source.
        /// </value>
        protected abstract Encoding GetSourceEncoding();

        /// <summary>
        /// When overridden in a derived class, gets the encoding for the destination based upon
        /// specific encoding strategy.
        /// </summary>
        /// <value>
        /// The <see cref="Encoding"/> used for the destination.
        /// </value>
        protected abstract Encoding GetDestinationEncoding();

        /// <summary>
        /// Performs the encoding on the source.
        /// </summary>
        /// <param name="value">The value to be encoded.</param>
        /// <returns>The encoded value.</returns>
        /// <exception cref="ArgumentNullException">Value passed for encoding is null.</exception>
        /// <exception cref="TextEncodingException">An internal error has occurred during encoding.</exception>
        public string Encode(string value)
        {

            // A null value is rejected here, but an empty string is returned unchanged without any
            // encoding work.
            if (value == null)
                throw new ArgumentNullException("value");

            if (value == string.Empty)
                return value;

            StringReader reader = new StringReader(value);
            return this.Encode(reader);
        }

        /// <summary>
        /// Performs the encoding on the source.
        /// </summary>
        /// <param name="reader">The value to be encoded.</param>
        /// <returns>The encoded value.</returns>
        /// <exception cref="ArgumentNullException">Value passed for encoding is null.</exception>
        /// <exception cref="TextEncodingException">An internal error has occurred during encoding.</exception>
        public string Encode(TextReader reader)
        {

            if (reader == null)
                throw new ArgumentNullException("reader");

            // A subclass that returns no encoding gets NullReferenceException, and this happens
            // outside the try, so it is not wrapped.
            var sourceEnc = this.GetSourceEncoding();
            if (sourceEnc == null)
                throw new NullReferenceException("Source encoding is null.");

            var destEnc = this.GetDestinationEncoding();
            if (destEnc == null)
                throw new NullReferenceException("Destination encoding is null.");

            try
            {
                // The whole reader is read into memory at once, then converted from the source to
                // the destination encoding.
                byte[] sourceBytes = sourceEnc.GetBytes(reader.ReadToEnd());
                // Characters the destination cannot represent go through that encoding's fallback.
                // For NormalizerTextEncoder this is where accents are stripped.
                byte[] convertedBytes = Encoding.Convert(sourceEnc, destEnc, sourceBytes);
                return destEnc.GetString(convertedBytes);
            }
            catch (Exception ex)
            {
                // Any failure, including a fallback exception, is wrapped with both encodings so
                // the caller can tell which conversion failed.
                throw new TextEncodingException("An internal error has occurred while encoding the text.",
                     sourceEnc, destEnc, ex);
            }
        }
    }
}
