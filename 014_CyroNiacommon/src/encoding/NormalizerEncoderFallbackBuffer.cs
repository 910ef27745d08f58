using System;
using System.Globalization;
using System.Text;

namespace CyroNia.common.encoding
{
    /// <summary>
    /// This is the <see cref="System.Text.EncoderFallbackBuffer"/> used by the 
    /// attached <see cref="NormalizerEncoderReplacementFallback"/> fallback or replacement 
    /// strategy.
    /// </summary>
    public class NormalizerEncoderFallbackBuffer : EncoderFallbackBuffer
    {

        /// <summary>
        /// Supplies the replacement string and the length-preserving flag.
        /// </summary>
        private NormalizerEncoderReplacementFallback encoderReplacementFallback;

        /// <summary>
        /// -1 means no fallback is active. Otherwise this holds how many characters GetNextChar has
        /// still to hand out.
        /// </summary>
        private int count = -1;
        private int index = -1;

        private String charsToReturn;
        StringBuilder newString;

        /// <summary>
        /// Initializes a new instance of the <see cref="NormalizerEncoderFallbackBuffer"/> class. 
        /// </summary>
        /// <param name="fallback">
        /// The <see cref="NormalizerEncoderReplacementFallback"/> fallback or
        /// replacement stratgy. Must not be <code>null</code>.
        /// </param>
        public NormalizerEncoderFallbackBuffer(NormalizerEncoderReplacementFallback fallback)
        {
            this.encoderReplacementFallback = fallback;
        }

        /// <summary>
        /// Returns the number of normalized characters that remain to be processed
        /// </summary>
        public override int Remaining
        {
            // When no fallback is active, count is -1 or lower, so it is reported as 0.
            get
            {
                if (count >= 0)
                    return count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// A <see cref="System.Char"/> pair (a character outside the BMP) has no decomposition, so
        /// it gets the replacement string, as such a single character does.
        /// </summary>
        /// <param name="charUnknownHigh">The high surrogate.</param>
        /// <param name="charUnknownLow">The low surrogate.</param>
        /// <param name="index">Index of the <c>Char</c>.</param>
        /// <returns>
        /// <c>False</c> while the previous replacement has not been drained yet, otherwise
        /// <c>True</c>.
        /// </returns>
        public override bool Fallback(char charUnknownHigh, char charUnknownLow, int index)
        {
            if (count >= 1)
            {
                return false;
            }
            charsToReturn = this.encoderReplacementFallback.ReplacementString;
            count = charsToReturn.Length;
            this.index = -1;
            return true;
        }

        /// <summary>
        /// This allows managed code to fallback for certain characters in a string.
        /// It typically will replace ? with a similar character, and then normalize the
        /// character as a last step.
        /// </summary>
        /// <param name="charUnknown">The character to be normalized.</param>
        /// <param name="index">The index in the character to be normalized.</param>
        /// <returns>The return value is <c>True</c> if normalization such sucessful. 
        /// Otherwise, the value is <c>false</c>.</returns>
        public override bool Fallback(char charUnknown, int index)
        {

            // Refuse while the previous replacement has not been drained yet.
            if (count >= 1)
            {
                return false;
            }

            // State is rebuilt for each unknown character. The index is reset further down, before
            // returning.
            charsToReturn = string.Empty;
            char[] chars = { charUnknown };
            String origString = new String(chars);
            newString = new StringBuilder();

            // Compatibility decomposition splits base characters from their diacritical marks
            origString = origString.Normalize(NormalizationForm.FormKD);

            // Nothing was decomposed, so use the replacement string as-is
            if (origString.Length == 1)
            {
                // For characters with no decomposition, such as CJK, the configured replacement
                // (space or empty) is emitted.
                newString.Append(this.encoderReplacementFallback.ReplacementString);
                count = newString.Length;
            }
            else
            {
                // Example: "é" decomposes under FormKD to "e" plus U+0301. The mark is skipped, so
                // "e" is emitted and count becomes 1.
                count = 0;
                for (int i = 0; i < origString.Length; i++)
                {
                    char c = origString[i];

                    UnicodeCategory cat = Char.GetUnicodeCategory(c);

                    switch (cat)
                    {
                        // These are the normalization cases we can skip
                        case UnicodeCategory.NonSpacingMark:
                        case UnicodeCategory.SpacingCombiningMark:
                        case UnicodeCategory.EnclosingMark:
                        // OtherPunctuation is dropped as well, so decomposed punctuation produces
                        // no output.
                        case UnicodeCategory.OtherPunctuation:
                            break;
                        default:
                            // keep the character and count how many normalized characters we have
                            count++;
                            newString.Append(c);
                            break;
                    }

                    // out encoder is supposed to preserve lengths, so we only want the 
                    // first one
                    if (this.encoderReplacementFallback.PreserveNormalizedCharLength)
                        break;
                }
            }

            charsToReturn = newString.ToString();
            this.index = -1;

            return true;
        }

        /// <summary>
        /// Get the next character in the fallback buffer.
        /// </summary>
        /// <returns>The next <see cref="Char"/> to fallback.</returns>
        public override char GetNextChar()
        {
            // count is decremented before the bounds check, so once the buffer is drained, every
            // further call returns '\0' and pushes count lower.
            count--;
            if (count < 0)
                return '\0';
            else
                return charsToReturn[++index];
        }

        /// <summary>
        /// Reposition the start position to the previous character (if there is one) and 
        /// keep track of the <see cref="Remaining"/> number of characters.
        /// </summary>
        /// <returns>
        /// The return value is <c>True</c> if the previous character is available. Otherwise, 
        /// the value is <c>false</c>.
        /// </returns>
        public override bool MovePrevious()
        {
            // Steps back over the character GetNextChar handed out last, so the next call returns it
            // again. Refused before the first read of a fallback (index -1) and after more than one
            // read past the end (count below -1).
            if (count >= -1 && index >= 0)
            {
                index--;
                count++;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reinitializes the fallback buffer. Useful for error recovery.
        /// </summary>
        public override void Reset()
        {
            count = -1;
            index = -1;
        }

    }
}
