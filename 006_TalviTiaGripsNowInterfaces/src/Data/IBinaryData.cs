/*
 * Holds a string value plus its encoding and compression, all as strings.
 */
using System;
using System.Text;
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IBinaryData
    {
        String Encoding { get; set; }
        String Compression { get; set; }
        String Value { get; set; }
    }
}
