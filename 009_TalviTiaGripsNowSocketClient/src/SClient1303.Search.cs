/*
 * Sends search and void-cheque requests over the client's socket connection and maps the
 * GRIPSMXResponseType replies into the interface result types. Each public method goes through the
 * same steps in order: it sets the shared currentMethod field, builds the request object,
 * serialises it into connectSocket.RequestString, calls SendMessage with the method name and
 * parses the reply. The search methods accept only a reply whose message item is a
 * SearchResponseType. They then choose a mapper by the runtime type of that item's payload: a full
 * cheque, a set of cheque overviews, one traveller or a traveller list. The mappers fill the
 * ChequeI array of a TransactionResultItem and return that same item. A reply of the wrong shape
 * gives null, and any exception is rethrown unchanged.
 */
namespace TalviTia.GripsNow.SocketClient
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Interfaces;
    using Interfaces.Data;
    using Domain;
    using GMX.V1303;

    public partial class SClient1303:IGripsNow
    {
        /// <summary>
        /// Runs a search and maps the reply. It returns null when the reply is missing or is not a
        /// SearchResponseType. When ResponseGroups is null or has more or fewer than one entry, it
        /// returns an empty TransactionResultItem whose ChequeI is never assigned.
        /// </summary>
        public ITransactionResultItem Search1205(ITransactionSearchItem request)
        {
            try
            {
                // The method name is held in an instance field and passed to SendMessage below, so
                // it has to be set before the socket call.
                this.currentMethod = "Search";
                 GRIPSMXRequestType requestType = BuildSearchRequest(request);
                        // The serialised request has to be stored on the socket before SendMessage
                        // runs, because SendMessage takes only the method name.
                        this.connectSocket.RequestString = GetRequestString(requestType);
                        string response = this.connectSocket.SendMessage(currentMethod);
                        GRIPSMXResponseType responseType = ParseResponse(response);

                #region Check for Null
                // Each link of the chain is checked before the cast below, so a reply without a
                // message or payload falls through to the null return instead of throwing.
                if (responseType != null && responseType.Message != null && responseType.Message.Item != null && responseType.Message.Item is SearchResponseType)
                {
                    #endregion

                    ITransactionResultItem respItem = new TransactionResultItem();
                    if (request.ResponseGroups != null && request.ResponseGroups.Length == 1)
                    {
                        // The four accepted groups share one branch, so the requested group only
                        // decides whether the search is allowed. The runtime type of the payload
                        // picks the mapper; for example, an Overview request answered with a
                        // ChequeResponseType is mapped as a full cheque.
                        switch (request.ResponseGroups[0])
                        {
                            case TransactionResponseGroup.Full:
                            case TransactionResponseGroup.Overview:
                            case TransactionResponseGroup.Tourist:
                            case TransactionResponseGroup.DailyJournal:
                                // A one-slot array is the default that PopulateType_FullCheque
                                // (slot 0) and PopulateType_Tourist (loops over its length) write
                                // into. The overview branch replaces it, and the traveller-list
                                // mapper discards it.
                                respItem.ChequeI = new Cheque[1];
                                // Each `as` cast yields null unless the payload is of that exact
                                // type (or a subtype), so at most one of the four variables below
                                // is non-null for an ordinary reply.
                                var objects = ((SearchResponseType)responseType.Message.Item).Item;
                                var full = ((SearchResponseType)responseType.Message.Item).Item as ChequeResponseType;
                                var overview = ((SearchResponseType)responseType.Message.Item).Item as ChequeOverviewsType;
                                var tourist = ((SearchResponseType)responseType.Message.Item).Item as TravellerResponseType;
                                var traveller = ((SearchResponseType)responseType.Message.Item).Item as TxTravellerListType;
                                if (!object.Equals(full, null))
                                {
                                    respItem = PopulateType_FullCheque(request, respItem, full);
                                }
                                else if (!object.Equals(overview, null))
                                {
                                    // PopulateType_Overview writes index i for every overview
                                    // without resizing, so the array must match Overview.Length
                                    // first. For example, three overviews need three slots.
                                    respItem.ChequeI = new Cheque[overview.Overview.Length];
                                    respItem = PopulateType_Overview(request, respItem, overview);
                                }
                                else if (!object.Equals(tourist, null))
                                {
                                    respItem = PopulateType_Tourist(request, respItem, tourist);
                                }
                                else if (!object.Equals(traveller, null))
                                {
                                    respItem = Populate_SearchTraveller(request, respItem, traveller);
                                }
                                else
                                {
                                    // A payload of none of the four known types makes the whole
                                    // result null, not an empty item.
                                    respItem = null;
                                }
                                break;
                            default:
                                // Any single group other than the four above is rejected with a
                                // plain Exception, which the catch below rethrows to the caller.
                                throw new Exception("Invalid Transaction Response Group type");
                        }
                    }
                    return respItem;
                }

                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();

                // A bare `throw` rethrows the original exception with its stack trace, so callers
                // see the socket, parsing or Int32.Parse failure unchanged.
                throw;
            }
        }

        /// <summary>
        /// Builds one detailed Cheque from a full cheque reply and stores it in
        /// txnResItem.ChequeI[0]. The caller must allocate that slot first. TotalAmounts, Shop,
        /// Shop.ClientIdentification and PurchaseDetails are read without null checks, so the reply
        /// must carry them.
        /// </summary>
        private static ITransactionResultItem PopulateType_FullCheque(ITransactionSearchItem request, ITransactionResultItem txnResItem, ChequeResponseType objCheque)
        {
            GripsNow.Interfaces.Cheque objChqDetails = new GripsNow.Interfaces.Cheque();
            objChqDetails.IssueDate = objCheque.IssueDateTime;
            objChqDetails.DocIdentifierNumericCode = objCheque.NumericDocIdentifier;
            RefundDetails objRefundDetails = new RefundDetails();
            // The five totals are copied one to one from TotalAmounts. Nothing is computed here,
            // so a missing value keeps whatever the response deserialised.
            objRefundDetails.TotalGrossAmount = objCheque.TotalAmounts.GrossAmount;
            objRefundDetails.TotalRefundAmount = objCheque.TotalAmounts.RefundAmount;
            objRefundDetails.AdminCharge = objCheque.TotalAmounts.AdminCharge;
            objRefundDetails.TotalFeeAmount = objCheque.TotalAmounts.ServiceFee;
            objRefundDetails.TotalVATAmount = objCheque.TotalAmounts.VATAmount;
            objChqDetails.RefundI = objRefundDetails;
            objChqDetails.FreeText = objCheque.FreeText;
            objChqDetails.TransactionType = objCheque.TransactionType.ToString();
            objChqDetails.TourGuideNumber = objCheque.TourGuideNumber;
            objChqDetails.ShopInvoiceNumber = objCheque.ShopInvoiceNumber;
            objChqDetails.IssueDate = objCheque.IssueDateTime;

            // Custom parameters are copied as key/value pairs in reply order. When there are none,
            // CustomParameters is left unset rather than given an empty array.
            if (objCheque.CustomParameters != null && objCheque.CustomParameters.cp != null && objCheque.CustomParameters.cp.Length > 0)
            {
                var extended = new List<GripsNow.Interfaces.ExtInfo>();
                for (int i = 0; i < objCheque.CustomParameters.cp.Length; i++)
                {
                    var custom = new GripsNow.Interfaces.ExtInfo();
                    custom.Key = objCheque.CustomParameters.cp[i].Key;
                    custom.Value = objCheque.CustomParameters.cp[i].Value;
                    extended.Add(custom);
                }
                objChqDetails.CustomParameters = extended.ToArray();
            }

            // Tourist details are built only when the cheque carries a Traveller. Address is then
            // read without a null check, so a Traveller without an Address would throw.
            if (!object.Equals(objCheque.Traveller, null))
            {
                var objTouristDetails = new GripsNow.Interfaces.TouristDetails();
                objTouristDetails.FirstName = objCheque.Traveller.FirstName;
                objTouristDetails.LastName = objCheque.Traveller.LastName;
                objTouristDetails.DateOfBirth = objCheque.Traveller.DateOfBirth;
                // The flag on the response object is set from the copied date: a DateOfBirth equal
                // to DateTime.MinValue counts as not supplied.
                objCheque.Traveller.DateOfBirthSpecified = !objTouristDetails.DateOfBirth.Equals(DateTime.MinValue);
                objTouristDetails.StatusOfResidence = objCheque.Traveller.StatusOfResidence;
                if (!object.Equals(objCheque.Traveller.Passport, null))
                {
                    objTouristDetails.PassportNumber = objCheque.Traveller.Passport.PassportNumber;
                    objTouristDetails.PassportNumISOCode = objCheque.Traveller.Passport.PassportCountryCode;
                    objTouristDetails.PassportIssuedBy = objCheque.Traveller.Passport.PassportCountryName;
                    objTouristDetails.CountryName = objCheque.Traveller.Passport.PassportCountryName;

                    
                    // Country codes arrive as strings and are turned into integers with
                    // Int32.Parse. A non-numeric code throws FormatException, which ends the whole
                    // search through the rethrow in the caller.
                    if(!string.IsNullOrEmpty(objCheque.Traveller.Passport.PassportCountryCode))
                     objTouristDetails.CountryCode =
                            Int32.Parse(objCheque.Traveller.Passport.PassportCountryCode);
                }

                // The address is applied after the passport, so a non-empty address country code
                // replaces the passport one. CountryName is overwritten by the address value
                // unconditionally, even when that value is null.
                objTouristDetails.Zip = objCheque.Traveller.Address.PostalCode;
                if (!String.IsNullOrEmpty(objCheque.Traveller.Address.CountryCode))
                    objTouristDetails.CountryCode = Int32.Parse(objCheque.Traveller.Address.CountryCode);
                objTouristDetails.CountryName = objCheque.Traveller.Address.CountryName;
                objTouristDetails.City = objCheque.Traveller.Address.Town;
                objTouristDetails.EmailAddress = objCheque.Traveller.Email;
                objTouristDetails.Street = objCheque.Traveller.Address.Street;
                if (objCheque.Traveller.TravelDetails != null)
                {
                    objTouristDetails.PortOfEntry = objCheque.Traveller.TravelDetails.PortOfEntry;
                    DateTime depDate = objCheque.Traveller.TravelDetails.DepartureDate;
                    // DateTime.MinValue marks an absent date here, so DepartureDate, and
                    // ArrivalDate below, keep their default when the reply leaves them empty.
                    if(!depDate.Equals(DateTime.MinValue))
                    objTouristDetails.DepartureDate = objCheque.Traveller.TravelDetails.DepartureDate;
                    if (!string.IsNullOrEmpty(objCheque.Traveller.TravelDetails.FinalDestinationCountryCode))
                        objTouristDetails.FinalDestinationCountryCode =
                            Int32.Parse(objCheque.Traveller.TravelDetails.FinalDestinationCountryCode);
                    if (!string.IsNullOrEmpty(objCheque.Traveller.TravelDetails.FinalDestinationCountryName))
                        objTouristDetails.FinalDestinationCountryName =
                            objCheque.Traveller.TravelDetails.FinalDestinationCountryName;
                   if (!objCheque.Traveller.TravelDetails.ArrivalDate.Equals(DateTime.MinValue))
                        objTouristDetails.ArrivalDate = objCheque.Traveller.TravelDetails.ArrivalDate;
                }
                objChqDetails.TouristI = objTouristDetails;
            }

            var shopDetails = new GripsNow.Interfaces.ShopData();
            // The desk and shop identifiers come from the request's ShopInformationI, not from the
            // reply. The request must therefore carry ShopInformationI, while the names and
            // address below come from the reply's Shop.
            shopDetails.DeskID = request.ShopInformationI.DeskID;
            shopDetails.ShopID = request.ShopInformationI.ShopID;
            shopDetails.ShopLegacyID = request.ShopInformationI.ShopLegacyID;
            shopDetails.DeskLegacyID = request.ShopInformationI.DeskLegacyID;
            if (!string.IsNullOrEmpty(objCheque.Shop.ClientIdentification.ShopCountryCode))
                shopDetails.ShopCountryCode = Int32.Parse(objCheque.Shop.ClientIdentification.ShopCountryCode);
            shopDetails.ShopName1 = objCheque.Shop.Name1;
            shopDetails.ShopName2 = objCheque.Shop.Name2;
            shopDetails.ShopZip = objCheque.Shop.PostalCode;
            shopDetails.ShopCity = objCheque.Shop.Town;
            shopDetails.ShopCode = objCheque.Shop.ShopCode.ToString();
            shopDetails.ShopAddress1 = objCheque.Shop.Address1;
            shopDetails.ShopAddress2 = objCheque.Shop.Address2;
            objChqDetails.ShopI = shopDetails;
            var paymentInfo = new GripsNow.Interfaces.PaymentInformation();
            // Payment details are filled only when there is both a Traveller and a RefundTarget.
            // Otherwise the cheque gets an empty PaymentInformation, never null.
            if (!object.Equals(objCheque.Traveller, null) && !object.Equals(objCheque.Traveller.RefundTarget, null))
            {
                // Each refund channel is mapped on its own, so one reply can fill bank cheque,
                // bank transfer and credit card together. CashInStore is copied whenever a
                // RefundTarget exists.
                if (!object.Equals(objCheque.Traveller.RefundTarget.BankCheque, null))
                {
                    paymentInfo.BankCheque = new GripsNow.Interfaces.BankCheque();
                    paymentInfo.BankCheque.AlternativeAddressCity = objCheque.Traveller.RefundTarget.BankCheque.Town;
                    if(!string.IsNullOrEmpty(objCheque.Traveller.RefundTarget.BankCheque.CountryCode))
                     paymentInfo.BankCheque.AlternativeAddressCountryCode = Int32.Parse(objCheque.Traveller.RefundTarget.BankCheque.CountryCode);
                    paymentInfo.BankCheque.AlternativeAddressStreet = objCheque.Traveller.RefundTarget.BankCheque.Street;
                    paymentInfo.BankCheque.AlternativeAddressZip = objCheque.Traveller.RefundTarget.BankCheque.PostalCode;
                    paymentInfo.BankCheque.Currency = objCheque.Traveller.RefundTarget.BankCheque.CurrencyCode;
                }
                if (!object.Equals(objCheque.Traveller.RefundTarget.BankAccount, null))
                {
                    paymentInfo.BankTransfer = new GripsNow.Interfaces.BankTransfer();
                    paymentInfo.BankTransfer.AccountHolder = objCheque.Traveller.RefundTarget.BankAccount.AccountHolder;
                    paymentInfo.BankTransfer.AccountNumber = objCheque.Traveller.RefundTarget.BankAccount.AccountNumber;
                    paymentInfo.BankTransfer.BankAddress = objCheque.Traveller.RefundTarget.BankAccount.BankAddress;
                    paymentInfo.BankTransfer.BankCode = objCheque.Traveller.RefundTarget.BankAccount.BankCode;
                    paymentInfo.BankTransfer.BankName = objCheque.Traveller.RefundTarget.BankAccount.BankName;
                }
                paymentInfo.CashInStore = objCheque.Traveller.RefundTarget.CashInStore;
                if (!object.Equals(objCheque.Traveller.RefundTarget.CreditCard, null))
                {
                    paymentInfo.CreditCard = new GripsNow.Interfaces.CreditCardInformation();
                    paymentInfo.CreditCard.CardholderName = objCheque.Traveller.RefundTarget.CreditCard.CardholderName;
                    paymentInfo.CreditCard.CreditCardNumberMasked = objCheque.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;
                }
            }
            objChqDetails.PaymentInfo = paymentInfo;

            // The purchase details are flattened into one DetailedAmounts entry per purchase item.
            // Each entry repeats the receipt date and number of its receipt; for example, receipts
            // with 3 and 1 items give 4 entries.
            var amounts = new List<DetailedAmounts>();

            for (int i = 0; i < objCheque.PurchaseDetails.Length; i++)
            {
                for (int j = 0; j < objCheque.PurchaseDetails[i].PurchaseItems.Length; j++)
                {
                    var detailedAmounts = new DetailedAmounts();
                            detailedAmounts.ReceiptDate = objCheque.PurchaseDetails[i].ReceiptDateTime;
                            detailedAmounts.ReceiptNumber = objCheque.PurchaseDetails[i].ReceiptNumber;
                    detailedAmounts.VATRate = objCheque.PurchaseDetails[i].PurchaseItems[j].VATRate;
                    detailedAmounts.GrossAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].GrossAmount;
                    detailedAmounts.VATAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].VATAmount;
                    detailedAmounts.NetAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].NetAmount;
                    detailedAmounts.Quantity = objCheque.PurchaseDetails[i].PurchaseItems[j].Quantity;
                    detailedAmounts.UnitGrossAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitGrossAmount;
                    detailedAmounts.UnitVATAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitVATAmount;
                    detailedAmounts.UnitNetAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitNetAmount;
                    detailedAmounts.GoodDescription = objCheque.PurchaseDetails[i].PurchaseItems[j].GoodDescription;
                    detailedAmounts.GoodDetailDescription =
                        objCheque.PurchaseDetails[i].PurchaseItems[j].GoodDetailDescription;
                    detailedAmounts.ProductCode = objCheque.PurchaseDetails[i].PurchaseItems[j].ProductCode;
                    detailedAmounts.MeasurementUnit = objCheque.PurchaseDetails[i].PurchaseItems[j].MeasurementUnit;
                    detailedAmounts.UnitQuantity = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitQuantity;

                    // The luxury flag depends on the cheque totals, not on the item. Either every
                    // entry of the cheque is marked, when ICTAmount or ETAmount is above zero, or
                    // none is.
                    if (objCheque.TotalAmounts.ICTAmount > 0 || objCheque.TotalAmounts.ETAmount > 0)
                    {
                        detailedAmounts.IsLuxury = true;
                    }
                    amounts.Add(detailedAmounts);
                }
            }

            objChqDetails.Amounts = amounts.ToArray();

            // The finished cheque always goes into slot 0, so any other slots in a larger array
            // stay as they were.
            txnResItem.ChequeI[0] = objChqDetails;


            #region Traveller Token values
            if (objCheque.TravellerIdentifier != null)
            {
                var travellerToken = new TravellerToken();
                travellerToken.TokenDisplayValue = objCheque.TravellerIdentifier.IdentifierDisplayValue;
                travellerToken.TokenLookupValue = objCheque.TravellerIdentifier.IdentifierLookupValue;
                // The token type is the text before the first '+' of the lookup value. For
                // example, "M+12345" gives "M", and a value with no '+' gives the whole value.
                travellerToken.TokenType = objCheque.TravellerIdentifier.IdentifierLookupValue.ToString().Split('+')[0];

                // TouristI is only set when the cheque carries a Traveller, so a token without a
                // Traveller gets an empty TouristDetails to carry it.
                if (txnResItem.ChequeI[0].TouristI == null)
                    txnResItem.ChequeI[0].TouristI = new GripsNow.Interfaces.TouristDetails();
                txnResItem.ChequeI[0].TouristI.TokenI = travellerToken;

                // add '00' prefix for ID Number
                if (!string.IsNullOrEmpty(objCheque.TravellerIdentifier.IdentifierDisplayValue) && travellerToken.TokenType.Equals("M"))
                {
                    // The "00" prefix is added only for "M" tokens whose display value does not
                    // already start with "00". For example, "12345" becomes "0012345" and "00123"
                    // stays as it is. Substring(0, 2) needs at least two characters in the display
                    // value.
                    string prefix = "00", str = objCheque.TravellerIdentifier.IdentifierDisplayValue;
                    if (!str.Substring(0, 2).Equals(prefix))
                        travellerToken.TokenDisplayValue = prefix + objCheque.TravellerIdentifier.IdentifierDisplayValue;
                }
            }
            #endregion

            return txnResItem;
        }

        /// <summary>
        /// Maps every cheque overview into a Cheque with a small TouristDetails (name, country
        /// code, passport number) and the two refund totals. It relies on the caller having sized
        /// objTxnRes.ChequeI to Overview.Length, since it writes index i and never grows the array.
        /// </summary>
        private static ITransactionResultItem PopulateType_Overview(ITransactionSearchItem request, ITransactionResultItem objTxnRes, ChequeOverviewsType objOverview)
        {
            for (int i = 0; i < objOverview.Overview.Length; i++)
            {
                var objChqOverview = new GripsNow.Interfaces.Cheque();
                var objTouristDetails = new GripsNow.Interfaces.TouristDetails();
                objTouristDetails.FirstName = objOverview.Overview[i].TravellerFirstName;
                objTouristDetails.LastName = objOverview.Overview[i].TravellerLastName;
                // An empty country code leaves CountryCode at its default; a non-numeric one
                // throws FormatException from Int32.Parse.
                if (!string.IsNullOrEmpty(objOverview.Overview[i].TravellerCountryCode))
                    objTouristDetails.CountryCode = Int32.Parse(objOverview.Overview[i].TravellerCountryCode);
                var objRefundDetails = new RefundDetails();
                objRefundDetails.TotalGrossAmount = objOverview.Overview[i].TotalGrossAmount;
                objRefundDetails.TotalRefundAmount = objOverview.Overview[i].TotalRefundAmount;
                objChqOverview.RefundI = objRefundDetails;
                objChqOverview.DocIdentifierDelimitedCode = objOverview.Overview[i].DelimitedDocIdentifier;
                objChqOverview.DocIdentifierNumericCode = objOverview.Overview[i].NumericDocIdentifier;
                objTouristDetails.PassportNumber = objOverview.Overview[i].PassportNumber;
                objChqOverview.Status = objOverview.Overview[i].Status;
                objChqOverview.IssueDate = objOverview.Overview[i].IssueDateTime;
                objChqOverview.TouristI = objTouristDetails;
                objTxnRes.ChequeI[i] = objChqOverview;
            }
            return objTxnRes;
        }
        /// <summary>
        /// Fills every existing slot of ChequeI with a Cheque built from the same single traveller.
        /// With the one-slot array set up by Search1205, that is exactly one cheque. Passport,
        /// TravelDetails and Address are read without null checks, so the reply must carry all
        /// three.
        /// </summary>
        private static ITransactionResultItem PopulateType_Tourist(ITransactionSearchItem request, ITransactionResultItem objTxnRes, TravellerResponseType objTourist)
        {
            for (int i = 0; i < objTxnRes.ChequeI.Length; i++)
            {
                var objChqTourist = new GripsNow.Interfaces.Cheque();
                var objTouristDetails = new GripsNow.Interfaces.TouristDetails();
                objTouristDetails.FirstName = objTourist.FirstName;
                objTouristDetails.LastName = objTourist.LastName;
                objTouristDetails.DateOfBirth = objTourist.DateOfBirth;
                objTouristDetails.StatusOfResidence = objTourist.StatusOfResidence;
                objTouristDetails.PassportNumber = objTourist.Passport.PassportNumber;
                objTouristDetails.PassportNumISOCode = objTourist.Passport.PassportCountryCode;
                objTouristDetails.PassportIssuedBy = objTourist.Passport.PassportCountryName;
                objTouristDetails.PortOfEntry = objTourist.TravelDetails.PortOfEntry;
                objTouristDetails.Zip = objTourist.Address.PostalCode;
                if (!String.IsNullOrEmpty(objTourist.Address.CountryCode))
                    objTouristDetails.CountryCode = Int32.Parse(objTourist.Address.CountryCode);
                objTouristDetails.CountryName = objTourist.Address.CountryName;
                objTouristDetails.City = objTourist.Address.Town;
                objTouristDetails.EmailAddress = objTourist.Email;
                objTouristDetails.Street = objTourist.Address.Street;
                objChqTourist.TouristI = objTouristDetails;
                objTxnRes.ChequeI[i] = objChqTourist;
            }
            return objTxnRes;
        }

        /// <summary>
        /// Turns each traveller of the list into a Cheque that carries only TouristDetails. A null
        /// Traveller array counts as zero entries. Passport, TravelDetails and Address of each
        /// traveller are read without null checks.
        /// </summary>
        private static ITransactionResultItem Populate_SearchTraveller(ITransactionSearchItem request, ITransactionResultItem objTxnRes, TxTravellerListType objTraveller)
        {
            var Count = objTraveller.Traveller == null ? 0 : objTraveller.Traveller.Length;
            // A new array sized to the traveller count replaces whatever ChequeI held, so the
            // one-slot array set up by the callers does not limit the result.
            var Cheque = new ICheque[Count];
            for (int i = 0; i < Count; i++)
            {
                var objChqTourist = new GripsNow.Interfaces.Cheque();
                var objTouristDetails = new GripsNow.Interfaces.TouristDetails();
                objTouristDetails.FirstName = objTraveller.Traveller[i].FirstName;
                objTouristDetails.LastName = objTraveller.Traveller[i].LastName;
                objTouristDetails.DateOfBirth = objTraveller.Traveller[i].DateOfBirth;
                objTouristDetails.StatusOfResidence = objTraveller.Traveller[i].StatusOfResidence;
                objTouristDetails.PassportNumber = objTraveller.Traveller[i].Passport.PassportNumber;
                objTouristDetails.PassportNumISOCode = objTraveller.Traveller[i].Passport.PassportCountryCode;
                objTouristDetails.PassportIssuedBy = objTraveller.Traveller[i].Passport.PassportCountryName;
                objTouristDetails.PortOfEntry = objTraveller.Traveller[i].TravelDetails.PortOfEntry;
                objTouristDetails.Zip = objTraveller.Traveller[i].Address.PostalCode;
                if (!String.IsNullOrEmpty(objTraveller.Traveller[i].Address.CountryCode))
                    objTouristDetails.CountryCode = Int32.Parse(objTraveller.Traveller[i].Address.CountryCode);
                objTouristDetails.CountryName = objTraveller.Traveller[i].Address.CountryName;
                objTouristDetails.City = objTraveller.Traveller[i].Address.Town;
                objTouristDetails.EmailAddress = objTraveller.Traveller[i].Email;
                objTouristDetails.Street = objTraveller.Traveller[i].Address.Street;
                objChqTourist.TouristI = objTouristDetails;
                Cheque[i] = objChqTourist;
            }
            // Assigned once after the loop, so zero travellers give an empty array.
            objTxnRes.ChequeI = Cheque;
            return objTxnRes;
        }

        /// <summary>
        /// Handles only the DailyJournal (travellers) and Overview groups; any other single group throws. Like
        /// Search1205, a missing or mismatched payload gives null.
        /// </summary>
        public ITransactionResultItem Search(ITransactionSearchItem request) 
        {
            // Same request, parse and null-check sequence as Search1205, but the request comes
            // from BuildSearchTravellerRequest, and each group accepts one payload type only.
            try
            {
                // Reflection yields the name of the running method, "Search", which is the same
                // name Search1205 passes to SendMessage.
                this.currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
                GRIPSMXRequestType requestType = BuildSearchTravellerRequest(request);
                this.connectSocket.RequestString = this.GetRequestString(requestType);
                string response = this.connectSocket.SendMessage(currentMethod);
                GRIPSMXResponseType responseType = ParseResponse(response);
                #region Check for Null
                if (responseType != null && responseType.Message != null && responseType.Message.Item != null
                    && responseType.Message.Item is SearchResponseType)
                {
                    #endregion

                    ITransactionResultItem respItem = new TransactionResultItem();
                    // As in Search1205, a null or multi-entry ResponseGroups skips mapping and
                    // returns an empty result item rather than null.
                    if (request.ResponseGroups != null && request.ResponseGroups.Length == 1)
                    {
                        switch (request.ResponseGroups[0])
                        {
                            case TransactionResponseGroup.DailyJournal:
                                // The one-slot default is replaced by Populate_SearchTraveller,
                                // which builds its own array sized to the traveller count.
                                respItem.ChequeI = new Cheque[1];
                                var traveller = ((SearchResponseType)responseType.Message.Item).Item as TxTravellerListType;
                                if (!object.Equals(traveller, null))
                                {
                                    respItem = Populate_SearchTraveller(request, respItem, traveller);
                                }
                                else
                                {
                                    // A DailyJournal request answered with any other payload type
                                    // gives a null result.
                                    respItem = null;
                                }
                                break;
                            case TransactionResponseGroup.Overview:
                                respItem.ChequeI = new Cheque[1];
                                var overview = ((SearchResponseType)responseType.Message.Item).Item as ChequeOverviewsType;
                                if (!object.Equals(overview, null))
                                {
                                    // The array must match the overview count before
                                    // PopulateType_Overview writes into it by index.
                                    respItem.ChequeI = new Cheque[overview.Overview.Length];
                                    respItem = PopulateType_Overview(request, respItem, overview);
                                }
                                else
                                {
                                    // An Overview request whose payload is not a
                                    // ChequeOverviewsType gives a null result.
                                    respItem = null;
                                }
                                break;
                            default:
                                // Any other single group, including Full and Tourist, throws here.
                                // Those groups are handled only by Search1205.
                                throw new Exception("Invalid Transaction Response Group type");
                        }
                    }
                    return respItem;
                }

                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();

                throw;
            }
        } 

        /// <summary>
        /// Voids a cheque and reports the outcome. It returns a filled VoidResult only when the
        /// reply's item is a VoidResponseType, and null for any other reply.
        /// </summary>
        public IVoidResult VoidCheque(IVoidRequest request) 
        {
            this.currentMethod = "VoidCheque";
            // The request is built outside the try block. Its Operation is then set to VoidCheque
            // after building, so the header names this operation whatever BuildVoidCheque put
            // there.
            GRIPSMXRequestType requestType = BuildVoidCheque(request);
            requestType.Header.Operation = OperationType.VoidCheque;

            try
            {
                this.connectSocket.RequestString = GetRequestString(requestType);
                string response = this.connectSocket.SendMessage(currentMethod);
                GRIPSMXResponseType responseType = ParseResponse(response);

                #region Check for Null
                if (responseType != null && responseType.Message != null && responseType.Message.Item != null
                    && responseType.Message.Item is VoidResponseType)
                {
                    #endregion

                    VoidResponseType objVoidResp = responseType.Message.Item as VoidResponseType;
                    IVoidResult objVoidResult = new VoidResult();
                    // Any VoidResponseType reply counts as success here: ResultCode 0 and
                    // VoidSuccessful true are set without looking at further fields of the reply.
                    objVoidResult.ResultCode = 0;
                    objVoidResult.NumericDocIdentifier = objVoidResp.NumericDocIdentifier;
                    objVoidResult.TotalGrossAmount = objVoidResp.TotalGrossAmount;
                    objVoidResult.TotalRefundAmount = objVoidResp.TotalRefundAmount;
                    objVoidResult.VoidDate = objVoidResp.VoidDateTime;
                    objVoidResult.VoidSuccessful = true;
                    objVoidResult.IssueDate = objVoidResp.IssueDateTime;

                    return objVoidResult;
                }

                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();

                throw;
            }
        }

        #region Private Methods

        /// <summary>
        /// Copies a rendered cheque reply field by field into a RenderedCheque. The binary payload
        /// is kept as the encoded string, and the mimetype is turned into text with ToString.
        /// TransactionId is not set here.
        /// </summary>
        private RenderedCheque ReturnRenderedCheque(RenderedChequeType rt)
        {
            RenderedCheque renderCheque = new RenderedCheque();
            RenderedChequeBinaryData BinaryData = new RenderedChequeBinaryData();
            BinaryData.compression = rt.BinaryData.Compression;
            BinaryData.encoding = rt.BinaryData.Encoding;
            BinaryData.Value = rt.BinaryData.Value;
            renderCheque.BinaryData = BinaryData;
            renderCheque.mimetype = rt.mimetype.ToString();
            renderCheque.NumericDocIdentifier = rt.NumericDocIdentifier;
            renderCheque.TotalGrossAmount = rt.TotalGrossAmount;
            renderCheque.TotalRefundAmount = rt.TotalRefundAmount;
            return renderCheque;
        }


        /// <summary>
        /// Builds a MIME object from a rendered cheque reply. The binary value is decoded with
        /// Convert.FromBase64String, so a value that is not valid Base64 throws FormatException,
        /// which is rethrown.
        /// </summary>
        private static IMimeObject GetMimeObject(RenderedChequeType obj)
        {
            try
            {
                IMimeObject mimeObject = new MimeObject();
                // The mimetype is turned into text with ToString, while the encoding string is
                // copied as it is.
                mimeObject.MimeType = obj.mimetype.ToString();
                mimeObject.Encoding = obj.BinaryData.Encoding;
                string objValue = obj.BinaryData.Value;
                mimeObject.Content = Convert.FromBase64String(objValue);
                mimeObject.NumericDocIdentifier = obj.NumericDocIdentifier;
                return mimeObject;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// This overload is chosen when the argument's static type is not RenderedChequeType. It
        /// casts to RenderedCheque, so any other runtime type throws InvalidCastException. Unlike
        /// the overload above, it also copies the TransactionId.
        /// </summary>
        private static IMimeObject GetMimeObject(object obj)
        {
            try
            {
                IMimeObject mimeObject = new MimeObject();
                mimeObject.MimeType = ((RenderedCheque)obj).mimetype;
                mimeObject.Encoding = ((RenderedCheque)obj).BinaryData.encoding;
                string objValue = ((RenderedCheque)obj).BinaryData.Value;
                // The payload must be Base64 text, as with the other overload; a null or malformed
                // value makes Convert.FromBase64String throw.
                mimeObject.Content = Convert.FromBase64String(objValue);
                mimeObject.NumericDocIdentifier = ((RenderedCheque)obj).NumericDocIdentifier;
                mimeObject.TransactionID = ((RenderedCheque)obj).TransactionId;
                return mimeObject;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        #endregion
    }

}
