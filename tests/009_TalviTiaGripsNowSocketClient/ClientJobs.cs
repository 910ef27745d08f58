/*
 * Defines the end-to-end client calls that each transport subclass runs against an in-process
 * server. Every test instance gets its own store file with one card range, a user, a test
 * certificate and a server on OS-chosen loopback ports. The subclass's Client() then builds the
 * client against that server, and Dispose stops the server and deletes the store. The facts issue
 * cheques built from Messages.Purchase, then amend, consolidate, void, confirm, reissue, search,
 * look up travellers and read configurations. They check amounts derived from the two purchase
 * receipts, and SClient1303Jobs runs them all through the socket client.
 */
using System.Threading;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient;
using TaxFreeServer;
using Xunit;

namespace GripsNow.Tests.SocketClient
{
    /// <summary>
    /// Every IGripsNow call of a client against the server stand-in, started in-process on free
    /// loopback ports with one card range (US, 4000–4999) in its store.
    /// </summary>
    public abstract class ClientJobs : IDisposable
    {
        /// <summary>
        /// A unique file per instance. xUnit creates a new instance for each fact, so every test
        /// starts from this one-range store.
        /// </summary>
        private readonly string storePath = Path.Combine(Path.GetTempPath(), "tfs-" + Guid.NewGuid().ToString("N") + ".xml");
        protected readonly Server server;
        protected readonly IGripsNow client;

        protected ClientJobs()
        {
            // Mono's SslStream reads through the thread pool: threads that earlier tests left blocked must not
            // delay the handshake past the client's timeout.
            ThreadPool.SetMinThreads(32, 32);
            // The only card range: prefixes 4000 to 4999 map to country 840, which the Eligibility
            // and ShopsAndTred facts read back.
            File.WriteAllText(storePath, "<TaxFreeServerStore><CardRange Country=\"840\" PrefixFrom=\"4000\" PrefixTo=\"4999\" /></TaxFreeServerStore>");
            Store store = new Store(storePath);
            // The same credentials that every client built here passes.
            store.SetUser("shop", "secret");
            X509Certificate2 certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tfs-test.pfx"), "");
            // Process-wide: HTTPS connections are accepted only when the presented certificate's
            // hash equals the test certificate's thumbprint.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => cert != null && cert.GetCertHashString() == certificate.Thumbprint;
            server = new Server(store, certificate);
            // Port 0 on both endpoints lets the operating system choose free ports; subclasses
            // read them back from the server.
            server.Start(new IPEndPoint(IPAddress.Loopback, 0), new IPEndPoint(IPAddress.Loopback, 0));
            // Called last, because overrides use the started server. Overrides run before any
            // derived constructor body, so they can depend only on base fields.
            client = Client();
        }

        /// <summary>
        /// Each transport subclass returns its own client for the server started above.
        /// </summary>
        protected abstract IGripsNow Client();

        public void Dispose()
        {
            // Stops the server before the store file it was given is deleted.
            server.Stop();
            File.Delete(storePath);
        }

        private static ShopInformation Shop()
        {
            return new ShopInformation { ShopID = 4711, DeskID = 1, ShopCountryCode = 276 };
        }

        /// <summary>
        /// Messages.Purchase has receipts of 119 and 107. Replacing the first gross amount gives
        /// 226 for Purchase(119m) and 345 for Purchase(238m). The card token is the one
        /// GetTravellerByToken looks up.
        /// </summary>
        private static ChequeRequest Purchase(decimal gross)
        {
            ChequeRequest request = Messages.Purchase();
            request.ChequeDetails.Amounts[0].GrossAmount = gross;
            request.TouristInfo.TokenI = new TravellerToken { TokenType = "C", TokenLookupValue = "C+4111222233334444" };
            return request;
        }

        private static void AssertPdf(IMimeObject rendered)
        {
            Assert.Equal("application/pdf", rendered.MimeType);
            // Only the first four bytes are checked; content shorter than that makes GetString
            // throw instead.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(rendered.Content, 0, 4));
        }

