// Stand-in for the remote tax-free server: answers of the typed 13.03 family, each computed from
// the request and the stored cheques.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalviTia.GripsNow.SocketClient.GMX.V1303;

namespace TaxFreeServer
{
    public partial class Handler
    {
        /// <summary>Share of the VAT the server keeps as its service fee; the refund is the rest.</summary>
        private const decimal FeeShare = 0.20m;

        private object AnswerTyped(OperationType operation, object item)
        {
            switch (operation)
            {
                case OperationType.IssueCheque:
                    return Issue(Request<ChequeRequestType>(item)).Cheque;
                case OperationType.IssueRenderedCheque:
                    return Render(Issue(Request<ChequeRequestType>(item)));
                case OperationType.CalculateRefund:
                    return new GetTotalsResponseType { TotalAmounts = Totals(Request<GetTotalsRequestType>(item).PurchaseDetails) };
                case OperationType.AmendCheque:
                    return Amend(Request<ChangeChequeRequestType>(item)).Cheque;
                case OperationType.AmendRenderedCheque:
                    return Render(Amend(Request<ChangeChequeRequestType>(item)));
                case OperationType.ReissueCheque:
                    return Reissue(Request<ReIssueRequestType>(item)).Cheque;
                case OperationType.ReissueRenderedCheque:
                    return Render(Reissue(Request<ReIssueRequestType>(item)));
                case OperationType.VoidCheque:
                    return Void(Request<VoidRequestType>(item));
                case OperationType.ConfirmCheque:
                    return Confirm(Request<ConfirmationRequestType>(item));
                case OperationType.Search:
                    return Search(Request<SearchRequestType>(item));
                case OperationType.GetTraveller:
                    return GetTraveller(Request<TravellerIdentificationRequestType>(item));
                case OperationType.GetCondensedTred:
                    return CondensedTred(Country(Request<TredRequestType>(item).ShopCountryCode));
                case OperationType.GetGlobalConfiguration:
                    Request<ClientIdentificationType>(item);
                    return GlobalConfiguration();
                case OperationType.GetBlockedCountries:
                    return new BlockedCountriesListType { CountryCode = new[] { Request<BlockedCountriesReqType>(item).ShopInfo.ShopCountryCode } };
                case OperationType.GetShops:
                    return Shops(Request<GetShopsRequestType>(item).ShopInfo);
                default:
                    throw new ServerError(ServerError.BadRequest, "Operation " + operation + " is not offered.");
            }
        }

        private static T Request<T>(object item) where T : class
        {
            T request = item as T;
            if (request == null)
            {
                throw new ServerError(ServerError.BadRequest, "The message holds no " + typeof(T).Name + ".");
            }
            return request;
        }

        private static int Country(string code)
        {
            int country;
            return int.TryParse(code, NumberStyles.Integer, CultureInfo.InvariantCulture, out country) ? country : 0;
        }

        private static ClientShopIdentificationType ShopIdentification(ClientIdentificationType info)
        {
            return (info == null ? null : info.Item as ClientShopIdentificationType) ?? new ClientShopIdentificationType();
        }

        #region cheques

        private StoredCheque Issue(ChequeRequestType request)
        {
            ChequeResponseType cheque = new ChequeResponseType();
            cheque.IssueDateTime = DateTime.Now;
            cheque.TransactionType = TransactionTypeType.pTFS;
            cheque.PurchaseDetails = request.PurchaseDetails ?? new ReceiptType[0];
            foreach (ReceiptType receipt in cheque.PurchaseDetails)
            {
                if (receipt.PurchaseItems == null) receipt.PurchaseItems = new PurchaseItemType[0];
            }
            cheque.TotalAmounts = Totals(cheque.PurchaseDetails);
            if (request.CustomParameters != null && request.CustomParameters.cp != null)
            {
                cheque.CustomParameters = request.CustomParameters;
            }
            cheque.FreeText = request.FreeText;
            cheque.TourGuideNumber = request.TourGuideNumber;
            cheque.ShopInvoiceNumber = request.ShopInvoiceNumber;
            cheque.Shop = Shop(request.ShopInfo);
            if (request.Traveller != null)
            {
                cheque.Traveller = Traveller(request.Traveller, request.RefundTarget);
            }
            if (request.TravellerIdentifier != null && request.TravellerIdentifier.IdentifierLookupValue != null)
            {
                cheque.TravellerIdentifier = new TravellerIdentifierType
                {
                    IdentifierLookupValue = request.TravellerIdentifier.IdentifierLookupValue,
                    IdentifierDisplayValue = request.TravellerIdentifier.IdentifierMaskedValue ?? request.TravellerIdentifier.IdentifierLookupValue
                };
            }
            return store.Add(cheque, Country(request.ShopInfo == null ? null : request.ShopInfo.ShopCountryCode), ShopIdentification(request.ShopInfo).ShopID);
        }

