/*
 * Implements the IGripsNow refund-service client by sending XML over HTTP POST. The constructor
 * creates one HttpWebRequest for the configured host and port. When the server is not marked
 * reachable, it first sends an empty probe. It then stores the credentials and settings in fields.
 * Each public operation records its own method name in currentMethod and builds its request in one
 * of two ways: a typed GRIPSMX object serialized by GetRequestString into requestString, or an
 * XmlDocument filled by SetXmlHeader and LoadCoordinatorObjects. It then calls SendMessage with
 * that name and turns the reply into interface types, either by mapping a parsed
 * GRIPSMXResponseType field by field or by deserializing through GetResponseObject. Each public
 * operation rethrows any exception it catches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;

using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using TalviTia.GripsNow.SocketClient.Domain;

using System.Configuration;

namespace gripsnow_HttpClient
{
    public partial class HttpClient : IGripsNow
    {
        #region Member Variables
        /// <summary>
        /// Created once in the constructor with its URL, method, content type, proxy and timeouts;
        /// the probe there may already send it and abort it.
        /// </summary>
        private HttpWebRequest httpWebRequest;

        /// <summary>
        /// Name of the public method now running, read by reflection at its start and passed to
        /// SendMessage; both GetShops overloads record the same name, "GetShops".
        /// </summary>
        private string currentMethod = String.Empty;
        /// <summary>
        /// Serialized XML of the current typed request, written by GetRequestString just before
        /// SendMessage runs; it is still an empty string when the constructor probe encodes it.
        /// </summary>
        private string requestString = String.Empty;
        private string coordinatorUsername;
        private string coordinatorPassword;
        private string senderID;
        private bool writeXml;
        private bool useHttps;
        /// <summary>
        /// The methods below declare locals named response, which hide this field, so their
        /// assignments never reach it.
        /// </summary>
        private string response;

        private string serverAddress;
        private int httpPort;
        private IWebProxy proxy;
        /// <summary>
        /// Folder for the debug request and response dump, set by the constructor.
        /// </summary>
        private string debugRequestResponsePath = "DebugRequestResponse";
        private int intMaxMsgCount;
        #endregion
        #region Constructors

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="webServerAddress"></param>
        /// <param name="httpPort"></param>
        /// <param name="coordinatorUsername"></param>
        /// <param name="coordinatorPassword"></param>
        /// <param name="senderID"></param>
        /// <param name="writeXml"></param>
        /// <param name="useHttps"></param>
        /// <param name="debugRequestResponsePath"></param>
        public HttpClient(string webServerAddress, int httpPort, string coordinatorUsername, string coordinatorPassword, string senderID, bool writeXml, bool useHttps,
                            string debugRequestResponsePath, IWebProxy proxy, bool isServerReachable, int maxmsgcount)
        {
            intMaxMsgCount = maxmsgcount;
            // The TLS versions are set on ServicePointManager, which applies to the whole process,
            // not just this client; the URL is built from the scheme, host, port and a root path.
            if (useHttps)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("https://{0}:{1}/", webServerAddress, httpPort));
            }
            else
                httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format("http://{0}:{1}/", webServerAddress, httpPort));
            // Every message is a POST of XML over HTTP/1.1 without keep-alive; ReadWriteTimeout of
            // 10000 ms bounds each read or write on the stream, not the wait for a connection.
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "text/xml";
            httpWebRequest.KeepAlive = false;
            httpWebRequest.Proxy = proxy;
            httpWebRequest.ProtocolVersion = System.Net.HttpVersion.Version11;
            httpWebRequest.ReadWriteTimeout = 10000;
            // When the server is not known to be reachable, a POST with an empty body is sent at
            // once. GetRequestStream sits outside the try, so a failure to connect throws from the
            // constructor, while a failure on the response only leads to Abort.
            if (!isServerReachable)
            {
                Stream stream = httpWebRequest.GetRequestStream();
                // The count argument is 0, so no bytes are written whatever the encoded array
                // holds.
                stream.Write( UTF8Encoding.UTF8.GetBytes(requestString), 0, 0);
                stream.Close();

                // A reply is closed as soon as it arrives; an error such as an HTTP error status,
                // which makes GetResponse throw, ends in Abort and is not reported to the caller.
                try
                {
                    WebResponse httpWebResponse = httpWebRequest.GetResponse();
                    httpWebResponse.Close();
                }
                catch (Exception e)
                {
                    httpWebRequest.Abort();
                }

            }
                
            // The settings are stored only after the probe, so a throw from GetRequestStream means
            // no instance is returned at all.
            this.coordinatorUsername = coordinatorUsername;
            this.coordinatorPassword = coordinatorPassword;
            this.senderID = senderID;
            this.writeXml = writeXml;
            this.useHttps = useHttps;
            serverAddress = webServerAddress;
            this.httpPort = httpPort;
            this.proxy = proxy;
            this.debugRequestResponsePath = debugRequestResponsePath;
        }
        #endregion
        #region IGripsNow Implemented Methods

        /// <summary>
        /// Amend the refund parameters of a cheque. This basically allows you to alter the refund, which based on the inputted criteria, will create a new cheque for you. 
        /// It is important to keep track of the DocIdentifierNumericCode in the ICheque item that is returned
        /// because this is the amended Cheque's ID and will be used as the original cheque ID for any further amendments
        /// </summary>
        /// <param name="request">Inputs</param>
        /// <returns>ICheque</returns>
        public ICheque AmendCheque(IAmendRequest request)
        {
            try
            {
                // Reflection yields "AmendCheque" here, which is handed to SendMessage below.
                currentMethod = MethodInfo.GetCurrentMethod().Name;
                GRIPSMXRequestType amendChequeRequest = BuildAmendChequeRequest(request);
                // This is set after the build step, so the operation is always
                // AmendCheque, whatever the builder put in the header.
                amendChequeRequest.Header.Operation = OperationType.AmendCheque;
                // requestString must hold this request before SendMessage is called, since
                // SendMessage is given only the method name.
                requestString = GetRequestString(amendChequeRequest);
                string responseXml = SendMessage(currentMethod);
                // ParseResponse turns the reply text into a GRIPSMXResponseType, whose
                // Message.Item decides what is mapped.
                GRIPSMXResponseType response = this.ParseResponse(responseXml);
                ICheque cheque = new TalviTia.GripsNow.Interfaces.Cheque();

                // Only a ChequeResponseType item is mapped; a missing response, message or item,
                // or an item of another type, leads to the null return below, and the Cheque
                // created above is dropped.
                if (response != null && response.Message != null && response.Message.Item != null
                    && response.Message.Item is ChequeResponseType)
                {
                    ChequeResponseType cT = (response.Message.Item as ChequeResponseType);
                    CondensedTredTable dt = new CondensedTredTable();

                    if (cT.PurchaseDetails != null)
                    {
                        // The purchase items of all receipts are flattened into one list, each
                        // entry copying the date and number of its own receipt; two receipts with
                        // 3 and 1 items give 4 entries, in receipt order.
                        List<DetailedAmounts> detailedAmountsList = new List<DetailedAmounts>();
                        for (int f = 0; f < cT.PurchaseDetails.Length; f++)
                        {
                            for (int h = 0; h < cT.PurchaseDetails[f].PurchaseItems.Length; h++)
                            {
                                PurchaseItemType purchaseItem = cT.PurchaseDetails[f].PurchaseItems[h];

                                DetailedAmounts detAmounts = new DetailedAmounts();

                                detAmounts.GoodDescription = purchaseItem.GoodDescription;
                                detAmounts.GoodDetailDescription = purchaseItem.GoodDetailDescription;
                                // GoodID, IsLuxury and Refundable are not taken from the reply and
                                // are fixed at 0, false and true.
                                detAmounts.GoodID = 0;
                                detAmounts.GrossAmount = purchaseItem.GrossAmount;
                                detAmounts.IsLuxury = false;
                                // Measure and MeasurementUnit both receive the same
                                // MeasurementUnit value.
                                detAmounts.Measure = purchaseItem.MeasurementUnit;
                                detAmounts.MeasurementUnit = purchaseItem.MeasurementUnit;
                                detAmounts.NetAmount = purchaseItem.NetAmount;
                                detAmounts.ProductCode = purchaseItem.ProductCode;
                                detAmounts.Quantity = purchaseItem.Quantity;
                                detAmounts.ReceiptDate = cT.PurchaseDetails[f].ReceiptDateTime;
                                detAmounts.ReceiptNumber = cT.PurchaseDetails[f].ReceiptNumber;
                                detAmounts.Refundable = true;
                                detAmounts.UnitGrossAmount = purchaseItem.UnitGrossAmount;
                                detAmounts.UnitNetAmount = purchaseItem.UnitNetAmount;
                                detAmounts.UnitQuantity = purchaseItem.UnitQuantity;
                                detAmounts.UnitVATAmount = purchaseItem.UnitVATAmount;
                                detAmounts.VATAmount = purchaseItem.VATAmount;
                                detAmounts.VATRate = purchaseItem.VATRate;

                                detailedAmountsList.Add(detAmounts);
                            }
                        }
                        // When PurchaseDetails is null, Amounts keeps whatever the new Cheque
                        // holds.
                        cheque.Amounts = detailedAmountsList.ToArray();
                    }



                    // Custom parameters are copied pair by pair, in order, into a new array of the
                    // same length.
                    if (cT.CustomParameters != null)
                    {
                        cheque.CustomParameters = new ExtInfo[cT.CustomParameters.cp.Length];
                        for (int a = 0; a < cheque.CustomParameters.Length; a++)
                        {
                            cheque.CustomParameters[a] = new ExtInfo();
                            cheque.CustomParameters[a].Key = cT.CustomParameters.cp[a].Key;
                            cheque.CustomParameters[a].Value = cT.CustomParameters.cp[a].Value;
                        }
                    }
                    cheque.DocIdentifierDelimitedCode = cT.DelimitedDocIdentifier;
                    cheque.DocIdentifierNumericCode = cT.NumericDocIdentifier;
                    cheque.FreeText = cT.FreeText;
                    // TransactionType is stored as the string ToString gives for the reply's
                    // value.
                    cheque.TransactionType = cT.TransactionType.ToString();
                    cheque.IssueDate = cT.IssueDateTime;
                    cheque.TourGuideNumber = cT.TourGuideNumber;
                    RefundDetails d = new RefundDetails();
                    d.AdminCharge = cT.TotalAmounts.AdminCharge;
                    // The debit amount is only set when the reply carries VAT-off amounts;
                    // otherwise it keeps its default.
                    if (cT.TotalAmounts.VATOffAmounts != null)
                    {
                        d.TotalDebitAmount = cT.TotalAmounts.VATOffAmounts.DebitAmount;
                    }
                    if (cT.TotalAmounts.AmountsPerVATRateList != null)
                    {
                        int length = cT.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length;
                        IRefundPerVATRate[] i = new IRefundPerVATRate[length];
                        for (int p = 0; p < length; p++)
                        {
                            i[p] = new RefundPerVATRate();
                            i[p].GrossAmount = cT.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[p].GrossAmount;
                            i[p].NetAmount = cT.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[p].NetAmount;
                            i[p].RefundAmount = cT.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[p].RefundAmount;
                            i[p].VATAmount = cT.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[p].VATAmount;
                            i[p].VatRate = cT.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[p].VATRate;
                            // The same array is assigned on every pass; two rates give one
                            // two-element array, while an empty per-rate list skips the loop and
                            // leaves RefundPerVATI unset.
                            d.RefundPerVATI = i;
                        }
                    }
                    d.TotalFeeAmount = cT.TotalAmounts.ServiceFee;
                    d.TotalGrossAmount = cT.TotalAmounts.GrossAmount;
                    d.TotalNetAmount = cT.TotalAmounts.NetAmount;
                    d.TotalRefundAmount = cT.TotalAmounts.RefundAmount;
                    d.TotalVATAmount = cT.TotalAmounts.VATAmount;
                    d.TotalETAmount = cT.TotalAmounts.ETAmount;
                    d.TotalICTAmount = cT.TotalAmounts.ICTAmount;
                    d.TotalTaxAmount = cT.TotalAmounts.TaxAmount;

                    cheque.RefundI = d;
                    // Shop data and ShopInvoiceNumber are only filled when the reply has a Shop.
                    if (cT.Shop != null)
                    {
                        ShopData p = new ShopData();
                        p.ShopAddress1 = cT.Shop.Address1;
                        p.ShopAddress2 = cT.Shop.Address2;
                        p.ShopCity = cT.Shop.Town;
                        p.ShopCode = cT.Shop.ShopCode.ToString();
                        // Country codes arrive as strings: "56" becomes 56, an empty or null code
                        // leaves the number unset, and a non-numeric code makes Int32.Parse throw
                        // FormatException, which the catch below rethrows.
                        if(!String.IsNullOrEmpty(cT.Shop.ClientIdentification.ShopCountryCode))
                            p.ShopCountryCode = Int32.Parse(cT.Shop.ClientIdentification.ShopCountryCode);
                        // ClientIdentification.Item is cast to ClientShopIdentificationType, so
                        // any other item type throws InvalidCastException.
                        p.DeskID = ((ClientShopIdentificationType)cT.Shop.ClientIdentification.Item).DeskID;
                        p.ShopID = ((ClientShopIdentificationType)cT.Shop.ClientIdentification.Item).ShopID;
                        p.ShopName1 = cT.Shop.Name1;
                        p.VatRegNumber = cT.Shop.TaxRegistrationNumber;
                        p.ShopName2 = cT.Shop.Name2;
                        p.ShopZip = cT.Shop.PostalCode;
                        cheque.ShopInvoiceNumber = cT.ShopInvoiceNumber;
                        cheque.ShopI = p;
                    }
                    if (cT.Traveller != null)
                    {
                        TouristDetails tD = new TouristDetails();
                        tD.DateOfBirth = cT.Traveller.DateOfBirth;
                        tD.EmailAddress = cT.Traveller.Email;
                        tD.FirstName = cT.Traveller.FirstName;
                        tD.LastName = cT.Traveller.LastName;
                        // The reply's Street fills both Address and Street.
                        if (cT.Traveller.Address != null)
                        {
                            tD.Address = cT.Traveller.Address.Street;
                            tD.Zip = cT.Traveller.Address.PostalCode;
                            tD.City = cT.Traveller.Address.Town;
                            tD.CountryName = cT.Traveller.Address.CountryName;
                            tD.Street = cT.Traveller.Address.Street;
                            if (!String.IsNullOrEmpty(cT.Traveller.Address.CountryCode))
                                tD.CountryCode = Int32.Parse(cT.Traveller.Address.CountryCode);
                        }
                        if (cT.Traveller.TravelDetails != null)
                        {
                            tD.ArrivalDate = cT.Traveller.TravelDetails.ArrivalDate;
                            tD.DepartureDate = cT.Traveller.TravelDetails.DepartureDate;
                            if (!String.IsNullOrEmpty(cT.Traveller.TravelDetails.FinalDestinationCountryCode))
                                tD.FinalDestinationCountryCode = Int32.Parse(cT.Traveller.TravelDetails.FinalDestinationCountryCode);
                            tD.FinalDestinationCountryName = cT.Traveller.TravelDetails.FinalDestinationCountryName;
                        }
                        if (cT.Traveller.Passport != null)
                        {
                            tD.PassportIssuedBy = cT.Traveller.Passport.PassportCountryName;
                            tD.PassportNumber = cT.Traveller.Passport.PassportNumber;
                            tD.PassportNumISOCode = cT.Traveller.Passport.PassportCountryCode;
                            // PortOfEntry comes from TravelDetails but is only copied inside the
                            // passport branch, so it needs both parts present; StatusOfResidence
                            // is likewise copied only when a passport is present.
                            if (cT.Traveller.TravelDetails != null)
                                tD.PortOfEntry = cT.Traveller.TravelDetails.PortOfEntry;
                            tD.StatusOfResidence = cT.Traveller.StatusOfResidence;
                        }
                        // The traveller token is read from the cheque, not from the traveller, yet
                        // it is mapped only when a traveller is present.
                        if (cT.TravellerIdentifier != null)
                        {
                            TravellerToken tT = new TravellerToken();
                            tT.TokenDisplayValue = cT.TravellerIdentifier.IdentifierDisplayValue;
                            tT.TokenLookupValue = cT.TravellerIdentifier.IdentifierLookupValue;
                            tD.TokenI = tT;
                        }
                        cheque.TouristI = tD;

                        if (cT.Traveller.RefundTarget != null)
                        {
                            #region Payment Info
                            PaymentInformation pI = new PaymentInformation();
                            // The cash flag counts only when its Specified companion is true,
                            // which is the XmlSerializer convention for optional value fields; it
                            // can be set alongside one of the options below.
                            if (cT.Traveller.RefundTarget.CashInStoreSpecified && cT.Traveller.RefundTarget.CashInStore)
                            {
                                pI.CashInStore = true;
                            }
                            // Bank account, bank cheque and credit card are tried in that order,
                            // and at most one of them is mapped even if the reply carries several.
                            if (cT.Traveller.RefundTarget.BankAccount != null)
                            {
                                pI.BankTransfer = new BankTransfer();
                                pI.BankTransfer.AccountHolder = cT.Traveller.RefundTarget.BankAccount.AccountHolder;
                                pI.BankTransfer.AccountNumber = cT.Traveller.RefundTarget.BankAccount.AccountNumber;
                                pI.BankTransfer.BankAddress = cT.Traveller.RefundTarget.BankAccount.BankAddress;
                                pI.BankTransfer.BankCode = cT.Traveller.RefundTarget.BankAccount.BankCode;
                                pI.BankTransfer.BankName = cT.Traveller.RefundTarget.BankAccount.BankName;
                            }
                            else if (cT.Traveller.RefundTarget.BankCheque != null)
                            {
                                pI.BankCheque = new BankCheque();
                                // A bank cheque's address is always marked as an alternative
                                // address.
                                pI.BankCheque.UseAlternativeAddress = true;
                                pI.BankCheque.AlternativeAddressCity = cT.Traveller.RefundTarget.BankCheque.Town;
                                if (!String.IsNullOrEmpty(cT.Traveller.RefundTarget.BankCheque.CountryCode))
                                    pI.BankCheque.AlternativeAddressCountryCode = Int32.Parse(cT.Traveller.RefundTarget.BankCheque.CountryCode);
                                pI.BankCheque.AlternativeAddressStreet = cT.Traveller.RefundTarget.BankCheque.Street;
                                pI.BankCheque.AlternativeAddressZip = cT.Traveller.RefundTarget.BankCheque.PostalCode;
                                pI.BankCheque.Currency = cT.Traveller.RefundTarget.BankCheque.CurrencyCode;
                            }
                            else if (cT.Traveller.RefundTarget.CreditCard != null)
                            {
                                // Only the holder name and the display form of the card number are
                                // copied.
                                pI.CreditCard = new CreditCardInformation();
                                pI.CreditCard.CardholderName = cT.Traveller.RefundTarget.CreditCard.CardholderName;
                                pI.CreditCard.CreditCardNumberMasked = cT.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;
                            }
                            // PaymentInfo is set whenever a RefundTarget exists, even if none of
                            // the options matched, in which case it is an empty
                            // PaymentInformation.
                            cheque.PaymentInfo = pI;
                            #endregion Payment Info
                        }
                    }
                    if (cT.Print != null)
                    {
                        Print p = new Print();
                        // The array is only allocated for a non-empty list; with zero entries the
                        // loop below does not run and p.var stays unset.
                        if (cT.Print.@var.Length > 0)
                        {
                            p.var = new PrintVar[cT.Print.@var.Length];
                        }
                        for (int i = 0; i < cT.Print.@var.Length; i++)
                        {
                            p.var[i] = new PrintVar();
                            p.var[i].Key = cT.Print.@var[i].Key;
                            p.var[i].Value = cT.Print.@var[i].Value;
                        }
                        cheque.Print = p;
                    }
                    return cheque;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception x)
            {
                x.ToString();
                // The bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Amend Rendered Cheque, re-renders the cheque and returns a rendered cheque
        /// </summary>
        /// <param name="request">Inputs</param>
        /// <returns>IMimeObject</returns>
        public IMimeObject AmendRenderedCheque(IAmendRequest request)
        {
            try
            {
                currentMethod = MethodInfo.GetCurrentMethod().Name;
                // Unlike AmendCheque, this method leaves the header operation as
                // BuildAmendRenderedChequeRequest sets it.
                GRIPSMXRequestType amendRenderedCheque = this.BuildAmendRenderedChequeRequest(request);
                requestString = this.GetRequestString(amendRenderedCheque);
                string responseXml = this.SendMessage(currentMethod);
                GRIPSMXResponseType response = this.ParseResponse(responseXml);
                // The as-cast yields null for another item type; its result is only used after the
                // type check below passes.
                RenderedChequeType renChq = (response.Message.Item as RenderedChequeType);
                if (response != null && response.Message != null && response.Message.Item != null
                    && response.Message.Item is RenderedChequeType)
                {
                    // ReturnRenderedCheque converts the reply item into the domain RenderedCheque,
                    // and GetMimeObject wraps that as the IMimeObject returned.
                    TalviTia.GripsNow.SocketClient.Domain.RenderedCheque rendered = ReturnRenderedCheque(renChq);

                    return GetMimeObject(rendered);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }

        /// <summary>
        /// Consolidate Cheque
        /// </summary>
        /// <param name="request">Inputs</param>
        /// <returns>Object ICheque</returns>
        public ICheque ConsolidateCheque(IConsolidationRequest request)
        {
            try
            {
                currentMethod = MethodInfo.GetCurrentMethod().Name;

                // This path builds an XmlDocument instead of a typed request: SetXmlHeader is
                // given the sender ID, the coordinator credentials and the method name, and
                // LoadCoordinatorObjects adds the request data. requestString is not written here.
                XmlDocument xmlDocument = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);

                LoadCoordinatorObjects(request, xmlDocument);
                // The reply text is deserialized by GetResponseObject into the concrete Cheque
                // type and then cast to ICheque.
                object responseObject = GetResponseObject(SendMessage(currentMethod), typeof(TalviTia.GripsNow.Interfaces.Cheque));
                return (ICheque)responseObject;
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }

        /// <summary>
        /// Consolidate Rendered Cheque
        /// </summary>
        /// <param name="request">Inputs</param>
        /// <returns>IMimeObject</returns>
        public IMimeObject ConsolidateRenderedCheque(IConsolidationRequest request)
        {
            try
            {
                currentMethod = MethodInfo.GetCurrentMethod().Name;

                XmlDocument xmlDocument = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);

                LoadCoordinatorObjects(request, xmlDocument);
                // The reply is deserialized as the domain RenderedCheque and passed straight to
                // GetMimeObject, the same wrapper AmendRenderedCheque uses.
                object responseObject = GetResponseObject(SendMessage(currentMethod), typeof(TalviTia.GripsNow.SocketClient.Domain.RenderedCheque));
                return (GetMimeObject(responseObject));
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }

        /// <summary>
        /// Method to Get Blocked Countries
        /// </summary>
        /// <param name="isoCountryCode">Input Parameter</param>
        /// <param name="shopid">Input Parameter</param>
        /// <param name="deskid">Input Parameter</param>
        /// <returns>object BlockedCountryResponse</returns>
        public BlockedCountryResponse GetBlockedCountries(int isoCountryCode, long shopid, long deskid)
        {
            BlockedCountryResponse response = null;
            try
            {
                currentMethod = MethodInfo.GetCurrentMethod().Name;
                GRIPSMXRequestType blockedCountriesRequest = this.BuildGetBlockedCountries(isoCountryCode, shopid, deskid);
                requestString = this.GetRequestString(blockedCountriesRequest);
                string responseXml = this.SendMessage(currentMethod);
                GRIPSMXResponseType grResponse = this.ParseResponse(responseXml);
                // The as-cast gives null unless the item is a BlockedCountriesListType; the list
                // is only read after the check below passes.
                BlockedCountriesListType list = (grResponse.Message.Item as BlockedCountriesListType);
                if (grResponse != null && grResponse.Message != null && grResponse.Message.Item != null
                    && grResponse.Message.Item is BlockedCountriesListType)
                {
                    response = new BlockedCountryResponse();
                    // One BlockedCountry is created per code string, in reply order; the codes
                    // "12" and "" give 12 and an entry whose CountryCode is left unset.
                    response.BlockedCountry = new BlockedCountry[list.CountryCode.Length];
                    for (int b = 0; b < list.CountryCode.Length; b++)
                    {
                        response.BlockedCountry[b] = new BlockedCountry();
                        if (!String.IsNullOrEmpty(list.CountryCode[b]))
                            response.BlockedCountry[b].CountryCode = Int32.Parse(list.CountryCode[b]);
                    }
                    return response;
                }
                // Reached when the item is not a BlockedCountriesListType, so nothing is mapped.
                return null;
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Builds the common typed request envelope: a header with the operation, send time, sender
        /// ID, this assembly's version and the coordinator credentials, plus an empty message body
        /// for the caller to fill.
        /// </summary>
        private GRIPSMXRequestType BuildRequestMessage(OperationType op)
        {
            GRIPSMXRequestType request = new GRIPSMXRequestType();
            request.Header = new HeaderRequestType();
            request.Header.Operation = op;
            // DateTime.Now is the local machine time, not UTC.
            request.Header.TransmissionDate = DateTime.Now;
            request.Header.Sender = new HeaderRequestTypeSender();
            request.Header.Sender.SenderID = senderID;
            request.Header.Sender.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            request.Header.Sender.SenderSpecificData = new SpecificDataListType();
            // The credentials are positional: index 0 is named UserName and index 1 is named
            // Password.
            request.Header.Sender.SenderSpecificData.parameter = new SpecificDataListTypeParameter[2];
            request.Header.Sender.SenderSpecificData.parameter[0] = new SpecificDataListTypeParameter();
            request.Header.Sender.SenderSpecificData.parameter[0].name = "UserName";
            request.Header.Sender.SenderSpecificData.parameter[0].value = coordinatorUsername;
            request.Header.Sender.SenderSpecificData.parameter[1] = new SpecificDataListTypeParameter();
            request.Header.Sender.SenderSpecificData.parameter[1].name = "Password";
            request.Header.Sender.SenderSpecificData.parameter[1].value = coordinatorPassword;
            request.Message = new RequestMessageType();
            return request;
        }

        /// <summary>
        /// The Specified flags must be true, or XmlSerializer leaves DeskID and ShopID out of the
        /// XML, because it writes such value fields only when their companion flag is set.
        /// </summary>
        private ClientShopIdentificationType BuildShopInfo(long sid, long did)
        {
            ClientShopIdentificationType shopInfo = new ClientShopIdentificationType();
            shopInfo.DeskID = did;
            shopInfo.ShopID = sid;
            shopInfo.DeskIDSpecified = true;
            shopInfo.ShopIDSpecified = true;
            return shopInfo;
        }

        /// <summary>
        /// Serializes any object by its runtime type and returns the markup as a string; the typed
        /// request paths store the result in requestString.
        /// </summary>
        private string GetRequestString(object obj)
        {
            XmlDocument requestXml = new XmlDocument();
            // The serializer is built from obj.GetType(), so a null obj throws
            // NullReferenceException before anything is written.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            MemoryStream serializedReq = new MemoryStream();
            try
            {
                serializer.Serialize(serializedReq, obj);
                // The stream must be rewound after writing, or Load would start reading at the end
                // and find no root element.
                serializedReq.Position = 0;
                // Loading through an XmlDocument, which drops insignificant whitespace by default,
                // turns the serializer's indented output into compact markup.
                requestXml.Load(serializedReq);
                return requestXml.InnerXml;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The memory stream is released whether serialization succeeds or throws.
                serializedReq.Close();
                serializedReq.Dispose();
            }
        }

        public IDeskConfiguration GetDeskConfiguration(IShopInformation request)
        {
            try
            {
                currentMethod = MethodInfo.GetCurrentMethod().Name;

                XmlDocument xmlDocument = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);

                // This request is built with LoadCoordinatorObjectsTwelveThirtyNamespacePatch
                // instead of LoadCoordinatorObjects.
                LoadCoordinatorObjectsTwelveThirtyNamespacePatch(request, xmlDocument);
                // Before deserializing into DeskConfiguration, this exact default-namespace
                // declaration for the v12_01 schema is cut from the reply text, so the elements
                // are read without that namespace; a declaration written any other way, with
                // single quotes or a prefix, would remain.
                object responseObject = GetResponseObject(SendMessage(currentMethod).Replace(@"xmlns=""https://dev.refund-service.example/gripsmx/xsd/v12_01""", ""),
                    typeof(DeskConfiguration));
                return (IDeskConfiguration)responseObject;
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }

        /// <summary>
        /// Method to get Configurations details from Grips
        /// </summary>
        /// <param name="request"></param>
        /// <returns>IIssuingCenter</returns>
        public IIssuingCenter GetConfiguration(IShopInformation request)
        {
            try
            {
                currentMethod = MethodInfo.GetCurrentMethod().Name;

                XmlDocument xmlDocument = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);

                LoadCoordinatorObjects(request, xmlDocument);
                // The reply is deserialized into IssuingCenter through the same XmlDocument path
                // that ConsolidateCheque uses.
                object responseObject = GetResponseObject(SendMessage(currentMethod), typeof(IssuingCenter));
                return (IIssuingCenter)responseObject;
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }

        /// <summary>
        /// Method to  Global Configuration and returns Global COnfigurations
        /// </summary>
        /// <param name="request">IShopInformation</param>
        /// <returns>IGlobalConfiguration</returns>
        public IGlobalConfiguration GetGlobalConfiguration(IShopInformation request)
        {
            // Here the method name is recorded before the try rather than inside it.
            currentMethod = currentMethod = MethodInfo.GetCurrentMethod().Name;

            try
            {
                GRIPSMXRequestType pingRequest = this.BuildGetGlobalConfiguration(request);
                requestString = this.GetRequestString(pingRequest);
                string responseXml = this.SendMessage(currentMethod);
                GRIPSMXResponseType response = this.ParseResponse(responseXml);
                // The as-cast result is only used after the type check below confirms a
                // GlobalConfigurationType.
                GlobalConfigurationType gblConf = (response.Message.Item as GlobalConfigurationType);
                if (response != null && response.Message != null && response.Message.Item != null
                    && response.Message.Item is GlobalConfigurationType)
                {
                    IGlobalConfiguration ret = new GlobalConfiguration();
                    // Every country in the configuration is copied with its name, in order; a
                    // blank code leaves CountryCode unset.
                    int numBlockedCountries = gblConf.Countries.Country.Length;
                    ret.CountriesI = new TalviTia.GripsNow.Interfaces.Country[numBlockedCountries];
                    for (int i = 0; i < numBlockedCountries; ++i)
                    {
                        ret.CountriesI[i] = new TalviTia.GripsNow.Interfaces.Country();
                        if (!String.IsNullOrEmpty(gblConf.Countries.Country[i].CountryCode))
                            ret.CountriesI[i].CountryCode = Int32.Parse(gblConf.Countries.Country[i].CountryCode);
                        ret.CountriesI[i].Name = gblConf.Countries.Country[i].Name;
                    }

                    return ret;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }

        public GripsMXResponseElement GetShops(ShopRequest request)
        {
            try
            {
                // This overload sends the XmlDocument-built request, yet it records the same
                // "GetShops" name as the overload below.
                currentMethod = MethodInfo.GetCurrentMethod().Name;

                XmlDocument xmlDocument = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);

                LoadCoordinatorObjects(request, xmlDocument);
                // GetGripsMXResponseObject deserializes the reply directly into
                // GripsMXResponseElement, with no field mapping afterwards.
                GripsMXResponseElement responseObject = (GripsMXResponseElement)GetGripsMXResponseObject(SendMessage(currentMethod), typeof(GripsMXResponseElement));
                return responseObject;
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }

        public GripsMXResponseElement GetShops(IShopInformation request)
        {
            try
            {
                currentMethod = MethodInfo.GetCurrentMethod().Name;

                // This overload uses the typed path: BuildShopRequest, then GetRequestString into
                // requestString before SendMessage.
                GRIPSMXRequestType shopRequest = this.BuildShopRequest(request);
                requestString = this.GetRequestString(shopRequest);
                GRIPSMXResponseType response = this.ParseResponse(this.SendMessage(currentMethod));

                // The is-check also rejects a null item, so a missing item falls through to the
                // null return.
                if (response != null && response.Message != null && response.Message.Item is ShopListType)
                {
                    ShopListType shopList = response.Message.Item as ShopListType;
                    GripsMXResponseElement responseObject = new GripsMXResponseElement();
                    // One ShopResponse is created per reply entry, in order; only the code, the
                    // name and the country code are copied, and the reply's ShopName goes to
                    // ShopName1.
                    responseObject.ShopResponse = new ShopResponse[shopList.ShopResponse.Length];
                    for (int i = 0; i < shopList.ShopResponse.Length; i++)
                    {
                        ShopResponse shop = new ShopResponse();
                        shop.ShopCode = shopList.ShopResponse[i].ShopCode;
                        shop.ShopName1 = shopList.ShopResponse[i].ShopName;
                        ShopInformation shopInfo = new ShopInformation();
                        // ShopInformation is always attached, but its country code is only filled
                        // when the reply has shop information with a non-empty code.
                        if (shopList.ShopResponse[i].ShopInformation != null && !string.IsNullOrEmpty(shopList.ShopResponse[i].ShopInformation.ShopCountryCode))
                            shopInfo.ShopCountryCode = Int32.Parse(shopList.ShopResponse[i].ShopInformation.ShopCountryCode);
                        shop.ShopInformation = shopInfo;
                        responseObject.ShopResponse[i] = shop;
                    }
                    return responseObject;
                }
                return null;
            }
            catch (Exception x)
            {
                x.ToString();
                throw;
            }
        }
        #endregion // Private methods
    }
}