        [Fact]
        public void IssueAndTotals()
        {
            ICheque totals = client.GetTotals(Purchase(119m));
            ICheque issued = client.IssueCheque(Purchase(119m));

            Assert.False(string.IsNullOrEmpty(issued.DocIdentifierNumericCode));
            // 119 plus the second receipt's 107.
            Assert.Equal(226m, issued.RefundI.TotalGrossAmount);
            // GetTotals is expected to compute the same refund as a real issue of the same
            // purchase.
            Assert.Equal(issued.RefundI.TotalRefundAmount, totals.RefundI.TotalRefundAmount);
            // Receipt numbers are expected back in the order they were sent.
            Assert.Equal(new[] { "R1", "R2" }, totals.Amounts.Select(a => a.ReceiptNumber).ToArray());
            AssertPdf(client.IssueRenderedCheque(Purchase(119m)));
        }

        [Fact]
        public void AmendReplacesTheCheque()
        {
            ICheque issued = client.IssueCheque(Purchase(119m));

            // Amending is expected to give a new document number; the gross is 238 + 107 = 345.
            ICheque amended = client.AmendCheque(new AmendRequest { ChequeRequest = Purchase(238m), NumericDocIDs = new[] { issued.DocIdentifierNumericCode } });

            Assert.NotEqual(issued.DocIdentifierNumericCode, amended.DocIdentifierNumericCode);
            Assert.Equal(345m, amended.RefundI.TotalGrossAmount);
            AssertPdf(client.AmendRenderedCheque(new AmendRequest { ChequeRequest = Purchase(119m), NumericDocIDs = new[] { amended.DocIdentifierNumericCode } }));
        }

        [Fact]
        public void ConsolidateJoinsCheques()
        {
            string first = client.IssueCheque(Purchase(119m)).DocIdentifierNumericCode;
            string second = client.IssueCheque(Purchase(119m)).DocIdentifierNumericCode;

            // Two cheques of 226 each make 452.
            ICheque joined = client.ConsolidateCheque(new ConsolidationRequest { NumericDocIDs = new[] { first, second }, ShopInfo = Shop() });

            Assert.Equal(452m, joined.RefundI.TotalGrossAmount);
            string third = client.IssueCheque(Purchase(119m)).DocIdentifierNumericCode;
            AssertPdf(client.ConsolidateRenderedCheque(new ConsolidationRequest { NumericDocIDs = new[] { joined.DocIdentifierNumericCode, third }, ShopInfo = Shop() }));
        }

        [Fact]
        public void VoidConfirmAndReissue()
        {
            ICheque toVoid = client.IssueCheque(Purchase(119m));
            ICheque kept = client.IssueCheque(Purchase(119m));

            // TotalGrossAmount matches the cheque's 226.
            IVoidResult voided = client.VoidCheque(new VoidRequest { NumericDocIdentifier = toVoid.DocIdentifierNumericCode, TotalGrossAmount = 226m, ShopInfo = Shop() });
            IConfirmationResponse confirmed = client.ConfirmCheque(new ConfirmationRequest { NumericDocIdentifier = kept.DocIdentifierNumericCode, ShopInformation = Shop() });
            // Reissuing the confirmed cheque is expected to keep its gross amount.
            ICheque reissued = client.ReissueCheque(new ReIssueRequest { NumericDocIdentifier = kept.DocIdentifierNumericCode, TotalGrossAmount = 226m, ShopInfo = Shop() });

            Assert.True(voided.VoidSuccessful);
            Assert.Equal(toVoid.DocIdentifierNumericCode, voided.NumericDocIdentifier);
            Assert.Equal(kept.DocIdentifierNumericCode, confirmed.NumericDocIdentifier);
            Assert.Equal(226m, reissued.RefundI.TotalGrossAmount);
            AssertPdf(client.ReissueRenderedCheque(new ReIssueRequest { NumericDocIdentifier = reissued.DocIdentifierNumericCode, TotalGrossAmount = 226m, ShopInfo = Shop() }));
        }

