using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using TalviTia.GripsNow.SocketClient.Utils;

namespace TalviTia.GripsNow.SocketClient
{
    /// <summary>
    /// Implementiert die Schnittstelle zwischen den Kassensoftware-Anbietern und
    /// den GRIPS NOW - Services im Rechenzentrum.
    /// </summary>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.SearchTransactionsRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GetTravellerRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.VoidChequeRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ConfirmChequeRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.IssueChequeRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.IssueRenderedChequeRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ReIssueConfirmedChequeRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ReIssueRenderedChequeRequestType"/>
    /// <seealso cref="TalviTia.GripsNow.Interfaces.IGripsNow"/>
    public partial class SClient1303 : IGripsNow
    {
        #region GRIPS Maxx V12.10.5 Constructors and Methods
        /// <summary>
        /// Construct a GRIPS Maxx 12.5 search transaction request object.
        /// </summary>
        /// <param name="request">Search transaction object.</param>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="BuildRequestMessage"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.TransactionResponseGroupType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType"/>
        private GRIPSMXRequestType BuildSearchTravellerRequest(ITransactionSearchItem request)
        {
            // Initialisation of top computtional tree elements.
            GRIPSMXRequestType searchTravellerRequest = BuildRequestMessage(OperationType.Search);
            searchTravellerRequest.Message.ItemElementName = ItemChoiceType1.SearchReq;
            SearchRequestType modelRequest = new SearchRequestType();

            // Check response groups.
            modelRequest.ResponseObject = Util.ToResponseGroupType(request.ResponseGroups[0]);
            // The Specified flags tell the XML serializer to emit value-type elements. Without
            // them the element is left out even when it is set.
            modelRequest.ResponseObjectSpecified = true;

            // Check issue dates.
            if (!request.FromIssueDate.Equals(DateTime.MinValue))
            {
                modelRequest.FromIssueDateTime = request.FromIssueDate;
                modelRequest.FromIssueDateTimeSpecified = true;
            } // end of if.
            // The upper bound follows the same rule: DateTime.MinValue leaves it out.
            if (!request.ToIssueDate.Equals(DateTime.MinValue))
            {
                modelRequest.ToIssueDateTime = request.ToIssueDate;
                modelRequest.ToIssueDateTimeSpecified = true;
            } // end of if.
            if (!string.IsNullOrEmpty(request.NumericDocIdentifier))
            {
                modelRequest.NumericDocIdentifier = request.NumericDocIdentifier;
            } // end of if.

            // Resolve shop client informations.
            ClientIdentificationType shopInfo = new ClientIdentificationType();
            // The country code is the only shop field that is mandatory here. A missing code stops
            // the build with an exception before anything is sent.
            if (ReferenceEquals(request.ShopInformationI.ShopCountryCode, null))
            {
                throw new Exception("Shop Country Code not found.");
            }
            shopInfo.ShopCountryCode = request.ShopInformationI.ShopCountryCode.ToString();
            ClientShopIdentificationType shopClient = new ClientShopIdentificationType();
            // ShopID and DeskID are sent only when they are positive. A value of zero or below
            // leaves the element out, and the server then does not filter on it.
            if (request.ShopInformationI.ShopID > 0)
            {
                shopClient.ShopID = request.ShopInformationI.ShopID;
                shopClient.ShopIDSpecified = true;
            } // end of if.
            if (request.ShopInformationI.DeskID > 0)
            {
                shopClient.DeskID = request.ShopInformationI.DeskID;
                shopClient.DeskIDSpecified = true;
            } // end of if.
            shopInfo.Item = shopClient;
            modelRequest.ShopInfo = shopInfo;

            // Set general search attributes.
            if (!ReferenceEquals(request.TouristTokenI, null))
            {
                TravellerIdentifierType touristToken = new TravellerIdentifierType();
                touristToken.IdentifierLookupValue = request.TouristTokenI.TokenLookupValue;
                touristToken.IdentifierMaskedValue = request.TouristTokenI.TokenMaskedValue;
                modelRequest.TravellerIdentifier = touristToken;
            } // end of if.
            if (!string.IsNullOrEmpty(request.TouristFirstName))
            {
                modelRequest.TravellerFirstName = request.TouristFirstName;
            } // end of if.
            if (!string.IsNullOrEmpty(request.TouristLastName))
            {
                modelRequest.TravellerLastName = request.TouristLastName;
            } // end of if.
            if (!string.IsNullOrEmpty(request.TouristPassportNumber))
            {
                modelRequest.TravellerPassportNumber = request.TouristPassportNumber;
            } // end of if.
            searchTravellerRequest.Message.Item = modelRequest;

            // Result.
            return searchTravellerRequest;
        } // end of BuildSearchTravellerRequest method.



