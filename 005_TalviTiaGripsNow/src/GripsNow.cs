/*
 * Exposes cheque, eligibility, configuration and search operations over a remote coordinator
 * client, and also runs them from the command line or a GUI. Each public operation follows one
 * frame: validate the request (timed), open the coordinator service from the dll.config path, time
 * and make the call through clientI, log the result, and rethrow any failure wrapped in an
 * exception type for that operation. The argument constructor validates the command line and
 * dispatches the verb through DoWork to handler methods. These handlers read XML requests, call
 * the same public operations, and write results to files or printers. Whether input and output
 * paths and the save and print switches come from dll.config or from the command line is decided
 * by UseDllConfigInputOutputSettings. Tourist eligibility can instead be checked locally against a
 * range table held in configuration.
 */
#region using

using System;
using System.Net;
using System.Net.Sockets;
using TalviTia.GripsNow.GripsMX;
using TalviTia.GripsNow.Helper;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.Print;
using TalviTia.GripsNow.UserDefinedExceptions;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Printer.Star;
using System.IO;
using System.Collections.Generic;

using log4net;
using System.Reflection;

#endregion

namespace TalviTia.GripsNow
{
    /// <summary>
    /// Represents grips now lib
    /// </summary>
    public sealed class GripsNow:GripsNowBase, IGripsNow
    {
        #region private field
        /// <summary>
        /// Set in a static field initializer, so GetCurrentMethod returns the type initializer and
        /// its DeclaringType is GripsNow; every instance and the static Logger property use this
        /// one logger.
        /// </summary>
        private static readonly ILog logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region internal field

        /// <summary>
        /// Instance field of the UI handler type; StartGui builds its own UIHandler instead of
        /// reading or storing this field.
        /// </summary>
        private UIHandler uiHandler;
        /// <summary>
        ///Gets the application logger.
        /// </summary>
        /// <value>
        ///The application logger.
        /// </value>
        public static ILog Logger
        {
            // Returns the same static logger this class writes to, so code outside the class can
            // log through it.
            get { return GripsNow.logger; }
        }
    	#endregion


        #region constructors        


        /// <summary>
        /// Default constructor for GripsNow class,
        /// logs the exe and dll version.
        /// </summary>
        public GripsNow()
        {
            // Only this parameterless constructor writes the exe and DLL version lines; the
            // request and argument constructors do not chain to it, so they start without these
            // entries.
            Logging.LogMessage(logger, Logging.LogClass.Info,
             localization.Locals.CMDgripsnowHeaderExeVersion + GripsNowProperties.Tab + GripsNowProperties.ExeVersion);
             
            Logging.LogMessage(logger,Logging.LogClass.Info,
             localization.Locals.CMDgripsnowHeaderDllVersion + GripsNowProperties.Tab + GripsNowProperties.DllVersion);
        }
     

        /// <summary>
        /// Constructor for GripsNow class, will start the GUI
        /// </summary>
        /// <param name="cr">ChequeRequest </param>
        public GripsNow(IChequeRequest cr)
        {
            // The constructor returns only after StartGui returns, which with the GUI enabled
            // means after ShowDialog has returned.
            this.StartGui(cr);
        }

        /// <summary>
        /// Constructor for GripsNow class, will handle the
        /// argumentsvalidation, selecting method to execute
        /// and start the work
        /// </summary>
        /// <param name="args">cmdlineargument</param>
        public GripsNow(string[] args)
        {
            // Any failure, whether from argument validation, a handler or a remote call, is
            // rethrown as one Exception with the ExStartingGrips message and the cause as its
            // inner exception.
            try
            {
                // Only a successful validation leads into DoWork, which then reads the verb from
                // ArgumentValidation.DoThis.
                if (ArgumentValidation.ValidateCMDArgs(args))
                {
                    this.DoWork();
                }
                else
                {
                    // Invalid arguments print the help text and the constructor returns normally;
                    // no exception is raised for them.
                    GenerateCMDHelp.GenerateHelpOutput();
                }
            }
            catch (Exception e)
            {
                throw new Exception(Locals.ExStartingGrips, e);
            }
        }

        /// <summary>
        /// Generate a GUI for GripsNow
        /// </summary>
        /// <param name="cr">A <see cref="IChequeRequest"/> simple object with needed cheque information's</param>
        private void StartGui(IChequeRequest cr)
        {
            // With ShowGUI off, the request is ignored and no form is created.
            if (GripsNowProperties.ShowGUI)
            {
                var form = new UIHandler().StartHandler(this, cr);
                // StartHandler can hand back null, and then no dialog is shown; Equals here is the
                // static object.Equals, so a null form does not throw.
                if (!Equals(form , null))
                {
                    form.ShowDialog();
                }
            }
           
        }     

        #endregion

        #region public methods 
       
