/*
 * Builds the outgoing GMX request that asks for a tax-free form from an IChequeRequest, by copying
 * the request's fields into the generated message types. BuildChequeRequest first gets an envelope
 * from BuildRequestMessage for the given operation type. It then fills one ChequeRequestType with
 * custom parameters, shop data, one receipt per amount entry, a refund target, optional traveller
 * data and optional VAT-off data. It attaches that object as the message item. The only side
 * effect outside the new message is that the traveller token's lookup value is rewritten in place
 * on the caller's request.
 */
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using System;
using System.Collections.Generic;

namespace TalviTia.GripsNow.SocketClient
{
    /// <summary>
    /// Implementation of the Specificaton for the middle tier
    /// </summary>
    public partial class SClient1303 : IGripsNow
    {

        #region GMX Messages

        /// <summary>
        /// Returns a complete GRIPSMXRequestType whose Message.Item is the cheque.
        /// request.ChequeDetailsI, its AmountsI array and request.ShopInfoI are dereferenced
        /// without null checks, so a request lacking any of them throws NullReferenceException
        /// before a message is returned.
        /// </summary>
        private GRIPSMXRequestType BuildChequeRequest(IChequeRequest request, OperationType opType)
        {
            GRIPSMXRequestType requestMessage = BuildRequestMessage(opType);
            // The choice name tells the serializer which element to write for Message.Item, which
            // is assigned the cheque at the end; the two must stay consistent.
            requestMessage.Message.ItemElementName = ItemChoiceType1.CreateTFSFormReq;
            
            ChequeRequestType cheque = new ChequeRequestType();

            // CustomParameters -> GRIPS Ticket Data Broker
            cheque.CustomParameters = new CustomParameterListType();
            // When the list is null, CustomParameters is still sent, but as an empty container
            // whose cp array stays null. An empty list produces a zero-length array instead.
            if (request.CustomParameterList != null)
            {
                cheque.CustomParameters.cp = new CustomParameterListTypeCP[request.CustomParameterList.Count];
                for (int j = 0; j < request.CustomParameterList.Count; j++)
                {
                    cheque.CustomParameters.cp[j] = new CustomParameterListTypeCP();
                    cheque.CustomParameters.cp[j].Value = request.CustomParameterList[j].Value;
                    cheque.CustomParameters.cp[j].Key = request.CustomParameterList[j].Key;
                }
            }
            
            cheque.FreeText = request.FreeText;
            cheque.SalesAssistantCode = request.SalesAssistantCode;
            cheque.ServiceID = request.ChequeDetailsI.ServiceID;

            // Set Shop
            cheque.ShopInfo = new ClientIdentificationType();
            cheque.ShopInfo.ShopCountryCode = request.ShopInfoI.ShopCountryCode.ToString();
            ClientShopIdentificationType shopObject = new ClientShopIdentificationType();
            shopObject.ShopID = request.ShopInfoI.ShopID;
            shopObject.ShopIDSpecified = true;
            shopObject.DeskID = request.ShopInfoI.DeskID;
            shopObject.DeskIDSpecified = true;
            cheque.ShopInfo.Item = shopObject;
            cheque.ShopInvoiceNumber = request.ShopInvoiceNumber;
            cheque.TourGuideNumber = request.TourGuideNumber;


            // Each amount entry becomes its own receipt holding exactly one purchase item. An
            // empty AmountsI array yields an empty PurchaseDetails array rather than null.
            cheque.PurchaseDetails = new ReceiptType[request.ChequeDetailsI.AmountsI.Length];
            for (int i = 0; i < cheque.PurchaseDetails.Length; i++)
            {
                ReceiptType receipt = new ReceiptType();
                PurchaseItemType[] purchaseItems = new PurchaseItemType[1];

                receipt.ReceiptNumber = request.ChequeDetailsI.AmountsI[i].ReceiptNumber;
                receipt.ReceiptDateTime = request.ChequeDetailsI.AmountsI[i].ReceiptDate;
                // A receipt without its own date (DateTime.MinValue) falls back to the
                // request-level PurchaseDate, but only if that is set. If both are unset, MinValue
                // is kept and still marked as specified.
                if ((receipt.ReceiptDateTime == DateTime.MinValue)
                    && (request.PurchaseDate > DateTime.MinValue)
                    )
                {
                    receipt.ReceiptDateTime = request.PurchaseDate;    
                }
                
                // The time of day is dropped. For example, a receipt stamped 14:30 on some day
                // leaves here as 00:00 of that same day. The string round trip uses the current
                // culture for both formatting and parsing.
                String StrDate = receipt.ReceiptDateTime.Date.ToString();
                DateTime receiptDate = DateTime.Parse(StrDate);

                receipt.ReceiptDateTime = receiptDate.Date;

                receipt.ReceiptDateTimeSpecified = true;

                purchaseItems[0] = new PurchaseItemType();
                purchaseItems[0].GrossAmount = request.ChequeDetailsI.AmountsI[i].GrossAmount;
                purchaseItems[0].GrossAmountSpecified = true;
                purchaseItems[0].NetAmount = request.ChequeDetailsI.AmountsI[i].NetAmount;
                purchaseItems[0].NetAmountSpecified = true;
                purchaseItems[0].VATAmount = request.ChequeDetailsI.AmountsI[i].VATAmount;
                purchaseItems[0].VATAmountSpecified = true;
                purchaseItems[0].VATRate = request.ChequeDetailsI.AmountsI[i].VATRate;

                purchaseItems[0].Quantity = request.ChequeDetailsI.AmountsI[i].Quantity;
                purchaseItems[0].QuantitySpecified = true;
                
                receipt.PurchaseItems = purchaseItems;

                // The receipt is stored before the detailed fields are filled. This works because
                // the receipt holds the same purchaseItems array, so the later writes to
                // purchaseItems[0] still reach the stored receipt.
                cheque.PurchaseDetails[i] = receipt;

                // Each entry is treated as DetailedAmounts only when it has exactly that type;
                // a subclass of DetailedAmounts fails the check.
                if (request.ChequeDetailsI.AmountsI[i].GetType() == typeof(DetailedAmounts))
                {
                    // The extra unit-level fields below are added only to entries that passed the
                    // exact-type check. Plain Amounts entries keep just the totals set above.
                    DetailedAmounts detailedAmounts = (DetailedAmounts)request.ChequeDetailsI.AmountsI[i];
                    purchaseItems[0].GoodDescription = detailedAmounts.GoodDescription;
                    purchaseItems[0].GoodDetailDescription = detailedAmounts.GoodDetailDescription;
                    purchaseItems[0].ProductCode = detailedAmounts.ProductCode;
                    purchaseItems[0].SpecialTaxes = null;
                    purchaseItems[0].UnitGrossAmount = detailedAmounts.UnitGrossAmount;
                    purchaseItems[0].UnitGrossAmountSpecified = true;
                    purchaseItems[0].UnitNetAmount = detailedAmounts.UnitNetAmount;
                    purchaseItems[0].UnitNetAmountSpecified = true;

                    // Quantity is read again through the Amounts type. It is then replaced from
                    // UnitQuantity when it is zero, so a DetailedAmounts entry with Quantity 0 and
                    // UnitQuantity 3 is sent with Quantity 3.
                    purchaseItems[0].Quantity = ((Amounts)detailedAmounts).Quantity;
                    purchaseItems[0].UnitQuantitySpecified = true;
                    purchaseItems[0].UnitVATAmount = detailedAmounts.UnitVATAmount;
                    purchaseItems[0].UnitVATAmountSpecified = true;
                    if (purchaseItems[0].Quantity == 0)
                    {
                        purchaseItems[0].Quantity = Convert.ToInt32(detailedAmounts.UnitQuantity);
                    }
                    purchaseItems[0].MeasurementUnit = detailedAmounts.MeasurementUnit;
                    purchaseItems[0].UnitQuantity = detailedAmounts.UnitQuantity;
                    
                    if (!String.IsNullOrEmpty(detailedAmounts.PurchasePaymentMethod))
                    {
                        cheque.PurchaseDetails[i].PurchasePaymentMethods = new PurchasePaymentMethodListType();
                        cheque.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new PurchasePaymentMethodListTypePaymentMethod[1];
                        // The payment method text is matched to the enum name case-insensitively,
                        // so "cash" and "CASH" give the same value. A name that matches no member
                        // makes Enum.Parse throw ArgumentException, which aborts the whole build.
                        // An empty or null text leaves PurchasePaymentMethods unset.
                        PurchasePaymentMethodListTypePaymentMethod paymentMethod = (PurchasePaymentMethodListTypePaymentMethod)Enum.Parse(typeof(PurchasePaymentMethodListTypePaymentMethod), detailedAmounts.PurchasePaymentMethod, true);
                        cheque.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new PurchasePaymentMethodListTypePaymentMethod[1];
                        cheque.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod[0] = paymentMethod;
                    }
                }
            }

            // Refund Targets
            if (request.PaymentInfoI != null)
            {
                // Only one refund method is chosen, in a fixed priority: credit card, then bank
                // transfer, then cash in store, then bank cheque, else NoRefund. A request
                // carrying both card and bank data is therefore sent as a card refund.
                RefundTargetRequestType refundTarget = new RefundTargetRequestType();
                if (request.PaymentInfoI.CreditCardI != null)
                {
                    refundTarget.RefundMethodID = (long)RefundMethodIdType.CreditCard;
                    refundTarget.CreditCard = new CreditCardRequestType();
                    refundTarget.CreditCard.CreditCardNumberEncrypted = request.PaymentInfoI.CreditCardI.CreditCardNumberEncrypted;
                    refundTarget.CreditCard.CreditCardNumberMasked = request.PaymentInfoI.CreditCardI.CreditCardNumberMasked;
                    refundTarget.CreditCard.KeyId = request.PaymentInfoI.CreditCardI.KeyId;
                }
                else if (request.PaymentInfoI.BankTransferI != null)
                {
                    refundTarget.RefundMethodID = (long)RefundMethodIdType.BankTransfer;
                    refundTarget.BankAccount = new BankAccountType();
                    refundTarget.BankAccount.AccountHolder = request.PaymentInfoI.BankTransferI.AccountHolder;
                    refundTarget.BankAccount.AccountNumber = request.PaymentInfoI.BankTransferI.AccountNumber;
                    refundTarget.BankAccount.BankAddress = request.PaymentInfoI.BankTransferI.BankAddress;
                    refundTarget.BankAccount.BankCode = request.PaymentInfoI.BankTransferI.BankCode;
                    refundTarget.BankAccount.BankName = request.PaymentInfoI.BankTransferI.BankName;
                }
                else if (request.PaymentInfoI.CashInStore)
                {
                    refundTarget.RefundMethodID = (long)RefundMethodIdType.CashInStore;
                    refundTarget.CashInStore = true;
                    refundTarget.CashInStoreSpecified = true;
                }

                else if (request.PaymentInfoI.BankChequeI != null)
                {
                    // For a bank cheque, an alternative address wins and yields the BankCheque
                    // method. Without one, the tourist's home address is used with the
                    // InsurancePostalCheque method. If neither applies, the BankCheque object
                    // stays empty and RefundMethodID is not assigned in this branch.
                    refundTarget.BankCheque = new BankChequeType();

                    if (request.PaymentInfoI.BankChequeI.UseAlternativeAddress)
                    {
                        refundTarget.RefundMethodID = (long)RefundMethodIdType.BankCheque;
                        refundTarget.BankCheque.CountryCode = request.PaymentInfoI.BankChequeI.AlternativeAddressCountryCode.ToString();
                        refundTarget.BankCheque.CurrencyCode = request.PaymentInfoI.BankChequeI.Currency;
                        refundTarget.BankCheque.PostalCode = request.PaymentInfoI.BankChequeI.AlternativeAddressZip;
                        refundTarget.BankCheque.Street = request.PaymentInfoI.BankChequeI.AlternativeAddressStreet;
                        refundTarget.BankCheque.Town = request.PaymentInfoI.BankChequeI.AlternativeAddressCity;
                    }
                    else if (request.TouristInfoI != null)
                    {
                        refundTarget.RefundMethodID = (long)RefundMethodIdType.InsurancePostalCheque;
                        refundTarget.BankCheque.CountryCode = request.TouristInfoI.CountryCode.ToString();
                        refundTarget.BankCheque.CurrencyCode = request.PaymentInfoI.BankChequeI.Currency;
                        refundTarget.BankCheque.PostalCode = request.TouristInfoI.Zip;
                        refundTarget.BankCheque.Street = request.TouristInfoI.Address;
                        refundTarget.BankCheque.Town = request.TouristInfoI.City;
                    }

                    cheque.RefundTarget = refundTarget;
                }
                else
                {
                    refundTarget.RefundMethodID = (long)RefundMethodIdType.NoRefund; // Default to 'Still in doubt' Option
                }
                cheque.RefundTarget = refundTarget;
            }
            else
            {
                // With no payment info at all, a refund target is still sent so the message always
                // carries a method ID, here NoRefund.
                cheque.RefundTarget = new RefundTargetRequestType();
                cheque.RefundTarget.RefundMethodID = (long)RefundMethodIdType.NoRefund; // Default to 'Still in doubt' Option
            }
            if (request.TouristInfoI != null)
            {
                // Traveller data is sent only when tourist info is present. The home address here
                // is the same one the bank cheque branch above may reuse.
                TravellerRequestType traveller = new TravellerRequestType();

                traveller.Address = new AddressRequestType();
                traveller.Address.CountryCode = request.TouristInfoI.CountryCode.ToString();
                traveller.Address.PostalCode = request.TouristInfoI.Zip;
                traveller.Address.Street = request.TouristInfoI.Address;
                traveller.Address.Town = request.TouristInfoI.City;
                // A missing birth date becomes DateTime.MinValue, and it is still flagged as
                // specified, so it is serialized rather than omitted.
                traveller.DateOfBirth = request.TouristInfoI.DateOfBirth.GetValueOrDefault();
                traveller.DateOfBirthSpecified = true;
                traveller.Email = request.TouristInfoI.EmailAddress;
                traveller.FirstName = request.TouristInfoI.FirstName;
                traveller.LastName = request.TouristInfoI.LastName;

                traveller.StatusOfResidence = request.TouristInfoI.StatusOfResidence;
                traveller.Passport = new PassportRequestType();
                traveller.Passport.PassportCountryCode = request.TouristInfoI.PassportNumISOCode;
                traveller.Passport.PassportNumber = request.TouristInfoI.PassportNumber;
                if (request.TouristInfoI.TokenI != null)
                {
                    TravellerIdentifierType TouristToken = new TravellerIdentifierType();
                    if (request.TouristInfoI.TokenI.TokenLookupValue !=null)
                    {
                        // Replace affects every "M+" in the value, not only the leading one. For
                        // example, "M+4912" becomes "004912". The change is written back to the
                        // caller's token object, so a second build from the same request sees the
                        // rewritten value.
                        if (request.TouristInfoI.TokenI.TokenLookupValue.StartsWith("M+"))
                        {
                            request.TouristInfoI.TokenI.TokenLookupValue = request.TouristInfoI.TokenI.TokenLookupValue.Replace("M+","00");
                        }
                        // This strips a one-character type prefix followed by '+'. With TokenType
                        // "P", "P+AB12" becomes "AB12". A value whose '+' sits elsewhere, or whose
                        // first character differs from the type, is left unchanged.
                        if ((request.TouristInfoI.TokenI.TokenLookupValue.IndexOf('+') == 1)
                            && (request.TouristInfoI.TokenI.TokenLookupValue.StartsWith(request.TouristInfoI.TokenI.TokenType))
                            ) 
                        {
                            request.TouristInfoI.TokenI.TokenLookupValue = request.TouristInfoI.TokenI.TokenLookupValue.Remove(0,2);
                        }
                    }
                    // A token whose lookup value is null is still sent, with a null lookup value
                    // and whatever masked value it has.
                    TouristToken.IdentifierLookupValue = request.TouristInfoI.TokenI.TokenLookupValue;
                    TouristToken.IdentifierMaskedValue = request.TouristInfoI.TokenI.TokenMaskedValue;
                    cheque.TravellerIdentifier = TouristToken;
                }

                TravelDetailsRequestType travelDetails = new TravelDetailsRequestType();
                // Arrival and departure dates are always flagged as specified, so unset dates are
                // sent as their default values rather than left out.
                travelDetails.ArrivalDate = request.TouristInfoI.ArrivalDate;
                travelDetails.ArrivalDateSpecified = true;
                travelDetails.DepartureDate = request.TouristInfoI.DepartureDate;
                travelDetails.DepartureDateSpecified = true;
                travelDetails.FinalDestinationCountryCode = request.TouristInfoI.FinalDestinationCountryCode.ToString();
                travelDetails.PortOfEntry = request.TouristInfoI.PortOfEntry;
                traveller.TravelDetails = travelDetails;
                // The identity-check flag comes from the request itself, not from the tourist
                // info, but it is only sent when a traveller element is built.
                traveller.IsIdentityChecked = request.IsIdentityChecked;
                cheque.Traveller = traveller;
            }

            // VAT-off data is sent only when the cheque details carry it. The card expiry is
            // copied from the payment info only if a credit card was supplied, even though the
            // refund target may have chosen another method.
            if (request.ChequeDetailsI.VatOffDataI != null)
            {
                cheque.VATOff = new VATOffRequestType();
                cheque.VATOff.ShopTakesRisk = request.ChequeDetailsI.VatOffDataI.ShopTakesRisk;
                if (request.PaymentInfoI != null && request.PaymentInfoI.CreditCardI != null)
                {
                    cheque.VATOff.ExpirationMonth = request.PaymentInfoI.CreditCardI.ExpirationMonth;
                    cheque.VATOff.ExpirationMonthSpecified = true;
                    cheque.VATOff.ExpirationYear = request.PaymentInfoI.CreditCardI.ExpirationYear;
                    cheque.VATOff.ExpirationYearSpecified = true;
                }
                // The traveller fee is optional. Its four amounts are copied as given, with no
                // check that net plus VAT equals gross.
                if (request.ChequeDetailsI.VatOffDataI.TravellerFeeI != null)
                {
                    cheque.VATOff.TravellerFee = new TravellerFeeType();
                    cheque.VATOff.TravellerFee.Gross = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.GrossAmount;
                    cheque.VATOff.TravellerFee.Net = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.NetAmount;
                    cheque.VATOff.TravellerFee.VAT = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatAmount;
                    cheque.VATOff.TravellerFee.VATRate = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatRate;
                }
            }

            // Item is paired with the CreateTFSFormReq choice set at the start, so the serializer
            // writes the cheque under that element.
            requestMessage.Message.Item = cheque;
            return requestMessage;
        }


        #endregion
    }

}
