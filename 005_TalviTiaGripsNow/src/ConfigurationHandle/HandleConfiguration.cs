/*
 * Loads desk, shop and country configuration from files on disk into static caches that the rest
 * of the program reads through static properties. Each Fill method follows the same path: if its
 * file is missing, or the caller forces it, it constructs GripsNow with an action argument and
 * then relies on the file being at the configured path. It then reads the file as XML in TestMode
 * and as binary otherwise; blocked countries and the tred table are always read as XML. The
 * results are copied into static fields, and the desk and global fills clear their lists before
 * refilling them. GetDeskInfo gathers this shared state into a DeskInfo, and it triggers a reload
 * first if no shop data has been loaded yet.
 */
using System;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.ConfigurationHandle
{
    public class HandleConfiguration
    {
        #region Fields (15)

        /// <summary>
        /// Stays null until FillIssueingCenterProperties runs, so ChildShops and GetDeskInfo hand
        /// out null before then.
        /// </summary>
        private static List<ShopResponse> childShops = null;
        /// <summary>
        /// These lists are readonly and are never replaced, only cleared and refilled. Any
        /// reference already taken through a property therefore sees the contents of the next load.
        /// </summary>
        private static readonly List<ICountry> countrys = new List<ICountry>();
        private static readonly List<ICurrency> currencys = new List<ICurrency>();
        private static readonly List<IGood> goods = new List<IGood>();
        private static readonly List<ILogicalBlock> logicalBlocks = new List<ILogicalBlock>();
        private static readonly List<IService> services = new List<IService>();
        private static readonly List<IVATRate> vATRates = new List<IVATRate>();
        private static IVatOffConfiguration vatOffConfig;

        /// <summary>
        /// Starts as an empty table, so CondensedTredTable is not null even when UseLocalED is off
        /// or a read yields null.
        /// </summary>
        private static ICondensedTredTable tredTable = new CondensedTredTable();
        private static IShopData shopData;
        /// <summary>
        /// Becomes true only through the IsETFSEnabled setter and is never reset. Once any desk
        /// load has specified the flag, it stays specified for every later load.
        /// </summary>
        private static bool IsETFSEnabledSpecifiedField = false;
        private static bool IsETFSEnabledField;
        private static bool is24HourShopField;
        private static bool XTFSOnlyField;
        private static BlockedCountryResponse blockedCountries;

        #endregion Fields

        #region Internal Methods (10)

        /// <summary>
        /// There is no force flag here, so the file is fetched only when it does not exist.
        /// </summary>
        internal static void FillIssueingCenterProperties()
        {
            try
            {
                if (!System.IO.File.Exists(GripsNowProperties.IssuingCenterConfigPath))
                {
                    new GripsNow(new[] { "-action=getchildshops" });
                }

                if (GripsNowProperties.TestMode)
                {
                    // Test mode has no fallback. A read error, or a result that is not a
                    // GripsMXResponseElement, reaches the caller as an exception.
                    childShops = new List<ShopResponse>((HandleGripsMXResult.ReadFromXML(typeof(GripsMXResponseElement), GripsNowProperties.IssuingCenterConfigPath) as GripsMXResponseElement).ShopResponse);
                }
                else
                {
                    try
                    {
                        // Any failure here, including a null result from the cast, ends in the
                        // catch. That leaves an empty list rather than null.
                        childShops = new List<ShopResponse>((HandleGripsMXResult.ReadFromBinary(GripsNowProperties.IssuingCenterConfigPath) as GripsMXResponseElement).ShopResponse);
                    }
                    catch(Exception e)
                    {
                        e.ToString();
                        childShops = new List<ShopResponse>();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static IDeskConfiguration FillDeskProperties()
        {
            return FillDeskProperties(false);
        }

        /// <summary>
        /// When forceOverwrite is true, the file is fetched again even if it exists. The returned
        /// configuration may be null, and callers must allow for that.
        /// </summary>
        internal static IDeskConfiguration FillDeskProperties(bool forceOverwrite)
        {
            IDeskConfiguration deskConfiguration;
            try
            {
                if (!System.IO.File.Exists(GripsNowProperties.DeskConfigPath) || (true == forceOverwrite))
                {
                    new GripsNow(new[] { "-action=getdeskconfiguration" });
                }

                if (GripsNowProperties.TestMode)
                {
                    deskConfiguration =
                        HandleGripsMXResult.ReadFromXML(typeof(DeskConfiguration), GripsNowProperties.DeskConfigPath)
                        as IDeskConfiguration;
                }
                else
                {
                    try
                    {
                        deskConfiguration =
                        HandleGripsMXResult.ReadFromBinary(GripsNowProperties.DeskConfigPath)
                        as IDeskConfiguration;
                    }
                    catch (Exception)
                    {
                        // A failed binary read triggers one more fetch and one retry; a second
                        // failure propagates. Because this happens before the lists are cleared,
                        // the previously cached desk data survives a failed load.
                        new GripsNow(new[] { "-action=getdeskconfiguration" });

                        deskConfiguration = HandleGripsMXResult.ReadFromBinary(GripsNowProperties.DeskConfigPath) as IDeskConfiguration;
                    }
                }

                // always reset all these collections
                vATRates.Clear();
                services.Clear();
                logicalBlocks.Clear();
                goods.Clear();

                // For a null configuration the four lists stay empty. shopData, the ETFS and
                // 24-hour flags, XTFSOnly and vatOffConfig keep whatever the previous load set.
                if (!Equals(deskConfiguration, null))
                {
                    if (!Equals(deskConfiguration.VATRates, null))
                    {
                        foreach (var vat in deskConfiguration.VATRates)
                        {
                            // Contains compares with the element's Equals, so a repeated entry is
                            // kept only once, at its first position. For example, rates [a, b, a]
                            // become [a, b].
                            if (!vATRates.Contains(vat))
                            {
                                vATRates.Add(vat);
                            }
                        }
                    }
                    // A null ShopI leaves the earlier shop and its 24-hour flag in place instead
                    // of clearing them.
                    if (deskConfiguration.ShopI != null)
                    {
                        shopData = deskConfiguration.ShopI;
                        Is24HourShop = deskConfiguration.ShopI.Is24HrShop;
                    }

                    if (!Equals(deskConfiguration.ServicesI, null))
                    {
                        foreach (var service in deskConfiguration.ServicesI)
                        {
                            if (!services.Contains(service))
                            {
                                services.Add(service);
                            }
                        }
                    }

                    if (!Equals(deskConfiguration.LogicalBlocksI, null))
                    {
                        foreach (var logicalBlock in deskConfiguration.LogicalBlocksI)
                        {
                            if (!logicalBlocks.Contains(logicalBlock))
                            {
                                logicalBlocks.Add(logicalBlock);
                            }
                        }
                    }

                    if (!Equals(deskConfiguration.GoodsI, null))
                    {
                        foreach (var good in deskConfiguration.GoodsI)
                        {
                            if (!goods.Contains(good))
                            {
                                goods.Add(good);
                            }
                        }
                    }

                    // When the flag is not specified, IsETFSEnabled is left unassigned and keeps
                    // its previous value. When it is assigned, the setter also marks the flag as
                    // specified.
                    if (true == deskConfiguration.IsETFSEnabledSpecified)
                    {
                        IsETFSEnabled = deskConfiguration.IsEtfsEnabled;
                    }

                    // Unlike the ETFS flag, this is assigned on every non-null load.
                    XTFSOnly = deskConfiguration.IsXtfsOnlyEnabled;

                    vatOffConfig = deskConfiguration.VatOffConfigI;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return deskConfiguration;
        }

        internal static void FillBlockedCountries()
        {
            FillBlockedCountries(false);
        }

        /// <summary>
        /// The file is read as XML regardless of TestMode. A null result keeps the previous
        /// blockedCountries, which starts as null.
        /// </summary>
        internal static void FillBlockedCountries(bool forceOverwrite)
        {
            try
            {
                if (!System.IO.File.Exists(GripsNowProperties.BlockedCountriesPath) || (true == forceOverwrite))
                {
                    new GripsNow(new[] { "-action=getblockedcountries" });
                }

                BlockedCountryResponse bcr =
                    HandleGripsMXResult.ReadFromXML(typeof(BlockedCountryResponse), GripsNowProperties.BlockedCountriesPath)
                    as BlockedCountryResponse;

                if (!Equals(bcr, null))
                {
                    blockedCountries = bcr;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static void FillTredTable()
        {
            FillTredTable(false);
        }

        /// <summary>
        /// The method does nothing when UseLocalED is false, leaving the default or previously
        /// loaded table.
        /// </summary>
        internal static void FillTredTable(bool forceOverwrite)
        {
            try
            {
                if (GripsNowProperties.UseLocalED)
                {
                    if (!System.IO.File.Exists(GripsNowProperties.TredTablePath) || (true == forceOverwrite))
                    {
                        new GripsNow(new[] { "-action=getcondensedtred" });
                    }

                    ICondensedTredTable ctt;
                    try
                    {
                        ctt = HandleGripsMXResult.ReadFromXML(typeof(CondensedTredTable), GripsNowProperties.TredTablePath) as ICondensedTredTable;
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        // As with the desk configuration, the table is fetched and read once more
                        // after a failed read. A second failure propagates and keeps the old
                        // table.
                        new GripsNow(new[] { "-action=getcondensedtred" });

                        ctt = HandleGripsMXResult.ReadFromXML(typeof(CondensedTredTable), GripsNowProperties.TredTablePath) as ICondensedTredTable;
                    }

                    if (!Equals(ctt, null))
                    {
                        tredTable = ctt;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static void FillGlobalProperties()
        {
            FillGlobalProperties(false);
        }

        /// <summary>
        /// Unlike FillDeskProperties, the binary branch has no retry, so a read failure goes
        /// straight to the caller.
        /// </summary>
        internal static void FillGlobalProperties(bool forceOverwrite)
        {
            try
            {
                if (!System.IO.File.Exists(GripsNowProperties.GlobalConfigPath) || (true == forceOverwrite))
                {
                    new GripsNow(new[] { "-action=getglobalconfiguration" });
                }

                IGlobalConfiguration globalConfiguration;
                if (GripsNowProperties.TestMode)
                {
                    globalConfiguration = HandleGripsMXResult.ReadFromXML(typeof(GlobalConfiguration), GripsNowProperties.GlobalConfigPath) as IGlobalConfiguration;
                }
                else
                {
                    globalConfiguration = HandleGripsMXResult.ReadFromBinary(GripsNowProperties.GlobalConfigPath) as IGlobalConfiguration;
                }

                // always reset all these collections
                countrys.Clear();
                currencys.Clear();

                if (!Equals(globalConfiguration, null))
                {
                    if (globalConfiguration.CountriesI != null)
                    {
                        foreach (var country in globalConfiguration.CountriesI)
                        {
                            if (!countrys.Contains(country))
                            {
                                countrys.Add(country);
                            }
                        }
                    }

                    if (globalConfiguration.CurrenciesI != null)
                    {
                        foreach (var currency in globalConfiguration.CurrenciesI)
                        {
                            if (!currencys.Contains(currency))
                            {
                                currencys.Add(currency);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a snapshot for callers. Any exception, including one from the reload, reaches the
        /// caller as an ApplicationException that carries the original message and inner exception.
        /// </summary>
        internal static IDeskInfo GetDeskInfo()
        {
            try
            {
                IDeskInfo deskInfo = new DeskInfo();

                // Missing shop data is the sign that configuration has not been loaded. The reload
                // is requested once, and if ShopData is still null afterwards, the DeskInfo simply
                // receives null.
                if (null == ShopData)
                {
                    GripsNowProperties.ReloadDeskAndGlobalConfig();
                }

                // The static list objects themselves are passed to the DeskInfo setters, not
                // copies made here. ChildShops may be null if the issuing center data was never
                // loaded.
                deskInfo.ChildShops = ChildShops;
                deskInfo.ShopData = ShopData;
                deskInfo.Countries = Countrys;
                deskInfo.Currencies = Currencys;
                deskInfo.Goods = Goods;
                deskInfo.LogicalBlocks = LogicalBlocks;
                deskInfo.Services = Services;
                deskInfo.VATRates = VATRates;

                // When the flag was never specified, DeskInfo keeps its own default for
                // IsETFSEnabled.
                if (true == IsETFSEnabledSpecified)
                {
                    deskInfo.IsETFSEnabled = IsETFSEnabled;
                }

                deskInfo.XTFSOnly = XTFSOnly;
                deskInfo.VatOffConfig = VatOffConfig;
                deskInfo.Is24HoursShop = Is24HourShop;

                return deskInfo;
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message, e);
            }
        }

        #endregion Internal Methods

        #region Properties (15)

        /// <summary>
        /// Returns null until FillIssueingCenterProperties has run.
        /// </summary>
        public static List<ShopResponse> ChildShops
        {
            get
            {
                return childShops;
            }
        }

        public static List<ICountry> Countrys
        {
            get
            {
                return countrys;
            }
        }

        public static List<ICurrency> Currencys
        {
            get
            {
                return currencys;
            }
        }

        /// <summary>
        /// Returns the empty default table until FillTredTable loads one with UseLocalED enabled.
        /// </summary>
        public static ICondensedTredTable CondensedTredTable
        {
            get
            {
                return tredTable;
            }
        }

        /// <summary>
        /// Returns null until FillBlockedCountries reads a non-null response.
        /// </summary>
        public static BlockedCountryResponse BlockedCountries
        {
            get
            {
                return blockedCountries;
            }
        }

        public static List<IVATRate> VATRates
        {
            get
            {
                return vATRates;
            }
        }

        /// <summary>
        /// Its null value is what GetDeskInfo checks to decide whether to reload configuration.
        /// </summary>
        public static IShopData ShopData
        {
            get
            {
                return shopData;
            }
        }

        public static List<IService> Services
        {
            get
            {
                return services;
            }
        }

        public static List<ILogicalBlock> LogicalBlocks
        {
            get
            {
                return logicalBlocks;
            }
        }

        public static List<IGood> Goods
        {
            get
            {
                return goods;
            }
        }

        public static  IVatOffConfiguration VatOffConfig
        {
            get
            {
                return vatOffConfig;
            }
        }

        /// <summary>
        /// Read-only, because the only way to set the backing field is by assigning IsETFSEnabled.
        /// </summary>
        public static bool IsETFSEnabledSpecified
        {
            get
            {
                return IsETFSEnabledSpecifiedField;
            }
        }

        public static bool IsETFSEnabled
        {
            get
            {
                return IsETFSEnabledField;
            }
            // Every assignment, of true or false alike, marks the value as specified. This lets
            // GetDeskInfo distinguish an explicit false from a value that was never loaded.
            set
            {
                IsETFSEnabledSpecifiedField = true;
                IsETFSEnabledField = value;
            }
        }

        public static bool XTFSOnly
        {
            get
            {
                return XTFSOnlyField;
            }
            set
            {
                XTFSOnlyField = value;
            }
        }

        public static bool Is24HourShop
        {
            get
            {
                return is24HourShopField;
            }
            set
            {
                is24HourShopField = value;
            }
        }

        #endregion Properties
    }
}
