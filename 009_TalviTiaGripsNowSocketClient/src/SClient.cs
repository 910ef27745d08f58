/*
 * Exposes the operations of a remote XML message service as typed methods over one TCP connection,
 * which the constructor opens and wraps in a ConnectSocket. Every operation runs the same
 * sequence: it stores its own method name in currentMethod, has the ConnectSocket start a document
 * with SetXmlHeader using the stored sender ID and credentials, loads the request objects, calls
 * SendMessage with the method name, and reads the reply string. One of three private readers
 * handles the reply. Each either turns the reply's Message element into an object of the expected
 * type, returns null when Message is absent, or throws ApplicationException when Message holds an
 * Error element. Rendered variants then pass the result to GetMimeObject, which decodes its base64
 * body into bytes.
 */
namespace TalviTia.GripsNow.SocketClient
{
    using System;
    using System.Net;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Cryptography.X509Certificates;
    using System.Reflection;
    using System.Text;
    using System.Web;
    using System.Xml;
    using System.Xml.Schema;
    using TalviTia.GripsNow.Interfaces;
    using TalviTia.GripsNow.Interfaces.Data;
    using TalviTia.GripsNow.SocketClient.Domain;
    using TalviTia.GripsNow.SocketClient.Utils;

    /// <summary>
    /// One instance owns one TcpClient and one ConnectSocket for its whole life, and every
    /// operation method sends through that same pair.
    /// </summary>
    public class SClient : IGripsNow
    {
        #region Fields
        /// <summary>
        ///   The coordinator password.
        /// </summary>
        private string coordinatorPassword;

        /// <summary>
        ///   The coordinator username.
        /// </summary>
        private string coordinatorUsername;

        /// <summary>
        ///   The current method.
        /// </summary>
        private string currentMethod = string.Empty;

        /// <summary>
        ///   The sender ID.
        /// </summary>
        private string senderID;

        /// <summary>
        ///   The socket host name.
        /// </summary>
        private string hostname;

        /// <summary>
        ///   TCP/IP Client (socket) for the service.
        /// </summary>
        private TcpClient client = new TcpClient();

        /// <summary>
        ///   Write XML to console output
        /// </summary>
        private bool writeXml;

        /// <summary>
        ///   Connection timeout to be set
        /// </summary>
        private int timeout;

        /// <summary>
        ///   The socket port number.
        /// </summary>
        private int portNumber;

        /// <summary>
        /// The connect socket.
        /// </summary>
        private ConnectSocket connectSocket;
        #endregion

        #region CProperties

        /// <summary>
        /// Returns the ConnectSocket built in the constructor, the same object every operation
        /// sends through. It is set whenever construction succeeds, because a failed connect throws
        /// before it is assigned.
        /// </summary>
        public ConnectSocket GetConnectSocket { get { return this.connectSocket; } }