        /// <summary>Per VAT rate: gross, VAT (given, or taken out of the gross at the rate), net,
        /// the fee share of the VAT and the refund that is left.</summary>
        private static TotalAmountsType Totals(ReceiptType[] receipts)
        {
            List<AmountsPerVATRateType> rates = new List<AmountsPerVATRateType>();
            foreach (PurchaseItemType item in (receipts ?? new ReceiptType[0]).Where(r => r.PurchaseItems != null).SelectMany(r => r.PurchaseItems))
            {
                decimal gross = item.GrossAmount != 0 ? item.GrossAmount : item.UnitGrossAmount * item.Quantity;
                decimal vat = item.VATAmount != 0 ? item.VATAmount : Math.Round(gross * item.VATRate / (100 + item.VATRate), 2);
                AmountsPerVATRateType rate = rates.FirstOrDefault(r => r.VATRate == item.VATRate);
                if (rate == null)
                {
                    rate = new AmountsPerVATRateType { VATRate = item.VATRate };
                    rates.Add(rate);
                }
                rate.GrossAmount += gross;
                rate.VATAmount += vat;
                rate.NetAmount += gross - vat;
            }
            TotalAmountsType totals = new TotalAmountsType();
            foreach (AmountsPerVATRateType rate in rates)
            {
                decimal fee = Math.Round(rate.VATAmount * FeeShare, 2);
                rate.RefundAmount = rate.VATAmount - fee;
                totals.GrossAmount += rate.GrossAmount;
                totals.NetAmount += rate.NetAmount;
                totals.VATAmount += rate.VATAmount;
                totals.ServiceFee += fee;
                totals.RefundAmount += rate.RefundAmount;
            }
            totals.AmountsPerVATRateList = new AmountsPerVATRateListType { AmountsPerVATRate = rates.ToArray() };
            return totals;
        }

        private static ShopDataType Shop(ClientIdentificationType info)
        {
            ClientShopIdentificationType id = ShopIdentification(info);
            return new ShopDataType
            {
                ShopCode = id.ShopID.ToString(CultureInfo.InvariantCulture),
                Name1 = "Shop " + id.ShopID,
                ClientIdentification = new ClientIdentificationType
                {
                    ShopCountryCode = info == null ? null : info.ShopCountryCode,
                    Item = new ClientShopIdentificationType { ShopID = id.ShopID, ShopIDSpecified = true, DeskID = id.DeskID, DeskIDSpecified = true }
                }
            };
        }

        /// <summary>The traveller as sent, with address, passport and travel details always present
        /// (the clients read them without checks).</summary>
        private static TravellerResponseType Traveller(TravellerRequestType t, RefundTargetRequestType target)
        {
            TravellerResponseType traveller = new TravellerResponseType
            {
                FirstName = t.FirstName,
                LastName = t.LastName,
                DateOfBirth = t.DateOfBirth,
                DateOfBirthSpecified = t.DateOfBirthSpecified,
                Email = t.Email,
                StatusOfResidence = t.StatusOfResidence,
                Address = new AddressResponseType(),
                Passport = new PassportResponseType(),
                TravelDetails = new TravelDetailsResponseType()
            };
            if (t.Address != null)
            {
                traveller.Address.Street = t.Address.Street;
                traveller.Address.PostalCode = t.Address.PostalCode;
                traveller.Address.Town = t.Address.Town;
                traveller.Address.CountryCode = t.Address.CountryCode;
                traveller.Address.CountryName = CountryName(t.Address.CountryCode);
            }
            if (t.Passport != null)
            {
                traveller.Passport.PassportNumber = t.Passport.PassportNumber;
                traveller.Passport.PassportCountryCode = t.Passport.PassportCountryCode;
                traveller.Passport.PassportCountryName = CountryName(t.Passport.PassportCountryCode);
            }
            if (t.TravelDetails != null)
            {
                traveller.TravelDetails.ArrivalDate = t.TravelDetails.ArrivalDate;
                traveller.TravelDetails.DepartureDate = t.TravelDetails.DepartureDate;
                traveller.TravelDetails.FinalDestinationCountryCode = t.TravelDetails.FinalDestinationCountryCode;
                traveller.TravelDetails.FinalDestinationCountryName = CountryName(t.TravelDetails.FinalDestinationCountryCode);
                traveller.TravelDetails.PortOfEntry = t.TravelDetails.PortOfEntry;
            }
            if (target != null)
            {
                traveller.RefundTarget = new RefundTargetResponseType
                {
                    CashInStore = target.CashInStore,
                    CashInStoreSpecified = target.CashInStoreSpecified,
                    BankAccount = target.BankAccount,
                    BankCheque = target.BankCheque
                };
                if (target.CreditCard != null)
                {
                    traveller.RefundTarget.CreditCard = new CreditCardResponseType { CreditCardNumberDisplay = target.CreditCard.CreditCardNumberMasked };
                }
            }
            return traveller;
        }

