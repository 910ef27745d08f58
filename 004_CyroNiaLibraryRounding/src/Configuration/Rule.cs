/*
 * Configuration element for one conditional rule. It has a required Id, a Conditions collection
 * whose key/value pairs decide when the rule applies, and the RoundingRule used when it does.
 */
using System.Configuration;

namespace CyroNia.Library.Rounding.Configuration
{
    public class Rule : ConfigurationElement
    {
        [ConfigurationProperty("Conditions", IsRequired = true)]
        public Conditions Conditions
        {
            get { return (Conditions)this["Conditions"]; }
            set { this["Conditions"] = value; }
        }

        [ConfigurationProperty("RoundingRule", IsRequired = true)]
        public RoundingRule RoundingRule
        {
            get { return (RoundingRule)this["RoundingRule"]; }
            set { this["RoundingRule"] = value; }
        }

        [ConfigurationProperty("Id", IsRequired = true)]
        public string Id
        {
            get { return (string)this["Id"]; }
            set { this["Id"] = value; }
        }
    }
}