        /// <summary>
        /// Joins the stored host and port with a colon, so host "host" and port 7001 give
        /// "host:7001". Nothing is resolved or checked.
        /// </summary>
        public string GetCoordinatorEndPoint { get { return this.hostname + ":" + portNumber; } }

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SClient"/> class.
        /// </summary>
        /// <param name="socketAddress">
        /// The socket address.
        /// </param>
        /// <param name="socketPortNum">
        /// The socket port num.
        /// </param>
        /// <param name="coordinatorUsername">
        /// The coordinator username.
        /// </param>
        /// <param name="coordinatorPassword">
        /// The coordinator password.
        /// </param>
        /// <param name="senderID">
        /// The sender ID.
        /// </param>
        /// <param name="writeXml">
        /// The write XML.
        /// </param>
        /// <param name="ssl">
        /// SSL .
        /// </param>
        /// <param name="debugRequestResponsePath">
        /// debugRequestResponsePath path .
        /// </param>
        /// <param name="connTimeout">
        /// connTimeout.
        /// </param>
        public SClient(string socketAddress, int socketPortNum, string coordinatorUsername, string coordinatorPassword, string senderID, bool writeXml, bool ssl, string debugRequestResponsePath, IWebProxy proxy, int connTimeout)
        {
            // Timeout and host are stored before connecting because the ConnectSocket built after
            // the connect takes them from these fields.
            this.timeout = connTimeout;
            this.hostname = socketAddress;
            this.portNumber = socketPortNum;

            // Proxy setup and the connect share one try block, so a failure in either ends in the
            // same connection error below.
            try
            {
                // WebRequest.DefaultWebProxy is a static, process-wide setting, so building this
                // client sets the proxy for every WebRequest in the process. A supplied proxy is
                // used as given.
                if (proxy != null)
                {
                    WebRequest.DefaultWebProxy = proxy;
                }
                else
                {
                    // With no proxy given, the operating system's proxy settings are taken and,
                    // when present, given the current user's default credentials.
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();

                    if (WebRequest.DefaultWebProxy != null)
                    {
                        WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
                    }
                }

                // The TcpClient connects straight to the address and port; the proxy assigned
                // above is not passed to it. Connect blocks until the connection is made or
                // throws, for example a SocketException when the host cannot be reached.
                this.client.Connect(socketAddress, socketPortNum);
                // GetStream throws when the client is not connected. The stream it returns is not
                // kept here.
                this.client.GetStream();
            }
            catch (Exception e)
            {
                e.ToString();
                // Callers receive this one message for every failure raised in the block above,
                // whatever the original exception type was.
                throw new Exception("The application has detected an error with your internet connection. Please check if you are still connected to the internet...");
            }

            // Created only after a successful connect, with the connected client, the XML output
            // flag, host, SSL flag, debug path and timeout. The credentials are not given here;
            // they go with every SetXmlHeader call instead.
            this.connectSocket = new ConnectSocket(this.client, writeXml, this.hostname, ssl, debugRequestResponsePath, this.timeout, 0);

            // Sender ID and coordinator credentials are kept for SetXmlHeader, which each
            // operation calls with them.
            this.coordinatorUsername = coordinatorUsername;
            this.coordinatorPassword = coordinatorPassword;
            this.senderID = senderID;
            this.writeXml = writeXml;
        }

        #endregion

        #region IGripsNow members
        /// <summary>
        /// Methods the amend cheque.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// </returns>
        public ICheque AmendCheque(IAmendRequest request)
        {
            try
            {
                // GetCurrentMethod().Name yields "AmendCheque". That text is both the operation
                // name in the XML header and the argument to SendMessage, so renaming this method
                // changes the request sent to the service.
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument;
                // Only the first amount decides the format. When AmountsI[0] is DetailedAmounts,
                // the header is built with the detailed flag true and LoadDetailedAmounts is used;
                // otherwise the flag is false and LoadBasicAmounts is used. An empty amounts
                // collection makes this index throw before any message is built.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[0] is DetailedAmounts)
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, true);
                    this.connectSocket.LoadDetailedAmounts(request, xmlDocument, typeof(AmendRequest));
                }
                else
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                    // LoadBasicAmounts receives the amend request and, separately, the cheque
                    // request nested inside it. typeof(AmendRequest) names the type the loaded
                    // content is built as.
                    this.connectSocket.LoadBasicAmounts(request, request.ChequeRequestI, xmlDocument, typeof(AmendRequest));
                }

