/*
 * Opens the client connection from configuration and keeps it in a static field that subclasses
 * share. OpenCoordinatorService first normalizes the stored connection type, which sets the two
 * socket flags. It then records the receipt setting and, if a socket section exists, builds a
 * TCP-SSL or HTTP client from those flags. Any failure during setup is logged as fatal and
 * rethrown wrapped in GripsNowException.
 */
using log4net;
using System;
using System.IO;
using System.Windows.Forms;

using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.SocketClient;
using TalviTia.GripsNow.UserDefinedExceptions;
using TalviTia.GripsNow.UserInterface;
using gripsnow_HttpClient;


namespace TalviTia.GripsNow
{
    public class GripsNowBase
    {
        /// <summary>
        /// Shared by all subclasses. It is reset to null on every open and stays null when no
        /// socket section is found.
        /// </summary>
        protected static IGripsNow clientI = null;

        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection at static
        /// initialization.
        /// </summary>
        private static readonly ILog logger = Logging.InitLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Throws ArgumentException when the path is not an existing file, before touching any
        /// shared state.
        /// </summary>
        protected static void OpenCoordinatorService(string configPath)
        {
            if (File.Exists(configPath))
            {
                try
                {
                    // Cleared first so that a failed or skipped construction cannot leave the
                    // client from an earlier open in place.
                    clientI = null;
                    // This must run before the SendToHttpServer check, because it is what sets
                    // that flag from the configured connection type.
                    SetDefaultConnectionType(EditableConfig.DefaultConnectionType);
                    ReceiptNumberConfigurationShopType(EditableConfig.ReceiptNumberConfiguration);

                    if (SocketSettings.SocketSectionFound)
                    {
                        // This flag is false for "TCP SSL" and true for "HTTPS", as set through
                        // SetHttpSection.
                        if (SocketSettings.SendToHttpServer == false)
                        {
                            clientI = new SClient1303(SocketSettings.TCPSocketAddress,
                                                        SocketSettings.sslsocketPortNum,
                                                        EditableConfig.Username, 
                                                        EditableConfig.Password,
                                                        SocketSettings.SenderID,
                                                        SocketSettings.WriteXml, 
                                                        SocketSettings.GetSSL, 
                                                        GripsNowProperties.DebugRequestResponsePath,
                                                        EditableConfig.GetProxy(), 
                                                        GripsNowProperties.ConnectionTimeout, 
                                                        EditableConfig.MaxNumberOfMessages);
                        }
                        else
                        {
                            // The constructor receives the reachability value as it stood before
                            // the assignment below.
                            clientI = new HttpClient(SocketSettings.HttpSocketAddress, 
                                                        SocketSettings.httpsPortNum, 
                                                        EditableConfig.Username,
                                                        EditableConfig.Password, 
                                                        SocketSettings.SenderID,
                                                        SocketSettings.WriteXml, 
                                                        SocketSettings.useHttps,
                                                        GripsNowProperties.DebugRequestResponsePath,
                                                        EditableConfig.GetProxyForHttp(), 
                                                        EditableConfig.IsHttpServerReachable,
                                                        EditableConfig.MaxNumberOfMessages);
                            // The flag is set only after the HTTP client was built without
                            // throwing.
                            EditableConfig.IsHttpServerReachable = true;
                        }
                    }
                    // Logged whenever no exception occurred, including when the socket section was
                    // absent.
                    Logging.LogMessage(logger, Logging.LogClass.Info, "MsgWcfConnectionSuccessfullyCreated");
                }
                catch (Exception exception)
                {
                    Logging.LogMessage(logger, Logging.LogClass.Fatal, exception);
                    // The original exception is kept as the inner exception and tagged with a
                    // specific error code.
                    throw new GripsNowException(Locals.ExOpenCoordinatorService, exception, GripsNowException.ErrorCodes.OpenCoordinatorServiceException);
                }
            }
            else
            {
                throw new ArgumentException(Locals.ExOpenCoordinatorServiceInvalidConfigPath);
            }
        }

        private static void SetDefaultConnectionType(string strConType)
        {
            // The value is stored first, then overwritten in the fallback branch.
            EditableConfig.DefaultConnectionType = strConType;
            // The match is exact and case-sensitive. For example, "https" in lowercase falls to
            // the default branch.
            switch (strConType)
            {
                case "TCP SSL":
                    SetHttpSection(false);
                    return;
                case "HTTPS":
                    SetHttpSection(true);
                    return;
                    
                default:
                    // A null or empty value skips the prompt and silently falls back. Any other
                    // unknown text is shown to the user first.
                    if (!string.IsNullOrEmpty(strConType))
                    {
                        Configuration.PromptInvalidConnectionType(strConType);
                    }
                    // The fallback is written back to the config so that later loads see a valid
                    // value.
                    EditableConfig.DefaultConnectionType = "TCP SSL";
                    EditableConfig.saveConfig();
                    SetHttpSection(false);
                    break;
            }
            

            UIHandler uiHandler = new UIHandler();

            Form parentForm = uiHandler.StartHandler();

            Splasher.Show(typeof(LoadingForm), parentForm);
            Splasher.Status = Locals.LoadingConnection;
        }

        /// <summary>
        /// Both flags always change together, so HTTP mode implies HTTPS and TCP mode implies no
        /// HTTPS.
        /// </summary>
        private static void SetHttpSection(bool b)
        {
            SocketSettings.SendToHttpServer = b;
            SocketSettings.useHttps = b;
        }

        private static void ReceiptNumberConfigurationShopType(string strReceiptShopType)
        {
            EditableConfig.ReceiptNumberConfiguration = strReceiptShopType;
        }
    }
}
