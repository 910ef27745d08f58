/*
 * Turns the client-side request interfaces into GRIPSMXRequestType envelopes, with one private
 * builder per operation. Every builder follows the same steps: get an envelope from
 * BuildRequestMessage for its OperationType, set Message.ItemElementName to the choice that
 * matches its payload, fill a payload object from the request, and store that object in
 * Message.Item. The cheque and totals builders share the same receipt mapping. Each entry of
 * ChequeDetailsI.AmountsI becomes one ReceiptType with a single PurchaseItemType, and its date
 * falls back to the purchase date and is cut to midnight. The cheque builder also picks a refund
 * target and copies traveller, token and VAT-off data. None of the builders keeps state, but the
 * cheque builder rewrites the token lookup value inside the caller's request object.
 */
using System;
using System.Collections.Generic;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using TalviTia.GripsNow.Interfaces.Data;
using System.Net.Sockets;
using System.Net.Security;
using System.Net.Cache;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using TalviTia.GripsNow.Interfaces;

namespace gripsnow_HttpClient
{
    public partial class HttpClient:IGripsNow
    {
       
        #region private methods
        /// <summary>
        /// Builds the full cheque-creation payload. opType goes to the envelope, while the element
        /// choice is always CreateTFSFormReq. request, ChequeDetailsI, ChequeDetailsI.AmountsI and
        /// ShopInfoI are dereferenced without null checks, so each must be set. PaymentInfoI,
        /// TouristInfoI, CustomParameterList and VatOffDataI may be null; a null one only changes
        /// or skips its own section.
        /// </summary>
        private GRIPSMXRequestType BuildChequeRequest(IChequeRequest request, OperationType opType)
        {
            // ItemElementName must name the same choice as the object later put in Message.Item.
            // In the xsd-generated choice pattern, XmlSerializer uses this enum value to pick the
            // element name written for Item.
            GRIPSMXRequestType commRequest = BuildRequestMessage(opType);
            commRequest.Message.ItemElementName = ItemChoiceType1.CreateTFSFormReq;

           ChequeRequestType req = new ChequeRequestType();

            // CustomParameters is always created, so when CustomParameterList is null the request
            // still carries a parameter list object whose cp stays null.
            req.CustomParameters = new CustomParameterListType();

            #region -- CUSTOM PARAMETERS --
            if (request.CustomParameterList != null)
            {
                // cp is sized to the list count and filled index by index, so order and duplicate
                // keys are kept exactly as given. A list with count 0 gives an empty array rather
                // than null.
                req.CustomParameters.cp = new CustomParameterListTypeCP[request.CustomParameterList.Count];
                for (int i = 0; i < request.CustomParameterList.Count; i++)
                {
                    req.CustomParameters.cp[i] = new CustomParameterListTypeCP();

                    req.CustomParameters.cp[i].Value = request.CustomParameterList[i].Value;
                    req.CustomParameters.cp[i].Key = request.CustomParameterList[i].Key;
                }
            }
            #endregion

            #region  -- MANDATORY PARAMERTERS --            

            // These text fields are copied straight from the request with no validation or
            // defaulting. ServiceID comes from the cheque details rather than the request root.
            req.FreeText = request.FreeText;
            req.SalesAssistantCode = request.SalesAssistantCode;
            req.ServiceID = request.ChequeDetailsI.ServiceID;

            
            #region Shop Information part

            req.ShopInfo = new ClientIdentificationType();
            req.ShopInfo.ShopCountryCode = request.ShopInfoI.ShopCountryCode.ToString();


            ClientShopIdentificationType shopinfo = new ClientShopIdentificationType();
            shopinfo.ShopID = request.ShopInfoI.ShopID;
            // The Specified flags follow the XmlSerializer convention: a value-type member is
            // written only when its matching flag is true. ShopID and DeskID are therefore always
            // emitted, even when they are zero.
            shopinfo.ShopIDSpecified = true;
            shopinfo.DeskID = request.ShopInfoI.DeskID;
            shopinfo.DeskIDSpecified = true;


            // Item is an untyped choice slot. In this builder it always holds the
            // ClientShopIdentificationType built just above.
            req.ShopInfo.Item = shopinfo;




            #endregion

            req.ShopInvoiceNumber = request.ShopInvoiceNumber;
            req.TourGuideNumber = request.TourGuideNumber;

            // One ReceiptType is made per entry of AmountsI, in the same order. Each receipt
            // always carries exactly one purchase item, so amounts are never merged or split
            // across receipts.
            req.PurchaseDetails = new ReceiptType[request.ChequeDetailsI.AmountsI.Length];

            for (int i = 0; i < req.PurchaseDetails.Length; i++)
            {
                req.PurchaseDetails[i] = new ReceiptType();
                req.PurchaseDetails[i].PurchaseItems = new PurchaseItemType[1];

                req.PurchaseDetails[i].ReceiptNumber = request.ChequeDetailsI.AmountsI[i].ReceiptNumber;
                
                //Getting the receipt date from the AmountsI
                req.PurchaseDetails[i].ReceiptDateTime = request.ChequeDetailsI.AmountsI[i].ReceiptDate;

                //In this present update didn't find better way to handle old behaviour 
                // Because the receipt date of Amounts is saved only on save, the Daily Rate calculation and Reports calculation using the receipt date might have problems when saving a cheque as draft
                // and OnBoardCopy all information from the cheque that is draft and before saving the cheque, the invoice date is not inserted in the receipt record
                if (req.PurchaseDetails[i].ReceiptDateTime == DateTime.MinValue)
                {
                    //If no receipt date was specified, taking the purchase date
                    if (request.PurchaseDate > DateTime.MinValue)
                        req.PurchaseDetails[i].ReceiptDateTime = request.PurchaseDate;
                }

                // When the amount has no receipt date (MinValue), the block above has already
                // replaced it with PurchaseDate, provided PurchaseDate is later than MinValue. If
                // both are MinValue, the receipt keeps MinValue.
                string receiptDate = req.PurchaseDetails[i].ReceiptDateTime.Date.ToString();

                // The date part is formatted and parsed back with the current culture and then
                // reduced to .Date, so the value sent is midnight of the receipt day. A receipt
                // stamped 14:30 is sent as 00:00 of that same day.
                DateTime rDate = DateTime.Parse(receiptDate);      
                
                req.PurchaseDetails[i].ReceiptDateTime = rDate.Date;
                // The date is flagged as specified even when it stayed at MinValue, so a receipt
                // date is always serialized.
                req.PurchaseDetails[i].ReceiptDateTimeSpecified = true;
                req.PurchaseDetails[i].ReceiptDateTimeSpecified = true;

                req.PurchaseDetails[i].PurchaseItems[0] = new PurchaseItemType();
                // The amount fields are copied unchanged from the Amounts entry; no totals, VAT or
                // rates are recomputed here.
                req.PurchaseDetails[i].PurchaseItems[0].GrossAmount = request.ChequeDetailsI.AmountsI[i].GrossAmount;
                req.PurchaseDetails[i].PurchaseItems[0].GrossAmountSpecified = true;
                req.PurchaseDetails[i].PurchaseItems[0].NetAmount = request.ChequeDetailsI.AmountsI[i].NetAmount;
                req.PurchaseDetails[i].PurchaseItems[0].NetAmountSpecified = true;
                req.PurchaseDetails[i].PurchaseItems[0].VATAmount = request.ChequeDetailsI.AmountsI[i].VATAmount;
                req.PurchaseDetails[i].PurchaseItems[0].VATAmountSpecified = true;
                req.PurchaseDetails[i].PurchaseItems[0].VATRate = request.ChequeDetailsI.AmountsI[i].VATRate;
                req.PurchaseDetails[i].PurchaseItems[0].Quantity = request.ChequeDetailsI.AmountsI[i].Quantity;
                req.PurchaseDetails[i].PurchaseItems[0].QuantitySpecified = true;
                //Se detalhado
                if (request.ChequeDetailsI.AmountsI[i].GetType() == typeof(DetailedAmounts))
                {
                    DetailedAmounts da = (DetailedAmounts)request.ChequeDetailsI.AmountsI[i];
                    req.PurchaseDetails[i].PurchaseItems[0].GoodDescription = da.GoodDescription;
                    req.PurchaseDetails[i].PurchaseItems[0].GoodDetailDescription = da.GoodDetailDescription;
                    req.PurchaseDetails[i].PurchaseItems[0].ProductCode = da.ProductCode;
                    // SpecialTaxes is set to null, so no special tax list is sent for detailed
                    // items.
                    req.PurchaseDetails[i].PurchaseItems[0].SpecialTaxes = null;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitGrossAmount = da.UnitGrossAmount;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitGrossAmountSpecified = true;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitNetAmount = da.UnitNetAmount;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitNetAmountSpecified = true;
                    req.PurchaseDetails[i].PurchaseItems[0].Quantity = ((Amounts)da).Quantity;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitQuantitySpecified = true;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitVATAmount = da.UnitVATAmount;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitVATAmountSpecified = true;

                    // When the amount carries no quantity, UnitQuantity is passed through
                    // Convert.ToInt32 and used instead. For example, Quantity 0 with UnitQuantity
                    // 3 sends Quantity 3, while any non-zero Quantity is kept as is.
                    if (req.PurchaseDetails[i].PurchaseItems[0].Quantity == 0)
                    {
                        req.PurchaseDetails[i].PurchaseItems[0].Quantity = Convert.ToInt32(da.UnitQuantity);
                    }

                    req.PurchaseDetails[i].PurchaseItems[0].MeasurementUnit = da.MeasurementUnit;
                    req.PurchaseDetails[i].PurchaseItems[0].UnitQuantity = da.UnitQuantity;

                    // A payment method is attached only when the detailed amount names one. A null
                    // or empty name leaves PurchasePaymentMethods unset for that receipt.
                    if (!string.IsNullOrEmpty(da.PurchasePaymentMethod))
                    {
                        req.PurchaseDetails[i].PurchasePaymentMethods = new PurchasePaymentMethodListType();
                        req.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new PurchasePaymentMethodListTypePaymentMethod[1];
                        // Enum.Parse is case-insensitive here, so the stored name may differ in
                        // case from the enum member. A name that matches no member throws
                        // ArgumentException, which aborts the whole build.
                        PurchasePaymentMethodListTypePaymentMethod pm = (PurchasePaymentMethodListTypePaymentMethod)Enum.Parse(typeof(PurchasePaymentMethodListTypePaymentMethod), da.PurchasePaymentMethod, true);
                        req.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod = new PurchasePaymentMethodListTypePaymentMethod[1];
                        req.PurchaseDetails[i].PurchasePaymentMethods.PaymentMethod[0] = pm;
                    }
                }
            }
            #region Payment Information Part

            // Refund target selection is a priority chain: credit card, then bank transfer, then
            // cash in store, then bank cheque. The first one present wins, and later ones are
            // ignored even if they are also filled. With no PaymentInfoI, or none of the four set,
            // the method is NoRefund.
            if (request.PaymentInfoI != null)
            {
                req.RefundTarget = new RefundTargetRequestType();


                if (request.PaymentInfoI.CreditCardI != null)
                {
                    req.RefundTarget.RefundMethodID = (long)RefundMethodIdType.CreditCard; //credit card
                    req.RefundTarget.CreditCard = new CreditCardRequestType();
                    // Only the encrypted card number, the masked card number and the key id go
                    // into the refund target. The card's expiry month and year are sent separately
                    // in the VATOff section further down.
                    req.RefundTarget.CreditCard.CreditCardNumberEncrypted = request.PaymentInfoI.CreditCardI.CreditCardNumberEncrypted;
                    req.RefundTarget.CreditCard.CreditCardNumberMasked = request.PaymentInfoI.CreditCardI.CreditCardNumberMasked;
                    req.RefundTarget.CreditCard.KeyId = request.PaymentInfoI.CreditCardI.KeyId;
                }
                else if (request.PaymentInfoI.BankTransferI != null)
                {
                    req.RefundTarget.RefundMethodID = (long)RefundMethodIdType.BankTransfer;// bank account
                    req.RefundTarget.BankAccount = new BankAccountType();
                    req.RefundTarget.BankAccount.AccountHolder = request.PaymentInfoI.BankTransferI.AccountHolder;
                    req.RefundTarget.BankAccount.AccountNumber = request.PaymentInfoI.BankTransferI.AccountNumber;
                    req.RefundTarget.BankAccount.BankAddress = request.PaymentInfoI.BankTransferI.BankAddress;
                    req.RefundTarget.BankAccount.BankCode = request.PaymentInfoI.BankTransferI.BankCode;
                    req.RefundTarget.BankAccount.BankName = request.PaymentInfoI.BankTransferI.BankName;
                }
                else if (request.PaymentInfoI.CashInStore == true)
                {
                    req.RefundTarget.RefundMethodID = (long)RefundMethodIdType.CashInStore;// Cash In Store
                    // Cash in store needs both the boolean and its Specified flag; without the
                    // flag the value would not be serialized.
                    req.RefundTarget.CashInStore = true;
                    req.RefundTarget.CashInStoreSpecified = true;
                }
                else if (request.PaymentInfoI.BankChequeI != null)
                {
                    // Bank cheque info
                    req.RefundTarget.BankCheque = new BankChequeType();

                    // With UseAlternativeAddress, the cheque goes to the address stored on
                    // BankChequeI and the method is BankCheque. Otherwise the tourist's own
                    // address is used with InsurancePostalCheque. In both branches the currency
                    // comes from BankChequeI.
                    if (request.PaymentInfoI.BankChequeI.UseAlternativeAddress)
                    {
                        req.RefundTarget.RefundMethodID = (long)RefundMethodIdType.BankCheque; //bank cheque address
                        req.RefundTarget.BankCheque.CountryCode = request.PaymentInfoI.BankChequeI.AlternativeAddressCountryCode.ToString();
                        req.RefundTarget.BankCheque.CurrencyCode = request.PaymentInfoI.BankChequeI.Currency;
                        req.RefundTarget.BankCheque.PostalCode = request.PaymentInfoI.BankChequeI.AlternativeAddressZip;
                        req.RefundTarget.BankCheque.Street = request.PaymentInfoI.BankChequeI.AlternativeAddressStreet;
                        req.RefundTarget.BankCheque.Town = request.PaymentInfoI.BankChequeI.AlternativeAddressCity;
                    }
                    else
                        // Tourist info

                        if (request.TouristInfoI != null)
                        {
                            // This branch runs only when no alternative address is used and
                            // TouristInfoI exists. If TouristInfoI is null, BankCheque stays empty
                            // and RefundMethodID is not assigned in this method.
                            req.RefundTarget.RefundMethodID = (long)RefundMethodIdType.InsurancePostalCheque; // bank cheque workshop
                            req.RefundTarget.BankCheque.CountryCode = request.TouristInfoI.CountryCode.ToString();
                            req.RefundTarget.BankCheque.CurrencyCode = request.PaymentInfoI.BankChequeI.Currency;
                            req.RefundTarget.BankCheque.PostalCode = request.TouristInfoI.Zip;
                            req.RefundTarget.BankCheque.Street = request.TouristInfoI.Address;
                            req.RefundTarget.BankCheque.Town = request.TouristInfoI.City;
                        }
                }
                else
                {
                    req.RefundTarget = new RefundTargetRequestType();
                    req.RefundTarget.RefundMethodID = (long)RefundMethodIdType.NoRefund; //Tourist receiving on the AirPort when leaving the Country
                }
            }
            else
            {
                req.RefundTarget = new RefundTargetRequestType();
                req.RefundTarget.RefundMethodID = (long)RefundMethodIdType.NoRefund; //Tourist receiving on the AirPort when leaving the Country
            }
            #endregion

            #region Tourist Information part

            // Traveller and TravellerIdentifier are only sent when TouristInfoI is present;
            // without it, neither element is created.
            if (request.TouristInfoI != null)
            {

                req.Traveller = new TravellerRequestType();
                req.Traveller.Address = new AddressRequestType();
                req.Traveller.Address.CountryCode = request.TouristInfoI.CountryCode.ToString();
                req.Traveller.Address.PostalCode = request.TouristInfoI.Zip;
                req.Traveller.Address.Street = request.TouristInfoI.Address;
                req.Traveller.Address.Town = request.TouristInfoI.City;

                // A null DateOfBirth becomes DateTime.MinValue through GetValueOrDefault and is
                // still flagged as specified, so a birth date is always serialized for the
                // traveller.
                req.Traveller.DateOfBirth = request.TouristInfoI.DateOfBirth.GetValueOrDefault();
                req.Traveller.DateOfBirthSpecified = true;
                req.Traveller.Email = request.TouristInfoI.EmailAddress;
                req.Traveller.FirstName = request.TouristInfoI.FirstName;
                req.Traveller.LastName = request.TouristInfoI.LastName;

                req.Traveller.StatusOfResidence = request.TouristInfoI.StatusOfResidence;


                req.Traveller.Passport = new PassportRequestType();
                req.Traveller.Passport.PassportCountryCode = request.TouristInfoI.PassportNumISOCode;
                req.Traveller.Passport.PassportNumber = request.TouristInfoI.PassportNumber;
                // The token is normalised before it is sent, and the normalised value is written
                // back into request.TouristInfoI.TokenI. The caller's object is therefore changed,
                // and a second build of the same request sees the value already normalised.
                if (request.TouristInfoI.TokenI != null)
                {
                    req.TravellerIdentifier = new TravellerIdentifierType();

                    if (request.TouristInfoI.TokenI.TokenLookupValue != null && request.TouristInfoI.TokenI.TokenLookupValue.StartsWith("M+"))
                    {
                        // Replace acts on every occurrence of "M+", not only the prefix. For
                        // example, "M+123" becomes "00123", which then has no '+' and skips the
                        // next check.
                        request.TouristInfoI.TokenI.TokenLookupValue = request.TouristInfoI.TokenI.TokenLookupValue.Replace("M+", "00");
                    }

                    // Strips a one-character prefix followed by '+' when that prefix equals
                    // TokenType. For example, TokenType "P" with value "P+123" gives "123". A
                    // TokenType longer than one character cannot match, because the '+' must sit
                    // at index 1.
                    if (request.TouristInfoI.TokenI.TokenLookupValue != null && request.TouristInfoI.TokenI.TokenLookupValue.IndexOf('+') == 1 && request.TouristInfoI.TokenI.TokenLookupValue.StartsWith(request.TouristInfoI.TokenI.TokenType))
                    {
                        request.TouristInfoI.TokenI.TokenLookupValue = request.TouristInfoI.TokenI.TokenLookupValue.Remove(0, 2);                        
                    }

                    req.TravellerIdentifier.IdentifierLookupValue = request.TouristInfoI.TokenI.TokenLookupValue;
                    req.TravellerIdentifier.IdentifierMaskedValue = request.TouristInfoI.TokenI.TokenMaskedValue;                    
                }

                req.Traveller.TravelDetails = new TravelDetailsRequestType();
                // Arrival and departure dates are always flagged as specified, whatever their
                // values.
                req.Traveller.TravelDetails.ArrivalDate = request.TouristInfoI.ArrivalDate;
                req.Traveller.TravelDetails.ArrivalDateSpecified = true;
                req.Traveller.TravelDetails.DepartureDate = request.TouristInfoI.DepartureDate;
                req.Traveller.TravelDetails.DepartureDateSpecified = true;
                req.Traveller.TravelDetails.FinalDestinationCountryCode = request.TouristInfoI.FinalDestinationCountryCode.ToString();
                req.Traveller.TravelDetails.PortOfEntry = request.TouristInfoI.PortOfEntry;

                // IsIdentityChecked is read from the request root but is only sent inside
                // Traveller, so it is not sent when TouristInfoI is null.
                req.Traveller.IsIdentityChecked = request.IsIdentityChecked;


            }
            #endregion

            #region International Cheque part




            // VATOff is built only when the cheque details carry VatOffDataI. Card expiry is added
            // only when a credit card is also present, and TravellerFee only when TravellerFeeI is
            // set.
            if (request.ChequeDetailsI.VatOffDataI != null)
            {
                req.VATOff = new VATOffRequestType();
                req.VATOff.ShopTakesRisk = request.ChequeDetailsI.VatOffDataI.ShopTakesRisk;

                if (request.PaymentInfoI != null && request.PaymentInfoI.CreditCardI != null)
                {
                    req.VATOff.ExpirationMonth = request.PaymentInfoI.CreditCardI.ExpirationMonth;
                    req.VATOff.ExpirationMonthSpecified = true;
                    req.VATOff.ExpirationYear = request.PaymentInfoI.CreditCardI.ExpirationYear;
                    req.VATOff.ExpirationYearSpecified = true;
                }



                if (request.ChequeDetailsI.VatOffDataI.TravellerFeeI != null)
                {
                    req.VATOff.TravellerFee = new TravellerFeeType();
                    // The fee amounts are copied as given, with VatAmount and VatRate mapped to
                    // VAT and VATRate.
                    req.VATOff.TravellerFee.Gross = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.GrossAmount;
                    req.VATOff.TravellerFee.Net = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.NetAmount;
                    req.VATOff.TravellerFee.VAT = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatAmount;
                    req.VATOff.TravellerFee.VATRate = request.ChequeDetailsI.VatOffDataI.TravellerFeeI.VatRate;
                }

            }


            #endregion          


            #endregion

            // The payload is attached last, after every section is filled; the returned envelope
            // still carries the choice name set at the start.
            commRequest.Message.Item = req;
            
            return commRequest;
        }

