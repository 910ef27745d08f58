// Stand-in for the remote tax-free server: answers of the legacy <GripsMXRequest> family, where
// the message holds a 006 object and the answer is a 006 object, computed from the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.SocketClient.Domain;
using TalviTia.GripsNow.SocketClient.GMX.V1303;

namespace TaxFreeServer
{
    public partial class Handler
    {
        private object AnswerLegacy(string operation, XmlElement body)
        {
            switch (operation)
            {
                case "ConsolidateCheque":
                    return ToCheque(Consolidate(Body<ConsolidationRequest>(body)));
                case "ConsolidateRenderedCheque":
                    StoredCheque consolidated = Consolidate(Body<ConsolidationRequest>(body));
                    RenderedChequeType rendered = Render(consolidated);
                    return new RenderedCheque
                    {
                        mimetype = "application/pdf",
                        BinaryData = new RenderedChequeBinaryData { encoding = rendered.BinaryData.Encoding, Value = rendered.BinaryData.Value },
                        NumericDocIdentifier = rendered.NumericDocIdentifier,
                        TotalGrossAmount = rendered.TotalGrossAmount,
                        TotalRefundAmount = rendered.TotalRefundAmount,
                        TransactionId = consolidated.TransactionId
                    };
                case "GetTransaction":
                    return ToTransaction(Body<TFSTransaction>(body).TFSTransactionID);
                case "SearchTransactions":
                    return SearchTransactions(Body<TransactionSearchParameters>(body));
                case "GetDeskConfiguration":
                    return DeskConfiguration(Body<ShopInformation>(body));
                case "GetConfiguration":
                    ShopInformation shop = Body<ShopInformation>(body);
                    return new IssuingCenter
                    {
                        IssuingCenterId = shop.ShopCountryCode.ToString(CultureInfo.InvariantCulture),
                        Name = CountryName(shop.ShopCountryCode.ToString(CultureInfo.InvariantCulture)),
                        Shops = LegacyShops(shop.ShopCountryCode, shop.ShopID).Cast<TalviTia.GripsNow.Interfaces.Data.IShopResponse>().ToList()
                    };
                case "GetShops":
                    ShopRequest shopRequest = Body<ShopRequest>(body);
                    StoredCheque parent = store.Cheques.FirstOrDefault(s => ShopIdentification(s.Cheque.Shop.ClientIdentification).ShopID == shopRequest.ParentShopID);
                    int country = parent == null ? 0 : Country(parent.Cheque.Shop.ClientIdentification.ShopCountryCode);
                    return new GripsMXResponseElement { ShopResponse = LegacyShops(country, shopRequest.ParentShopID).ToArray() };
                case "IsTouristEligible":
                    return TouristEligible(Body<TouristEligibilityRequest>(body));
                case "IsTouristCountryEligible":
                    TouristCountryEligibilityRequest countryRequest = Body<TouristCountryEligibilityRequest>(body);
                    return new TouristCountryEligibilityResult { IsTouristCountryEligible = countryRequest.TouristCountryCode != countryRequest.ShopCountryCode };
                default:
                    throw new ServerError(ServerError.BadRequest, "Operation " + operation + " is not offered.");
            }
        }

        /// <summary>One new cheque with the receipts of all the named ones, which it replaces.</summary>
        private StoredCheque Consolidate(ConsolidationRequest request)
        {
            List<StoredCheque> old = new List<StoredCheque>();
            foreach (long id in request.TransactionIDs ?? new long[0])
            {
                StoredCheque s = store.Find(id);
                if (s == null) throw new ServerError(ServerError.UnknownDocument, "Unknown transaction " + id + ".");
                old.Add(Active(s));
            }
            foreach (string id in request.NumericDocIDs ?? new string[0])
            {
                old.Add(Active(FindCheque(id)));
            }
            if (old.Count == 0)
            {
                throw new ServerError(ServerError.BadRequest, "No document to consolidate.");
            }
            ChequeResponseType cheque = Copy(old[0].Cheque);
            cheque.IssueDateTime = DateTime.Now;
            cheque.PurchaseDetails = old.SelectMany(o => Copy(o.Cheque).PurchaseDetails).ToArray();
            cheque.TotalAmounts = Totals(cheque.PurchaseDetails);
            ClientShopIdentificationType shop = ShopIdentification(cheque.Shop.ClientIdentification);
            StoredCheque result = store.Add(cheque, Country(cheque.Shop.ClientIdentification.ShopCountryCode), shop.ShopID);
            Replace(old, result);
            return result;
        }