        /// <summary>
        /// Build a GRIPS Maxx 12.5 get traveller request.
        /// </summary>
        /// <param name="request">Get traveller collection.</param>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="BuildRequestMessage"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerIdentificationRequestType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerIdentifierType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType"/>
        private GRIPSMXRequestType BuildGetTraveller(ITravellerRequest request)
        {
            // Initalisation of top computational tree.
            GRIPSMXRequestType getTravellerRequest = BuildRequestMessage(OperationType.GetTraveller);
            getTravellerRequest.Message.ItemElementName = ItemChoiceType1.TravellerReq;
            TravellerIdentificationRequestType travellerRequest = new TravellerIdentificationRequestType();

            // Resolve traveller identification information to attribute.
            TravellerIdentifierType travellerToken = new TravellerIdentifierType();
            travellerToken.IdentifierLookupValue = request.TravellerTokenI.TokenLookupValue;
            travellerToken.IdentifierMaskedValue = request.TravellerTokenI.TokenMaskedValue;
            travellerRequest.TravellerIdentifier = travellerToken;

            // Resolve shop information to attribute.
            ClientShopIdentificationType shopClient = new ClientShopIdentificationType
            {
                ShopIDSpecified = true,
                ShopID = request.ShopInfoI.ShopID,
                DeskIDSpecified = true,
                DeskID = request.ShopInfoI.DeskID
            }; // end of object initializer.
            ClientIdentificationType shopInfo = new ClientIdentificationType();
            shopInfo.Item = new object();
            shopInfo.Item = shopClient;
            travellerRequest.ShopInfo = shopInfo;

            // Result.
            getTravellerRequest.Message.Item = travellerRequest;
            return getTravellerRequest;
        } // end of BuildGetTraveller method.



        /// <summary>
        /// Build the GRIPS Maxx 12.5 void cheque request.
        /// </summary>
        /// <param name="request">Existing cheque to void.</param>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="BuildRequestMessage"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        private GRIPSMXRequestType BuildVoidCheque(IVoidRequest request)
        {
            // Initialisation of top computational tree.
            GRIPSMXRequestType voidChequeRequest = BuildRequestMessage(OperationType.VoidCheque);
            voidChequeRequest.Message.ItemElementName = ItemChoiceType1.VoidTFSFormReq;

            VoidRequestType voidRequest = new VoidRequestType();
            // Set numeric cheque identifier.
            voidRequest.NumericDocIdentifier = request.NumericDocIdentifier;
            // Set total gross amount.
            voidRequest.TotalGrossAmount = request.TotalGrossAmount;
            // Set client shop information.
            ClientIdentificationType shopInfo = new ClientIdentificationType();
            // No null check is made here. A missing ShopCountryCode throws a
            // NullReferenceException before the request is built.
            shopInfo.ShopCountryCode = request.ShopI.ShopCountryCode.ToString();
            ClientShopIdentificationType shopClient = new ClientShopIdentificationType();
            shopClient.ShopID = request.ShopI.ShopID;
            // Void and confirm requests always send ShopID and DeskID, including zero values.
            shopClient.ShopIDSpecified = true;
            shopClient.DeskID = request.ShopI.DeskID;
            shopClient.DeskIDSpecified = true;
            shopInfo.Item = shopClient;
            voidRequest.ShopInfo = shopInfo;
            // Load void request item to outer container.
            voidChequeRequest.Message.Item = voidRequest;

            // Result.
            return voidChequeRequest;
        } // end of VoidCheque method.



        /// <summary>
        /// Construct the confirm cheque request.
        /// </summary>
        /// <param name="request">Confirmation request.</param>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="BuildRequestMessage"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        private GRIPSMXRequestType BuildConfirmCheque(IConfirmationRequest request)
        {
            // Initialisation of top computational tree.
            GRIPSMXRequestType confirmChequeRequest;
            confirmChequeRequest = BuildRequestMessage(OperationType.ConfirmCheque);
            confirmChequeRequest.Message.ItemElementName = ItemChoiceType1.ConfirmTFSFormReq;

            // Set numeric cheque identifier.
            ConfirmationRequestType confirmationRequest = new ConfirmationRequestType();
            confirmationRequest.NumericDocIdentifier = request.NumericDocIdentifier;

            // Set client shop information.
            ClientIdentificationType shopInfo = new ClientIdentificationType();
            // As in the void request, the country code is taken as given. A null value throws
            // here.
            shopInfo.ShopCountryCode = request.ShopInformationI.ShopCountryCode.ToString();
            ClientShopIdentificationType shopClient = new ClientShopIdentificationType();
            shopClient.ShopID = request.ShopInformationI.ShopID;
            shopClient.ShopIDSpecified = true;
            shopClient.DeskID = request.ShopInformationI.DeskID;
            shopClient.DeskIDSpecified = true;
            shopInfo.Item = shopClient;
            confirmationRequest.ShopInfo = shopInfo;

            // Load confirmation request item to outer container.
            confirmChequeRequest.Message.Item = confirmationRequest;

            // Result.
            return confirmChequeRequest;
        } // end of ConfirmCheque method.



