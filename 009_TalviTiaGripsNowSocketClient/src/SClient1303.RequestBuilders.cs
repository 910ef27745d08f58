/*
 * Builds the request messages that SClient1303 sends for amending a rendered cheque, reissuing a
 * cheque, reading the global configuration, calculating refund totals and searching transactions.
 * Each builder gets an envelope from BuildRequestMessage for its operation, sets
 * Message.ItemElementName to the matching choice, fills a typed request object from the interface
 * data and stores it in Message.Item, so the choice name and the stored object must agree.
 * Value-typed fields are paired with XxxSpecified flags, and a field is only written when its flag
 * is true, which is why most assignments set one. The amend and totals builders map AmountsI
 * entries to receipts in the same way. The amend builder also rewrites the caller's traveller
 * token value in place.
 */
using System;

namespace TalviTia.GripsNow.SocketClient {
    public partial class SClient1303 : TalviTia.GripsNow.Interfaces.IGripsNow {
        //Builds the AmendRenderedChequeRequest message
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildAmendRenderedChequeRequest(TalviTia.GripsNow.Interfaces.Data.IAmendRequest request) {
            // Produces an AmendRenderedCheque message: a complete ChequeRequestType describing the
            // cheque as it should now read, wrapped in a ChangeChequeRequestType that also carries
            // the numeric document identifiers of the cheque being changed. The operation passed
            // here and the ChangeTFSFormReq choice set next describe the ChangeChequeRequestType
            // that is stored in Message.Item at the end.
            TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType gmxRequest = this.BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.AmendRenderedCheque);
            gmxRequest.Message.ItemElementName = TalviTia.GripsNow.SocketClient.GMX.V1303.ItemChoiceType1.ChangeTFSFormReq;
            // Outer wrapper; it receives chrRequest and the document identifiers only after the
            // whole cheque body has been filled.
            TalviTia.GripsNow.SocketClient.GMX.V1303.ChangeChequeRequestType crtCReq = new TalviTia.GripsNow.SocketClient.GMX.V1303.ChangeChequeRequestType();