        private static Cheque ToCheque(StoredCheque stored)
        {
            ChequeResponseType c = stored.Cheque;
            Cheque cheque = new Cheque();
            cheque.Status = stored.Status;
            cheque.TransactionID = stored.TransactionId;
            cheque.DocIdentifierNumericCode = c.NumericDocIdentifier;
            cheque.DocIdentifierDelimitedCode = c.DelimitedDocIdentifier;
            cheque.IssueDate = c.IssueDateTime;
            cheque.FreeText = c.FreeText;
            cheque.ShopInvoiceNumber = c.ShopInvoiceNumber;
            cheque.TourGuideNumber = c.TourGuideNumber;
            cheque.TransactionType = c.TransactionType.ToString();
            cheque.Refund = new RefundDetails
            {
                TotalGrossAmount = c.TotalAmounts.GrossAmount,
                TotalNetAmount = c.TotalAmounts.NetAmount,
                TotalVATAmount = c.TotalAmounts.VATAmount,
                TotalRefundAmount = c.TotalAmounts.RefundAmount,
                TotalFeeAmount = c.TotalAmounts.ServiceFee,
                RefundPerVAT = c.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Select(r => new RefundPerVATRate
                {
                    VatRate = r.VATRate, GrossAmount = r.GrossAmount, NetAmount = r.NetAmount, VATAmount = r.VATAmount, RefundAmount = r.RefundAmount
                }).ToArray()
            };
            cheque.Amounts = c.PurchaseDetails.SelectMany(r => r.PurchaseItems.Select(i => new DetailedAmounts
            {
                ReceiptNumber = r.ReceiptNumber, ReceiptDate = r.ReceiptDateTime, VATRate = i.VATRate, GrossAmount = i.GrossAmount,
                NetAmount = i.NetAmount, VATAmount = i.VATAmount, Quantity = i.Quantity, GoodDescription = i.GoodDescription
            })).ToArray();
            ClientShopIdentificationType shop = ShopIdentification(c.Shop.ClientIdentification);
            cheque.Shop = new ShopData { ShopID = shop.ShopID, DeskID = shop.DeskID, ShopCountryCode = Country(c.Shop.ClientIdentification.ShopCountryCode), ShopCode = c.Shop.ShopCode, ShopName1 = c.Shop.Name1 };
            if (c.Traveller != null)
            {
                cheque.Tourist = new TouristDetails { FirstName = c.Traveller.FirstName, LastName = c.Traveller.LastName, PassportNumber = c.Traveller.Passport.PassportNumber };
            }
            return cheque;
        }

        private TFSTransaction ToTransaction(long transactionId)
        {
            StoredCheque stored = store.Find(transactionId);
            if (stored == null)
            {
                throw new ServerError(ServerError.UnknownDocument, "Unknown transaction " + transactionId + ".");
            }
            ChequeResponseType c = stored.Cheque;
            ClientShopIdentificationType shop = ShopIdentification(c.Shop.ClientIdentification);
            StoredCheque by = stored.ReplacedBy == null ? null : store.Find(stored.ReplacedBy);
            return new TFSTransaction
            {
                TFSTransactionID = stored.TransactionId,
                Active = stored.Status == StoredCheque.Issued ? 1 : 0,
                DocIdentifierNumericCode = c.NumericDocIdentifier,
                IssuingDate = c.IssueDateTime,
                CreationDate = c.IssueDateTime,
                PurchaseDate = c.PurchaseDetails.Select(r => r.ReceiptDateTime).DefaultIfEmpty(c.IssueDateTime).Min(),
                ShopID = shop.ShopID,
                DeskID = shop.DeskID,
                ShopCountryNumIsoCode = Country(c.Shop.ClientIdentification.ShopCountryCode),
                ShopInvoiceNumber = c.ShopInvoiceNumber,
                TourGuideNumber = c.TourGuideNumber,
                TotalGrossAmount = c.TotalAmounts.GrossAmount,
                TotalNetAmount = c.TotalAmounts.NetAmount,
                TotalVatAmount = c.TotalAmounts.VATAmount,
                TotalRefundAmount = c.TotalAmounts.RefundAmount,
                ReplacedByTransactionID = by == null ? (long?)null : by.TransactionId,
                UpdateDate = stored.VoidDateTime ?? c.IssueDateTime
            };
        }