        private RenderedChequeType Render(StoredCheque stored)
        {
            ChequeResponseType c = stored.Cheque;
            List<string> lines = new List<string>
            {
                "Tax-free cheque " + c.DelimitedDocIdentifier,
                "Issued " + c.IssueDateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + ", shop " + c.Shop.ShopCode + ", country " + c.Shop.ClientIdentification.ShopCountryCode,
                "Traveller " + (c.Traveller == null ? "-" : c.Traveller.FirstName + " " + c.Traveller.LastName),
                ""
            };
            foreach (AmountsPerVATRateType rate in c.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate)
            {
                lines.Add(string.Format(CultureInfo.InvariantCulture, "VAT {0}%: gross {1:0.00}  net {2:0.00}  VAT {3:0.00}  refund {4:0.00}",
                    rate.VATRate, rate.GrossAmount, rate.NetAmount, rate.VATAmount, rate.RefundAmount));
            }
            lines.Add(string.Format(CultureInfo.InvariantCulture, "Total gross {0:0.00}  fee {1:0.00}  refund {2:0.00}",
                c.TotalAmounts.GrossAmount, c.TotalAmounts.ServiceFee, c.TotalAmounts.RefundAmount));
            return new RenderedChequeType
            {
                mimetype = "application/pdf",
                BinaryData = new RenderedChequeTypeBinaryData { Encoding = "base64", Value = Convert.ToBase64String(Pdf.FromLines(lines)) },
                NumericDocIdentifier = c.NumericDocIdentifier,
                TotalGrossAmount = c.TotalAmounts.GrossAmount,
                TotalRefundAmount = c.TotalAmounts.RefundAmount
            };
        }

        private StoredCheque Amend(ChangeChequeRequestType request)
        {
            string[] ids = request.NumericDocIdentifierList == null ? null : request.NumericDocIdentifierList.NumericDocIdentifier;
            if (ids == null || ids.Length == 0)
            {
                throw new ServerError(ServerError.BadRequest, "No document to amend.");
            }
            List<StoredCheque> old = ids.Select(id => Active(FindCheque(id))).ToList();
            StoredCheque amended = Issue(Request<ChequeRequestType>(request.Item));
            Replace(old, amended);
            return amended;
        }

        private StoredCheque Reissue(ReIssueRequestType request)
        {
            StoredCheque old = Active(FindCheque(request.NumericDocIdentifier));
            CheckGross(old, request.TotalGrossAmount);
            ChequeResponseType copy = Copy(old.Cheque);
            copy.IssueDateTime = DateTime.Now;
            StoredCheque reissued = store.Add(copy, Country(copy.Shop.ClientIdentification.ShopCountryCode), ShopIdentification(copy.Shop.ClientIdentification).ShopID);
            Replace(new List<StoredCheque> { old }, reissued);
            return reissued;
        }

        private void Replace(List<StoredCheque> old, StoredCheque by)
        {
            foreach (StoredCheque o in old)
            {
                o.Status = StoredCheque.Replaced;
                o.ReplacedBy = by.Cheque.NumericDocIdentifier;
            }
            store.Save();
        }

