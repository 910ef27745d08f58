using System.Text;

//  This handler combines the best features from the standard libary handlers: EncoderReplacementFallback and EncoderExceptionFallback.
//  It replaces not encodable chars with a given character (like EncoderReplacementFallback).
//  If the pass in char is represented in unicode with a combination of two chars (high and low surrogates), it's possible to preserve that the combination of high/low surrogate is replaced by a single char.
//      Since we're decoding/encoding in 'one direction' only, we don't need the restore                logic in the Fallback/'FallbackBuffer' (in our specific scenario, it's a statemachine, handling a stream of chars).
//      This behaviour helps when more legacy invalid chars are present at the upper/lower surrogate area -> by combining those chars into (in the future) encodable chars, we can save a valuable char in the calling logic.
//  I.e. the new NormalizerEncoderReplacementFallback replaces combinations of high/low unicode surrogates by a single char (space). (EncoderReplacementFallback just handles per system char individually).

namespace CyroNia.common.encoding
{
    /// <summary>
    /// Holds only immutable settings. The replacing itself happens in
    /// NormalizerEncoderFallbackBuffer.
    /// </summary>
    public class NormalizerEncoderReplacementFallback : EncoderFallback
    {

        /// <summary>
        /// Calling logic should fix string length, if char decoding Fallbacks have the possibility to MODIFY (shorten) a single char into something like a '?'.
        /// </summary>
        public override int MaxCharCount => ReplacementString.Length;

        /// <summary>
        /// Fixed at construction. MaxCharCount is its length, so a replacement of "?" reports one
        /// output char per fallback.
        /// </summary>
        private readonly string replacementString;
        public string ReplacementString => replacementString;

        private readonly bool preserveNormalizedCharLength;
        public bool PreserveNormalizedCharLength => preserveNormalizedCharLength;


        /// <summary>
        /// Defaults the flag to true, so the length-preserving behaviour is on unless a caller
        /// passes false.
        /// </summary>
        public NormalizerEncoderReplacementFallback(string replacementString)
            : this(replacementString, true)
        {

        }

        public NormalizerEncoderReplacementFallback(string replacementString, bool preserveNormalizedCharLength)
        {

            this.replacementString = replacementString;
            this.preserveNormalizedCharLength = preserveNormalizedCharLength;

        }

        public override EncoderFallbackBuffer CreateFallbackBuffer()
        {

            // Each call returns a new buffer, so the per-stream state of one encoding pass never
            // carries into another. The buffer reads its replacement and flag from this instance.
            return new NormalizerEncoderFallbackBuffer(this);

        }
    }
}
