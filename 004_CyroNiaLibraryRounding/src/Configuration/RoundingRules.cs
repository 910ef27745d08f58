/*
 * Configuration element types for the rule set. Rules reads `<Rule>` children keyed by Id.
 * RoundingRule holds the four required attributes of one rounding setting. RoundingRuleSet ties a
 * default RoundingRule to the Rules collection. BaseAmount, RoundingMethod and RoundingLevel stay
 * strings here. RoundingEngine converts them to enums, ignoring case, when it builds its own rule
 * model, so a misspelt name only fails at that point.
 */
using System.Configuration;

namespace CyroNia.Library.Rounding.Configuration
{
    [ConfigurationCollection(typeof(Rule), CollectionType = ConfigurationElementCollectionType.BasicMapAlternate)]
    public class Rules : ConfigurationElementCollection
    {
        internal const string ItemPropertyName = "Rule";

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMapAlternate;
            }
        }

        protected override string ElementName
        {
            get
            {
                return ItemPropertyName;
            }
        }

        protected override bool IsElementName(string elementName)
        {
            return elementName == ItemPropertyName;
        }

        /// <summary>
        /// Id is the map key of each configured rule.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((Rule)element).Id;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new Rule();
        }

        public override bool IsReadOnly()
        {
            return false;
        }
    }

    public class RoundingRule : ConfigurationElement
    {
        /// <summary>
        /// Must name a BaseAmountType member: GrossAmount, NetAmount or TaxAmount.
        /// </summary>
        [ConfigurationProperty("BaseAmount", IsRequired = true)]
        public string BaseAmount
        {
            get { return (string)this["BaseAmount"]; }
            set { this["BaseAmount"] = value; }
        }

        /// <summary>
        /// A negative precision makes the rounding classes round to tens, hundreds and so on
        /// instead of decimal places.
        /// </summary>
        [ConfigurationProperty("Precision", IsRequired = true)]
        public int Precision
        {
            get
            {
                return (int)this["Precision"];
            }
            set
            {
                this["Precision"] = value;
            }
        }

        /// <summary>
        /// Must name a RoundingMethod member: Math, Up or Down.
        /// </summary>
        [ConfigurationProperty("RoundingMethod", IsRequired = true)]
        public string RoundingMethod
        {
            get { return (string)this["RoundingMethod"]; }
            set { this["RoundingMethod"] = value; }
        }

        /// <summary>
        /// Must name a RoundingLevel member: Form, Receipt or Item.
        /// </summary>
        [ConfigurationProperty("RoundingLevel", IsRequired = true)]
        public string RoundingLevel
        {
            get { return (string)this["RoundingLevel"]; }
            set { this["RoundingLevel"] = value; }
        }
    }

    /// <summary>
    /// RoundingEngine copies DefaultRoundingRule and every Rule out of this element into its plain
    /// rule model.
    /// </summary>
    public class RoundingRuleSet : ConfigurationElement
    {
        [ConfigurationProperty("DefaultRoundingRule", IsRequired = true)]
        public RoundingRule DefaultRoundingRule
        {
            get { return (RoundingRule)this["DefaultRoundingRule"]; }
            set { this["DefaultRoundingRule"] = value; }
        }

        [ConfigurationProperty("Rules", IsRequired = true)]
        public Rules Rules
        {
            get { return (Rules)this["Rules"]; }
            set { this["Rules"] = value; }
        }
    }
}
