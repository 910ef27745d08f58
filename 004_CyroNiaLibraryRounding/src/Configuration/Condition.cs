using System.Configuration;

namespace CyroNia.Library.Rounding.Configuration
{
    /// <summary>
    /// One configured condition: the form property named by Key must have Value.
    /// </summary>
    public class Condition : ConfigurationElement
    {
        [ConfigurationProperty("Key", IsRequired = true, IsKey = true)]
        public string Key
        {
            get { return (string)this["Key"]; }
            set { this["Key"] = value; }
        }

        [ConfigurationProperty("Value", IsRequired = true)]
        public string Value
        {
            get { return (string)this["Value"]; }
            set { this["Value"] = value; }
        }
    }
}
