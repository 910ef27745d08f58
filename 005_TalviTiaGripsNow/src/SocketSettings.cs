/*
 * Exposes socket and HTTP settings as static properties backed by one shared holder object. The
 * holder is filled from the "socketServerSettings" section of the DLL configuration. The static
 * constructor loads that section on first use of any member; it matches each setting's name to a
 * holder field and converts the value through ReflectionHelper. Writes through the properties that
 * have setters change the same shared holder that every reader sees.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.UserDefinedExceptions;

namespace TalviTia.GripsNow
{
    public class SocketSettings
    {
        /// <summary>
        /// Field initializers run in textual order before the static constructor body, so the
        /// holder exists by the time ReadDllConfig writes into it.
        /// </summary>
        private static Nested instance = new Nested();
        private static readonly log4net.ILog logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// An exception thrown here reaches callers as a TypeInitializationException, and every
        /// later use of the type fails the same way.
        /// </summary>
        static SocketSettings() { ReadDllConfig(); }

        public static string TCPSocketAddress { get { return instance.TCPsocketAddress; } }
        public static string HttpSocketAddress { get { return instance.HttpsocketAddress; } }
        public static string SenderID { get { return instance.senderID; } }
        public static bool WriteXml { get { return instance.writeXml; } }
        public static bool SaveRenderedCheque { get { return instance.saveRenderedCheque; } }

        public static bool GetSSL { get { return instance.useSSL; } set { instance.useSSL = value; } }
        public static bool SocketSectionFound { get { return instance.socketSectionFound; } }
        public static int OrighttpPortNum { get { return instance.orighttpPortNum; } set { instance.orighttpPortNum = value; } }
        
        public static bool SendToHttpServer { get { return instance.sendToHttpServer; } set { instance.sendToHttpServer = value; } }
        
        public static bool useHttps { get { return instance.useHttps; } set { instance.useHttps = value; } }
        public static int sslsocketPortNum { get { return instance.sslsocketPortNum; } set { instance.sslsocketPortNum = value; } }
        public static int httpsPortNum { get { return instance.httpsPortNum; } set { instance.httpsPortNum = value; } }
        
        public static bool useLoginCredentials { get { return instance.useLoginCredentials; } }


        /// <summary>
        /// Setting names in the config must equal these field names exactly, such as
        /// TCPsocketAddress. Port fields stay -1 and flags stay false when no setting names them.
        /// </summary>
        private class Nested
        {
            internal readonly string gripsnowSectionName = "socketServerSettings";
            internal bool socketSectionFound;
            internal bool writeXml;
            internal bool useSSL;
            internal bool saveRenderedCheque;
            internal bool sendToHttpServer;
            internal bool useHttps;
            internal bool useLoginCredentials;
            internal string TCPsocketAddress = string.Empty;
            internal string senderID = string.Empty;
            internal int sslsocketPortNum = -1;
            internal int httpsPortNum = -1;
            internal int origsocketPortNum = -1;
            internal int orighttpPortNum = -1;
            internal string HttpsocketAddress = string.Empty;
        }

        private static void ReadDllConfig()
        {
            try
            {
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(GripsNowProperties.DllConfigFolder);

                var settings = (ReadConfigProperties)configuration.GetSection(instance.gripsnowSectionName);

                if (settings != null)
                {
                    SettingCollection settingList = settings.SettingProperties;

                    foreach (SettingElement setting in settingList)
                    {
                        // A name with no matching field makes SetFieldValue return false, which is
                        // ignored; a value that fails to parse leaves the field null or at its
                        // default.
                        ReflectionHelper.SetFieldValue(setting.PropertyValue, setting.PropertyName, instance);
                    }
                    // Set only when the section exists and every setting was applied without an
                    // exception.
                    instance.socketSectionFound = true;
                }
            }
            catch(Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex, GripsNowProperties.DllConfigName);
                throw new GripsNowException(Locals.ExReadDllConfigException, ex, GripsNowException.ErrorCodes.ReadDllConfigException);
            }
        }
    }
}