        /// <summary>
        /// Builds a traveller lookup by token; TravellerTokenI and ShopInfoI must be non-null. The
        /// shop identification is built inline with both Specified flags set, and no
        /// ShopCountryCode is assigned in this builder.
        /// </summary>
        private GRIPSMXRequestType BuildGetTraveller(ITravellerRequest request)
        {
            GRIPSMXRequestType commRequest = BuildRequestMessage(OperationType.GetTraveller);
            commRequest.Message.ItemElementName = ItemChoiceType1.TravellerReq;

            TravellerIdentificationRequestType travreq = new TravellerIdentificationRequestType();

            #region -- MANDATORY PARAMERTERS --            

            travreq.TravellerIdentifier = new TravellerIdentifierType();
            // The token values are sent as given; the "M+" and type-prefix normalisation from the
            // cheque builder is not applied here.
            travreq.TravellerIdentifier.IdentifierLookupValue = request.TravellerTokenI.TokenLookupValue;
            travreq.TravellerIdentifier.IdentifierMaskedValue = request.TravellerTokenI.TokenMaskedValue;            

            ClientShopIdentificationType shopinfo = new ClientShopIdentificationType
            {
                ShopIDSpecified = true, 
                ShopID = request.ShopInfoI.ShopID, 
                DeskIDSpecified = true, 
                DeskID = request.ShopInfoI.DeskID
            };

            travreq.ShopInfo = new ClientIdentificationType();
            travreq.ShopInfo.Item = new object();
            travreq.ShopInfo.Item = shopinfo;            
          
            commRequest.Message.Item = travreq;
            return commRequest;

            #endregion
        }