        private TransactionSearchResult SearchTransactions(TransactionSearchParameters p)
        {
            List<TransactionSearchResultItem> items = store.Cheques.Where(s =>
                (p.ShopCountryCode == 0 || Country(s.Cheque.Shop.ClientIdentification.ShopCountryCode) == p.ShopCountryCode)
                && (p.ShopID == 0 || ShopIdentification(s.Cheque.Shop.ClientIdentification).ShopID == p.ShopID)
                && (string.IsNullOrEmpty(p.NumericDocIdentifier) || s.Cheque.NumericDocIdentifier == p.NumericDocIdentifier)
                && (p.FromIssueDate == DateTime.MinValue || s.Cheque.IssueDateTime >= p.FromIssueDate)
                && (p.ToIssueDate == DateTime.MinValue || s.Cheque.IssueDateTime <= p.ToIssueDate)
                && Like(p.TouristFirstName, s.Cheque.Traveller == null ? null : s.Cheque.Traveller.FirstName, p.ExactMatch)
                && Like(p.TouristLastName, s.Cheque.Traveller == null ? null : s.Cheque.Traveller.LastName, p.ExactMatch)
                && Like(p.TouristPassportNumber, s.Cheque.Traveller == null ? null : s.Cheque.Traveller.Passport.PassportNumber, p.ExactMatch))
                .Select(s => new TransactionSearchResultItem
                {
                    TfsTransactionId = s.TransactionId,
                    ChequeNumber = s.TransactionId,
                    State = s.Status,
                    IssueDate = s.Cheque.IssueDateTime,
                    DelimitedDocIdentifier = s.Cheque.DelimitedDocIdentifier,
                    TotalGrossAmount = s.Cheque.TotalAmounts.GrossAmount,
                    RefundAmount = s.Cheque.TotalAmounts.RefundAmount,
                    TouristFirstName = s.Cheque.Traveller == null ? null : s.Cheque.Traveller.FirstName,
                    TouristLastName = s.Cheque.Traveller == null ? null : s.Cheque.Traveller.LastName,
                    TouristPassportNumber = s.Cheque.Traveller == null ? null : s.Cheque.Traveller.Passport.PassportNumber
                }).ToList();
            return new TransactionSearchResult { Items = items.ToArray(), Count = items.Count };
        }

        private static bool Like(string wanted, string value, bool exact)
        {
            if (string.IsNullOrEmpty(wanted)) return true;
            if (value == null) return false;
            return exact ? string.Equals(wanted, value, StringComparison.OrdinalIgnoreCase)
                         : value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The desk configuration kept for the shop's country with the desk's shop as
        /// asked; without one, only the shop and the VAT rates its country's cheques use.</summary>
        private DeskConfiguration DeskConfiguration(ShopInformation shop)
        {
            DeskConfiguration kept = store.DeskConfigurations.FirstOrDefault(d => d.Shop.ShopCountryCode == shop.ShopCountryCode)
                ?? (shop.ShopCountryCode == 0 ? store.DeskConfigurations.FirstOrDefault(d => d.Shop.ShopID == shop.ShopID) : null);
            if (kept != null) shop.ShopCountryCode = kept.Shop.ShopCountryCode;
            DeskConfiguration desk = kept == null ? new DeskConfiguration() : Body<DeskConfiguration>(ToElement(kept));
            desk.Shop = desk.Shop ?? new ShopData();
            desk.Shop.ShopID = shop.ShopID;
            desk.Shop.DeskID = shop.DeskID;
            desk.Shop.ShopCountryCode = shop.ShopCountryCode;
            if (kept == null)
            {
                string country = shop.ShopCountryCode.ToString(CultureInfo.InvariantCulture);
                desk.Shop.ShopCode = shop.ShopID.ToString(CultureInfo.InvariantCulture);
                desk.Shop.ShopName1 = "Shop " + shop.ShopID;
                desk.VATRates = store.Cheques.Where(s => s.Cheque.Shop.ClientIdentification.ShopCountryCode == country)
                    .SelectMany(s => s.Cheque.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Select(r => r.VATRate))
                    .Distinct().OrderBy(r => r).Select((r, i) => new VATRate(r, i + 1)).ToArray();
            }
            return desk;
        }

        private static XmlElement ToElement(object obj)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Serialize(obj));
            return doc.DocumentElement;
        }

        private List<ShopResponse> LegacyShops(int country, long shopId)
        {
            string code = country.ToString(CultureInfo.InvariantCulture);
            return store.Cheques.Select(s => s.Cheque.Shop)
                .Where(s => s.ClientIdentification.ShopCountryCode == code && ShopIdentification(s.ClientIdentification).ShopID != shopId)
                .GroupBy(s => ShopIdentification(s.ClientIdentification).ShopID).Select(g => g.First())
                .Select(s => new ShopResponse { ShopCode = s.ShopCode, ShopName1 = s.Name1, ShopInformation = new ShopInformation { ShopID = ShopIdentification(s.ClientIdentification).ShopID, ShopCountryCode = country } })
                .ToList();
        }

        /// <summary>Eligible when the card's range belongs to another country than the shop's;
        /// a card in no range is not eligible, with country 0.</summary>
        private TouristEligibleData TouristEligible(TouristEligibleRequest request)
        {
            string prefix = request.CardNumberPrefix ?? "";
            CardRange range = store.CardRanges.FirstOrDefault(r => InRange(prefix, r));
            if (range == null)
            {
                return new TouristEligibleData { TouristCountryCode = 0, IsTouristEligible = false };
            }
            return new TouristEligibleData { TouristCountryCode = range.Country, IsTouristEligible = range.Country != request.ShopCountryCode };
        }

        private static bool InRange(string prefix, CardRange range)
        {
            int n = range.PrefixFrom.Length;
            if (prefix.Length < n) return false;
            string head = prefix.Substring(0, n);
            return string.CompareOrdinal(head, range.PrefixFrom) >= 0 && string.CompareOrdinal(head, range.PrefixTo.PadRight(n, '9').Substring(0, n)) <= 0;
        }
    }
}