        /// <summary>
        /// Issue a rendered cheque and receive a PDF out of the GAdmin backend.
        /// </summary>
        /// <param name="request">Cheque issuing request.</param>
        /// <returns>Return a MIME encoded PDF object.</returns>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.UTIL.MIMEHelper"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.UTIL.FileHelper"/>
        public IMimeObject IssueRenderedCheque(IChequeRequest request)
        {
            currentMethod = "IssueRenderedCheque";

            // Initialisation of top computational tree.
            GRIPSMXRequestType renderedIssueChequeRequest = BuildChequeRequest(request, OperationType.IssueRenderedCheque);
            // BuildChequeRequest takes the operation as an argument, but the header operation is
            // set again here. This keeps the header tied to the rendered variant that this method
            // handles.
            renderedIssueChequeRequest.Header.Operation = OperationType.IssueRenderedCheque;

            try
            {
                connectSocket.RequestString = GetRequestString(renderedIssueChequeRequest);
                string response = connectSocket.SendMessage(currentMethod);
                GRIPSMXResponseType responseObject = ParseResponse(response);
                // Check if we got a rendered cheques.
                if (responseObject != null &&
                    responseObject.Message != null &&
                    responseObject.Message.Item != null &&
                    responseObject.Message.Item is RenderedChequeType)
                {
                    // Add cheques to issue cheque object.
                    RenderedChequeType renderedCheque = responseObject.Message.Item as RenderedChequeType;
                    // A reply that passes the error check but carries no RenderedChequeType gives
                    // null, not an exception. Callers must handle null.
                    return GetMimeObject(renderedCheque);
                } // end of if. 
                else
                {
                    return null;
                } // end of else.
            } // end of try
            catch (Exception ex)
            {
                ex.ToString();
                // A bare "throw" rethrows the exception with its original stack trace. The error
                // exception raised from a server error reply reaches the caller unchanged.
                throw;
            }
        } // end of IssueRenderedCheque method.



        /// <summary>
        /// Process a GMX 12.5 response to a message object.
        /// </summary>
        /// <param name="response">Response string.</param>
        /// <returns>Response message object.</returns>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXResponseType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ErrorMessageResponseType"/>
        private static GRIPSMXResponseType ParseResponse(string response)
        {
            // The reply string is deserialized into GRIPSMXResponseType. The "as" cast yields null
            // if the deserializer returns another type.
            GRIPSMXResponseType responseObject = SerializerHelper.Deserialize(response, typeof(GRIPSMXResponseType)) as GRIPSMXResponseType;
            // Any reply whose item is an ErrorMessageResponseType is turned into an exception with
            // the text "code - message". Callers therefore only ever see non-error replies. This
            // line reads Message.Item straight away, so the reply must contain a message item.
            if (responseObject.Message.Item.GetType() == typeof(ErrorMessageResponseType))
            {
                ErrorMessageResponseType errorIn = responseObject.Message.Item as ErrorMessageResponseType;
                throw new Exception(errorIn.ErrorCode + " - " + errorIn.Message);
            } // end of if.
            return responseObject;
        } // end of ParseResponse method.



        /// <summary>
        /// Check an incoming request traveller before issuing a cheque.
        /// </summary>
        /// <param name="request">Incoming check object.</param>
        /// <returns>Check result object.</returns>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.TouristEligibilityRequest"/>
        /// <seealso cref="System.Xml.XmlElement"/>
        /// <seealso cref="System.Xml.XmlDocument"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.Utils.SerializerHelper.Deserialize"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.Utils.SerializerHelper.Serialize"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.TouristEligibleData"/>
        public ITouristEligibleData IsTouristEligible(TouristEligibilityRequest request)
        {
            currentMethod = "IsTouristEligible";

            // Request tourist eligibility from the system.
            try
            {
                // This replaces the literal above with the reflected method name. The name becomes
                // the operation passed to SetXmlHeader and SendMessage, so renaming this method
                // changes what is sent.
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlRequest = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                // This request travels on the coordinator XML path, not as a GRIPSMXRequestType.
                // LoadCoordinatorObjects must fill the document created by SetXmlHeader before
                // SendMessage is called.
                connectSocket.LoadCoordinatorObjects(request, xmlRequest);

                // Fetch tourist eligibility data.
                object touristEligibility = GetResponseObject(connectSocket.SendMessage(currentMethod), typeof(TouristEligibleData));
                // The cast assumes that GetResponseObject returned a TouristEligibleData. Any
                // other object causes an InvalidCastException here.
                return (ITouristEligibleData)touristEligibility;
            }  // end of try
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            } // end of catch.
        } // end of IsTouristEligible method.



