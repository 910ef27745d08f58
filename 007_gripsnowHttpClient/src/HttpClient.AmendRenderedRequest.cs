/*
 * Translates an IAmendRequest into a GMX V1303 request message for the AmendRenderedCheque
 * operation. BuildRequestMessage supplies the envelope, and the cheque data is then copied field
 * by field into a ChequeRequestType. That data covers shop identity, one receipt per amount entry,
 * a refund target chosen by a fixed priority, traveller and token details, and optional VAT-off
 * data. The cheque is wrapped in a ChangeChequeRequestType together with the numeric document
 * identifiers and set as the message item. Besides building the result, the method rewrites the
 * token lookup value on the caller's request object, so the input changes as a side effect.
 */
using System;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;


namespace gripsnow_HttpClient
{
    public partial class HttpClient : IGripsNow
    {
        /// <summary>
        /// Builds an AmendRenderedCheque request that amends issued cheques. It holds the cheque data in a
        /// ChangeChequeRequestType, and the document identifiers are passed through unchanged.
        /// Dereferences ChequeRequestI, its ShopInfoI and ChequeDetailsI, and
        /// ChequeDetailsI.AmountsI without null checks, so these must be present.
        /// </summary>
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildAmendRenderedChequeRequest(IAmendRequest request)
        {
            // ret comes from BuildRequestMessage, which sets the operation; this method relies on
            // its Message being non-null, because both ItemElementName and Item are written onto
            // it.
            TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType ret;

            //build the initial request
            ret = BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.AmendRenderedCheque);
            // ItemElementName selects the XML element name under which Message.Item is serialized,
            // so it has to agree with the ChangeChequeRequestType assigned to Item at the end of
            // the method.
            ret.Message.ItemElementName = TalviTia.GripsNow.SocketClient.GMX.V1303.ItemChoiceType1.ChangeTFSFormReq;
            TalviTia.GripsNow.SocketClient.GMX.V1303.ChangeChequeRequestType attReq = new TalviTia.GripsNow.SocketClient.GMX.V1303.ChangeChequeRequestType();

            #region generic cheque data

            // chReq collects all cheque fields and is attached to attReq only at the end.
            TalviTia.GripsNow.SocketClient.GMX.V1303.ChequeRequestType chReq = new TalviTia.GripsNow.SocketClient.GMX.V1303.ChequeRequestType();

            // The custom parameter container is created even when the request has no list, so the
            // serializer gets an empty CustomParameters with a null cp array rather than no
            // container.
            chReq.CustomParameters = new TalviTia.GripsNow.SocketClient.GMX.V1303.CustomParameterListType();

            int nCustParCount;
            int n;
            if (request.ChequeRequestI.CustomParameterList != null)
            {
                // Each key and value pair is copied into a new array entry in the same order; an
                // empty list gives a zero-length array.
                nCustParCount = request.ChequeRequestI.CustomParameterList.Count;
                chReq.CustomParameters.cp = new TalviTia.GripsNow.SocketClient.GMX.V1303.CustomParameterListTypeCP[nCustParCount];
                for (n = 0; n < nCustParCount; n++)
                {
                    chReq.CustomParameters.cp[n] = new TalviTia.GripsNow.SocketClient.GMX.V1303.CustomParameterListTypeCP();
                    chReq.CustomParameters.cp[n].Value = request.ChequeRequestI.CustomParameterList[n].Value;
                    chReq.CustomParameters.cp[n].Key = request.ChequeRequestI.CustomParameterList[n].Key;
                }
            }
            chReq.FreeText = request.ChequeRequestI.FreeText;

            chReq.SalesAssistantCode = request.ChequeRequestI.SalesAssistantCode;
            // ServiceID is read from ChequeDetailsI, not from ChequeRequestI itself, so
            // ChequeDetailsI must already be present at this point.
            chReq.ServiceID = request.ChequeRequestI.ChequeDetailsI.ServiceID;
            chReq.ShopInfo = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType();
            chReq.ShopInfo.ShopCountryCode = request.ChequeRequestI.ShopInfoI.ShopCountryCode.ToString();
            // Shop and desk identity are wrapped in a ClientShopIdentificationType and placed in
            // ShopInfo.Item.
            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType shIden = new TalviTia.GripsNow.SocketClient.GMX.V1303.ClientShopIdentificationType();
            shIden.ShopID = request.ChequeRequestI.ShopInfoI.ShopID;
            // Setting the Specified flags makes XmlSerializer write ShopID and DeskID even when
            // they hold their default value of zero.
            shIden.ShopIDSpecified = true;
            shIden.DeskID = request.ChequeRequestI.ShopInfoI.DeskID;
            shIden.DeskIDSpecified = true;
            chReq.ShopInfo.Item = shIden;
            chReq.ShopInvoiceNumber = request.ChequeRequestI.ShopInvoiceNumber;
            chReq.TourGuideNumber = request.ChequeRequestI.TourGuideNumber;