        [Fact]
        public void SearchesFindTheCheque()
        {
            ICheque issued = client.IssueCheque(Purchase(119m));

            // Three ways to find the same cheque: by document number with the full group, by
            // tourist surname with the overview group, and by transaction search followed by
            // GetTransaction on the first hit.
            ITransactionResultItem full = client.Search1205(new TransactionSearchItem { ShopInformation = Shop(), NumericDocIdentifier = issued.DocIdentifierNumericCode, ResponseGroups = new[] { TransactionResponseGroup.Full } });
            ITransactionResultItem overview = client.Search1205(new TransactionSearchItem { ShopInformation = Shop(), TouristLastName = "Lee", ResponseGroups = new[] { TransactionResponseGroup.Overview } });
            ITransactionSearchResult transactions = client.SearchTransactions(new TransactionSearchParameters { ShopID = 4711, ShopCountryCode = 276, NumericDocIdentifier = issued.DocIdentifierNumericCode });
            ITFSTransaction transaction = client.GetTransaction(transactions.ItemsI[0].TfsTransactionId);

            Assert.Equal("Ann", full.ChequeI[0].TouristI.FirstName);
            // A surname that no cheque carries is expected to give an empty list rather than null.
            Assert.Empty(client.Search1205(new TransactionSearchItem { ShopInformation = Shop(), TouristLastName = "Nobody", ResponseGroups = new[] { TransactionResponseGroup.Tourist } }).ChequeI);
            Assert.Contains(overview.ChequeI, c => c.DocIdentifierNumericCode == issued.DocIdentifierNumericCode);
            Assert.Equal(issued.DocIdentifierNumericCode, transaction.DocIdentifierNumericCode);
        }

        [Fact]
        public void GetTravellerByToken()
        {
            client.IssueCheque(Purchase(119m));

            TravellerRequest request = new TravellerRequest { ShopInfo = Shop(), TravellerToken = new TravellerToken { TokenType = "C", TokenLookupValue = "C+4111222233334444" } };
            // The first result is discarded. The second call with the same request object checks
            // that repeating the lookup still works and leaves the request's token as given.
            client.GetTraveller(request);
            ITouristDetails traveller = client.GetTraveller(request);

            Assert.Equal("Lee", traveller.LastName);
            Assert.Equal("C+4111222233334444", request.TravellerToken.TokenLookupValue);
        }

        [Fact]
        public void Eligibility()
        {
            // 411122 starts with 4111, inside the 4000–4999 range, so the country is expected to
            // be 840.
            ITouristEligibleData byCard = client.IsTouristEligible(new TouristEligibilityRequest { ShopCountryCode = 276, CardNumberPrefix = "411122" });
            ITouristCountryEligibilityResult byCountry = client.IsTouristCountryEligible(new TouristCountryEligibilityRequest { ShopCountryCode = 276, TouristCountryCode = 276 });

            Assert.Equal(840, byCard.TouristCountryCode);
            Assert.True(byCard.IsTouristEligible);
            // A tourist whose country equals the shop's own is expected not to be eligible.
            Assert.False(byCountry.IsTouristCountryEligible);
        }

        [Fact]
        public void Configurations()
        {
            Assert.NotNull(client.GetDeskConfiguration(Shop()));
            // The issuing center id is expected to equal the shop's country code as text.
            Assert.Equal("276", client.GetConfiguration(Shop()).IssuingCenterId);
            Assert.Contains(client.GetGlobalConfiguration(Shop()).CountriesI, c => c.CountryCode == 840);
            Assert.NotNull(client.GetBlockedCountries(276, 4711, 1));
        }

        [Fact]
        public void ShopsAndTred()
        {
            client.IssueCheque(Purchase(119m));

            // The cast selects the GetShops overload that takes IShopInformation; the other
            // overload takes a ShopRequest naming a parent shop.
            GripsMXResponseElement children = client.GetShops((IShopInformation)Shop());
            GripsMXResponseElement legacy = client.GetShops(new ShopRequest { ParentShopID = 4711 });
            ICondensedTredTable tred = client.GetCondensedTred(276);

            Assert.Contains(children.ShopResponse, s => s.ShopInformation.ShopCountryCode == 276);
            Assert.NotNull(legacy);
            // The first condensed range is expected to be the store's 4000–4999 entry.
            Assert.Equal("4000", tred.Range[0].PrefixFrom);
        }
    }

    public class SClient1303Jobs : ClientJobs
    {
        protected override IGripsNow Client()
        {
            // The socket client connects to the server's TCP port rather than its HTTP port.
            return new SClient1303("127.0.0.1", server.TcpPort, "shop", "secret", "tests", false, true, "", null, 10, 10);
        }
    }
}
