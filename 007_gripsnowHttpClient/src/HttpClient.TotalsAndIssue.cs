/*
 * Implements the cheque calls of the HttpClient gateway. Each public method records its operation
 * name in currentMethod, builds a request, sends it with SendMessage and maps the reply onto the
 * GripsNow interface types. GetTotals, GetCondensedTred, IssueCheque and IssueRenderedCheque build
 * a GRIPSMXRequestType, serialize it into the requestString field and read the reply through
 * ParseResponse. GetTransaction and IsTouristEligible instead fill an XmlDocument header with the
 * coordinator credentials and let GetResponseObject deserialize the reply into a given type. The
 * GRIPSMX methods return null, rather than throwing, when the parsed reply is null or its message
 * item is not the expected type. currentMethod and requestString are instance fields, so calls on
 * one client overwrite each other's values.
 */
namespace gripsnow_HttpClient {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Reflection;
    using System.Collections.Generic;
    using TalviTia.GripsNow.SocketClient.Domain;
    using TalviTia.GripsNow.SocketClient.GMX.V1303;
    using TalviTia.GripsNow.Interfaces;
    using TalviTia.GripsNow.Interfaces.Data;

    public partial class HttpClient : IGripsNow {

        /// <summary>
        /// Asks the service for refund totals and returns a cheque that mostly echoes the request.
        /// Shop, tourist, invoice, custom parameters and amount lines are copied from request, and
        /// only RefundI comes from the reply. request.ShopInfoI, TouristInfoI and ChequeDetailsI
        /// with its AmountsI are read without null checks, so a missing one ends in a
        /// NullReferenceException that the catch rethrows.
        /// </summary>
        public ICheque GetTotals(IChequeRequest request) {
            try {
                // The reflected name here is GetTotals; it is stored before SendMessage, which
                // receives it as its only argument.
                currentMethod = MethodBase.GetCurrentMethod().Name;
                GRIPSMXRequestType requestType = BuildGetTotalsRequest(request);
                // The serialized request goes into the requestString field, while the send below
                // is given only the method name, so keep this assignment ahead of SendMessage.
                requestString = GetRequestString(requestType);
                var responseXml = SendMessage(currentMethod);
                var response = ParseResponse(responseXml);
                // A null reply, a null message or item, or an item of any type other than
                // GetTotalsResponseType makes the method return null instead of a cheque.
                if ((response != null) && (response.Message != null) && (response.Message.Item != null) && ((response.Message.Item) is GetTotalsResponseType)) {
                    GetTotalsResponseType Response = (GetTotalsResponseType)response.Message.Item;

                    // IssueDate is the request's PurchaseDate, not a date taken from the reply.
                    ICheque CHEQUE_ANSWER = new Cheque();
                    CHEQUE_ANSWER.FreeText = request.FreeText;
                    CHEQUE_ANSWER.IssueDate = request.PurchaseDate;
                    CHEQUE_ANSWER.ShopI = new ShopData();
                    CHEQUE_ANSWER.ShopI.DeskID = request.ShopInfoI.DeskID;
                    CHEQUE_ANSWER.ShopI.ShopID = request.ShopInfoI.ShopID;
                    CHEQUE_ANSWER.ShopI.ShopCountryCode = request.ShopInfoI.ShopCountryCode;
                    CHEQUE_ANSWER.ShopInvoiceNumber = request.ShopInvoiceNumber;
                    CHEQUE_ANSWER.TourGuideNumber = request.TourGuideNumber;
                    CHEQUE_ANSWER.TouristI = new TouristDetails();
                    CHEQUE_ANSWER.TouristI.Address = request.TouristInfoI.Address;
                    CHEQUE_ANSWER.TouristI.ArrivalDate = request.TouristInfoI.ArrivalDate;
                    CustomParameterListType customParameters = new CustomParameterListType();

                    // With no custom parameter list, the answer's CustomParameters stays unset.
                    // Otherwise each key and value pair is copied in order; for example, two
                    // request entries give a two-element ExtInfo array.
                    if (request.CustomParameterList != null) {
                        customParameters.cp = new CustomParameterListTypeCP[request.CustomParameterList.Count];
                        CHEQUE_ANSWER.CustomParameters = new ExtInfo[request.CustomParameterList.Count];
                        for (int i = 0; i < request.CustomParameterList.Count; i++) {
                            CHEQUE_ANSWER.CustomParameters[i] = new ExtInfo();
                            CHEQUE_ANSWER.CustomParameters[i].Key = request.CustomParameterList[i].Key;
                            CHEQUE_ANSWER.CustomParameters[i].Value = request.CustomParameterList[i].Value;
                        }
                    }

                    // copy amounts.

                    List<DetailedAmounts> detailedAmounts = new List<DetailedAmounts>();

                    // One DetailedAmounts is made per request amount line, in the same order, so
                    // three lines give an Amounts array of three. An empty AmountsI gives an empty
                    // array, not null.
                    for (int x = 0; x < request.ChequeDetailsI.AmountsI.Length; x++) {
                        DetailedAmounts dAmount = new DetailedAmounts();
                        // Receipt date, number, rate and amounts all come from line x, so each
                        // line reports its own receipt.
                        dAmount.ReceiptDate = request.ChequeDetailsI.AmountsI[x].ReceiptDate;
                        dAmount.ReceiptNumber = request.ChequeDetailsI.AmountsI[x].ReceiptNumber;
                        dAmount.VATRate = request.ChequeDetailsI.AmountsI[x].VATRate;
                        dAmount.GrossAmount = request.ChequeDetailsI.AmountsI[x].GrossAmount;
                        dAmount.VATAmount = request.ChequeDetailsI.AmountsI[x].VATAmount;
                        dAmount.NetAmount = request.ChequeDetailsI.AmountsI[x].NetAmount;
                        dAmount.Quantity = request.ChequeDetailsI.AmountsI[x].Quantity;

                        detailedAmounts.Add(dAmount);
                    }

                    CHEQUE_ANSWER.Amounts = detailedAmounts.ToArray();

                    // object.Equals(x, null) is true only when TotalAmounts is null, so RefundI
                    // stays unset when the reply has no totals. Otherwise the eight total fields
                    // are copied one to one.
                    if (!object.Equals(Response.TotalAmounts, null)) {
                        CHEQUE_ANSWER.RefundI = new RefundDetails();
                        CHEQUE_ANSWER.RefundI.TotalGrossAmount = Response.TotalAmounts.GrossAmount;
                        CHEQUE_ANSWER.RefundI.TotalRefundAmount = Response.TotalAmounts.RefundAmount;
                        CHEQUE_ANSWER.RefundI.AdminCharge = Response.TotalAmounts.AdminCharge;
                        // The reply's ServiceFee is stored under the name TotalFeeAmount.
                        CHEQUE_ANSWER.RefundI.TotalFeeAmount = Response.TotalAmounts.ServiceFee;
                        CHEQUE_ANSWER.RefundI.TotalVATAmount = Response.TotalAmounts.VATAmount;
                        CHEQUE_ANSWER.RefundI.TotalETAmount = Response.TotalAmounts.ETAmount;
                        CHEQUE_ANSWER.RefundI.TotalICTAmount = Response.TotalAmounts.ICTAmount;
                        CHEQUE_ANSWER.RefundI.TotalTaxAmount = Response.TotalAmounts.TaxAmount;
                        // AmountsPerVATRateList and its array are optional. When either is absent,
                        // RefundPerVATI stays unset.
                        if (Response.TotalAmounts.AmountsPerVATRateList != null && Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate != null) {
                            CHEQUE_ANSWER.RefundI.RefundPerVATI = new RefundPerVATRate[Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length];

                            // The loop bound is the new array's length, which equals the reply's
                            // rate count. Entry i of the reply therefore fills RefundPerVATI[i],
                            // and the reply's VATRate lands in VatRate.
                            for (int i = 0; i < CHEQUE_ANSWER.RefundI.RefundPerVATI.Length; i++) {
                                CHEQUE_ANSWER.RefundI.RefundPerVATI[i] = new RefundPerVATRate();
                                CHEQUE_ANSWER.RefundI.RefundPerVATI[i].GrossAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].GrossAmount;
                                CHEQUE_ANSWER.RefundI.RefundPerVATI[i].NetAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].NetAmount;
                                CHEQUE_ANSWER.RefundI.RefundPerVATI[i].RefundAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].RefundAmount;
                                CHEQUE_ANSWER.RefundI.RefundPerVATI[i].VATAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATAmount;
                                CHEQUE_ANSWER.RefundI.RefundPerVATI[i].VatRate = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATRate;
                            }
                        }
                    }

