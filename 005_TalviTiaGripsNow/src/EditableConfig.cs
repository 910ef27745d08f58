/*
 * Keeps the application's editable settings as static members over one XML-serialized
 * NestedEditableConfig object, which is loaded from a file path and saved back to it. LoadConfig
 * deserializes the file into innerConfig and records the path. The static properties then read and
 * write fields of that object, and saveConfig serializes it back to the recorded path. Printer,
 * input device and local layout settings resolve through the workstation chosen by
 * SelectWorkstation and fall back to the top-level values when none is selected. Local goods are
 * stored per shop, but every lookup and update is forced to shop 0, and GetProxy and
 * GetProxyForHttp turn the stored proxy fields into an IWebProxy.
 */
using System;
using System.Net;
using System.IO;
using System.Xml;
using System.Text;
using System.Reflection;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using log4net;

using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

using TalviTia.GripsNow.Log;

namespace TalviTia.GripsNow
{
    #region EditableConfig definition
    /// <summary>
	/// Provides a configuration that can be changed during the runtime.
	/// </summary>
    public sealed class EditableConfig
    {
        #region private fields
        /// <summary>
        /// Shared logger for the debug messages written while loading and saving.
        /// </summary>
        private static readonly ILog logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Path of the last file passed to LoadConfig, which saveConfig writes back to. It is set
        /// even when the file does not exist yet, so a later save creates the file at that path.
        /// </summary>
        public static string configPath;

        /// <summary>
        /// Backs IsConfigValid. LoadConfig sets it true only when deskId, shopId, username and
        /// password are all non-empty, and sets it false when the file is missing. saveConfig
        /// always sets it true.
        /// </summary>
        private static bool configValid = false;

        #endregion



        #region public fields
        /// <summary>
        /// The live configuration that every static property in this class reads and writes.
        /// LoadConfig replaces it with the deserialized object; until then it holds the field
        /// defaults of a new NestedEditableConfig.
        /// </summary>
        public static EditableConfig.NestedEditableConfig innerConfig = new EditableConfig.NestedEditableConfig();
        /// <summary>
        /// Object that undoChanges puts back into innerConfig; LoadConfig and saveConfig assign it.
        /// </summary>
        public static EditableConfig.NestedEditableConfig oldConfig = new EditableConfig.NestedEditableConfig();


        public static bool IsHttpServerReachable = false;

        /// <summary>
        /// Becomes true only after an existing file was deserialized; a missing file leaves it
        /// unchanged.
        /// </summary>
        public static bool IsLoaded = false;

        /// <summary>
        /// Last id passed to SelectWorkstation, kept next to the selection made inside innerConfig.
        /// </summary>
        [XmlIgnore]
        public static string WorkStationId = string.Empty;
        #endregion

        #region Public methods
        /// <summary>
        /// The path is stored before the existence check, so it is kept even when the file is
        /// missing. In that case innerConfig keeps its previous contents and the config is marked
        /// invalid. Deserialization errors are not caught here and reach the caller.
        /// </summary>
        public static void LoadConfig(string path)
        {
            Logging.LogMessage(logger, Logging.LogClass.Debug, "Loading config from: " + path);
            configPath = path;
            XmlSerializer lSerializer = new XmlSerializer(typeof(NestedEditableConfig));

            if (File.Exists(path))
            {
                using (TextReader lReader = new StreamReader(path))
                {
                    // Replaces the whole configuration object. Any workstation selected earlier
                    // through SelectWorkstation no longer applies until SelectWorkstation is
                    // called again, because the selection is a non-serialized field of the old
                    // object.
                    innerConfig = (EditableConfig.NestedEditableConfig)lSerializer.Deserialize(lReader);
                    EditableConfig.oldConfig = innerConfig;
                    // ToString masks the password, so the log shows asterisks instead of its
                    // value.
                    Logging.LogMessage(logger, Logging.LogClass.Debug, "Config content: " + innerConfig.ToString());
                    lReader.Close();
                    IsLoaded = true;
                }
                // All four connection values must be non-empty before the flag is set here.
                if (!string.IsNullOrEmpty(innerConfig.deskId) && !string.IsNullOrEmpty(innerConfig.shopId) && !string.IsNullOrEmpty(innerConfig.username) && !string.IsNullOrEmpty(innerConfig.password))
                    configValid = true;
            }
            else
            {
                configValid = false;
            }
        }

        /// <summary>
        /// Loads from the path given by GripsNowProperties.EditableConfigFilePath.
        /// </summary>
        public static void LoadConfig()
        {
            LoadConfig(GripsNowProperties.EditableConfigFilePath);
        }


        //called when saving the configuration
        public static void saveConfig()
        {
            // Serializes innerConfig to configPath, creating or overwriting the file, and then
            // treats the saved state as valid whatever fields are filled. LoadConfig has to run
            // first so that configPath holds a path; with a null path the StreamWriter constructor
            // throws.
            Logging.LogMessage(logger, Logging.LogClass.Debug, "Current Directory: " + Directory.GetCurrentDirectory());
            Logging.LogMessage(logger, Logging.LogClass.Debug, "Saving config to: " + configPath);
            XmlSerializer lSerializer = new XmlSerializer(typeof(NestedEditableConfig));
            TextWriter lWriter = new StreamWriter(configPath);
            lSerializer.Serialize(lWriter, innerConfig);
            Logging.LogMessage(logger, Logging.LogClass.Debug, "Config contetnt: " + innerConfig.ToString());
            lWriter.Close();
            EditableConfig.oldConfig = innerConfig;
            configValid = true;
        }

