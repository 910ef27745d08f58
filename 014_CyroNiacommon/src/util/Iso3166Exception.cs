/*
 * Exception type that carries a message and can optionally wrap an inner exception.
 */
namespace CyroNia.common.util
{
    public class Iso3166Exception : System.Exception
    {
        public Iso3166Exception(string msg) : base (msg) { }
        public Iso3166Exception(string msg, System.Exception e) : base (msg, e) { }
    }
}
