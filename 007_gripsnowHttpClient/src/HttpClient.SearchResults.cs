/*
 * Turns a transaction search into an outbound search message and maps the deserialized reply back
 * onto result items, within the partial HttpClient class. BuildSearchRequest copies only the
 * search fields that are filled in, and sets the matching Specified flags so optional value fields
 * are written. ParseResponse deserializes the reply text and turns an error payload into an
 * exception. The populate methods then each copy one reply shape (full cheque, overview list,
 * single traveller, traveller list) into the ChequeI array of a result item that the caller passes
 * in. All of them except Populate_SearchTraveller write into an array the caller must already have
 * sized. A certificate policy class that accepts a certificate only when no problem is reported
 * sits alongside.
 */
namespace gripsnow_HttpClient
{
    using System;
    using System.Collections.Generic;
    using TalviTia.GripsNow.Interfaces;
    using TalviTia.GripsNow.Interfaces.Data;
    using TalviTia.GripsNow.SocketClient.Utils;
    using TalviTia.GripsNow.SocketClient.GMX.V1303;
    using System.Net;

    public partial class HttpClient : IGripsNow
    {
        /// <summary>
        /// Builds the envelope through BuildRequestMessage for the Search operation and attaches a
        /// SearchRequestType to it. Request fields left at their empty value are left out of the
        /// message, so the search is narrowed only by what the caller filled in: MinValue dates,
        /// null or empty strings, IDs of zero or less, and a null token.
        /// </summary>
        private GRIPSMXRequestType BuildSearchRequest(ITransactionSearchItem request)
        {
            GRIPSMXRequestType searchRequest = BuildRequestMessage(OperationType.Search);

            // The choice value names which element the serializer writes for Message.Item, so it
            // must match the SearchRequestType attached at the end of this method.
            searchRequest.Message.ItemElementName = ItemChoiceType1.SearchReq;
            SearchRequestType objSearchRequest = new SearchRequestType();
            // ResponseGroups must hold at least one entry. Only the first one is converted and
            // sent, so any further groups have no effect on the request.
            objSearchRequest.ResponseObject = Util.ToResponseGroupType(request.ResponseGroups[0]);
            objSearchRequest.ResponseObjectSpecified = true;

            // Dates:
            if (!request.FromIssueDate.Equals(DateTime.MinValue))
            {
                // DateTime.MinValue stands for no date, so only a real date is copied. The
                // Specified flag is what makes the serializer emit this value-type field at all.
                objSearchRequest.FromIssueDateTime = request.FromIssueDate;
                objSearchRequest.FromIssueDateTimeSpecified = true;
            }
            // The upper bound is handled the same way and independently of the lower one, so
            // either end of the date range may be left open.
            if (!request.ToIssueDate.Equals(DateTime.MinValue))
            {
                objSearchRequest.ToIssueDateTime = request.ToIssueDate;
                objSearchRequest.ToIssueDateTimeSpecified = true;
            }

            // An empty identifier is not copied, which leaves the field at null instead of an
            // empty string.
            if (!string.IsNullOrEmpty(request.NumericDocIdentifier))
                objSearchRequest.NumericDocIdentifier = request.NumericDocIdentifier;

            // ClientIdentificationType - search info
            objSearchRequest.ShopInfo = new ClientIdentificationType();

            // A missing shop country code stops the build with an exception before any shop data
            // is set. ShopInformationI must itself be non-null, because it is dereferenced here
            // and again below.
            if (request.ShopInformationI.ShopCountryCode == null)
                throw new Exception("Shop Country Code not found.");
            else
                objSearchRequest.ShopInfo.ShopCountryCode = request.ShopInformationI.ShopCountryCode.ToString();

            // Shop and desk IDs go into a separate identification object that becomes
            // ShopInfo.Item. An ID of zero or less counts as unset, and its Specified flag stays
            // false.
            ClientShopIdentificationType objShopInfo = new ClientShopIdentificationType();
            if (request.ShopInformationI.ShopID > 0)
            {
                objShopInfo.ShopID = request.ShopInformationI.ShopID;
                objShopInfo.ShopIDSpecified = true;
            }
            if (request.ShopInformationI.DeskID > 0)
            {
                objShopInfo.DeskID = request.ShopInformationI.DeskID;
                objShopInfo.DeskIDSpecified = true;
            }
            objSearchRequest.ShopInfo.Item = objShopInfo;

            // traveller info
            if (request.TouristTokenI != null)
            {
                objSearchRequest.TravellerIdentifier = new TravellerIdentifierType();
                // The lookup value sent depends on the token type. Types C, I, G, B and O send the
                // stored lookup value minus its first two characters, and type M sends the display
                // value instead. Any other type leaves the lookup value unset, while the masked
                // value below is still copied.
                switch (request.TouristTokenI.TokenType)
                {
                    case "C":
                    case "I":
                    case "G":
                    case "B":
                    case "O":
                        // Substring(2) drops a two-character lead, so a lookup value of "C+12345"
                        // is sent as "12345".
                        objSearchRequest.TravellerIdentifier.IdentifierLookupValue = request.TouristTokenI.TokenLookupValue.Substring(2);
                        break;
                    case "M":
                        objSearchRequest.TravellerIdentifier.IdentifierLookupValue = request.TouristTokenI.TokenDisplayValue;
                        break;
                }

                objSearchRequest.TravellerIdentifier.IdentifierMaskedValue = request.TouristTokenI.TokenMaskedValue;
            }
            // Name and passport filters are added alongside any token, and each is skipped when
            // null or empty, so several criteria can go out together.
            if (!string.IsNullOrEmpty(request.TouristFirstName))
                objSearchRequest.TravellerFirstName = request.TouristFirstName;
            if (!string.IsNullOrEmpty(request.TouristLastName))
                objSearchRequest.TravellerLastName = request.TouristLastName;
            if (!string.IsNullOrEmpty(request.TouristPassportNumber))
                objSearchRequest.TravellerPassportNumber = request.TouristPassportNumber;
            // The search body is attached last, pairing it with the SearchReq choice set near the
            // top.
            searchRequest.Message.Item = objSearchRequest;
            return searchRequest;
        }