        /// <summary>
        /// Reissue a cheque using the XML binding.
        /// </summary>
        /// <param name="request">Reissue XML request.</param>
        /// <returns>Cheque object.</returns>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.IssueChequeRequestType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.ChequeResponseType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.PassportDataType"/>
        /// <seealso cref="SetTimeZone"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.ParametersModel"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.RefundDetails"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.ShopData"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.TouristDetails"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.TravellerToken"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.PaymentInformation"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.BankTransfer"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.BankCheque"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.CreditCardInformation"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.Print"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.PrintVar"/>
        public ICheque ReissueCheque(IReIssueRequest request)
        {
            currentMethod = "ReissueCheque";

            GRIPSMXRequestType reissueCheque = BuildReIssueChequeRequest(request);
            // ReissueCheque and ReissueRenderedCheque share BuildReIssueChequeRequest. The header
            // operation set here is the only thing that tells the server which of the two to run.
            reissueCheque.Header.Operation = OperationType.ReissueCheque;

            try
            {
                currentMethod = MethodBase.GetCurrentMethod().Name;
                connectSocket.RequestString = GetRequestString(reissueCheque);
                string response = connectSocket.SendMessage(currentMethod);
                GRIPSMXResponseType responseObject = ParseResponse(response);

                // Check if we got a cheques.
                if (responseObject != null &&
                    responseObject.Message != null &&
                    responseObject.Message.Item != null &&
                    responseObject.Message.Item is ChequeResponseType)
                {
                    // Add cheques to issue cheque object.
                    ChequeResponseType chequeResponse = responseObject.Message.Item as ChequeResponseType;
                    // Every section below is filled only when the reply carries it. Absent
                    // sections leave the matching Cheque properties at their defaults.
                    ICheque issuedCheque = new Cheque();

                    // Load purchase items if exists.
                    if (chequeResponse.PurchaseDetails != null)
                    {
                        List<DetailedAmounts> items = new List<DetailedAmounts>();
                        // Purchase items from all receipts are merged into one list. Example:
                        // receipts with 3 and 2 items give 5 DetailedAmounts entries in receipt
                        // order.
                        for (int pd = 0; pd < chequeResponse.PurchaseDetails.Length; pd++)
                        {
                            // Every purchase detail must have a PurchaseItems array. A null array
                            // throws a NullReferenceException.
                            for (int pi = 0; pi < chequeResponse.PurchaseDetails[pd].PurchaseItems.Length; pi++)
                            {
                                PurchaseItemType purchaseItem = chequeResponse.PurchaseDetails[pd].PurchaseItems[pi];
                                DetailedAmounts item = new DetailedAmounts();
                                item.GoodDescription = purchaseItem.GoodDescription;
                                item.GoodDetailDescription = purchaseItem.GoodDetailDescription;
                                // The reply carries no good id or luxury flag, so fixed values are
                                // used. Every item is marked refundable.
                                item.GoodID = 0;
                                item.GrossAmount = purchaseItem.GrossAmount;
                                item.IsLuxury = false;
                                item.Measure = purchaseItem.MeasurementUnit;
                                // Measure and MeasurementUnit both take the same source value.
                                item.MeasurementUnit = purchaseItem.MeasurementUnit;
                                item.NetAmount = purchaseItem.NetAmount;
                                item.ProductCode = purchaseItem.ProductCode;
                                item.Quantity = purchaseItem.Quantity;
                                // The receipt date and number come from the enclosing purchase
                                // detail, so every item of one receipt repeats them.
                                item.ReceiptDate = chequeResponse.PurchaseDetails[pd].ReceiptDateTime;
                                item.ReceiptNumber = chequeResponse.PurchaseDetails[pd].ReceiptNumber;
                                item.Refundable = true;
                                item.UnitGrossAmount = purchaseItem.UnitGrossAmount;
                                item.UnitNetAmount = purchaseItem.UnitNetAmount;
                                item.UnitQuantity = purchaseItem.UnitQuantity;
                                item.UnitVATAmount = purchaseItem.UnitVATAmount;
                                item.VATAmount = purchaseItem.VATAmount;
                                item.VATRate = purchaseItem.VATRate;
                                items.Add(item);
                            } // end of for.
                        } // end of for,
                        issuedCheque.Amounts = items.ToArray();
                    } // end of if.

                    // Set custom parameters if exists.
                    if (chequeResponse.CustomParameters != null)
                    {
                        // CustomParameters must contain a cp array when it is present. Keys and
                        // values are copied one to one, in order.
                        int custParamsCount = chequeResponse.CustomParameters.cp.Length;
                        ExtInfo[] Info = new ExtInfo[custParamsCount];
                        for (int i = 0; i < chequeResponse.CustomParameters.cp.Length; i++)
                        {
                            Info[i] = new ExtInfo();
                            Info[i].Key = chequeResponse.CustomParameters.cp[i].Key;
                            Info[i].Value = chequeResponse.CustomParameters.cp[i].Value;
                        }
                        issuedCheque.CustomParameters = Info;
                    }
                    issuedCheque.DocIdentifierDelimitedCode = chequeResponse.DelimitedDocIdentifier;
                    issuedCheque.DocIdentifierNumericCode = chequeResponse.NumericDocIdentifier;
                    issuedCheque.FreeText = chequeResponse.FreeText;
                    issuedCheque.TransactionType = chequeResponse.TransactionType.ToString();
                    issuedCheque.IssueDate = chequeResponse.IssueDateTime;
                    issuedCheque.TourGuideNumber = chequeResponse.TourGuideNumber;

                    // Prepare totals.
                    RefundDetails totals = new RefundDetails();
                    // TotalAmounts is read without a null check. Only its VATOffAmounts and
                    // AmountsPerVATRateList parts are optional.
                    totals.AdminCharge = chequeResponse.TotalAmounts.AdminCharge;
                    if (chequeResponse.TotalAmounts.VATOffAmounts != null)
                    {
                        totals.TotalDebitAmount = chequeResponse.TotalAmounts.VATOffAmounts.DebitAmount;
                    } // end of if.
                    if (chequeResponse.TotalAmounts.AmountsPerVATRateList != null)
                    {
                        // Prepare segment arrays.
                        int refundCount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length;
                        // One RefundPerVATRate is created for each VAT rate in the reply, at the
                        // same index.
                        IRefundPerVATRate[] refundsPerVAT = new IRefundPerVATRate[refundCount];

                        // Load data for refunds per VAT rate.
                        for (int i = 0; i < refundCount; i++)
                        {
                            refundsPerVAT[i] = new RefundPerVATRate();
                            refundsPerVAT[i].GrossAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].GrossAmount;
                            refundsPerVAT[i].NetAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].NetAmount;
                            refundsPerVAT[i].RefundAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].RefundAmount;
                            refundsPerVAT[i].VATAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATAmount;
                            refundsPerVAT[i].VatRate = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATRate;
                        } // end of for.

                        // Load refund per VAT into totals.
                        totals.RefundPerVATI = refundsPerVAT;
                    } // end of if.
                    // Load other totals.
                    totals.TotalFeeAmount = chequeResponse.TotalAmounts.ServiceFee;
                    totals.TotalGrossAmount = chequeResponse.TotalAmounts.GrossAmount;
                    totals.TotalNetAmount = chequeResponse.TotalAmounts.NetAmount;
                    totals.TotalRefundAmount = chequeResponse.TotalAmounts.RefundAmount;
                    totals.TotalVATAmount = chequeResponse.TotalAmounts.VATAmount;

