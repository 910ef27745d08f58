/*
 * Reads the `<Condition>` child elements of a rule's Conditions element into a configuration
 * collection. Each item is keyed by its Key. IsReadOnly returns false, so code may change the
 * collection after it is loaded.
 */
using System.Configuration;

namespace CyroNia.Library.Rounding.Configuration
{
    [ConfigurationCollection(typeof(Rule), CollectionType = ConfigurationElementCollectionType.BasicMapAlternate)]
    public class Conditions : ConfigurationElementCollection
    {
        internal const string ItemPropertyName = "Condition";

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

        /// <summary>
        /// Only elements named exactly Condition, compared case-sensitively, are taken as items.
        /// </summary>
        protected override bool IsElementName(string elementName)
        {
            return elementName == ItemPropertyName;
        }

        /// <summary>
        /// The Key of each condition is its identity in the map.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((Condition)element).Key;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new Condition();
        }

        public override bool IsReadOnly()
        {
            return false;
        }
    }
}
