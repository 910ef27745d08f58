/*
 * Turns an IAmendRequest into a GMX1303 AmendCheque request message for SClient1303.
 * BuildRequestMessage supplies the envelope. The method then fills a ChequeRequestType from
 * request.ChequeRequestI in a fixed order: custom parameters, shop and desk identity, one receipt
 * per amount entry, refund target, traveller and token data, then VAT-off data. The filled cheque
 * is wrapped in a ChangeChequeRequestType together with request.NumericDocIDs and returned inside
 * the envelope. Normalising the traveller token writes the changed lookup value back into the
 * caller's request object, so the input does not come out unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using GMX1303 = TalviTia.GripsNow.SocketClient.GMX.V1303;

using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.SocketClient
{
    #region SClient1303 class definition

    /// <summary>
	/// Summary description for Client.
	/// </summary>
	public partial class SClient1303 : IGripsNow
    {
        /// <summary>
        /// Several parts of the request are read without null checks: ChequeRequestI,
        /// ChequeDetailsI, AmountsI, ShopInfoI, and the Amounts entries themselves. If any of them
        /// is null, the method throws before the message is complete. PaymentInfoI, TouristInfoI,
        /// TokenI, VatOffDataI and the custom parameter list are optional and each one is checked
        /// before use.
        /// </summary>
        private GMX1303.GRIPSMXRequestType BuildAmendChequeRequest(IAmendRequest request)
        {
            GMX1303.GRIPSMXRequestType gMXRequest = BuildRequestMessage(GMX1303.OperationType.AmendCheque);
            // ItemElementName tells XmlSerializer which choice element Message.Item is written as.
            // It has to agree with the ChangeChequeRequestType assigned to Message.Item at the end
            // of the method.
            gMXRequest.Message.ItemElementName = GMX1303.ItemChoiceType1.ChangeTFSFormReq;

            GMX1303.ChangeChequeRequestType ChangeTFSFormReq = new GMX1303.ChangeChequeRequestType();
            GMX1303.ChequeRequestType TFSFormReq = new GMX1303.ChequeRequestType();

            // The custom parameter container is always created, so it exists even when the request
            // has no parameter list; in that case cp is simply left unset.
            TFSFormReq.CustomParameters = new GMX1303.CustomParameterListType();

            if (request.ChequeRequestI.CustomParameterList != null)
            {
                // Parameters are copied one to one in list order. An empty list gives a
                // zero-length cp array.
                TFSFormReq.CustomParameters.cp = new GMX1303.CustomParameterListTypeCP[request.ChequeRequestI.CustomParameterList.Count];
                for (int i = 0; i < request.ChequeRequestI.CustomParameterList.Count; i++)
                {
                    TFSFormReq.CustomParameters.cp[i] = new GMX1303.CustomParameterListTypeCP();
                    TFSFormReq.CustomParameters.cp[i].Value = request.ChequeRequestI.CustomParameterList[i].Value;
                    TFSFormReq.CustomParameters.cp[i].Key = request.ChequeRequestI.CustomParameterList[i].Key;
                }
            }


            TFSFormReq.FreeText = request.ChequeRequestI.FreeText;
            TFSFormReq.SalesAssistantCode = request.ChequeRequestI.SalesAssistantCode;
            TFSFormReq.ServiceID = request.ChequeRequestI.ChequeDetailsI.ServiceID;
            TFSFormReq.ShopInfo = new GMX1303.ClientIdentificationType();
            TFSFormReq.ShopInfo.ShopCountryCode = request.ChequeRequestI.ShopInfoI.ShopCountryCode.ToString();
            GMX1303.ClientShopIdentificationType Item = new GMX1303.ClientShopIdentificationType();
            Item.ShopID = request.ChequeRequestI.ShopInfoI.ShopID;
            // XmlSerializer writes a value-type member only when its matching Specified flag is
            // true. Setting these flags means ShopID and DeskID are always sent, even when they
            // hold zero.
            Item.ShopIDSpecified = true;
            Item.DeskID = request.ChequeRequestI.ShopInfoI.DeskID;
            Item.DeskIDSpecified = true;
            TFSFormReq.ShopInfo.Item = Item;

            TFSFormReq.ShopInvoiceNumber = request.ChequeRequestI.ShopInvoiceNumber;
            TFSFormReq.TourGuideNumber = request.ChequeRequestI.TourGuideNumber;
            // Each entry of AmountsI becomes exactly one ReceiptType, and each receipt holds a
            // single purchase item carrying that entry's amounts. An empty AmountsI array gives no
            // receipts.
            TFSFormReq.PurchaseDetails = new GMX1303.ReceiptType[request.ChequeRequestI.ChequeDetailsI.AmountsI.Length];
            for (int I = 0; I < TFSFormReq.PurchaseDetails.Length; I++)
            {
                GMX1303.ReceiptType Receipt1 = new GMX1303.ReceiptType();
                Receipt1.ReceiptNumber = request.ChequeRequestI.ChequeDetailsI.AmountsI[I].ReceiptNumber;

                Receipt1.ReceiptDateTime = request.ChequeRequestI.ChequeDetailsI.AmountsI[I].ReceiptDate;
                // A receipt date left at DateTime.MinValue is treated as missing, and the cheque's
                // PurchaseDate is used instead, but only when PurchaseDate is itself set. When
                // both are MinValue, MinValue is kept and still marked as specified.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[I].ReceiptDate == DateTime.MinValue && request.ChequeRequestI.PurchaseDate > DateTime.MinValue)
                {
                    Receipt1.ReceiptDateTime = request.ChequeRequestI.PurchaseDate;
                }

                // Formatting the date and parsing it back, then taking Date, leaves only the
                // calendar date. Any time of day is dropped before the value is sent.
                string s = Receipt1.ReceiptDateTime.Date.ToString() ;
                DateTime dt = DateTime.Parse(s);
                Receipt1.ReceiptDateTime = dt.Date;
                Receipt1.ReceiptDateTimeSpecified = true;

                Receipt1.PurchaseItems = new GMX1303.PurchaseItemType[1];
                GMX1303.PurchaseItemType Item1 = new GMX1303.PurchaseItemType();
                Item1.GrossAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[I].GrossAmount;
                Item1.GrossAmountSpecified = true;
                Item1.NetAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[I].NetAmount;
                Item1.NetAmountSpecified = true;
                Item1.VATAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[I].VATAmount;
                Item1.VATAmountSpecified = true;
                Item1.VATRate = request.ChequeRequestI.ChequeDetailsI.AmountsI[I].VATRate;
                Item1.Quantity = request.ChequeRequestI.ChequeDetailsI.AmountsI[I].Quantity;
                // The quantity from the plain amount is always sent. For a DetailedAmounts entry
                // it is assigned again below from the same object.
                Item1.QuantitySpecified = true;
                Receipt1.PurchaseItems[0] = Item1;
                TFSFormReq.PurchaseDetails[I] = Receipt1;

                // The exact-type comparison matches DetailedAmounts itself but not any type
                // derived from it. Entries of a derived type get only the totals set above.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[I].GetType() == typeof(DetailedAmounts))
                {
                    DetailedAmounts dAmount = (DetailedAmounts)request.ChequeRequestI.ChequeDetailsI.AmountsI[I];
                    Item1.GoodDescription = dAmount.GoodDescription;
                    Item1.GoodDetailDescription = dAmount.GoodDetailDescription;
                    Item1.ProductCode = dAmount.ProductCode;
                    Item1.SpecialTaxes = null;
                    Item1.UnitGrossAmount = dAmount.UnitGrossAmount;
                    Item1.UnitGrossAmountSpecified = true;
                    Item1.UnitNetAmount = dAmount.UnitNetAmount;
                    Item1.UnitNetAmountSpecified = true;
                    Item1.Quantity = dAmount.Quantity;
                    Item1.QuantitySpecified = true;
                    Item1.UnitVATAmount = dAmount.UnitVATAmount;
                    Item1.UnitVATAmountSpecified = true;
                    Item1.ProductCode = dAmount.ProductCode;
                    // UnitQuantity is sent only when it is positive. Zero or a negative value
                    // leaves the element out, because its Specified flag stays false.
                    if (dAmount.UnitQuantity > 0)
                    {
                        Item1.UnitQuantity = dAmount.UnitQuantity;
                        Item1.UnitQuantitySpecified = true;
                    }
                    // MeasurementUnit is set only for a non-empty string; a null or empty value
                    // leaves the member unset.
                    if (String.IsNullOrEmpty(dAmount.MeasurementUnit) == false)
                    {
                        Item1.MeasurementUnit = dAmount.MeasurementUnit;
                    }

                    if (String.IsNullOrEmpty(dAmount.PurchasePaymentMethod) == false)
                    {
                        TFSFormReq.PurchaseDetails[I].PurchasePaymentMethods = new GMX1303.PurchasePaymentMethodListType();
                        TFSFormReq.PurchaseDetails[I].PurchasePaymentMethods.PaymentMethod = new GMX1303.PurchasePaymentMethodListTypePaymentMethod[1];
                        // The payment method text is matched against the enum names without regard
                        // to case, so different casings of the same name give the same member.
                        // Text that matches no member makes Enum.Parse throw, and the whole build
                        // stops.
                        GMX1303.PurchasePaymentMethodListTypePaymentMethod pmt = (GMX1303.PurchasePaymentMethodListTypePaymentMethod)Enum.Parse(typeof(GMX1303.PurchasePaymentMethodListTypePaymentMethod), dAmount.PurchasePaymentMethod, true);
                        TFSFormReq.PurchaseDetails[I].PurchasePaymentMethods.PaymentMethod = new GMX1303.PurchasePaymentMethodListTypePaymentMethod[1];
                        TFSFormReq.PurchaseDetails[I].PurchasePaymentMethods.PaymentMethod[0] = pmt;
                    }
                }
            }

            // Refund methods are checked in a set order and the first one present wins: credit
            // card, bank transfer, cash in store, bank cheque. For example, a payment info that
            // carries both a card and a bank transfer is sent as a credit card refund.
            if (request.ChequeRequestI.PaymentInfoI != null)
            {
                TFSFormReq.RefundTarget = new GMX1303.RefundTargetRequestType();
                if (request.ChequeRequestI.PaymentInfoI.CreditCardI != null)
                {
                    // The schema enum value is cast to long because RefundMethodID is assigned as
                    // a number.
                    TFSFormReq.RefundTarget.RefundMethodID = (long)GMX1303.RefundMethodIdType.CreditCard;
                    TFSFormReq.RefundTarget.CreditCard = new GMX1303.CreditCardRequestType();
                    // The card number is passed only in its encrypted and masked forms, together
                    // with KeyId, exactly as the caller supplied them.
                    TFSFormReq.RefundTarget.CreditCard.CreditCardNumberEncrypted = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberEncrypted;
                    TFSFormReq.RefundTarget.CreditCard.CreditCardNumberMasked = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberMasked;
                    TFSFormReq.RefundTarget.CreditCard.KeyId = request.ChequeRequestI.PaymentInfoI.CreditCardI.KeyId;
                }
                else if (request.ChequeRequestI.PaymentInfoI.BankTransferI != null)
                {
                    TFSFormReq.RefundTarget.RefundMethodID = (long)GMX1303.RefundMethodIdType.BankTransfer;
                    TFSFormReq.RefundTarget.BankAccount = new GMX1303.BankAccountType();
                    TFSFormReq.RefundTarget.BankAccount.AccountHolder = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountHolder;
                    TFSFormReq.RefundTarget.BankAccount.AccountNumber = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountNumber;
                    TFSFormReq.RefundTarget.BankAccount.BankAddress = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankAddress;
                    TFSFormReq.RefundTarget.BankAccount.BankCode = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankCode;
                    TFSFormReq.RefundTarget.BankAccount.BankName = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankName;
                }
                else if (request.ChequeRequestI.PaymentInfoI.CashInStore)
                {
                    TFSFormReq.RefundTarget.RefundMethodID = (long)GMX1303.RefundMethodIdType.CashInStore;
                    TFSFormReq.RefundTarget.CashInStore = true;
                    TFSFormReq.RefundTarget.CashInStoreSpecified = true;
                }
                else if (request.ChequeRequestI.PaymentInfoI.BankChequeI != null)
                {
                    // The bank cheque object is created before the address source is chosen. If
                    // UseAlternativeAddress is false and there is no tourist info, it goes out
                    // without an address and this branch assigns no RefundMethodID.
                    TFSFormReq.RefundTarget.BankCheque = new GMX1303.BankChequeType();
                    if (request.ChequeRequestI.PaymentInfoI.BankChequeI.UseAlternativeAddress)
                    {
                        // The alternative-address path uses the BankCheque method id, while the
                        // tourist-address path below uses InsurancePostalCheque. Both take the
                        // currency from the bank cheque data.
                        TFSFormReq.RefundTarget.RefundMethodID = (long)GMX1303.RefundMethodIdType.BankCheque;
                        TFSFormReq.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCountryCode.ToString();
                        TFSFormReq.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                        TFSFormReq.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressZip;
                        TFSFormReq.RefundTarget.BankCheque.Street = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressStreet;
                        TFSFormReq.RefundTarget.BankCheque.Town = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCity;
                    }
                    else if (request.ChequeRequestI.TouristInfoI != null)
                    {
                        // With no alternative address, the cheque is posted to the tourist's home
                        // address, and the same tourist fields are also used for the traveller
                        // address further down.
                        TFSFormReq.RefundTarget.RefundMethodID = (long)GMX1303.RefundMethodIdType.InsurancePostalCheque;
                        TFSFormReq.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                        TFSFormReq.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                        TFSFormReq.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                        TFSFormReq.RefundTarget.BankCheque.Street = request.ChequeRequestI.TouristInfoI.Address;
                        TFSFormReq.RefundTarget.BankCheque.Town = request.ChequeRequestI.TouristInfoI.City;
                    }
                    
                }
                else
                {
                    // Payment info was present but matched none of the known methods, so the
                    // refund is sent as NoRefund.
                    TFSFormReq.RefundTarget = new GMX1303.RefundTargetRequestType();
                    TFSFormReq.RefundTarget.RefundMethodID = (long)GMX1303.RefundMethodIdType.NoRefund;
                }
            }
            else
            {
                // With no payment info at all, the refund target is still sent and is marked
                // NoRefund.
                TFSFormReq.RefundTarget = new GMX1303.RefundTargetRequestType();
                TFSFormReq.RefundTarget.RefundMethodID = (long)GMX1303.RefundMethodIdType.NoRefund;
            }

            // The traveller and token sections are built only when tourist info exists. Otherwise
            // Traveller and TravellerIdentifier stay unset.
            if (request.ChequeRequestI.TouristInfoI != null)
            {
                TFSFormReq.Traveller = new GMX1303.TravellerRequestType();
                TFSFormReq.Traveller.Address = new GMX1303.AddressRequestType();
                TFSFormReq.Traveller.Address.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                TFSFormReq.Traveller.Address.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                TFSFormReq.Traveller.Address.Street = request.ChequeRequestI.TouristInfoI.Address;
                TFSFormReq.Traveller.Address.Town = request.ChequeRequestI.TouristInfoI.City;
                // A missing date of birth becomes default(DateTime). Because DateOfBirthSpecified
                // is forced to true, that default value is still serialised.
                TFSFormReq.Traveller.DateOfBirth = request.ChequeRequestI.TouristInfoI.DateOfBirth.GetValueOrDefault();
                TFSFormReq.Traveller.DateOfBirthSpecified = true;
                TFSFormReq.Traveller.Email = request.ChequeRequestI.TouristInfoI.EmailAddress;
                TFSFormReq.Traveller.FirstName = request.ChequeRequestI.TouristInfoI.FirstName;
                TFSFormReq.Traveller.LastName = request.ChequeRequestI.TouristInfoI.LastName;
                TFSFormReq.Traveller.StatusOfResidence = request.ChequeRequestI.TouristInfoI.StatusOfResidence;
                TFSFormReq.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;
                TFSFormReq.Traveller.Passport = new GMX1303.PassportRequestType();
                TFSFormReq.Traveller.Passport.PassportCountryCode = request.ChequeRequestI.TouristInfoI.PassportNumISOCode;
                TFSFormReq.Traveller.Passport.PassportNumber = request.ChequeRequestI.TouristInfoI.PassportNumber;

                // The token identifier is optional. When TokenI is null, no TravellerIdentifier is
                // sent.
                if (request.ChequeRequestI.TouristInfoI.TokenI != null)
                {
                    TFSFormReq.TravellerIdentifier = new GMX1303.TravellerIdentifierType();

                    if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue != null)
                    {
                        // Replace changes every occurrence of "M+" in the value, not just the
                        // prefix. For example, "M+1234" becomes "001234". The new value is stored
                        // back on the caller's token.
                        if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith("M+"))
                        {
                            request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Replace("M+", "00");
                        }

                       // A single-character type prefix followed by '+' is removed when it equals
                       // TokenType. For example, TokenType "P" with value "P+4567" leaves "4567".
                       // The StartsWith check runs only when '+' sits at index 1, so a null
                       // TokenType is reached only in that case. A value rewritten to "00…" above
                       // has no '+' at index 1 and is left as it is.
                       if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.IndexOf('+') == 1
                            && request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith(request.ChequeRequestI.TouristInfoI.TokenI.TokenType))
                       {
                           request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Remove(0, 2);
                       }
                     }

                    // A null lookup value skips normalisation and is passed through as null; the
                    // masked value is copied without change.
                    TFSFormReq.TravellerIdentifier.IdentifierLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue;
                    TFSFormReq.TravellerIdentifier.IdentifierMaskedValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenMaskedValue;
                }
                TFSFormReq.Traveller.TravelDetails = new GMX1303.TravelDetailsRequestType();
                TFSFormReq.Traveller.TravelDetails.ArrivalDate = request.ChequeRequestI.TouristInfoI.ArrivalDate;
                // Arrival and departure dates are always marked as specified, so unset dates are
                // sent with their default value rather than left out.
                TFSFormReq.Traveller.TravelDetails.ArrivalDateSpecified = true;
                TFSFormReq.Traveller.TravelDetails.DepartureDate = request.ChequeRequestI.TouristInfoI.DepartureDate;
                TFSFormReq.Traveller.TravelDetails.DepartureDateSpecified = true;
                TFSFormReq.Traveller.TravelDetails.FinalDestinationCountryCode = request.ChequeRequestI.TouristInfoI.FinalDestinationCountryCode.ToString();
                TFSFormReq.Traveller.TravelDetails.PortOfEntry = request.ChequeRequestI.TouristInfoI.PortOfEntry;
                TFSFormReq.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;
            }

            // VAT-off data is optional. Card expiry and card company are added only when the
            // refund goes to a credit card. Without payment info they are left out.
            if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI != null)
            {
                TFSFormReq.VATOff = new GMX1303.VATOffRequestType();
                TFSFormReq.VATOff.ShopTakesRisk = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.ShopTakesRisk;
                if (request.ChequeRequestI.PaymentInfoI != null && request.ChequeRequestI.PaymentInfoI.CreditCardI != null)
                {
                    // The expiry month and year are sent only from the credit card, and each is
                    // flagged as specified. Other refund methods leave both out of the VAT-off
                    // block.
                    TFSFormReq.VATOff.ExpirationMonth = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationMonth;
                    TFSFormReq.VATOff.ExpirationMonthSpecified = true;
                    TFSFormReq.VATOff.ExpirationYear = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationYear;
                    TFSFormReq.VATOff.ExpirationYearSpecified = true;
                    TFSFormReq.VATOff.CreditCardCompany = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardCompany;
                }

                // The traveller fee is optional inside the VAT-off data. Its four amounts are
                // copied only when the fee object exists.
                if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI != null)
                {
                    TFSFormReq.VATOff.TravellerFee = new GMX1303.TravellerFeeType();
                    TFSFormReq.VATOff.TravellerFee.Gross = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.GrossAmount;
                    TFSFormReq.VATOff.TravellerFee.Net = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.NetAmount;
                    TFSFormReq.VATOff.TravellerFee.VAT = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatAmount;
                    TFSFormReq.VATOff.TravellerFee.VATRate = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatRate;
                }
            }

            // The filled cheque becomes the change request's item, and request.NumericDocIDs is
            // passed through as the identifier list. Neither null nor an empty array is checked
            // here.
            ChangeTFSFormReq.Item = TFSFormReq;
            ChangeTFSFormReq.NumericDocIdentifierList = new GMX1303.NumericDocIdentifierListType();
            ChangeTFSFormReq.NumericDocIdentifierList.NumericDocIdentifier = request.NumericDocIDs;
            // This assignment completes the pairing with the ItemElementName set at the start. The
            // envelope returned is the same object BuildRequestMessage created.
            gMXRequest.Message.Item = ChangeTFSFormReq;
            return gMXRequest;
        }
    }
    #endregion
}