                    totals.TotalETAmount = chequeResponse.TotalAmounts.ETAmount;
                    totals.TotalICTAmount = chequeResponse.TotalAmounts.ICTAmount;
                    totals.TotalTaxAmount = chequeResponse.TotalAmounts.TaxAmount;

                    issuedCheque.RefundI = totals;

                    // Load shop parameters.
                    if (chequeResponse.Shop != null)
                    {
                        ShopData shop = new ShopData();
                        shop.ShopAddress1 = chequeResponse.Shop.Address1;
                        shop.ShopAddress2 = chequeResponse.Shop.Address2;
                        shop.ShopCity = chequeResponse.Shop.Town;
                        // string.Concat with a single argument turns a null shop code into an
                        // empty string.
                        shop.ShopCode = string.Concat(chequeResponse.Shop.ShopCode);
                        if (!string.IsNullOrEmpty(chequeResponse.Shop.ClientIdentification.ShopCountryCode))
                        {
                            // int.Parse throws a FormatException on a non-numeric country code.
                            // Only null and empty are skipped.
                            shop.ShopCountryCode = int.Parse(chequeResponse.Shop.ClientIdentification.ShopCountryCode);
                        } // end of if.

                        // The client identification item must be a ClientShopIdentificationType.
                        // Any other item type throws an InvalidCastException here.
                        shop.DeskID = ((ClientShopIdentificationType)chequeResponse.Shop.ClientIdentification.Item).DeskID;
                        shop.ShopID = ((ClientShopIdentificationType)chequeResponse.Shop.ClientIdentification.Item).ShopID;

                        shop.ShopName1 = chequeResponse.Shop.Name1;
                        shop.ShopName2 = chequeResponse.Shop.Name2;
                        shop.ShopZip = chequeResponse.Shop.PostalCode;
                        shop.VatRegNumber = chequeResponse.Shop.TaxRegistrationNumber;

                        // The shop invoice number is copied only when a Shop block is present.
                        issuedCheque.ShopInvoiceNumber = chequeResponse.ShopInvoiceNumber;
                        issuedCheque.ShopI = shop;
                    } // end of if.

