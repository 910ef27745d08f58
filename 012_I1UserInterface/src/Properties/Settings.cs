/*
 * Declares the I1 program settings as typed properties over ApplicationSettingsBase, each stored
 * under its own property name and loaded and saved through I1SettingsProvider. Default is the
 * single synchronized instance that the whole program shares. The settings dialog writes several
 * of these values, and the issue screen reads SaveTFFolder and UInterface.
 */
using System.Configuration;

namespace I1UserInterface.Properties
{
    /// <summary>
    /// The I1 settings (user scope): read from the program's .config, saved per user by Save() (I1SettingsProvider).
    /// </summary>
    [SettingsProvider(typeof(I1SettingsProvider))]
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access to it is locked across threads. Every
        /// caller shares this one object, so Reload or Save on it affects them all.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Every setting is user-scoped, so Save writes it through the provider to the user file
        /// rather than to the program's .config.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FileType
        {
            // The indexer key must match the property name exactly, because the provider looks
            // values up and stores them by property name; an unknown key throws on access.
            get { return (string)this["FileType"]; }
            set { this["FileType"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string XSLTFile
        {
            get { return (string)this["XSLTFile"]; }
            set { this["XSLTFile"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string XSLT_output
        {
            get { return (string)this["XSLT_output"]; }
            set { this["XSLT_output"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string InputFilename
        {
            get { return (string)this["InputFilename"]; }
            set { this["InputFilename"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OutputFilename
        {
            get { return (string)this["OutputFilename"]; }
            set { this["OutputFilename"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OfflineApp
        {
            get { return (string)this["OfflineApp"]; }
            set { this["OfflineApp"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ParsingCulture
        {
            get { return (string)this["ParsingCulture"]; }
            set { this["ParsingCulture"] = value; }
        }

        /// <summary>
        /// Empty means the issue screen prints rendered cheques. Any other value makes it save them
        /// in this folder instead, creating the folder if needed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SaveTFFolder
        {
            get { return (string)this["SaveTFFolder"]; }
            set { this["SaveTFFolder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyAddress
        {
            get { return (string)this["ProxyAddress"]; }
            set { this["ProxyAddress"] = value; }
        }

        /// <summary>
        /// Kept as text, not as a number.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyPort
        {
            get { return (string)this["ProxyPort"]; }
            set { this["ProxyPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyHostAddress
        {
            get { return (string)this["ProxyHostAddress"]; }
            set { this["ProxyHostAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyAuthentication
        {
            get { return (string)this["ProxyAuthentication"]; }
            set { this["ProxyAuthentication"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyUser
        {
            get { return (string)this["ProxyUser"]; }
            set { this["ProxyUser"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyPassword
        {
            get { return (string)this["ProxyPassword"]; }
            set { this["ProxyPassword"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyDomain
        {
            get { return (string)this["ProxyDomain"]; }
            set { this["ProxyDomain"] = value; }
        }

        /// <summary>
        /// Boolean defaults are written as the text False or True and converted to bool by the
        /// settings infrastructure, as are values read from the files.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Debug
        {
            get { return (bool)this["Debug"]; }
            set { this["Debug"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OfflineBackup
        {
            get { return (bool)this["OfflineBackup"]; }
            set { this["OfflineBackup"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OfflineAlert
        {
            get { return (bool)this["OfflineAlert"]; }
            set { this["OfflineAlert"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowMenuBar
        {
            get { return (bool)this["ShowMenuBar"]; }
            set { this["ShowMenuBar"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowMinAmount
        {
            get { return (bool)this["ShowMinAmount"]; }
            set { this["ShowMinAmount"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MinAmountVat
        {
            get { return (bool)this["MinAmountVat"]; }
            set { this["MinAmountVat"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool FreeItems
        {
            get { return (bool)this["FreeItems"]; }
            set { this["FreeItems"] = value; }
        }

        /// <summary>
        /// Defaults to True, so the issue screen is shown until the settings dialog's checkbox
        /// turns it off.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UInterface
        {
            get { return (bool)this["UInterface"]; }
            set { this["UInterface"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool RefAmnt
        {
            get { return (bool)this["RefAmnt"]; }
            set { this["RefAmnt"] = value; }
        }
    }
}