                // SendMessage returns the raw reply string, which GetResponseObject turns into a
                // Cheque. When the reply has no Message element or an empty one, obj is null and
                // the cast hands null to the caller.
                var obj = this.GetResponseObject(
                    this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.Cheque));

                return (ICheque)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                // The bare throw rethrows the same exception object with its original stack trace,
                // so service errors reach the caller as the ApplicationException raised by the
                // response readers.
                throw;
            }
        }

        /// <summary>
        /// Builds the request exactly as AmendCheque does. It differs only in the method name sent
        /// and in reading the reply as a RenderedCheque.
        /// </summary>
        public IMimeObject AmendRenderedCheque(IAmendRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument;
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[0] is DetailedAmounts)
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, true);
                    this.connectSocket.LoadDetailedAmounts(request, xmlDocument, typeof(AmendRequest));
                }
                else
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                    this.connectSocket.LoadBasicAmounts(request, request.ChequeRequestI, xmlDocument, typeof(AmendRequest));
                }

                // If the reply carries no payload, obj is null and GetMimeObject throws a
                // NullReferenceException when it reads the fields.
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.SocketClient.Domain.RenderedCheque));

                return GetMimeObject(obj);
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Consolidation requests have no amount check: the header is always built with the
        /// detailed flag false, and the request is loaded whole by LoadCoordinatorObjects.
        /// </summary>
        public ICheque ConsolidateCheque(IConsolidationRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;

                // Create XmlDocument.
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(
                    this.senderID,
                    this.coordinatorUsername,
                    this.coordinatorPassword,
                    this.currentMethod, false);

                // Load coordinator objects into suite.
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);

                // Send message.
                var obj = this.GetResponseObject(
                    this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.Cheque));
                return (ICheque)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Sends the same request as ConsolidateCheque under this method name. The reply is read as
        /// a RenderedCheque and decoded to bytes by GetMimeObject.
        /// </summary>
        public IMimeObject ConsolidateRenderedCheque(IConsolidationRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.SocketClient.Domain.RenderedCheque));
                return GetMimeObject(obj);
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// The integer country code itself is loaded into the document rather than a request
        /// object. AdjustRequestStringForeBlockedCountries then rewrites that document before it is
        /// sent.
        /// </summary>
        public BlockedCountryResponse GetBlockedCountries(int isoCountryCode, long shopid, long deskid)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                BlockedCountriesRequestType xmlObjectRequest = new BlockedCountriesRequestType { BlockedCountriesRequest = isoCountryCode };
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(isoCountryCode, xmlDocument);
                // Runs after the load and before SendMessage, so the document is adjusted only
                // once its content is in place.
                this.connectSocket.AdjustRequestStringForeBlockedCountries(xmlDocument);

                string res = this.connectSocket.SendMessage(this.currentMethod);

                // Uses the dedicated reader, which wraps the Message contents in a
                // BlockedCountryResponse root before deserializing; GetResponseObject passes them
                // unwrapped.
                var obj = this.GetResponseObjectForBlockedCountries(res, typeof(BlockedCountryResponse));

                // bcr is null when the reply's root has no Message child.
                BlockedCountryResponse bcr = (BlockedCountryResponse)obj;
                return bcr;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Loads the shop information through the namespace-patch variant of
        /// LoadCoordinatorObjects, and removes a namespace declaration from the reply before
        /// reading it.
        /// </summary>
        public IDeskConfiguration GetDeskConfiguration(IShopInformation request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjectsTwelveThirtyNamespacePatch(request, xmlDocument);
                string res = this.connectSocket.SendMessage(this.currentMethod);
                // The reply's default namespace declaration is cut from the raw text before
                // parsing. The readers select nodes with unprefixed XPath names, which match only
                // elements in no namespace, so with the declaration left in, the Message lookup
                // finds nothing and null is returned. Only that exact attribute text is removed;
                // any other spelling or namespace stays.
                res = res.Replace("xmlns=\"https://dev.taxfree.example/gripsmx/xsd/v12_01\"", string.Empty);
                var obj = this.GetResponseObject(res, typeof(TalviTia.GripsNow.Interfaces.DeskConfiguration));
                return (IDeskConfiguration)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Loads the shop information with the plain LoadCoordinatorObjects and reads the reply
        /// unchanged as an IssuingCenter, with no namespace stripping as in GetDeskConfiguration.
        /// </summary>
        public IIssuingCenter GetConfiguration(IShopInformation request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.IssuingCenter));
                return (IIssuingCenter)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Same sequence as GetConfiguration, reading the reply as a GlobalConfiguration.
        /// </summary>
        public IGlobalConfiguration GetGlobalConfiguration(IShopInformation request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.GlobalConfiguration));
                return (IGlobalConfiguration)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Unlike most operations, the reply is read by GetGripsMXResponseObject, which
        /// deserializes the Message element together with its own tag rather than only its
        /// contents.
        /// </summary>
        public GripsMXResponseElement GetShops(TalviTia.GripsNow.Interfaces.ShopRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);

                // The result is null when the reply's root has no Message child; an Error element
                // under Message raises ApplicationException instead.
                var obj = (GripsMXResponseElement)this.GetGripsMXResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.GripsMXResponseElement));

                return obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }
        /// <summary>
        /// Takes shop information instead of a shop request. GetCurrentMethod().Name is "GetShops"
        /// for both overloads, so the service receives the same operation name and only the loaded
        /// content differs.
        /// </summary>
        public GripsMXResponseElement GetShops(IShopInformation request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);

                var obj = (GripsMXResponseElement)this.GetGripsMXResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.GripsMXResponseElement));

                return obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Same amount check as IssueCheque. Here the same object is passed to LoadBasicAmounts as
        /// both the outer request and the cheque request, whereas AmendCheque passes its nested
        /// cheque request.
        /// </summary>
        public ICheque GetTotals(IChequeRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument;
                if (request.ChequeDetailsI.AmountsI[0] is DetailedAmounts)
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, true);
                    this.connectSocket.LoadDetailedAmounts(request, xmlDocument, typeof(ChequeRequest));
                }
                else
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                    this.connectSocket.LoadBasicAmounts(request, request, xmlDocument, typeof(ChequeRequest)); 
                }

                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.Cheque));
                return (ICheque)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Takes only an ID and wraps it in a new TFSTransaction with TFSTransactionID set, so that
        /// object is what gets loaded; its other properties keep their defaults.
        /// </summary>
        public ITFSTransaction GetTransaction(long transactionID)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;

                // Create TFSTransaction object using coords given.
                TFSTransaction request = new TFSTransaction()
                                                             {
                                                                 TFSTransactionID
                                                                     =
                                                                     transactionID
                                                             };

                // Create XmlDocument.
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(
                    this.senderID,
                    this.coordinatorUsername,
                    this.coordinatorPassword,
                    this.currentMethod, false);

                // Load coordinator objects into suite.
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);

                var obj = this.GetResponseObject(
                    this.connectSocket.SendMessage(this.currentMethod),
                    typeof(TalviTia.GripsNow.Interfaces.TFSTransaction));

                return (ITFSTransaction)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Wraps the ISO country code in a TredRequest as ShopCountryIsoCode and reads the reply as
        /// a CondensedTredTable.
        /// </summary>
        public ICondensedTredTable GetCondensedTred(int isoCountryCode)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;

                TalviTia.GripsNow.SocketClient.Domain.TredRequest request = new TalviTia.GripsNow.SocketClient.Domain.TredRequest()
                {
                    ShopCountryIsoCode = isoCountryCode
                };

                // Create XmlDocument.
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(
                    this.senderID,
                    this.coordinatorUsername,
                    this.coordinatorPassword,
                    this.currentMethod, false);

                // Load coordinator objects into suite.
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);

                var obj = this.GetResponseObject(
                    this.connectSocket.SendMessage(this.currentMethod),
                    typeof(TalviTia.GripsNow.Interfaces.CondensedTredTable));
                return (ICondensedTredTable)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Methods the issue cheque.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// </returns>
        public ICheque IssueCheque(IChequeRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument;
                // Only AmountsI[0] is tested. A list whose first item is DetailedAmounts is sent
                // entirely through LoadDetailedAmounts with the header flag true, whatever the
                // later items are, and a list whose first item is anything else goes through
                // LoadBasicAmounts.
                if (request.ChequeDetailsI.AmountsI[0] is DetailedAmounts)
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, true);
                    this.connectSocket.LoadDetailedAmounts(request, xmlDocument, typeof(ChequeRequest));
                }
                else
                {
                    // Create XmlDocument.
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                    this.connectSocket.LoadBasicAmounts(request, request, xmlDocument, typeof(ChequeRequest));
                }

                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.Cheque));
                return (ICheque)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Sends the same request as IssueCheque under this method name. The reply is read as a
        /// RenderedCheque and decoded by GetMimeObject.
        /// </summary>
        public IMimeObject IssueRenderedCheque(IChequeRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument;
                if (request.ChequeDetailsI.AmountsI[0] is DetailedAmounts)
                {
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, true);
                    this.connectSocket.LoadDetailedAmounts(request, xmlDocument, typeof(ChequeRequest));
                }
                else
                {
                    // Create XmlDocument.
                    xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                    this.connectSocket.LoadBasicAmounts(request, request, xmlDocument, typeof(ChequeRequest));
                }

                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.SocketClient.Domain.RenderedCheque));
                return GetMimeObject(obj);
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Takes a concrete request class rather than an interface. It is loaded whole and the
        /// reply is read as TouristEligibleData.
        /// </summary>
        public ITouristEligibleData IsTouristEligible(TouristEligibilityRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.TouristEligibleData));
                return (ITouristEligibleData)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Reissue requests skip the amount check used by IssueCheque and AmendCheque, so the
        /// header's detailed flag is always false.
        /// </summary>
        public ICheque ReissueCheque(IReIssueRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.Cheque));
                return (ICheque)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Sends the same request as ReissueCheque under this method name, with the reply read as a
        /// RenderedCheque and converted by GetMimeObject.
        /// </summary>
        public IMimeObject ReissueRenderedCheque(IReIssueRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.SocketClient.Domain.RenderedCheque));
                return GetMimeObject(obj);
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Loads the search parameters whole and reads the reply as one TransactionSearchResult.
        /// </summary>
        public ITransactionSearchResult SearchTransactions(ITransactionSearchParameters request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.TransactionSearchResult));
                return (ITransactionSearchResult)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Loads the traveller request whole and reads the reply as TouristDetails.
        /// </summary>
        public ITouristDetails GetTraveller(ITravellerRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.TouristDetails));
                return (ITouristDetails)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Loads the search item whole and reads the reply as a single TransactionResultItem.
        /// </summary>
        public ITransactionResultItem Search1205(ITransactionSearchItem request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.TransactionResultItem));
                return (ITransactionResultItem)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Loads the void request whole and reads the reply as a VoidResult.
        /// </summary>
        public IVoidResult VoidCheque(IVoidRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.VoidResult));
                return (IVoidResult)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the mime object.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        /// <returns>
        /// </returns>
        private static IMimeObject GetMimeObject(object obj)
        {
            // obj must be a RenderedCheque. Any other type makes the casts throw
            // InvalidCastException, and null makes the first field read throw
            // NullReferenceException.
            try
            {
                // MIME type and encoding are copied as given. The content below is decoded as
                // base64 whatever the Encoding value says.
                IMimeObject mime = new MimeObject
                                       {
                                           MimeType =
                                               ((TalviTia.GripsNow.SocketClient.Domain.RenderedCheque)obj).mimetype,
                                           Encoding =
                                               ((TalviTia.GripsNow.SocketClient.Domain.RenderedCheque)obj).
                                               BinaryData.encoding
                                       };

                // Base 64 encoded string
                string encoded = ((TalviTia.GripsNow.SocketClient.Domain.RenderedCheque)obj).BinaryData.Value;

                // Turn into byte array
                mime.Content = Convert.FromBase64String(encoded);
                // The document identifier and transaction ID are copied unchanged from the
                // rendered reply.
                mime.NumericDocIdentifier = ((TalviTia.GripsNow.SocketClient.Domain.RenderedCheque)obj).NumericDocIdentifier;
                mime.TransactionID = ((TalviTia.GripsNow.SocketClient.Domain.RenderedCheque)obj).TransactionId;
                return mime;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Reads the blocked-countries reply. It returns null when the root has no Message child.
        /// Otherwise it either wraps Message's contents in a BlockedCountryResponse root and
        /// deserializes them, or throws ApplicationException built from the Error element.
        /// </summary>
        private object GetResponseObjectForBlockedCountries(string responseMessage, Type type)
        {
            try
            {


                object obj = null;
                XmlDocument xmlDocument = new XmlDocument();
                // LoadXml throws XmlException on an empty or malformed reply, and that exception
                // propagates unchanged.
                xmlDocument.LoadXml(responseMessage);
                var node = xmlDocument.SelectSingleNode("GripsMXResponse/Message");
                if (node != null)
                {
                    var errorNode = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error");
                    if (errorNode == null)
                    {
                        string xmlToDeserialize = string.Empty;
                        string xmlheader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

                        // A Message holding <A/><B/> yields the XML declaration followed by
                        // <BlockedCountryResponse><A/><B/></BlockedCountryResponse>. Because the
                        // root is added here, several children still form one root element, and an
                        // empty Message is still deserialized rather than giving null.
                        xmlToDeserialize = xmlheader + "<BlockedCountryResponse>" + node.InnerXml + "</BlockedCountryResponse>";

                        obj = SerializerHelper.Deserialize(xmlToDeserialize, type);
                    }
                    else
                    {
                        string message;
                        var errorCodeNode = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
                        var errorMessageNode =
                            xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
                        // When ErrorCode is present, the exception text is only the ErrorMessage
                        // text.
                        if (errorCodeNode != null)
                        {
                            var errorCode = errorCodeNode.InnerText;
                            var errorMessage = errorMessageNode.InnerText;
                            message = errorMessage;
                        }
                        else
                        {
                            // Without an ErrorCode element, the text names the target type, for
                            // example "Error in SClient.GetResponseObject for the type:
                            // BlockedCountryResponse".
                            message = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
                        }

                        // The ApplicationException passes through the catch below unchanged, so
                        // callers receive it as thrown here.
                        throw new ApplicationException(message);
                    }
                }

                return obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Gets the response object.
        /// </summary>
        /// <param name="responseMessage">
        /// The response message.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// </returns>
        private object GetResponseObject(string responseMessage, Type type)
        {
            try
            {
                // Shared reader for most operations: it parses the reply, finds the Message child
                // of the root, and deserializes Message's contents as the given type.
                object obj = null;
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(responseMessage);
                // The XPath is unprefixed and relative to the document, so it matches only a root
                // of that name in no namespace with a Message child. Anything else, including a
                // namespaced reply, leaves node null, and the method returns null without error.
                var node = xmlDocument.SelectSingleNode("GripsMXResponse/Message");
                if (node != null)
                {
                    var errorNode = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error");
                    var errorMessage = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
                    string xmlToDeserialize = string.Empty;
                    // An Error child of Message takes precedence: even when Message also holds
                    // data, the method throws instead of deserializing.
                    if (errorNode == null)
                    {
                        string xmlheader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

                        if (!string.IsNullOrEmpty(node.InnerXml))
                        {
                            // The Message wrapper is dropped. For example,
                            // <Message><Cheque>…</Cheque></Message> yields the XML declaration
                            // followed by <Cheque>…</Cheque>.
                            xmlToDeserialize = xmlheader + node.InnerXml;
                            obj = SerializerHelper.Deserialize(xmlToDeserialize, type);
                        }
                        else
                        {
                            // An empty element such as <Message/> has empty InnerXml and gives
                            // null, which the public methods return after their cast.
                            obj = null;
                        }
                    }
                    else
                    {
                        string message;
                        var errorCodeNode = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
                        // With ErrorCode present, the exception text is the ErrorMessage text
                        // alone; otherwise the fallback below names the target type.
                        if (errorCodeNode != null)
                        {
                            var errorCode = errorCodeNode.InnerText;
                            var errorMessageText = errorMessage.InnerText;
                            message = errorMessageText;
                        }
                        else
                        {
                            message = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
                        }

                        // Raised inside the try, so it passes through the catch and its rethrow to
                        // the public method unchanged.
                        throw new ApplicationException(message);
                    }
                }

                return obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Makes the same checks as GetResponseObject, but deserializes the Message element
        /// together with its own tag, for the GetShops overloads.
        /// </summary>
        private object GetGripsMXResponseObject(string responseMessage, Type type)
        {
            try
            {
                object obj = null;
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(responseMessage);
                var node = xmlDocument.SelectSingleNode("GripsMXResponse/Message");
                if (node != null)
                {
                    var errorNode = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error");
                    var errorMessage = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
                    string xmlToDeserialize = string.Empty;
                    if (errorNode == null)
                    {
                        string xmlheader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

                        if (!string.IsNullOrEmpty(node.OuterXml))
                        {
                            // For example, <Message><X/></Message> is passed whole as the XML
                            // declaration followed by <Message><X/></Message>, where
                            // GetResponseObject would pass only <X/>.
                            xmlToDeserialize = xmlheader + node.OuterXml;
                            obj = SerializerHelper.Deserialize(xmlToDeserialize, type);
                        }
                        else
                        {
                            obj = null;
                        }
                    }
                    else
                    {
                        string message;
                        var errorCodeNode = xmlDocument.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
                        if (errorCodeNode != null)
                        {
                            var errorCode = errorCodeNode.InnerText;
                            var errorMessageText = errorMessage.InnerText;
                            message = errorMessageText;
                        }
                        else
                        {
                            message = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
                        }

                        // Same error handling as GetResponseObject: ErrorMessage text when
                        // ErrorCode exists, otherwise a message naming the target type.
                        throw new ApplicationException(message);
                    }
                }

                return obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Loads the country eligibility request whole and reads the reply as a
        /// TouristCountryEligibilityResult.
        /// </summary>
        public ITouristCountryEligibilityResult IsTouristCountryEligible(ITouristCountryEligibilityRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.TouristCountryEligibilityResult));
                return (ITouristCountryEligibilityResult)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Public despite sitting among the private helpers. It follows the same header, load, send
        /// and read sequence and reads the reply as a ConfirmationResponse.
        /// </summary>
        public IConfirmationResponse ConfirmCheque(IConfirmationRequest request)
        {
            try
            {
                this.currentMethod = MethodInfo.GetCurrentMethod().Name;
                XmlDocument xmlDocument = this.connectSocket.SetXmlHeader(this.senderID, this.coordinatorUsername, this.coordinatorPassword, this.currentMethod, false);
                this.connectSocket.LoadCoordinatorObjects(request, xmlDocument);
                var obj = this.GetResponseObject(this.connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.ConfirmationResponse));
                return (IConfirmationResponse)obj;
            }
            catch (Exception e)
            {
                e.ToString();
                throw;
            }
        }

        #endregion
    }
}