        /// <summary>
        /// Copies one full cheque reply into slot 0 of txnResItem.ChequeI and returns the same
        /// item. The caller must already have allocated ChequeI with at least one slot. Shop and
        /// desk IDs are taken from the original request, and every other value comes from the
        /// reply. The reply's Shop, TotalAmounts and PurchaseDetails, and Traveller.Address
        /// whenever Traveller is present, are expected to be non-null.
        /// </summary>
        private static ITransactionResultItem PopulateType_FullCheque(ITransactionSearchItem request, ITransactionResultItem txnResItem, TalviTia.GripsNow.SocketClient.GMX.V1303.ChequeResponseType objCheque)
        {
            txnResItem.ChequeI[0] = new Cheque();
            txnResItem.ChequeI[0].IssueDate = objCheque.IssueDateTime;
            txnResItem.ChequeI[0].DocIdentifierNumericCode = objCheque.NumericDocIdentifier;

            txnResItem.ChequeI[0].RefundI = new RefundDetails();
            // The reply's totals map one to one onto the refund details, with ServiceFee landing
            // in TotalFeeAmount.
            txnResItem.ChequeI[0].RefundI.TotalGrossAmount = objCheque.TotalAmounts.GrossAmount;
            txnResItem.ChequeI[0].RefundI.TotalRefundAmount = objCheque.TotalAmounts.RefundAmount;
            txnResItem.ChequeI[0].RefundI.AdminCharge = objCheque.TotalAmounts.AdminCharge;
            txnResItem.ChequeI[0].RefundI.TotalFeeAmount = objCheque.TotalAmounts.ServiceFee;
            txnResItem.ChequeI[0].RefundI.TotalVATAmount = objCheque.TotalAmounts.VATAmount;
            txnResItem.ChequeI[0].FreeText = objCheque.FreeText;
            txnResItem.ChequeI[0].TransactionType = objCheque.TransactionType.ToString();
            txnResItem.ChequeI[0].ShopInvoiceNumber = objCheque.ShopInvoiceNumber;
            txnResItem.ChequeI[0].TourGuideNumber = objCheque.TourGuideNumber;
            txnResItem.ChequeI[0].IssueDate = objCheque.IssueDateTime;

            // Custom parameters are copied only when the list exists and has entries. An absent or
            // empty list leaves CustomParameters as the new Cheque holds it, rather than setting
            // an empty array.
            if (objCheque.CustomParameters != null)
            {
                if (objCheque.CustomParameters.cp != null && objCheque.CustomParameters.cp.Length > 0)
                {
                    List<ExtInfo> CustomParams = new List<ExtInfo>();
                    for (int i = 0; i < objCheque.CustomParameters.cp.Length; i++)
                    {
                        ExtInfo cParam = new ExtInfo();
                        cParam.Key = objCheque.CustomParameters.cp[i].Key;
                        cParam.Value = objCheque.CustomParameters.cp[i].Value;
                        CustomParams.Add(cParam);
                    }
                    txnResItem.ChequeI[0].CustomParameters = CustomParams.ToArray();
                }
            }
            // object.Equals(x, null) is a plain null test. With no Traveller, no tourist details
            // are created here, though the token block further down may still create an empty one.
            if (!object.Equals(objCheque.Traveller, null))
            {
                txnResItem.ChequeI[0].TouristI = new TouristDetails();
                txnResItem.ChequeI[0].TouristI.FirstName = objCheque.Traveller.FirstName;
                txnResItem.ChequeI[0].TouristI.LastName = objCheque.Traveller.LastName;
                txnResItem.ChequeI[0].TouristI.DateOfBirth = objCheque.Traveller.DateOfBirth;
                if (!object.Equals(objCheque.Traveller.TravelDetails, null))
                    txnResItem.ChequeI[0].TouristI.ArrivalDate = objCheque.Traveller.TravelDetails.ArrivalDate;
                txnResItem.ChequeI[0].TouristI.StatusOfResidence = objCheque.Traveller.StatusOfResidence;

                // This writes back into the reply object, marking its birth date as given when the
                // copied date is not MinValue. The result item is not changed by this line.
                objCheque.Traveller.DateOfBirthSpecified = !(txnResItem.ChequeI[0].TouristI.DateOfBirth.Equals(DateTime.MinValue));

                // Country code and name are first taken from the passport. The address block below
                // then overwrites them: the name always, and the code whenever the address has
                // one. int.Parse needs a numeric string, and a non-numeric code throws a
                // FormatException.
                if (!object.Equals(objCheque.Traveller.Passport, null))
                {
                    txnResItem.ChequeI[0].TouristI.PassportNumber = objCheque.Traveller.Passport.PassportNumber;
                    txnResItem.ChequeI[0].TouristI.PassportNumISOCode = objCheque.Traveller.Passport.PassportCountryCode;
                    txnResItem.ChequeI[0].TouristI.PassportIssuedBy = objCheque.Traveller.Passport.PassportCountryName;
                    txnResItem.ChequeI[0].TouristI.CountryName = objCheque.Traveller.Passport.PassportCountryName;
                    if (!string.IsNullOrEmpty(objCheque.Traveller.Passport.PassportCountryCode))
                        txnResItem.ChequeI[0].TouristI.CountryCode = int.Parse(objCheque.Traveller.Passport.PassportCountryCode);
                }

                txnResItem.ChequeI[0].TouristI.Zip = objCheque.Traveller.Address.PostalCode;

                if (!string.IsNullOrEmpty(objCheque.Traveller.Address.CountryCode))
                    txnResItem.ChequeI[0].TouristI.CountryCode = int.Parse(objCheque.Traveller.Address.CountryCode);
                txnResItem.ChequeI[0].TouristI.CountryName = objCheque.Traveller.Address.CountryName;
                txnResItem.ChequeI[0].TouristI.City = objCheque.Traveller.Address.Town;

                txnResItem.ChequeI[0].TouristI.EmailAddress = objCheque.Traveller.Email;
                txnResItem.ChequeI[0].TouristI.Street = objCheque.Traveller.Address.Street;

                if (!object.Equals(objCheque.Traveller.TravelDetails, null))
                {
                    txnResItem.ChequeI[0].TouristI.PortOfEntry = objCheque.Traveller.TravelDetails.PortOfEntry;
                    // A MinValue departure date is treated as absent and not copied. The birth and
                    // arrival dates above are copied as they are.
                    if (!objCheque.Traveller.TravelDetails.DepartureDate.Equals(DateTime.MinValue))
                        txnResItem.ChequeI[0].TouristI.DepartureDate = objCheque.Traveller.TravelDetails.DepartureDate;
                    if (!string.IsNullOrEmpty(objCheque.Traveller.TravelDetails.FinalDestinationCountryCode))
                        txnResItem.ChequeI[0].TouristI.FinalDestinationCountryCode = int.Parse(objCheque.Traveller.TravelDetails.FinalDestinationCountryCode);
                    if (!string.IsNullOrEmpty(objCheque.Traveller.TravelDetails.FinalDestinationCountryName))
                        txnResItem.ChequeI[0].TouristI.FinalDestinationCountryName = objCheque.Traveller.TravelDetails.FinalDestinationCountryName;
                }
            }

            // All four shop and desk IDs, including the legacy ones, are echoed from the search
            // request rather than read from the reply.
            txnResItem.ChequeI[0].ShopI = new ShopData();
            txnResItem.ChequeI[0].ShopI.DeskID = request.ShopInformationI.DeskID;
            txnResItem.ChequeI[0].ShopI.ShopID = request.ShopInformationI.ShopID;
            txnResItem.ChequeI[0].ShopI.ShopLegacyID = request.ShopInformationI.ShopLegacyID;
            txnResItem.ChequeI[0].ShopI.DeskLegacyID = request.ShopInformationI.DeskLegacyID;

            if (!string.IsNullOrEmpty(objCheque.Shop.ClientIdentification.ShopCountryCode))
                txnResItem.ChequeI[0].ShopI.ShopCountryCode = int.Parse(objCheque.Shop.ClientIdentification.ShopCountryCode);
            txnResItem.ChequeI[0].ShopI.ShopName1 = objCheque.Shop.Name1;
            txnResItem.ChequeI[0].ShopI.ShopName2 = objCheque.Shop.Name2;
            txnResItem.ChequeI[0].ShopI.ShopZip = objCheque.Shop.PostalCode;
            txnResItem.ChequeI[0].ShopI.ShopCity = objCheque.Shop.Town;
            txnResItem.ChequeI[0].ShopI.ShopCode = objCheque.Shop.ShopCode.ToString();
            txnResItem.ChequeI[0].ShopI.ShopAddress1 = objCheque.Shop.Address1;
            txnResItem.ChequeI[0].ShopI.ShopAddress2 = objCheque.Shop.Address2;
            // PaymentInfo is always created, so callers get an empty object rather than null when
            // the reply has no refund target.
            txnResItem.ChequeI[0].PaymentInfo = new PaymentInformation();
            // Each refund method is copied only when present, so a bank cheque, a bank transfer
            // and a credit card can all be filled at once. CashInStore is copied whenever a refund
            // target exists.
            if (!object.Equals(objCheque.Traveller, null) && !object.Equals(objCheque.Traveller.RefundTarget, null))
            {
                if (!object.Equals(objCheque.Traveller.RefundTarget.BankCheque, null))
                {
                    txnResItem.ChequeI[0].PaymentInfo.BankCheque = new BankCheque();
                    txnResItem.ChequeI[0].PaymentInfo.BankCheque.AlternativeAddressCity = objCheque.Traveller.RefundTarget.BankCheque.Town;
                    if (!string.IsNullOrEmpty(objCheque.Traveller.RefundTarget.BankCheque.CountryCode))
                        txnResItem.ChequeI[0].PaymentInfo.BankCheque.AlternativeAddressCountryCode = int.Parse(objCheque.Traveller.RefundTarget.BankCheque.CountryCode);
                    txnResItem.ChequeI[0].PaymentInfo.BankCheque.AlternativeAddressStreet = objCheque.Traveller.RefundTarget.BankCheque.Street;
                    txnResItem.ChequeI[0].PaymentInfo.BankCheque.AlternativeAddressZip = objCheque.Traveller.RefundTarget.BankCheque.PostalCode;
                    txnResItem.ChequeI[0].PaymentInfo.BankCheque.Currency = objCheque.Traveller.RefundTarget.BankCheque.CurrencyCode;
                }

                if (!object.Equals(objCheque.Traveller.RefundTarget.BankAccount, null))
                {
                    txnResItem.ChequeI[0].PaymentInfo.BankTransfer = new BankTransfer();
                    txnResItem.ChequeI[0].PaymentInfo.BankTransfer.AccountHolder = objCheque.Traveller.RefundTarget.BankAccount.AccountHolder;
                    txnResItem.ChequeI[0].PaymentInfo.BankTransfer.AccountNumber = objCheque.Traveller.RefundTarget.BankAccount.AccountNumber;
                    txnResItem.ChequeI[0].PaymentInfo.BankTransfer.BankAddress = objCheque.Traveller.RefundTarget.BankAccount.BankAddress;
                    txnResItem.ChequeI[0].PaymentInfo.BankTransfer.BankCode = objCheque.Traveller.RefundTarget.BankAccount.BankCode;
                    txnResItem.ChequeI[0].PaymentInfo.BankTransfer.BankName = objCheque.Traveller.RefundTarget.BankAccount.BankName;
                }
                txnResItem.ChequeI[0].PaymentInfo.CashInStore = objCheque.Traveller.RefundTarget.CashInStore;

                if (!object.Equals(objCheque.Traveller.RefundTarget.CreditCard, null))
                {
                    txnResItem.ChequeI[0].PaymentInfo.CreditCard = new CreditCardInformation();
                    txnResItem.ChequeI[0].PaymentInfo.CreditCard.CardholderName = objCheque.Traveller.RefundTarget.CreditCard.CardholderName;
                    // Only the card's display form reaches the result, stored in the masked-number
                    // field.
                    txnResItem.ChequeI[0].PaymentInfo.CreditCard.CreditCardNumberMasked = objCheque.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;
                }
            }
            // Purchase items are flattened into one list, and each entry repeats its receipt's
            // date and number. For example, two receipts holding three items and one item give
            // four DetailedAmounts. Each receipt's PurchaseItems must be non-null.
            List<DetailedAmounts> tmpDetailedAmounts = new List<DetailedAmounts>();
            for (int i = 0; i < objCheque.PurchaseDetails.Length; i++)
            {
                for (int j = 0; j < objCheque.PurchaseDetails[i].PurchaseItems.Length; j++)
                {
                    DetailedAmounts am = new DetailedAmounts();
                    am.ReceiptDate = objCheque.PurchaseDetails[i].ReceiptDateTime;
                    am.ReceiptNumber = objCheque.PurchaseDetails[i].ReceiptNumber;
                    am.VATRate = objCheque.PurchaseDetails[i].PurchaseItems[j].VATRate;
                    am.GrossAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].GrossAmount;
                    am.VATAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].VATAmount;
                    am.NetAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].NetAmount;
                    am.Quantity = objCheque.PurchaseDetails[i].PurchaseItems[j].Quantity;
                    am.UnitGrossAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitGrossAmount;
                    am.UnitVATAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitVATAmount;
                    am.UnitNetAmount = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitNetAmount;