        /// <summary>
        /// 
        /// The method is used to discover whether the customer is
        /// eligible to request a service in GripsMX.
        /// </summary>
        /// <param name="request">The <see cref="TouristEligibilityRequest"/> class represents a tourist who wants to request a service.</param>
        /// <returns>A <see cref="ITouristEligibleData"/> object. The <see cref="IsTouristEligible"/> property represents the result and the "TouristCountryCode" represent the country
        /// where the card comes from.
        /// If this value == 0, it means that the foreign country is not eligible to get a refund cheque in the specified shop.
        /// Hence no service is available in GripsMX.
        /// If this value >0, the foreign country the card comes is is valid to get a refund cheque in the specified shop, thus the tourist
        /// that possess the card is eligible to request a service in GripsMX.</returns>
        /// <example>
        /// <code>
        /// <![CDATA[
        ///     ITouristEligibleData response = null;
        ///     SensingMachineItem[] sma = new[] { item };
        ///     TouristEligibilityRequest request = new TouristEligibilityRequest();
        ///     request.SensingMachine = sma;
        ///     request.TransactionDateTime = DateTime.Now;
        ///     response = _gripsnow.IsTouristEligible(request);
        /// ]]>
        /// </code>
        /// </example>   
        public ITouristEligibleData IsTouristEligible(TouristEligibilityRequest request)
        {
            // Every remote operation in this class uses the same frame: time and run validation,
            // stop, open the coordinator service, time the send/receive phase, call clientI, log,
            // and stop the counter in finally. Any exception, a validation failure included, is
            // logged as Fatal and rethrown wrapped in the operation's own exception type.
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            // No initial value is needed: every path either assigns it in the try or leaves
            // through the catch, which always throws.
            ITouristEligibleData response;
            try
            {
                counter.StartMeasureValidation(request);
                // Validation runs before the coordinator service is opened, so an invalid request
                // fails without any open attempt or remote call.
                RequestValidation.EligibleRequestValid(request);
                counter.StopMeasure();

                // The config path is a plain concatenation of folder and file name with no
                // separator inserted; the same open call comes before each use of clientI in this
                // class.
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                // The send/receive measurement is tagged with this method's return type, obtained
                // by reflection on the running method.
                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                // With UseLocalED set, eligibility comes from the local range table and clientI is
                // not called. The coordinator service was still opened above, so a failed open
                // also fails a local check.
                if (GripsNowProperties.UseLocalED)
                    response = LocalEligibleCheck(request);
                else
                    response = clientI.IsTouristEligible(request);

                // The info line is written only after a response exists; a failed call writes the
                // Fatal entry in the catch instead.
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgTouristEligibleDataReceived);
            }
            catch (Exception e)
            {
                // Logged before wrapping, so the log keeps the original exception even if a caller
                // discards the wrapper.
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new CheckIsTouristEligibleException(e);
            }
            finally
            {
                // Runs on success and on failure. When validation throws, the StopMeasure above is
                // skipped, so this call ends the validation measurement instead of the
                // send/receive one.
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        ///
        /// The method is used to discover whether the customer is eligible to request a service in GripsMX.
        /// </summary>
        /// <param name="request">The <see cref="TouristCountryEligibilityRequest"/> class represents a tourist who wants to request a service.</param>
        /// <returns>A <see cref="TouristCountryEligibilityResult"/> object. The <see cref="IsEligible"/> property represents the result
        /// and the "TouristCountryCode" represent the country where the card comes from.
        /// If this value == 0, it means that the foreign country is not eligible to get a refund cheque in the specified shop.
        /// Hence no service is available in GripsMX.
        /// If this value >0, the foreign country the card comes is is valid to get a refund cheque in the specified shop,
        /// thus the tourist that possess the card is eligible to request a service in GripsMX.</returns>
        public ITouristCountryEligibilityResult IsTouristCountryEligible(ITouristCountryEligibilityRequest request)
        {
            // Same frame as IsTouristEligible, and failures use the same
            // CheckIsTouristEligibleException type.
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            ITouristCountryEligibilityResult response;
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.CountryEligibleRequestValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                // Always remote: unlike IsTouristEligible there is no UseLocalED switch, so the
                // local range table is never consulted for this check.
                response = clientI.IsTouristCountryEligible(request);
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgTouristEligibleDataReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new CheckIsTouristEligibleException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// The method is used to discover which countries are blocked from issuing cheques for any kind of services.
        /// </summary>
        /// <param name="isoCountryCode">An integer value that represents a country (ISO3166)</param>
        /// <param name="shopid">Business unit identifier</param>
        /// <param name="deskid">Point of sale identifier</param>
        public BlockedCountryResponse GetBlockedCountries(int isoCountryCode, Int64 shopid, Int64 deskid)
        {
            BlockedCountryResponse response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                // The country code is handed to the validation timer, but only the range check
                // below is applied; shopid and deskid are forwarded unchecked.
                counter.StartMeasureValidation(isoCountryCode);

                // Codes below 1 are rejected, for example 0 or -4. Because the throw is inside the
                // try, the caller receives it wrapped in GetBlockedCountriesException rather than
                // as the raw invalid-argument exception.
                if (isoCountryCode < 1)
                    throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidCountryCodeException);                                   

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(isoCountryCode, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.GetBlockedCountries(isoCountryCode, shopid, deskid);
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgGetBlockedCountriesReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new GetBlockedCountriesException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// Method to test the connection
        /// </summary>
        /// <returns>true, if the server can be reached, false if not.</returns>
        public Boolean IsServerReachable()
        {
            // Reachable means only that OpenCoordinatorService finished without throwing; no
            // request is sent, and the exception is dropped without being logged.
            try
            {
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);
            }
            catch (Exception ex)
            {
                //just here to avoid vs message 
                ex.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The method is used to get the desk configuration of the point of sale concerned.
        /// </summary>
        /// <param name="request">The <see cref="ShopInformation"/> object represents a point of sale</param>
        /// <returns>The <see cref="DeskConfiguration"/> object.</returns>
        public IDeskConfiguration GetDeskConfiguration(IShopInformation request)
        {
            IDeskConfiguration response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                // ShopInfoValid is the same check used by GetConfiguration and
                // GetGlobalConfiguration, so all three accept and reject the same shop
                // information.
                RequestValidation.ShopInfoValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                // This is also the call the command-line handlers use to find shop, desk and
                // country when these are not otherwise available.
                response = clientI.GetDeskConfiguration(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgDeskConfigurationReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new GetDeskConfigurationException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// The method is used to get the configuration of the issuing centre 
        /// concerned.
        /// </summary>
        /// <param name="request">The <see cref="ShopInformation"/> object represents a point of sale</param>
        /// <returns>The <see cref="IssuingCenter"/> object.</returns>
        public IIssuingCenter GetConfiguration(IShopInformation request)
        {
            IIssuingCenter response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.ShopInfoValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                // Differs from GetDeskConfiguration only in the remote call made here.
                response = clientI.GetConfiguration(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgDeskConfigurationReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                // It logs the desk-configuration message and uses GetDeskConfigurationException,
                // so neither the log line nor the exception type tells this operation apart from
                // GetDeskConfiguration.
                throw new GetDeskConfigurationException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// Sends a parent-shop query with no local validation, so only the open and send/receive
        /// phases are timed. HandleGetChildShops calls it with only ParentShopID set, and failures
        /// arrive as GetDeskConfigurationException.
        /// </summary>
        public GripsMXResponseElement GetShops(ShopRequest request)
        {
            GripsMXResponseElement response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.GetShops(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgDeskConfigurationReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new GetDeskConfigurationException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// Overload taking shop information directly. It forwards to the matching clientI.GetShops
        /// overload, with the same unvalidated frame and exception type as the ShopRequest version.
        /// </summary>
        public GripsMXResponseElement GetShops(IShopInformation request)
        {
            GripsMXResponseElement response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.GetShops(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgDeskConfigurationReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new GetDeskConfigurationException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }
        
        /// <summary>
        /// Forwards to clientI.Search1205, the same remote call that Search1205 below makes. The
        /// only difference is that the counter records this method's own reflection info.
        /// </summary>
        public ITransactionResultItem Search(ITransactionSearchItem request)
        {
            ITransactionResultItem response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.Search1205(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgSearchTransactionResultReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new TransactionSearchException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }   

        /// <summary>
        /// No local validation; the request goes to the remote search as given, and failures arrive
        /// as TransactionSearchException.
        /// </summary>
        public ITransactionResultItem Search1205(ITransactionSearchItem request)
        {
            ITransactionResultItem response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.Search1205(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgSearchTransactionResultReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new TransactionSearchException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// The method is used to get the global configuration of the point of sale
        /// concerned.
        /// </summary>
        /// <param name="request"> The <see cref="ShopInformation"/> object 
        /// represents a point of sale</param>
        /// <returns>The <see cref="GlobalConfiguration"/> object.</returns>
        public IGlobalConfiguration GetGlobalConfiguration(IShopInformation request)
        {
            IGlobalConfiguration response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                // Validation is timed separately and stopped before the open call, like the other
                // validated operations.
                RequestValidation.ShopInfoValid(request);
                counter.StopMeasure();
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);
                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.GetGlobalConfiguration(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgGlobalConfigurationReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new GetGlobalConfigurationException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// The method is used to void the refund cheque identified by the couple.
        /// </summary>
        /// <param name="request">The <see cref="IVoidRequest"/>.</param>
        /// <returns>A <see cref="IVoidResult"/>. </returns>
        public IVoidResult VoidCheque(IVoidRequest request)
        {
            IVoidResult response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                // VoidRequestValid rejects a bad request before the service is opened; validation
                // failures and remote failures both reach the caller as VoidChequeException.
                RequestValidation.VoidRequestValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.VoidCheque(request);
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgVoidChequeReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new VoidChequeException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// Shares ReIssueRequestValid with ReissueRenderedCheque. This variant returns the cheque
        /// object, the other returns the server-rendered MIME object.
        /// </summary>
        public ICheque ReissueCheque(IReIssueRequest request)
        {
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            ICheque response;

            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.ReIssueRequestValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.ReissueCheque(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgReIssueResultReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                // Failures here are wrapped in a general GripsNowException that carries the
                // ExReissueCheque message and the ReIssueChequeException error code, instead of a
                // dedicated exception class.
                throw new GripsNowException(localization.Locals.ExReissueCheque, e,
                                        GripsNowException.ErrorCodes.ReIssueChequeException);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        public IMimeObject ReissueRenderedCheque(IReIssueRequest request)
        {
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            IMimeObject response;
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.ReIssueRequestValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                // The rendered result comes back as an IMimeObject rather than a cheque object;
                // failures are wrapped as ReIssueRenderedChequeException.
                response = clientI.ReissueRenderedCheque(request);
                
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgReIssueRenderedResultReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new ReIssueRenderedChequeException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        public ICheque IssueCheque(IChequeRequest request)
        {
            ICheque response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.ChequeRequestValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                // The host IP entry is added after validation, so ChequeRequestValid sees the
                // request as the caller built it. It is also added after the open call, so a
                // failed open adds no entry.
                AddIPAddress(request);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.IssueCheque(request);
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgIssueChequeReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new IssueChequeException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }       

        /// <summary>
        /// Same steps as IssueCheque, including the IP entry, but the server returns the cheque
        /// rendered as an IMimeObject. HandleIssueChequeRendered and HandleChequeRenderedToRender
        /// save or print this object.
        /// </summary>
        public IMimeObject IssueRenderedCheque(IChequeRequest request)
        {
            IMimeObject response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.ChequeRequestValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                AddIPAddress(request);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.IssueRenderedCheque(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgIssueChequeRenderedReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new IssueChequeRenderedException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }       

        /// <summary>
        ///  The method allows to search for cheques using various criteria.
        /// </summary>
        /// <param name="request"> The <see cref="KeyValueProperty"/> list object describes the search criteria.</param>
        /// <returns>The <see cref="TransactionSearchResult"/>.</returns>
        public ITransactionSearchResult SearchTransactions(ITransactionSearchParameters request)
        {
            ITransactionSearchResult response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                // The search parameters are checked by TransactionsSearchRequestValid before the
                // service is opened; failures of either step arrive as TransactionSearchException.
                RequestValidation.TransactionsSearchRequestValid(request);

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.SearchTransactions(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgSearchTransactionResultReceived);                             
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new TransactionSearchException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }       

        /// <summary>
        /// TransactionIDValid checks the numeric transaction id before the service is opened; all
        /// failures arrive as TFSTransactionException.
        /// </summary>
        public ITFSTransaction GetTransaction(Int64 request)
        {
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            ITFSTransaction response;
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.TransactionIDValid(request);
                counter.StopMeasure();

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.GetTransaction(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgGetTransaction);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new TFSTransactionException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// Get the ip-address of the host
        /// </summary>
        /// <returns>the first ipaddress of the host</returns>
        private string GetIPAddressList()
        {
            // Resolves the local host name through DNS; a resolution failure throws here and is
            // wrapped by the calling operation's catch.
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());

            List<string> theAddressList = new List<string>();

            // The loop breaks after its first pass, so at most one address is joined, the first in
            // the order the resolver returned. This can be an IPv6 or an IPv4 address.
            foreach (IPAddress ip in host.AddressList)
            {
                theAddressList.Add(ip.ToString());
                break;
            }
            
            return String.Join(",", theAddressList.ToArray());
        }
        
        /// <summary>
        /// Add the ext info for ip-address to the request.
        /// </summary>
        /// <param name="request">the original request from the caller</param>
        private void AddIPAddress(IChequeRequest request)
        {
            // A null request is skipped without an exception.
            if (!Equals(request, null))
            {
                ExtInfo extI = new ExtInfo();
                // Each call adds a new entry under this key without checking for an existing one.
                // In HandleIssueChequeRendered, when both a rendered and a plain cheque are issued
                // from the same request object, Add runs twice on that request's list.
                extI.Key = "GRIPSMX_IPADDRESS";
                extI.Value = GetIPAddressList();
                request.CustomParameterList.Add(extI);
            }
        }

        /// <summary>
        /// The method is used to amend an issued cheque.
        ///</summary>
        /// <param name="request">The <see cref="AmendRequest"/> object creates an Amend request cheque </param>
        /// <returns><see cref="Cheque"/>. If the amendment succeeds, the field  "WorkflowState" contains the value "ISSUED".</returns>
        public ICheque AmendCheque(IAmendRequest request)
        {
            ICheque response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                // Only the embedded cheque request and the document ids are checked. A null
                // request fails on the property access and is still wrapped as
                // AmendChequeException.
                RequestValidation.ChequeRequestValid(request.ChequeRequestI);
                RequestValidation.DocIDsValid(request.NumericDocIDs);

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                // The IP entry goes into the embedded cheque request, which is sent as part of the
                // amend request.
                AddIPAddress(request.ChequeRequestI);
                
                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);
                
                response = clientI.AmendCheque(request);
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgAmendReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new AmendChequeException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// Rendered counterpart of AmendCheque, with the same validation and IP handling; failures
        /// arrive as AmendRenderedChequeException.
        /// </summary>
        public IMimeObject AmendRenderedCheque(IAmendRequest request)
        {
            IMimeObject response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.ChequeRequestValid(request.ChequeRequestI);
                RequestValidation.DocIDsValid(request.NumericDocIDs);

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                AddIPAddress(request.ChequeRequestI);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);
                
                response = clientI.AmendRenderedCheque(request);
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgAmendRenderedReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new AmendRenderedChequeException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// The method is used to consolidate the refund:
        /// 1. either to provide the customer with a refund cheque,
        /// 2. or to cancel it.
        /// The computed amount is the amount effectively due for the customer.
        ///</summary>
        /// <param name="request">The <see cref="ConsolidationRequest"/> object creates a consolidation request</param>
        /// <returns><see cref="Cheque"/>. If the consolidation succeeds, the field "WorkflowState" contains one of the
        /// 2 following values:
        /// 1. ISSUED: in that case, the cheque includes the DCC amount,
        /// 2. CONSOLIDATED: in that case, the cheque includes a null DCC amount.
        ///</returns>
        public ICheque ConsolidateCheque(IConsolidationRequest request)
        {
            ICheque response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                // Card, shop and document ids are checked in that order, and the first one that
                // throws ends the call. No IP entry is added for consolidation.
                RequestValidation.CreditCardInformationValid(request.CreditCardI);
                RequestValidation.ShopInfoValid(request.ShopI);
                RequestValidation.DocIDsValid(request.NumericDocIDs);
                
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);
                
                response = clientI.ConsolidateCheque(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgConsolidateReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new ConsolidateChequeException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// Rendered counterpart of ConsolidateCheque, with the same three checks and no IP entry;
        /// failures arrive as ConsolidateRenderedChequeException.
        /// </summary>
        public IMimeObject ConsolidateRenderedCheque(IConsolidationRequest request)
        {
            IMimeObject response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                RequestValidation.CreditCardInformationValid(request.CreditCardI);
                RequestValidation.ShopInfoValid(request.ShopI);
                RequestValidation.DocIDsValid(request.NumericDocIDs);
              
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);
                
                response = clientI.ConsolidateRenderedCheque(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgConsolidateRenderedReveived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new ConsolidateRenderedChequeException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }       

        /// <summary>
        /// This method is used to get all currencies of an issued cheque.
        /// </summary>
        /// <param name="request">The <see cref="Cheque"/> object represents the issued cheque to get the totals for.</param>
        /// <returns>The <see cref="Cheque"/>. object</returns>
        public ICheque GetTotals(IChequeRequest request)
        {
            ICheque response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                counter.StartMeasureValidation(request);
                // Uses its own ChequeRequestValidForGetTotals rule instead of ChequeRequestValid.
                RequestValidation.ChequeRequestValidForGetTotals(request);

                // Unlike the issue methods, the IP entry is added before the open call, so a
                // failed open still leaves the entry on the request.
                AddIPAddress(request);

                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);
                
                response = clientI.GetTotals(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgGetTotalsReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new GetTotalsException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }

        /// <summary>
        /// The method is used to get the TRED Table which indicates the ranges of credit card information
        /// that are not eligible to request a service in GripsMX.
        /// </summary>
        /// <param name="isoCountryCode">An integer value that represents a country (ISO3166)</param>
        /// <returns>The <see cref="CondensedTREDTable"/> object.</returns>
        public ICondensedTredTable GetCondensedTred(int isoCountryCode)
        {
            ICondensedTredTable response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                // The country code is passed to the validation timer but is not checked here,
                // unlike GetBlockedCountries, which rejects values below 1; it is sent as given.
                counter.StartMeasureValidation(isoCountryCode);
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);
                counter.StartMeasureSendReceive(isoCountryCode, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.GetCondensedTred(isoCountryCode);
                
                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgGetTredTableReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new GetTredTableException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }
        #endregion
        #region private methods

        /// <summary>
        /// Handle the cmdoptions specified by user
        /// </summary>
        private void DoWork()
        {
            try
            {
                // The verb is lowercased before matching, so IssueCheque and ISSUECHEQUE both
                // reach HandleCheque. A verb that matches no case does nothing and returns
                // normally, while a null DoThis throws here and is wrapped like a handler failure.
                switch (ArgumentValidation.DoThis.ToLower())
                {
                    case "issuecheque":
                        HandleCheque();
                        break;
                    // renderresult goes to HandleChequeRenderedToRender, which can print a text
                    // file without issuing anything, not to the issue handlers.
                    case "renderresult":
                        HandleChequeRenderedToRender();
                        break;
                    case "issuechequerendered":
                        this.HandleIssueChequeRendered();
                        break;
                    case "istouristeligible":
                        this.HandleIsTouristEligible();
                        break;
                    case "getglobalconfiguration":
                        this.HandleGetGlobalConfiguration();
                        break;
                    case "getchildshops":
                        this.HandleGetChildShops();
                        break;
                    case "getdeskconfiguration":
                        this.HandleGetDeskConfiguration();
                        break;
                    case "getcondensedtred":
                        this.HandleGetCondensedTred();
                        break;                    
                    case "getblockedcountries":
                        this.HandleGetBlockedCountries();
                        break;
                    case "help":
                        GenerateCMDHelp.GenerateHelpOutput();
                        break;
                    // A second alias for help.
                    case "?":
                        GenerateCMDHelp.GenerateHelpOutput();
                        break;
				}
            }
            catch (Exception e)
            {
                // Handler failures are wrapped twice: here with ExReadArguments, then again by the
                // argument constructor with ExStartingGrips.
                throw new Exception(Locals.ExReadArguments, e);
            }
        }

        /// <summary>
        /// Cmd handling getDeskConfiguration
        /// </summary>
        private void HandleGetDeskConfiguration()
        {
            try
            {
                // Shop information comes from the helper with no remote lookup.
                var request = Helper.Helper.CreateShopinformation();
                IDeskConfiguration response = new DeskConfiguration();
                response = this.GetDeskConfiguration(request);
                // Written to DeskConfigPath whatever the save settings say, because
                // OutputToFilesystem is not consulted for this verb.
                HandleGripsMXResult.ResultToFilesystem(response, GripsNowProperties.DeskConfigPath);
            }
            catch (Exception e)
            {
                // Wrapped with MsgErrorGetConfig and then again by DoWork and the constructor,
                // giving three layers above the operation's own exception.
                throw new  Exception(Locals.MsgErrorGetConfig, e);
            }
        }

        /// <summary>
        /// Cmd handling getGlobalConfiguration
        /// </summary>
        private void HandleGetGlobalConfiguration()
        {
            try
            {
                IShopInformation requestShopinfo = new ShopInformation();
                IGlobalConfiguration response = new GlobalConfiguration();
                // Shop data already held in configuration is used first. Only when it is missing
                // is a desk configuration fetched, so this fallback makes two remote calls in
                // total.
                if (!Equals(ConfigurationHandle.HandleConfiguration.ShopData, null))
                {
                    requestShopinfo.ShopID = ConfigurationHandle.HandleConfiguration.ShopData.ShopID;
                    requestShopinfo.DeskID = ConfigurationHandle.HandleConfiguration.ShopData.DeskID;
                    requestShopinfo.ShopCountryCode = ConfigurationHandle.HandleConfiguration.ShopData.ShopCountryCode;                    
                }
                else
                {
                    requestShopinfo = Helper.Helper.CreateShopinformation();
                    IShopData shopData = null;
                    // A desk configuration whose ShopI is null fails here with a null reference,
                    // which the catch below wraps.
                    shopData = this.GetDeskConfiguration(requestShopinfo).ShopI;
                    requestShopinfo.ShopID = shopData.ShopID;
                    requestShopinfo.DeskID = shopData.DeskID;
                    requestShopinfo.ShopCountryCode = shopData.ShopCountryCode;
                }

                response = this.GetGlobalConfiguration(requestShopinfo);
                // Written to GlobalConfigPath without checking the save settings.
                HandleGripsMXResult.ResultToFilesystem(response, GripsNowProperties.GlobalConfigPath);
            }
            catch (Exception e)
            {
                throw new Exception(Locals.MsgErrorGetConfig, e);
            }
        }

        /// <summary>
        /// Cmd handling getChildShops
        /// </summary>
        private void HandleGetChildShops()
        {
            try
            {
                var shopinfo = Helper.Helper.CreateShopinformation();
                var request = new ShopRequest();
                IShopData shopData = null;

                // A ShopID of 0 from the helper is treated as unknown and filled in from a remote
                // desk configuration; any other id is used as given, with no remote lookup.
                if (shopinfo.ShopID == 0)
                {                    
                    shopData = this.GetDeskConfiguration(shopinfo).ShopI;
                    shopinfo.ShopID = shopData.ShopID;
                    shopinfo.DeskID = shopData.DeskID;
                    shopinfo.ShopCountryCode = shopData.ShopCountryCode;
                }

                // The shop becomes the parent in the child-shop query; only ParentShopID is set on
                // the request.
                request.ParentShopID = shopinfo.ShopID;
                
                var response = this.GetShops(request);
                
                // GetLength(0) is the length of the single dimension, so the first returned shop's
                // information is taken only when at least one shop came back.
                if(response.ShopResponse != null && response.ShopResponse.GetLength(0) > 0)
                    shopinfo = response.ShopResponse[0].ShopInformation;

                // The whole response, with every returned shop, is written to
                // IssuingCenterConfigPath without checking the save settings.
                HandleGripsMXResult.ResultToFilesystem(response, GripsNowProperties.IssuingCenterConfigPath);

            }
            catch (Exception e)
            {
                throw new Exception(Locals.MsgErrorGetConfig, e);
            }
        }

        /// <summary>
        /// Cmd handling getCondensedTred
        /// </summary>
        private void HandleGetCondensedTred()
        {
            // Uses the detailed shop information, unlike the desk and child-shop handlers. There
            // is no local try/catch, so failures reach DoWork's wrapper already wrapped as
            // GetTredTableException.
            var shopinfo = Helper.Helper.CreateDetailedShopinformation();
            ICondensedTredTable response = new CondensedTredTable();
            // The shop country code is the only input sent; the table is written to TredTablePath
            // without checking the save settings.
            response = this.GetCondensedTred(shopinfo.ShopCountryCode);
            HandleGripsMXResult.ResultToFilesystem(response, GripsNowProperties.TredTablePath);
        }

        /// <summary>
        /// Cmd handling isTouristEligible
        /// </summary>
        private void HandleIsTouristEligible()
        {
            TouristEligibilityRequest request = null;
            ITouristEligibleData response = null;

            // Reads the request from the input path chosen for the istouristeligible keyword; the
            // direct cast throws if the object read is not a TouristEligibilityRequest.
            request = (TouristEligibilityRequest)HandleGripsMXResult.ReadFromXML(
                        typeof (TouristEligibilityRequest),
                        DecideWitchPathForInputfileToUse("istouristeligible"));

            response = this.IsTouristEligible(request);

            // The result is saved only when the save setting for this verb allows it; otherwise it
            // is dropped after the call, and only the log line remains.
            if (OutputToFilesystem("istouristeligible"))
            {
                HandleGripsMXResult.ResultToFilesystem(response,
                    DecideWitchPathForOutputFileToUse("istouristeligible"));
            }
        }

        /// <summary>
        /// Cmd handling GetBlockedCountries
        /// </summary>
        private void HandleGetBlockedCountries()
        {
            // Country, shop and desk all come from the detailed shop information, which is read
            // from the desk configuration (fetched first when it is missing).
            ConfigurationHandle.HandleConfiguration.FillDeskProperties();
            var shopinfo = Helper.Helper.CreateDetailedShopinformation();
            // Country, shop id and desk id all come from the same detailed shop information.
            var response = this.GetBlockedCountries(shopinfo.ShopCountryCode, shopinfo.ShopID, shopinfo.DeskID);
            // Written to BlockedCountriesPath without checking the save settings.
            HandleGripsMXResult.ResultToFilesystem(response, GripsNowProperties.BlockedCountriesPath);
        }

        /// <summary>
        /// Cmd handling issueChequeRendered
        /// </summary>
        private void HandleIssueChequeRendered()
        {
            IChequeRequest request = (ChequeRequest)HandleGripsMXResult.ReadFromXML(typeof(ChequeRequest), DecideWitchPathForInputfileToUse("issuechequerendered"));        
            // The rendered cheque is for saving or server-side printing, and the plain cheque is
            // for the local layout printer. A local-layout print alone issues only the plain one,
            // any other run only the rendered one; saving with a local-layout print needs both.
            bool localLayoutPrint = OutputToPrint("issuechequerendered") && EditableConfig.UseLocalLayout;
            // Example: with save off and print off, the rendered cheque is still issued, but
            // neither branch below uses it.
            var response = (OutputToFilesystem("issuechequerendered") || !localLayoutPrint) ? this.IssueRenderedCheque(request) : null;
            
            // With save on and a local-layout print, the rendered cheque is issued first and the
            // plain one second, from the same request, which makes two remote issue calls.
            var tprinterrequest = localLayoutPrint ? this.IssueCheque(request) : null;
            if (OutputToFilesystem("issuechequerendered"))
            {
                // A true save condition always issued the rendered cheque above, so response here
                // is the value IssueRenderedCheque returned.
                HandleGripsMXResult.ResultToFilesystem(response,
                    DecideWitchPathForOutputFileToUse("issuechequerendered"));
            }
            if (OutputToPrint("issuechequerendered"))
            {
                if (EditableConfig.UseLocalLayout)
                {
                    // These are the same two checks that set localLayoutPrint, so tprinterrequest
                    // holds the plain cheque issued above.
                    HandleGripsMXResult.ResultToTPrinter(tprinterrequest);
                }
                else
                {
                    // Here localLayoutPrint was false, so the rendered cheque was issued and is
                    // passed to ResultToPrinter with the Print verb.
                    HandleGripsMXResult.ResultToPrinter(response, FileVerbs.Print);
                }
            }
        }

        /// <summary>
        /// Cmd handling ChequeRenderedToRender
        /// </summary>
        private void HandleChequeRenderedToRender()
        {            
            // With SendToPrinter set, this path comes from CreateFilePath("txt"); otherwise it is
            // the dll.config or command-line output file.
            string outputFilename = DecideWitchPathForOutputFileToUse("renderresult");

            System.IO.FileInfo fi = new System.IO.FileInfo(outputFilename);
            bool isTxt = false;

            // Only an exact lowercase .txt extension selects text mode. FileInfo.Extension
            // includes the dot and the comparison is case-sensitive, so report.TXT is treated as a
            // rendered-cheque target.
            if (fi.Extension == ".txt")
                isTxt = true;

            IMimeObject response = null;
            IChequeRequest request = null;

            if (!isTxt)
            {
                // The input path is looked up with the issuechequerendered key. It resolves to the
                // same branch as renderresult, so both give RenderedChequeInputFilePath or the
                // command-line input file.
                request = (ChequeRequest)HandleGripsMXResult.ReadFromXML(typeof(ChequeRequest), DecideWitchPathForInputfileToUse("issuechequerendered"));
            }

            if (!isTxt)
            {
                // In text mode no cheque is issued; the input file itself is rendered or printed
                // below.
                response = this.IssueRenderedCheque(request);
            }

            if (OutputToFilesystem("renderresult"))
            {
                if (!isTxt)
                {
                    HandleGripsMXResult.ResultToFilesystem(response, outputFilename);
                }
                else
                {
                    // Text mode passes the input file path and the output path to
                    // ResultToRenderTSP600.
                    HandleGripsMXResult.ResultToRenderTSP600(DecideWitchPathForInputfileToUse("issuechequerendered"), outputFilename);
                }
            }
            
            if (OutputToPrint("renderresult"))
            {
                if (outputFilename != null)
                {

                    // Printing goes ahead with a rendered response or in text mode.
                    if (response != null || isTxt)
                    {
                        // Printing needs a valid editable configuration and a non-empty port name;
                        // otherwise ConfigfileDoesNotExistsException is thrown, even though in
                        // non-text mode a cheque has already been issued.
                        if (EditableConfig.IsConfigValid && !string.IsNullOrEmpty(EditableConfig.Printer.PortName))
                        {
                            TSP600 printer = new TSP600(EditableConfig.Printer.PortName);

                            if (!isTxt)
                            {
                                // Non-text mode prints the rendered Content; text mode gives the
                                // printer the input file path instead.
                                printer.Print(response.Content);
                            }
                            else
                            {
                                printer.Print(DecideWitchPathForInputfileToUse("issuechequerendered"));
                            }
                            
                            // After printing, the output file is deleted if it exists, so with
                            // save and print both on, the file written above is removed again.
                            if (System.IO.File.Exists(outputFilename))
                            {
                                File.Delete(outputFilename);
                            }
                        }
                        else
                        {
                            throw new TalviTia.GripsNow.UserDefinedExceptions.ConfigfileDoesNotExistsException();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cmd handling issueCheque
        /// </summary>
        private void HandleCheque()
        {
            // Reads a ChequeRequest from the issuecheque input path, issues it, and saves the
            // result only if allowed; this verb has no printing path.
            IChequeRequest request = (ChequeRequest)HandleGripsMXResult.ReadFromXML(typeof(ChequeRequest), 
                                        DecideWitchPathForInputfileToUse("issuecheque"));        
            var response = this.IssueCheque(request);
            
            if (OutputToFilesystem("issuecheque"))
            {
                HandleGripsMXResult.ResultToFilesystem(response,
                    DecideWitchPathForOutputFileToUse("issuecheque"));
            }
        }

        /// <summary>
        /// Reads the settings from dll.config and commandline to check if the answer
        /// should be transfered to printer
        /// </summary>
        /// <param name="keyword">cmdbuilder verb</param>
        /// <returns>true, if the setting allow output to printer</returns>
        private static Boolean OutputToPrint(string keyword)
        {
            bool result = false;
            // Only renderresult and issuechequerendered can print; any other keyword yields false.
            // renderresult always follows the command-line flag, while issuechequerendered follows
            // dll.config when UseDllConfigInputOutputSettings is set.
            switch (keyword)
            {
                case "renderresult":
                    result = ArgumentValidation.SendToPrinter;
                    break;
                case "issuechequerendered":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        result = GripsNowProperties.SendChequeToPrinter;
                    }
                    else
                    {
                        result = ArgumentValidation.SendToPrinter;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Read the settings from dll.config end commandline to check if the result should
        /// be saved to disk
        /// </summary>
        /// <param name="keyword"> cmdbuilderverb</param>
        /// <returns>true, if the setting allow output to the filesystem</returns>
        private Boolean OutputToFilesystem(string keyword)
        {
            Boolean result = false;
            // Keywords are grouped by the dll.config switch they read. With dll.config settings
            // off, every group falls back to the one command-line SaveToFilesystem flag, and
            // unknown keywords such as getdeskconfiguration give false.
            switch (keyword)
            {
                case "issuecheque":
                case "reissuecheque":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        result = GripsNowProperties.SaveCheque;
                    }
                    else
                    {
                        result = ArgumentValidation.SaveToFilesystem;
                    }
                    break;
                case "issuechequerendered":
                case "reissuerenderedcheque":
                case "renderresult":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        result = GripsNowProperties.SaveRenderedCheque;
                    }
                    else
                    {
                        result = ArgumentValidation.SaveToFilesystem;
                    }
                    break;
                case "istouristeligible":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        result = GripsNowProperties.SaveTouristEligibleData;
                    }
                    else
                    {
                        result = ArgumentValidation.SaveToFilesystem;
                    }
                    break;
                case "search":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        result = GripsNowProperties.SaveSearchResult;
                    }
                    else
                    {
                        result = ArgumentValidation.SaveToFilesystem;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Decide if the dll.config or the CommandLine should be read to get the savepath
        /// </summary>
        /// <param name="keyword">the cmdbuilder verb</param>
        /// <returns>the path to where the result should be saved</returns>
        private static String DecideWitchPathForOutputFileToUse(string keyword)
        {
            string path = string.Empty;

            // In each group the dll.config path is used when the dll.config switch is on or no
            // output file was given. Example for issuecheque: switch off with OutputFile out.xml
            // gives out.xml, while switch off with no OutputFile gives ChequeOutputFilePath.
            switch (keyword)
            {
                case "issuecheque":
                case "reissuecheque":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings ||
                        string.IsNullOrEmpty(ArgumentValidation.OutputFile))
                    {
                        path = GripsNowProperties.ChequeOutputFilePath;
                    }
                    else
                    {
                        path = ArgumentValidation.OutputFile;
                    }
                    break;
                case "issuechequerendered":
                case "reissuerenderedcheque":
                case "renderresult":
                    // The rendered group checks the command-line SendToPrinter flag first, so a
                    // printing run always gets a generated txt path even when an output file was
                    // given. The dll.config print setting used by OutputToPrint plays no part
                    // here.
                    if (ArgumentValidation.SendToPrinter)
                    {
                        path = HandleGripsMXResult.CreateFilePath("txt");
                    }
                    else
                    {
                        // For these verbs the default location comes from
                        // RenderedChequeOutputFilePath.
                        if (GripsNowProperties.UseDllConfigInputOutputSettings ||
                            string.IsNullOrEmpty(ArgumentValidation.OutputFile))
                        {
                            path = GripsNowProperties.RenderedChequeOutputFilePath;
                        }
                        else
                        {
                            path = ArgumentValidation.OutputFile;
                        }
                    }
                    break;
                case "istouristeligible":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings ||
                        string.IsNullOrEmpty(ArgumentValidation.OutputFile))
                    {
                        path = GripsNowProperties.TouristEligibleDataOutputFilePath;
                    }
                    else
                    {
                        path = ArgumentValidation.OutputFile;
                    }
                    break;
                case "search":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings ||
                        string.IsNullOrEmpty(ArgumentValidation.OutputFile))
                    {
                        path = GripsNowProperties.SearchResultOutputFilePath;
                    }
                    else
                    {
                        path = ArgumentValidation.OutputFile;
                    }
                    break;
            }
            return path;
        }

        /// <summary>
        /// Decide if the dll.config or the CommandLine should be read to get the readpath
        /// </summary>
        /// <param name="keyword">the cmdbuilder verb</param>
        /// <returns>the path to where the file should be read from</returns>
        private string DecideWitchPathForInputfileToUse(string keyword)
        {
            string path = string.Empty;
            // Unlike the output helper, there is no fallback to the dll.config path when no
            // command-line input file was given; with the switch off, the command-line value is
            // returned as is. Unknown keywords keep the initial path.
            switch (keyword)
            {
                case "issuecheque":
                case "reissuecheque":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        path = GripsNowProperties.ChequeInputFilePath;
                    }
                    else
                    {
                        path = ArgumentValidation.InputFile;
                    }
                    break;
                case "renderresult":
                case "issuechequerendered":
                case "reissuerenderedcheque":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        path = GripsNowProperties.RenderedChequeInputFilePath;
                    }
                    else
                    {
                        path = ArgumentValidation.InputFile;
                    }
                    break;
                case "istouristeligible":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        path = GripsNowProperties.TouristEligibleDataInputFilePath;
                    }
                    else
                    {
                        path = ArgumentValidation.InputFile;
                    }
                    break;
                case "search":
                    if (GripsNowProperties.UseDllConfigInputOutputSettings)
                    {
                        path = GripsNowProperties.SearchResultInputFilePath;
                    }
                    else
                    {
                        path = ArgumentValidation.InputFile;
                    }
                    break;
            }
            return path;
        }
        
        private ITouristEligibleData LocalEligibleCheck(TouristEligibilityRequest request)
        {
            ITouristEligibleData response = new TouristEligibleData();
           
            // Starts as eligible with country code -1. Only a matching range changes eligibility,
            // and the country code is never set from the table.
            response.TouristCountryCode = -1;
            response.IsTouristEligible = true;
            try
            {
                // Current-culture string comparison makes the check lexicographic, not numeric:
                // prefix 41 falls in the range 4000 to 4100, since as strings 4000 sorts before 41
                // and 41 sorts before 4100.
                StringComparer comparer = StringComparer.CurrentCulture;
                var tred = ConfigurationHandle.HandleConfiguration.CondensedTredTable;

                foreach (var range in tred.Range)
                {
                    // Ranges include PrefixFrom and exclude PrefixTo, so prefix 4100 does not
                    // match the range 4000 to 4100. The request is cast to TouristEligibleRequest
                    // to read CardNumberPrefix, so any other runtime type throws
                    // InvalidCastException, and the first matching range ends the loop.
                    if (comparer.Compare(range.PrefixFrom, ((TouristEligibleRequest)request).CardNumberPrefix) <= 0 &&
                        comparer.Compare(((TouristEligibleRequest)request).CardNumberPrefix, range.PrefixTo) < 0)
                    {
                        response.IsTouristEligible = false;
                        return response; 
                    }
                }
            }
            catch(Exception ex)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
                // Wrapped here, then caught by IsTouristEligible, which logs it a second time and
                // wraps it again.
                throw new CheckIsTouristEligibleException(ex);               
            }
            return response;
        }

        private BlockedCountryResponse LocalBlockedCountriesCheck()
        {
           // Returns the blocked-country response held in configuration without contacting the
           // coordinator service.
           return ConfigurationHandle.HandleConfiguration.BlockedCountries;
        }

        #endregion

        #region private property

        /// <summary>
        /// Get the endpoint to coordinator based on what's written in app or dll.config
        /// </summary>
        public string GetCoordinatorEndPoint
        {
            get
            {
                string result = string.Empty;
                if (SocketSettings.SendToHttpServer)
                {
                    string httpString = "https://";
                    result = String.Format("{0}{1}:{2}",
                        httpString, SocketSettings.HttpSocketAddress, SocketSettings.httpsPortNum);
                }
                else
                {
                    result = String.Format("{0}:{1}", SocketSettings.TCPSocketAddress, SocketSettings.sslsocketPortNum);
                }

                return result;
            }
        }
        #endregion

        /// <summary>
        /// The method is used to get the client information according to the TRS code.
        /// </summary>
        /// <param name="request">The <see cref="TouristInformationRequest"/>.</param>
        /// <returns><see cref="TouristDetails"/> The Any type identifier depends on the type of the client.</returns>
        public ITouristDetails GetTraveller(ITravellerRequest request)
        {
            ITouristDetails response = null;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                // No local validation: the request goes straight to the remote call, and failures
                // are wrapped in TransactionSearchException, the type the search methods use.
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.GetTraveller(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgGetTouristResultReceived);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new TransactionSearchException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }
        /// <summary>
        /// Sends the confirmation without local validation; failures are logged as Fatal and arrive
        /// as ConfirmRequestException.
        /// </summary>
        public IConfirmationResponse ConfirmCheque(IConfirmationRequest request)
        {
            IConfirmationResponse response;
            var counter = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
            try
            {
                OpenCoordinatorService(@GripsNowProperties.DllConfigFolder + GripsNowProperties.DllConfigName);

                counter.StartMeasureSendReceive(request, (MethodInfo.GetCurrentMethod() as MethodInfo).ReturnType);

                response = clientI.ConfirmCheque(request);

                Logging.LogMessage(logger, Logging.LogClass.Info,
                                   localization.Locals.MsgConfirmIssue);
            }
            catch (Exception e)
            {
                Logging.LogMessage(logger, Logging.LogClass.Fatal, e);
                throw new ConfirmRequestException(e);
            }
            finally
            {
                counter.StopMeasure();
            }

            return response;
        }
    }
}