                    return CHEQUE_ANSWER;
                } else return null;
            } catch (Exception e) {
                e.ToString();
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see the failure as it happened.
                throw;
            }
        }

        /// <summary>
        /// Looks up one transaction by ID on the coordinator path. A TFSTransaction carrying only
        /// the ID is loaded into an XmlDocument whose header holds senderID and the coordinator
        /// credentials, and the reply is deserialized as a TFSTransaction.
        /// </summary>
        public ITFSTransaction GetTransaction(long transactionID) {
            try {
                currentMethod = MethodBase.GetCurrentMethod().Name;
                TFSTransaction request = new TFSTransaction();
                request.TFSTransactionID = transactionID;

                // SetXmlHeader receives currentMethod, so the name must be set first, as it is
                // above. IsTouristEligible uses the same header setup.
                XmlDocument xmlDoc = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                LoadCoordinatorObjects(request, xmlDoc);
                object RESPONSE = GetResponseObject(SendMessage(currentMethod), typeof(TFSTransaction));

                // A null response object casts to null and is returned as is. A non-null object
                // that does not implement ITFSTransaction throws InvalidCastException, which the
                // catch rethrows.
                return (ITFSTransaction)RESPONSE;

            } catch (Exception e) {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Fetches the condensed TRED table for a shop country and returns its prefix ranges. It
        /// returns null when the reply is missing or its item is not a
        /// CondensedTredTableResultType.
        /// </summary>
        public ICondensedTredTable GetCondensedTred(int isoCountryCode) {
            try {
                // This literal has the same value the reflected method name would give.
                currentMethod = "GetCondensedTred";

                GRIPSMXRequestType requestType = BuildCondensedTredRequest(isoCountryCode);
                // The operation is set to GetCondensedTred after the request is built, so it wins over
                // whatever BuildCondensedTredRequest put in the header.
                requestType.Header.Operation = OperationType.GetCondensedTred;
                TredRequest request = new TredRequest();
                request.ShopCountryIsoCode = isoCountryCode;

                requestString = GetRequestString(requestType);
                var responseXml = SendMessage(currentMethod);
                var response = ParseResponse(responseXml);

                if ((response != null) && (response.Message != null) && (response.Message.Item != null) && ((response.Message.Item) is CondensedTredTableResultType)) {
                    CondensedTredTableResultType TRED_ANSWER = (CondensedTredTableResultType)response.Message.Item;
                    ICondensedTredTable CTT_ANSWER = new CondensedTredTable();

                    // CountryCode is taken from the argument, not from the reply.
                    CTT_ANSWER.CountryCode = isoCountryCode;
                    // The Range type is written with its full namespace, which selects the
                    // interface library's Range whatever else is in scope. Ranges is read without
                    // a null check. Each range keeps its position and its PrefixFrom and PrefixTo
                    // pair, so a reply with three ranges yields three Range entries in the same
                    // order.
                    CTT_ANSWER.Range = new TalviTia.GripsNow.Interfaces.Range[TRED_ANSWER.Ranges.Length];
                    for (int i = 0; i < TRED_ANSWER.Ranges.Length; i++) {
                        CTT_ANSWER.Range[i] = new TalviTia.GripsNow.Interfaces.Range();
                        CTT_ANSWER.Range[i].PrefixFrom = TRED_ANSWER.Ranges[i].PrefixFrom;
                        CTT_ANSWER.Range[i].PrefixTo = TRED_ANSWER.Ranges[i].PrefixTo;
                    }

                    return CTT_ANSWER;

                } else return null;
            } catch (Exception e) {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Issues a cheque and builds the answer entirely from the reply: amounts, custom
        /// parameters, identifiers, refund totals, shop, traveller, refund target and print
        /// variables. Unlike GetTotals, nothing is copied from the request after it is sent, and
        /// TotalAmounts is read without a null check.
        /// </summary>
        public ICheque IssueCheque(IChequeRequest request) {
            try {
                currentMethod = MethodBase.GetCurrentMethod().Name;

                // The answer is created before the request is built, but it is returned only when
                // the reply check below passes.
                ICheque CHEQUE_ANSWER = new Cheque();

                // BuildChequeRequest is shared with IssueRenderedCheque; only the operation
                // argument differs.
                GRIPSMXRequestType requestType = BuildChequeRequest(request, OperationType.IssueCheque);
                requestString = GetRequestString(requestType);
                var responseXml = SendMessage(currentMethod);
                var response = ParseResponse(responseXml);

                if ((response != null) && (response.Message != null) && (response.Message.Item != null) && ((response.Message.Item) is ChequeResponseType)) {
                    ChequeResponseType Response = (ChequeResponseType)response.Message.Item;
                    CondensedTredTable TRED_ANSWER = new CondensedTredTable();

                    // Purchase items are flattened across receipts, and each item becomes one
                    // DetailedAmounts carrying its parent receipt's date and number. For example,
                    // two receipts with three and one items give four entries, with receipts in
                    // order and items in order within each. When PurchaseDetails is null, Amounts
                    // stays unset.
                    if (Response.PurchaseDetails != null) {
                        List<DetailedAmounts> list = new List<DetailedAmounts>();
                        for (int i = 0; i < Response.PurchaseDetails.Length; i++) {
                            for (int j = 0; j < Response.PurchaseDetails[i].PurchaseItems.Length; j++) {
                                PurchaseItemType item = Response.PurchaseDetails[i].PurchaseItems[j];
                                DetailedAmounts amounts = new DetailedAmounts();
                                amounts.GoodDescription = item.GoodDescription;
                                amounts.GoodDetailDescription = item.GoodDetailDescription;
                                // GoodID, IsLuxury and Refundable are not in the reply, so they
                                // get the fixed values 0, false and true for every item.
                                amounts.GoodID = 0;
                                amounts.GrossAmount = item.GrossAmount;
                                amounts.IsLuxury = false;
                                // The reply's single MeasurementUnit fills both Measure and
                                // MeasurementUnit.
                                amounts.Measure = item.MeasurementUnit;
                                amounts.MeasurementUnit = item.MeasurementUnit;
                                amounts.NetAmount = item.NetAmount;
                                amounts.ProductCode = item.ProductCode;
                                amounts.Quantity = item.Quantity;
                                amounts.ReceiptDate = Response.PurchaseDetails[i].ReceiptDateTime;
                                amounts.ReceiptNumber = Response.PurchaseDetails[i].ReceiptNumber;
                                amounts.Refundable = true;
                                amounts.UnitGrossAmount = item.UnitGrossAmount;
                                amounts.UnitNetAmount = item.UnitNetAmount;
                                amounts.UnitQuantity = item.UnitQuantity;
                                amounts.UnitVATAmount = item.UnitVATAmount;
                                amounts.VATAmount = item.VATAmount;
                                amounts.VATRate = item.VATRate;
                                list.Add(amounts);
                            }
                        }
                        CHEQUE_ANSWER.Amounts = list.ToArray();
                    }

                    // When the reply has custom parameters, its cp array is copied pair by pair by
                    // index. When it has none, CustomParameters stays unset.
                    if (Response.CustomParameters != null) {
                        CHEQUE_ANSWER.CustomParameters = new ExtInfo[Response.CustomParameters.cp.Length];
                        for (int i = 0; i < CHEQUE_ANSWER.CustomParameters.Length; i++) {
                            CHEQUE_ANSWER.CustomParameters[i] = new ExtInfo();
                            CHEQUE_ANSWER.CustomParameters[i].Key = Response.CustomParameters.cp[i].Key;
                            CHEQUE_ANSWER.CustomParameters[i].Value = Response.CustomParameters.cp[i].Value;
                        }
                    }

                    CHEQUE_ANSWER.DocIdentifierDelimitedCode = Response.DelimitedDocIdentifier;
                    CHEQUE_ANSWER.DocIdentifierNumericCode = Response.NumericDocIdentifier;
                    CHEQUE_ANSWER.FreeText = Response.FreeText;
                    // The answer keeps TransactionType as a string, produced by ToString on the
                    // reply's value.
                    CHEQUE_ANSWER.TransactionType = Response.TransactionType.ToString();
                    CHEQUE_ANSWER.IssueDate = Response.IssueDateTime;
                    CHEQUE_ANSWER.TourGuideNumber = Response.TourGuideNumber;



                    // RefundI is always created here. AdminCharge and the totals below are copied
                    // directly, while TotalDebitAmount is set only when the reply carries
                    // VATOffAmounts, and RefundPerVATI only when it carries AmountsPerVATRateList.
                    CHEQUE_ANSWER.RefundI = new RefundDetails();
                    CHEQUE_ANSWER.RefundI.AdminCharge = Response.TotalAmounts.AdminCharge;
                    if (Response.TotalAmounts.VATOffAmounts != null) {
                        CHEQUE_ANSWER.RefundI.TotalDebitAmount = Response.TotalAmounts.VATOffAmounts.DebitAmount;
                    }
                    if (Response.TotalAmounts.AmountsPerVATRateList != null) {
                        CHEQUE_ANSWER.RefundI.RefundPerVATI = new RefundPerVATRate[Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length];
                        // Each VAT rate entry i maps to RefundPerVATI[i], and the reply's VATRate
                        // goes to VatRate.
                        for (int i = 0; i < Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length; i++) {
                            CHEQUE_ANSWER.RefundI.RefundPerVATI[i] = new RefundPerVATRate();
                            CHEQUE_ANSWER.RefundI.RefundPerVATI[i].GrossAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].GrossAmount;
                            CHEQUE_ANSWER.RefundI.RefundPerVATI[i].NetAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].NetAmount;
                            CHEQUE_ANSWER.RefundI.RefundPerVATI[i].RefundAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].RefundAmount;
                            CHEQUE_ANSWER.RefundI.RefundPerVATI[i].VATAmount = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATAmount;
                            CHEQUE_ANSWER.RefundI.RefundPerVATI[i].VatRate = Response.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATRate;
                        }
                    }
                    // The reply's ServiceFee becomes TotalFeeAmount. NetAmount is copied as
                    // TotalNetAmount, which GetTotals does not set.
                    CHEQUE_ANSWER.RefundI.TotalFeeAmount = Response.TotalAmounts.ServiceFee;
                    CHEQUE_ANSWER.RefundI.TotalGrossAmount = Response.TotalAmounts.GrossAmount;
                    CHEQUE_ANSWER.RefundI.TotalNetAmount = Response.TotalAmounts.NetAmount;
                    CHEQUE_ANSWER.RefundI.TotalRefundAmount = Response.TotalAmounts.RefundAmount;
                    CHEQUE_ANSWER.RefundI.TotalVATAmount = Response.TotalAmounts.VATAmount;
                    CHEQUE_ANSWER.RefundI.TotalETAmount = Response.TotalAmounts.ETAmount;
                    CHEQUE_ANSWER.RefundI.TotalICTAmount = Response.TotalAmounts.ICTAmount;
                    CHEQUE_ANSWER.RefundI.TotalTaxAmount = Response.TotalAmounts.TaxAmount;

                    // Shop data, and with it ShopInvoiceNumber, is copied only when the reply
                    // names a shop; otherwise both stay unset.
                    if (Response.Shop != null) {
                        ShopData shop = new ShopData();
                        shop.ShopAddress1 = Response.Shop.Address1;
                        shop.ShopAddress2 = Response.Shop.Address2;
                        shop.VatRegNumber = Response.Shop.TaxRegistrationNumber;
                        shop.ShopCity = Response.Shop.Town;
                        // Appending an empty string turns ShopCode into text, and a null ShopCode
                        // becomes an empty string.
                        shop.ShopCode = Response.Shop.ShopCode + "";
                        // The country code arrives as text and is parsed only when it is
                        // non-empty. Text that is not an integer makes int.Parse throw
                        // FormatException, which the catch rethrows.
                        if (!string.IsNullOrEmpty(Response.Shop.ClientIdentification.ShopCountryCode)) {
                            shop.ShopCountryCode = int.Parse(Response.Shop.ClientIdentification.ShopCountryCode);
                        }
                        // ClientIdentification.Item is cast to ClientShopIdentificationType, so an
                        // item of another type throws InvalidCastException.
                        shop.DeskID = ((ClientShopIdentificationType)Response.Shop.ClientIdentification.Item).DeskID;
                        shop.ShopID = ((ClientShopIdentificationType)Response.Shop.ClientIdentification.Item).ShopID;
                        shop.ShopName1 = Response.Shop.Name1;
                        shop.ShopZip = Response.Shop.PostalCode;
                        CHEQUE_ANSWER.ShopI = shop;
                        CHEQUE_ANSWER.ShopInvoiceNumber = Response.ShopInvoiceNumber;
                    }

                    // Every tourist field, including the token and payment information below, is
                    // filled only when the reply has a Traveller. The nested checks leave the
                    // address, travel, passport, token and refund parts unset when their part of
                    // the reply is missing.
                    if (Response.Traveller != null) {
                        CHEQUE_ANSWER.TouristI = new TouristDetails();
                        CHEQUE_ANSWER.TouristI.DateOfBirth = Response.Traveller.DateOfBirth;
                        CHEQUE_ANSWER.TouristI.EmailAddress = Response.Traveller.Email;
                        CHEQUE_ANSWER.TouristI.FirstName = Response.Traveller.FirstName;
                        CHEQUE_ANSWER.TouristI.LastName = Response.Traveller.LastName;
                        if (Response.Traveller.Address != null) {
                            // Street fills both Address and Street.
                            CHEQUE_ANSWER.TouristI.Address = Response.Traveller.Address.Street;
                            CHEQUE_ANSWER.TouristI.Zip = Response.Traveller.Address.PostalCode;
                            CHEQUE_ANSWER.TouristI.City = Response.Traveller.Address.Town;
                            CHEQUE_ANSWER.TouristI.CountryName = Response.Traveller.Address.CountryName;
                            CHEQUE_ANSWER.TouristI.Street = Response.Traveller.Address.Street;
                            // As with the shop, an empty country code leaves CountryCode at its
                            // default, and a non-numeric one throws.
                            if (!string.IsNullOrEmpty(Response.Traveller.Address.CountryCode)) {
                                CHEQUE_ANSWER.TouristI.CountryCode = int.Parse(Response.Traveller.Address.CountryCode);
                            }
                        }
                        if (Response.Traveller.TravelDetails != null) {
                            CHEQUE_ANSWER.TouristI.ArrivalDate = Response.Traveller.TravelDetails.ArrivalDate;
                            CHEQUE_ANSWER.TouristI.DepartureDate = Response.Traveller.TravelDetails.DepartureDate;
                            if (!string.IsNullOrEmpty(Response.Traveller.TravelDetails.FinalDestinationCountryCode)) {
                                CHEQUE_ANSWER.TouristI.FinalDestinationCountryCode = int.Parse(Response.Traveller.TravelDetails.FinalDestinationCountryCode);
                            }
                            CHEQUE_ANSWER.TouristI.FinalDestinationCountryName = Response.Traveller.TravelDetails.FinalDestinationCountryName;
                        }
                        if (Response.Traveller.Passport != null) {
                            CHEQUE_ANSWER.TouristI.PassportIssuedBy = Response.Traveller.Passport.PassportCountryName;
                            CHEQUE_ANSWER.TouristI.PassportNumber = Response.Traveller.Passport.PassportNumber;
                            CHEQUE_ANSWER.TouristI.PassportNumISOCode = Response.Traveller.Passport.PassportCountryCode;
                            // The port of entry is read from TravelDetails inside the passport
                            // branch, so it is copied only when TravelDetails is present as well.
                            if (Response.Traveller.TravelDetails != null) {
                                CHEQUE_ANSWER.TouristI.PortOfEntry = Response.Traveller.TravelDetails.PortOfEntry;
                            }
                            // StatusOfResidence is read from the traveller but set only inside the
                            // passport branch, so it stays unset when the reply has no passport.
                            CHEQUE_ANSWER.TouristI.StatusOfResidence = Response.Traveller.StatusOfResidence;
                        }
                        // TravellerIdentifier sits on the reply itself, yet it is copied only
                        // within the Traveller branch, because TouristI exists only there.
                        if (Response.TravellerIdentifier != null) {
                            CHEQUE_ANSWER.TouristI.TokenI = new TravellerToken();
                            CHEQUE_ANSWER.TouristI.TokenI.TokenDisplayValue = Response.TravellerIdentifier.IdentifierDisplayValue;
                            CHEQUE_ANSWER.TouristI.TokenI.TokenLookupValue = Response.TravellerIdentifier.IdentifierLookupValue;
                        }
                        if (Response.Traveller.RefundTarget != null) {
                            PaymentInformation pInfo = new PaymentInformation();
                            // CashInStoreSpecified tells whether the CashInStore value was present
                            // in the reply. CashInStore is set to true only when the value was
                            // present and true; otherwise it keeps its default.
                            if (Response.Traveller.RefundTarget.CashInStoreSpecified && Response.Traveller.RefundTarget.CashInStore) {
                                pInfo.CashInStore = true;
                            }
                            // Bank account, bank cheque and credit card are tried in that order,
                            // and only the first one present is copied. The cash flag above is set
                            // independently of them.
                            if (Response.Traveller.RefundTarget.BankAccount != null) {
                                pInfo.BankTransfer = new BankTransfer();
                                pInfo.BankTransfer.AccountHolder = Response.Traveller.RefundTarget.BankAccount.AccountHolder;
                                pInfo.BankTransfer.AccountNumber = Response.Traveller.RefundTarget.BankAccount.AccountNumber;
                                pInfo.BankTransfer.BankAddress = Response.Traveller.RefundTarget.BankAccount.BankAddress;
                                pInfo.BankTransfer.BankCode = Response.Traveller.RefundTarget.BankAccount.BankCode;
                                pInfo.BankTransfer.BankName = Response.Traveller.RefundTarget.BankAccount.BankName;
                            } else if (Response.Traveller.RefundTarget.BankCheque != null) {
                                pInfo.BankCheque = new BankCheque();
                                // A bank cheque always uses the alternative address, which is
                                // filled from the reply's cheque address fields.
                                pInfo.BankCheque.UseAlternativeAddress = true;
                                pInfo.BankCheque.AlternativeAddressCity = Response.Traveller.RefundTarget.BankCheque.Town;
                                if (!string.IsNullOrEmpty(Response.Traveller.RefundTarget.BankCheque.CountryCode)) {
                                    pInfo.BankCheque.AlternativeAddressCountryCode = int.Parse(Response.Traveller.RefundTarget.BankCheque.CountryCode);
                                }
                                pInfo.BankCheque.AlternativeAddressStreet = Response.Traveller.RefundTarget.BankCheque.Street;
                                pInfo.BankCheque.AlternativeAddressZip = Response.Traveller.RefundTarget.BankCheque.PostalCode;
                                pInfo.BankCheque.Currency = Response.Traveller.RefundTarget.BankCheque.CurrencyCode;
                            } else if (Response.Traveller.RefundTarget.CreditCard != null) {
                                pInfo.CreditCard = new CreditCardInformation();
                                pInfo.CreditCard.CardholderName = Response.Traveller.RefundTarget.CreditCard.CardholderName;
                                // For a card, only the holder name and the masked display number
                                // are copied.
                                pInfo.CreditCard.CreditCardNumberMasked = Response.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;
                            }
                            CHEQUE_ANSWER.PaymentInfo = pInfo;
                        }
                    }

                    // Print variables are copied by index. When var is empty, the array is not
                    // allocated and the loop does not run, so print.var stays at its default.
                    if (Response.Print != null) {
                        Print print = new Print();
                        if (Response.Print.var.Length > 0) {
                            print.@var = new PrintVar[Response.Print.var.Length];
                        }
                        for (int i = 0; i < Response.Print.var.Length; i++) {
                            print.@var[i] = new PrintVar();
                            print.@var[i].Key = Response.Print.var[i].Key;
                            print.@var[i].Value = Response.Print.var[i].Value;
                        }
                        CHEQUE_ANSWER.Print = print;
                    }

                    return CHEQUE_ANSWER;

                } else return null;
            } catch (Exception e) {
                e.ToString();
                throw;
            }
        }

        /// <summary>
        /// Returns the issued cheque as a MIME object. The RenderedChequeType item is turned into a
        /// RenderedCheque by ReturnRenderedCheque and then wrapped by GetMimeObject; a missing or
        /// differently typed item gives null.
        /// </summary>
        public IMimeObject IssueRenderedCheque(IChequeRequest request) {
            try {
                currentMethod = MethodBase.GetCurrentMethod().Name;

                // Same request as IssueCheque except for the IssueRenderedCheque operation, and the
                // reply is returned as a MIME object rather than a cheque record.
                GRIPSMXRequestType requestType = BuildChequeRequest(request, OperationType.IssueRenderedCheque);
                requestString = GetRequestString(requestType);
                var responseXml = SendMessage(currentMethod);
                var response = ParseResponse(responseXml);

                if ((response != null) && (response.Message != null) && (response.Message.Item != null) && ((response.Message.Item) is RenderedChequeType)) {
                    // The is check above guarantees that this as cast yields a non-null value.
                    RenderedChequeType CHEQUE_ANSWER = response.Message.Item as RenderedChequeType;
                    RenderedCheque renderedCheque = ReturnRenderedCheque(CHEQUE_ANSWER);
                    return GetMimeObject(renderedCheque);
                } else return null;
            } catch (Exception e) {
                e.ToString();
                throw;
            }
        }


        /// <summary>
        /// Checks tourist eligibility on the same coordinator path as GetTransaction. The caller's
        /// request object is loaded into the header document unchanged, and the reply is
        /// deserialized as TouristEligibleData and cast to its interface.
        /// </summary>
        public ITouristEligibleData IsTouristEligible(TouristEligibilityRequest request) {
            try {
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlDoc = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                LoadCoordinatorObjects(request, xmlDoc);
                object RESPONSE = GetResponseObject(SendMessage(currentMethod), typeof(TouristEligibleData));

                // A null result is returned as null, while a result of another type throws
                // InvalidCastException and is rethrown.
                return (ITouristEligibleData)RESPONSE;
            } catch (Exception e) {
                e.ToString();
                throw;
            }
        }
    }
}