                    // Load traveller parameters.
                    if (chequeResponse.Traveller != null)
                    {
                        TouristDetails tourist = new TouristDetails();
                        tourist.DateOfBirth = chequeResponse.Traveller.DateOfBirth;
                        tourist.EmailAddress = chequeResponse.Traveller.Email;
                        tourist.FirstName = chequeResponse.Traveller.FirstName;
                        tourist.LastName = chequeResponse.Traveller.LastName;
                        if (chequeResponse.Traveller.Address != null)
                        {
                            tourist.Address = chequeResponse.Traveller.Address.Street;
                            tourist.Zip = chequeResponse.Traveller.Address.PostalCode;
                            tourist.City = chequeResponse.Traveller.Address.Town;
                            tourist.CountryName = chequeResponse.Traveller.Address.CountryName;
                            tourist.Street = chequeResponse.Traveller.Address.Street;
                            if (!string.IsNullOrEmpty(chequeResponse.Traveller.Address.CountryCode))
                            {
                                // The traveller country code must be numeric when it is present,
                                // or int.Parse throws.
                                tourist.CountryCode = int.Parse(chequeResponse.Traveller.Address.CountryCode);
                            } // end of if.
                        } // end of if.

                        if (chequeResponse.Traveller.TravelDetails != null)
                        {
                            tourist.ArrivalDate = chequeResponse.Traveller.TravelDetails.ArrivalDate;
                            tourist.DepartureDate = chequeResponse.Traveller.TravelDetails.DepartureDate;
                            if (!string.IsNullOrEmpty(chequeResponse.Traveller.TravelDetails.FinalDestinationCountryCode))
                            {
                                tourist.FinalDestinationCountryCode = int.Parse(chequeResponse.Traveller.TravelDetails.FinalDestinationCountryCode);
                            } // end of if.
                            tourist.FinalDestinationCountryName = chequeResponse.Traveller.TravelDetails.FinalDestinationCountryName;
                        } // end of if.

                        if (chequeResponse.Traveller.Passport != null)
                        {
                            tourist.PassportIssuedBy = chequeResponse.Traveller.Passport.PassportCountryName;
                            tourist.PassportNumber = chequeResponse.Traveller.Passport.PassportNumber;
                            tourist.PassportNumISOCode = chequeResponse.Traveller.Passport.PassportCountryCode;

                            // Port of entry.
                            if (chequeResponse.Traveller.TravelDetails != null)
                            {
                                tourist.PortOfEntry = chequeResponse.Traveller.TravelDetails.PortOfEntry;
                            } // end of if.
                            tourist.StatusOfResidence = chequeResponse.Traveller.StatusOfResidence;
                        } // end of if.

                        // Set token.
                        if (chequeResponse.TravellerIdentifier != null)
                        {
                            tourist.TokenI = new TravellerToken();
                            tourist.TokenI.TokenDisplayValue = chequeResponse.TravellerIdentifier.IdentifierDisplayValue;
                            tourist.TokenI.TokenLookupValue = chequeResponse.TravellerIdentifier.IdentifierLookupValue;
                        } // end of if.
                        issuedCheque.TouristI = tourist;

                        // Rebuild payment information.
                        if (chequeResponse.Traveller.RefundTarget != null)
                        {
                            PaymentInformation paymentInfo = new PaymentInformation();
                            // CashInStore is set only when the flag is both specified and true. It
                            // can coexist with one of the targets below.
                            if (chequeResponse.Traveller.RefundTarget.CashInStoreSpecified &&
                                chequeResponse.Traveller.RefundTarget.CashInStore)
                            {
                                paymentInfo.CashInStore = true;
                            } // end of if.

                            // Check if bank transfer.
                            if (chequeResponse.Traveller.RefundTarget.BankAccount != null)
                            {
                                BankTransfer bankTransfer = new BankTransfer();
                                bankTransfer.AccountHolder = chequeResponse.Traveller.RefundTarget.BankAccount.AccountHolder;
                                bankTransfer.AccountNumber = chequeResponse.Traveller.RefundTarget.BankAccount.AccountNumber;
                                bankTransfer.BankAddress = chequeResponse.Traveller.RefundTarget.BankAccount.BankAddress;
                                bankTransfer.BankCode = chequeResponse.Traveller.RefundTarget.BankAccount.BankCode;
                                bankTransfer.BankName = chequeResponse.Traveller.RefundTarget.BankAccount.BankName;
                                paymentInfo.BankTransfer = bankTransfer;
                            } // end of if. 
                            else if (chequeResponse.Traveller.RefundTarget.BankCheque != null)
                            {
                                BankCheque bankCheque = new BankCheque();
                                // A bank cheque from the reply is always treated as going to an
                                // alternative address.
                                bankCheque.UseAlternativeAddress = true;
                                bankCheque.AlternativeAddressCity = chequeResponse.Traveller.RefundTarget.BankCheque.Town;
                                if (!string.IsNullOrEmpty(chequeResponse.Traveller.RefundTarget.BankCheque.CountryCode))
                                {
                                    bankCheque.AlternativeAddressCountryCode = int.Parse(chequeResponse.Traveller.RefundTarget.BankCheque.CountryCode);
                                } // end of if.
                                bankCheque.AlternativeAddressStreet = chequeResponse.Traveller.RefundTarget.BankCheque.Street;
                                bankCheque.AlternativeAddressZip = chequeResponse.Traveller.RefundTarget.BankCheque.PostalCode;
                                bankCheque.Currency = chequeResponse.Traveller.RefundTarget.BankCheque.CurrencyCode;
                                paymentInfo.BankCheque = bankCheque;
                            } // end of else if.
                            else if (chequeResponse.Traveller.RefundTarget.CreditCard != null)
                            {
                                CreditCardInformation creditCard = new CreditCardInformation();
                                creditCard.CardholderName = chequeResponse.Traveller.RefundTarget.CreditCard.CardholderName;
                                // Only the display form of the card number is carried over, into
                                // CreditCardNumberMasked.
                                creditCard.CreditCardNumberMasked = chequeResponse.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;
                                paymentInfo.CreditCard = creditCard;
                            } // end of else if.

                            // Load payment information to issued cheque.
                            issuedCheque.PaymentInfo = paymentInfo;
                        } // end of if.
                    } // end of if.