        /// <summary>
        /// Builds a refund calculation request from the same IChequeRequest used for cheques. Its
        /// receipt mapping matches BuildChequeRequest, but it leaves out the zero-quantity fallback
        /// to UnitQuantity and the payment methods. It also carries no payment, traveller or
        /// VAT-off data.
        /// </summary>
        private GRIPSMXRequestType BuildGetTotalsRequest(IChequeRequest request)
        {
            GRIPSMXRequestType commRequest = BuildRequestMessage(OperationType.CalculateRefund);
            commRequest.Message.ItemElementName = ItemChoiceType1.CalculateRefundReq;

            GetTotalsRequestType totReq = new GetTotalsRequestType();
            
            totReq.ShopInfo = new ClientIdentificationType();
            // Shop identification comes from BuildShopInfo with the shop and desk ids, instead of
            // the inline object used in the cheque builder.
            totReq.ShopInfo.Item = BuildShopInfo(request.ShopInfoI.ShopID, request.ShopInfoI.DeskID);
            totReq.ShopInfo.ShopCountryCode = request.ShopInfoI.ShopCountryCode.ToString();
            totReq.ServiceID = request.ChequeDetailsI.ServiceID;

            // As in the cheque builder, there is one receipt per AmountsI entry, in order, each
            // with a single purchase item.
            totReq.PurchaseDetails = new ReceiptType[request.ChequeDetailsI.AmountsI.Length];



            for (int i = 0; i < request.ChequeDetailsI.AmountsI.Length; i++)
            {
                totReq.PurchaseDetails[i] = new ReceiptType();
                totReq.PurchaseDetails[i].PurchaseItems = new PurchaseItemType[1];

                totReq.PurchaseDetails[i].ReceiptNumber = request.ChequeDetailsI.AmountsI[i].ReceiptNumber;
               
                //Getting the receipt date from the AmountsI
                totReq.PurchaseDetails[i].ReceiptDateTime = request.ChequeDetailsI.AmountsI[i].ReceiptDate;

                //In this present update didn't find better way to handle old behaviour 
                // Because the receipt date of Amounts is saved only on save, the Daily Rate calculation and Reports calculation using the receipt date might have problems when saving a cheque as draft
                // and OnBoardCopy all information from the cheque that is draft and before saving the cheque, the invoice date is not inserted in the receipt record
                if (totReq.PurchaseDetails[i].ReceiptDateTime == DateTime.MinValue)
                {
                    //If no receipt date was specified, taking the purchase date
                    if (request.PurchaseDate > DateTime.MinValue)
                        totReq.PurchaseDetails[i].ReceiptDateTime = request.PurchaseDate;
                }

                // This applies the same fallback and truncation as the cheque builder: MinValue is
                // replaced by PurchaseDate when PurchaseDate is set, and only midnight of the day
                // is sent.
                string receiptDate = totReq.PurchaseDetails[i].ReceiptDateTime.Date.ToString();

                DateTime rDate = DateTime.Parse(receiptDate);
                
                totReq.PurchaseDetails[i].ReceiptDateTime = rDate.Date;
                totReq.PurchaseDetails[i].ReceiptDateTimeSpecified = true;
                totReq.PurchaseDetails[i].ReceiptDateTimeSpecified = true;

                totReq.PurchaseDetails[i].PurchaseItems[0] = new PurchaseItemType();
                totReq.PurchaseDetails[i].PurchaseItems[0].GrossAmount = request.ChequeDetailsI.AmountsI[i].GrossAmount;
                totReq.PurchaseDetails[i].PurchaseItems[0].GrossAmountSpecified = true;
                totReq.PurchaseDetails[i].PurchaseItems[0].NetAmount = request.ChequeDetailsI.AmountsI[i].NetAmount;
                totReq.PurchaseDetails[i].PurchaseItems[0].NetAmountSpecified = true;
                totReq.PurchaseDetails[i].PurchaseItems[0].VATAmount = request.ChequeDetailsI.AmountsI[i].VATAmount;
                totReq.PurchaseDetails[i].PurchaseItems[0].VATAmountSpecified = true;
                totReq.PurchaseDetails[i].PurchaseItems[0].VATRate = request.ChequeDetailsI.AmountsI[i].VATRate;
                totReq.PurchaseDetails[i].PurchaseItems[0].Quantity = request.ChequeDetailsI.AmountsI[i].Quantity;
                totReq.PurchaseDetails[i].PurchaseItems[0].QuantitySpecified = true;
                //Se detalhado
                if (request.ChequeDetailsI.AmountsI[i].GetType() == typeof(DetailedAmounts))
                {
                    DetailedAmounts da = (DetailedAmounts)request.ChequeDetailsI.AmountsI[i];
                    totReq.PurchaseDetails[i].PurchaseItems[0].GoodDescription = da.GoodDescription;
                    totReq.PurchaseDetails[i].PurchaseItems[0].GoodDetailDescription = da.GoodDetailDescription;
                    totReq.PurchaseDetails[i].PurchaseItems[0].ProductCode = da.ProductCode;
                    totReq.PurchaseDetails[i].PurchaseItems[0].SpecialTaxes = null;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitGrossAmount = da.UnitGrossAmount;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitGrossAmountSpecified = true;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitNetAmount = da.UnitNetAmount;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitNetAmountSpecified = true;
                    // Quantity stays the value read from the Amounts base. A zero quantity is sent
                    // as zero here, because this builder has no fallback to UnitQuantity.
                    totReq.PurchaseDetails[i].PurchaseItems[0].Quantity = ((Amounts)da).Quantity;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitQuantitySpecified = true;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitVATAmount = da.UnitVATAmount;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitVATAmountSpecified = true;
                    totReq.PurchaseDetails[i].PurchaseItems[0].MeasurementUnit = da.MeasurementUnit;
                    totReq.PurchaseDetails[i].PurchaseItems[0].UnitQuantity = da.UnitQuantity;
                }

            }
            // The totals payload only carries the inputs; no refund amount is computed in this
            // method.
            commRequest.Message.Item = totReq;

            return commRequest;
        }