            // One ReceiptType is built per AmountsI entry; an empty AmountsI gives an empty
            // PurchaseDetails array, and a null one throws here.
            chReq.PurchaseDetails = new TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType[request.ChequeRequestI.ChequeDetailsI.AmountsI.Length];
            for (n = 0; n < chReq.PurchaseDetails.Length; n++)
            {
                chReq.PurchaseDetails[n] = new TalviTia.GripsNow.SocketClient.GMX.V1303.ReceiptType();
                chReq.PurchaseDetails[n].ReceiptNumber = request.ChequeRequestI.ChequeDetailsI.AmountsI[n].ReceiptNumber;
                chReq.PurchaseDetails[n].ReceiptDateTime = request.ChequeRequestI.ChequeDetailsI.AmountsI[n].ReceiptDate;
                // A receipt without its own date (DateTime.MinValue) falls back to the
                // cheque-level PurchaseDate, but only when that one is set; otherwise MinValue is
                // kept.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[n].ReceiptDate == DateTime.MinValue && request.ChequeRequestI.PurchaseDate > DateTime.MinValue)
                {
                    chReq.PurchaseDetails[n].ReceiptDateTime = request.ChequeRequestI.PurchaseDate;
                }

                // The date is formatted and parsed back with the current culture, then cut to its
                // Date part. For example, a receipt time of 14:35 becomes midnight of the same
                // day, and the parsed value has Kind Unspecified whatever Kind the input had.
                DateTime orig = chReq.PurchaseDetails[n].ReceiptDateTime;
                string sDate = orig.Date.ToString();
                DateTime newDatecopy = DateTime.Parse(sDate);
                chReq.PurchaseDetails[n].ReceiptDateTime = newDatecopy.Date;
                chReq.PurchaseDetails[n].ReceiptDateTimeSpecified = true;
                // Each receipt carries exactly one purchase item, filled from the matching amounts
                // entry, and the base amount fields below are always marked as specified.
                chReq.PurchaseDetails[n].PurchaseItems = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchaseItemType[1];
                chReq.PurchaseDetails[n].PurchaseItems[0] = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchaseItemType();
                chReq.PurchaseDetails[n].PurchaseItems[0].GrossAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[n].GrossAmount;
                chReq.PurchaseDetails[n].PurchaseItems[0].GrossAmountSpecified = true;
                chReq.PurchaseDetails[n].PurchaseItems[0].NetAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[n].NetAmount;
                chReq.PurchaseDetails[n].PurchaseItems[0].NetAmountSpecified = true;
                chReq.PurchaseDetails[n].PurchaseItems[0].VATAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[n].VATAmount;
                chReq.PurchaseDetails[n].PurchaseItems[0].VATAmountSpecified = true;
                chReq.PurchaseDetails[n].PurchaseItems[0].VATRate = request.ChequeRequestI.ChequeDetailsI.AmountsI[n].VATRate;
                chReq.PurchaseDetails[n].PurchaseItems[0].Quantity = request.ChequeRequestI.ChequeDetailsI.AmountsI[n].Quantity;
                chReq.PurchaseDetails[n].PurchaseItems[0].QuantitySpecified = true;
                // The check compares the exact runtime type, so only objects whose type is
                // precisely DetailedAmounts get the extra description, unit and payment fields; a
                // subclass of DetailedAmounts is handled like plain Amounts.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[n].GetType() == typeof(DetailedAmounts))
                {
                    DetailedAmounts da = (DetailedAmounts)request.ChequeRequestI.ChequeDetailsI.AmountsI[n];
                    chReq.PurchaseDetails[n].PurchaseItems[0].GoodDescription = da.GoodDescription;
                    chReq.PurchaseDetails[n].PurchaseItems[0].GoodDetailDescription = da.GoodDetailDescription;
                    chReq.PurchaseDetails[n].PurchaseItems[0].ProductCode = da.ProductCode;
                    // SpecialTaxes is explicitly cleared, so no special tax list is sent for a
                    // detailed item.
                    chReq.PurchaseDetails[n].PurchaseItems[0].SpecialTaxes = null;
                    chReq.PurchaseDetails[n].PurchaseItems[0].UnitGrossAmount = da.UnitGrossAmount;
                    chReq.PurchaseDetails[n].PurchaseItems[0].UnitGrossAmountSpecified = true;
                    chReq.PurchaseDetails[n].PurchaseItems[0].UnitNetAmount = da.UnitNetAmount;
                    chReq.PurchaseDetails[n].PurchaseItems[0].UnitNetAmountSpecified = true;
                    // Quantity is read again through the Amounts type, overwriting the value set
                    // above for the same item.
                    chReq.PurchaseDetails[n].PurchaseItems[0].Quantity = ((Amounts)da).Quantity;
                    chReq.PurchaseDetails[n].PurchaseItems[0].QuantitySpecified = true;
                    chReq.PurchaseDetails[n].PurchaseItems[0].UnitVATAmount = da.UnitVATAmount;
                    chReq.PurchaseDetails[n].PurchaseItems[0].UnitVATAmountSpecified = true;
                    chReq.PurchaseDetails[n].PurchaseItems[0].ProductCode = da.ProductCode;
                    // UnitQuantity is sent only when positive; zero or a negative value leaves
                    // UnitQuantitySpecified false, so the element is left out.
                    if (da.UnitQuantity > 0)
                    {
                        chReq.PurchaseDetails[n].PurchaseItems[0].UnitQuantity = da.UnitQuantity;
                        chReq.PurchaseDetails[n].PurchaseItems[0].UnitQuantitySpecified = true;
                    }
                    // A null or empty MeasurementUnit leaves the field unset rather than sending
                    // an empty string.
                    if (!string.IsNullOrEmpty(da.MeasurementUnit))
                    {
                        chReq.PurchaseDetails[n].PurchaseItems[0].MeasurementUnit = da.MeasurementUnit;
                    }
                    if (!string.IsNullOrEmpty(da.PurchasePaymentMethod))
                    {
                        chReq.PurchaseDetails[n].PurchasePaymentMethods = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListType();
                        chReq.PurchaseDetails[n].PurchasePaymentMethods.PaymentMethod = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod[1];

                        // Enum.Parse ignores case here, so names differing only in letter case map
                        // to the same member; a value matching no member throws ArgumentException
                        // and aborts building the whole request.
                        TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod ppmt = (TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod)Enum.Parse(typeof(TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod), da.PurchasePaymentMethod, true);
                        chReq.PurchaseDetails[n].PurchasePaymentMethods.PaymentMethod = new TalviTia.GripsNow.SocketClient.GMX.V1303.PurchasePaymentMethodListTypePaymentMethod[1];
                        // Each detailed receipt carries at most one payment method.
                        chReq.PurchaseDetails[n].PurchasePaymentMethods.PaymentMethod[0] = ppmt;
                    }
                }
            }

