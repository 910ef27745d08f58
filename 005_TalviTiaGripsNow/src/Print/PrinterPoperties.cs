/*
 * Loads printer layout numbers (font size, margins and cheque width) from the printerSettings
 * section of the executing assembly's configuration file and exposes them as static read-only
 * properties. The static constructor reads the section once, before the first member is used, and
 * the values stay fixed for the rest of the process. If reading fails, the error is logged and
 * rethrown, which leaves the type unusable.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Configuration;
using log4net;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.UserDefinedExceptions;

namespace TalviTia.GripsNow.Print
{
    /// <summary>
    /// CLASSNAME:		PrinterPoperties
    /// 
    /// FUNCTION:		Read printer properties from the dll config. 
    ///                 Uppon succesfull reading assign's the values to the properties.
    ///                 Throw's exception upon an error occurence.
    /// </summary>
    /// 
    public class PrinterPoperties
    {
        #region Tokens/Constants

        /// <summary>
        /// Field initializers run in declaration order before the static constructor body, so the
        /// logger and the path fields below are ready when ReadDllConfig runs.
        /// </summary>
        private static readonly ILog logger = Logging.InitLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private static readonly string userDocumentPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// Location of the assembly this code is in, passed as the exe path to
        /// OpenExeConfiguration.
        /// </summary>
        private static readonly string gripsnowDllLocation = Assembly.GetExecutingAssembly().Location;
        private static readonly string dllConfigExtention = ".config";
        private static readonly string printerSettingsSectionName = "printerSettings";

        /// <summary>
        /// Each setting stays 0 when the section is missing or has no element with the matching
        /// name.
        /// </summary>
        static int fontSize = 0;
        static int marginLeft = 0;
        static int marginRight = 0;
        static int marginBottom = 0;
        static int chequeWidth = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        static PrinterPoperties()
        {
            // An exception leaving the static constructor reaches the first caller as a
            // TypeInitializationException, and every later access to the type fails the same way.
            ReadDllConfig();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Read Dll Config.
        /// Assign's the Dll config values to the properties.
        /// </summary>
        static void ReadDllConfig()
        {
            try
            {
                // OpenExeConfiguration with a path opens the configuration file named after that
                // path with .config appended.
                Configuration config = ConfigurationManager.OpenExeConfiguration(gripsnowDllLocation);
                // The direct cast throws if the section exists but has another type; a missing
                // section gives null and is skipped below.
                ReadConfigProperties value = (ReadConfigProperties)config.GetSection(printerSettingsSectionName);

                if (!object.Equals(null, value))
                {
                    foreach (SettingElement element in value.SettingProperties)
                    {
                        // Names are matched exactly and case-sensitively against NameConstPrinter;
                        // unknown names are ignored and a repeated name overwrites the earlier
                        // value.
                        switch (element.PropertyName)
                        {
                            case NameConstPrinter.FontSize:
                                {
                                    // A value Convert.ToInt32 cannot convert, or one that does not
                                    // fit an Int32, throws and ends in the catch below.
                                    fontSize = Convert.ToInt32(element.PropertyValue);
                                    break;
                                }
                            case NameConstPrinter.MarginLeft:
                                {
                                    marginLeft = Convert.ToInt32(element.PropertyValue);
                                    break;
                                }
                            case NameConstPrinter.MarginRight:
                                {
                                    marginRight = Convert.ToInt32(element.PropertyValue);
                                    break;
                                }
                            case NameConstPrinter.MarginBottom:
                                {
                                    marginBottom = Convert.ToInt32(element.PropertyValue);
                                    break;
                                }
                            case NameConstPrinter.ChequeWidth:
                                {
                                    chequeWidth = Convert.ToInt32(element.PropertyValue);
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Logged at Fatal before rethrowing, since the GripsNowException reaches callers
                // only inside a TypeInitializationException.
                Logging.LogMessage(logger, Logging.LogClass.Fatal, exc);
                throw new GripsNowException(Locals.ExReadDllConfigException, exc,
                    GripsNowException.ErrorCodes.ReadPrinterPropertiesDllConfigException);
            }
        }

        #endregion

        #region Public Properties

        public static string UserDocumentPath
        {
            get { return userDocumentPath; }
        }

        public static string GripsnowDllLocation
        {
            get { return gripsnowDllLocation; }
        }

        public static string DllConfigExtention
        {
            get { return dllConfigExtention; }
        }

        public static string PrinterSettingsSectionName
        {
            get { return printerSettingsSectionName; }
        }

        public static int FontSize
        {
            get { return fontSize; }
        }

        public static int MarginLeft
        {
            get { return marginLeft; }
        }

        public static int MarginRight
        {
            get { return marginRight; }
        }

        public static int MarginBottom
        {
            get { return marginBottom; }
        }

        public static int ChequeWidth
        {
            get { return chequeWidth; }
        }

        #endregion
    }

    internal class NameConstPrinter
    {
        /// <summary>
        /// Element names expected in the printerSettings section; an element named FontSize, for
        /// example, would not match fontSize and would be ignored.
        /// </summary>
        internal const string ChequeWidth = "chequeWidth";
        internal const string FontSize = "fontSize";
        internal const string MarginLeft = "marginLeft";
        internal const string MarginRight = "marginRight";
        internal const string MarginBottom = "marginBottom";
    }
    // see dllconfig
}