        /// <summary>
        /// Builds the child-shop listing request for the given shop and desk. GripsSolution is a
        /// fixed literal, so every call sends the same solution name whatever the input.
        /// </summary>
        private GRIPSMXRequestType BuildShopRequest(IShopInformation request)
        {
            GRIPSMXRequestType commRequest = BuildRequestMessage(OperationType.GetShops);
            commRequest.Message.ItemElementName = ItemChoiceType1.GetChildshopsReq;

            GetShopsRequestType shopReq = new GetShopsRequestType();
            
            ClientShopIdentificationType shopinfo = new ClientShopIdentificationType
            {
                ShopIDSpecified = true, 
                ShopID = request.ShopID, 
                DeskIDSpecified = true, 
                DeskID = request.DeskID
            };

            shopReq.ShopInfo = new ClientIdentificationType();
            shopReq.ShopInfo.Item = new object();
            shopReq.ShopInfo.Item = shopinfo;
            // The shop country code is converted with ToString and sent as text.
            shopReq.ShopInfo.ShopCountryCode = request.ShopCountryCode.ToString();

            shopReq.GripsSolution = "gripsnow";
            commRequest.Message.Item = shopReq;
            return commRequest;
           
        }

        /// <summary>
        /// Only the shop country code is sent.
        /// </summary>
        private GRIPSMXRequestType BuildCondensedTredRequest(int isoCountryCode)
        {
            GRIPSMXRequestType commRequest = BuildRequestMessage(OperationType.GetCondensedTred);
            commRequest.Message.ItemElementName = ItemChoiceType1.GetCondensedTredReq;
            
            TredRequestType tredReq = new TredRequestType();
            
            // The int is formatted as plain decimal text, so 40 becomes "40" with no leading zero
            // and 246 becomes "246".
            tredReq.ShopCountryCode = isoCountryCode.ToString();        

            commRequest.Message.Item = tredReq;
            return commRequest;
        }

