/*
 * Builds, without sending, the message that amends existing cheques. It takes a base message for
 * the AmendCheque operation from BuildRequestMessage and maps the caller's cheque request into a
 * ChequeRequestType: custom parameters, shop identity, one receipt per amount, the refund target,
 * the traveller and any VAT-off data. It then wraps that in a ChangeChequeRequestType with the
 * numeric document identifiers of the cheques to change. The many XxxSpecified flags follow the
 * XmlSerializer convention, where a value-type member is written only when its Specified flag is
 * true. The method also rewrites the caller's token lookup value in place while normalising it.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace gripsnow_HttpClient
{
	public partial class HttpClient : IGripsNow
	{
        /// <summary>
        /// ChequeRequestI, its ChequeDetailsI, ShopInfoI and AmountsI are dereferenced without
        /// checks, so a null in any of them throws NullReferenceException. CustomParameterList,
        /// PaymentInfoI, TouristInfoI, TokenI, VatOffDataI and TravellerFeeI are each tested and
        /// may be null.
        /// </summary>
        private GRIPSMXRequestType BuildAmendChequeRequest(IAmendRequest request)
        {
            GRIPSMXRequestType grip = BuildRequestMessage(OperationType.AmendCheque);
            // ItemElementName tells the serializer which choice element the Item assigned at the
            // end is written as, so this name and the ChangeChequeRequestType stored there must
            // stay in step.
            grip.Message.ItemElementName = ItemChoiceType1.ChangeTFSFormReq;
            ChangeChequeRequestType ac = new ChangeChequeRequestType();

            ChequeRequestType cr = new ChequeRequestType();
            // The container is created even when no parameters are given, leaving cp null rather
            // than omitting CustomParameters.
            cr.CustomParameters = new CustomParameterListType();
            if (request.ChequeRequestI.CustomParameterList != null)
            {
                // The array is sized to the list count and filled in the same order, copying each
                // key and value.
                cr.CustomParameters.cp = new CustomParameterListTypeCP[request.ChequeRequestI.CustomParameterList.Count];
                for (int i = 0; i < request.ChequeRequestI.CustomParameterList.Count; i++)
                {
                    cr.CustomParameters.cp[i] = new CustomParameterListTypeCP();
                    cr.CustomParameters.cp[i].Value = request.ChequeRequestI.CustomParameterList[i].Value;
                    cr.CustomParameters.cp[i].Key = request.ChequeRequestI.CustomParameterList[i].Key;
                }
            }
            cr.FreeText = request.ChequeRequestI.FreeText;
            cr.SalesAssistantCode = request.ChequeRequestI.SalesAssistantCode;
            cr.ServiceID = request.ChequeRequestI.ChequeDetailsI.ServiceID;
            cr.ShopInfo = new ClientIdentificationType();
            cr.ShopInfo.ShopCountryCode = request.ChequeRequestI.ShopInfoI.ShopCountryCode.ToString();
            ClientShopIdentificationType shopInfo = new ClientShopIdentificationType();
            shopInfo.ShopID = request.ChequeRequestI.ShopInfoI.ShopID;
            // ShopID and DeskID are always flagged as present, so they are sent even when they
            // hold their default value.
            shopInfo.ShopIDSpecified = true;
            shopInfo.DeskID = request.ChequeRequestI.ShopInfoI.DeskID;
            shopInfo.DeskIDSpecified = true;
            cr.ShopInfo.Item = shopInfo;
            cr.ShopInvoiceNumber = request.ChequeRequestI.ShopInvoiceNumber;
            cr.TourGuideNumber = request.ChequeRequestI.TourGuideNumber;
            // One ReceiptType is built per amount entry. An empty AmountsI gives an empty
            // PurchaseDetails array.
            cr.PurchaseDetails = new ReceiptType[request.ChequeRequestI.ChequeDetailsI.AmountsI.Length];
            for (int i = 0; i < cr.PurchaseDetails.Length; i++)
            {
                ReceiptType r = new ReceiptType();
                r.ReceiptNumber = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].ReceiptNumber;
                r.ReceiptDateTime = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].ReceiptDate;
                // An entry with no receipt date (DateTime.MinValue) falls back to the purchase
                // date, but only when a purchase date was given. For example, MinValue and a
                // PurchaseDate of 5 March 14:30 give 5 March 14:30, which the next steps cut to
                // the date.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[i].ReceiptDate == DateTime.MinValue && request.ChequeRequestI.PurchaseDate > DateTime.MinValue)
                {
                    r.ReceiptDateTime = request.ChequeRequestI.PurchaseDate;
                }

                // The value goes through a string in the current culture and back. Only the date
                // part is kept, so 5 March 14:30 is sent as 5 March at midnight.
                string ReceiptDateTime = Convert.ToString(r.ReceiptDateTime.Date);
                DateTime dt = DateTime.Parse(ReceiptDateTime);
                r.ReceiptDateTime = dt.Date;
                r.ReceiptDateTimeSpecified = true;
                // Each receipt carries exactly one purchase item holding that entry's totals.
                r.PurchaseItems = new PurchaseItemType[1];
                PurchaseItemType pit1 = new PurchaseItemType();
                pit1.GrossAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].GrossAmount;
                pit1.GrossAmountSpecified = true;
                pit1.NetAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].NetAmount;
                pit1.NetAmountSpecified = true;
                pit1.VATAmount = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].VATAmount;
                pit1.VATAmountSpecified = true;
                // VATRate has no Specified flag set here, unlike the other amounts.
                pit1.VATRate = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].VATRate;
                pit1.Quantity = request.ChequeRequestI.ChequeDetailsI.AmountsI[i].Quantity;
                pit1.QuantitySpecified = true;
                r.PurchaseItems[0] = pit1;
                cr.PurchaseDetails[i] = r;

                // The exact type is compared, so only an entry whose runtime type is
                // DetailedAmounts itself adds the item-level description, unit amounts and payment
                // method. A subclass of it does not.
                if (request.ChequeRequestI.ChequeDetailsI.AmountsI[i].GetType() == typeof(DetailedAmounts))
                {
                    DetailedAmounts amount = (DetailedAmounts)request.ChequeRequestI.ChequeDetailsI.AmountsI[i];
                    pit1.GoodDescription = amount.GoodDescription;
                    pit1.GoodDetailDescription = amount.GoodDetailDescription;
                    pit1.ProductCode = amount.ProductCode;
                    pit1.SpecialTaxes = null;
                    pit1.UnitGrossAmount = amount.UnitGrossAmount;
                    pit1.UnitGrossAmountSpecified = true;
                    pit1.UnitNetAmount = amount.UnitNetAmount;
                    pit1.UnitNetAmountSpecified = true;
                    pit1.Quantity = amount.Quantity;
                    pit1.QuantitySpecified = true;
                    pit1.UnitVATAmount = amount.UnitVATAmount;
                    pit1.UnitVATAmountSpecified = true;
                    pit1.ProductCode = amount.ProductCode;
                    // UnitQuantity is sent only when positive. A zero or negative value leaves it
                    // out.
                    if (amount.UnitQuantity > 0)
                    {
                        pit1.UnitQuantity = amount.UnitQuantity;
                        pit1.UnitQuantitySpecified = true;

                    }
                    // An empty or null measurement unit leaves the field null.
                    if (!string.IsNullOrEmpty(amount.MeasurementUnit))
                    {
                        pit1.MeasurementUnit = amount.MeasurementUnit;
                    }
                    // A payment method is attached to the receipt only when text is given, as a
                    // single-element list.
                    if (!string.IsNullOrEmpty(amount.PurchasePaymentMethod))
                    {
                        cr.PurchaseDetails[i].PurchasePaymentMethods = new PurchasePaymentMethodListType();
                        cr.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new PurchasePaymentMethodListTypePaymentMethod[1];
                        // The text is parsed case-insensitively against the enum's names. Text
                        // that matches no member makes Enum.Parse throw, and the exception leaves
                        // this method.
                        PurchasePaymentMethodListTypePaymentMethod mt = (PurchasePaymentMethodListTypePaymentMethod)Enum.Parse(typeof(PurchasePaymentMethodListTypePaymentMethod), amount.PurchasePaymentMethod, true);
                        cr.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new PurchasePaymentMethodListTypePaymentMethod[1];
                        cr.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod[0] = mt;
                    }
                }
            }

            // The refund method is chosen by priority: credit card, then bank transfer, then cash
            // in store, then bank cheque. Only the first one present is used. With no payment
            // info, or none of these, NoRefund is sent.
            if (request.ChequeRequestI.PaymentInfoI != null)
            {
                cr.RefundTarget = new RefundTargetRequestType();
                if (request.ChequeRequestI.PaymentInfoI.CreditCardI != null)
                {
                    cr.RefundTarget.RefundMethodID = (long)RefundMethodIdType.CreditCard;
                    cr.RefundTarget.CreditCard = new CreditCardRequestType();
                    cr.RefundTarget.CreditCard.CreditCardNumberEncrypted = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberEncrypted;
                    cr.RefundTarget.CreditCard.CreditCardNumberMasked = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardNumberMasked;
                    // The card number is copied in the encrypted and masked forms given, with its
                    // KeyId, and no other processing.
                    cr.RefundTarget.CreditCard.KeyId = request.ChequeRequestI.PaymentInfoI.CreditCardI.KeyId;
                }
                else if (request.ChequeRequestI.PaymentInfoI.BankTransferI != null)
                {
                    cr.RefundTarget.RefundMethodID = (long)RefundMethodIdType.BankTransfer;
                    cr.RefundTarget.BankAccount = new BankAccountType();
                    cr.RefundTarget.BankAccount.AccountHolder = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountHolder;
                    cr.RefundTarget.BankAccount.AccountNumber = request.ChequeRequestI.PaymentInfoI.BankTransferI.AccountNumber;
                    cr.RefundTarget.BankAccount.BankAddress = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankAddress;
                    cr.RefundTarget.BankAccount.BankCode = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankCode;
                    cr.RefundTarget.BankAccount.BankName = request.ChequeRequestI.PaymentInfoI.BankTransferI.BankName;
                }
                else if (request.ChequeRequestI.PaymentInfoI.CashInStore == true)
                {
                    // Cash in store is picked only when the flag is exactly true. False falls
                    // through to the bank cheque test.
                    cr.RefundTarget.RefundMethodID = (long)RefundMethodIdType.CashInStore;
                    cr.RefundTarget.CashInStore = request.ChequeRequestI.PaymentInfoI.CashInStore;
                    cr.RefundTarget.CashInStoreSpecified = true;
                }
                else if (request.ChequeRequestI.PaymentInfoI.BankChequeI != null)
                {
                    // A cheque with an alternative address uses that address and the BankCheque
                    // method. Otherwise it uses the tourist's address and the
                    // InsurancePostalCheque method. If neither exists, the BankCheque object stays
                    // empty and RefundMethodID keeps its default.
                    cr.RefundTarget.BankCheque = new BankChequeType();
                    if (request.ChequeRequestI.PaymentInfoI.BankChequeI.UseAlternativeAddress)
                    {
                        cr.RefundTarget.RefundMethodID = (long)RefundMethodIdType.BankCheque;
                        cr.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCountryCode.ToString();
                        cr.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                        cr.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressZip;
                        cr.RefundTarget.BankCheque.Street = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressStreet;
                        cr.RefundTarget.BankCheque.Town = request.ChequeRequestI.PaymentInfoI.BankChequeI.AlternativeAddressCity;
                    }
                    else
                    {
                        if (request.ChequeRequestI.TouristInfoI != null)
                        {
                            cr.RefundTarget.RefundMethodID = (long)RefundMethodIdType.InsurancePostalCheque;
                            cr.RefundTarget.BankCheque.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                            cr.RefundTarget.BankCheque.CurrencyCode = request.ChequeRequestI.PaymentInfoI.BankChequeI.Currency;
                            cr.RefundTarget.BankCheque.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                            cr.RefundTarget.BankCheque.Street = request.ChequeRequestI.TouristInfoI.Address;
                            cr.RefundTarget.BankCheque.Town = request.ChequeRequestI.TouristInfoI.City;
                        }
                    }
                }
                else
                {
                    // This replaces the RefundTarget created above with a fresh one that carries
                    // only NoRefund.
                    cr.RefundTarget = new RefundTargetRequestType();
                    cr.RefundTarget.RefundMethodID = (long)RefundMethodIdType.NoRefund;

                }
            }
            else
            {
                cr.RefundTarget = new RefundTargetRequestType();
                cr.RefundTarget.RefundMethodID = (long)RefundMethodIdType.NoRefund;
            }

            // Traveller data, the token and travel details are sent only when tourist info is
            // present.
            if (request.ChequeRequestI.TouristInfoI != null)
            {
                cr.Traveller = new TravellerRequestType();
                cr.Traveller.Address = new AddressRequestType();
                cr.Traveller.Address.CountryCode = request.ChequeRequestI.TouristInfoI.CountryCode.ToString();
                cr.Traveller.Address.PostalCode = request.ChequeRequestI.TouristInfoI.Zip;
                cr.Traveller.Address.Street = request.ChequeRequestI.TouristInfoI.Address;
                cr.Traveller.Address.Town = request.ChequeRequestI.TouristInfoI.City;
                // A missing date of birth becomes DateTime.MinValue, and because the flag is set
                // to true, that value is still sent.
                cr.Traveller.DateOfBirth = request.ChequeRequestI.TouristInfoI.DateOfBirth.GetValueOrDefault();
                cr.Traveller.DateOfBirthSpecified = true;
                cr.Traveller.Email = request.ChequeRequestI.TouristInfoI.EmailAddress;
                cr.Traveller.FirstName = request.ChequeRequestI.TouristInfoI.FirstName;
                cr.Traveller.LastName = request.ChequeRequestI.TouristInfoI.LastName;
                cr.Traveller.StatusOfResidence = request.ChequeRequestI.TouristInfoI.StatusOfResidence;
                cr.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;
                cr.Traveller.Passport = new PassportRequestType(); ;
                cr.Traveller.Passport.PassportCountryCode = request.ChequeRequestI.TouristInfoI.PassportNumISOCode;
                cr.Traveller.Passport.PassportNumber = request.ChequeRequestI.TouristInfoI.PassportNumber;
                // TravellerIdentifier is created only when a token exists.
                if (request.ChequeRequestI.TouristInfoI.TokenI != null)
                {
                    cr.TravellerIdentifier = new TravellerIdentifierType();

                    if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue != null)
                    {
                        // Replace changes every occurrence of "M+", not only the prefix. "M+4412"
                        // becomes "004412", and "M+1M+2" becomes "00100 2" without the space. The
                        // result is written back to the caller's token object.
                        if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith("M+"))
                        {
                            request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Replace("M+", "00");
                        }

                        // This strips a one-character type prefix such as "P+" when it equals
                        // TokenType. With TokenType "P", "P+123" becomes "123". The "M+" rewrite
                        // runs first, so its output usually no longer has '+' at index 1. A null
                        // TokenType makes StartsWith throw.
                        if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.IndexOf('+') == 1)
                        {
                            if (request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.StartsWith(request.ChequeRequestI.TouristInfoI.TokenI.TokenType))
                            {
                                request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue.Remove(0, 2);
                            }
                        }
                    }
                    // The normalised lookup value is sent, or null if none was given. The masked
                    // value is passed unchanged.
                    cr.TravellerIdentifier.IdentifierLookupValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenLookupValue;
                    cr.TravellerIdentifier.IdentifierMaskedValue = request.ChequeRequestI.TouristInfoI.TokenI.TokenMaskedValue;
                }
                // Arrival and departure dates are always flagged as present, so default dates are
                // sent when the tourist info holds none.
                cr.Traveller.TravelDetails = new TravelDetailsRequestType();

                cr.Traveller.TravelDetails.ArrivalDate = request.ChequeRequestI.TouristInfoI.ArrivalDate;
                cr.Traveller.TravelDetails.ArrivalDateSpecified = true;
                cr.Traveller.TravelDetails.DepartureDate = request.ChequeRequestI.TouristInfoI.DepartureDate;
                cr.Traveller.TravelDetails.DepartureDateSpecified = true;
                cr.Traveller.TravelDetails.FinalDestinationCountryCode = request.ChequeRequestI.TouristInfoI.FinalDestinationCountryCode.ToString();
                cr.Traveller.TravelDetails.PortOfEntry = request.ChequeRequestI.TouristInfoI.PortOfEntry;
                cr.Traveller.IsIdentityChecked = request.ChequeRequestI.IsIdentityChecked;
            }

            // VAT-off data is built only when the cheque details carry it.
            if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI != null)
            {
                cr.VATOff = new VATOffRequestType();
                cr.VATOff.ShopTakesRisk = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.ShopTakesRisk;
                // Card expiry and card company are copied only when the payment info has a credit
                // card. In that case the credit card is also the refund method chosen above.
                if (request.ChequeRequestI.PaymentInfoI != null && request.ChequeRequestI.PaymentInfoI.CreditCardI != null)
                {
                    cr.VATOff.ExpirationMonth = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationMonth;
                    cr.VATOff.ExpirationMonthSpecified = true;
                    cr.VATOff.ExpirationYear = request.ChequeRequestI.PaymentInfoI.CreditCardI.ExpirationYear;
                    cr.VATOff.ExpirationYearSpecified = true;
                    cr.VATOff.CreditCardCompany = request.ChequeRequestI.PaymentInfoI.CreditCardI.CreditCardCompany;
                }

                // The traveller fee is optional. When it is present, gross, net, VAT and rate are
                // copied as given.
                if (request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI != null)
                {
                    cr.VATOff.TravellerFee = new TravellerFeeType();
                    cr.VATOff.TravellerFee.Gross = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.GrossAmount;
                    cr.VATOff.TravellerFee.Net = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.NetAmount;
                    cr.VATOff.TravellerFee.VAT = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatAmount;
                    cr.VATOff.TravellerFee.VATRate = request.ChequeRequestI.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatRate;
                }
            }
            // The mapped cheque data becomes the change request's item, and NumericDocIDs identify
            // which cheques are amended. The identifiers are assigned as given, with no checks.
            ac.Item = cr;
            ac.NumericDocIdentifierList = new NumericDocIdentifierListType();
            ac.NumericDocIdentifierList.NumericDocIdentifier = request.NumericDocIDs;
            // This completes the choice started with ChangeTFSFormReq. The message is returned to
            // the caller for sending.
            grip.Message.Item = ac;
            return grip;
        }
	}

}
