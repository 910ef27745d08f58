/*
 * Reads each setting from two sources and saves to one file. A value the user saved wins over the
 * program's .config value, and a property found in neither keeps its declared default. A save
 * merges the changed values into what the file already holds and rewrites the file whole.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml.Linq;

namespace I1UserInterface.Properties
{
    /// <summary>
    /// Keeps the I1 settings: the values of the program's .config (section userSettings/&lt;group&gt;) unless
    /// the user saved others, which are kept in &lt;local application data&gt;/I1/user.config as
    /// &lt;setting name=".."&gt;value&lt;/setting&gt;. (Mono's LocalFileSettingsProvider neither reads user-scoped values
    /// from the program's .config nor writes them.)
    /// </summary>
    public class I1SettingsProvider : SettingsProvider
    {
        /// <summary>
        /// The setter ignores its input, so the name stays I1.
        /// </summary>
        public override string ApplicationName { get { return "I1"; } set { } }

        public override void Initialize(string name, NameValueCollection config)
        {
            // A null name falls back to the class name, since base.Initialize rejects null.
            base.Initialize(name ?? "I1SettingsProvider", config);
        }

        private static string UserFile
        {
            // The same file serves every settings group, so groups using this provider share one
            // set of names.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "I1", "user.config"); }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            Dictionary<string, string> saved = ReadUserFile();
            ClientSettingsSection section = ConfigurationManager.GetSection("userSettings/" + context["GroupName"]) as ClientSettingsSection;
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in properties)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                string text;
                // The .config element is looked up even when a saved value exists; it is used only
                // as a fallback.
                SettingElement element = section == null ? null : section.Settings.Get(property.Name);
                if (saved.TryGetValue(property.Name, out text))
                    value.SerializedValue = text;
                else if (element != null)
                    value.SerializedValue = element.Value.ValueXml.InnerText;
                // Loaded values count as unchanged, so SetPropertyValues writes only values
                // changed afterwards.
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            // The file is read first so that values not changed in this session are kept.
            Dictionary<string, string> saved = ReadUserFile();
            foreach (SettingsPropertyValue value in values)
                if (value.IsDirty)
                    saved[value.Name] = (string)value.SerializedValue;
            Directory.CreateDirectory(Path.GetDirectoryName(UserFile));
            XElement root = new XElement("settings");
            foreach (KeyValuePair<string, string> pair in saved)
                root.Add(new XElement("setting", new XAttribute("name", pair.Key), pair.Value));
            // Replaces the whole file.
            root.Save(UserFile);
        }

        private static Dictionary<string, string> ReadUserFile()
        {
            Dictionary<string, string> saved = new Dictionary<string, string>();
            if (File.Exists(UserFile))
                foreach (XElement setting in XElement.Load(UserFile).Elements("setting"))
                    saved[(string)setting.Attribute("name")] = setting.Value;
            return saved;
        }
    }
}