                    // Convert XML print block into print block (copy method).
                    if (chequeResponse.Print != null)
                    {
                        // load xml print vars to print block.
                        Print prtBlck = new Print();
                        // An empty var array leaves prtBlck.var null, and the loop below then does
                        // not run.
                        if (chequeResponse.Print.var.Length > 0)
                        {
                            prtBlck.var = new PrintVar[chequeResponse.Print.var.Length];
                        } // end of if.
                        for (int i = 0; i < chequeResponse.Print.var.Length; i++)
                        {
                            prtBlck.var[i] = new PrintVar();
                            prtBlck.var[i].Key = chequeResponse.Print.var[i].Key;
                            prtBlck.var[i].Value = chequeResponse.Print.var[i].Value;
                        } // end of for.

                        // Return Iprint.
                        issuedCheque.Print = prtBlck;
                    } // end of if.
                    // Attach issued cheque to return object.
                    return issuedCheque;
                } // end of if.
                return null;
            } // end of try
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        } // end of ReissueCheque method.



        /// <summary>
        /// Reissue a rendered cheque and receive a PDF out of the GAdmin backend.
        /// </summary>
        /// <param name="request">Reissue cheque request.</param>
        /// <returns>Return a MIME encoded PDF object.</returns>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.UTIL.MIMEHelper"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        /// <seealso cref="ReissueCheque"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.UTIL.FileHelper"/>
        public IMimeObject ReissueRenderedCheque(IReIssueRequest request)
        {
            currentMethod = "ReissueRenderedCheque";

            // Create reissue for rendered cheque.
            GRIPSMXRequestType renderReIssueCheque = BuildReIssueChequeRequest(request);
            // This differs from ReissueCheque only in this operation value. The server then
            // returns a RenderedChequeType instead of a ChequeResponseType.
            renderReIssueCheque.Header.Operation = OperationType.ReissueRenderedCheque;

            try
            {
                connectSocket.RequestString = GetRequestString(renderReIssueCheque);
                string response = connectSocket.SendMessage(currentMethod);
                GRIPSMXResponseType responseObject = ParseResponse(response);
                // Check if we got a rendered cheques.
                if (responseObject != null &&
                    responseObject.Message != null &&
                    responseObject.Message.Item != null &&
                    responseObject.Message.Item is RenderedChequeType)
                {
                    // Add cheques to issue cheque object.
                    RenderedChequeType renderedCheque = responseObject.Message.Item as RenderedChequeType;
                    return GetMimeObject(renderedCheque);
                } // end of if. 
                else
                {
                    return null;
                } // end of else.
            } // end of try
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        } // end of ReissueRenderedCheque method.



        /// <summary>
        /// Search transactions tru XML request binding.
        /// </summary>
        /// <param name="request">Transaction search request.</param>
        /// <returns>Match result.</returns>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.TransactionSearchParameters"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.TransactionSearchResultType"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.TransactionSearchResult"/>
        public ITransactionSearchResult SearchTransactions(ITransactionSearchParameters request)
        {
            currentMethod = "SearchTransactions";

            // Create response from request and partner credentials.
            try
            {
                // As in IsTouristEligible, the reflected method name is the operation name sent to
                // the server, so this method must keep its name.
                currentMethod = MethodBase.GetCurrentMethod().Name;
                XmlDocument xmlRequest = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                connectSocket.LoadCoordinatorObjects(request, xmlRequest);

                // Fetch transaction search result data.
                object transactions = GetResponseObject(connectSocket.SendMessage(currentMethod), typeof(TransactionSearchResult));
                return (ITransactionSearchResult)transactions;
            }  // end of try
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            } // end of catch.
        } // end of SearchTransactions.



        /// <summary>
        /// Get a traveller related to a defined identity toke.
        /// </summary>
        /// <param name="request">Traveller identity token request.</param>
        /// <returns>Traveller object.</returns>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.UTIL.HelperLib"/>
        /// <seealso cref="BuildGetTraveller"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXResponseType"/>
        /// <seealso cref="TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerResponseType"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.TouristDetails"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.Enums.TouristDetailsModel"/>
        /// <seealso cref="TalviTia.GripsNow.Interfaces.Enums.ParamModel"/>
        public ITouristDetails GetTraveller(ITravellerRequest request)
        {
            currentMethod = "GetTraveller";
            string originalLookupValue = request.TravellerTokenI.TokenLookupValue;
            // Remove token type prefixes when neccessary.
            try
            {
                switch (request.TravellerTokenI.TokenType)
                {
                    case "C": // Credit card.
                    case "I": // IdentificationCard.
                    case "G": // Guide.
                    case "O": // Other.
                    case "B": // BankAccount.
                        // The lookup value carries a two-character type prefix for these token
                        // types, and the server expects it without that prefix. Substring(2)
                        // throws ArgumentOutOfRangeException when the value is shorter than two
                        // characters. The caller's token value is restored before this method
                        // returns.
                        request.TravellerTokenI.TokenLookupValue = request.TravellerTokenI.TokenLookupValue.Substring(2);
                        break;
                    case "M": // Masked Credit card.
                        // For a masked credit card, the display value is sent as the lookup value.
                        // Token types not listed in this switch are sent unchanged.
                        request.TravellerTokenI.TokenLookupValue = request.TravellerTokenI.TokenDisplayValue;
                        break;
                } // emd of switch.

                // Build and send request to server.
                GRIPSMXRequestType getTravellerRequest = BuildGetTraveller(request);
                connectSocket.RequestString = GetRequestString(getTravellerRequest);
                string response = connectSocket.SendMessage(currentMethod);

                // Response.
                GRIPSMXResponseType responseObject = ParseResponse(response);

                // Test if we got a traveller response.
                if (responseObject != null &&
                    responseObject.Message != null &&
                    responseObject.Message.Item != null &&
                    responseObject.Message.Item is TravellerResponseType)
                {
                    // Process traveller response.
                    TravellerResponseType travlrResp = responseObject.Message.Item as TravellerResponseType;
                    ITouristDetails traveller = new TouristDetails();
                    // TravelDetails, Address and Passport are read without null checks. A
                    // traveller reply without any one of them throws a NullReferenceException.
                    traveller.ArrivalDate = travlrResp.TravelDetails.ArrivalDate;
                    traveller.City = travlrResp.Address.Town;
                    if (!string.IsNullOrEmpty(travlrResp.Address.CountryCode))
                    {
                        // The country codes here must be numeric, or int.Parse throws. Null and
                        // empty are skipped.
                        traveller.CountryCode = int.Parse(travlrResp.Address.CountryCode);
                    } // end of if.
                    traveller.CountryName = travlrResp.Address.CountryName;
                    traveller.DateOfBirth = travlrResp.DateOfBirth;
                    traveller.DepartureDate = travlrResp.TravelDetails.DepartureDate;
                    traveller.EmailAddress = travlrResp.Email;
                    if (!string.IsNullOrEmpty(travlrResp.TravelDetails.FinalDestinationCountryCode))
                    {
                        traveller.FinalDestinationCountryCode = int.Parse(travlrResp.TravelDetails.FinalDestinationCountryCode);
                    } // end of if.
                    traveller.FinalDestinationCountryName = travlrResp.TravelDetails.FinalDestinationCountryName;
                    traveller.FirstName = travlrResp.FirstName;
                    traveller.LastName = travlrResp.LastName;
                    traveller.PassportNumber = travlrResp.Passport.PassportNumber;
                    // Here PassportIssuedBy receives the passport country code, whereas
                    // ReissueCheque fills it with the country name.
                    traveller.PassportIssuedBy = travlrResp.Passport.PassportCountryCode;
                    traveller.PassportNumISOCode = travlrResp.Passport.PassportCountryCode;
                    traveller.PortOfEntry = travlrResp.TravelDetails.PortOfEntry;
                    traveller.StatusOfResidence = travlrResp.StatusOfResidence;
                    traveller.Street = travlrResp.Address.Street;
                    traveller.Zip = travlrResp.Address.PostalCode;
                    // Return traveller.
                    return traveller;
                } // end of if.
                // A reply that is not a TravellerResponseType gives null, not an exception.
                return null;
            } // end of try
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            } // end of catch.
            finally
            {
                request.TravellerTokenI.TokenLookupValue = originalLookupValue;
            } // end of finally.
        } // end of GetTraveller method.
        #endregion // GRIPS Maxx V12.10.5 Constructors and Methods
    } // end of SClient1303 class definition.
} // end of SocketClient namespace definition.
