/*
 * Maps a custom configuration section onto typed classes through System.Configuration. The section
 * holds a SettingProperties collection whose elements are propertyName/propertyValue pairs.
 */
using System;
using System.Configuration;



namespace TalviTia.GripsNow
{
    internal class ReadConfigProperties : ConfigurationSection
    {
        [ConfigurationProperty("SettingProperties")]
        internal SettingCollection SettingProperties
        {
            get
            {
                // The collection element is created and filled by the configuration system from
                // the SettingProperties element when the section is read.
                return ((SettingCollection)(base["SettingProperties"]));
            }
        }
    }

    [ConfigurationCollection(typeof(SettingElement))]
    internal class SettingCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new SettingElement();
        }

        /// <summary>
        /// Elements are keyed by PropertyName, so the collection identifies entries by name rather
        /// than by value.
        /// </summary>
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((SettingElement)element).PropertyName;
        }

        internal SettingElement this[int idx]
        {
            get { return (SettingElement)BaseGet(idx); }
        }
    }

    internal class SettingElement : ConfigurationElement
    {
        /// <summary>
        /// A required key, so an element without propertyName makes loading the section fail.
        /// </summary>
        [ConfigurationProperty("propertyName",
        DefaultValue = "", IsKey = true, IsRequired = true)]
        internal String PropertyName
        {
            get { return ((String)(base["propertyName"])); }
            set { base["propertyName"] = value; }
        }

        /// <summary>
        /// Optional, so an element without propertyValue reads as an empty string.
        /// </summary>
        [ConfigurationProperty("propertyValue",
        DefaultValue = "", IsKey = false, IsRequired = false)]
        internal String PropertyValue
        {
            get { return ((String)(base["propertyValue"])); }
            set { base["propertyValue"] = value; }
        }

    }
}