        //called when the user presses "cancel" in the config dialog
        public static void undoChanges()
        {
            innerConfig = EditableConfig.oldConfig;
        }
        #endregion

		#region Public properties	
		/// <summary>
		/// returns true if the config was able to parse a valid config with all data.
		/// </summary>
        public static bool IsConfigValid
        {
            get { return configValid; }
            // Lets callers set the flag directly, independent of the checks made in LoadConfig.
            set { configValid = value; }
        }


		#region GripsNow specific
		
		
		/// <summary>
		/// Has the printer alrerady been set?
		/// </summary>
        public static bool IsPrinterSet
        {
            // Reads through GetPrinterConfig, so with a selected workstation it checks that
            // workstation's printer and may first copy the top-level printer settings into it. A
            // printer counts as set when it has either a port name or a printer name.
            get
            {
                EditableConfig.PrinterConfig lConfig = innerConfig.GetPrinterConfig();
                if (lConfig == null) return false;
                return (!String.IsNullOrEmpty(lConfig.PortName) || !String.IsNullOrEmpty(lConfig.PrinterName));
            }
        }
        /// <summary>
        /// Has the input device already been set?
        /// </summary>
        public static bool IsInputConfigSet
        {
            get
            {
                // Follows the same pattern as IsPrinterSet. The value is resolved through
                // GetInputConfig, which may copy the top-level input settings into the selected
                // workstation, and counts as set when a barcode prefix or suffix is present.
                InputConfig lConfig = innerConfig.GetInputConfig();
                if ((object)lConfig == null) return false;
                return (!String.IsNullOrEmpty(lConfig.BarCodePrefix) || !String.IsNullOrEmpty(lConfig.BarCodeSuffix));
            }
        }

		/// <summary>
		/// gets the barcode scanner configuration
		/// </summary>
		public static InputConfig InputDevice
		{
            get
            {
                // Resolved the same way as IsInputConfigSet: the selected workstation's input
                // settings, or the top-level ones when no workstation is selected.
                return innerConfig.GetInputConfig();
            }	
		}

        
        /// <summary>
        /// The shopID argument is overwritten with 0, so callers get the same list whatever they
        /// pass. When there is no goods structure the result is an empty array. If the shop-0 entry
        /// has null goods, the loop stops and the first entry's goods are used instead. For
        /// example, with entries [shop 5 with goods A, shop 0 with null goods], the result is A.
        /// </summary>
        public static EditableConfig.LocalGood[] getGoodsForShopID(long shopID)
        {
            shopID = 0; // one shopID only
            if (innerConfig.LocalGoods != null &&
                innerConfig.LocalGoods.Shops != null &&
                innerConfig.LocalGoods.Shops.Length > 0)
            {
                // Null entries are skipped, and the first shop-0 entry decides the result.
                foreach (EditableConfig.LocalGoodShop lShopEle in innerConfig.LocalGoods.Shops)
                    if( lShopEle != null && lShopEle.ShopId==shopID )
                    {
                        if (object.Equals(lShopEle.Goods, null))
                            break;
                        else
                            return lShopEle.Goods;
                    }

                // Reached when no shop-0 entry exists or its goods are null; the code falls back
                // to the first entry, and null goods there lead to the empty array below.
                if (!object.Equals(innerConfig.LocalGoods.Shops[0].Goods, null))
                    return innerConfig.LocalGoods.Shops[0].Goods;
            }

			// Returns an empty array rather than null, so callers can iterate the result without a
			// null check.
			return new LocalGood[0];
        }

        /// <summary>
        /// Ensures that LocalGoods and its Shops array exist, so the goods methods can count, index
        /// and resize Shops. An empty array, not null, is used for a new Shops.
        /// </summary>
        private static void createGoodStructure()
        {
            if (innerConfig.LocalGoods == null)
                innerConfig.LocalGoods = new EditableConfig.LocalGoods();
            if (innerConfig.LocalGoods.Shops == null)
                innerConfig.LocalGoods.Shops = new EditableConfig.LocalGoodShop[] { };
        }

        /// <summary>
        /// Stores goods under shop 0 whatever shopID is passed. Every existing shop-0 entry gets
        /// the same array reference. When none exists, Shops grows by one and a new entry goes in
        /// the last slot; for example, an empty array becomes length 1 with the new shop at index
        /// 0.
        /// </summary>
        public static void setGoodsForShopID(long shopID, EditableConfig.LocalGood[] goods)
        {
            createGoodStructure();
            bool lEntryExist = false;
            shopID = 0; // one shopID only
            if (innerConfig.LocalGoods.Shops != null)
            {
                for (int i = 0; i < innerConfig.LocalGoods.Shops.GetLength(0); i++)
                {
                    if (innerConfig.LocalGoods.Shops[i] != null && innerConfig.LocalGoods.Shops[i].ShopId == shopID)
                    {
                        innerConfig.LocalGoods.Shops[i].Goods = goods;
                        lEntryExist = true;
                    }
                }
            }
            if (!lEntryExist)
            {
                // Array.Resize allocates a larger array, copies the existing entries to the same
                // indexes and assigns the new array back through the ref field.
                Array.Resize(ref innerConfig.LocalGoods.Shops, innerConfig.LocalGoods.Shops.GetLength(0) + 1);

                EditableConfig.LocalGoodShop lNewShop = new EditableConfig.LocalGoodShop();
                lNewShop.ShopId = shopID;
                lNewShop.Goods = goods;

                // The length was just increased by one, so Length - 1 is the new empty slot.
                innerConfig.LocalGoods.Shops[innerConfig.LocalGoods.Shops.GetLength(0) - 1] = lNewShop;
            }
        }

