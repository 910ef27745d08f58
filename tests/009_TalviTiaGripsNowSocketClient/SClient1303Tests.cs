/*
 * Checks the socket client's requests and reply handling against a scripted TCP peer. FramedPeer
 * accepts one connection and, for each canned reply in turn, reads a length-prefixed request and
 * writes the reply framed the same way. Messages holds helpers shared with the other test files:
 * XML serialisation, the round-trip check on typed requests, builders for typed and legacy
 * replies, and the sample purchase and issued cheque. Each test starts a peer with one reply and
 * makes one client call. It then asserts on the recorded request and on the result or exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.SocketClient;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using Xunit;

namespace GripsNow.Tests.SocketClient
{
    /// <summary>
    /// Loopback peer speaking ConnectSocket's framing (4-byte big-endian length + UTF-8 XML): keeps
    /// every request it gets and answers each with the next given reply.
    /// </summary>
    internal sealed class FramedPeer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Thread thread;
        public readonly List<string> Requests = new List<string>();

        public FramedPeer(params string[] replies)
        {
            // Started here so that Port can be read right after construction. Port 0 leaves the
            // choice of port to the operating system.
            listener.Start();
            thread = new Thread(() =>
            {
                // Only one connection is accepted, so all replies of a peer go over the client's
                // first connection.
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    foreach (string reply in replies)
                    {
                        byte[] length = Read(stream, 4);
                        // The prefix is big-endian, and NetworkToHostOrder turns it into the local
                        // int before the body is read. For example, bytes 00 00 01 2C give 300.
                        Requests.Add(Encoding.UTF8.GetString(Read(stream, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(length, 0)))));
                        byte[] body = Encoding.UTF8.GetBytes(reply);
                        // The request is recorded before answering, so it is in Requests by the
                        // time the client's call returns. GetBytes of the network-ordered length
                        // yields big-endian bytes on either kind of host.
                        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)), 0, 4);
                        stream.Write(body, 0, body.Length);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Valid once the listener is started, which the constructor does.
        /// </summary>
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            // Stream.Read may return fewer bytes than asked, so reading repeats until count bytes
            // have arrived.
            for (int read = 0; read < count;)
                read += stream.Read(buffer, read, count - read);
            return buffer;
        }

        public void Dispose()
        {
            // Gives the peer thread at most five seconds to serve its remaining replies.
            thread.Join(5000);
            listener.Stop();
        }
    }

    internal static class Messages
    {
        public static string Serialize(object o)
        {
            using (StringWriter writer = new StringWriter())
            {
                // StringWriter makes the declaration name UTF-16, so callers that embed or compare
                // the XML use only the document element.
                new XmlSerializer(o.GetType()).Serialize(writer, o);
                return writer.ToString();
            }
        }

        public static GRIPSMXRequestType ParseTyped(string xml)
        {
            return (GRIPSMXRequestType)new XmlSerializer(typeof(GRIPSMXRequestType)).Deserialize(new StringReader(xml));
        }

        /// <summary>The typed request read back and written again gives the same XML.</summary>
        public static GRIPSMXRequestType AssertRoundTrip(string xml)
        {
            // Comparing the sent XML with a re-serialization of what was parsed catches content
            // the typed model would drop or write differently. Comparing document elements leaves
            // the declarations out, and LoadXml ignores indentation on both sides.
            GRIPSMXRequestType request = ParseTyped(xml);
            XmlDocument sent = new XmlDocument();
            sent.LoadXml(xml);
            XmlDocument again = new XmlDocument();
            again.LoadXml(Serialize(request));
            Assert.Equal(sent.DocumentElement.OuterXml, again.DocumentElement.OuterXml);
            return request;
        }

        public static string TypedReply(OperationType operation, object item)
        {
            // Wraps the item as the message of a typed response whose header names the operation.
            return Serialize(new GRIPSMXResponseType { Header = new HeaderResponseType { Operation = operation }, Message = new ResponseMessageType { Item = item } });
        }

        public static string LegacyReply(string operation, string message)
        {
            // Plain concatenation: the message is inserted as raw XML, and neither part is
            // escaped.
            return "<GripsMXResponse><Header><Operation>" + operation + "</Operation></Header><Message>" + message + "</Message></GripsMXResponse>";
        }

        public static string LegacyObject(object o)
        {
            XmlDocument doc = new XmlDocument();
            // Reparsed so that only the element is returned, without the XML declaration, ready to
            // go inside LegacyReply.
            doc.LoadXml(Serialize(o));
            return doc.DocumentElement.OuterXml;
        }

        public static ChequeRequest Purchase()
        {
            // Two receipts: 100 net plus 19% VAT is 119 gross, and 100 net plus 7% is 107, for 226
            // in total. The dates are today's so they stay current.
            return new ChequeRequest
            {
                ShopInfo = new ShopInformation { ShopID = 4711, DeskID = 1, ShopCountryCode = 276 },
                PurchaseDate = DateTime.Today,
                TouristInfo = new TouristDetails { FirstName = "Ann", LastName = "Lee", PassportNumber = "P123", CountryCode = 840 },
                ChequeDetails = new ChequeDetails
                {
                    ServiceID = 1,
                    Amounts = new[]
                    {
                        new Amounts { ReceiptNumber = "R1", ReceiptDate = DateTime.Today, VATRate = 19m, GrossAmount = 119m, VATAmount = 19m, NetAmount = 100m, Quantity = 1 },
                        new Amounts { ReceiptNumber = "R2", ReceiptDate = DateTime.Today, VATRate = 7m, GrossAmount = 107m, VATAmount = 7m, NetAmount = 100m, Quantity = 2 }
                    }
                }
            };
        }

        public static ChequeResponseType IssuedCheque()
        {
            return new ChequeResponseType
            {
                NumericDocIdentifier = "1234567890",
                DelimitedDocIdentifier = "123-456-789-0",
                IssueDateTime = DateTime.Today,
                Shop = new ShopDataType { ShopCode = "SH1", ClientIdentification = new ClientIdentificationType { ShopCountryCode = "276", Item = new ClientShopIdentificationType { ShopID = 4711, ShopIDSpecified = true, DeskID = 1, DeskIDSpecified = true } } },
                PurchaseDetails = new[] { new ReceiptType { ReceiptNumber = "R1", PurchaseItems = new[] { new PurchaseItemType { GrossAmount = 119m, VATRate = 19m } } } },
                TotalAmounts = new TotalAmountsType
                {
                    GrossAmount = 119m,
                    RefundAmount = 15m,
                    AmountsPerVATRateList = new AmountsPerVATRateListType { AmountsPerVATRate = new[] { new AmountsPerVATRateType { VATRate = 19m, GrossAmount = 119m, RefundAmount = 15m } } }
                }
            };
        }
    }

    public class SClient1303Tests
    {
        private static SClient1303 Client(FramedPeer peer)
        {
            // Points at the peer's port with the credentials that the header checks below expect.
            return new SClient1303("127.0.0.1", peer.Port, "shop", "secret", "tests", false, false, "", null, 10, 10);
        }

        [Fact]
        public void IssueChequeSendsTypedRequestAndReadsTheCheque()
        {
            using (FramedPeer peer = new FramedPeer(Messages.TypedReply(OperationType.IssueCheque, Messages.IssuedCheque())))
            {
                ICheque cheque = Client(peer).IssueCheque(Messages.Purchase());

                // The sent request must survive the typed round trip before its header and message
                // are checked.
                GRIPSMXRequestType request = Messages.AssertRoundTrip(peer.Requests[0]);
                Assert.Equal(OperationType.IssueCheque, request.Header.Operation);
                // The credentials travel as the first two sender-specific parameters.
                Assert.Equal(new[] { "shop", "secret" }, new[] { request.Header.Sender.SenderSpecificData.parameter[0].value, request.Header.Sender.SenderSpecificData.parameter[1].value });
                ChequeRequestType sent = Assert.IsType<ChequeRequestType>(request.Message.Item);
                Assert.Equal(ItemChoiceType1.CreateTFSFormReq, request.Message.ItemElementName);
                Assert.Equal(4711, ((ClientShopIdentificationType)sent.ShopInfo.Item).ShopID);
                Assert.Equal(107m, sent.PurchaseDetails[1].PurchaseItems[0].GrossAmount);
                // Purchase sets no refund method, so the request is expected to carry NoRefund.
                Assert.Equal((long)RefundMethodIdType.NoRefund, sent.RefundTarget.RefundMethodID);

                Assert.Equal("1234567890", cheque.DocIdentifierNumericCode);
                // The reply's per-rate refund of 15 is expected to reach the cheque.
                Assert.Equal(15m, cheque.RefundI.RefundPerVATI[0].RefundAmount);
                Assert.Equal(4711, cheque.ShopI.ShopID);
            }
        }

        [Fact]
        public void GetTransactionSendsLegacyRequestAndReadsTheTransaction()
        {
            string reply = Messages.LegacyReply("GetTransaction", Messages.LegacyObject(new TFSTransaction { TFSTransactionID = 42, DocIdentifierNumericCode = "99" }));
            using (FramedPeer peer = new FramedPeer(reply))
            {
                ITFSTransaction transaction = Client(peer).GetTransaction(42);

                // Legacy requests do not use the typed model. The header is read through the
                // legacy domain class, and the transaction id by XPath on the raw XML.
                var request = (TalviTia.GripsNow.SocketClient.Domain.GripsMXRequest)new XmlSerializer(typeof(TalviTia.GripsNow.SocketClient.Domain.GripsMXRequest)).Deserialize(new StringReader(peer.Requests[0]));
                var header = (TalviTia.GripsNow.SocketClient.Domain.GripsMXRequestHeader)request.Items[0];
                Assert.Equal("GetTransaction", header.Operation);
                Assert.Equal("secret", header.Sender.SenderSpecificData[1].value);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(peer.Requests[0]);
                Assert.Equal("42", doc.SelectSingleNode("GripsMXRequest/Message/TFSTransaction/TFSTransactionID").InnerText);

                Assert.Equal("99", transaction.DocIdentifierNumericCode);
            }
        }

        [Fact]
        public void TypedErrorReplyThrowsCodeAndMessage()
        {
            using (FramedPeer peer = new FramedPeer(Messages.TypedReply(OperationType.Error, new ErrorMessageResponseType { ErrorCode = "404", Message = "Unknown document" })))
            {
                Exception e = Assert.ThrowsAny<Exception>(() => Client(peer).VoidCheque(new VoidRequest { NumericDocIdentifier = "1", ShopInfo = new ShopInformation() }));
                // A typed error becomes one message: the code, " - ", then the text.
                Assert.Equal("404 - Unknown document", e.Message);
            }
        }

        [Fact]
        public void LegacyErrorReplyThrowsItsMessage()
        {
            // In the legacy format the text sits in ErrorMessage and is thrown on its own, without
            // the code.
            string reply = Messages.LegacyReply("GetTransaction", "<Error><ErrorCode>401</ErrorCode><ErrorMessage>Unknown user</ErrorMessage></Error>");
            using (FramedPeer peer = new FramedPeer(reply))
            {
                ApplicationException e = Assert.Throws<ApplicationException>(() => Client(peer).GetTransaction(1));
                Assert.Equal("Unknown user", e.Message);
            }
        }

        [Fact]
        public void DeskConfigurationErrorIsReadFromErrorMessageElement()
        {
            string reply = Messages.LegacyReply("GetDeskConfiguration", "<Error><ErrorCode>1</ErrorCode><Message>No desk</Message></Error>");
            using (FramedPeer peer = new FramedPeer(reply))
            {
                ApplicationException e = Assert.Throws<ApplicationException>(() => Client(peer).GetDeskConfiguration(new ShopInformation { ShopID = 1 }));
                // For desk configuration the text is read from Message instead. The HTTP client
                // reports the same reply with a prefix and the code.
                Assert.Equal("No desk", e.Message);
                // The request is expected to carry the versioned namespace and a ShopInfo element.
                Assert.Contains("xmlns=\"https://dev.refund-service.example/gripsmx/xsd/v12_01\"", peer.Requests[0]);
                Assert.Contains("<ShopInfo", peer.Requests[0]);
            }
        }

        [Fact]
        public void DailyJournalSearchAsksForTouristsAndReadsTheTravellerList()
        {
            // Two travellers, only the first with an address country. The second shows that an
            // empty address still yields a cheque.
            var travellers = new TxTravellerListType
            {
                Traveller = new[]
                {
                    new TravellerResponseType { FirstName = "Ann", Passport = new PassportResponseType(), TravelDetails = new TravelDetailsResponseType(), Address = new AddressResponseType { CountryCode = "840" } },
                    new TravellerResponseType { FirstName = "Bob", Passport = new PassportResponseType(), TravelDetails = new TravelDetailsResponseType(), Address = new AddressResponseType() }
                }
            };
            using (FramedPeer peer = new FramedPeer(Messages.TypedReply(OperationType.Search, new SearchResponseType { Item = travellers })))
            {
                // Asks for the daily journal group only.
                ITransactionResultItem result = Client(peer).Search1205(new TransactionSearchItem
                {
                    ShopInformation = new ShopInformation { ShopCountryCode = 276 },
                    ResponseGroups = new[] { TransactionResponseGroup.DailyJournal }
                });

                SearchRequestType sent = (SearchRequestType)Messages.AssertRoundTrip(peer.Requests[0]).Message.Item;
                // The daily journal group is expected to be sent as a request for tourists.
                Assert.Equal(TransactionResponseGroupType.Tourist, sent.ResponseObject);
                // Each traveller in the reply becomes one cheque, in order. The country code text
                // "840" becomes the number 840.
                Assert.Equal(new[] { "Ann", "Bob" }, new[] { result.ChequeI[0].TouristI.FirstName, result.ChequeI[1].TouristI.FirstName });
                Assert.Equal(840, result.ChequeI[0].TouristI.CountryCode);
            }
        }
    }
}
