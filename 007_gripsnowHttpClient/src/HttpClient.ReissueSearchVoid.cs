/*
 * Implements the cheque reissue, rendered-cheque reissue, transaction search, traveller lookup,
 * Search1205 and void operations of the GripsNow client, plus two XML helpers. Five of the
 * operations run the same path: set the shared currentMethod field, build a GRIPSMXRequestType,
 * serialize it into the shared requestString field, call SendMessage with the method name, run
 * ParseResponse, and then map the typed response item onto interface data objects. Those five
 * return null when the response, its Message or its Item is missing, or when the Item is some
 * other type. SearchTransactions takes a different path: it builds an XmlDocument request and
 * deserializes the reply through GetResponseObject, which throws ApplicationException when the
 * reply holds an Error element. LoadDetailedAmounts serializes a request object into the Message
 * node of such a document and stores the result in requestString.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Xml.Serialization;

using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient.Utils;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using TalviTia.GripsNow.SocketClient.Domain;
using System.Collections.Generic;
using TalviTia.GripsNow.SocketClient;




namespace gripsnow_HttpClient
{
    public partial class HttpClient : IGripsNow
    {
        #region reissue cheque

        /// <summary>
        /// Reissues a cheque for an existing transaction
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public TalviTia.GripsNow.Interfaces.Data.ICheque ReissueCheque(TalviTia.GripsNow.Interfaces.Data.IReIssueRequest request)
        {
            // Every public operation in this file wraps its work in the same try/catch, and the
            // catch rethrows with a bare throw, so callers receive the original exception with its
            // stack trace intact.
            try
            {
                // Reflection yields "ReissueCheque" here, and SendMessage is later called with
                // that name.
                currentMethod = MethodBase.GetCurrentMethod().Name;

                // The cheque is created up front but is returned only when the response item is a
                // ChequeResponseType. On every other path the method returns null.
                ICheque chequeToReturn = new Cheque();

                // ReissueRenderedCheque uses this same builder and then changes the header
                // operation, so any change to BuildReIssueChequeRequest affects both calls.
                GRIPSMXRequestType reissueChequeRequest = BuildReIssueChequeRequest(request);
                // requestString must be assigned before SendMessage runs. The send call itself is
                // given only the method name.
                requestString = GetRequestString(reissueChequeRequest);

                string responseMsg = SendMessage(currentMethod);

                GRIPSMXResponseType response = ParseResponse(responseMsg);

                // If any level of the chain is null, the method skips all mapping and falls
                // through to return null.
                if (response != null && response.Message != null && response.Message.Item != null)
                {
                    if (response.Message.Item is ChequeResponseType)
                    {
                        ChequeResponseType chequeResponse = response.Message.Item as ChequeResponseType;

                        //Load Amounts
                        if (chequeResponse.PurchaseDetails != null)
                        {
                            // Every purchase item in every PurchaseDetails entry becomes one
                            // DetailedAmounts entry. For example, two receipts holding three and
                            // two items give five entries, and each entry carries its own
                            // receipt's date and number.
                            List<DetailedAmounts> list = new List<DetailedAmounts>();

                            for (int i = 0; i < chequeResponse.PurchaseDetails.Length; i++)
                            {
                                // PurchaseItems is read without a null check, so every
                                // PurchaseDetails entry must carry a non-null PurchaseItems array.
                                for (int j = 0; j < chequeResponse.PurchaseDetails[i].PurchaseItems.Length; j++)
                                {
                                    PurchaseItemType pi = chequeResponse.PurchaseDetails[i].PurchaseItems[j];

                                    DetailedAmounts detailedAmount = new DetailedAmounts();
                                    detailedAmount.GoodDescription = pi.GoodDescription;
                                    detailedAmount.GoodDetailDescription = pi.GoodDetailDescription;
                                    // GoodID, IsLuxury and Refundable are fixed constants here (0,
                                    // false and true) and are not read from the response.
                                    detailedAmount.GoodID = 0;
                                    detailedAmount.GrossAmount = pi.GrossAmount;
                                    detailedAmount.IsLuxury = false;
                                    // Measure and MeasurementUnit both receive the response's
                                    // MeasurementUnit.
                                    detailedAmount.Measure = pi.MeasurementUnit;
                                    detailedAmount.MeasurementUnit = pi.MeasurementUnit;
                                    detailedAmount.NetAmount = pi.NetAmount;
                                    detailedAmount.ProductCode = pi.ProductCode;
                                    detailedAmount.Quantity = pi.Quantity;
                                    detailedAmount.ReceiptDate = chequeResponse.PurchaseDetails[i].ReceiptDateTime;
                                    detailedAmount.ReceiptNumber = chequeResponse.PurchaseDetails[i].ReceiptNumber;
                                    detailedAmount.Refundable = true;
                                    detailedAmount.UnitGrossAmount = pi.UnitGrossAmount;
                                    detailedAmount.UnitNetAmount = pi.UnitNetAmount;
                                    detailedAmount.UnitQuantity = pi.UnitQuantity;
                                    detailedAmount.UnitVATAmount = pi.UnitVATAmount;
                                    detailedAmount.VATAmount = pi.VATAmount;
                                    detailedAmount.VATRate = pi.VATRate;

                                    list.Add(detailedAmount);
                                }
                            }
                            // Amounts stays unset when PurchaseDetails is null. When
                            // PurchaseDetails is present but empty, Amounts becomes an empty
                            // array.
                            chequeToReturn.Amounts = list.ToArray();
                        }

                        //Load CustomParameters
                        if (chequeResponse.CustomParameters != null)
                        {
                            // The cp array is read directly, so CustomParameters must hold a
                            // non-null cp array. Keys and values are copied in the same order.
                            int total = chequeResponse.CustomParameters.cp.Length;
                            ExtInfo[] parms = new ExtInfo[total];

                            for (int i = 0; i < total; i++)
                            {
                                parms[i] = new ExtInfo();
                                parms[i].Key = chequeResponse.CustomParameters.cp[i].Key;
                                parms[i].Value = chequeResponse.CustomParameters.cp[i].Value;
                            }
                            chequeToReturn.CustomParameters = parms;
                        }

                        //Load Doc..., Freetext, Trans..., Issue..., Tour...
                        chequeToReturn.DocIdentifierDelimitedCode = chequeResponse.DelimitedDocIdentifier;
                        // The delimited and numeric document identifiers are copied unchanged.
                        chequeToReturn.DocIdentifierNumericCode = chequeResponse.NumericDocIdentifier;
                        chequeToReturn.FreeText = chequeResponse.FreeText;
                        // TransactionType becomes the text produced by ToString on the response
                        // value, not a number.
                        chequeToReturn.TransactionType = chequeResponse.TransactionType.ToString();
                        chequeToReturn.IssueDate = chequeResponse.IssueDateTime;
                        chequeToReturn.TourGuideNumber = chequeResponse.TourGuideNumber;

                        //Load Refund Details
                        RefundDetails refund = new RefundDetails();
                        // TotalAmounts is dereferenced without a null check, so every cheque
                        // response must include it.
                        refund.AdminCharge = chequeResponse.TotalAmounts.AdminCharge;

                        // TotalDebitAmount is filled only when VATOffAmounts is present. Otherwise
                        // it keeps the RefundDetails default.
                        if (chequeResponse.TotalAmounts.VATOffAmounts != null)
                            refund.TotalDebitAmount = chequeResponse.TotalAmounts.VATOffAmounts.DebitAmount;

                        if (chequeResponse.TotalAmounts.AmountsPerVATRateList != null)
                        {
                            // Each per-VAT-rate row maps to one RefundPerVATRate at the same
                            // index. Three rates in the response give a three-element array.
                            int totalAmounts = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length;
                            IRefundPerVATRate[] refundPerVATItems = new IRefundPerVATRate[totalAmounts];

                            for (int e = 0; e < totalAmounts; e++)
                            {
                                refundPerVATItems[e] = new RefundPerVATRate();
                                refundPerVATItems[e].GrossAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[e].GrossAmount;
                                refundPerVATItems[e].NetAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[e].NetAmount;
                                refundPerVATItems[e].RefundAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[e].RefundAmount;
                                refundPerVATItems[e].VATAmount = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[e].VATAmount;
                                refundPerVATItems[e].VatRate = chequeResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[e].VATRate;
                            }

                            refund.RefundPerVATI = refundPerVATItems;
                        }

                        // ServiceFee becomes TotalFeeAmount. The remaining totals copy across
                        // under matching names.
                        refund.TotalFeeAmount = chequeResponse.TotalAmounts.ServiceFee;
                        refund.TotalGrossAmount = chequeResponse.TotalAmounts.GrossAmount;
                        refund.TotalNetAmount = chequeResponse.TotalAmounts.NetAmount;
                        refund.TotalRefundAmount = chequeResponse.TotalAmounts.RefundAmount;
                        refund.TotalVATAmount = chequeResponse.TotalAmounts.VATAmount;
                        refund.TotalETAmount = chequeResponse.TotalAmounts.ETAmount;
                        refund.TotalICTAmount = chequeResponse.TotalAmounts.ICTAmount;
                        refund.TotalTaxAmount = chequeResponse.TotalAmounts.TaxAmount;

                        // RefundI is always assigned for a cheque response, unlike the shop,
                        // tourist and print sections, which depend on their source being present.
                        chequeToReturn.RefundI = refund;

                        //Load Shop Details
                        if (chequeResponse.Shop != null)
                        {
                            // Shop details, including ShopInvoiceNumber, are filled only when the
                            // response carries a Shop. Without one, both stay unset on the cheque.
                            ShopData shopData = new ShopData();
                            shopData.ShopAddress1 = chequeResponse.Shop.Address1;
                            shopData.ShopAddress2 = chequeResponse.Shop.Address2;
                            shopData.ShopCity = chequeResponse.Shop.Town;
                            // Concatenating with an empty string turns ShopCode into its text
                            // form.
                            shopData.ShopCode = chequeResponse.Shop.ShopCode + "";
                            
                            // int.Parse throws FormatException for non-numeric text. An empty or
                            // null country code leaves ShopCountryCode at its default.
                            if (!String.IsNullOrEmpty(chequeResponse.Shop.ClientIdentification.ShopCountryCode))
                                shopData.ShopCountryCode = int.Parse(chequeResponse.Shop.ClientIdentification.ShopCountryCode);

                            // ClientIdentification.Item is cast directly, so an Item of any other
                            // type throws InvalidCastException, and a null ClientIdentification
                            // fails on the line above.
                            shopData.DeskID = ((ClientShopIdentificationType)chequeResponse.Shop.ClientIdentification.Item).DeskID;
                            shopData.ShopID = ((ClientShopIdentificationType)chequeResponse.Shop.ClientIdentification.Item).ShopID;

                            shopData.ShopName1 = chequeResponse.Shop.Name1;
                            shopData.ShopName2 = chequeResponse.Shop.Name2;
                            shopData.ShopZip = chequeResponse.Shop.PostalCode;

                            shopData.VatRegNumber = chequeResponse.Shop.TaxRegistrationNumber;

                            chequeToReturn.ShopInvoiceNumber = chequeResponse.ShopInvoiceNumber;
                            chequeToReturn.ShopI = shopData;
                        }

                        //Load Tourist Details
                        if (chequeResponse.Traveller != null)
                        {
                            // This object is assigned to TouristI only when Traveller is present.
                            // The traveller identifier and the payment data below are also read
                            // only inside this branch.
                            TouristDetails touristDetails = new TouristDetails();

                            // Traveller.DateOfBirth is a plain DateTime, so the nullable result
                            // always has a value.
                            touristDetails.DateOfBirth = new DateTime?(chequeResponse.Traveller.DateOfBirth);
                            touristDetails.EmailAddress = chequeResponse.Traveller.Email;
                            touristDetails.FirstName = chequeResponse.Traveller.FirstName;
                            touristDetails.LastName = chequeResponse.Traveller.LastName;

                            // Address fields are copied only when an Address is present. Both
                            // Address and Street receive the same street value.
                            if (chequeResponse.Traveller.Address != null)
                            {
                                touristDetails.Address = chequeResponse.Traveller.Address.Street;
                                touristDetails.Zip = chequeResponse.Traveller.Address.PostalCode;
                                touristDetails.City = chequeResponse.Traveller.Address.Town;
                                touristDetails.CountryName = chequeResponse.Traveller.Address.CountryName;
                                touristDetails.Street = chequeResponse.Traveller.Address.Street;

                                // As with the shop, the country code is parsed only when
                                // non-empty, and non-numeric text throws FormatException.
                                if (!String.IsNullOrEmpty(chequeResponse.Traveller.Address.CountryCode))
                                    touristDetails.CountryCode = int.Parse(chequeResponse.Traveller.Address.CountryCode);
                            }

                            // Arrival, departure and final destination come from TravelDetails
                            // only when it is present. Otherwise they stay unset.
                            if (chequeResponse.Traveller.TravelDetails != null)
                            {
                                touristDetails.ArrivalDate = chequeResponse.Traveller.TravelDetails.ArrivalDate;
                                touristDetails.DepartureDate = chequeResponse.Traveller.TravelDetails.DepartureDate;

                                if (!String.IsNullOrEmpty(chequeResponse.Traveller.TravelDetails.FinalDestinationCountryCode))
                                    touristDetails.FinalDestinationCountryCode = Int32.Parse(chequeResponse.Traveller.TravelDetails.FinalDestinationCountryCode);

                                touristDetails.FinalDestinationCountryName = chequeResponse.Traveller.TravelDetails.FinalDestinationCountryName;
                            }

                            // Passport data is copied only with a Passport. In this branch
                            // PassportIssuedBy takes the passport country name, and
                            // PassportNumISOCode takes the country code.
                            if (chequeResponse.Traveller.Passport != null)
                            {
                                touristDetails.PassportIssuedBy = chequeResponse.Traveller.Passport.PassportCountryName;
                                touristDetails.PassportNumber = chequeResponse.Traveller.Passport.PassportNumber;
                                touristDetails.PassportNumISOCode = chequeResponse.Traveller.Passport.PassportCountryCode;
                                // PortOfEntry is read from TravelDetails inside the Passport
                                // branch, so it is copied only when TravelDetails is present as well.
                                if (chequeResponse.Traveller.TravelDetails != null)
                                    touristDetails.PortOfEntry = chequeResponse.Traveller.TravelDetails.PortOfEntry;
                                // StatusOfResidence sits inside the Passport branch, so it is
                                // copied only when a Passport is present.
                                touristDetails.StatusOfResidence = chequeResponse.Traveller.StatusOfResidence;
                            }

                            // TravellerIdentifier belongs to the cheque response, not the
                            // traveller, but it is still read only when Traveller is present.
                            if (chequeResponse.TravellerIdentifier != null)
                            {
                                touristDetails.TokenI = new TravellerToken();
                                touristDetails.TokenI.TokenDisplayValue = chequeResponse.TravellerIdentifier.IdentifierDisplayValue;
                                touristDetails.TokenI.TokenLookupValue = chequeResponse.TravellerIdentifier.IdentifierLookupValue;
                            }

                            chequeToReturn.TouristI = touristDetails;

                            // handle the payment information
                            if (chequeResponse.Traveller.RefundTarget != null)
                            {
                                PaymentInformation paymentInformation = new PaymentInformation();

                                // cash in store - only returned if true
                                if (chequeResponse.Traveller.RefundTarget.CashInStoreSpecified)
                                    if(chequeResponse.Traveller.RefundTarget.CashInStore)
                                        paymentInformation.CashInStore = true;

                                // bank transfer
                                if (chequeResponse.Traveller.RefundTarget.BankAccount != null)
                                {
                                    BankTransfer banktransfer = new BankTransfer();
                                    banktransfer.AccountHolder = chequeResponse.Traveller.RefundTarget.BankAccount.AccountHolder;
                                    banktransfer.AccountNumber = chequeResponse.Traveller.RefundTarget.BankAccount.AccountNumber;
                                    banktransfer.BankAddress = chequeResponse.Traveller.RefundTarget.BankAccount.BankAddress;
                                    banktransfer.BankCode = chequeResponse.Traveller.RefundTarget.BankAccount.BankCode;
                                    banktransfer.BankName = chequeResponse.Traveller.RefundTarget.BankAccount.BankName;

                                    paymentInformation.BankTransfer = banktransfer;
                                }
                                // bank cheque
                                else if (chequeResponse.Traveller.RefundTarget.BankCheque != null)
                                {
                                    BankCheque bankCheque = new BankCheque();
                                    // UseAlternativeAddress is always true for a bank cheque, and
                                    // the cheque's own street, town and postal code fill the
                                    // alternative address.
                                    bankCheque.UseAlternativeAddress = true;

                                    bankCheque.AlternativeAddressCity = chequeResponse.Traveller.RefundTarget.BankCheque.Town;
                                    if (!String.IsNullOrEmpty(chequeResponse.Traveller.RefundTarget.BankCheque.CountryCode))
                                        bankCheque.AlternativeAddressCountryCode = Int32.Parse(chequeResponse.Traveller.RefundTarget.BankCheque.CountryCode);
                                    bankCheque.AlternativeAddressStreet = chequeResponse.Traveller.RefundTarget.BankCheque.Street;
                                    bankCheque.AlternativeAddressZip = chequeResponse.Traveller.RefundTarget.BankCheque.PostalCode;

                                    // CurrencyCode is copied as-is into Currency.
                                    bankCheque.Currency = chequeResponse.Traveller.RefundTarget.BankCheque.CurrencyCode;

                                    paymentInformation.BankCheque = bankCheque;
                                }
                                // credit card
                                else if (chequeResponse.Traveller.RefundTarget.CreditCard != null)
                                {
                                    CreditCardInformation creditCardInformation = new CreditCardInformation();
                                    creditCardInformation.CardholderName = chequeResponse.Traveller.RefundTarget.CreditCard.CardholderName;
                                    // Only the cardholder name and the masked display form of the
                                    // card number are carried over.
                                    creditCardInformation.CreditCardNumberMasked = chequeResponse.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;

                                    paymentInformation.CreditCard = creditCardInformation;
                                }

                                chequeToReturn.PaymentInfo = paymentInformation;
                            }
                        }

                        // The Print block is copied only when present. Its var array must be
                        // non-null, because Length is read directly.
                        if (chequeResponse.Print != null)
                        {

                            Print printDocument = new Print();

                            // The target array is allocated only for a non-empty source. When the
                            // length is 0 the loop below does not run, so printDocument.var stays
                            // unset.
                            if (chequeResponse.Print.var.Length > 0)
                                printDocument.var = new PrintVar[chequeResponse.Print.var.Length];

                            for (int i = 0; i < chequeResponse.Print.var.Length; i++)
                            {
                                // Each print variable is copied as a new key/value PrintVar at the
                                // same index.
                                printDocument.var[i] = new PrintVar();
                                printDocument.var[i].Key = chequeResponse.Print.var[i].Key;
                                printDocument.var[i].Value = chequeResponse.Print.var[i].Value;
                            }

                            chequeToReturn.Print = printDocument;

                        }

                        return chequeToReturn;
                    }
                }
                // This is reached when the response chain is incomplete or the item is not a
                // ChequeResponseType.
                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Reissues a Rendered cheque for an existing transaction
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public TalviTia.GripsNow.Interfaces.Data.IMimeObject ReissueRenderedCheque(TalviTia.GripsNow.Interfaces.Data.IReIssueRequest request)
        {
            try
            {
                // Reflection yields "ReissueRenderedCheque", and that name is passed to
                // SendMessage.
                currentMethod = MethodBase.GetCurrentMethod().Name;

                GRIPSMXRequestType reissueChequeRequest = BuildReIssueChequeRequest(request);
                // The builder's request is reused, and its Operation is overwritten before
                // GetRequestString so that the serialized request carries ReissueRenderedCheque.
                reissueChequeRequest.Header.Operation = OperationType.ReissueRenderedCheque;

                requestString = GetRequestString(reissueChequeRequest);

                string responseMsg = SendMessage(currentMethod);

                GRIPSMXResponseType response = ParseResponse(responseMsg);

                // The as-cast gives null when the item is not a RenderedChequeType. It is used
                // only after the type check below succeeds.
                RenderedChequeType ctItem = response.Message.Item as RenderedChequeType;

                if (response != null && response.Message != null && response.Message.Item != null)
                {
                    if (response.Message.Item is RenderedChequeType)
                    {
                        // The wire type is first copied into a RenderedCheque, and GetMimeObject
                        // then turns that into the returned IMimeObject.
                        RenderedCheque renderedCheque = ReturnRenderedCheque(ctItem);

                        return GetMimeObject(renderedCheque);
                    }
                }
                return null;
            }
            catch(Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Copies the binary payload (compression, encoding and value), the mimetype, the numeric
        /// document identifier and the two totals. rt and its BinaryData must be non-null.
        /// </summary>
        private RenderedCheque ReturnRenderedCheque(RenderedChequeType rt)
        {
            RenderedCheque obj = new RenderedCheque();

            obj.BinaryData = new RenderedChequeBinaryData();
            obj.BinaryData.compression = rt.BinaryData.Compression;
            obj.BinaryData.encoding = rt.BinaryData.Encoding;
            obj.BinaryData.Value = rt.BinaryData.Value;

            // Concatenating with an empty string turns mimetype into text.
            obj.mimetype = rt.mimetype + "";

            obj.NumericDocIdentifier = rt.NumericDocIdentifier;
            obj.TotalGrossAmount = rt.TotalGrossAmount;
            obj.TotalRefundAmount = rt.TotalRefundAmount;
            return obj;
        }
        #endregion

        #region search transactions (coordinators function)

        /// <summary>
        /// Unlike the other operations, this builds the request as an XmlDocument with coordinator
        /// credentials and the sender ID, and it deserializes the reply straight into
        /// TransactionSearchResult.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.Data.ITransactionSearchResult SearchTransactions(TalviTia.GripsNow.Interfaces.Data.ITransactionSearchParameters request)
        {
            try
            {
                currentMethod = MethodBase.GetCurrentMethod().Name;

                // The header carries senderID, coordinatorUsername and coordinatorPassword
                // together with the method name "SearchTransactions".
                XmlDocument xmlDoc = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);

                // LoadCoordinatorObjects receives both the search parameters and the header
                // document it fills.
                LoadCoordinatorObjects(request, xmlDoc);

                string msg = SendMessage(currentMethod);

                // GetResponseObject throws ApplicationException when the reply contains an Error
                // element, and returns null when the Message element is missing or empty.
                object obj = GetResponseObject(msg, typeof(TransactionSearchResult));

                // A null result passes through the cast and is returned as null. A non-null object
                // of another type would throw InvalidCastException.
                return (TalviTia.GripsNow.Interfaces.Data.ITransactionSearchResult)obj;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        #endregion

        #region get traveller

        /// <summary>
        /// Returns tourist details for a token
        /// </summary>
        /// <param name="request">ITravellerRequest object</param>
        /// <returns></returns>
        public TalviTia.GripsNow.Interfaces.Data.ITouristDetails GetTraveller(TalviTia.GripsNow.Interfaces.Data.ITravellerRequest request)
        {
            // This is declared outside the try so that the finally block can put the caller's
            // value back.
            string originalLookupValue = null;
            try
            {
                currentMethod = MethodBase.GetCurrentMethod().Name;

                // The caller's lookup value is captured before the switch below may rewrite it.
                originalLookupValue = request.TravellerTokenI.TokenLookupValue;
                // Token types not listed in the switch are sent with their lookup value unchanged.
                switch (request.TravellerTokenI.TokenType) {
                    case "C": // Cashback Token
                    case "I":
                    case "G": // GSN Token
                    case "O": // Retailer/Shop Token
                    case "B": // Retailer/Shop Barcode Token
                        // Tokens of these types have a two-character prefix that is dropped before
                        // lookup. Substring(2) throws ArgumentOutOfRangeException when the lookup
                        // value is shorter than two characters, and NullReferenceException when it
                        // is null. The caller's token value is restored before this method returns.
                        // For example, with a two-character prefix followed by "12345", the lookup
                        // value becomes "12345".
                        request.TravellerTokenI.TokenLookupValue = request.TravellerTokenI.TokenLookupValue.Substring(2);
                        break;
                    // For type "M" the display value replaces the lookup value for the duration of
                    // the call.
                    case "M": // the manual cheque value
                        request.TravellerTokenI.TokenLookupValue = request.TravellerTokenI.TokenDisplayValue;
                        break;
                }                

                // BuildGetTraveller reads the request after the token rewrite, so the modified
                // lookup value is what gets sent.
                GRIPSMXRequestType getRequest = BuildGetTraveller(request);
                requestString = GetRequestString(getRequest);

                string responseMsg = SendMessage(currentMethod);

                GRIPSMXResponseType response = ParseResponse(responseMsg);

                // An incomplete response, or an item that is not a TravellerResponseType, leads to
                // the null return below.
                if (response != null && response.Message != null && response.Message.Item != null)
                {

                    if (response.Message.Item is TravellerResponseType)
                    {
                        TravellerResponseType travellerResponse = response.Message.Item as TravellerResponseType;

                        ITouristDetails traveller = new TouristDetails();

                        // TravelDetails, Address and Passport are dereferenced without null checks
                        // here, unlike in ReissueCheque. A response missing any of them throws
                        // NullReferenceException, and the finally block still restores the token.
                        traveller.ArrivalDate = travellerResponse.TravelDetails.ArrivalDate;
                        traveller.City = travellerResponse.Address.Town;
                        // The country codes are parsed only when non-empty, and non-numeric text
                        // throws FormatException.
                        if (!String.IsNullOrEmpty(travellerResponse.Address.CountryCode))
                            traveller.CountryCode = int.Parse(travellerResponse.Address.CountryCode);
                        traveller.CountryName = travellerResponse.Address.CountryName;
                        traveller.DateOfBirth = new DateTime?(travellerResponse.DateOfBirth);
                        traveller.DepartureDate = travellerResponse.TravelDetails.DepartureDate;
                        traveller.EmailAddress = travellerResponse.Email;
                        if (!String.IsNullOrEmpty(travellerResponse.TravelDetails.FinalDestinationCountryCode))
                            traveller.FinalDestinationCountryCode = int.Parse(travellerResponse.TravelDetails.FinalDestinationCountryCode);
                        traveller.FinalDestinationCountryName = travellerResponse.TravelDetails.FinalDestinationCountryName;
                        traveller.FirstName = travellerResponse.FirstName;
                        traveller.LastName = travellerResponse.LastName;
                        traveller.PassportNumber = travellerResponse.Passport.PassportNumber;
                        // In this mapping both PassportIssuedBy and PassportNumISOCode take
                        // PassportCountryCode.
                        traveller.PassportIssuedBy = travellerResponse.Passport.PassportCountryCode;
                        traveller.PassportNumISOCode = travellerResponse.Passport.PassportCountryCode;
                        traveller.PortOfEntry = travellerResponse.TravelDetails.PortOfEntry;
                        traveller.StatusOfResidence = travellerResponse.StatusOfResidence;
                        traveller.Street = travellerResponse.Address.Street;
                        traveller.Zip = travellerResponse.Address.PostalCode;

                        return traveller;
                    }

                }
                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
            finally
            {
                // The finally block runs after a return, a null return or a thrown exception, so
                // the caller's token object keeps the lookup value it had on entry.
                if (request.TravellerTokenI != null)
                    request.TravellerTokenI.TokenLookupValue = originalLookupValue;
            }
        }

        #endregion

        #region search(ing) 1.2.0.5
        /// <summary>
        /// Gets detail transaction search matches for a certain number of rows.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public TalviTia.GripsNow.Interfaces.Data.ITransactionResultItem Search1205(TalviTia.GripsNow.Interfaces.Data.ITransactionSearchItem request)
        {
            try
            {
                // This sets a fixed name rather than the reflected "Search1205", so SendMessage
                // receives "Search".
                currentMethod = "Search";



                GRIPSMXRequestType searchRequest = BuildSearchRequest(request); //The search request consists of a TransactionSearchItem, a range, and a Response group (Indicating type of response)
                requestString = GetRequestString(searchRequest);

                string responseMsg = SendMessage(currentMethod);

                GRIPSMXResponseType response = ParseResponse(responseMsg);

                if (response != null && response.Message != null && response.Message.Item != null)
                {

                    // Only a SearchResponseType item is mapped. Any other item type, or an
                    // incomplete response, returns null.
                    if (response.Message.Item is SearchResponseType)
                    {


                        // If the request does not carry exactly one response group, this empty
                        // result is returned without any mapping, for example with zero groups or
                        // with two.
                        ITransactionResultItem orResult = new TransactionResultItem();


                        if (request.ResponseGroups != null && request.ResponseGroups.Length == 1)
                        {
                            // The four accepted groups share one handling path, which dispatches
                            // on the actual type of the search item, not on the group. Any other
                            // group value throws, and the catch rethrows it.
                            switch ((TransactionResponseGroup)request.ResponseGroups[0])
                            {
                                case TransactionResponseGroup.Full:
                                case TransactionResponseGroup.Overview:
                                case TransactionResponseGroup.Tourist:
                                case TransactionResponseGroup.DailyJournal:
                                    //Parse the Response.  It can either be a TransactionCounters Type, a  ChequeOverviewsType or FullChequeType

                                    orResult.ChequeI = new Cheque[1];

                                    object obj2 = ((SearchResponseType)response.Message.Item).Item;

                                    // The four as-casts give at most one non-null value, and they
                                    // are tested in order: full cheque, overviews, single
                                    // traveller, traveller list.
                                    ChequeResponseType c = ((SearchResponseType)response.Message.Item).Item as ChequeResponseType;

                                    ChequeOverviewsType cot = ((SearchResponseType)response.Message.Item).Item as ChequeOverviewsType;

                                    TravellerResponseType st = ((SearchResponseType)response.Message.Item).Item as TravellerResponseType;

                                    TxTravellerListType stl = ((SearchResponseType)response.Message.Item).Item as TxTravellerListType;

                                    if (!Object.Equals(c, null)) //If it is a ChequeResponseType
                                    {
                                        // Each Populate helper receives the request and the
                                        // current result, and returns the object that becomes the
                                        // new result.
                                        orResult = PopulateType_FullCheque(request, orResult, c);
                                    }
                                    else if (!Object.Equals(cot, null)) //If it is a ChequeOverviewsType
                                    {
                                        int overViewCount = cot.Overview.Length;

                                        //Create new Cheque objects and dump the relevant info into each.
                                        orResult.ChequeI = new Cheque[overViewCount];

                                        orResult = PopulateType_Overview(request, orResult, cot);
                                    }
                                    else if (!Object.Equals(st, null)) //If it is a TravellerResponseType
                                    {
                                        orResult = PopulateType_Tourist(request, orResult, st);
                                        
                                    }
                                    else if (!Object.Equals(stl, null)) //If it is a TxTravellerListType 
                                    {
                                        orResult = Populate_SearchTraveller(request, orResult, stl);
                                    }
                                    else
                                    {

                                        // When the search item matches none of the four types, the
                                        // method returns null instead of an empty result.
                                        orResult = null;
                                    }
                                    break;

                                default:
                                    throw new Exception("Invalid Transaction Response Group type");

                            }


                        }

                        return orResult;
                    }

                }
                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        #endregion
        #region void cheque

        /// <summary>
        /// Voids a cheque
        /// </summary>
        /// <returns></returns>
        public TalviTia.GripsNow.Interfaces.Data.IVoidResult VoidCheque(TalviTia.GripsNow.Interfaces.Data.IVoidRequest request)
        {
            try
            {
                // Reflection yields "VoidCheque", and SendMessage is called with that name.
                currentMethod = MethodBase.GetCurrentMethod().Name;

                GRIPSMXRequestType voidRequest = BuildVoidCheque(request);
                requestString = GetRequestString(voidRequest);

                string responseMsg = SendMessage(currentMethod);

                GRIPSMXResponseType response = ParseResponse(responseMsg);

                if (response != null && response.Message != null && response.Message.Item != null)
                {
                    // Only a VoidResponseType item produces a result. Any other item, or an
                    // incomplete response, returns null rather than a failed VoidResult.
                    if (response.Message.Item is VoidResponseType)
                    {
                        VoidResponseType voidResponse = response.Message.Item as VoidResponseType;

                        IVoidResult voidRes = new VoidResult();
                        // ResultCode 0 and VoidSuccessful true are set for every VoidResponseType.
                        // The remaining fields copy the identifier, the totals and both dates.
                        voidRes.ResultCode = 0;
                        voidRes.NumericDocIdentifier = voidResponse.NumericDocIdentifier;
                        voidRes.TotalGrossAmount = voidResponse.TotalGrossAmount;
                        voidRes.TotalRefundAmount = voidResponse.TotalRefundAmount;
                        voidRes.VoidDate = voidResponse.VoidDateTime;
                        voidRes.VoidSuccessful = true;
                        voidRes.IssueDate = voidResponse.IssueDateTime;
                       
                        return voidRes;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }


        #endregion

        #region Helper methods



        /// <summary>
        /// Generic response returner - deserialises the message content of a response to an object of type 'type'
        /// </summary>
        /// <param name="responseMessage"></param>
        /// <param name="type"></param>
        /// <returns></returns>

        private object GetResponseObject(string responseMessage, Type type)
        {
            // Works on the raw response text with XmlDocument and XPath instead of ParseResponse.
            // The method checks for the Message node, then for an Error element, and either
            // deserializes or throws.
            try
            {
                object obj = null;

                // response items are parsed and messages to be deserialized into the relevant types accordingly
                System.Xml.XmlDocument xmlResponse = new XmlDocument();
                // A null XmlResolver stops XmlDocument from resolving external resources such as
                // DTDs while the response loads.
                xmlResponse.XmlResolver = null;

                xmlResponse.LoadXml(responseMessage);
                // The XPath expressions start at the unprefixed root element GripsMXResponse. A
                // document without a matching Message node skips all processing and returns null.
                XmlNode messageNode = xmlResponse.SelectSingleNode("GripsMXResponse/Message");

                if (messageNode != null)
                {
                    XmlNode errorNode = xmlResponse.SelectSingleNode("GripsMXResponse/Message/Error");

                    XmlNode errorMsg;

                    // The Header/Operation node must exist, because InnerText is read directly.
                    // Lower-casing makes the operation match case-insensitive. The
                    // getdeskconfiguration reply keeps its error text in Error/Message, and all
                    // other replies keep it in Error/ErrorMessage.
                    if (xmlResponse.SelectSingleNode("GripsMXResponse/Header/Operation").InnerText.ToLower().Equals("getdeskconfiguration"))
                    {
                        errorMsg = xmlResponse.SelectSingleNode("GripsMXResponse/Message/Error/Message");
                    }
                    else
                    {
                        errorMsg = xmlResponse.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
                    }

                    string childNodeMessage = string.Empty;
                    if (errorNode == null)
                    {
                        // The XML declaration is prepended to the Message element's inner XML, so
                        // its child element becomes the root that is deserialized. For example, a
                        // Message holding an X element gives the text of the declaration followed
                        // by that X element.
                        String xmlns = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

                        // A Message element with no inner XML yields a null result rather than an
                        // exception.
                        if (String.IsNullOrEmpty(messageNode.InnerXml))
                        {
                            obj = null;
                        }
                        else
                        {
                            childNodeMessage = xmlns + messageNode.InnerXml;

                            obj = TalviTia.GripsNow.SocketClient.Utils.SerializerHelper.Deserialize(childNodeMessage, type);
                        }
                    }
                    else
                    {
                        string error;
                        // When an ErrorCode is present, the exception text is the inner text of
                        // the error message node chosen above. The code value itself is not
                        // included in that text.
                        XmlNode errorCodeNode = xmlResponse.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
                        if (errorCodeNode != null)
                        {
                            string errorCode = errorCodeNode.InnerText;


                            string errorMessage = errorMsg.InnerText;
                            error = errorMessage;
                        }
                        else
                            error = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);

                        // The ApplicationException passes through the catch below and reaches the
                        // caller unchanged.
                        throw new System.ApplicationException(error);
                    }
                }
                return obj;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        #endregion
        /// <summary>
        /// Serializes a request object of the given type, strips the type attributes from
        /// DetailedAmount elements, puts the result inside doc's GripsMXRequest/Message node, and
        /// stores the whole document text in requestString.
        /// </summary>
        public void LoadDetailedAmounts(Object request, XmlDocument doc, Type requestType)
        {
            try
            {
                // The Message node is looked up before serialization. If it is missing, only
                // requestString is updated at the end.
                XmlNode node = doc.SelectSingleNode("GripsMXRequest/Message");

                List<DetailedAmounts> list = new List<DetailedAmounts>();


                XmlDocument serializedXml = new XmlDocument();


                // Passing DetailedAmounts as an extra type lets XmlSerializer write
                // DetailedAmounts instances in members declared as another type. It marks such
                // elements with an xsi:type attribute.
                XmlSerializer serializer = new XmlSerializer(requestType, new Type[] { typeof(DetailedAmounts) });
                MemoryStream memStream = new MemoryStream();
                UTF8Encoding encoding = new UTF8Encoding();


                // Create and serialize the object
                XmlTextWriter xmlWriter = new XmlTextWriter(memStream, encoding);
                serializer.Serialize(xmlWriter, request);
                // The serialized bytes are read back from the memory stream, and the same UTF-8
                // encoding then decodes them to text.
                byte[] data = memStream.ToArray();

                // Convert to text
                String newRequest = encoding.GetString(data);

                // Load into XML document to remove the DetailedAmounts type attributes
                serializedXml.LoadXml(newRequest);

                if (serializedXml.DocumentElement != null)
                {
                    // Matching is by element name "DetailedAmount", not by the type name, so only
                    // elements with that exact tag are inspected.
                    XmlNodeList nodeList = serializedXml.GetElementsByTagName("DetailedAmount");

                    foreach (XmlNode childNode in nodeList)
                    {
                        if (childNode.Attributes["xsi:type"] != null)
                        {
                            // When the type is DetailedAmounts, every attribute of the element is
                            // removed, not only xsi:type. For example, a DetailedAmount element
                            // whose xsi:type is DetailedAmounts ends up with no attributes.
                            if (childNode.Attributes["xsi:type"].Value.Equals("DetailedAmounts"))
                                childNode.Attributes.RemoveAll();
                        }

                    }
                }

                // Replace the message content with the serialized request

                if (node != null)
                {
                    // This replaces everything already inside Message with the serialized
                    // request's root element.
                    node.InnerXml = serializedXml.DocumentElement.OuterXml;
                }

                doc.CreateTextNode(newRequest);
                // The full document, header included, becomes requestString, the same field the
                // other operations assign before calling SendMessage.
                requestString = doc.OuterXml;

            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

    }

}