        /// <summary>
        /// The payload here is the ClientIdentificationType itself. The other builders instead wrap
        /// it as a ShopInfo member.
        /// </summary>
        private GRIPSMXRequestType BuildGetGlobalConfiguration(IShopInformation request)
        {
            GRIPSMXRequestType commRequest = BuildRequestMessage(OperationType.GetGlobalConfiguration);
            commRequest.Message.ItemElementName = ItemChoiceType1.GlobalConfigurationReq;

            ClientIdentificationType clientinfo = new ClientIdentificationType();
            clientinfo.ShopCountryCode = request.ShopCountryCode.ToString();
            clientinfo.Item = BuildShopInfo(request.ShopID, request.DeskID);

            commRequest.Message.Item = clientinfo;
            return commRequest;
        }

        /// <summary>
        /// The country code comes from isoCountryCode and the shop and desk ids from their own
        /// arguments. They are combined exactly as the caller passes them, with nothing in this
        /// method checking that they belong together.
        /// </summary>
        private GRIPSMXRequestType BuildGetBlockedCountries(int isoCountryCode, long shopid, long deskid)
        {
            GRIPSMXRequestType commRequest = BuildRequestMessage(OperationType.GetBlockedCountries);
            commRequest.Message.ItemElementName = ItemChoiceType1.BlockedCountriesReq;
            BlockedCountriesReqType blocked = new BlockedCountriesReqType();

            blocked.ShopInfo = new ClientIdentificationType();
            blocked.ShopInfo.Item = BuildShopInfo(shopid, deskid);

            blocked.ShopInfo.ShopCountryCode = isoCountryCode.ToString();


            commRequest.Message.Item = blocked;
            return commRequest;
        }

        #endregion

       

    }
}