            // The refund target is chosen by priority: credit card, then bank transfer, then cash
            // in store, then bank cheque. Only the first matching branch runs, so a request
            // carrying both a card and a bank transfer refunds to the card.
            if (request.ChequeRequestI.PaymentInfoI != null)
            {
                chReq.RefundTarget = new TalviTia.GripsNow.SocketClient.GMX.V1303.RefundTargetRequestType();

                if (request.ChequeRequestI.PaymentInfoI.CreditCardI != null)
                {
                    // The enum value is cast to long because RefundMethodID is assigned as a
                    // number rather than as the enum type.
                    chReq.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.CreditCard;
                    chReq.RefundTarget.CreditCard = new TalviTia.GripsNow.SocketClient.GMX.V1303.CreditCardRequestType();
                    chReq.RefundTarget.CreditCard.CreditCardNumberEncrypted = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberEncrypted;
                    chReq.RefundTarget.CreditCard.CreditCardNumberMasked = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberMasked;
                    // Only the encrypted and masked card numbers and the key id are copied here;
                    // the card expiry and company go into the VAT-off block further down, and only
                    // when VAT-off data exists.
                    chReq.RefundTarget.CreditCard.KeyId = request.ChequeRequestI.PaymentInfoI.CreditCardI.KeyId;
                }
                else if (request.ChequeRequestI.PaymentInfoI.BankTransferI != null)
                {
                    chReq.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.BankTransfer;
                    chReq.RefundTarget.BankAccount = new TalviTia.GripsNow.SocketClient.GMX.V1303.BankAccountType();
                    chReq.RefundTarget.BankAccount.AccountHolder = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountHolder;
                    chReq.RefundTarget.BankAccount.AccountNumber = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountNumber;
                    chReq.RefundTarget.BankAccount.BankAddress = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankAddress;
                    chReq.RefundTarget.BankAccount.BankCode = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankCode;
                    chReq.RefundTarget.BankAccount.BankName = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankName;

                }
                else if (request.ChequeRequestI.PaymentInfoI.CashInStore)
                {
                    chReq.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.CashInStore;
                    chReq.RefundTarget.CashInStore = true;
                    chReq.RefundTarget.CashInStoreSpecified = true;
                }
                else if (request.ChequeRequestI.PaymentInfoI.BankChequeI != null)
                {
                    // If UseAlternativeAddress is false and TouristInfoI is null, neither branch
                    // below runs: BankCheque stays empty and this method sets no RefundMethodID.
                    chReq.RefundTarget.BankCheque = new TalviTia.GripsNow.SocketClient.GMX.V1303.BankChequeType();

                    // With an alternative address the cheque goes to that address as BankCheque;
                    // otherwise the traveller's own address is used and the method id becomes
                    // InsurancePostalCheque.
                    if (request.ChequeRequestI.PaymentInfoI.BankChequeI.UseAlternativeAddress)
                    {
                        chReq.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.BankCheque;
                        chReq.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCountryCode.ToString();
                        chReq.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                        chReq.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressZip;
                        chReq.RefundTarget.BankCheque.Street = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressStreet;
                        chReq.RefundTarget.BankCheque.Town = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCity;
                    }
                    else if (request.ChequeRequestI.TouristInfoI != null)
                    {
                        chReq.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.InsurancePostalCheque;
                        chReq.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                        chReq.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                        chReq.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                        chReq.RefundTarget.BankCheque.Street = request.ChequeRequestI.TouristInfoI.Address;
                        chReq.RefundTarget.BankCheque.Town = request.ChequeRequestI.TouristInfoI.City;
                    }

                }
                else
                {
                    // Payment info with no usable refund detail is treated the same as having no
                    // payment info at all.
                    chReq.RefundTarget = new TalviTia.GripsNow.SocketClient.GMX.V1303.RefundTargetRequestType();
                    chReq.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.NoRefund;
                }

            }
            else
            {
                chReq.RefundTarget = new TalviTia.GripsNow.SocketClient.GMX.V1303.RefundTargetRequestType();
                chReq.RefundTarget.RefundMethodID = (long)TalviTia.GripsNow.SocketClient.GMX.V1303.RefundMethodIdType.NoRefund;
            }