            #region Basic cheque properties (custom parameters, ServiceID, shop)
            TalviTia.GripsNow.SocketClient.GMX.V1303.ChequeRequestType chrRequest = new TalviTia.GripsNow.SocketClient.GMX.V1303.ChequeRequestType();
            // The container is created even when the caller supplies no list; in that case cp
            // stays null and no parameters are sent.
            chrRequest.CustomParameters = new TalviTia.GripsNow.SocketClient.GMX.V1303.CustomParameterListType();
            if (request.ChequeRequestI.CustomParameterList != null) {
                int parameterCount = request.ChequeRequestI.CustomParameterList.Count;
                // Sized to the caller's count and copied index by index, so the order is kept; an
                // empty list gives a zero-length array.
                chrRequest.CustomParameters.cp = new TalviTia.GripsNow.SocketClient.GMX.V1303.CustomParameterListTypeCP[parameterCount];
                for (int i = 0; i < parameterCount; i++) {
                    chrRequest.CustomParameters.cp[i] = new TalviTia.GripsNow.SocketClient.GMX.V1303.CustomParameterListTypeCP();
                    chrRequest.CustomParameters.cp[i].Value = request.ChequeRequestI.CustomParameterList[i].Value;
                    chrRequest.CustomParameters.cp[i].Key = request.ChequeRequestI.CustomParameterList[i].Key;
                }
            }
            chrRequest.FreeText = request.ChequeRequestI.FreeText;
            chrRequest.SalesAssistantCode = request.ChequeRequestI.SalesAssistantCode;
            // ServiceID comes from ChequeDetailsI, not from the top level of ChequeRequestI.
            chrRequest.ServiceID = request.ChequeRequestI.ChequeDetailsI.ServiceID;
            chrRequest.ShopInfo = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType();
            // The country code is sent in its ToString form.
            chrRequest.ShopInfo.ShopCountryCode = request.ChequeRequestI.ShopInfoI.ShopCountryCode.ToString();
            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType shopInfoI = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType();
            shopInfoI.ShopID = request.ChequeRequestI.ShopInfoI.ShopID;
            // ShopID and DeskID are always flagged as specified here, so a zero id is sent as
            // zero; the search builder instead leaves out ids that are not positive.
            shopInfoI.ShopIDSpecified = true;
            shopInfoI.DeskID = request.ChequeRequestI.ShopInfoI.DeskID;
            shopInfoI.DeskIDSpecified = true;
            chrRequest.ShopInfo.Item = shopInfoI;
            chrRequest.ShopInvoiceNumber = request.ChequeRequestI.ShopInvoiceNumber;
            chrRequest.TourGuideNumber = request.ChequeRequestI.TourGuideNumber;
            #endregion
            #region Purchase details, refund target, traveller and VAT off
            // One ReceiptType per AmountsI entry, in the same order.
            chrRequest.PurchaseDetails = new TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType[request.ChequeRequestI.ChequeDetailsI.AmountsI.Length];
            for (int i = 0; i < chrRequest.PurchaseDetails.Length; i++) {
                chrRequest.PurchaseDetails[i] = new TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType();
                chrRequest.PurchaseDetails[i].ReceiptNumber = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].ReceiptNumber;
                chrRequest.PurchaseDetails[i].ReceiptDateTime = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].ReceiptDate;
                // A receipt with no date of its own (DateTime.MinValue) takes the cheque's
                // PurchaseDate, but only when that date is set; if both are MinValue the receipt
                // keeps MinValue.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[i].ReceiptDate == DateTime.MinValue && request.ChequeRequestI.PurchaseDate > DateTime.MinValue) {
                    chrRequest.PurchaseDetails[i].ReceiptDateTime = request.ChequeRequestI.PurchaseDate;
                }
                // Drops the time of day: the date part is formatted and parsed back with the
                // current culture, and .Date is taken again, so ReceiptDateTime ends up at
                // midnight of the receipt's day.
                string hlpDateString = chrRequest.PurchaseDetails[i].ReceiptDateTime.Date.ToString();
                DateTime hlpDateDate = DateTime.Parse(hlpDateString);
                chrRequest.PurchaseDetails[i].ReceiptDateTime = hlpDateDate.Date;
                chrRequest.PurchaseDetails[i].ReceiptDateTimeSpecified = true; //else it won't be serialized

                //Only 1 Item
                chrRequest.PurchaseDetails[i].PurchaseItems = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchaseItemType[1];
                // Each receipt carries exactly one purchase item built from the same AmountsI
                // entry, so the amounts on the item equal the amounts of the whole entry.
                chrRequest.PurchaseDetails[i].PurchaseItems[0] = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchaseItemType();
                chrRequest.PurchaseDetails[i].PurchaseItems[0].GrossAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].GrossAmount;
                // Flagging every amount as specified makes zero amounts appear in the message
                // rather than being left out.
                chrRequest.PurchaseDetails[i].PurchaseItems[0].GrossAmountSpecified = true;
                chrRequest.PurchaseDetails[i].PurchaseItems[0].NetAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].NetAmount;
                chrRequest.PurchaseDetails[i].PurchaseItems[0].NetAmountSpecified = true;
                chrRequest.PurchaseDetails[i].PurchaseItems[0].VATAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].VATAmount;
                chrRequest.PurchaseDetails[i].PurchaseItems[0].VATAmountSpecified = true;
                chrRequest.PurchaseDetails[i].PurchaseItems[0].VATRate = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].VATRate;
                chrRequest.PurchaseDetails[i].PurchaseItems[0].Quantity = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].Quantity;
                chrRequest.PurchaseDetails[i].PurchaseItems[0].QuantitySpecified = true;

                //////if detailed amounts, fill up special tax information
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[i].GetType() == typeof(TalviTia.GripsNow.Interfaces.DetailedAmounts)) {
                    TalviTia.GripsNow.Interfaces.DetailedAmounts detailedInfo = (TalviTia.GripsNow.Interfaces.DetailedAmounts)request.ChequeRequestI.ChequeDetailsI.AmountsI[i];
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].GoodDescription = detailedInfo.GoodDescription;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].GoodDetailDescription = detailedInfo.GoodDetailDescription;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].ProductCode = detailedInfo.ProductCode;
                    // No special tax entries are sent for detailed amounts.
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].SpecialTaxes = null;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitGrossAmount = detailedInfo.UnitGrossAmount;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitGrossAmountSpecified = true;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitNetAmount = detailedInfo.UnitNetAmount;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitNetAmountSpecified = true;
                    // Quantity is overwritten with the DetailedAmounts value.
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].Quantity = detailedInfo.Quantity;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].QuantitySpecified = true;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitVATAmount = detailedInfo.UnitVATAmount;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitVATAmountSpecified = true;
                    chrRequest.PurchaseDetails[i].PurchaseItems[0].ProductCode = detailedInfo.ProductCode;
                    // UnitQuantity is sent only when positive; zero or negative values leave the
                    // field and its flag unset.
                    if (detailedInfo.UnitQuantity > 0.0m) {
                        chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitQuantity = detailedInfo.UnitQuantity;
                        chrRequest.PurchaseDetails[i].PurchaseItems[0].UnitQuantitySpecified = true;
                    }
                    // MeasurementUnit and payment method are copied only when non-empty, so null
                    // and "" are both treated as absent.
                    if (!string.IsNullOrEmpty(detailedInfo.MeasurementUnit)) {
                        chrRequest.PurchaseDetails[i].PurchaseItems[0].MeasurementUnit = detailedInfo.MeasurementUnit;
                    }
                    if (!string.IsNullOrEmpty(detailedInfo.PurchasePaymentMethod)) {
                        chrRequest.PurchaseDetails[i].PurchasePaymentMethods = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListType();
                        chrRequest.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod[1];
                        // The payment method text is matched to an enum member ignoring case; a
                        // string that matches no member makes Enum.Parse throw ArgumentException
                        // and the build fails.
                        TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod payMethodEnum = (TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod)System.Enum.Parse(typeof(TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod), detailedInfo.PurchasePaymentMethod, true);
                        chrRequest.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod[1];
                        chrRequest.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod[0] = payMethodEnum;
                    }
                }
            }

            //End "needed" gmxRequest fields

            if (request.ChequeRequestI.PaymentInfoI != null) {
                chrRequest.RefundTarget = new TalviTia.GripsNow.SocketClient.GMX.V1303.RefundTargetRequestType();
                if (request.ChequeRequestI.PaymentInfoI.CreditCardI != null) {
                    // RefundMethodID is a long on the wire, so the enum value is cast before it is
                    // stored.
                    chrRequest.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.CreditCard;
                    chrRequest.RefundTarget.CreditCard = new TalviTia.GripsNow.SocketClient.GMX.V1303.CreditCardRequestType();
                    // The card number is passed on as the encrypted and masked forms the caller
                    // supplies, together with the key id that goes with the encrypted form.
                    chrRequest.RefundTarget.CreditCard.CreditCardNumberEncrypted = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberEncrypted;
                    chrRequest.RefundTarget.CreditCard.CreditCardNumberMasked = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberMasked;
                    chrRequest.RefundTarget.CreditCard.KeyId = request.ChequeRequestI.PaymentInfoI.CreditCardI.KeyId;
                } else if (request.ChequeRequestI.PaymentInfoI.BankTransferI != null) {
                    chrRequest.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.BankTransfer;
                    chrRequest.RefundTarget.BankAccount = new TalviTia.GripsNow.SocketClient.GMX.V1303.BankAccountType();
                    chrRequest.RefundTarget.BankAccount.AccountHolder = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountHolder;
                    chrRequest.RefundTarget.BankAccount.AccountNumber = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountNumber;
                    chrRequest.RefundTarget.BankAccount.BankAddress = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankAddress;
                    chrRequest.RefundTarget.BankAccount.BankCode = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankCode;
                    chrRequest.RefundTarget.BankAccount.BankName = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankName;
                } else if (request.ChequeRequestI.PaymentInfoI.CashInStore) {
                    // Both the method id and the CashInStore flag with its Specified partner are
                    // set, so the choice appears in both fields.
                    chrRequest.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.CashInStore;
                    chrRequest.RefundTarget.CashInStore = true;
                    chrRequest.RefundTarget.CashInStoreSpecified = true;
                } else if (request.ChequeRequestI.PaymentInfoI.BankChequeI != null) {
                    chrRequest.RefundTarget.BankCheque = new TalviTia.GripsNow.SocketClient.GMX.V1303.BankChequeType();
                    // With UseAlternativeAddress the cheque goes to the alternative address as a
                    // BankCheque; otherwise the traveller's own address is used and the method
                    // becomes InsurancePostalCheque. If neither holds, BankCheque stays empty and
                    // RefundMethodID is not set on this path.
                    if (request.ChequeRequestI.PaymentInfoI.BankChequeI.UseAlternativeAddress) { //alternative address Bankcheque
                        chrRequest.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.BankCheque;
                        chrRequest.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCountryCode.ToString();
                        chrRequest.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                        chrRequest.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressZip;
                        chrRequest.RefundTarget.BankCheque.Street = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressStreet;
                        chrRequest.RefundTarget.BankCheque.Town = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCity;
                    } else if (request.ChequeRequestI.TouristInfoI != null) {
                        chrRequest.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.InsurancePostalCheque;
                        chrRequest.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                        // The currency still comes from BankChequeI even though the address comes
                        // from TouristInfoI.
                        chrRequest.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                        chrRequest.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                        chrRequest.RefundTarget.BankCheque.Street = request.ChequeRequestI.TouristInfoI.Address;
                        chrRequest.RefundTarget.BankCheque.Town = request.ChequeRequestI.TouristInfoI.City;
                    }
                } else { //No Refund Method allowed
                    // PaymentInfoI is present but names no method, so a fresh target with NoRefund
                    // replaces the one allocated above.
                    chrRequest.RefundTarget = new TalviTia.GripsNow.SocketClient.GMX.V1303.RefundTargetRequestType();
                    chrRequest.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.NoRefund;
                }
            } else {
                // With no payment information at all the request is sent with NoRefund, so
                // RefundTarget is never left null.
                chrRequest.RefundTarget = new TalviTia.GripsNow.SocketClient.GMX.V1303.RefundTargetRequestType();
                chrRequest.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.NoRefund;
            }

            //Only allocate the next members if appropriate info is provided (tourist, vatoff info)
            if (request.ChequeRequestI.TouristInfoI != null) {
                // Traveller, passport and travel details are only built when tourist data exists;
                // without it these elements are left null.
                chrRequest.Traveller = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerRequestType();
                chrRequest.Traveller.Address = new TalviTia.GripsNow.SocketClient.GMX.V1303.AddressRequestType();
                chrRequest.Traveller.Address.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                chrRequest.Traveller.Address.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                chrRequest.Traveller.Address.Street = request.ChequeRequestI.TouristInfoI.Address;
                chrRequest.Traveller.Address.Town = request.ChequeRequestI.TouristInfoI.City;
                if (request.ChequeRequestI.TouristInfoI.DateOfBirth.HasValue) {
                    chrRequest.Traveller.DateOfBirth = request.ChequeRequestI.TouristInfoI.DateOfBirth.Value;
                } else {
                    // A missing date of birth is sent as DateTime.MinValue, since the flag below
                    // is set in both cases.
                    chrRequest.Traveller.DateOfBirth = DateTime.MinValue;
                }
                chrRequest.Traveller.DateOfBirthSpecified = true; //Needed otherwise the entire tourist data block wont be serialized if > DateTime.MinValue
                chrRequest.Traveller.Email = request.ChequeRequestI.TouristInfoI.EmailAddress;
                chrRequest.Traveller.FirstName = request.ChequeRequestI.TouristInfoI.FirstName;
                chrRequest.Traveller.LastName = request.ChequeRequestI.TouristInfoI.LastName;
                // StatusOfResidence and identity check are copied as supplied, with no defaults.
                chrRequest.Traveller.StatusOfResidence = request.ChequeRequestI.TouristInfoI.StatusOfResidence;
                chrRequest.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;
                chrRequest.Traveller.Passport = new TalviTia.GripsNow.SocketClient.GMX.V1303.PassportRequestType();
                // The passport country is taken from PassportNumISOCode, not from the address
                // country.
                chrRequest.Traveller.Passport.PassportCountryCode = request.ChequeRequestI.TouristInfoI.PassportNumISOCode;
                chrRequest.Traveller.Passport.PassportNumber = request.ChequeRequestI.TouristInfoI.PassportNumber;
                // TravellerIdentifier is a sibling of Traveller on the cheque request, set only
                // when the tourist has a token.
                if (request.ChequeRequestI.TouristInfoI.TokenI != null) {
                    chrRequest.TravellerIdentifier = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerIdentifierType();
                    // The lookup value is normalised before sending, and the new value is written
                    // back onto the caller's token, so the request object is changed by this
                    // build.
                    if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue != null) {
                        // Make it possible to distinguish unknown card from unregged member
                        if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith("M+")) {
                            // Example: "M+12345" becomes "0012345". Replace swaps every "M+" in
                            // the value, not only the leading one.
                            request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Replace("M+", "00");
                        }
                        // A value whose second character is '+' and that begins with its own token
                        // type loses its first two characters. Example: type "C", value "C+98765"
                        // becomes "98765". A value already rewritten above begins with "00", so
                        // this test fails for it unless the token type itself starts with "00".
                        if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.IndexOf('+') == 1
                            && request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith(request.ChequeRequestI.TouristInfoI.TokenI.TokenType)) {
                            request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Remove(0, 2);
                        }
                    }
                    // Copied after normalisation; a null lookup value is passed on as null.
                    chrRequest.TravellerIdentifier.IdentifierLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue;
                    chrRequest.TravellerIdentifier.IdentifierMaskedValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenMaskedValue;
                }
                // Arrival and departure are always flagged as specified, so unset dates go out as
                // DateTime.MinValue.
                chrRequest.Traveller.TravelDetails = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravelDetailsRequestType();
                chrRequest.Traveller.TravelDetails.ArrivalDate = request.ChequeRequestI.TouristInfoI.ArrivalDate;
                chrRequest.Traveller.TravelDetails.ArrivalDateSpecified = true;
                chrRequest.Traveller.TravelDetails.DepartureDate = request.ChequeRequestI.TouristInfoI.DepartureDate;
                chrRequest.Traveller.TravelDetails.DepartureDateSpecified = true;
                // Destination country is converted with ToString like the other country codes.
                chrRequest.Traveller.TravelDetails.FinalDestinationCountryCode = request.ChequeRequestI.TouristInfoI.FinalDestinationCountryCode.ToString();
                chrRequest.Traveller.TravelDetails.PortOfEntry = request.ChequeRequestI.TouristInfoI.PortOfEntry;
                chrRequest.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;
            }
            // VAT-off data is sent only when the cheque details carry it.
            if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI != null) {
                chrRequest.VATOff = new TalviTia.GripsNow.SocketClient.GMX.V1303.VATOffRequestType();
                chrRequest.VATOff.ShopTakesRisk = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.ShopTakesRisk;
                // Card expiry and company are added only when a credit card refund target exists;
                // both null checks are needed because PaymentInfoI may be absent.
                if (request.ChequeRequestI.PaymentInfoI != null && request.ChequeRequestI.PaymentInfoI.CreditCardI != null) {
                    chrRequest.VATOff.ExpirationMonth = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationMonth;
                    chrRequest.VATOff.ExpirationMonthSpecified = true;
                    chrRequest.VATOff.ExpirationYear = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationYear;
                    chrRequest.VATOff.ExpirationYearSpecified = true;
                    chrRequest.VATOff.CreditCardCompany = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardCompany;
                }
                // The traveller fee is optional inside VAT-off; its four values are copied one to
                // one.
                if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI != null) {
                    chrRequest.VATOff.TravellerFee = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerFeeType();
                    chrRequest.VATOff.TravellerFee.Gross = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.GrossAmount;
                    chrRequest.VATOff.TravellerFee.Net = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.NetAmount;
                    chrRequest.VATOff.TravellerFee.VAT = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatAmount;
                    chrRequest.VATOff.TravellerFee.VATRate = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatRate;
                }
            }

            #endregion
            // The finished cheque body goes into the wrapper's Item, next to the identifiers of
            // the cheque being amended.
            crtCReq.Item = chrRequest;
            crtCReq.NumericDocIdentifierList = new TalviTia.GripsNow.SocketClient.GMX.V1303.NumericDocIdentifierListType();
            // The identifier array is passed on as the caller supplies it, without checks.
            crtCReq.NumericDocIdentifierList.NumericDocIdentifier = request.NumericDocIDs;
            gmxRequest.Message.Item = crtCReq;
            return gmxRequest;
        }

        //Builds the reIssueRequest message
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildReIssueChequeRequest(TalviTia.GripsNow.Interfaces.Data.IReIssueRequest request) {
            // Produces a ReissueCheque message from the document identifier, the total gross
            // amount and the shop identification; no purchase lines or traveller data are sent.
            TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType gmxRequest = this.BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.ReissueCheque);
            gmxRequest.Message.ItemElementName = TalviTia.GripsNow.SocketClient.GMX.V1303.ItemChoiceType1.ReissueReq;
            TalviTia.GripsNow.SocketClient.GMX.V1303.ReIssueRequestType crtCReq = new TalviTia.GripsNow.SocketClient.GMX.V1303.ReIssueRequestType();

            crtCReq.NumericDocIdentifier = request.NumericDocIdentifier;
            crtCReq.TotalGrossAmount = request.TotalGrossAmount;
            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType shopInfo = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType();
            // Shop and desk identification is built by BuildShopInfo, the same helper used by the
            // configuration and totals builders, while the country code is set here.
            shopInfo.Item = this.BuildShopInfo(request.ShopI.ShopID, request.ShopI.DeskID);
            shopInfo.ShopCountryCode = request.ShopI.ShopCountryCode.ToString();
            crtCReq.ShopInfo = shopInfo;
            gmxRequest.Message.Item = crtCReq;
            return gmxRequest;
        }

        //Builds the GetGlobalConfiguration message
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildGetGlobalConfiguration(TalviTia.GripsNow.Interfaces.Data.IShopInformation request) {
            // Produces a GetGlobalConfiguration message whose body is only the shop
            // identification: the country code plus the shop and desk built by BuildShopInfo.
            TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType gmxRequest = this.BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.GetGlobalConfiguration);
            gmxRequest.Message.ItemElementName = TalviTia.GripsNow.SocketClient.GMX.V1303.ItemChoiceType1.GlobalConfigurationReq;
            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType crtCReq = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType();

            //Initialize Shopinfo object
            crtCReq.ShopCountryCode = request.ShopCountryCode.ToString();
            crtCReq.Item = this.BuildShopInfo(request.ShopID, request.DeskID);
            gmxRequest.Message.Item = crtCReq;
            return gmxRequest;
        }

        //Build the GetTotals message
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildGetTotalsRequest(TalviTia.GripsNow.Interfaces.Data.IChequeRequest request) {
            // Produces a CalculateRefund message (the CalculateRefundReq choice) carrying shop,
            // ServiceID and purchase lines, with no refund target, traveller or VAT-off data.
            // Receipts are mapped like the amend builder, with the differences noted below.
            TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType gmxRequest = this.BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.CalculateRefund);
            gmxRequest.Message.ItemElementName = TalviTia.GripsNow.SocketClient.GMX.V1303.ItemChoiceType1.CalculateRefundReq;
            TalviTia.GripsNow.SocketClient.GMX.V1303.GetTotalsRequestType gtr = new TalviTia.GripsNow.SocketClient.GMX.V1303.GetTotalsRequestType();

            // Shop identification here goes through BuildShopInfo instead of setting the Specified
            // flags inline as the amend builder does.
            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType clientinfo = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType();
            clientinfo.Item = this.BuildShopInfo(request.ShopInfoI.ShopID, request.ShopInfoI.DeskID);
            clientinfo.ShopCountryCode = request.ShopInfoI.ShopCountryCode.ToString();
            gtr.ShopInfo = clientinfo;
            gtr.ServiceID = request.ChequeDetailsI.ServiceID;

            #region Lines of purchase details
            // One receipt per AmountsI entry, in the same order.
            TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType[] purchase = new TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType[request.ChequeDetailsI.AmountsI.Length];

            for (int i = 0; i < purchase.Length; i++) {

                TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType receipt = new TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType();
                // Each receipt holds exactly one purchase item, filled below and stored at index
                // 0.
                receipt.PurchaseItems = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchaseItemType[1];

                receipt.ReceiptNumber = request.ChequeDetailsI.AmountsI[i].ReceiptNumber;
                receipt.ReceiptDateTime = request.ChequeDetailsI.AmountsI[i].ReceiptDate;
                // Same fallback as the amend builder: a MinValue receipt date takes PurchaseDate
                // when that is set.
                if (receipt.ReceiptDateTime == DateTime.MinValue && request.PurchaseDate > DateTime.MinValue) {
                    receipt.ReceiptDateTime = request.PurchaseDate;
                }
                // Date-only normalisation: formatted and parsed with the current culture, then
                // truncated, leaving midnight of the receipt's day.
                string hlpDateString = receipt.ReceiptDateTime.Date.ToString();

                DateTime hlpDateDate = DateTime.Parse(hlpDateString);
                receipt.ReceiptDateTime = hlpDateDate.Date;
                receipt.ReceiptDateTimeSpecified = true; //else it won't be serialized

                TalviTia.GripsNow.SocketClient.GMX.V1303.PurchaseItemType purchaseitem = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchaseItemType();
                purchaseitem.GrossAmount = request.ChequeDetailsI.AmountsI[i].GrossAmount;
                purchaseitem.GrossAmountSpecified = true;
                purchaseitem.NetAmount = request.ChequeDetailsI.AmountsI[i].NetAmount;
                purchaseitem.NetAmountSpecified = true;
                purchaseitem.VATAmount = request.ChequeDetailsI.AmountsI[i].VATAmount;
                // Each amount is flagged as specified so zero amounts are still sent.
                purchaseitem.VATAmountSpecified = true;
                purchaseitem.VATRate = request.ChequeDetailsI.AmountsI[i].VATRate;
                purchaseitem.Quantity = request.ChequeDetailsI.AmountsI[i].Quantity;
                purchaseitem.QuantitySpecified = true;

                //if detailed amounts, fill up special tax information
                if (request.ChequeDetailsI.AmountsI[i].GetType() == typeof(TalviTia.GripsNow.Interfaces.DetailedAmounts)) {
                    TalviTia.GripsNow.Interfaces.DetailedAmounts detailedInfo = (TalviTia.GripsNow.Interfaces.DetailedAmounts)request.ChequeDetailsI.AmountsI[i];
                    purchaseitem.GoodDescription = detailedInfo.GoodDescription;
                    purchaseitem.GoodDetailDescription = detailedInfo.GoodDetailDescription;
                    purchaseitem.ProductCode = detailedInfo.ProductCode;
                    purchaseitem.SpecialTaxes = null;
                    purchaseitem.UnitGrossAmount = detailedInfo.UnitGrossAmount;
                    purchaseitem.UnitGrossAmountSpecified = true;
                    purchaseitem.UnitNetAmount = detailedInfo.UnitNetAmount;
                    purchaseitem.UnitNetAmountSpecified = true;
                    // Quantity is replaced by the detailed value.
                    purchaseitem.Quantity = detailedInfo.Quantity;
                    purchaseitem.UnitQuantitySpecified = true;
                    purchaseitem.UnitVATAmount = detailedInfo.UnitVATAmount;
                    purchaseitem.UnitVATAmountSpecified = true;
                    // Unlike the amend builder, MeasurementUnit and UnitQuantity are copied
                    // without checks, and no payment method is set here.
                    purchaseitem.MeasurementUnit = detailedInfo.MeasurementUnit;
                    purchaseitem.UnitQuantity = detailedInfo.UnitQuantity;
                }
                // The receipt is stored only after its item is complete.
                receipt.PurchaseItems[0] = purchaseitem;
                purchase[i] = receipt;
            }
            #endregion

            gtr.PurchaseDetails = purchase;
            gmxRequest.Message.Item = gtr;
            return gmxRequest;
        }

        //Builds the Search request
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildSearchRequest(TalviTia.GripsNow.Interfaces.Data.ITransactionSearchItem request) {
            // Produces a Search message from optional criteria; each criterion that is absent is
            // left unset so it does not narrow the search.
            TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType gmxRequest = this.BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.Search);
            gmxRequest.Message.ItemElementName = TalviTia.GripsNow.SocketClient.GMX.V1303.ItemChoiceType1.SearchReq;
            TalviTia.GripsNow.SocketClient.GMX.V1303.SearchRequestType surequest = new TalviTia.GripsNow.SocketClient.GMX.V1303.SearchRequestType();
            // Only the first response group is used. An empty ResponseGroups throws.
            surequest.ResponseObject = TalviTia.GripsNow.SocketClient.Utils.Util.ToResponseGroupType(request.ResponseGroups[0]);
            // The response object is always flagged as specified, so the server is always told
            // which response group to return.
            surequest.ResponseObjectSpecified = true;


            DateTime FromDate = request.FromIssueDate;
            // DateTime.MinValue means no bound; any other value is sent with its Specified flag,
            // so either end of the date range can be open.
            if (!FromDate.Equals(DateTime.MinValue)) {
                surequest.FromIssueDateTime = request.FromIssueDate;
                surequest.FromIssueDateTimeSpecified = true;
            }
            if (!request.ToIssueDate.Equals(DateTime.MinValue)) {
                surequest.ToIssueDateTime = request.ToIssueDate;
                surequest.ToIssueDateTimeSpecified = true;
            }
            // Null and empty identifiers are both treated as absent.
            if (!string.IsNullOrEmpty(request.NumericDocIdentifier)) {
                surequest.NumericDocIdentifier = request.NumericDocIdentifier;
            }

            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType Shopinfo = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType();
            // Without a country code the build stops with a plain Exception and no message is
            // produced.
            if (object.Equals(request.ShopInformationI.ShopCountryCode, null)) {
                throw new Exception("Shop Country Code not found.");
            } else {
                Shopinfo.ShopCountryCode = request.ShopInformationI.ShopCountryCode.ToString();
            }
            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType Shopident = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType();
            // ShopID and DeskID are sent only when positive, so 0 widens the search instead of
            // matching id 0.
            if (request.ShopInformationI.ShopID > 0) {
                Shopident.ShopID = request.ShopInformationI.ShopID;
                Shopident.ShopIDSpecified = true;
            }
            if (request.ShopInformationI.DeskID > 0) {
                Shopident.DeskID = request.ShopInformationI.DeskID;
                Shopident.DeskIDSpecified = true;
            }
            Shopinfo.Item = Shopident;
            surequest.ShopInfo = Shopinfo;

            //Set tourist token
            if (!object.Equals(request.TouristTokenI, null)) {
                TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerIdentifierType tourist = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerIdentifierType();
                // Token types C, I, G, O and B drop the first two characters of the lookup value,
                // e.g. "C+98765" becomes "98765"; a value shorter than two characters makes
                // Substring throw. Type M uses the display value instead. Any other type leaves
                // IdentifierLookupValue unset while the masked value is still sent.
                switch (request.TouristTokenI.TokenType) {
                    case "C":
                    case "I":
                    case "G":
                    case "O":
                    case "B":
                        tourist.IdentifierLookupValue = request.TouristTokenI.TokenLookupValue.Substring(2); //Two first bytes
                        break;
                    case "M":
                        tourist.IdentifierLookupValue = request.TouristTokenI.TokenDisplayValue;
                        break;
                }
                // The masked value is copied for every token type, including ones the switch does
                // not handle.
                tourist.IdentifierMaskedValue = request.TouristTokenI.TokenMaskedValue;
                surequest.TravellerIdentifier = tourist;
            }
            // Name and passport filters are added only when non-empty, so null and "" both mean no
            // filter.
            if (!string.IsNullOrEmpty(request.TouristFirstName)) {
                surequest.TravellerFirstName = request.TouristFirstName;
            }
            if (!string.IsNullOrEmpty(request.TouristLastName)) {
                surequest.TravellerLastName = request.TouristLastName;
            }
            if (!string.IsNullOrEmpty(request.TouristPassportNumber)) {
                surequest.TravellerPassportNumber = request.TouristPassportNumber;
            }
            // The finished search body is stored to match the SearchReq choice set at the top.
            gmxRequest.Message.Item = surequest;
            return gmxRequest;
        }
    }
}
