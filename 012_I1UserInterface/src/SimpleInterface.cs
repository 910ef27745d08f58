/*
 * Wraps a tax-free cheque back end for point-of-sale callers: a constructor points the library's
 * static path settings and the process working directory at a configuration folder, loads the
 * editable configuration (prompting for it when invalid) and refreshes desk, global and country
 * data. The operations that follow reload the editable configuration, build a request from shop
 * and desk ids, call the back end or open a dialog, and mostly report failures as a numeric code
 * and text in a result struct rather than throwing. Every operation, the static issueCheque
 * included, relies on paths that a constructor has set. State is shared through static
 * GripsNowProperties and EditableConfig values and the working directory, which several methods
 * change and later restore. ReissueCheque keeps an encrypted copy of the cheque that Reprint
 * decrypts, and Dispose only restores the document path changed by the folder constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using TalviTia.GripsNow;
using TalviTia.GripsNow.UserDefinedExceptions;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.Print;
using log4net;
using System.IO.Ports;
using System.Net;
using System.ComponentModel;
using System.Threading;
using System.Reflection;
using System.Security.Principal;
using I1UserInterface;
using System.Security.Cryptography;
using System.Drawing.Printing;
using LogClass = TalviTia.GripsNow.Log.Logging.LogClass;

namespace I1UserInterface {
    /// <summary>
    /// The constructors rewrite process-wide state, namely the static GripsNowProperties paths and
    /// Environment.CurrentDirectory, rather than per-instance fields. Two instances built for
    /// different folders therefore share whichever settings were applied last.
    /// </summary>
    public class SimpleInterface : IDisposable {
        private bool disposed = false;

        
        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers. 
        /// </summary>
        public void Dispose() {
            // Dispose(true) restores UserDocumentPath. SuppressFinalize then stops the finalizer
            // from running Dispose(false) later, which would only set the flag.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected implementation of Dispose pattern. 
        /// </summary>
    
        protected virtual void Dispose(bool disposing) {
            // The disposed flag turns repeated Dispose calls into no-ops, so the path is restored
            // at most once.
            if (!this.disposed) {
                if (disposing) {
                    // memCfg is set only by the folder constructor. With the default constructor
                    // it stays empty, and the document path that constructor pointed at the
                    // assembly folder is left unchanged. The working directory changed by either
                    // constructor is not put back here.
                    if (memCfg != "") {
                        // Puts back the UserDocumentPath captured before the folder constructor
                        // replaced it with the config folder. Only the managed-dispose path does
                        // this; the finalizer path skips it.
                        GripsNowProperties.UserDocumentPath = memUdp;
                    }
                }
                disposed = true;
            }
        }

        // Use C# destructor syntax for finalization code.
        ~SimpleInterface() {
            // Simply call Dispose(false).
            Dispose (false);
        }

        #region Variables

        /// <summary>
        /// Static, so every instance and the static methods write through one logger named after
        /// the declaring type, found by reflection.
        /// </summary>
        private static readonly log4net.ILog logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public List<SIAmountDetails> Detail = new List<SIAmountDetails>();

        public SITouristDetails TouristDetails = new SITouristDetails();
        
        BackgroundWorker bw = new BackgroundWorker();

        public string SalesAssistantCode = "";

        public string InvoiceNumber = "";

        /// <summary>
        /// Set only by the folder constructor and empty with the default one. It is passed to the
        /// PosUIOptions existence checks, but their format string uses only argument {1}, so it
        /// does not change the path checked.
        /// </summary>
        private string ConfigFolder = "";


        /// <summary>
        /// memCfg and memUdp are captured together by the folder constructor: the folder in use,
        /// and the UserDocumentPath that was in force before, which Dispose restores.
        /// </summary>
        private string memCfg = "";
        private string memUdp = "";

        /// <summary>
        /// Becomes false only when the user cancels the settings dialog shown for an invalid
        /// configuration. The constructor then returns at once, skipping the reloads and the
        /// country data download. Exceptions swallowed by the constructors leave it true.
        /// </summary>
        public bool ValidConfig = true;
        #endregion

        #region Structs
        /// <summary>
        /// Input to EligibilityDetection. Each field enables its own check only when set: a
        /// non-empty CdC, a non-empty CountryCode (parsed as an integer), or a non-zero
        /// GrossAmount.
        /// </summary>
        public struct RequestED {
            public string CdC;
            public string CountryCode;
            public decimal GrossAmount;
        }

        /// <summary>
        /// EligibilityDetection starts this at code -1, "Generic Error", CountryCode 999 and
        /// ThresholdAmountLeft -1. Each check that completes then overwrites code with 0.
        /// </summary>
        public struct ResponseED {
            public int code;
            public string ErrorDescription;
            public bool CdcIsEligible;
            public bool CountryIsEligible;
            public bool Threshold;
            public decimal ThresholdAmountLeft;
            public int CountryCode;
        }

        public struct ResponseIssue {
            /// <summary>
            /// Error/Result code 0 = OK
            /// Other code are Gripsmx error code or 
            /// Generic error
            /// code (-1)
            /// 
            /// code (-1005) MinimumPurchase wrong
            /// code (-1004) MinimumPurchase for one vat rate wrong
            /// </summary> 
            public int code;
            public string ErrorDescription;
            public string DocID;
            public decimal refundAmnt;
            /// <summary>
            /// On the early error returns of issueCheque this is the caller's own tinfo. On the
            /// normal path the whole struct is replaced by the form's result.
            /// </summary>
            public SITouristDetails TouristInfo;
        }


        


        /// <summary>
        /// Reprint reports 0 on success, -2001 when no TaxFree file exists and -2002 for any
        /// exception.
        /// </summary>
        public struct ResponseReprint {
            public int code;
            public string ErrorDescription;
        }

        /// <summary>
        /// Action is "VOID" or "REISSUE", and DocID and grossAmount start as the caller's inputs.
        /// Codes set here are 0 for success, -1 for an exception and -1000 for a cancelled search
        /// dialog. A void passes the back end's ResultCode through. A reissue adds -3 for a print
        /// or save failure, -5 for an archive or PDF failure and -1001 when the folder cannot be
        /// created.
        /// </summary>
        public struct ResponseVoidReissue {
            public int code;
            public string ErrorDescription;
            public string DocID;
            public decimal grossAmount;
            public string Action;
        }

        /// <summary>
        /// Bookkeeping for zero-value items in issueCheque. VatRate is the rate a slot tracks (-1
        /// while unused), value is that slot's small fixed magnitude, and element is a counter
        /// whose parity gives the sign of the next item.
        /// </summary>
        private struct VatRates {
            public decimal VatRate;
            public decimal value;
            public int element;
        }

        #endregion

        #region ProgressBar
        
        Progress pg = new Progress();
        #endregion
        
        #region Constructor
        /// <summary>
        /// Roots every path at the folder of the assembly that holds GNSimpleInterface. It then
        /// loads the editable configuration (asking for it through the settings dialog when
        /// invalid), syncs the shop and desk ids, reloads desk and global configuration and
        /// refreshes country data when stale. Errors inside the try block are logged at Debug level
        /// and swallowed, so construction does not fail on them.
        /// </summary>
        public SimpleInterface() {
            Impostazioni Imp = new Impostazioni();
            Imp.loadConfig();
            // Proxy Manager
            if (Properties.Settings.Default.ProxyAddress != "" && Properties.Settings.Default.ProxyAddress != null) {
                // The proxy test runs only when a proxy address is configured; its failures are
                // logged, not thrown.
                ProxyManager();
            }
            
            Logging.LogMessage(logger, LogClass.Debug, "I1 - SimpleInterface without specific folder");
            
            #region Set Property

            string ExecutingFileLocation = Assembly.GetAssembly(typeof(GNSimpleInterface)).Location;

            // Changing the process working directory affects every relative path in the process.
            // The DebugRequestResponsePath "./I1Integration/log" set below therefore resolves
            // under this folder.
            Environment.CurrentDirectory = Path.GetDirectoryName(ExecutingFileLocation);
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Change environment folder to: {0}", Path.GetDirectoryName(ExecutingFileLocation)));

            // Every configuration file path is built from the same folder, so the whole set must
            // sit side by side in the assembly folder.
            GripsNowProperties.OverridePathSettings(String.Format(@"{0}\globalConfig.conf", Path.GetDirectoryName(ExecutingFileLocation)),
                                                    String.Format(@"{0}\issuingCenter.conf", Path.GetDirectoryName(ExecutingFileLocation)),
                                                    Path.GetDirectoryName(ExecutingFileLocation),
                                                    String.Format(@"{0}\tredTable.conf", Path.GetDirectoryName(ExecutingFileLocation)),
                                                    String.Format(@"{0}\BlockedCountries.conf", Path.GetDirectoryName(ExecutingFileLocation)),
                                                    String.Format(@"{0}\editableConfig.conf", Path.GetDirectoryName(ExecutingFileLocation)),
                                                    Path.GetDirectoryName(ExecutingFileLocation),
                                                    String.Format(@"{0}\UIOptions.xml", Path.GetDirectoryName(ExecutingFileLocation)));
            
            GripsNowProperties.TPrinterTempFilePath = String.Format(@"{0}\print_data.xml", Path.GetDirectoryName(ExecutingFileLocation));

            GripsNowProperties.DeskConfigPath = String.Format(@"{0}\deskConfig.conf", Path.GetDirectoryName(ExecutingFileLocation));
            // UserDocumentPath is also where ReissueCheque and Reprint keep the encrypted TaxFree
            // file, since both use it whenever it is non-empty.
            GripsNowProperties.UserDocumentPath = Path.GetDirectoryName(ExecutingFileLocation);
            #endregion

            Assembly entryAssembly = Assembly.GetEntryAssembly();


            // GetEntryAssembly returns null when the process has no managed entry point, for
            // example when this library is loaded from unmanaged code. In that case the executing
            // assembly is passed to SetEntryAssembly.
            if (entryAssembly == null) AssemblyUtilities.SetEntryAssembly(Assembly.GetExecutingAssembly());
            
            try {
    
                #region Load Config
                // load the config file
                TalviTia.GripsNow.EditableConfig.LoadConfig();
                
                
                // When the loaded configuration is invalid, the settings dialog opens on the
                // current folder. Cancel marks ValidConfig false and ends construction; otherwise
                // the file is loaded again, and that second result is not rechecked here.
                if (!TalviTia.GripsNow.EditableConfig.IsConfigValid) {
                    Logging.LogMessage(logger, LogClass.Debug, "I1 - EditableConfig not valid - Ask for credential");
                    Impostazioni Impo = new Impostazioni();
                    Impo.ConfigFolder = Environment.CurrentDirectory;
                    if (Impo.ShowDialog() == DialogResult.Cancel) {
                        ValidConfig = false;
                        return;
                    }
                    
                    TalviTia.GripsNow.EditableConfig.LoadConfig();
                }
       
                // When cached shop data exists and its DeskID differs from the editable config,
                // both ids are copied over and a forced reload runs. The ordinary reload below
                // runs in every case.
                if (TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData != null && TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.DeskID != TalviTia.GripsNow.EditableConfig.DeskId) {
                    Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 -Changing ShopID and DeskID  From:{0} - {1} to: {2} - {3}", TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.ShopID, TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.DeskID, TalviTia.GripsNow.EditableConfig.ShopId, TalviTia.GripsNow.EditableConfig.DeskId));
                    TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.ShopID = TalviTia.GripsNow.EditableConfig.ShopId;
                    TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.DeskID = TalviTia.GripsNow.EditableConfig.DeskId;
                    GripsNowProperties.ReloadDeskAndGlobalConfigForceReload();
                }
                GripsNowProperties.ReloadDeskAndGlobalConfig();
                
                GripsNowProperties.DebugRequestResponsePath = "./I1Integration/log";
                #endregion
                
                // Country-specific data is downloaded when the UI options file is missing or old.
                // Example: a file written at 14:00 on day D with GetConfigIfOlder 7 gives a
                // threshold of midnight starting day D+7 minus 1 ms, so the refresh comes at the
                // last millisecond of day D+6. With 0 the threshold has already passed, so every
                // construction downloads.
                if (!File.Exists(String.Format(@"{1}", ConfigFolder, GripsNowProperties.PosUIOptions))) {
                    IDeskInfo dInfo = new DeskInfo();

                    dInfo.ShopData = TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData;
                    GripsNowProperties.DownloadCountrySpecificData(dInfo); 
                } else if (File.GetLastWriteTime(String.Format(@"{1}", ConfigFolder, GripsNowProperties.PosUIOptions)).Date.AddDays(GripsNowProperties.GetConfigIfOlder).AddMilliseconds(-1) <= DateTime.Now) {
                    IDeskInfo dInfo = new DeskInfo();

                    dInfo.ShopData = TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData;
                    GripsNowProperties.DownloadCountrySpecificData(dInfo); 
                }

            } catch (Exception e) {
                // Any failure here, including from the dialog or a download, is logged at Debug
                // level only, and the constructor completes with ValidConfig still true.
                Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - EditableConfig not valid - {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Copies the files of sourceDirName into destDirName, creating it when missing, and
        /// recurses into subfolders when copySubDirs is true. CopyTo is called with overwrite
        /// false, so a file that already exists in the destination raises an IOException and stops
        /// the copy part-way.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs) {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists) {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName)) {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files) {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs) {
                // The subfolder list was taken before the destination was created, so a
                // destination inside the source is not copied into itself during this pass.
                foreach (DirectoryInfo subdir in dirs) {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Does the same set-up as the default constructor, but rooted at _ConfigFolder. It creates
        /// the folder, seeds it with a copy of the assembly's Printing folder, and points all paths
        /// and the working directory there. It also records the previous UserDocumentPath for
        /// Dispose and retries the settings dialog when reloading the desk and global configuration
        /// fails.
        /// </summary>
        public SimpleInterface(string _ConfigFolder) {
            Impostazioni Imp = new Impostazioni();
            Imp.loadConfig(_ConfigFolder);
            // Proxy Manager
            if (Properties.Settings.Default.ProxyAddress != "" && Properties.Settings.Default.ProxyAddress != null) {
                ProxyManager();
            }

            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - SimpleInterface folder:{0}", _ConfigFolder));

            ConfigFolder = _ConfigFolder; 

            
            #region Set Property
            memCfg = _ConfigFolder;
            memUdp = GripsNowProperties.UserDocumentPath;
            var principal = Thread.CurrentThread.ExecutionContext;
            Assembly entryAssembly = Assembly.GetEntryAssembly();


            if (entryAssembly == null) AssemblyUtilities.SetEntryAssembly(Assembly.GetExecutingAssembly());
            
            try {
                if (!Directory.Exists(ConfigFolder))
                    Directory.CreateDirectory(ConfigFolder);

                // The Printing folder is copied from the assembly folder only when the config
                // folder has none yet. An existing one, even a partial one, is kept as it is.
                if (!Directory.Exists(String.Format("{0}/{1}", ConfigFolder, "Printing"))) {
                    Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Generating thermal printer driver: {0} ", ConfigFolder));
                    string ExecutingFilePath = Assembly.GetAssembly(typeof(GNSimpleInterface)).Location;
                    // If the directory doesn't exist, create it.
                    DirectoryCopy(String.Format(@"{0}/Printing", Path.GetDirectoryName(ExecutingFilePath)), String.Format("{0}/{1}", ConfigFolder, "Printing"),true);
                }
                //Change folder to new config folder
                Environment.CurrentDirectory = ConfigFolder;

                // Unlike the default constructor, this one sets DeskConfigPath and
                // UserDocumentPath only after the editable config has been loaded and checked
                // below.
                GripsNowProperties.OverridePathSettings(String.Format(@"{0}\globalConfig.conf", ConfigFolder),
                                                    String.Format(@"{0}\issuingCenter.conf", ConfigFolder),
                                                    ConfigFolder,
                                                    String.Format(@"{0}\tredTable.conf", ConfigFolder),
                                                    String.Format(@"{0}\BlockedCountries.conf", ConfigFolder),
                                                    String.Format(@"{0}\editableConfig.conf", ConfigFolder),
                                                    ConfigFolder,
                                                    String.Format(@"{0}\UIOptions.xml", ConfigFolder));

                GripsNowProperties.TPrinterTempFilePath = String.Format(@"{0}\print_data.xml", ConfigFolder);
            


                Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Override all path with folder:{0}", _ConfigFolder));
                #endregion
                // load the config file
                TalviTia.GripsNow.EditableConfig.LoadConfig();
                // AlreadySet records that the settings dialog was shown during this construction.
                // A later reload failure then throws instead of showing the dialog a second time.
                bool AlreadySet = false;

                // Here the desk id sync runs before the validity check, in the reverse order of
                // the default constructor. It copies the ids from the first load, even if the
                // dialog below changes them.
                if (TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData != null && TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.DeskID != TalviTia.GripsNow.EditableConfig.DeskId) {
                    Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 -Changing ShopID and DeskID  From:{0} - {1} to: {2} - {3}", TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.ShopID, TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.DeskID, TalviTia.GripsNow.EditableConfig.ShopId, TalviTia.GripsNow.EditableConfig.DeskId));
                    TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.ShopID = TalviTia.GripsNow.EditableConfig.ShopId;
                    TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData.DeskID = TalviTia.GripsNow.EditableConfig.DeskId;
                    GripsNowProperties.ReloadDeskAndGlobalConfigForceReload();
                    GripsNowProperties.DebugRequestResponsePath = "./I1Integration/log";
                }
                // Cancel marks ValidConfig false and returns, which leaves UserDocumentPath and
                // DeskConfigPath as they were before this constructor ran.
                if (!TalviTia.GripsNow.EditableConfig.IsConfigValid) {
                    Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Configuration not valid or not present in folder:{0}", _ConfigFolder));
                    Impostazioni Impo = new Impostazioni();
                    Impo.ConfigFolder = ConfigFolder;
                    if (Impo.ShowDialog() ==  DialogResult.Cancel) {
                            ValidConfig = false;
                        return;
                    }
                    
                    TalviTia.GripsNow.EditableConfig.LoadConfig();
                    AlreadySet = true;
                }

                /***** Post Editable load *****/
                GripsNowProperties.UserDocumentPath = ConfigFolder;

                GripsNowProperties.DeskConfigPath = String.Format(@"{0}\deskConfig.conf", ConfigFolder);
                // Reload failures are sorted by the exception two levels down. A
                // GetTredTableException turns UseLocalED off, writes that to the config and
                // reloads once more. Any other failure shows the settings dialog if it has not
                // been shown yet, and throws otherwise.
                try {
                    GripsNowProperties.ReloadDeskAndGlobalConfig();
                    GripsNowProperties.DebugRequestResponsePath = "./I1Integration/log";
                } catch (Exception e) {
                    // The "is" test is false for a null inner exception, so a shallow exception
                    // chain takes the dialog branch.
                    if (!(e.InnerException != null && e.InnerException.InnerException is GetTredTableException)) {
                        if (!AlreadySet) {
                            Impostazioni Impo = new Impostazioni();
                            Impo.ConfigFolder = ConfigFolder;                          
                            // The dialog result is not checked on this path, so a Cancel still
                            // continues with the reloaded editable config.
                            Impo.ShowDialog();
                            TalviTia.GripsNow.EditableConfig.LoadConfig();
                        } else {
                            // This exception is caught by the outer catch and only logged, so the
                            // caller still gets an instance with ValidConfig true.
                            throw new Exception("Server unreachable or wrong credentials");
                        }
                    } else {
                        GripsNowProperties.UseLocalED = false;
                        GripsNowProperties.WriteToConfig();
                        // This reload has no handler of its own; if it fails, the outer catch logs
                        // the failure.
                        GripsNowProperties.ReloadDeskAndGlobalConfig();
                    }
                    
                }
                
                // Same staleness rule as in the default constructor; only the second format
                // argument, PosUIOptions, forms the path.
                if (!File.Exists(String.Format(@"{1}", ConfigFolder, GripsNowProperties.PosUIOptions))) {
                    IDeskInfo dInfo = new DeskInfo();

                    dInfo.ShopData = TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData;
                    GripsNowProperties.DownloadCountrySpecificData(dInfo); 
                } else if (File.GetLastWriteTime(String.Format(@"{1}", ConfigFolder, GripsNowProperties.PosUIOptions)).Date.AddDays(GripsNowProperties.GetConfigIfOlder).AddMilliseconds(-1) <= DateTime.Now) {
                    IDeskInfo dInfo = new DeskInfo();

                    dInfo.ShopData = TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.ShopData;
                    GripsNowProperties.DownloadCountrySpecificData(dInfo); 
                }
                
            } catch (Exception e) {
                // This constructor logs at Error level, where the default constructor logs at
                // Debug.
                Logging.LogMessage(logger, LogClass.Error, e);
            }
        }
        #endregion

        #region FillDeskProperties
        /// <summary>
        /// Reads the desk configuration, requesting it first if the file is missing
        /// </summary>
        /// <returns></returns>
        static internal IDeskConfiguration FillDeskProperties() {
            // When the desk configuration file is missing, a GripsNow object is built with the
            // getdeskconfiguration action argument before the file is read. The "as" cast gives
            // null when the stored object is not an IDeskConfiguration. "throw;" rethrows with the
            // original stack trace.
            try {
                if (!File.Exists(GripsNowProperties.DeskConfigPath)) {
                    string[] ShopTestInformationStringArgs = { "-action=getdeskconfiguration" };
                    GripsNow gn = new GripsNow(ShopTestInformationStringArgs);
                }
                
                return HandleGripsMXResult.ReadFromBinary(GripsNowProperties.DeskConfigPath) as IDeskConfiguration;
            } catch (Exception e) {
                e.ToString();
                throw;
            }
        }
        #endregion

        #region Function

        /// <summary>
        /// Return the first exception message
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Exception GetFirstException(Exception ex) {
            // Get the inner exception.
            if (ex.InnerException == null) return ex;
            else
                return GetFirstException(ex.InnerException);
        }
        /// <summary>
        /// Issue Cheque from api
        /// </summary>
        /// <param name="save">
        /// True = Save the pdf file
        /// False = Don't save
        /// </param>
        /// <param name="path">
        /// If the pdf file is saved can set an extrapath where the file will be saved
        /// </param>
        /// <param name="Lista">
        /// This list represent all items that will be refunded
        /// </param>
        /// <param name="tinfo">
        /// Information about the tourist
        /// </param>
        /// <param name="InvoiceNumber">
        /// Sale Number
        /// </param>
        /// <param name="isContingency">
        /// During contingency, True / False
        /// </param>
        /// <param name="ContingencyDocID">
        /// Document ID of the refund issue during contingency
        /// </param>
        /// <param name="FreeText">
        /// FreeText
        /// </param>
        /// <param name="PurchaseDate">
        /// Date of the purchase
        /// </param>
        /// <param name="SAC">
        /// Sale Assistant Code
        /// </param>
        /// <returns></returns>
        /// 
        public static ResponseIssue issueCheque(bool save, string path, List<SIAmountDetails> Lista, SITouristDetails tinfo, string InvoiceNumber, bool isContingency, string ContingencyDocID, string FreeText, DateTime PurchaseDate, string SAC) {
            // The random number only tags the start and end log lines of one call so they can be
            // paired. It runs from 0 to 999 and can repeat across calls.
            Random rnd = new Random();
            int id = rnd.Next(1000);
            Logging.LogMessage(logger, LogClass.Debug, string.Format("[{0}] ************************* Starting I1 Transaction *************************", id));
            Logging.LogMessage(logger, LogClass.Debug, "I1 -Impostazioni Constructor ");
            // The result starts as a failure with code -1 and becomes the form's result only once
            // the form has run. Every early return below hands the caller's tinfo back.
            ResponseIssue back = default(ResponseIssue);
            back.code = -1;
            back.DocID = "";
            back.ErrorDescription = "";
            back.TouristInfo = new SITouristDetails();
            IDeskConfiguration deskConfig = null;

            Logging.LogMessage(logger, LogClass.Info, "I1 - Issue request");
            try {
                TalviTia.GripsNow.EditableConfig.LoadConfig();
                // When neither a printer name nor a port is configured, the name is set to
                // "Default WS printer" and saved. ReissueCheque and Reprint read that name as the
                // system default printer.
                if (TalviTia.GripsNow.EditableConfig.Printer.PrinterName == null || TalviTia.GripsNow.EditableConfig.Printer.PrinterName == "") {
                    if (TalviTia.GripsNow.EditableConfig.Printer.PortName == null || TalviTia.GripsNow.EditableConfig.Printer.PortName == "") {
                        Impostazioni Impo = new Impostazioni();
                        TalviTia.GripsNow.EditableConfig.LoadConfig();
                        if (TalviTia.GripsNow.EditableConfig.Printer.PrinterName == null || TalviTia.GripsNow.EditableConfig.Printer.PrinterName == "") {
                            TalviTia.GripsNow.EditableConfig.Printer.PrinterName = "Default WS printer";
                            TalviTia.GripsNow.EditableConfig.saveConfig();
                        }
                    }
                }
                // The desk configuration is read here because its services supply the minimum
                // purchase checked below. Any failure in this block returns -1 with the innermost
                // exception message from GetFirstException.
                deskConfig = HandleGripsMXResult.ReadFromBinary(GripsNowProperties.DeskConfigPath) as IDeskConfiguration;
            } catch (Exception e) {
                Logging.LogMessage(logger, LogClass.Error, e);
                back.code = -1;
                back.ErrorDescription = string.Format("{0}", GetFirstException(e).Message);
                back.TouristInfo = new SITouristDetails();
                back.TouristInfo = tinfo;
                return back;
            }
            
            decimal tot = new decimal(0);
            // There are four slots for zero-value items, each starting with rate -1 (unused). The
            // counters start at 0, 1, 0, 1, so the first zero-value item at the first or third new
            // rate gets a plus sign, and at the second or fourth a minus sign.
            VatRates[] mem = new VatRates[4];
            int index = 0;
            for (int i = 0; i < 4; i++) {
                mem[i].VatRate = new decimal(-1);
                if (i == 0) {
                    mem[i].element = 0;
                } else if (i == 1) {
                    mem[i].element = 1;
                } else if (i == 2) {
                    mem[i].element = 0;
                } else if (i == 3) {
                    mem[i].element = 1;
                }
            }

            List<TalviTia.GripsNow.Interfaces.DetailedAmounts> ListGoods = new List<TalviTia.GripsNow.Interfaces.DetailedAmounts>();
            // Properties are assigned through the foreach variable, which the language allows only
            // for reference types. The amounts filled in below are therefore written into the
            // caller's own SIAmountDetails objects.
            foreach (SIAmountDetails Single in Lista) {
                // calcolo netAmount e vatAmount se non sono stati inseriti
                #region Calcoli Soglie
                if (Single.NetAmount == 0)
                    Single.NetAmount = Math.Round(Single.GrossAmount / (Single.VATRate / 100 + 1), 2);
                // Math.Round on a decimal rounds to two decimals with banker's rounding. For
                // example, gross 10 at 22% gives net 10 / 1.22 = 8.197 → 8.20 and VAT 10 - 8.20 = 1.80;
                // gross 122 at 22% gives 100 and 22.
                if (Single.VATAmount == 0)
                    Single.VATAmount = Math.Round(Single.GrossAmount - Single.NetAmount, 2);
                // A zero quantity leaves both unit amounts at zero rather than dividing by zero.
                if (Single.UnitNetAmount == 0 && Single.Quantity != 0) {
                    // Like NetAmount, this keeps two decimals before dividing by quantity. For
                    // example, gross 10 at 22% with quantity 4 gives 8.1967 × 100 = 819.67 → 820,
                    // then / 100 = 8.20, then / 4 = 2.05.
                    Single.UnitNetAmount = Math.Round(Single.GrossAmount / (Single.VATRate / 100 + 1) * 100) / 100 / Single.Quantity;
                }
                if (Single.UnitVATAmount == 0 && Single.Quantity != 0) {
                    // Uses the already rounded VATAmount, so gross 10 at 22% with quantity 4 gives
                    // 1.80 / 4 = 0.45.
                    Single.UnitVATAmount = Single.VATAmount / Single.Quantity;
                }
                // A missing UnitQuantity falls back to Quantity.
                if (Single.UnitQuantity == 0) {
                    Single.UnitQuantity = Single.Quantity;
                }
                #endregion

                TalviTia.GripsNow.Interfaces.DetailedAmounts det = new TalviTia.GripsNow.Interfaces.DetailedAmounts();
                det.IsLuxury = Single.IsLuxury;
                det.Measure = Single.Measure;
                det.MeasurementUnit = Single.MeasurementUnit;
                det.Refundable = Single.Refundable;
                det.GoodDescription = Single.GoodDescription;
                det.GoodDetailDescription = Single.GoodDetailDescription;
                det.GoodID = Single.GoodID;
                det.GrossAmount = Single.GrossAmount;
                det.NetAmount = Single.NetAmount;
                det.ProductCode = Single.ProductCode;
                det.Quantity = Single.Quantity;
                det.ReceiptDate = Single.ReceiptDate;
                det.ReceiptNumber = Single.ReceiptNumber;
                det.UnitGrossAmount = Single.UnitGrossAmount;
                det.UnitNetAmount = Single.UnitNetAmount;
                det.UnitVATAmount = Single.UnitVATAmount;
                det.VATAmount = Single.VATAmount;
                det.VATRate = Single.VATRate;
                det.UnitQuantity = Single.UnitQuantity;

                // Items with any value go straight into the request. An item whose gross and net
                // sum to zero is sent only when the FreeItems setting is on and either a slot is
                // still free or its rate already owns one. Otherwise it is left out of the
                // request, though tot still adds its gross.
                if (Single.GrossAmount + Single.NetAmount != 0) {
                    ListGoods.Add(det);
                } else if (Properties.Settings.Default.FreeItems && (index < mem.Length || Array.Exists(mem, m => m.VatRate == det.VATRate))) {
                    Decimal total = new decimal(0.001);
                    bool found = false;
                    int sign = 0;
                    int element = 0;
                    // Searches for the slot already tracking this rate. When one is found, its
                    // magnitude is reused and its counter is read and then advanced, so successive
                    // zero-value items at one rate alternate in sign.
                    foreach (VatRates Separate in mem) {
                        if (det.VATRate == Separate.VatRate) {
                            total = Separate.value;
                            found = true;
                            sign = mem[element].element;
                            mem[element].element++;
                        }
                        element++;
                    }
                    // A new rate takes the next free slot, with magnitude 0.001 times its
                    // position. Example: the first zero item at 22% goes to slot 0 as +0.001 and
                    // the second at 22% becomes -0.001. The first at 10% goes to slot 1, whose
                    // counter starts at 1, as -0.002, and the next is +0.002. Each pair at one
                    // rate cancels exactly.
                    if (!found) {
                        mem[index].VatRate = det.VATRate;
                        mem[index].value = new decimal(0.001) * (index + 1);
                        total = mem[index].value;
                        sign = mem[index].element;
                        mem[index].element++;
                        index++;
                    }
                    // The sign is -1 raised to the counter, computed as a double and cast back.
                    // For magnitudes like 0.001, the double-to-decimal conversion keeps 15
                    // significant digits, so the value comes back exact.
                    det.GrossAmount = (decimal)((Math.Pow(-1, sign)) * (double)total);

                    ListGoods.Add(det);
                }
                // tot sums the caller's gross amounts, so the ±0.001 values given to zero-value
                // items never count toward the minimum purchase check.
                tot = tot + Single.GrossAmount;
            }
            
            #region Check Minimum Amount  
            // mAmount is the smallest non-zero MinimumPurchase only when no zero comes last. A
            // zero replaces the current value, and the next service then restarts from its own
            // minimum. Examples: 50, 0, 30 gives 30, while 50, 30, 0 gives 0. With no services it
            // stays 0 and the check always passes.
            Decimal mAmount = new decimal(0);
            foreach (TalviTia.GripsNow.Interfaces.Data.IService ser in deskConfig.ServicesI) {
                if (mAmount == new decimal(0)) mAmount = ser.MinimumPurchase;
                if (ser.MinimumPurchase < mAmount) mAmount = ser.MinimumPurchase;
            }
            // The test is strict, so a total equal to the minimum is accepted.
            if (tot < mAmount) {
                Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Minimum Amount {0} not reached", mAmount));
                back.code = -1005;
                back.ErrorDescription = String.Format("I1 - Minimum Amount {0} not reached", mAmount);
                back.TouristInfo = new SITouristDetails();
                back.TouristInfo = tinfo;
                return back;
            }
            #endregion

            #region Check MinimumAmountVAT
            // The optional per-rate check sums the request's gross amounts, including the ±0.001
            // values, per VAT rate in up to ten rows. Every rate must then reach the same mAmount.
            // Example: with mAmount 50, items of 40 at 22% and 30 at 10% pass the total check at
            // 70 but fail here with -1004 for rate 22.
            if (Properties.Settings.Default.MinAmountVat) {
                decimal[,] mVat = new decimal[10, 2];
                index = 0;
                foreach (TalviTia.GripsNow.Interfaces.DetailedAmounts Single in ListGoods) {
                    bool EqVat = false;
                    for (int j = 0; j < 10; j++) {
                        if (Single.VATRate == mVat[j, 0]) {
                            mVat[j, 1] += Single.GrossAmount;
                            EqVat = true;
                            break;
                        }
                    }
                    if (!EqVat) {
                        mVat[index, 0] = Single.VATRate;
                        mVat[index, 1] = Single.GrossAmount;
                        index++;
                    }
                }

                for (int j = 0; j < 10; j++) {
                    // Rows where both the rate and the sum are zero are treated as unused and
                    // skipped.
                    if (mVat[j, 0] != 0 || mVat[j, 1] != 0) {
                        if (mVat[j, 1] < mAmount) {
                            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Minimum Amount {0} not reached for VAT rate {1}", mAmount, mVat[j, 0]));

                            back.code = -1004;
                            back.ErrorDescription = String.Format("I1 - Minimum Amount {0} not reached for VAT rate {1}", mAmount, mVat[j, 0]);
                            back.TouristInfo = new SITouristDetails();
                            back.TouristInfo = tinfo;
                            return back;
                        }
                    }
                }
            }

            #endregion

            GNSimpleInterface temp;
            IGlobalConfiguration globalconfig;
                
            #region SimpleInterface static UI
            try {
                
                // The issuing form does the remaining work. This method only fills in the form's
                // inputs and then reads back its result field.
                temp = new GNSimpleInterface();
                globalconfig = HandleGripsMXResult.ReadFromBinary(GripsNowProperties.GlobalConfigPath) as IGlobalConfiguration;
                if (InvoiceNumber == null)
                    InvoiceNumber = "";
              
                List<ICountry> tempCountries = new List<ICountry>();
                // The same country list object is assigned to all three country properties of the
                // tourist block.
                tempCountries.AddRange(globalconfig.CountriesI);
                temp.touristBlock1.Countries = tempCountries;
                tinfo.Street = tinfo.Address;
                temp.touristBlock1.PassPortIssuingCountries = tempCountries;
                temp.touristBlock1.TouristCountries = tempCountries;
                temp.touristBlock1.TouristDetails = tinfo;
                temp.isContingency = isContingency;
                temp.ContingencyDocID = ContingencyDocID;
                temp.FreeText = FreeText;
                temp.PurchaseDate = PurchaseDate;
                // 999 is the country code EligibilityDetection returns by default, and it reaches
                // the form as 0.
                if (tinfo.CountryCode != 999) {
                    temp.touristBlock1.TouristDetails.CountryCode = tinfo.CountryCode;
                } else {
                    temp.touristBlock1.TouristDetails.CountryCode = 0;
                }

                temp.tokenInput1.Text = tinfo.identifier;
                temp.InvoiceNumber = InvoiceNumber;
                temp.checkIsLuxury(ListGoods);
                temp.List_goods = ListGoods;
                temp.save = save;
                temp.folder = path;
                temp.SaleAssistantCode = SAC;
                // With the UInterface setting off, GNS_Load runs without showing the form. With it
                // on, the form is shown modally and the call blocks until the form closes.
                if (!Properties.Settings.Default.UInterface) {
                    temp.GNS_Load();
                } else {
                    temp.ShowDialog();
                }
                
                // Reached only when the form code did not throw. back is replaced as a whole, so
                // its code and tourist info come from the form.
                back = temp.result;

            } catch (TypeInitializationException err) {
                Logging.LogMessage(logger, LogClass.Error, err);
                back.ErrorDescription = err.Message.ToString();
                if (err.InnerException != null) {
                    back.ErrorDescription = err.InnerException.Message;
                }
            } catch (Exception err) {
                Logging.LogMessage(logger, LogClass.Error, err);
                back.ErrorDescription = err.Message.ToString();
                if (err.InnerException != null) {
                    back.ErrorDescription = err.InnerException.Message;
                }
            }
            #endregion

            Logging.LogMessage(logger, LogClass.Debug, string.Format("[{0}] *************************  Ending I1 Transaction  *************************",id));
            return back;
        }
        /// <summary>
        /// Void Cheque from api
        /// </summary>
        /// <param name="DocID">
        /// Document ID of the refund you want to void
        /// </param>
        /// <param name="value">
        /// This value is used as double check the value of the refund
        /// </param>
        /// <returns></returns>
        /// 
        public ResponseVoidReissue VoidCheque(string DocID, decimal value) {
            // With a DocID, builds a void request from the editable config's shop and desk ids
            // plus the stored legacy ids and country code, and returns the back end's code and
            // message. Without a DocID, the search dialog handles the transaction and its result
            // is returned as it is.
            Logging.LogMessage(logger, LogClass.Debug, string.Format("************************* Starting I1 Transaction *************************"));
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 -Impostazioni Constructor "));

            Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Void request"));
            ResponseVoidReissue back;
            back.Action = "VOID";
            // code starts at 0, so only the back end, the dialog or an exception can turn it into
            // a failure.
            back.code = 0;
            back.ErrorDescription = "";
            back.DocID = DocID;
            back.grossAmount = value;
            try {
                if (DocID != "" && DocID != null) {
                    Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - DocID: {0} Gross Amount: {1}", DocID, value));

                    VoidRequest vr = new VoidRequest();

                    TalviTia.GripsNow.EditableConfig.LoadConfig();
                            
                    vr.ShopI = new ShopInformation();
                    vr.ShopI.DeskLegacyID = GripsNowProperties.DeskLegacyID;
                    vr.ShopI.DeskID = TalviTia.GripsNow.EditableConfig.DeskId;
                    vr.ShopI.ShopID = TalviTia.GripsNow.EditableConfig.ShopId;
                    vr.ShopI.ShopLegacyID = GripsNowProperties.ShopLegacyID;
                    vr.ShopI.ShopCountryCode = GripsNowProperties.ShopCountryCode;

                    vr.NumericDocIdentifier = DocID;
                    vr.TotalGrossAmount = value;
                    GripsNow gn = new GripsNow();
                    IVoidResult gr = gn.VoidCheque(vr);
                    back.code = gr.ResultCode;
                    back.ErrorDescription = gr.ResultMessage;
                    // A zero code with a null message becomes "OK"; a zero code that comes with a
                    // message keeps that message.
                    if (gr.ResultCode == 0 && gr.ResultMessage == null) {
                        back.ErrorDescription = "OK";
                    }
                } else {
                    Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Without DocID and Value - Show Search Transaction"));
                    SearchTX ST = new SearchTX();
                    ST.Command = "Void";
                    ST.ShowDialog();
                    // A null ErrorDescription in the dialog's result is treated as a cancel and
                    // reported as -1000.
                    if (ST._back.ErrorDescription != null) {
                        back = ST._back;
                    } else {
                        Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Operation canceled by user"));
                        back.code = -1000;
                        back.ErrorDescription = "Operation canceled by the user";
                    }
                }
            } catch (Exception err) {
                Logging.LogMessage(logger, LogClass.Error, err);
                back.code = -1;
                // Only one level of InnerException is used here, unlike the full unwinding in
                // GetFirstException.
                if (err.InnerException != null) {
                    back.ErrorDescription = err.InnerException.Message;
                } else {
                    back.ErrorDescription = err.Message.ToString();
                }
            }
            Logging.LogMessage(logger, LogClass.Debug, string.Format("*************************  Ending I1 Transaction  *************************"));
            return back;
        }
        /// <summary>
        /// Reissue Cheque from api
        /// </summary>
        /// <param name="DocID">
        /// Document ID of the refund you want to void
        /// </param>
        /// <param name="value">
        /// This value is used as double check the value of the refund
        /// </param>
        /// <param name="save">
        /// True = Save the pdf file
        /// False = Don't save
        /// </param>
        /// <param name="folder">
        /// If the pdf file is saved can set an extrapath where the file will be saved
        /// </param>
        /// <returns></returns>
        /// 
        public ResponseVoidReissue ReissueCheque(string DocID, decimal value, bool save, string folder) {
            // Reissues a cheque by DocID and then prints it or saves it to SaveTFFolder. It keeps
            // an encrypted copy as the TaxFree file that Reprint reads and can save a PDF. Without
            // a DocID the search dialog does the work. After the reissue succeeds, each later step
            // that fails sets its own code but does not stop the steps after it, so the last
            // failing step's code is returned.
            Logging.LogMessage(logger, LogClass.Debug, string.Format("************************* Starting I1 Transaction *************************"));
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 -Impostazioni Constructor "));

            Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Reissue request"));
            ResponseVoidReissue back;
            back.Action = "REISSUE";
            back.code = 0;
            back.ErrorDescription = "";
            back.DocID = DocID;
            back.grossAmount = value;
            
            try {
                if (DocID != "" && DocID != null) {
                    Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - DocID: {0} Gross Amount: {1}", DocID, value));

                    TalviTia.GripsNow.EditableConfig.LoadConfig();
                    // The settings dialog opens only when the printer name is null or empty and
                    // the port name equals the empty string. Its result is not checked, and the
                    // request goes ahead either way.
                    if (TalviTia.GripsNow.EditableConfig.Printer.PrinterName == null || TalviTia.GripsNow.EditableConfig.Printer.PrinterName == "") {
                        if (TalviTia.GripsNow.EditableConfig.Printer.PortName == "") {
                            Impostazioni Impo = new Impostazioni();
                            Impo.ShowDialog();
                        }
                    }
                   
                    ReIssueRequest rr = new ReIssueRequest();
                    rr.ShopI = new ShopInformation();
                    rr.ShopI.DeskLegacyID = GripsNowProperties.DeskLegacyID;
                    rr.ShopI.DeskID = TalviTia.GripsNow.EditableConfig.DeskId;
                    rr.ShopI.ShopID = TalviTia.GripsNow.EditableConfig.ShopId;
                    rr.ShopI.ShopLegacyID = GripsNowProperties.ShopLegacyID;
                    rr.ShopI.ShopCountryCode = GripsNowProperties.ShopCountryCode;

                    rr.NumericDocIdentifier = DocID;
                    rr.TotalGrossAmount = value;
                
                    // The working directory is switched to the document folder for the request and
                    // put back at the end of this branch. It is also switched to the assembly
                    // folder around each print.
                    string tempExecCurrDir = Environment.CurrentDirectory;
                    string ExecutingFilePath = Assembly.GetAssembly(typeof(GNSimpleInterface)).Location;
                    string ExecutablePath = Path.GetDirectoryName(ExecutingFilePath);
                    if (GripsNowProperties.UserDocumentPath != "") {
                        ExecutablePath = GripsNowProperties.UserDocumentPath;
                    }
                    Environment.CurrentDirectory = ExecutablePath;

                    GripsNow gn = new GripsNow();
                    if (!TalviTia.GripsNow.EditableConfig.UseLocalLayout) {
                        IMimeObject gr = null;
                        try {
                            // A failed reissue returns -1 at once, before anything is printed,
                            // saved or archived.
                            gr = gn.ReissueRenderedCheque(rr);
                            back.DocID = gr.NumericDocIdentifier;
                            back.ErrorDescription = "OK";

                        } catch (Exception err) {
                            Logging.LogMessage(logger, LogClass.Error, err);
                            back.code = -1;
                            back.ErrorDescription = (err.InnerException ?? err).Message;
                            return back;
                        }

                        try {
                        
                            // An empty SaveTFFolder means the cheque is printed. Otherwise the
                            // folder is created if needed and the rendered form is written there
                            // as TaxFreeLastForm, with the MIME type as the extension.
                            if (Properties.Settings.Default.SaveTFFolder == "") {
                                // "Default WS printer", matched case-insensitively through
                                // ToUpper, stands for the system default printer. Its real name is
                                // read from a new PrintDocument and used for the print, then the
                                // placeholder is set back in the in-memory config.
                                if (TalviTia.GripsNow.EditableConfig.Printer.PrinterName.ToUpper() == "DEFAULT WS PRINTER") {
                                    
                                    
                                    Logging.LogMessage(logger, LogClass.Debug, string.Format("Printing on default printer"));
                                    PrintDocument pd = new PrintDocument();
                                    TalviTia.GripsNow.EditableConfig.Printer.PrinterName = pd.PrinterSettings.PrinterName;
                                    Environment.CurrentDirectory = Path.GetDirectoryName(ExecutingFilePath);
                                    HandleGripsMXResult.ResultToPrinter(gr, FileVerbs.Print);
                                    Environment.CurrentDirectory = ExecutablePath;
                                    TalviTia.GripsNow.EditableConfig.Printer.PrinterName = "Default WS printer";
                                } else {
                                    Logging.LogMessage(logger, LogClass.Debug, string.Format("Printing in progress"));
                                    Environment.CurrentDirectory = Path.GetDirectoryName(ExecutingFilePath);
                                    HandleGripsMXResult.ResultToPrinter(gr, FileVerbs.Print);
                                    Environment.CurrentDirectory = ExecutablePath;
                                }
                            } else {
                                if (!System.IO.Directory.Exists(Properties.Settings.Default.SaveTFFolder)) {
                                    System.IO.Directory.CreateDirectory(Properties.Settings.Default.SaveTFFolder);
                                }
                                Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Save TaxFree in folder:{0}",Properties.Settings.Default.SaveTFFolder));
                                HandleGripsMXResult.ResultToFilesystem(gr as Object, String.Format(@"{0}\TaxFreeLastForm.{1}", Properties.Settings.Default.SaveTFFolder, gr.MimeType));
                                Logging.LogMessage(logger, LogClass.Debug, String.Format("I1 - Saved File TaxFree"));
                                Environment.CurrentDirectory = ExecutablePath;
                            }
                        } catch (Exception err) {
                            Logging.LogMessage(logger, LogClass.Error, err);
                            // -3 marks a print or save failure; the archive and PDF steps still
                            // run after it.
                            back.code = -3;
                            back.ErrorDescription = (err.InnerException ?? err).Message.ToString();
                        }

                        try {
                            // The encrypted TaxFree file goes to UserDocumentPath when that is set
                            // and to the assembly folder otherwise, the same rule Reprint uses to
                            // find it. The plain TF file is deleted right after encryption.
                            if (GripsNowProperties.UserDocumentPath != "") {
                                ExecutablePath = GripsNowProperties.UserDocumentPath;
                            }
                            HandleGripsMXResult.WriteToBinary(gr, String.Format(@"{0}\TF",ExecutablePath));
                            GNSimpleInterface.Encrypt(String.Format(@"{0}\TF", ExecutablePath), ExecutablePath + "\\TaxFree", "<encryption-password>");

                            File.Delete(String.Format(@"{0}\TF", ExecutablePath));
                        } catch (Exception err) {
                            Logging.LogMessage(logger, LogClass.Error, err);
                            back.code = -5;
                            back.ErrorDescription = (err.InnerException ?? err).Message.ToString();
                        }
                        // A PDF named after DocID is saved only when save is true and folder is
                        // non-empty. A failure to create the folder sets -1001 but the save is
                        // still tried, and a failed save then overwrites the code with -5.
                        if (save && folder != "") {
                            if (!Directory.Exists(folder)) {
                                try {
                                    Directory.CreateDirectory(folder);
                                } catch {
                                    back.code = -1001;
                                    back.ErrorDescription = "Unable to create folder";
                                }
                            }
                            try {
                                HandleGripsMXResult.ResultToFilesystem(gr, folder + @"\" + back.DocID + ".pdf");
                            } catch (Exception err) {
                                Logging.LogMessage(logger, LogClass.Error, err);
                                back.code = -5;
                                back.ErrorDescription = (err.InnerException ?? err).Message.ToString();
                            }
                        }
                    } else {
                        // With a local layout the cheque goes straight to the thermal printer
                        // path, and this branch writes no TaxFree copy.
                        ICheque ch = new Cheque();
                        ch = gn.ReissueCheque(rr);
                        HandleGripsMXResult.ResultToTPrinter(ch);
                        back.DocID = ch.DocIdentifierNumericCode;
                        back.ErrorDescription = "OK";
                    }
                    Environment.CurrentDirectory = tempExecCurrDir;
                } else {
                    Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Without DocID and Value - Show Search Transaction"));
                    SearchTX ST = new SearchTX();
                    ST.Command = "Reissue";
                    ST.save = save;
                    ST.folder = folder;
                    ST.ShowDialog();
                    // Equals(x, null) is a plain null test. A null description in the dialog's
                    // result is reported as a cancel with -1000.
                    if (!Equals(ST._back.ErrorDescription, null)) {
                        back = ST._back;
                    } else {
                        Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Operation canceled by user"));
                        back.code = -1000;
                        back.ErrorDescription = "Operation canceled by the user";
                    }
                }
            } catch (Exception err) {
                Logging.LogMessage(logger, LogClass.Error, err);
                back.code = -1;
                // Catches failures the inner blocks do not handle, such as the config load, the
                // local-layout reissue or the search dialog.
                back.ErrorDescription = (err.InnerException ?? err).Message;
                
            }
            Logging.LogMessage(logger, LogClass.Debug, string.Format("*************************  Ending I1 Transaction  *************************"));
            return back;
        }
        /// <summary>
        /// EligibilityDetection from api
        /// </summary>
        /// <param name="Req">
        ///  RequestED has 3 fields
        ///  string CdC , eg "5412 3456", test number "N12345678"
        ///
        ///  string CountryCode , eg China with code = 156
        /// 
        ///  decimal GrossAmount
        /// </param>
        /// <returns></returns>
        public ResponseED EligibilityDetection(RequestED Req) {
            // Runs up to three independent checks, each only when its input is set, and merges
            // them into one response. Each check that completes sets code 0 and "OK", so a later
            // check can overwrite an earlier card failure: a card lookup that throws gives -1, but
            // a country code passed as well resets code to 0 while CdcIsEligible stays false. With
            // no inputs at all, the default -1 "Generic Error" is returned.
            Logging.LogMessage(logger, LogClass.Debug, string.Format("************************* Starting I1 Transaction *************************"));
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 -Impostazioni Constructor "));

            Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Eligibility request"));
            ResponseED back;
            back.CdcIsEligible = false;
            back.CountryIsEligible = false;
            back.Threshold = false;
            back.code = -1;
            back.ErrorDescription = "Generic Error";
            back.CountryCode = 999;
            back.ThresholdAmountLeft = new decimal(-1);
            // The desk configuration is fetched first when missing, because both the card check
            // and the threshold check read it. A failure here is not caught in this method.
            if (!File.Exists(GripsNowProperties.DeskConfigPath)) {
                string[] ShopTestInformationStringArgs = { "-action=getdeskconfiguration" };
                GripsNow gn = new GripsNow(ShopTestInformationStringArgs);
            }
            
            IDeskConfiguration deskConfig = HandleGripsMXResult.ReadFromBinary(GripsNowProperties.DeskConfigPath) as IDeskConfiguration;
            
            GripsNowProperties.ReloadDeskAndGlobalConfig();
            #region CdC Eligible

            if (Req.CdC != null && Req.CdC != "") {
                string Card = Req.CdC;
                try {
                    Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - CdC: {0}", Card));

                    GripsNow gn = new GripsNow();
                    
                    ITouristEligibleData td = null;
                    TalviTia.GripsNow.EditableConfig.LoadConfig();
                    TouristEligibilityRequest der = new TouristEligibilityRequest();

                    der.CardNumberPrefix = Card;
                    der.ShopCountryCode = deskConfig.ShopI.ShopCountryCode;
                    // Both branches make the same IsTouristEligible call, so UseLocalED does not
                    // change the request here.
                    if (GripsNowProperties.UseLocalED) {
                        td = gn.IsTouristEligible(der);
                    } else {
                        td = gn.IsTouristEligible(der);
                    }
                    back.code = 0;
                    back.ErrorDescription = "OK";
                    back.CdcIsEligible = td.IsTouristEligible;
                    back.CountryCode = td.TouristCountryCode;
                } catch (Exception err) {
                    Logging.LogMessage(logger, LogClass.Error, err);
                    back.code = -1;
                    // Unlike the other methods, this reports the exception's full ToString text,
                    // stack trace included.
                    back.ErrorDescription = (err.InnerException ?? err).ToString();
                    back.CdcIsEligible = false;
                    back.CountryCode = 999;
                }
            }
            #endregion
            #region Country Eligible
            // The country string is parsed with Convert.ToInt32 once for each blocked entry. A
            // non-numeric value throws FormatException, which this method does not catch, so it
            // reaches the caller. Any match makes the country not eligible, and an empty blocked
            // list leaves it eligible.
            if (Req.CountryCode != null && Req.CountryCode != "") {

                BlockedCountryResponse bres = TalviTia.GripsNow.ConfigurationHandle.HandleConfiguration.BlockedCountries;
                Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Country: {0}", Req.CountryCode));

                back.CountryIsEligible = true;
                for (int i = 0; i < bres.BlockedCountry.Length; i++) {
                    if (Convert.ToInt32(Req.CountryCode) == bres.BlockedCountry[i].CountryCode) {
                        back.CountryIsEligible = false;
                    }
                }
                back.code = 0;
                back.ErrorDescription = "OK";
            }
            #endregion
            #region Threshold
            // Uses the same minimum-purchase scan as issueCheque. Example: with a minimum of 50, a
            // gross of 30.50 gives Threshold false and ThresholdAmountLeft 19.50, while a gross of
            // 50 gives Threshold true and leaves ThresholdAmountLeft at -1. A zero gross skips the
            // check.
            if (Req.GrossAmount != new decimal(0)) {
                Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - GrossAmount: {0}", Req.GrossAmount));

                decimal mAmount = new decimal(0);
                foreach (IService ser in deskConfig.ServicesI) {
                    if (mAmount == new decimal(0)) mAmount = ser.MinimumPurchase;
                    if (ser.MinimumPurchase < mAmount) mAmount = ser.MinimumPurchase;
                }
                if (Req.GrossAmount >= mAmount) {
                    back.Threshold = true;
                } else {
                    back.ThresholdAmountLeft = mAmount - Req.GrossAmount;
                }
                back.code = 0;
                back.ErrorDescription = "OK";
            }

            #endregion
            Logging.LogMessage(logger, LogClass.Debug, string.Format("*************************  Ending I1 Transaction  *************************"));
            return back;
        }
        #endregion

        #region SerialPort
        /// <summary>
        /// Opens COM3 at 19200 baud with 8 data bits, no parity and one stop bit, using XOn/XOff
        /// flow control with DTR and RTS raised. It writes the five bytes once and closes the port.
        /// Open throws when the port is missing or busy, and nothing here catches that.
        /// </summary>
        private void SerialPortInit() {
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Initializing COM"));
            SerialPort port = new SerialPort("COM3",19200,Parity.None, 8, StopBits.One);
            port.Handshake = Handshake.XOnXOff;
            port.DtrEnable = true;
            port.RtsEnable = true;
            byte[] tempBuff = new byte[5];
            tempBuff[0] = 27;
            tempBuff[1] = 64;
            tempBuff[2] = 16;
            tempBuff[3] = 5;
            tempBuff[4] = 2;

            port.Open();
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Opening Port"));
            if (port.IsOpen) {
                Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Writing on COM"));
                port.Write(tempBuff, 0, 5);
            }
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Closing Port"));
            port.Close();
        }
        #endregion
        #region Proxy
        /// <summary>
        /// Builds one request to ProxyHostAddress through the configured proxy, with credentials
        /// cached for that host under the ProxyAuthentication scheme, and reads the whole response
        /// as a test. The proxy and credentials are set on this request object only; nothing
        /// process-wide, such as WebRequest.DefaultWebProxy, is changed here. Any failure,
        /// including a non-numeric ProxyPort or the 3-second timeout, is only logged at Debug
        /// level.
        /// </summary>
        void ProxyManager() {
            try {
                Logging.LogMessage(logger, LogClass.Debug, "I1 - Managing Proxy feature");
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.ProxyHostAddress);
                String ProxyUrl = Properties.Settings.Default.ProxyAddress;
                int ProxyPort = Convert.ToInt32(Properties.Settings.Default.ProxyPort);
                IWebProxy proxy = new WebProxy(ProxyUrl, ProxyPort);

                CredentialCache myc = new CredentialCache();

                myc.Add(new Uri(Properties.Settings.Default.ProxyHostAddress), Properties.Settings.Default.ProxyAuthentication,new NetworkCredential(Properties.Settings.Default.ProxyUser, Properties.Settings.Default.ProxyPassword, Properties.Settings.Default.ProxyDomain));

                proxy.Credentials = myc;
                req.Proxy = proxy;

                req.PreAuthenticate = true;
                Logging.LogMessage(logger, LogClass.Debug, "I1 - Added Credentials to the cache");


                req.AllowAutoRedirect = true;
                req.MaximumAutomaticRedirections = 3;

                req.UserAgent = "Mozilla/6.0 (MSIE 6.0; Windows NT 5.1; Test.com)";
                req.KeepAlive = true;
                req.Timeout = 3000;

                Logging.LogMessage(logger, LogClass.Debug, "I1 - Testing Proxy feature");

                // GetResponse throws a WebException on a timeout or an HTTP error status, and the
                // catch below logs it.
                HttpWebResponse myResp = (HttpWebResponse)req.GetResponse();
                Logging.LogMessage(logger, LogClass.Debug, "I1 - Proxy feature OK");
                StreamReader respStreamReader = new StreamReader(myResp.GetResponseStream());

                respStreamReader.ReadToEnd();

                respStreamReader.Close();
                myResp.Close();
                
            } catch (Exception e) {
                Logging.LogMessage(logger, LogClass.Debug, "I1 - Proxy feature KO: {0}",e.ToString());
            }
        }
        #endregion
        #region Reprint
        /// <summary>
        /// Reprints the cheque held in the encrypted TaxFree file that ReissueCheque writes. It
        /// looks in UserDocumentPath, or in the assembly folder when that is empty, decrypts into a
        /// temporary TF file, reads it back, deletes TF, and then prints or saves as ReissueCheque
        /// does. The TaxFree file itself is kept, so the same cheque can be reprinted again.
        /// </summary>
        public ResponseReprint Reprint() {
            Logging.LogMessage(logger, LogClass.Debug, string.Format("************************* Starting I1 Transaction *************************"));
            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 -Impostazioni Constructor "));

            Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Reprint request"));
            string ExecutingFilePath = Assembly.GetAssembly(typeof(GNSimpleInterface)).Location;
            string ExecutablePath = Path.GetDirectoryName(ExecutingFilePath);
            if (GripsNowProperties.UserDocumentPath != "") {
                ExecutablePath = GripsNowProperties.UserDocumentPath;
            }
            ResponseReprint back;
            back.code = -1;
            back.ErrorDescription = "Generic Printing Error";

            try {
                TalviTia.GripsNow.EditableConfig.LoadConfig();
                string tempExecCurrDir = Environment.CurrentDirectory;
                
                Environment.CurrentDirectory = ExecutablePath;
                if (File.Exists(ExecutablePath + "\\TaxFree")) {

                    GNSimpleInterface.Decrypt(ExecutablePath + "\\TaxFree", String.Format(@"{0}\TF",ExecutablePath), "<encryption-password>");
                    // The UseLocalLayout value at reprint time decides how the decrypted content
                    // is read: as a rendered IMimeObject, or as an ICheque for the thermal printer
                    // path. A mismatched cast throws InvalidCastException, which ends as -2002.
                    if (!TalviTia.GripsNow.EditableConfig.UseLocalLayout) {

                        IMimeObject mo = (IMimeObject)HandleGripsMXResult.ReadFromBinary(String.Format(@"{0}\TF",ExecutablePath));

                        File.Delete(String.Format(@"{0}\TF", ExecutablePath));

                        if (Properties.Settings.Default.SaveTFFolder == "") {
                            Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Printer: {0}", TalviTia.GripsNow.EditableConfig.Printer.PrinterName));

                            if (TalviTia.GripsNow.EditableConfig.Printer.PrinterName.ToUpper() == "DEFAULT WS PRINTER") {
                                
                                PrintDocument pd = new PrintDocument();
                                TalviTia.GripsNow.EditableConfig.Printer.PrinterName = pd.PrinterSettings.PrinterName;
                                Logging.LogMessage(logger, LogClass.Info, string.Format("I1 - Changing Printer to: {0}", TalviTia.GripsNow.EditableConfig.Printer.PrinterName));
                                Environment.CurrentDirectory = Path.GetDirectoryName(ExecutingFilePath);
                                HandleGripsMXResult.ResultToPrinter(mo, FileVerbs.Print);
                                Environment.CurrentDirectory = ExecutablePath;
                                TalviTia.GripsNow.EditableConfig.Printer.PrinterName = "Default WS printer";
                            } else {
                                Environment.CurrentDirectory = Path.GetDirectoryName(ExecutingFilePath);
                                HandleGripsMXResult.ResultToPrinter(mo, FileVerbs.Print);
                                Environment.CurrentDirectory = ExecutablePath;
                            }
                        } else {
                            if (!System.IO.Directory.Exists(Properties.Settings.Default.SaveTFFolder)) {
                                System.IO.Directory.CreateDirectory(Properties.Settings.Default.SaveTFFolder);
                            }
                            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Save TaxFree in folder:{0}", Properties.Settings.Default.SaveTFFolder));
                            HandleGripsMXResult.ResultToFilesystem(mo as Object, String.Format(@"{0}\TaxFreeLastForm.{1}", Properties.Settings.Default.SaveTFFolder, mo.MimeType));
                            Logging.LogMessage(logger, LogClass.Debug, String.Format("I1 - Saved File TaxFree"));
                            Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - Change environment folder to: {0}", ExecutablePath));
                            Environment.CurrentDirectory = ExecutablePath;
                            
                        }

                        back.code = 0;
                        back.ErrorDescription = "OK";
                    } else {
                        ICheque ch = (ICheque)HandleGripsMXResult.ReadFromBinary(String.Format(@"{0}\TF",ExecutablePath));
                        File.Delete(String.Format(@"{0}\TF", ExecutablePath));
                        HandleGripsMXResult.ResultToTPrinter(ch);
                        back.code = 0;
                        back.ErrorDescription = "OK";
                    }
                } else {
                    Logging.LogMessage(logger, LogClass.Debug, string.Format("I1 - No cheque found"));
                    back.code = -2001;
                    back.ErrorDescription = "No cheque available";
                }
                Environment.CurrentDirectory = tempExecCurrDir;
            } catch (Exception err) {
                Logging.LogMessage(logger, LogClass.Error, err);
                // Any failure, including a failed decrypt or cast, is reported as -2002 with the
                // outer exception's message.
                back.code = -2002;
                back.ErrorDescription = err.Message;
            }
            Logging.LogMessage(logger, LogClass.Debug, string.Format("*************************  Ending I1 Transaction  *************************"));
            return back;
        }
        #endregion
        #region ProgressBar
        /// <summary>
        /// Marks the work cancelled and returns early when cancellation is already pending.
        /// CancellationPending can only become true through CancelAsync on a worker that supports
        /// cancellation, so otherwise Show is always reached.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e) {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker.CancellationPending == true) {
                e.Cancel = true;
                return;
            } else {
                pg.Show();
            }
        }
        #endregion
    }
}