            //traveler
            if (request.ChequeRequestI.TouristInfoI != null)
            {

                // Traveller fields are copied only when TouristInfoI is present; otherwise neither
                // Traveller nor TravellerIdentifier is sent.
                chReq.Traveller = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerRequestType();
                chReq.Traveller.Address = new TalviTia.GripsNow.SocketClient.GMX.V1303.AddressRequestType();
                chReq.Traveller.Address.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                chReq.Traveller.Address.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                chReq.Traveller.Address.Street = request.ChequeRequestI.TouristInfoI.Address;
                chReq.Traveller.Address.Town = request.ChequeRequestI.TouristInfoI.City;
                // A missing date of birth is sent as DateTime.MinValue, and because the Specified
                // flag is set unconditionally the element is always written.
                chReq.Traveller.DateOfBirth = request.ChequeRequestI.TouristInfoI.DateOfBirth ?? DateTime.MinValue;
                chReq.Traveller.DateOfBirthSpecified = true;
                chReq.Traveller.Email = request.ChequeRequestI.TouristInfoI.EmailAddress;
                chReq.Traveller.FirstName = request.ChequeRequestI.TouristInfoI.FirstName;
                chReq.Traveller.LastName = request.ChequeRequestI.TouristInfoI.LastName;
                chReq.Traveller.StatusOfResidence = request.ChequeRequestI.TouristInfoI.StatusOfResidence;
                chReq.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;

                chReq.Traveller.Passport = new TalviTia.GripsNow.SocketClient.GMX.V1303.PassportRequestType();
                chReq.Traveller.Passport.PassportCountryCode = request.ChequeRequestI.TouristInfoI.PassportNumISOCode;
                chReq.Traveller.Passport.PassportNumber = request.ChequeRequestI.TouristInfoI.PassportNumber;

                // The traveller identifier is only built inside the tourist block, so a token is
                // ignored when TouristInfoI is null.
                if (request.ChequeRequestI.TouristInfoI.TokenI != null)
                {
                    chReq.TravellerIdentifier = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerIdentifierType();

                    if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue != null)
                    {
                        // The lookup value is rewritten in place on the caller's request, so later
                        // readers of the request see the new value. Replace swaps every occurrence
                        // of "M+", not only the leading one; for example "M+123" becomes "00123".
                        if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith("M+"))
                        {
                            request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Replace("M+", "00");
                        }

                        // A one-character prefix followed by '+' is stripped when the value starts
                        // with TokenType: with TokenType "P", "P+123" becomes "123". Values
                        // already turned from "M+" into "00..." no longer match this test.
                        // StartsWith throws if TokenType is null.
                        if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.IndexOf('+') == 1 && request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith(request.ChequeRequestI.TouristInfoI.TokenI.TokenType))
                        {
                            request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Remove(0, 2);
                        }

                    }
                    // When the lookup value is null, normalization is skipped and null is sent as
                    // the identifier.
                    chReq.TravellerIdentifier.IdentifierLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue;
                    chReq.TravellerIdentifier.IdentifierMaskedValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenMaskedValue;
                }

                // Arrival and departure dates are always flagged as specified, so they are written
                // even when they hold default values.
                chReq.Traveller.TravelDetails = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravelDetailsRequestType();
                chReq.Traveller.TravelDetails.ArrivalDate = request.ChequeRequestI.TouristInfoI.ArrivalDate;
                chReq.Traveller.TravelDetails.ArrivalDateSpecified = true;
                chReq.Traveller.TravelDetails.DepartureDate = request.ChequeRequestI.TouristInfoI.DepartureDate;
                chReq.Traveller.TravelDetails.DepartureDateSpecified = true;
                chReq.Traveller.TravelDetails.FinalDestinationCountryCode = request.ChequeRequestI.TouristInfoI.FinalDestinationCountryCode.ToString();
                chReq.Traveller.TravelDetails.PortOfEntry = request.ChequeRequestI.TouristInfoI.PortOfEntry;
                chReq.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;
            }

            #endregion

            //vatoff data
            if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI != null)
            {
                // VAT-off data does not depend on the refund branch above; it is only added when
                // ChequeDetailsI carries VatOffDataI.
                chReq.VATOff = new TalviTia.GripsNow.SocketClient.GMX.V1303.VATOffRequestType();
                chReq.VATOff.ShopTakesRisk = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.ShopTakesRisk;
                // Card expiry and company come from the same CreditCardI used for the refund
                // target; without a card the expiry Specified flags stay false and those fields
                // are left out.
                if (request.ChequeRequestI.PaymentInfoI != null && request.ChequeRequestI.PaymentInfoI.CreditCardI != null)
                {
                    chReq.VATOff.ExpirationMonth = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationMonth;
                    chReq.VATOff.ExpirationMonthSpecified = true;
                    chReq.VATOff.ExpirationYear = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationYear;
                    chReq.VATOff.ExpirationYearSpecified = true;
                    chReq.VATOff.CreditCardCompany = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardCompany;
                }
                // Traveller fee amounts are copied one to one; with no TravellerFeeI, the VATOff
                // block carries only ShopTakesRisk and any card data.
                if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI != null)
                {
                    chReq.VATOff.TravellerFee = new TalviTia.GripsNow.SocketClient.GMX.V1303.TravellerFeeType();
                    chReq.VATOff.TravellerFee.Gross = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.GrossAmount;
                    chReq.VATOff.TravellerFee.Net = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.NetAmount;
                    chReq.VATOff.TravellerFee.VAT = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatAmount;
                    chReq.VATOff.TravellerFee.VATRate = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatRate;
                }
            }

            // The cheque is attached only after every optional block has been filled, and the
            // completed message is returned to the caller.
            attReq.Item = chReq;
            attReq.NumericDocIdentifierList = new TalviTia.GripsNow.SocketClient.GMX.V1303.NumericDocIdentifierListType();
            attReq.NumericDocIdentifierList.NumericDocIdentifier = request.NumericDocIDs;
            ret.Message.Item = attReq;
            return ret;
        }
    }
}
