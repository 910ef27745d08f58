using System;
using System.Text;

namespace CyroNia.common.encoding
{
    /// <summary>
    /// This exception is thrown when there is an encoding error. A potential error is when
    /// source or destination encoding mismatch.
    /// </summary>
    public sealed class TextEncodingException : ApplicationException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TextEncodingException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="source">The source encoding.</param>
        /// <param name="destination">The destination encoding.</param>
        public TextEncodingException(string message, Encoding source, Encoding destination)
            : this(message, source, destination, (Exception)null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextEncodingException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="source">The source encoding.</param>
        /// <param name="destination">The destination encoding.</param>
        /// <param name="innerException">The inner exception.</param>
        public TextEncodingException(string message, Encoding source, Encoding destination, Exception innerException)
            : base(message, innerException)
        {
            // Either encoding may be null, because the three-argument constructor passes them
            // through without checks.
            Source = source;
            Destination = destination;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the source encoding.
        /// </summary>
        /// <value>The source encoding.</value>
        public new Encoding Source { get; private set; }

        /// <summary>
        /// Gets the destination encoding.
        /// </summary>
        /// <value>The destination encoding.</value>
        public Encoding Destination { get; private set; }

        #endregion
    }
}