                    am.GoodDescription = objCheque.PurchaseDetails[i].PurchaseItems[j].GoodDescription;
                    am.GoodDetailDescription = objCheque.PurchaseDetails[i].PurchaseItems[j].GoodDetailDescription;
                    am.MeasurementUnit = objCheque.PurchaseDetails[i].PurchaseItems[j].MeasurementUnit;
                    am.UnitQuantity = objCheque.PurchaseDetails[i].PurchaseItems[j].UnitQuantity;
                    am.ProductCode = objCheque.PurchaseDetails[i].PurchaseItems[j].ProductCode;

                    // The luxury flag comes from the cheque totals, not from the item. When
                    // ICTAmount or ETAmount in the totals is positive, every item on the cheque is
                    // flagged alike.
                    if (objCheque.TotalAmounts.ICTAmount > 0 || objCheque.TotalAmounts.ETAmount > 0)
                        am.IsLuxury = true;

                    tmpDetailedAmounts.Add(am);
                }

            }
            txnResItem.ChequeI[0].Amounts = tmpDetailedAmounts.ToArray();

            // A reply with a TravellerIdentifier but no Traveller gets an empty TouristDetails to
            // carry the token.
            if (!object.Equals(objCheque.TravellerIdentifier, null))
            {
                // The display and lookup values are copied as given, and only the type is derived.
                TravellerToken tmpTravellerToken = new TravellerToken();
                tmpTravellerToken.TokenDisplayValue = objCheque.TravellerIdentifier.IdentifierDisplayValue;
                tmpTravellerToken.TokenLookupValue = objCheque.TravellerIdentifier.IdentifierLookupValue;
                // The token type is the part of the lookup value before the first '+'. So "M+123"
                // yields type "M", and a value without '+' yields the whole string.
                tmpTravellerToken.TokenType = objCheque.TravellerIdentifier.IdentifierLookupValue.ToString().Split('+')[0];
                if (txnResItem.ChequeI[0].TouristI == null)
                    txnResItem.ChequeI[0].TouristI = new TouristDetails();
                txnResItem.ChequeI[0].TouristI.TokenI = tmpTravellerToken;
                // The token object was already attached to TouristI above, so changing its display
                // value here still shows up in the result. For example, a type M display value of
                // "4912" becomes "004912".
                if (!string.IsNullOrEmpty(objCheque.TravellerIdentifier.IdentifierDisplayValue) && (tmpTravellerToken.TokenType.Equals("M")))
                {
                    //if number doesn't start with 00, add it
                    const string prefix = "00";
                    string displayValue = objCheque.TravellerIdentifier.IdentifierDisplayValue;
                    if (!displayValue.Substring(0, 2).Equals(prefix))
                        tmpTravellerToken.TokenDisplayValue = prefix + objCheque.TravellerIdentifier.IdentifierDisplayValue;
                }
            }


            return txnResItem;
        }

        /// <summary>
        /// Fills one Cheque per overview entry, in reply order, with a summary: traveller name,
        /// passport number, totals, both document identifier forms, status and issue date. ChequeI
        /// must already have at least as many slots as the reply has overviews. Slots beyond that
        /// are left untouched, and request is not read.
        /// </summary>
        private static ITransactionResultItem PopulateType_Overview(ITransactionSearchItem request, ITransactionResultItem objTxnRes, TalviTia.GripsNow.SocketClient.GMX.V1303.ChequeOverviewsType objOverview)
        {
            //txn. result item for overview req. will have different properties filled
            for (int i = 0; i < objOverview.Overview.Length; i++)
            {
                objTxnRes.ChequeI[i] = new Cheque();
                objTxnRes.ChequeI[i].TouristI = new TouristDetails();
                objTxnRes.ChequeI[i].TouristI.FirstName = objOverview.Overview[i].TravellerFirstName;
                objTxnRes.ChequeI[i].TouristI.LastName = objOverview.Overview[i].TravellerLastName;
                objTxnRes.ChequeI[i].RefundI = new RefundDetails();
                objTxnRes.ChequeI[i].RefundI.TotalGrossAmount = objOverview.Overview[i].TotalGrossAmount;
                objTxnRes.ChequeI[i].RefundI.TotalRefundAmount = objOverview.Overview[i].TotalRefundAmount;
                objTxnRes.ChequeI[i].DocIdentifierDelimitedCode = objOverview.Overview[i].DelimitedDocIdentifier;
                objTxnRes.ChequeI[i].DocIdentifierNumericCode = objOverview.Overview[i].NumericDocIdentifier;
                objTxnRes.ChequeI[i].TouristI.PassportNumber = objOverview.Overview[i].PassportNumber;
                objTxnRes.ChequeI[i].Status = objOverview.Overview[i].Status;
                objTxnRes.ChequeI[i].IssueDate = objOverview.Overview[i].IssueDateTime;
            }

            return objTxnRes;
        }

        /// <summary>
        /// Writes the same single traveller into every slot of the caller-sized ChequeI array,
        /// replacing whatever was there. An array of length three therefore ends up with three
        /// identical tourist records. Passport, TravelDetails and Address must be present in the
        /// reply. Unlike the full-cheque mapper, only the address supplies the country code and
        /// name.
        /// </summary>
        private static ITransactionResultItem PopulateType_Tourist(ITransactionSearchItem request, ITransactionResultItem objTxnRes, TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerResponseType objTourist)
        {
            //txn. result item for traveller req. will have different properties filled
            for (int i = 0; i < objTxnRes.ChequeI.Length; i++)
            {
                objTxnRes.ChequeI[i] = new Cheque();
                objTxnRes.ChequeI[i].TouristI = new TouristDetails();
                objTxnRes.ChequeI[i].TouristI.FirstName = objTourist.FirstName;
                objTxnRes.ChequeI[i].TouristI.LastName = objTourist.LastName;
                objTxnRes.ChequeI[i].TouristI.DateOfBirth = objTourist.DateOfBirth;

                objTxnRes.ChequeI[i].TouristI.StatusOfResidence = objTourist.StatusOfResidence;
                objTxnRes.ChequeI[i].TouristI.PassportNumber = objTourist.Passport.PassportNumber;
                objTxnRes.ChequeI[i].TouristI.PassportNumISOCode = objTourist.Passport.PassportCountryCode;
                objTxnRes.ChequeI[i].TouristI.PassportIssuedBy = objTourist.Passport.PassportCountryName;
                objTxnRes.ChequeI[i].TouristI.PortOfEntry = objTourist.TravelDetails.PortOfEntry;
                objTxnRes.ChequeI[i].TouristI.Zip = objTourist.Address.PostalCode;
                if (!string.IsNullOrEmpty(objTourist.Address.CountryCode))
                    objTxnRes.ChequeI[i].TouristI.CountryCode = int.Parse(objTourist.Address.CountryCode);
                objTxnRes.ChequeI[i].TouristI.CountryName = objTourist.Address.CountryName;
                objTxnRes.ChequeI[i].TouristI.City = objTourist.Address.Town;
                objTxnRes.ChequeI[i].TouristI.EmailAddress = objTourist.Email;
                objTxnRes.ChequeI[i].TouristI.Street = objTourist.Address.Street;
            }

            return objTxnRes;
        }

        /// <summary>
        /// Unlike the other mappers, this one sizes ChequeI itself, with one Cheque per traveller
        /// in the reply. A null traveller list gives an empty array rather than null, so the loop
        /// below simply does not run. Each traveller's Passport, TravelDetails and Address must be
        /// present.
        /// </summary>
        private static ITransactionResultItem Populate_SearchTraveller(ITransactionSearchItem request, ITransactionResultItem objTxnRes, TalviTia.GripsNow.SocketClient.GMX.V1303.TxTravellerListType objTraveller)
        {
            //txn. result item for traveller req. will have different properties filled
            objTxnRes.ChequeI = new ICheque[objTraveller.Traveller == null ? 0 : objTraveller.Traveller.Length];
            for (int i = 0; i < objTxnRes.ChequeI.Length; i++)
            {
                objTxnRes.ChequeI[i] = new Cheque();
                objTxnRes.ChequeI[i].TouristI = new TouristDetails();
                objTxnRes.ChequeI[i].TouristI.FirstName = objTraveller.Traveller[i].FirstName;
                objTxnRes.ChequeI[i].TouristI.LastName = objTraveller.Traveller[i].LastName;
                objTxnRes.ChequeI[i].TouristI.DateOfBirth = objTraveller.Traveller[i].DateOfBirth;
                objTxnRes.ChequeI[i].TouristI.StatusOfResidence = objTraveller.Traveller[i].StatusOfResidence;
                objTxnRes.ChequeI[i].TouristI.PassportNumber = objTraveller.Traveller[i].Passport.PassportNumber;
                objTxnRes.ChequeI[i].TouristI.PassportNumISOCode = objTraveller.Traveller[i].Passport.PassportCountryCode;
                objTxnRes.ChequeI[i].TouristI.PassportIssuedBy = objTraveller.Traveller[i].Passport.PassportCountryName;
                objTxnRes.ChequeI[i].TouristI.PortOfEntry = objTraveller.Traveller[i].TravelDetails.PortOfEntry;
                objTxnRes.ChequeI[i].TouristI.Zip = objTraveller.Traveller[i].Address.PostalCode;
                if (!string.IsNullOrEmpty(objTraveller.Traveller[i].Address.CountryCode))
                    objTxnRes.ChequeI[i].TouristI.CountryCode = int.Parse(objTraveller.Traveller[i].Address.CountryCode);
                objTxnRes.ChequeI[i].TouristI.CountryName = objTraveller.Traveller[i].Address.CountryName;
                objTxnRes.ChequeI[i].TouristI.City = objTraveller.Traveller[i].Address.Town;
                objTxnRes.ChequeI[i].TouristI.EmailAddress = objTraveller.Traveller[i].Email;
                objTxnRes.ChequeI[i].TouristI.Street = objTraveller.Traveller[i].Address.Street;
            }
            return objTxnRes;
        }

        /// <summary>
        /// Deserializes the raw reply text into the response envelope and returns it only when the
        /// message item is not an error payload. An error reply becomes an Exception whose message
        /// joins the error code and text with " - ", so callers see one string for both.
        /// </summary>
        private GRIPSMXResponseType ParseResponse(string response)
        {
            GRIPSMXResponseType ret;
            ret = SerializerHelper.Deserialize(response, typeof(GRIPSMXResponseType)) as GRIPSMXResponseType;
            // The check compares exact runtime types, so only an item whose type is exactly
            // ErrorMessageResponseType is raised as an error here.
            if (ret.Message.Item.GetType() == typeof(ErrorMessageResponseType))
            {
                ErrorMessageResponseType resEx = ret.Message.Item as ErrorMessageResponseType;
                throw new Exception(resEx.ErrorCode + " - " + resEx.Message);
            }
            return ret;
        }

    }

    /// <summary>
    /// Certificate policy that accepts a server certificate only when the reported validation
    /// problem code is zero. Any nonzero problem makes it reject the certificate.
    /// </summary>
    public class StrictCertificatePolicy : ICertificatePolicy
    {
        public StrictCertificatePolicy()
        { }

        /// <summary>
        /// sp, cert and req are not consulted, so the decision rests on problem alone.
        /// </summary>
        public bool CheckValidationResult(ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, WebRequest req, int problem)
        {
            return problem == 0;
        }
    }
}
