/*
 * Encodes text given either as a string or read from a reader.
 */
using System.IO;

namespace CyroNia.common.encoding
{
    public interface ITextEncoder
    {
        string Encode(string value);
        string Encode(TextReader reader);
    }
}