        private static void CheckGross(StoredCheque stored, decimal gross)
        {
            if (gross != 0 && gross != stored.Cheque.TotalAmounts.GrossAmount)
            {
                throw new ServerError(ServerError.WrongAmount, "The gross amount " + gross.ToString(CultureInfo.InvariantCulture)
                    + " is not the one of document " + stored.Cheque.NumericDocIdentifier + ".");
            }
        }

        private static ChequeResponseType Copy(ChequeResponseType cheque)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ChequeResponseType));
            System.IO.StringWriter writer = new System.IO.StringWriter();
            serializer.Serialize(writer, cheque);
            return (ChequeResponseType)serializer.Deserialize(new System.IO.StringReader(writer.ToString()));
        }

        private VoidResponseType Void(VoidRequestType request)
        {
            StoredCheque stored = Active(FindCheque(request.NumericDocIdentifier));
            CheckGross(stored, request.TotalGrossAmount);
            stored.Status = StoredCheque.Voided;
            stored.VoidDateTime = DateTime.Now;
            store.Save();
            return new VoidResponseType
            {
                NumericDocIdentifier = stored.Cheque.NumericDocIdentifier,
                TotalGrossAmount = stored.Cheque.TotalAmounts.GrossAmount,
                TotalRefundAmount = stored.Cheque.TotalAmounts.RefundAmount,
                IssueDateTime = stored.Cheque.IssueDateTime,
                VoidDateTime = stored.VoidDateTime.Value
            };
        }

        private ConfirmChequeResponseType Confirm(ConfirmationRequestType request)
        {
            StoredCheque stored = Active(FindCheque(request.NumericDocIdentifier));
            stored.ConfirmationDateTime = DateTime.Now;
            store.Save();
            return new ConfirmChequeResponseType { NumericDocIdentifier = stored.Cheque.NumericDocIdentifier, ConfirmationDateTime = stored.ConfirmationDateTime.Value };
        }

        #endregion

        #region search and travellers

        private SearchResponseType Search(SearchRequestType request)
        {
            ClientShopIdentificationType shop = ShopIdentification(request.ShopInfo);
            IEnumerable<StoredCheque> found = store.Cheques.Where(s =>
                (request.ShopInfo == null || string.IsNullOrEmpty(request.ShopInfo.ShopCountryCode) || request.ShopInfo.ShopCountryCode == "0" || s.Cheque.Shop.ClientIdentification.ShopCountryCode == request.ShopInfo.ShopCountryCode)
                && (!shop.ShopIDSpecified || ShopIdentification(s.Cheque.Shop.ClientIdentification).ShopID == shop.ShopID)
                && (string.IsNullOrEmpty(request.NumericDocIdentifier) || s.Cheque.NumericDocIdentifier == request.NumericDocIdentifier)
                && (!request.FromIssueDateTimeSpecified || s.Cheque.IssueDateTime >= request.FromIssueDateTime)
                && (!request.ToIssueDateTimeSpecified || s.Cheque.IssueDateTime <= request.ToIssueDateTime)
                && Matches(request.TravellerFirstName, s.Cheque.Traveller == null ? null : s.Cheque.Traveller.FirstName)
                && Matches(request.TravellerLastName, s.Cheque.Traveller == null ? null : s.Cheque.Traveller.LastName)
                && Matches(request.TravellerPassportNumber, s.Cheque.Traveller == null ? null : s.Cheque.Traveller.Passport.PassportNumber)
                && (request.TravellerIdentifier == null || string.IsNullOrEmpty(request.TravellerIdentifier.IdentifierLookupValue)
                    || (s.Cheque.TravellerIdentifier != null && s.Cheque.TravellerIdentifier.IdentifierLookupValue == request.TravellerIdentifier.IdentifierLookupValue)))
                .ToList();

            SearchResponseType response = new SearchResponseType();
            switch (request.ResponseObject)
            {
                case TransactionResponseGroupType.Full:
                    StoredCheque first = found.FirstOrDefault();
                    if (first == null)
                    {
                        throw new ServerError(ServerError.UnknownDocument, "No document matches the search.");
                    }
                    response.Item = first.Cheque;
                    break;
                case TransactionResponseGroupType.Overview:
                    response.Item = new ChequeOverviewsType { Overview = found.Select(Overview).ToArray() };
                    break;
                default:
                    response.Item = new TxTravellerListType
                    {
                        Traveller = found.Where(s => s.Cheque.Traveller != null).Select(s => s.Cheque.Traveller)
                            .GroupBy(t => (t.FirstName + "|" + t.LastName + "|" + t.Passport.PassportNumber).ToUpperInvariant())
                            .Select(g => g.First()).ToArray()
                    };
                    break;
            }
            return response;
        }

        private static bool Matches(string wanted, string value)
        {
            return string.IsNullOrEmpty(wanted) || string.Equals(wanted, value, StringComparison.OrdinalIgnoreCase);
        }

        private static ChequeOverviewType Overview(StoredCheque s)
        {
            ChequeResponseType c = s.Cheque;
            return new ChequeOverviewType
            {
                NumericDocIdentifier = c.NumericDocIdentifier,
                DelimitedDocIdentifier = c.DelimitedDocIdentifier,
                IssueDateTime = c.IssueDateTime,
                Status = s.Status,
                TotalGrossAmount = c.TotalAmounts.GrossAmount,
                TotalRefundAmount = c.TotalAmounts.RefundAmount,
                TravellerFirstName = c.Traveller == null ? null : c.Traveller.FirstName,
                TravellerLastName = c.Traveller == null ? null : c.Traveller.LastName,
                TravellerCountryCode = c.Traveller == null ? null : c.Traveller.Address.CountryCode,
                PassportNumber = c.Traveller == null ? null : c.Traveller.Passport.PassportNumber
            };
        }

        private TravellerResponseType GetTraveller(TravellerIdentificationRequestType request)
        {
            string lookup = request.TravellerIdentifier == null ? null : request.TravellerIdentifier.IdentifierLookupValue;
            StoredCheque last = store.Cheques.LastOrDefault(s => s.Cheque.Traveller != null && s.Cheque.TravellerIdentifier != null
                && s.Cheque.TravellerIdentifier.IdentifierLookupValue == lookup);
            if (last == null)
            {
                throw new ServerError(ServerError.UnknownDocument, "Unknown traveller " + lookup + ".");
            }
            return last.Cheque.Traveller;
        }

        #endregion

        #region configuration

        /// <summary>The card ranges of every country but the shop's: cards issued abroad.</summary>
        private CondensedTredTableResultType CondensedTred(int shopCountry)
        {
            return new CondensedTredTableResultType
            {
                Ranges = store.CardRanges.Where(r => r.Country != shopCountry)
                    .Select(r => new CondensedTredRangeType { PrefixFrom = r.PrefixFrom, PrefixTo = r.PrefixTo }).ToArray()
            };
        }

        /// <summary>Every country of the project's ISO 3166 table.</summary>
        private static GlobalConfigurationType GlobalConfiguration()
        {
            return new GlobalConfigurationType
            {
                Countries = new CountriesType
                {
                    Country = CyroNia.common.util.Iso3166.getList()
                        .Select(c => new CountryType { CountryCode = c.Code.ToString(CultureInfo.InvariantCulture), Name = c.Name }).ToArray()
                }
            };
        }

        /// <summary>The shop asked about and the other shops of its country known from the store.</summary>
        private ShopListType Shops(ClientIdentificationType info)
        {
            List<ShopDataType> shops = new List<ShopDataType> { Shop(info) };
            foreach (StoredCheque s in store.Cheques)
            {
                if (s.Cheque.Shop.ClientIdentification.ShopCountryCode == info.ShopCountryCode && !shops.Any(x => x.ShopCode == s.Cheque.Shop.ShopCode))
                    shops.Add(s.Cheque.Shop);
            }
            return new ShopListType
            {
                ShopResponse = shops.Select(s => new ShopResponseType
                {
                    ShopCode = s.ShopCode,
                    ShopName = s.Name1,
                    ShopInformation = s.ClientIdentification
                }).ToArray()
            };
        }

        /// <summary>The country's name from the project's ISO 3166 table; null for an unknown code.</summary>
        private static string CountryName(string code)
        {
            short number;
            if (!short.TryParse(code, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) || !CyroNia.common.util.Iso3166.isCodeValid(number))
            {
                return null;
            }
            return CyroNia.common.util.Iso3166.getProperties((short?)number).Name;
        }

        #endregion
    }
}
