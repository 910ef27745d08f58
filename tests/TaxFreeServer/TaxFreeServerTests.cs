using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient;
using TaxFreeServer;
using Xunit;

namespace GripsNow.Tests.TaxFreeServer
{
    /// <summary>Both clients against the server stand-in, started in-process on free loopback ports.</summary>
    public class TaxFreeServerTests : IDisposable
    {
        /// <summary>
        /// A GUID-based file name keeps each instance's store separate from the others, and Dispose
        /// deletes the file.
        /// </summary>
        private readonly string storePath = Path.Combine(Path.GetTempPath(), "tfs-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly Server server;

        public TaxFreeServerTests()
        {
            Store store = new Store(storePath);
            // These are the only credentials the store knows, so any other password, as in
            // WrongPasswordIsRefused, is rejected.
            store.SetUser("shop", "secret");
            // The certificate is loaded from the test output directory with an empty password and
            // is also used by the validation callback below.
            X509Certificate2 certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tfs-test.pfx"), "");
            // The clients trust the stand-in's own self-signed certificate and nothing else.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => cert != null && cert.GetCertHashString() == certificate.Thumbprint;
            server = new Server(store, certificate);
            // Port 0 lets the OS pick free ports, and the clients read TcpPort and HttpPort
            // afterwards, so Start must run before any client is built.
            server.Start(new IPEndPoint(IPAddress.Loopback, 0), new IPEndPoint(IPAddress.Loopback, 0));
        }

        public void Dispose()
        {
            server.Stop();
            File.Delete(storePath);
        }

        /// <summary>
        /// Only the password varies, so the refusal test can reuse the same connection settings.
        /// </summary>
        private IGripsNow SocketClient(string password)
        {
            return new SClient1303("127.0.0.1", server.TcpPort, "shop", password, "tests", false, true, "", null, 10, 10);
        }

        private IGripsNow HttpClient()
        {
            return new gripsnow_HttpClient.HttpClient("127.0.0.1", server.HttpPort, "shop", "secret", "tests", false, false, "", null, true, 10);
        }

        private static ShopInformation Shop()
        {
            return new ShopInformation { ShopID = 4711, DeskID = 1, ShopCountryCode = 276 };
        }

        private static ChequeRequest Purchase()
        {
            // The two receipt lines have gross amounts of 119 and 107, giving the 226 total
            // checked after issuing and quoted again in the void. Their two VAT rates (19 and 7)
            // produce the two RefundPerVATI entries.
            return new ChequeRequest
            {
                ShopInfo = Shop(),
                PurchaseDate = DateTime.Today,
                TouristInfo = new TouristDetails { FirstName = "Ann", LastName = "Lee", PassportNumber = "P123", CountryCode = 840 },
                ChequeDetails = new ChequeDetails
                {
                    ServiceID = 1,
                    Amounts = new[]
                    {
                        new Amounts { ReceiptNumber = "R1", ReceiptDate = DateTime.Today, VATRate = 19m, GrossAmount = 119m, VATAmount = 19m, NetAmount = 100m, Quantity = 1 },
                        new Amounts { ReceiptNumber = "R1", ReceiptDate = DateTime.Today, VATRate = 7m, GrossAmount = 107m, VATAmount = 7m, NetAmount = 100m, Quantity = 1 }
                    }
                }
            };
        }

        private static void IssueSearchVoid(IGripsNow client)
        {
            ICheque issued = client.IssueCheque(Purchase());
            Assert.Equal(226m, issued.RefundI.TotalGrossAmount);
            Assert.Equal(2, issued.RefundI.RefundPerVATI.Length);

            ITransactionResultItem found = client.Search1205(new TransactionSearchItem
            {
                ShopInformationI = Shop(),
                NumericDocIdentifier = issued.DocIdentifierNumericCode,
                ResponseGroups = new[] { TransactionResponseGroup.Full }
            });
            Assert.Equal(issued.DocIdentifierNumericCode, found.ChequeI[0].DocIdentifierNumericCode);
            Assert.Equal("Lee", found.ChequeI[0].TouristI.LastName);

            // The void quotes the issued document and its gross total, and the refund it reports
            // must equal the refund from issuing.
            IVoidResult voided = client.VoidCheque(new VoidRequest { NumericDocIdentifier = issued.DocIdentifierNumericCode, TotalGrossAmount = 226m, ShopInfo = Shop() });
            Assert.True(voided.VoidSuccessful);
            Assert.Equal(issued.RefundI.TotalRefundAmount, voided.TotalRefundAmount);
        }

        [Fact]
        public void SocketClientOverSslIssuesSearchesAndVoids()
        {
            IssueSearchVoid(SocketClient("secret"));
        }

        [Fact]
        public void HttpClientIssuesSearchesAndVoids()
        {
            IssueSearchVoid(HttpClient());
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Exception e = Assert.ThrowsAny<Exception>(() => SocketClient("wrong").IssueCheque(Purchase()));
            Assert.Contains("401", e.Message);
        }

        [Fact]
        public void UnknownDocumentCannotBeVoided()
        {
            // The fresh store has never issued this identifier, so the server is expected to
            // report not found.
            Exception e = Assert.ThrowsAny<Exception>(() => HttpClient().VoidCheque(new VoidRequest { NumericDocIdentifier = "06004000471100000017", ShopInfo = Shop() }));
            Assert.Contains("404", e.Message);
        }
    }
}
