using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using TalviTia.GripsNow.ConfigurationHandle;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.UserDefinedExceptions;
using TalviTia.GripsNow.localization;
using log4net;

namespace TalviTia.GripsNow
{
    /// <summary>
    ///     Represents the properties, which must provided by the dll configuration.
    /// </summary>
    public sealed class GripsNowProperties
    {
        /// <summary>
        /// Single holder of all settings. The static constructor fills it once per AppDomain,
        /// before any property below can be read.
        /// </summary>
        private static readonly Nested instance;

        static GripsNowProperties()
        {
            // The instance is created before ReadDllConfig because that method writes into its
            // fields by reflection and reads gripsnowDllLocation and gripsnowSectionName from it.
            instance = new Nested();
            ReadDllConfig();
            // The logger is assigned only after ReadDllConfig has run. Any logging done while
            // reading the dll config gets a null logger.
            instance.logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        ///     Deletes the cached config files that are older than their configured age
        ///     and reloads the configuration values.
        /// </summary>
        public static void ReloadDeskAndGlobalConfig()
        {
            var deskConfigWriteTime = File.GetLastWriteTime(instance.deskConfigPath);
            // Staleness counts from midnight of the write date, not from the write time. Example:
            // a file written at 15:00 on day 10 with an age of 1 becomes stale at 23:59:59.999 of
            // day 10, not at 15:00 of day 11. With an age of 0 the file is always stale.
            if (deskConfigWriteTime.Date.AddDays(instance.getDeskConfigIfOlder).AddMilliseconds(-1) <= DateTime.Now &&
                File.Exists(instance.deskConfigPath))
            {
                File.Delete(instance.deskConfigPath);
            }
            
            // The issuing-centre file shares the desk file's age setting (getDeskConfigIfOlder).
            // It has no age field of its own.
            var issuingCenterConfigWriteTime = File.GetLastWriteTime(instance.issuingCenterConfigPath);
            if (issuingCenterConfigWriteTime.Date.AddDays(instance.getDeskConfigIfOlder).AddMilliseconds(-1) <= DateTime.Now &&
                File.Exists(instance.issuingCenterConfigPath))
            {
                File.Delete(instance.issuingCenterConfigPath);
            }

            var globalConfigWriteTime = File.GetLastWriteTime(instance.globalConfigPath);
            // The global file has its own age setting. The same midnight rule as for the desk file
            // applies.
            if (globalConfigWriteTime.Date.AddDays(instance.getGlobalConfigIfOlder).AddMilliseconds(-1) <= DateTime.Now &&
                File.Exists(instance.globalConfigPath))
            {
                File.Delete(instance.globalConfigPath);
            }

            var tredWriteTime = File.GetLastWriteTime(instance.tredTablePath);
            // The Tred table expires on getTredIfOlder, counted from midnight as above.
            if (tredWriteTime.Date.AddDays(instance.getTredIfOlder).AddMilliseconds(-1) <= DateTime.Now &&
                File.Exists(instance.tredTablePath))
            {
                File.Delete(instance.tredTablePath);
            }

            var blockedCountriesWriteTime = File.GetLastWriteTime(instance.blockedCountriespath);
            // The blocked-countries list expires on getBlockedCountriesIfOlder, counted from
            // midnight as above.
            if (blockedCountriesWriteTime.Date.AddDays(instance.getBlockedCountriesIfOlder).AddMilliseconds(-1) <= DateTime.Now &&
               File.Exists(instance.blockedCountriespath))
            {
                File.Delete(instance.blockedCountriespath);
            }
            // Runs after the deletions, so any file deleted above is reloaded by the Fill calls
            // rather than read from disk.
            SetValuesAfterReadingConfigs();
        }

        /// <summary>
        ///     Deletes all cached config files, so that they are read again.
        /// </summary>
        public static void ReloadDeskAndGlobalConfigForceReload()
        {

            // Unlike ReloadDeskAndGlobalConfig, this deletes regardless of age and does not call
            // SetValuesAfterReadingConfigs. The caller has to reload the values itself.
            if (File.Exists(instance.deskConfigPath))
            {
                File.Delete(instance.deskConfigPath);
            }
            // Also removes the default desk file in the working directory, in case DeskConfigPath
            // has been pointed elsewhere.
            if (File.Exists(Directory.GetCurrentDirectory()+"\\deskConfig.conf"))
            {
                File.Delete(Directory.GetCurrentDirectory() + "\\deskConfig.conf");
            }

            if (File.Exists(instance.issuingCenterConfigPath))
            {
                File.Delete(instance.issuingCenterConfigPath);
            }

            if (File.Exists(instance.globalConfigPath))
            {
                File.Delete(instance.globalConfigPath);
            }

            if (File.Exists(instance.tredTablePath))
            {
                File.Delete(instance.tredTablePath);
            }

            if (File.Exists(instance.blockedCountriespath))
            {
                File.Delete(instance.blockedCountriespath);
            }
            
        }

        /// <summary>
        ///     This must be executed after user document folder and resource name was taken from the dll-config.
        /// </summary>
        private static void SetValuesAfterReadingConfigs()
        {
            try
            {
                // GetEntryAssembly is the host exe, so exeVersion holds the host's file version
                // and dllVersion below holds this library's. Both stay empty when the attribute is
                // missing.
                Assembly assembly = Assembly.GetEntryAssembly();
                var attribute =
                    assembly.GetCustomAttributes(typeof (AssemblyFileVersionAttribute), false);
                if (attribute != null && attribute.Length > 0)
                {
                    instance.exeVersion = ((AssemblyFileVersionAttribute) attribute[0]).Version;
                }
                assembly = Assembly.GetExecutingAssembly();
                attribute =
                    assembly.GetCustomAttributes(typeof (AssemblyFileVersionAttribute), false);
                if (attribute != null && attribute.Length > 0)
                {
                    instance.dllVersion = ((AssemblyFileVersionAttribute) attribute[0]).Version;
                }



                  // The issuing centre is filled before the desk. The Fill calls are kept in this
                  // order.
                  HandleConfiguration.FillIssueingCenterProperties();
                    HandleConfiguration.FillDeskProperties();

                HandleConfiguration.FillGlobalProperties();
                HandleConfiguration.FillTredTable();
                HandleConfiguration.FillBlockedCountries();
            
            // Shop values are copied only when the desk file exists after the Fill calls.
            // Otherwise they keep their earlier values and only an info message is logged.
            if (File.Exists(instance.deskConfigPath))
                {
                    if (HandleConfiguration.ShopData != null)
                    {
                        instance.shopLegacyID = HandleConfiguration.ShopData.ShopLegacyID;
                        instance.deskLegacyID = HandleConfiguration.ShopData.DeskLegacyID;
                        instance.shopCountryCode = HandleConfiguration.ShopData.ShopCountryCode;
                        instance.shopName1 = HandleConfiguration.ShopData.ShopName1;
                        instance.shopName2 = HandleConfiguration.ShopData.ShopName2;
                        instance.shopZip = HandleConfiguration.ShopData.ShopZip;
                        instance.shopAdress1 = HandleConfiguration.ShopData.ShopAddress1;
                        instance.shopAdress2 = HandleConfiguration.ShopData.ShopAddress2;
                        instance.shopCity = HandleConfiguration.ShopData.ShopCity;
                        instance.shopCode = HandleConfiguration.ShopData.ShopCode;
                    }
                    else
                    {
                        // A desk file whose shop data is null is an error rather than a silent
                        // empty shop.
                        throw
                            GripsNowException.GetInvalidArgumentEx(
                                GripsNowException.ErrorCodes.NullShopInformationException);
                    }
                }
                else
                {
                    Logging.LogMessage(instance.logger, 
                        Logging.LogClass.Info, Locals.MsgDeskConfigDoesNotExits,
                        instance.deskConfigPath);
                }
        }
            catch (Exception exc)
            {
                exc.ToString();
                // Rethrows the original exception with its stack trace kept. Nothing is logged or
                // wrapped here.
                throw;
            }
        }

        public static string GetDeskConfigPath(long shopId)
        {
            // The shop id is put directly in front of the fixed name. Example: shop 42 gives
            // "42deskConfig.conf".
            string fileName = string.Format("{0}deskConfig.conf", shopId);
            // Uses the user document folder only when one was set explicitly. Otherwise the
            // current working directory is used.
            return instance.userDocumentPathSet
                       ? Path.Combine(instance.userDocumentPath, fileName)
                       : Path.Combine(Directory.GetCurrentDirectory(), fileName);
        }
        #region Dll properties

        /// <summary>
        ///     Path of the local dll folder in which the dll-based config
        ///     is located.
        /// </summary>
        public static string DllConfigFolder
        {
            get { return instance.gripsnowDllLocation; }
        }

        /// <summary>
        ///     Name of the config extention.
        /// </summary>
        public static string DllConfigName
        {
            get { return instance.dllConfigExtention; }
        }

        #endregion

        #region Global and desk properties

        /// <summary>
        ///     Get the desk legacy id.
        /// </summary>
        public static string DeskLegacyID
        {
            get { return instance.deskLegacyID; }
        }

        /// <summary>
        ///     Get the shop legacy id.
        /// </summary>
        public static string ShopLegacyID
        {
            get { return instance.shopLegacyID; }
        }

        /// <summary>
        ///     Get the service id.
        /// </summary>
        public static long ServiceID
        {
            get { return instance.serviceID; }
        }

        #endregion

        #region Input Output DLL

        /// <summary>
        ///     Flag whether the input/output settings of the dll config are used.
        /// </summary>
        public static bool UseDllConfigInputOutputSettings
        {
            get { return instance.useDllConfigInputOutputSettings; }
        }

        /// <summary>
        ///     Flag can be set to enable a file output of cheque sent to the printer.
        /// </summary>
        public static bool SendChequeToPrinter
        {
            get { return instance.sendChequeToPrinter; }
            set { instance.sendChequeToPrinter = value; }
        }

        /// <summary>
        ///     Flag whether the cheque of the WCF result is to be rendered.
        /// </summary>
        public static bool WcfResultChequeToRender
        {
            get { return instance.wcfResultChequeToRender; }
        }

        /// <summary>
        ///     Flag whether the cheque data is saved.
        /// </summary>
        public static bool SaveCheque
        {
            get { return instance.saveCheque; }
        }

        /// <summary>
        ///     File path of the cheque input.
        /// </summary>
        public static String ChequeInputFilePath
        {
            get { return instance.chequeInputFilePath; }
        }

        /// <summary>
        ///     Writing the communication filename, if no comm is desired,
        ///     leave path NULL
        /// </summary>
        public static String ChequeOutputFilePath
        {
            get { return instance.chequeOutputFilePath; }
        }

        /// <summary>
        ///     Flag whether the rendered cheque is saved.
        /// </summary>
        public static bool SaveRenderedCheque
        {
            get { return instance.saveRenderedCheque; }
        }

        public static int ConnectionTimeout
        {
            get { return instance.connectionTimeout; }
            set { instance.connectionTimeout = value; }
        }

        public static String RenderedChequeInputFilePath
        {
            get { return instance.renderedChequeInputFilePath; }
        }

        /// <summary>
        ///     Writing the communication filename for rendered cheque, if no comm is desired,
        ///     leave path NULL
        /// </summary>
        public static String RenderedChequeOutputFilePath
        {
            get { return instance.renderedChequeOutputFilePath; }
        }

        /// <summary>
        ///     Flag whether the tourist eligible data is saved.
        /// </summary>
        public static bool SaveTouristEligibleData
        {
            get { return instance.saveTouristEligibleData; }
        }

        /// <summary>
        ///     File path of input with for tourist eligible data.
        /// </summary>
        public static String TouristEligibleDataInputFilePath
        {
            get { return instance.touristEligibleDataInputFilePath; }
        }

        /// <summary>
        ///     Writing the communication data_output for tourist eligible data, if no comm is desired,
        ///     leave path NULL.
        /// </summary>
        public static String TouristEligibleDataOutputFilePath
        {
            get { return instance.touristEligibleDataOutputFilePath; }
        }


        /// <summary>
        ///     Flag whether the search result response data is saved.
        /// </summary>
        public static bool SaveSearchResult
        {
            get { return instance.saveSearchResult; }
        }

        /// <summary>
        ///     File path of the input with for search result response data.
        /// </summary>
        public static String SearchResultInputFilePath
        {
            get { return instance.searchResultInputFilePath; }
        }

        /// <summary>
        ///     Writing the communication data_output for search result response data, if no comm is desired,
        ///     leave path NULL.
        /// </summary>
        public static String SearchResultOutputFilePath
        {
            get { return instance.searchResultOutputFilePath; }
        }
        #endregion

        #region Global properties

        /// <summary>
        ///     Get shop country code.
        /// </summary>
        public static int ShopCountryCode
        {
            get { return instance.shopCountryCode; }
        }

        /// <summary>
        ///     Flag whether the GUI is shown.
        /// </summary>
        public static bool ShowGUI
        {
            get { return instance.showGUI; }
        }

        /// <summary>
        ///     Activate the test mode for development. Do not use in production!!!
        /// </summary>
        public static bool TestMode
        {
            get { return instance.testMode; }
        }

        /// <summary>
        ///     Grisnow Dll uses a performance measurement to measure duration of dll methods.
        /// </summary>
        public static bool HighPerformanceMeasurement
        {
            get { return instance.highPerformanceMeasurement; }
        }

        public static String GripsnowSectionName
        {
            get { return instance.gripsnowSectionName; }
        }

        public static string UserDocumentPath
        {
            get
            {
                return instance.userDocumentPath;
            }
            set
            {
                // Setting a path, even null or empty, marks the folder as explicitly set.
                // GetDeskConfigPath then combines the desk file name with it.
                if (instance != null)
                {
                    instance.userDocumentPathSet = true;
                    instance.userDocumentPath = value;
                }
                

            }
        }

        /// <summary>
        /// XmlIgnore has no effect on a static property, because XmlSerializer serialises only
        /// instance members.
        /// </summary>
        [XmlIgnore]
        public static bool UserDocumentPathSet
        {
            get { return instance.userDocumentPathSet; }
        }

        /// <summary>
        ///     Version of the exe.
        /// </summary>
        public static String ExeVersion
        {
            get { return instance.exeVersion; }
        }

        /// <summary>
        ///     Version of the dll.
        /// </summary>
        public static String DllVersion
        {
            get { return instance.dllVersion; }
        }

        public static String Tab
        {
            get { return instance.tab; }
        }

        /// <summary>
        ///     Name of the file where desk config can be saved.
        ///     Name can be changed at any time before reading the file.
        ///     The file is often deleted and reread again after
        ///     the time which is configured by GetConfigIfOlder sec paremeter
        ///     has passed (after the last date of file modification).
        /// </summary>
        public static String DeskConfigPath
        {
            get { return instance.deskConfigPath; }
            set { instance.deskConfigPath = value; }
        }

        /// <summary>
        ///     Name of the file where global config can be saved.
        ///     The file is deleted and reread again after
        ///     the configured time has passed (after the last date of file modification).
        /// </summary>
        public static String GlobalConfigPath
        {
            get { return instance.globalConfigPath; }
        }

        /// <summary>
        ///     Name of the file where issuing center information can be saved
        ///     (address and logo are stored in base64).
        /// </summary>
        public static String IssuingCenterConfigPath
        {
            get { return instance.issuingCenterConfigPath; }
        }

        /// <summary>
        ///     The complete response from the gripsnow service.
        /// </summary>
        public static String LocationResponseFile
        {
            get { return instance.locationResponseFile; }
        }

        public static String ShopAdress1
        {
            get { return instance.shopAdress1; }
        }

        public static String ShopAdress2
        {
            get { return instance.shopAdress2; }
        }

        public static String ShopCity
        {
            get { return instance.shopCity; }
        }

        public static String ShopCode
        {
            get { return instance.shopCode; }
        }

        public static String ShopZip
        {
            get { return instance.shopZip; }
        }

        public static String ShopName1
        {
            get { return instance.shopName1; }
        }

        public static String ShopName2
        {
            get { return instance.shopName2; }
        }

        /// <summary>
        ///     Defines how old the configuration must be that the
        ///     the config file is refreshed.
        /// </summary>
        public static int GetConfigIfOlder
        {
            get { return instance.getDeskConfigIfOlder; }
        }

        /// <summary>
        ///     Gets the path of the POS UI Options file
        /// </summary>
        public static String PosUIOptions
        {
            get { return instance.posUIOptions; }
        }

        /// <summary>
        ///     Gets or sets flag whether ED has to be used from the dll.
        /// </summary>
        public static bool UseLocalED
        {
            get { return instance.useLocalED; }
            set { instance.useLocalED = value; }
        }

        /// <summary>
        ///     Gets Epson Printer Layout extension to be downloaded from dll server.
        /// </summary>
        public static String PrinterEpsonLayoutDownload
        {
            get { return instance.printerEpsonLayoutDownload; }
        }

        /// <summary>
        ///     Gets Star Printer Layout extension to be downloaded from dll server.
        /// </summary>
        public static String PrinterStarLayoutDownload
        {
            get { return instance.printerStarLayoutDownload; }
        }

        /// <summary>
        ///     Gets the base URL from which the country specific configuration is downloaded.
        /// </summary>
        public static String ConfigurationBaseURL
        {
            get { return instance.configurationBaseURL; }
        }

        /// <summary>
        ///     Gets UI Layout extension to be downloaded from dll server.
        /// </summary>
        public static String UIOptionsDownload
        {
            get { return instance.uIOptionsDownload; }
        }

        public static String GripsMXReportsUrl
        {
            get { return instance.gripsMXReportsUrl; }
        }

        /// <summary>
        ///     Name of the file where Tred-Table can be saved.
        ///     The file is deleted and reread again after
        ///     the configured time has passed (after the last date of file modification).
        /// </summary>
        public static String TredTablePath
        {
            get { return instance.tredTablePath; }
        }

        /// <summary>
        ///     Name of the file where BlockedCountries list can be saved.
        ///     The file is deleted and reread again after
        ///     the configured time has passed (after the last date of file modification).
        /// </summary>
        public static String BlockedCountriesPath
        {
            get { return instance.blockedCountriespath; }
        }

        /// <summary>
        ///     Sets retry interval for confirm. This is only used in
        ///     SaveConfirmationRequest
        /// </summary>
        public static int RetryConfirm
        {
            get { return instance.retryConfirm; }
            set { instance.retryConfirm = value; }
        }

        /// <summary>
        ///     delay between retrys for confirm, This is only used in
        ///     SaveConfirmationRequest
        /// </summary>
        public static int RetryConfirmInterval
        {
            get { return instance.retryConfirmInterval; }
            set { instance.retryConfirmInterval = value; }
        }

        /// <summary>
        ///     Sets the list of the Favorit Country Codes;
        /// </summary>
        public static String FavoritCountryList
        {
            get { return instance.favoritCountryList; }
            set { instance.favoritCountryList = value; }
        }

        /// <summary>
        ///     Gets/Sets the path that will be used to save debug request response
        /// </summary>
        public static String DebugRequestResponsePath
        {
            get { return instance.debugRequestResponsePath; }
            set { instance.debugRequestResponsePath = value; }
        }
        /// <summary>
        ///     Path of the temp file, created when printing, read from the disc and print
        ///     from there.
        /// </summary>
        public static String TPrinterTempFilePath
        {
            get { return instance.tprintertempfilepath; }
            set { instance.tprintertempfilepath = value; }
        }
        /// <summary>
        ///     The absolute path where the editable configuration file is located
        /// </summary>
        public static String EditableConfigFilePath
        {
            get { return instance.editableConfigFilePath; }
            set { instance.editableConfigFilePath = value; }
        }

        /// <summary>
        ///     Method used to set path Setting from application, should be called after setting the values.
        /// </summary>
        /// <param name="pGlobalConfigPath">Location of global configuration file</param>
        /// <param name="pIssuingCenterConfigPath">Location of issuing center configuration file</param>
        /// <param name="pLocationResponseFile">Location of the Location Response file.</param>
        /// <param name="pTredTablePath">Location of the TRED table file</param>
        /// <param name="pBlockedCountriesPath">Location of the Blacklisted countries file</param>
        /// <param name="pEditableConfigFilePath">Location of the Editable configuration file</param>
        /// <param name="debugRequestResponsePath">Location for the debug request response data</param>
        /// <param name="posUiOptions">Location of the posUiOptions file</param>
        public static void OverridePathSettings(string pGlobalConfigPath,string pIssuingCenterConfigPath, string pLocationResponseFile, string pTredTablePath,
            string pBlockedCountriesPath, string pEditableConfigFilePath, string debugRequestResponsePath, string posUiOptions)
        {

            //update value in config in memory
            instance.globalConfigPath = pGlobalConfigPath;
            instance.issuingCenterConfigPath = pIssuingCenterConfigPath;
            instance.locationResponseFile = pLocationResponseFile;
            instance.tredTablePath = pTredTablePath;
            instance.blockedCountriespath = pBlockedCountriesPath;
            instance.editableConfigFilePath = pEditableConfigFilePath;
            instance.debugRequestResponsePath = debugRequestResponsePath;
            instance.posUIOptions = posUiOptions;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Downloads Layout files from the URLs provided
        /// </summary>
        public static void DownloadCountrySpecificData(IDeskInfo deskInfo)
        {
            // Reads deskInfo before the URL check, so a null deskInfo or ShopData throws even when
            // downloads are disabled.
            int shopCountryCode = deskInfo.ShopData.ShopCountryCode;

            //Download Country Specific Configuration
            if (string.IsNullOrEmpty(ConfigurationBaseURL))
            {
                return;
            }
            var downloadOk = true;
            Logging.LogMessage(instance.logger, Logging.LogClass.Info, "Trying to download localised layouts.");
            if (!string.IsNullOrEmpty(UIOptionsDownload))
            {
                string uIOptions = Path.Combine(Path.Combine(ConfigurationBaseURL, shopCountryCode.ToString()), UIOptionsDownload).Replace(Path.DirectorySeparatorChar.ToString(), "/");
                // &= keeps going with the other downloads after a failure and records only whether
                // all of them succeeded. A DownloadFile exception still stops the whole method.
                downloadOk &= DownloadFile(uIOptions, PosUIOptions);
            }
            if (!string.IsNullOrEmpty(PrinterEpsonLayoutDownload))
            {
                string printerEpsonLayout = Path.Combine(Path.Combine(ConfigurationBaseURL, shopCountryCode.ToString()), PrinterEpsonLayoutDownload).Replace(Path.DirectorySeparatorChar.ToString(), "/");
                downloadOk &= DownloadFile(printerEpsonLayout, HandleGripsMXResult.GetEpsonLayoutPath());
            }
            if (!string.IsNullOrEmpty(PrinterStarLayoutDownload))
            {
                string printerStarLayout = Path.Combine(Path.Combine(ConfigurationBaseURL, shopCountryCode.ToString()), PrinterStarLayoutDownload).Replace(Path.DirectorySeparatorChar.ToString(), "/");
                downloadOk &= DownloadFile(printerStarLayout, HandleGripsMXResult.GetStarLayoutPath());
            }

            //if download is ok, log it as a success, otherwise log warning
            if (downloadOk)
            {
                Logging.LogMessage(instance.logger, Logging.LogClass.Info, "Successful download of localised layouts.");
            }
            else
            {
                Logging.LogMessage(instance.logger, Logging.LogClass.Warn, "Not all localised layouts were downloaded.");
            }
        }

        /// <summary>
        /// Returns false for an empty body or a 404 (logged as info). Any other failure is rethrown
        /// as ApplicationException. A file that was created before a failure stays on disk.
        /// </summary>
        private static bool DownloadFile(string remoteFilename, string localFilename)
        {
            // Count of the bytes processed.
            // Initialize to 0 here.
            int bytesProcessed = 0;
            Stream remoteStream = null;
            Stream localStream = null;
            WebResponse response = null;
            
            // Use a try/catch/finally block as both the WebRequest and Stream
            // classes throw exceptions upon error
            try
            {
                Logging.LogMessage(instance.logger, Logging.LogClass.Info, string.Format("prepare Download:{0} [local file: {1}]", remoteFilename, localFilename));

                WebRequest request = WebRequest.Create(remoteFilename);
               request.Proxy = EditableConfig.GetProxy();
                if (request.Proxy != null)
                {
                    Logging.LogMessage(instance.logger, Logging.LogClass.Info, "Proxy found for http download.");
                    // The proxy uses the Windows credentials of the current process.
                    request.Proxy.Credentials = CredentialCache.DefaultCredentials;
                }
                else
                {
                    Logging.LogMessage(instance.logger, Logging.LogClass.Info, "No Proxy found for http download.");
                }

                if (request != null)
                {
                    response = request.GetResponse();
                    
                    if (response != null)
                    {
                        //create directory
                        var directoryEndIndex = localFilename.LastIndexOf(Path.DirectorySeparatorChar);
                        if (directoryEndIndex > -1)
                        {
                            var directory = localFilename.Substring(0, directoryEndIndex);

                            if (!Directory.Exists(directory) && !directory.Equals(string.Empty))
                            {
                                Logging.LogMessage(instance.logger, Logging.LogClass.Debug, string.Format("create folder:{0}", directory));
                                Directory.CreateDirectory(directory);
                            }
                        }

                        // Once the WebRequest object is created, obtain the stream
                        // that can be used to read the remote object.
                        remoteStream = response.GetResponseStream();

                        // Create the local file
                        localStream = File.Create(localFilename);

                        // Allocate a 1k buffer
                        var buffer = new byte[1024];
                        int bytesRead;

                        // Simple do/while loop to read from stream until
                        // no bytes are returned
                        do
                        {
                            // Read data (up to 1k) from the stream
                            bytesRead = remoteStream.Read(buffer, 0, buffer.Length);

                            // Write the data to the local file
                            localStream.Write(buffer, 0, bytesRead);

                            // Increment total bytes processed
                            bytesProcessed += bytesRead;
                        } while (bytesRead > 0);
                        Logging.LogMessage(instance.logger, Logging.LogClass.Info, "Download path:" + localFilename);
                    }
                }
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    // With ProtocolError, e.Response is the HTTP response. A 404 means the country
                    // has no layout of this kind and only makes the method return false.
                    if (((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.NotFound)
                    {
                        Logging.LogMessage(instance.logger, Logging.LogClass.Info, e.Message);
                    }
                    else
                    {
                        // Handle anything else.
                        throw new ApplicationException(Locals.ExDownloadingCountrySpecific, e);
                    }
                }
                else
                {
                    throw new ApplicationException(Locals.ExDownloadingCountrySpecific, e);
                }
            } catch(Exception e) {
                throw new ApplicationException(Locals.ExDownloadingCountrySpecific, e);

            }
            finally
            {
                // Close the response and streams objects here
                // to make sure they're closed even if an exception
                // is thrown at some point
                if (response != null) response.Close();
                if (remoteStream != null) remoteStream.Close();
                if (localStream != null) localStream.Close();
            }
            // Return whether any bytes were processed.
            return bytesProcessed > 0;
        }



        #endregion

        #region Write/Read Config

        /// <summary>
        ///     This method writes config properties into the dll-configuration file.
        /// </summary>
        public static void WriteToConfig()
        {
            try
            {
                // OpenExeConfiguration on the dll path opens "<dll path>.config" next to the
                // library.
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(instance.gripsnowDllLocation);
                var config = configuration.GetSection(instance.gripsnowSectionName) as ReadConfigProperties;

                if (!Equals(config, null))
                {
                    // Only static public properties with a setter are written back. They are
                    // matched to elements by name, ignoring case.
                    var properties = (typeof (GripsNowProperties)).GetProperties();

                    foreach (var prop in properties)
                    {
                        if (prop.CanWrite)
                        {
                            foreach (SettingElement elem in config.SettingProperties)
                            {
                                if (elem.PropertyName.Equals(prop.Name, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // A null property value throws here. The exception is logged
                                    // and wrapped as WriteDllConfigException.
                                    elem.PropertyValue = prop.GetValue(null, null).ToString();
                                }
                            }
                        }
                    }
                    // Save runs only when the section exists. A missing section makes the method
                    // return quietly without writing anything.
                    configuration.Save();
                }
            }
            catch (Exception exc)
            {

                Logging.LogMessage(instance.logger, Logging.LogClass.Fatal, exc, instance.gripsnowDllLocation);
                throw new GripsNowException(Locals.ExWriteDllConfigException, exc,
                    GripsNowException.ErrorCodes.WriteDllConfigException);
            }
        }

        /// <summary>
        ///     Method is separt from the GripsNowSettings because there is the essential URL of what server to use located.
        /// </summary>
        private static void ReadDllConfig()
        {
            try
            {
                Configuration configuration =
                    ConfigurationManager.OpenExeConfiguration(instance.gripsnowDllLocation);
                var config = configuration.GetSection(instance.gripsnowSectionName) as ReadConfigProperties;

                if (config != null)
                {
                    foreach (SettingElement prop in config.SettingProperties)
                    {
                        // Each element writes to the Nested field whose name is PropertyName.
                        // Readonly fields such as saveCheque can only get a value this way.
                        ReflectionHelper.SetFieldValue(prop.PropertyValue, prop.PropertyName, instance);
                    }
                }
                // Counts as set only when the config gives a folder different from the default
                // Personal folder. The default value keeps the working directory as the base.
                instance.userDocumentPathSet = !string.IsNullOrEmpty(instance.userDocumentPath) &&
                    !instance.userDocumentPath.Equals(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                //Append path of deployment when needed
                if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                {
                    // Under ClickOnce the UI options file moves to the deployment data folder and
                    // keeps only its file name.
                    instance.posUIOptions = Path.Combine(
                        System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory,
                        Path.GetFileName(instance.posUIOptions));
                }
                // if userdocumentpath is set, reset it to fit windows version
                new UserDocumentFolder().ReInitializeProperties();
            }
            catch (Exception exc)
            {
                // This runs from the static constructor while logger is still null. A failure here
                // makes every later use of the class throw TypeInitializationException.
                Logging.LogMessage(instance.logger, Logging.LogClass.Fatal, exc,
                    instance.gripsnowDllLocation);
                throw new GripsNowException(Locals.ExReadDllConfigException, exc,
                    GripsNowException.ErrorCodes.ReadDllConfigException);
            }
        }

        private static bool EnablePerformanceMeassurement(bool valueFromConfig)
        {
            // A performance value set through ArgumentValidation takes priority over the config
            // value.
            if (ArgumentValidation.Performance != null)
            {
                return ArgumentValidation.Performance.Value;
            }

            return valueFromConfig;
        }

        #endregion

        private class Nested
        {
            #region Desk and global config settings
            /// <summary>
            /// These defaults are resolved against the working directory at the moment the type
            /// initialises. A later change of directory does not move them.
            /// </summary>
            internal String deskConfigPath = Directory.GetCurrentDirectory() + "\\deskConfig.conf";
            #endregion

            #region Dll settings

            internal readonly String dllConfigExtention = ".config";
            internal String globalConfigPath = Directory.GetCurrentDirectory() + "\\globalConfig.conf";
            internal String issuingCenterConfigPath = Directory.GetCurrentDirectory() + "\\issuingCenter.conf";
            /// <summary>
            /// The location of the executing assembly, the base for the dll config file.
            /// </summary>
            internal readonly String gripsnowDllLocation = Assembly.GetExecutingAssembly().Location;
            internal readonly String gripsnowSectionName = "gripsnowProperties";
            internal bool userDocumentPathSet;
            internal String locationResponseFile = Directory.GetCurrentDirectory() + "\\response.txt";
            internal readonly String tab = "\t";
            internal String tredTablePath = Directory.GetCurrentDirectory() + "\\tredTable.conf";
            internal String blockedCountriespath = Directory.GetCurrentDirectory() + "\\BlockedCountries.conf";
            /// <summary>
            /// Default folder. It counts as "set" only when the config replaces it with another
            /// path.
            /// </summary>
            internal String userDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            internal String dllVersion = String.Empty;
            internal String exeVersion = string.Empty;
            internal ILog logger;
            internal ResourceManager resourceManager;

            #endregion

            #region DeskSettings

            /// <summary>
            ///     Shop addresses of selected desk.
            /// </summary>
            internal String shopAdress1 = string.Empty;

            internal String shopAdress2 = string.Empty;
            internal String shopCity = string.Empty;
            internal String shopCode = string.Empty;
            internal String shopName1 = string.Empty;
            internal String shopName2 = string.Empty;
            internal String shopZip = string.Empty;
            internal int shopCountryCode;
            internal String posUIOptions = string.Empty;
            /// <summary>
            ///     Path for the debug request response data.
            /// </summary>
            internal String debugRequestResponsePath = "DebugRequestResponse";

            /// <summary>
            /// The age settings default to 0 when the config does not give them. At 0 the matching
            /// file is deleted on every ReloadDeskAndGlobalConfig.
            /// </summary>
            internal int getDeskConfigIfOlder;
            internal int getGlobalConfigIfOlder;
            internal int getTredIfOlder;
            internal int getBlockedCountriesIfOlder;
            /// <summary>
            ///     Desk legacy id.
            /// </summary>
            internal String deskLegacyID = String.Empty;

            /// <summary>
            ///     Shop legacy id.
            /// </summary>
            internal String shopLegacyID = String.Empty;
            internal Boolean showGUI = true;
            internal String favoritCountryList = String.Empty;
            internal String tprintertempfilepath = String.Empty;
            internal String editableConfigFilePath = String.Empty;
            //Debug flags
            internal bool useLocalED = true;

            internal bool highPerformanceMeasurement;
            internal String gripsMXReportsUrl = string.Empty;
            internal String uIOptionsDownload = string.Empty;
            internal String printerEpsonLayoutDownload = string.Empty;
            internal String printerStarLayoutDownload = string.Empty;
            internal String configurationBaseURL = string.Empty;
            internal long serviceID;
            internal bool testMode;
            internal bool sendChequeToPrinter;

            internal bool useDllConfigInputOutputSettings;
            /// <summary>
            /// The readonly cheque and save flags can only be set by reflection from the dll
            /// config. No setter exists for them.
            /// </summary>
            internal readonly bool saveCheque;
            internal readonly String chequeInputFilePath = String.Empty;
            internal readonly String chequeOutputFilePath = String.Empty;

            internal readonly bool saveRenderedCheque;

            internal readonly String renderedChequeInputFilePath = String.Empty;
            internal readonly String renderedChequeOutputFilePath = String.Empty;
            internal readonly bool saveTouristEligibleData;

            internal readonly String touristEligibleDataInputFilePath = String.Empty;
            internal readonly String touristEligibleDataOutputFilePath = String.Empty;
            internal bool saveSearchResult;

            internal readonly String searchResultInputFilePath = String.Empty;
            internal readonly String searchResultOutputFilePath = String.Empty;

            internal readonly bool wcfResultChequeToRender;
            /// <summary>
            /// Defaults to 3 confirm retries with a RetryConfirmInterval of 5. The unit of the
            /// interval depends on the caller.
            /// </summary>
            internal int retryConfirm = 3;
            internal int retryConfirmInterval = 5;
            /// <summary>
            /// Default 50. The unit depends on where ConnectionTimeout is used.
            /// </summary>
            internal int connectionTimeout = 50;
            #endregion
        }

    }
}