        /// <summary>
        /// Checks whether there are duplicate good descriptions for a specific shop id
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        internal static bool shopContainsDuplicateGoodDescriptions(long shopID)
        {
            // The argument is replaced with 0 as in the other goods methods. createGoodStructure
            // runs first so that Shops can be counted even on a config that has no goods.
            shopID = 0;
			createGoodStructure();

            // For each shop-0 entry in order, null goods return false at once and a repeated value
            // returns true. A later shop-0 entry is checked only when the earlier ones had no
            // duplicates.
            for (int i = 0; i < innerConfig.LocalGoods.Shops.GetLength(0); i++)
            {
                if (innerConfig.LocalGoods.Shops[i] != null && innerConfig.LocalGoods.Shops[i].ShopId == shopID)
                {
                    if (object.Equals(innerConfig.LocalGoods.Shops[i].Goods, null))
                        return false;

                    // Descriptions are compared with case-sensitive string equality, and two null
                    // descriptions also count as a duplicate. For example, goods described "Milk",
                    // "Bread", "Milk" return true when the third item is reached.
                    List<string> lDescriptions = new List<string>();

                    foreach (EditableConfig.LocalGood lGood in innerConfig.LocalGoods.Shops[i].Goods)
                    {
                        if (lDescriptions.Contains(lGood.Description))
                            return true;
                        else
                            lDescriptions.Add(lGood.Description);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether there are duplicate goodIDs for a specific shop id
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        internal static bool shopContainsDuplicateGoodIDs(long shopID)
        {
            // Uses the same search as shopContainsDuplicateGoodDescriptions, but on GoodID values.
            // For example, ids 10, 20, 10 return true at the third good. Goods whose GoodID was
            // never set all hold 0 and so count as duplicates of each other.
            shopID = 0;
            createGoodStructure();

            for (int i = 0; i < innerConfig.LocalGoods.Shops.GetLength(0); i++)
            {
                if (innerConfig.LocalGoods.Shops[i] != null && innerConfig.LocalGoods.Shops[i].ShopId == shopID)
                {
                    if( object.Equals(innerConfig.LocalGoods.Shops[i].Goods, null) )
                        return false;

                    List<long> lGoodCodes = new List<long>();

                    foreach (EditableConfig.LocalGood lGood in innerConfig.LocalGoods.Shops[i].Goods)
                    {
                        if (lGoodCodes.Contains(lGood.GoodID))
                            return true;
                        else
                            lGoodCodes.Add(lGood.GoodID);
                    }
                }
            }

            return false;
        }

        #endregion

        #region Favourite CountryCodes
		/// <summary>
		/// Passes straight through to the array field in innerConfig, which is stored as an XML
		/// attribute and is null when the file has no such attribute.
		/// </summary>
		public static string[] FavouriteCountryCodes
		{
			get
			{
                return innerConfig.favouriteCountryCodes;
			}
			set
			{
                innerConfig.favouriteCountryCodes = value;
			}
		}

        /// <summary>
        /// The getter resolves through GetPrinterConfig. The setter stores only into the selected
        /// workstation, so without one an assigned value is not kept and the getter keeps returning
        /// the top-level printer.
        /// </summary>
        public static PrinterConfig Printer
        {
            get
            {
                return innerConfig.GetPrinterConfig();
            }
            set
            {
                innerConfig.SetPrinterConfig(value);
            }
        }

		/// <summary>
		//// gets or sets the invoice configuration
		/// </summary>
		public static InvoiceConfig Invoice
		{
			get
			{
                return innerConfig.InvoiceConfig;
			}
			set
			{
                innerConfig.InvoiceConfig = value;
			}
		}
		/// <summary>
		//// gets or sets the prefix for contigency issuing numbers
		/// </summary>
		public static string ContingencyIssuingPrefix
		{
			get
			{
                return innerConfig.ContingencyPrefix;
			}
			set
			{
                innerConfig.ContingencyPrefix = value;
			}
		}
		/// <summary>
		/// gets or sets a value inicating whether local or server based print layout should be used
		/// </summary>
		public static bool UseLocalLayout
		{
			// Uses the selected workstation's flag when one is selected; otherwise it uses the
			// top-level useLocalLayout, for both reading and writing.
			get
			{
				return innerConfig.GetUseLocalLayout();
			}
			set
			{
				innerConfig.SetUseLocalLayout(value);
			}
		}
		public static string Username
		{
			get
			{
                return innerConfig.username;
			}
			set
			{
                innerConfig.username = value;
			}
		}

		public static string Password
		{
			get
			{
                return innerConfig.password;
			}
			set
			{
                innerConfig.password = value;
			}
		}
		/// <summary>
		/// Stored as a string in innerConfig and parsed here. The setter writes the decimal text,
		/// so 42 is saved as "42". An empty stored value also keeps LoadConfig from marking the
		/// config valid.
		/// </summary>
		public static long DeskId
		{
			get
			{
                long id = -1;
                long.TryParse(innerConfig.deskId, out id);
                return id;
			}
			set
			{
                innerConfig.deskId = value.ToString();
			}
		}
		/// <summary>
		/// Uses the same string-backed storage as DeskId, applied to shopId.
		/// </summary>
		public static long ShopId
		{
			get
			{
                long id = -1;
                long.TryParse(innerConfig.shopId, out id);
                return id;
			}
			set
			{
                innerConfig.shopId = value.ToString();
			}
		}

        /// <summary>
        /// Get the IWebProxy class for use on Http connection
        /// </summary>
        /// <returns>IWebProxy</returns>
        public static IWebProxy GetProxy()
        {
            IWebProxy lWebProxy;
            if (!innerConfig.proxyAddress.Equals(String.Empty)
                && !innerConfig.proxyUseDefault)
            {
                string lProxyUri = String.Format("http://{0}:{1}",
                    innerConfig.proxyAddress, innerConfig.proxyPort);

                lWebProxy = new WebProxy(new Uri(lProxyUri));
                //No credentials with WebProxy on Sockets
            }
            else
            {
                lWebProxy = WebRequest.GetSystemWebProxy();
            } 
            
            return lWebProxy;
        }

        /// <summary>
        /// Get the IWebProxy class for use on Http connection
        /// </summary>
        /// <returns>IWebProxy</returns>
        public static IWebProxy GetProxyForHttp()
        {
            IWebProxy lWebProxy;
            // Chooses between an explicit and the system proxy just as GetProxy does, but an
            // explicit proxy also gets credentials.
            if (!innerConfig.proxyAddress.Equals(String.Empty)
                && !innerConfig.proxyUseDefault)
            {
                string lProxyUri = String.Format("http://{0}:{1}",
                    innerConfig.proxyAddress, innerConfig.proxyPort);

                lWebProxy = new WebProxy(new Uri(lProxyUri));
                // When useLoginCredentials is false, the stored user name and password are used
                // only when both are non-empty, and the domain is passed as stored even if it is
                // empty; otherwise no credentials are set here. When it is true, the current
                // user's default network credentials are used instead.
                if (SocketSettings.useLoginCredentials == false)
                {
                    if (!String.IsNullOrEmpty(innerConfig.proxyUserName)
                        && !String.IsNullOrEmpty(innerConfig.proxyPassword))
                    {
                        lWebProxy.Credentials = new NetworkCredential(
                        innerConfig.proxyUserName, innerConfig.proxyPassword,
                        innerConfig.proxyDomain);
                    }
                }
                else
                {
                    lWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
            else
            {
                // The system proxy is returned without any credentials set by this method.
                lWebProxy = WebRequest.GetSystemWebProxy();
            } 
            
            return lWebProxy;
        }

        public static long ChildShopId
        {
            get
            {
                // An empty or missing child shop id gives -1, and so does having no selected
                // workstation, because the nested getter then returns null.
                if (string.IsNullOrEmpty(innerConfig.ChildShopId)) return -1;
                long id = -1;
                long.TryParse(innerConfig.ChildShopId, out id);
                return id;
            }
            set
            {
                // Stores into the selected workstation only; with none selected the value is
                // dropped and the getter stays at -1.
                innerConfig.ChildShopId = value.ToString();
            }
        }

        public static POSServer PosServer
        {
            get { return innerConfig.PosServer; }
            set { innerConfig.PosServer = value; }
        }

        public static ValidID BrandID
        {
            get { return innerConfig.BrandID; }
            set { innerConfig.BrandID = value; }
        }
        public static ValidID StoreID
        {
            get { return innerConfig.StoreID; }
            set { innerConfig.StoreID = value; }
        }

        public static int MaxNumberOfMessages
        {
            get { return innerConfig.MaxNumberOfMessages; }
            set { innerConfig.MaxNumberOfMessages = value; }
        }

        public static ReceiptFieldCollection ReceiptFields
        {
            get { return innerConfig.ReceiptFieldCollection; }
            set { innerConfig.ReceiptFieldCollection = value; }
        }

        /// <summary>
        /// Picks the workstation whose id equals workstationId exactly. An empty id or no match
        /// clears the selection, after which the printer, input and layout settings fall back to
        /// the top-level values. It must be called again after LoadConfig, because loading replaces
        /// innerConfig.
        /// </summary>
        public static void SelectWorkstation(string workstationId)
        {
            WorkStationId = workstationId;
            innerConfig.SelectWorkstation(workstationId);
        }

        public static bool DetailDescriptionVisible
        {
            set { innerConfig.DetailDescriptionVisible = value; }
            // A null stored value reads as false.
            get { return innerConfig.DetailDescriptionVisible != null && (bool)innerConfig.DetailDescriptionVisible; }
        }

        [XmlIgnore]
        public static List<string> GetWorkstationIds
        {
            // Builds a new list on each read, so changing the list does not change the
            // configuration.
            get { return innerConfig.GetWorkstationIds(); }
        }

        public static Boolean? DeleteConfirmation
        {
            get
            {
                if (innerConfig.DeleteConfirmation != null)
                    return (Boolean)innerConfig.DeleteConfirmation;
                else
                    return null;
            }
            set
            {
                innerConfig.DeleteConfirmation = value;
            }
        }

        public static string DefaultConnectionType
        {
            get
            {
                // An empty string is returned as null, so callers need only a null check.
                if (String.IsNullOrEmpty(innerConfig.DefaultConnectionType))
                    return null;
                else
                    return innerConfig.DefaultConnectionType;
            }
            set
            {
                innerConfig.DefaultConnectionType = value;
            }
        }

        public static string QuantityBaseType
        {
            get
            {
                if (object.Equals(innerConfig.QuantityBaseType, null))
                    return null;
                else
                    return innerConfig.QuantityBaseType;
            }
            set
            {
                innerConfig.QuantityBaseType = value;
            }
        }

        public static string ReceiptNumberConfiguration
        {
            get
            {
                if (object.Equals(innerConfig.ReceiptNumberConfiguration, null))
                    return null;
                else
                    return innerConfig.ReceiptNumberConfiguration;
            }
            set
            {
                innerConfig.ReceiptNumberConfiguration = value;
            }
        }
		#endregion  
		#endregion //Public attributes

		#region Nested classes
        /// <summary>
        /// Root object written to and read from the config file. Members marked XmlElement or
        /// XmlAttribute are saved. XmlIgnore members such as the current workstation exist only at
        /// runtime and start unset after loading.
        /// </summary>
        [XmlRoot("NestedEditableConfig")]
        public class NestedEditableConfig
        {
            #region Private/public fields
            [XmlIgnore]
            public bool Restart;

            /// <summary>
            /// Optional per-workstation overrides; null when the file has no workstations element.
            /// </summary>
            [XmlElement("workstations", IsNullable = true)]
            public WorkstationConfig WorkstationsConfig;

            /// <summary>
            /// Workstation chosen by SelectWorkstation. While it is set, the printer, input device,
            /// layout flag and child shop id are read from and written to it instead of the
            /// top-level fields.
            /// </summary>
            [XmlIgnore]
            WorkstationItem _currentWorkstation;

            #endregion

            /// <summary>
            /// Returns null when there are no workstations or the id is empty. Otherwise List.Find
            /// returns the first item with an exactly equal id, or null when none matches.
            /// </summary>
            private WorkstationItem GetWorkstation(string workstationId)
            {
                return
                    (WorkstationsConfig != null
                     && WorkstationsConfig.WorkStations != null
                     && WorkstationsConfig.WorkStations.Count > 0
                     && !string.IsNullOrEmpty(workstationId))
                        ?
                        WorkstationsConfig.WorkStations.Find(item => item.WorkStationId.Equals(workstationId))
                        : null;
            }

            public void SelectWorkstation(string workstationId)
            {
                _currentWorkstation = GetWorkstation(workstationId);
            }

            [XmlIgnore]
            public string ChildShopId
            {
                get { return (_currentWorkstation != null) ? _currentWorkstation.ChildShopId : null; }
                set
                {
                    if (_currentWorkstation != null)
                        _currentWorkstation.ChildShopId = value;
                }
            }

            #region XmlElements
            [XmlAttribute("FavouriteCountryCodes")]
            public string[] favouriteCountryCodes;

            [XmlElement("InputDevice")]
            public InputConfig InputDevice = new InputConfig();
            [XmlElement("LocalGoods", IsNullable = true)]
            public LocalGoods LocalGoods = new LocalGoods();
            [XmlElement("Printer")]
            public PrinterConfig PrinterDevice = new PrinterConfig();
            [XmlElement("InvoiceConfig")]
            public InvoiceConfig InvoiceConfig;
            [XmlElement("ContingencyIssuingPrefix")]
            public string ContingencyPrefix = "";
            [XmlAttribute("UseLocalLayout")]
            public bool useLocalLayout = false;

            //elements used for http connection
            [XmlElement("Username")]
            public string username = "";
            [XmlElement("Password")]
            public string password = "";
            [XmlElement("shopId")] //shop ID
            public string shopId;
            [XmlElement("deskId")] //report desk ID
            public string deskId;
            [XmlElement("proxyUseDefault")]
            public bool proxyUseDefault = true;
            [XmlElement("proxyaddress")]
            public string proxyAddress = "";
            [XmlElement("proxyport")]
            public string proxyPort = "";
            [XmlElement("proxyDomain")]
            public string proxyDomain = "";
            [XmlElement("proxyUserName")]
            public string proxyUserName = "";
            [XmlElement("proxyPassword")]
            public string proxyPassword = "";

            [XmlElement("UsedAppCulture")]
            public string UsedAppCulture = "";

            [XmlElement("POSServer", IsNullable = true)]
            public POSServer PosServer = new POSServer();

            [XmlElement("BrandID", IsNullable = true)]
            public ValidID BrandID = new ValidID();
            [XmlElement("StoreID", IsNullable = true)]
            public ValidID StoreID = new ValidID();

            [XmlElement("ReceiptFieldCollection", IsNullable = true)]
            public ReceiptFieldCollection ReceiptFieldCollection = new ReceiptFieldCollection();

            /// <summary>
            /// A file without this element leaves it at the int default of 0.
            /// </summary>
            [XmlElement("MaxNumberOfMessages", IsNullable = false)]
            public int MaxNumberOfMessages;

            /// <summary>
            /// Nullable so the file can hold an explicit nil value. The static
            /// DetailDescriptionVisible property reads null as false, while DeleteConfirmation
            /// passes null through to callers.
            /// </summary>
            [XmlElement("DetailDescriptionVisible", IsNullable = true)]
            public bool? DetailDescriptionVisible = false;

            [XmlElement("DeleteConfirmation", IsNullable = true)]
            public bool? DeleteConfirmation = false;

            [XmlElement("ConnectionType", IsNullable = true)]
            public string DefaultConnectionType;

            [XmlElement("QuantityBaseType", IsNullable = true)]
            public string QuantityBaseType;

            [XmlElement("ReceiptNumberConfiguration", IsNullable = true)]
            public string ReceiptNumberConfiguration;
            #endregion


            /// <summary>
            /// With a selected workstation whose printer has neither a port nor a printer name, the
            /// top-level printer settings are copied into it first, so from then on the workstation
            /// carries them as its own. The workstation's printer is returned. The top-level
            /// printer is returned when no workstation is selected or the workstation's
            /// PrinterDevice is null.
            /// </summary>
            public PrinterConfig GetPrinterConfig()
            {
                PrinterConfig lPrinterConfig = null;

                if (_currentWorkstation != null)
                {
                    if (!_currentWorkstation.IsPrinterSet)
                    {
                        PrinterDevice.CopyTo(_currentWorkstation.PrinterDevice);
                    }

                    lPrinterConfig = _currentWorkstation.PrinterDevice;
                }
                return lPrinterConfig ?? PrinterDevice;
            }

            /// <summary>
            /// Resolves the barcode input settings the same way GetPrinterConfig resolves the
            /// printer, using IsInputDeviceSet to decide whether to copy the top-level settings in.
            /// </summary>
            public InputConfig GetInputConfig()
            {
                InputConfig lInputConfig = null;

                if (_currentWorkstation != null)
                {
                    if (!_currentWorkstation.IsInputDeviceSet)
                    {
                        InputDevice.CopyTo(_currentWorkstation.InputDevice);
                    }

                    lInputConfig = _currentWorkstation.InputDevice;
                }
                return lInputConfig ?? InputDevice;
            }

            public bool GetUseLocalLayout()
            {
                return (_currentWorkstation == null) ? useLocalLayout : _currentWorkstation.UseLocalLayout;
            }

            /// <summary>
            /// Has an effect only when a workstation is selected; the top-level InputDevice is not
            /// changed here.
            /// </summary>
            public void SetInputConfig(InputConfig inputConfig)
            {
                if (_currentWorkstation != null)
                {
                    _currentWorkstation.InputDevice = inputConfig;
                }
            }

            public void SetPrinterConfig(PrinterConfig printerConfig)
            {
                if (_currentWorkstation != null)
                {
                    _currentWorkstation.PrinterDevice = printerConfig;
                }
            }

            /// <summary>
            /// Unlike the printer and input setters, this one falls back to the top-level flag when
            /// no workstation is selected.
            /// </summary>
            public void SetUseLocalLayout(bool useLocalLayout)
            {
                if (_currentWorkstation != null)
                {
                    _currentWorkstation.UseLocalLayout = useLocalLayout;
                }
                else
                {
                    this.useLocalLayout = useLocalLayout;
                }
            }

            /// <summary>
            /// Returns the ids in the order of the workstations list, or an empty list when there
            /// is no workstations element.
            /// </summary>
            public List<string> GetWorkstationIds()
            {
                List<string> ids = new List<string>();
                if (WorkstationsConfig != null)
                {
                    foreach (WorkstationItem workstationItem in WorkstationsConfig.WorkStations)
                    {
                        ids.Add(workstationItem.WorkStationId);
                    }
                }

                return ids;
            }

            /// <summary>
            /// Used for debug logging. It lists only top-level fields, shows the password as
            /// asterisks when it is set and as empty otherwise, and prints a null country code
            /// array as empty.
            /// </summary>
            public override string ToString()
            {
                StringBuilder lMessageBuilder = new StringBuilder();
                lMessageBuilder.AppendLine("FavouriteCountryCodes: " + string.Join(", ", this.favouriteCountryCodes ?? new string[0]));
                lMessageBuilder.AppendLine("UseLocalLayout: " + this.useLocalLayout);
                lMessageBuilder.AppendLine("Username: " + this.username);
                lMessageBuilder.AppendLine("Password: " + (string.IsNullOrEmpty(this.password) ? "" : "********"));
                lMessageBuilder.AppendLine("shopId: " + this.shopId);
                lMessageBuilder.AppendLine("deskId: " + this.deskId);
                return lMessageBuilder.ToString();
            }
        }

        /// <summary>
        /// Each shop is written as a repeated shopId element whose shopId attribute holds the
        /// number.
        /// </summary>
        [Serializable()]
        public class LocalGoods
        {
            [XmlElement("shopId")]
            public LocalGoodShop[] Shops;
        }

        [Serializable()]
        public class LocalGoodShop
        {
            /// <summary>
            /// The goods methods above compare this only against 0; entries with other values are
            /// kept in the file but never matched.
            /// </summary>
            [XmlAttribute("shopId")]
            public long ShopId;

            [XmlElement("Good")]
            public LocalGood[] Goods;
        }

        /// <summary>
        /// A good with its VAT data, stored as the shop's repeated Good elements. XmlSerializer
        /// writes the public properties, so the OptionalField attributes on the private fields do
        /// not affect the XML file.
        /// </summary>
        [Serializable()]
        public class LocalGood : IGood
        {
            [System.Runtime.Serialization.OptionalField]
            private long GoodCodeField;
            [System.Runtime.Serialization.OptionalField]
            private string DescriptionField;
            [System.Runtime.Serialization.OptionalField]
            private decimal VATRateField;
            [System.Runtime.Serialization.OptionalField]
            private int VATEnumIDField;
            [System.Runtime.Serialization.OptionalField]
            private bool isDefault;
            private bool IsLuxuryField;

            public bool IsLuxury
            {
                get { return this.IsLuxuryField; }
                set { this.IsLuxuryField = value; }
            }

            public long GoodID
            {
                get { return this.GoodCodeField; }
                set { this.GoodCodeField = value; }
            }

            public string Description
            {
                get { return this.DescriptionField; }
                set { this.DescriptionField = value; }
            }

            public decimal VATRate
            {
                get { return this.VATRateField; }
                set { this.VATRateField = value; }
            }
            public int VatEnumID
            {
                get { return this.VATEnumIDField; }
                set { this.VATEnumIDField = value; }
            }
            public bool IsDefault
            {
                get { return this.isDefault; }
                set { this.isDefault = value; }
            }
            /// <summary>
            /// Not saved itself; its parts are saved through VATRate and VatEnumID. Each read
            /// builds a new VATRate from the two stored values, and the setter copies both values
            /// back into the good.
            /// </summary>
            [XmlIgnore]
            public IVATRate VATRateItem
            {
                get { return new VATRate(VATRateField, VatEnumID); }
                set { VATRateField = value.VatRate; VatEnumID = value.VatEnumID; }
            }

            /// <summary>
            /// Overwritten method ToString 
            /// </summary>
            /// <returns>Returns the string value of the local good (Good ID + Description)</returns>
            public override string ToString()
            {
                // For example, GoodID 10 with description "Milk" gives "10 - Milk".
                return this.GoodID + " - " + this.Description;
            }
        }

        /// <summary>
        /// Printer connection settings: serial port values (baud rate, parity, data bits, stop
        /// bits) next to a port name, a printer name and a PDF component name. A printer counts as
        /// set when its port name or printer name is non-empty.
        /// </summary>
        [Serializable]
        public class PrinterConfig
        {
            /// <summary>
            /// Public field holding the value that is exposed and saved through PrinterType.
            /// </summary>
            [XmlIgnore]
            public int printerType;
            /// <summary>
            /// Runtime-only text that is neither saved nor copied by CopyTo.
            /// </summary>
            [XmlIgnore]
            public string DefaultPrinter = "(Default Printer)";

            [XmlElement("PortName")]
            public string PortName
            {
                get { return portName; }
                set { portName = value; }
            }
            [XmlIgnore]
            private string portName;


            [XmlElement("PrinterName")]
            public string PrinterName
            {
                get { return printerName; }
                set { printerName = value; }
            }
            [XmlIgnore]
            private string printerName;

            [XmlElement("PrinterType")]
            public int PrinterType
            {
                get { return printerType; }
                set { printerType = value; }
            }

            [XmlElement("BaudRate")]
            public int BaudRate
            {
                get { return baudRate; }
                set { baudRate = value; }
            }
            [XmlIgnore]
            private int baudRate;

            [XmlElement("Parity")]
            public System.IO.Ports.Parity Parity
            {
                get { return parity; }
                set { parity = value; }
            }
            [XmlIgnore]
            private System.IO.Ports.Parity parity;

            [XmlElement("DataBits")]
            public int DataBits
            {
                get { return dataBits; }
                set { dataBits = value; }
            }
            [XmlIgnore]
            private int dataBits;

            [XmlElement("StopBits")]
            public System.IO.Ports.StopBits StopBits
            {
                get { return stopBits; }
                set { stopBits = value; }
            }
            [XmlIgnore]
            private System.IO.Ports.StopBits stopBits;

            [XmlElement("PdfComponent")]
            public string PdfComponent
            {
                get { return pdfComponent; }
                set { pdfComponent = value; }
            }
            [XmlIgnore]
            private string pdfComponent;

            /// <summary>
            /// Copies the printer config to another printer config
            /// </summary>
            /// <param name="target">Target printer config</param>
            public void CopyTo(PrinterConfig target)
            {
                if (target == null)
                {
                    target = new PrinterConfig();
                }

                // Every saved setting is copied onto the target, overwriting its previous values.
                target.BaudRate = this.baudRate;
                target.DataBits = this.dataBits;
                target.Parity = this.parity;
                target.PortName = this.portName;
                target.PrinterName = this.printerName;
                target.PrinterType = this.printerType;
                target.StopBits = this.stopBits;
                target.pdfComponent = this.pdfComponent;
            }
        }

        /// <summary>
        /// Server address, port and login endpoint values, all kept as strings except the Login
        /// flag; nothing here parses or checks them.
        /// </summary>
        public class POSServer
        {
            [XmlElement("Address")]
            public string Address
            {
                get { return _address; }
                set { _address = value; }
            }
            [XmlIgnore]
            private string _address;

            [XmlElement("Port")]
            public string Port
            {
                get { return _port; }
                set { _port = value; }
            }
            [XmlIgnore]
            private string _port;

            [XmlElement("Login")]
            public bool Login
            {
                get { return _login; }
                set { _login = value; }
            }
            [XmlIgnore]
            private bool _login;

            [XmlElement("LoginAddress")]
            public string LoginAddress
            {
                get { return _loginAddress; }
                set { _loginAddress = value; }
            }
            [XmlIgnore]
            private string _loginAddress;

            [XmlElement("LoginPort")]
            public string LoginPort
            {
                get { return _loginPort; }
                set { _loginPort = value; }
            }
            [XmlIgnore]
            private string _loginPort;

            [XmlElement("BaseAmount")]
            public string BaseAmount
            {
                get { return _baseAmt; }
                set { _baseAmt = value; }
            }
            private string _baseAmt;
        }

        [Serializable]
        public class ReceiptFieldCollection
        {
            /// <summary>
            /// Name and value pairs; the array is null when none were loaded or set.
            /// </summary>
            public ReceiptField[] ReceiptFields;
        }

        [Serializable]
        public class ReceiptField
        {
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            [XmlIgnore]
            private string _name;

            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
            [XmlIgnore]
            private string _value;
        }

        /// <summary>
        /// An id value paired with an optional regular expression that checks it.
        /// </summary>
        public class ValidID
        {
            [XmlElement("Value")]
            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
            [XmlIgnore]
            private string _value;

            [XmlElement("Validation")]
            public string Validation
            {
                get { return _validation; }
                set { _validation = value; }
            }
            [XmlIgnore]
            private string _validation;

            public bool IsValid()
            {
                return IsValid(_value);
            }

            /// <summary>
            /// An empty or missing Validation pattern accepts any value. Otherwise Regex.IsMatch
            /// succeeds on a match anywhere in the string unless the pattern is anchored. For
            /// example, pattern \d{4} accepts "A12345", while ^\d{4}$ accepts "1234" and rejects
            /// "12345". A new Regex is built on every call.
            /// </summary>
            public bool IsValid(string value)
            {
                if (string.IsNullOrEmpty(Validation))
                {
                    return true;
                }

                Regex reg = new Regex(Validation);
                return reg.IsMatch(value);
            }
        }

        /// <summary>
        /// One workstation element for each per-workstation override.
        /// </summary>
        public class WorkstationConfig
        {
            [XmlElement("workstation")]
            public List<WorkstationItem> WorkStations;
        }

        /// <summary>
        /// Per-workstation overrides found by WorkStationId. The id and child shop id default to
        /// empty strings when their attributes are missing.
        /// </summary>
        [Serializable]
        public class WorkstationItem
        {
            [XmlAttribute("workstationId")]
            public string WorkStationId
            {
                get { return _workStationId; }
                set { _workStationId = value; }
            }
            [XmlIgnore]
            private string _workStationId = String.Empty;

            [XmlAttribute("childShopId")]
            public string ChildShopId
            {
                get { return _childShopId; }
                set { _childShopId = value; }
            }
            [XmlIgnore]
            private string _childShopId = String.Empty;

            /// <summary>
            /// A printer with either a port name or a printer name counts as set. When this is
            /// false, GetPrinterConfig copies the top-level printer in.
            /// </summary>
            [XmlIgnore]
            public bool IsPrinterSet
            {
                get
                {
                    return _printer != null && (!String.IsNullOrEmpty(_printer.PortName) || !String.IsNullOrEmpty(_printer.PrinterName));
                }
            }

            /// <summary>
            /// A barcode prefix or suffix means the input device is set; otherwise GetInputConfig
            /// copies the top-level input settings in.
            /// </summary>
            [XmlIgnore]
            public bool IsInputDeviceSet
            {
                get
                {
                    return (object)_inputDevice != null && (!String.IsNullOrEmpty(_inputDevice.BarCodePrefix) || !String.IsNullOrEmpty(_inputDevice.BarCodeSuffix));
                }
            }

            [XmlElement("InputDevice", IsNullable = true)]
            public InputConfig InputDevice
            {
                get { return _inputDevice; }
                set { _inputDevice = value; }
            }
            /// <summary>
            /// Starts with an empty object, so a workstation without this element still has a
            /// target for the copy in GetInputConfig.
            /// </summary>
            [XmlIgnore]
            private InputConfig _inputDevice = new InputConfig();

            [XmlElement("Printer", IsNullable = true)]
            public PrinterConfig PrinterDevice
            {
                get { return _printer; }
                set { _printer = value; }
            }
            /// <summary>
            /// Has the same default as the input device, though an explicit nil element in the file
            /// leaves it null.
            /// </summary>
            [XmlIgnore]
            private PrinterConfig _printer = new PrinterConfig();

            /// <summary>
            /// Used by GetUseLocalLayout and SetUseLocalLayout instead of the top-level flag while
            /// this workstation is selected; false when the attribute is missing.
            /// </summary>
            [XmlAttribute("useLocalLayout")]
            public bool UseLocalLayout
            {
                get { return _useLocalLayout; }
                set { _useLocalLayout = value; }
            }
            [XmlIgnore]
            private bool _useLocalLayout;
        }
        #endregion //Nested classes
    }
    #endregion
}
