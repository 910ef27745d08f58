/*
 * Implements IGripsNow over one TCP connection to a refund coordinator, turning each interface
 * call into a request message, sending it and mapping the reply back into the interface data
 * types. The constructor sets the process-wide web proxy, connects a TcpClient and wraps it in a
 * ConnectSocket that every later call shares. Most calls build a GRIPSMXRequestType, serialize it
 * with GetRequestString, place the text in connectSocket.RequestString and then call SendMessage,
 * so those two steps must stay in that order. ParseResponse then yields a typed response whose
 * fields are copied by hand into objects such as Cheque. The other calls go through SetXmlHeader,
 * LoadCoordinatorObjects and GetResponseObject instead.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using TalviTia.GripsNow.SocketClient.Domain;

namespace TalviTia.GripsNow.SocketClient
{
    public partial class SClient1303
        : IGripsNow
    {
        #region Local Variables

        /// <summary>
        /// Operation name handed to SendMessage. Every public call overwrites this single field
        /// before sending, so calls running at the same time on one instance share and overwrite
        /// it.
        /// </summary>
        private string currentMethod = String.Empty;

        /// <summary>
        /// Created once in the constructor around the connected client and reused by every request.
        /// Its RequestString is set just before each SendMessage.
        /// </summary>
        private ConnectSocket connectSocket;

        /// <summary>
        /// Credentials and sender ID are only used on the header-based path, where they are passed
        /// into SetXmlHeader for each request.
        /// </summary>
        private string coordinatorUsername;

        private string coordinatorPassword;

        private string senderID;

        /// <summary>
        /// Host and port are kept for GetCoordinatorEndPoint; timeout and maxMessages are passed on
        /// to ConnectSocket; writeXml is stored after the connection succeeds.
        /// </summary>
        private string hostname;
        private int portNumber;
        private bool writeXml;
        private int timeout;
        private int maxMessages;

        #endregion

        /// <summary>
        /// The proxy is set first, then the connection is opened, and only after a successful
        /// connect is the ConnectSocket built from the same client. If the connect throws, no
        /// instance is created.
        /// </summary>
        public SClient1303(string socketAddress, int socketPortNum, string coordinatorUsername, string coordinatorPassword, string senderID, bool writeXml, bool ssl, string debugRequestResponsePath, System.Net.IWebProxy proxy, int connTimeout, int maxMsg)
        {
            timeout = connTimeout;
            hostname = socketAddress;
            portNumber = socketPortNum;
            maxMessages = maxMsg;
            try
            {
                // WebRequest.DefaultWebProxy is static, so this setting applies to every
                // WebRequest in the process, not only to this client.
                if(proxy != null)
                    System.Net.WebRequest.DefaultWebProxy = proxy;
                else
                {
                    // With no proxy supplied, the system proxy is used and given the current
                    // user's default credentials, when one exists.
                    System.Net.WebRequest.DefaultWebProxy = System.Net.WebRequest.GetSystemWebProxy();
                    if (System.Net.WebRequest.DefaultWebProxy != null)
                        System.Net.WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                }
                // Connect blocks until the socket is connected or fails. DNS, refused-connection
                // and proxy failures all end in the catch below, which replaces them with one
                // generic exception and message.
                client.Connect(socketAddress, socketPortNum);                
                // The returned stream is discarded. GetStream throws when the client is not
                // connected, so this call acts as a connection check that also routes into the
                // catch.
                client.GetStream();
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw new Exception("The application has detected an error with your internet connection. Please check if you are still connected to the internet...");                
            }          

            // The same TcpClient instance is handed over, so ConnectSocket works on the connection
            // opened above.
            connectSocket = new ConnectSocket(client, writeXml, hostname, ssl, debugRequestResponsePath, timeout, maxMessages);

            this.coordinatorUsername = coordinatorUsername;
            this.coordinatorPassword = coordinatorPassword;
            this.senderID = senderID;
            this.writeXml = writeXml;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the client already exists when
        /// Connect is called in the constructor.
        /// </summary>
        private TcpClient client = new TcpClient();
        public ConnectSocket GetConnectSocket { get { return connectSocket; } }

        /// <summary>
        /// Joins host and port with a colon. For example, hostname "host" and port 9000 give
        /// "host:9000".
        /// </summary>
        public string GetCoordinatorEndPoint  
        {
            get
            {
                return hostname + ':' + portNumber;
            }
        }

        /// <summary>
        /// Sends an amend request and, when the reply carries a ChequeResponseType, copies it
        /// section by section into a new Cheque. A reply with any other item gives null. Sections
        /// that are null in the reply leave the matching Cheque members at their defaults.
        /// </summary>
        public ICheque AmendCheque(IAmendRequest request)
        {
            currentMethod = "AmendCheque";
            try
            {
                GRIPSMXRequestType gmx = BuildAmendChequeRequest(request);
                connectSocket.RequestString = GetRequestString(gmx);
                string responseString = connectSocket.SendMessage(currentMethod);

                GRIPSMXResponseType gmxResponse = ParseResponse(responseString);

                ICheque cheque = new Cheque();
                // The chain of null checks guards the dereferences that follow. Any reply item
                // other than a cheque response falls to the null return.
                if (gmxResponse != null && gmxResponse.Message != null && gmxResponse.Message.Item != null && gmxResponse.Message.Item is ChequeResponseType)
                {
                    ChequeResponseType chequeResponse = gmxResponse.Message.Item as ChequeResponseType;

                    CondensedTredTable tredTable = new CondensedTredTable();

                    // Flattens receipts into one list: each purchase item becomes one
                    // DetailedAmounts stamped with its receipt's date and number. For example, two
                    // receipts holding 3 and 1 items give 4 amounts in receipt order.
                    if (chequeResponse.PurchaseDetails != null)
                    {
                        List<DetailedAmounts> amountsList = new List<DetailedAmounts>();

                        for (int j = 0; j < chequeResponse.PurchaseDetails.Length; j++)
                        {
                            for (int i = 0; i < chequeResponse.PurchaseDetails[j].PurchaseItems.Length; i++)
                            {
                                PurchaseItemType item = chequeResponse.PurchaseDetails[j].PurchaseItems[i];

                                DetailedAmounts amount = new DetailedAmounts();

                                amount.GoodDescription = item.GoodDescription;
                                amount.GoodDetailDescription = item.GoodDetailDescription;
                                // GoodID, IsLuxury and Refundable are fixed values rather than
                                // read from the reply, and Measure and MeasurementUnit both take
                                // the item's MeasurementUnit.
                                amount.GoodID = 0;
                                amount.GrossAmount = item.GrossAmount;
                                amount.IsLuxury = false;
                                amount.Measure = item.MeasurementUnit;
                                amount.MeasurementUnit = item.MeasurementUnit;
                                amount.NetAmount = item.NetAmount;
                                amount.ProductCode = item.ProductCode;
                                amount.Quantity = item.Quantity;
                                amount.ReceiptDate = chequeResponse.PurchaseDetails[j].ReceiptDateTime;
                                amount.ReceiptNumber = chequeResponse.PurchaseDetails[j].ReceiptNumber;
                                amount.Refundable = true;
                                amount.UnitGrossAmount = item.UnitGrossAmount;
                                amount.UnitNetAmount = item.UnitNetAmount;
                                amount.UnitQuantity = item.UnitQuantity;
                                amount.UnitVATAmount = item.UnitVATAmount;
                                amount.VATAmount = item.VATAmount;
                                amount.VATRate = item.VATRate;                              

                                amountsList.Add(amount);
                            }
                        }
                        // Set only when PurchaseDetails exists; otherwise cheque.Amounts keeps
                        // whatever Cheque starts with.
                        cheque.Amounts = amountsList.ToArray();
                    }

                    if (chequeResponse.CustomParameters != null)
                    {
                        // The array is sized from the reply's cp entries, and each key/value pair
                        // is copied at the same index.
                        cheque.CustomParameters = new ExtInfo[chequeResponse.CustomParameters.cp.Length];

                        for (int i = 0; i < cheque.CustomParameters.Length; i++)
                        {
                            cheque.CustomParameters[i] = new ExtInfo();

                            cheque.CustomParameters[i].Key = chequeResponse.CustomParameters.cp[i].Key;
                            cheque.CustomParameters[i].Value = chequeResponse.CustomParameters.cp[i].Value;
                        }
                    }

                    cheque.DocIdentifierDelimitedCode = chequeResponse.DelimitedDocIdentifier;
                    cheque.DocIdentifierNumericCode = chequeResponse.NumericDocIdentifier;
                    cheque.FreeText = chequeResponse.FreeText;
                    // The enum value is stored as its member name through ToString.
                    cheque.TransactionType = chequeResponse.TransactionType.ToString();
                    cheque.IssueDate = chequeResponse.IssueDateTime;
                    cheque.TourGuideNumber = chequeResponse.TourGuideNumber;

                    RefundDetails refund = new RefundDetails();

                    // Refund totals come from TotalAmounts. The debit amount is copied only when
                    // the VAT-off block is present.
                    refund.AdminCharge = chequeResponse.TotalAmounts.AdminCharge;

                    if (chequeResponse.TotalAmounts.VATOffAmounts != null)
                        refund.TotalDebitAmount = chequeResponse.TotalAmounts.VATOffAmounts.DebitAmount;

                    if (chequeResponse.TotalAmounts.AmountsPerVATRateList != null)
                    {

                        // One RefundPerVATRate is built per reply entry at the same index. Gross,
                        // net, refund, VAT amount and rate are copied unchanged.
                        int amountPerVatRateCount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length;
                        IRefundPerVATRate[] VATI = new IRefundPerVATRate[amountPerVatRateCount];

                        for (int i = 0; i < amountPerVatRateCount; i++)
                        {
                            VATI[i] = new RefundPerVATRate();
                            VATI[i].GrossAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].GrossAmount;
                            VATI[i].NetAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].NetAmount;
                            VATI[i].RefundAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].RefundAmount;
                            VATI[i].VATAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATAmount;
                            VATI[i].VatRate = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATRate;

                            refund.RefundPerVATI = VATI;
                        }
                    }

                    refund.TotalFeeAmount = chequeResponse.TotalAmounts.ServiceFee;
                    refund.TotalGrossAmount = chequeResponse.TotalAmounts.GrossAmount;
                    refund.TotalNetAmount = chequeResponse.TotalAmounts.NetAmount;
                    refund.TotalRefundAmount = chequeResponse.TotalAmounts.RefundAmount;
                    refund.TotalVATAmount = chequeResponse.TotalAmounts.VATAmount;

                    refund.TotalETAmount = chequeResponse.TotalAmounts.ETAmount;
                    refund.TotalICTAmount = chequeResponse.TotalAmounts.ICTAmount;
                    refund.TotalTaxAmount = chequeResponse.TotalAmounts.TaxAmount;

                    cheque.RefundI = refund;

                    if (chequeResponse.Shop != null)
                    {
                        ShopData shopInformation = new ShopData();

                        shopInformation.ShopAddress1 = chequeResponse.Shop.Address1;
                        shopInformation.ShopAddress2 = chequeResponse.Shop.Address2;
                        shopInformation.ShopCity = chequeResponse.Shop.Town;
                        // Concatenating with an empty string turns ShopCode into text; a null
                        // value becomes an empty string instead of null.
                        shopInformation.ShopCode = chequeResponse.Shop.ShopCode + "";

                        // Country codes arrive as strings and are parsed to int only when
                        // non-empty. For example, "040" becomes 40, while non-numeric text throws
                        // FormatException, which propagates to the caller.
                        if (!string.IsNullOrEmpty(chequeResponse.Shop.ClientIdentification.ShopCountryCode))
                            shopInformation.ShopCountryCode = Int32.Parse(chequeResponse.Shop.ClientIdentification.ShopCountryCode);

                        // The cast requires the identification item to be a
                        // ClientShopIdentificationType; any other item type throws
                        // InvalidCastException.
                        shopInformation.DeskID = ((ClientShopIdentificationType)chequeResponse.Shop.ClientIdentification.Item).DeskID;
                        shopInformation.ShopID = ((ClientShopIdentificationType)chequeResponse.Shop.ClientIdentification.Item).ShopID;
                        shopInformation.ShopName1 = chequeResponse.Shop.Name1;
                        shopInformation.ShopName2 = chequeResponse.Shop.Name2;
                        shopInformation.ShopZip = chequeResponse.Shop.PostalCode;
                        shopInformation.VatRegNumber = chequeResponse.Shop.TaxRegistrationNumber;

                        // The invoice number is copied only inside the shop branch, so a reply
                        // without Shop leaves it unset even if the number is present.
                        cheque.ShopInvoiceNumber = chequeResponse.ShopInvoiceNumber;
                        cheque.ShopI = shopInformation;
                    }

                    // Tourist, token and payment details are all built only when a Traveller is
                    // present.
                    if (chequeResponse.Traveller != null)
                    {
                        TouristDetails tourist = new TouristDetails();

                        tourist.DateOfBirth = chequeResponse.Traveller.DateOfBirth;
                        tourist.EmailAddress = chequeResponse.Traveller.Email;
                        tourist.FirstName = chequeResponse.Traveller.FirstName;
                        tourist.LastName = chequeResponse.Traveller.LastName;

                        if (chequeResponse.Traveller.Address != null)
                        {
                            // Street fills both Address and Street. Zip, city and country come
                            // from the same address block.
                            tourist.Address = chequeResponse.Traveller.Address.Street;
                            tourist.Zip = chequeResponse.Traveller.Address.PostalCode;
                            tourist.City = chequeResponse.Traveller.Address.Town;
                            tourist.CountryName = chequeResponse.Traveller.Address.CountryName;
                            tourist.Street = chequeResponse.Traveller.Address.Street;

                            if (!string.IsNullOrEmpty(chequeResponse.Traveller.Address.CountryCode))
                                tourist.CountryCode = Int32.Parse(chequeResponse.Traveller.Address.CountryCode);
                        }

                        if (chequeResponse.Traveller.TravelDetails != null)
                        {
                            tourist.ArrivalDate = chequeResponse.Traveller.TravelDetails.ArrivalDate;
                            tourist.DepartureDate = chequeResponse.Traveller.TravelDetails.DepartureDate;

                            if (!string.IsNullOrEmpty(chequeResponse.Traveller.TravelDetails.FinalDestinationCountryCode))
                                tourist.FinalDestinationCountryCode = Int32.Parse(chequeResponse.Traveller.TravelDetails.FinalDestinationCountryCode);

                            tourist.FinalDestinationCountryName = chequeResponse.Traveller.TravelDetails.FinalDestinationCountryName;
                        }

                        if (chequeResponse.Traveller.Passport != null)
                        {
                            tourist.PassportIssuedBy = chequeResponse.Traveller.Passport.PassportCountryName;
                            tourist.PassportNumber = chequeResponse.Traveller.Passport.PassportNumber;
                            tourist.PassportNumISOCode = chequeResponse.Traveller.Passport.PassportCountryCode;
                            // PortOfEntry is read from TravelDetails inside the passport branch,
                            // only when travel details are present.
                            if (chequeResponse.Traveller.TravelDetails != null)
                                tourist.PortOfEntry = chequeResponse.Traveller.TravelDetails.PortOfEntry;
                            // StatusOfResidence belongs to Traveller but is copied only when a
                            // passport block is present.
                            tourist.StatusOfResidence = chequeResponse.Traveller.StatusOfResidence;
                        }

                        // TravellerIdentifier sits on the cheque response itself, yet it is read
                        // only inside the traveller branch, so it is dropped when Traveller is
                        // null.
                        if (chequeResponse.TravellerIdentifier != null)
                        {
                            TravellerToken tourtoken = new TravellerToken();
                            tourtoken.TokenDisplayValue = chequeResponse.TravellerIdentifier.IdentifierDisplayValue;
                            tourtoken.TokenLookupValue = chequeResponse.TravellerIdentifier.IdentifierLookupValue;

                            tourist.TokenI = tourtoken;
                        }

                        cheque.TouristI = tourist;

                        // CashInStore is decided on its own and needs both the Specified flag and
                        // a true value. Bank account, bank cheque and credit card are checked in
                        // that order, and only the first one present is copied.
                        if (chequeResponse.Traveller.RefundTarget != null)
                        {
                            PaymentInformation payment = new PaymentInformation();

                            if (chequeResponse.Traveller.RefundTarget.CashInStoreSpecified 
                                && chequeResponse.Traveller.RefundTarget.CashInStore)
                            {
                                payment.CashInStore = true;
                            }

                            if (chequeResponse.Traveller.RefundTarget.BankAccount != null)
                            {
                                payment.BankTransfer = new BankTransfer();

                                payment.BankTransfer.AccountHolder = chequeResponse.Traveller.RefundTarget.BankAccount.AccountHolder;
                                payment.BankTransfer.AccountNumber = chequeResponse.Traveller.RefundTarget.BankAccount.AccountNumber;
                                payment.BankTransfer.BankAddress = chequeResponse.Traveller.RefundTarget.BankAccount.BankAddress;
                                payment.BankTransfer.BankCode = chequeResponse.Traveller.RefundTarget.BankAccount.BankCode;
                                payment.BankTransfer.BankName = chequeResponse.Traveller.RefundTarget.BankAccount.BankName;
                            }
                            else if (chequeResponse.Traveller.RefundTarget.BankCheque != null)
                            {
                                payment.BankCheque = new BankCheque();
                                // Every bank-cheque refund is marked as using an alternative
                                // address, which is filled from the cheque's street, town, postal
                                // code and country.
                                payment.BankCheque.UseAlternativeAddress = true;

                                payment.BankCheque.AlternativeAddressCity = chequeResponse.Traveller.RefundTarget.BankCheque.Town;
                                
                                if (!string.IsNullOrEmpty(chequeResponse.Traveller.RefundTarget.BankCheque.CountryCode))
                                    payment.BankCheque.AlternativeAddressCountryCode = Int32.Parse(chequeResponse.Traveller.RefundTarget.BankCheque.CountryCode);
                                
                                payment.BankCheque.AlternativeAddressStreet = chequeResponse.Traveller.RefundTarget.BankCheque.Street;
                                payment.BankCheque.AlternativeAddressZip = chequeResponse.Traveller.RefundTarget.BankCheque.PostalCode;
                                payment.BankCheque.Currency = chequeResponse.Traveller.RefundTarget.BankCheque.CurrencyCode;
                            }
                            else if (chequeResponse.Traveller.RefundTarget.CreditCard != null)
                            {
                                payment.CreditCard = new CreditCardInformation();
                                payment.CreditCard.CardholderName = chequeResponse.Traveller.RefundTarget.CreditCard.CardholderName;
                                // Only the cardholder name and the masked display number are
                                // carried over; no other card field is copied.
                                payment.CreditCard.CreditCardNumberMasked = chequeResponse.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;

                            }
                            cheque.PaymentInfo = payment;
                        }
                    }

                    if (chequeResponse.Print != null)
                    {
                        Print print = new Print();
                        // The array is allocated only for a positive count. With zero entries the
                        // loop does not run, and print.var keeps its default.
                        if (chequeResponse.Print.@var.Length > 0)
                            print.var = new PrintVar[chequeResponse.Print.@var.Length];
                        for (int i = 0; i < chequeResponse.Print.@var.Length; i++)
                        {
                            print.var[i] = new PrintVar();
                            print.var[i].Key = chequeResponse.Print.@var[i].Key;
                            print.var[i].Value = chequeResponse.Print.@var[i].Value;
                        }
                        cheque.Print = print;
                    }

                    return cheque;
                }
                else
                {
                    // A null return means the reply did not contain a cheque. Exceptions are
                    // rethrown rather than turned into null.
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // The bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// The Operation is set after the request is built, so it is AmendRenderedCheque whatever
        /// the builder put there. A rendered-cheque reply is converted by GetMimeObject; any other
        /// reply gives null.
        /// </summary>
        public IMimeObject AmendRenderedCheque(IAmendRequest request)
        {
            currentMethod = "AmendRenderedCheque";
            GRIPSMXRequestType gmx = BuildAmendRenderedChequeRequest(request);
            gmx.Header.Operation = OperationType.AmendRenderedCheque;
            try
            {
                connectSocket.RequestString = GetRequestString(gmx);
                string responseString = connectSocket.SendMessage(currentMethod);
                GRIPSMXResponseType gmxResponse = ParseResponse(responseString);

                RenderedChequeType rChequeResponse = gmxResponse.Message.Item as RenderedChequeType;

                if (gmxResponse != null && gmxResponse.Message != null && gmxResponse.Message.Item != null && gmxResponse.Message.Item is RenderedChequeType)
                {
                    return GetMimeObject(rChequeResponse);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Uses the header-based path: SetXmlHeader builds the envelope, LoadCoordinatorObjects
        /// adds the request, and the reply is deserialized into a Cheque.
        /// </summary>
        public ICheque ConsolidateCheque(IConsolidationRequest request)
        {
            currentMethod = "ConsolidateCheque";
            try
            {
                // The operation name comes from reflection, so renaming this method changes the
                // name sent to SendMessage and SetXmlHeader.
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlDoc = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                connectSocket.LoadCoordinatorObjects(request, xmlDoc);
                string response = connectSocket.SendMessage(currentMethod);
                // GetResponseObject deserializes into the concrete Cheque type, and the cast to
                // ICheque follows from that.
                object obj = this.GetResponseObject(response, typeof(Cheque));
                return (ICheque)obj;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Same header-based path as ConsolidateCheque, but the reply is deserialized into
        /// RenderedCheque and passed as an object to GetMimeObject.
        /// </summary>
        public IMimeObject ConsolidateRenderedCheque(IConsolidationRequest request)
        {
            currentMethod = "ConsolidateRenderedCheque";
            try
            {
                // The reflected name matches the literal set above, so the operation name is the
                // method's own name.
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlDoc = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                connectSocket.LoadCoordinatorObjects(request, xmlDoc);
                string response = connectSocket.SendMessage(currentMethod);
                object obj = GetResponseObject(response, typeof(RenderedCheque));
                return GetMimeObject(obj);
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Sends the shop and desk IDs together with the country code. The reply's list of country
        /// codes comes back as an array of BlockedCountry, or null when the reply is some other
        /// type.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.BlockedCountryResponse GetBlockedCountries(int isoCountryCode, long shopid, long deskid)
        {
            currentMethod = "GetBlockedCountries";
            TalviTia.GripsNow.Interfaces.BlockedCountryResponse blockedCountriesResp = null;
            try
            {
                GRIPSMXRequestType gmx = BuildRequestMessage(OperationType.GetBlockedCountries);
                // XmlSerializer uses ItemElementName to choose the element name for the choice
                // Item, so it has to agree with the request object assigned to Item below.
                gmx.Message.ItemElementName = ItemChoiceType1.BlockedCountriesReq;
                BlockedCountriesReqType blockedCountriesReq = new BlockedCountriesReqType();
                blockedCountriesReq.ShopInfo = new ClientIdentificationType();
                blockedCountriesReq.ShopInfo.Item = BuildShopInfo(shopid, deskid);
                // The ISO code is sent as decimal text; for example, 40 becomes "40".
                blockedCountriesReq.ShopInfo.ShopCountryCode = isoCountryCode.ToString();
                gmx.Message.Item = blockedCountriesReq;

                connectSocket.RequestString = GetRequestString(gmx);
                string responseString = connectSocket.SendMessage(currentMethod);
                GRIPSMXResponseType gmxResponse = ParseResponse(responseString);
                BlockedCountriesListType blockedCountryList = gmxResponse.Message.Item as BlockedCountriesListType;

                if (gmxResponse != null && gmxResponse.Message != null && gmxResponse.Message.Item != null && gmxResponse.Message.Item is BlockedCountriesListType)
                {
                    blockedCountriesResp = new TalviTia.GripsNow.Interfaces.BlockedCountryResponse();

                    // There is one entry per returned code, in order. An empty code leaves that
                    // entry's CountryCode at its default instead of failing the parse.
                    blockedCountriesResp.BlockedCountry = new BlockedCountry[blockedCountryList.CountryCode.Length];
                    for (int i = 0; i < blockedCountryList.CountryCode.Length; i++)
                    {
                        BlockedCountry blockedCountry = new BlockedCountry();
                        if (!String.IsNullOrEmpty(blockedCountryList.CountryCode[i]))
                            blockedCountry.CountryCode = Int32.Parse(blockedCountryList.CountryCode[i]);

                        blockedCountriesResp.BlockedCountry[i] = blockedCountry;
                    }
                    return blockedCountriesResp;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }


        /// <summary>
        /// Serializes any request object to XML text. The serializer writes into a memory stream,
        /// the stream is rewound, its contents are loaded into an XmlDocument, and the document's
        /// InnerXml is returned.
        /// </summary>
        private string GetRequestString(object obj)
        {
            XmlDocument doc = new XmlDocument();

            // The serializer is built for the runtime type of the argument, so any serializable
            // message type can pass through here.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());

            // Serializing to a memory stream first,
            // so it will be easier to use the resulted stream
            // if needed at some time.
            MemoryStream memoryStream = new MemoryStream();
            // The catch only rethrows; the finally block releases the memory stream whether
            // serialization succeeds or fails.
            try
            {
                serializer.Serialize(memoryStream, obj);

                // Resets the memory stream, so it will be ready for reading.
                memoryStream.Position = 0;

                // Loading to xml document.
                doc.Load(memoryStream);

                return doc.InnerXml;
            }
            catch
            {
                throw;
            }
            finally
            {
                memoryStream.Close();
                memoryStream.Dispose();
            }
        }

        /// <summary>
        /// The Specified flags are set to true so that XmlSerializer writes both IDs; with them
        /// false the IDs would be left out of the XML. The first argument is the shop and the
        /// second is the desk.
        /// </summary>
        private ClientShopIdentificationType BuildShopInfo(long sid, long did)
        {
            return 
                new ClientShopIdentificationType()
                {
                    DeskID = did,
                    ShopID = sid,
                    DeskIDSpecified = true,
                    ShopIDSpecified = true
                };
        }

        /// <summary>
        /// Uses the header-based path with the namespace-patch loader. Before deserializing into
        /// DeskConfiguration, the reply has one exact default-namespace declaration removed by
        /// plain string replacement, so only that exact spelling is stripped.
        /// </summary>
        public IDeskConfiguration GetDeskConfiguration(IShopInformation request)
        {
            try
            {
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlDoc = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                connectSocket.LoadCoordinatorObjectsTwelveThirtyNamespacePatch(request, xmlDoc);
                string response = connectSocket.SendMessage(currentMethod).Replace("xmlns=\"https://dev.refund-service.example/gripsmx/xsd/v12_01\"", "");
                object obj = this.GetResponseObject(response, typeof(DeskConfiguration));
                return (IDeskConfiguration)obj;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Header-based request whose reply is deserialized into IssuingCenter and returned through
        /// its interface.
        /// </summary>
        public IIssuingCenter GetConfiguration(IShopInformation request)
        {
            currentMethod = "GetConfiguration";
            try
            {
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlDoc = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                connectSocket.LoadCoordinatorObjects(request, xmlDoc);
                string response = connectSocket.SendMessage(currentMethod);


                object obj = GetResponseObject(response, typeof(IssuingCenter));

                return (IIssuingCenter)obj;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Builds the typed request and sets its Operation explicitly. A global configuration reply
        /// becomes one Country per entry; any other reply gives null.
        /// </summary>
        public IGlobalConfiguration GetGlobalConfiguration(IShopInformation request)
        {
            currentMethod = "GetGlobalConfiguration";
    
            try
            { 
                GRIPSMXRequestType gmx = BuildGetGlobalConfiguration(request);
                gmx.Header.Operation = OperationType.GetGlobalConfiguration;
                
                string OutMessage = string.Empty;
  
                connectSocket.RequestString = GetRequestString(gmx);
                OutMessage = connectSocket.SendMessage(currentMethod);

                GRIPSMXResponseType gmxResponse = ParseResponse(OutMessage);

                GlobalConfigurationType globalConfigurationResponse = gmxResponse.Message.Item as GlobalConfigurationType;

                if (gmxResponse != null && gmxResponse.Message != null && gmxResponse.Message.Item != null && gmxResponse.Message.Item is GlobalConfigurationType)
                {
                    IGlobalConfiguration globalConfiguration = new GlobalConfiguration();

                    // Each entry's code is parsed to int only when non-empty, and each name is
                    // copied unchanged.
                    int countryCount = globalConfigurationResponse.Countries.Country.Length;

                    globalConfiguration.CountriesI = new Country[countryCount];

                    for (int i = 0; i < countryCount; i++)
                    {                        
                        globalConfiguration.CountriesI[i] = new Country();
                        if (!String.IsNullOrEmpty(globalConfigurationResponse.Countries.Country[i].CountryCode))
                            globalConfiguration.CountriesI[i].CountryCode = Int32.Parse(globalConfigurationResponse.Countries.Country[i].CountryCode);
                        globalConfiguration.CountriesI[i].Name = globalConfigurationResponse.Countries.Country[i].Name;
                    }
                    return globalConfiguration;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Header-based variant of GetShops. It sends a ShopRequest and returns the reply
        /// deserialized straight into GripsMXResponseElement.
        /// </summary>
        public GripsMXResponseElement GetShops(ShopRequest request)
        {
            currentMethod = "GetShops";
            try
            {
                // Both GetShops overloads send the same operation name, "GetShops".
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlDoc = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                connectSocket.LoadCoordinatorObjects(request, xmlDoc);
                GripsMXResponseElement objResp = (GripsMXResponseElement)GetGripsMXResponseObject(connectSocket.SendMessage(currentMethod), typeof(GripsMXResponseElement));
                return objResp;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Sends GripsMX 1.2 request to the remote endpoint.
        /// </summary>
        /// <param name="request">Sending request</param>
        /// <returns>Receiving XML response</returns>
        public GripsMXResponseElement GetShops(Interfaces.Data.IShopInformation request)
        {
            // Typed-message variant of GetShops. It builds a shop request from the shop
            // information and maps a ShopListType reply into GripsMXResponseElement, or returns
            // null for any other reply.
            currentMethod = "GetShops";
            string outMessage = String.Empty;
            GripsMXResponseElement resp = null;
            GRIPSMXRequestType gmx;

            try
            {
                gmx = this.BuildShopRequest(request);

                this.connectSocket.RequestString = this.GetRequestString(gmx);
                outMessage = this.connectSocket.SendMessage(this.currentMethod);
                GRIPSMXResponseType gmxResponse = ParseResponse(outMessage);
                if (gmxResponse != null && gmxResponse.Message != null && gmxResponse.Message != null && gmxResponse.Message.Item != null && gmxResponse.Message.Item is ShopListType)
                {
                    ShopListType respShop = gmxResponse.Message.Item as ShopListType;

                    // The element count fixes the size of the result array, which is filled at
                    // matching indexes.
                    int shopRespCount = respShop.ShopResponse.Length;

                    if (!Object.Equals(respShop, null))
                    {
                        resp = new GripsMXResponseElement();
                        resp.ShopResponse = new ShopResponse[shopRespCount];
                        for (int i = 0; i < shopRespCount; i++)
                        {
                            ShopResponse shopRespEl = new ShopResponse();
                            // The shop code is turned into text and the shop name goes into
                            // ShopName1. The country code is parsed only when ShopInformation
                            // exists and its code is non-empty.
                            shopRespEl.ShopCode = respShop.ShopResponse[i].ShopCode.ToString();
                            shopRespEl.ShopName1 = respShop.ShopResponse[i].ShopName;

                            ShopInformation shopInfo = new ShopInformation();
                            if (!Object.Equals(respShop.ShopResponse[i].ShopInformation, null) && !string.IsNullOrEmpty(respShop.ShopResponse[i].ShopInformation.ShopCountryCode))
                                shopInfo.ShopCountryCode = Int32.Parse(respShop.ShopResponse[i].ShopInformation.ShopCountryCode);
                            shopRespEl.ShopInformation = shopInfo;

                            resp.ShopResponse[i] = shopRespEl;
                        }
                    }
                    // resp holds one ShopResponse per entry in the reply's list.
                    return resp;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }
    }

}
