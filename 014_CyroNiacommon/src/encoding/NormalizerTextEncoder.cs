using System.Text;

namespace CyroNia.common.encoding
{
    /// <summary>
    /// This class is used to normalize a source string
    /// </summary>
    public class NormalizerTextEncoder : TextEncoderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NormalizerTextEncoder"/> class with its
        /// default behaviors.
        /// </summary>
        /// <remarks>
        ///     The property <see cref="PreserveLength"/> is defaulted to <c>false</c>.
        /// </remarks>
        public NormalizerTextEncoder()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="NormalizerTextEncoder"/> class. This property
        /// will indicate how to handle possible replacement strategy.
        /// </summary>
        /// <param name="preserveLength">
        ///     If <c>True</c>, assumes static length is desired as a result of the encoding. Hence, 
        ///     every character replacement will have a replacement character of <code>" "</code>.
        ///     If <c>False</c>, it will replace the character based upon the equivalent character
        ///     or empty string of <code>""</code>.
        /// </param>
        public NormalizerTextEncoder(bool preserveLength)
        {
            // This is read every time GetDestinationEncoding runs, so changing it later affects
            // the next Encode call.
            this.PreserveLength = preserveLength;
        }

        /// <summary>
        /// Gets or sets value indicating whether the behavior of this object should
        /// return fixed length of padded spaces on every replacement.
        /// </summary>
        /// <value>
        /// If <c>True</c>, it will have a fixed length output which is padded with spaces, else 
        /// empty strings on every replacement.
        /// </value>
        public bool PreserveLength { get; set; }

        /// <summary>
        /// Gets the encoding for the source character based upon <see cref="UTF8Encoding"/>.
        /// </summary>
        /// <value>
        /// The encoding for the source <see cref="Encoding"/>.
        /// </value>
        protected override Encoding GetSourceEncoding()
        {
            return System.Text.Encoding.UTF8;
        }

        /// <summary>
        /// Gets the destination encoding based upon specified behaviors of this class.
        /// </summary>
        /// <value>
        /// The destination <see cref="Encoding"/> encoding based upon <see cref="ASCIIEncoding"/> 
        /// which uses <see cref="NormalizerEncoderReplacementFallback"/> to handle replacement
        /// strategy.
        /// </value>
        protected override Encoding GetDestinationEncoding()
        {
            if (this.PreserveLength)
            {
                // The " " replacement keeps output the same length for characters that don't
                // decompose, and the fallback keeps only the first character of each
                // decomposition.
                return System.Text.Encoding.GetEncoding(
                    codepage: System.Text.Encoding.ASCII.CodePage,
                    encoderFallback: new NormalizerEncoderReplacementFallback(replacementString: " "),
                    decoderFallback: new System.Text.DecoderReplacementFallback()
                    );
            }
            else
            {
                // With an empty replacement, undecomposable characters disappear and every
                // non-mark character of a decomposition is kept, so the output length can change.
                return System.Text.Encoding.GetEncoding(
                    codepage: System.Text.Encoding.ASCII.CodePage,
                    encoderFallback: new NormalizerEncoderReplacementFallback(
                                            replacementString: string.Empty,
                                            preserveNormalizedCharLength: false),
                    decoderFallback: new System.Text.DecoderReplacementFallback()
                    );
            }
        }
    }
}
