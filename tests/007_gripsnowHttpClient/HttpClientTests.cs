/*
 * Runs the shared client job suite through the HTTP client and checks single HTTP exchanges
 * against a local listener. HttpClientJobs inherits every fact of ClientJobs and only supplies the
 * client. HttpClientTests instead starts an HttpPeer with canned XML replies and makes one client
 * call. It then inspects both the outcome and the request body the peer recorded. The peer answers
 * requests strictly in the order its replies were given, so each test's call count has to match
 * its reply count.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.SocketClient.GMX.V1303;
using GripsNow.Tests.SocketClient;
using Xunit;

namespace GripsNow.Tests.HttpClient
{
    public class HttpClientJobs : ClientJobs
    {
        protected override IGripsNow Client()
        {
            // HTTPS, and the server is not yet known to be reachable: the client probes it first.
            return new gripsnow_HttpClient.HttpClient("127.0.0.1", server.HttpPort, "shop", "secret", "tests", false, true, "", null, false, 10);
        }
    }

    /// <summary>
    /// Loopback HTTP peer: keeps the body of each POST it gets and answers each with the next given reply.
    /// </summary>
    internal sealed class HttpPeer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        public readonly System.Collections.Generic.List<string> Requests = new System.Collections.Generic.List<string>();

        public HttpPeer(params string[] replies)
        {
            // Binding a TcpListener to port 0 lets the operating system pick a free loopback port.
            // It is released again so that HttpListener can claim the same number for its prefix.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            // Serves one request per given reply, in order. If there are more replies than
            // requests, GetContext keeps this thread waiting.
            thread = new Thread(() =>
            {
                foreach (string reply in replies)
                {
                    HttpListenerContext context = listener.GetContext();
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        Requests.Add(reader.ReadToEnd());
                    byte[] body = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "text/xml";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response ends it, which lets the client's call complete.
                    context.Response.Close();
                }
            });
            // A background thread does not keep the test process alive while it is still waiting
            // for a request.
            thread.IsBackground = true;
            thread.Start();
        }

        public int Port { get; private set; }

        public void Dispose()
        {
            // Waits at most five seconds for the remaining replies to be served before the
            // listener is closed.
            thread.Join(5000);
            listener.Close();
        }
    }

    public class HttpClientTests
    {
        [Fact]
        public void ConfirmSendsTypedRequestAndTypedErrorThrows()
        {
            // A typed Error reply. The test expects the client to turn code and message into one
            // exception text, joined by " - ".
            string reply = Messages.TypedReply(OperationType.Error, new ErrorMessageResponseType { ErrorCode = "409", Message = "Already confirmed" });
            using (HttpPeer peer = new HttpPeer(reply))
            {
                // The peer answers only one request, so the client must send just the call under
                // test.
                var client = new gripsnow_HttpClient.HttpClient("127.0.0.1", peer.Port, "shop", "secret", "tests", false, false, "", null, true, 10);

                Exception e = Assert.ThrowsAny<Exception>(() => client.ConfirmCheque(new ConfirmationRequest { NumericDocIdentifier = "77", ShopInformation = new ShopInformation { ShopID = 4711 } }));

                Assert.Equal("409 - Already confirmed", e.Message);
                // The recorded request must deserialize into the typed model and serialize back to
                // the same XML. It must also be the confirmation element carrying document number
                // 77.
                GRIPSMXRequestType request = Messages.AssertRoundTrip(peer.Requests[0]);
                Assert.Equal(ItemChoiceType1.ConfirmTFSFormReq, request.Message.ItemElementName);
                Assert.Equal("77", ((ConfirmationRequestType)request.Message.Item).NumericDocIdentifier);
            }
        }

        [Fact]
        public void DeskConfigurationErrorThrowsItsMessage()
        {
            // A legacy-format error whose text sits in a Message element.
            string reply = Messages.LegacyReply("GetDeskConfiguration", "<Error><ErrorCode>1</ErrorCode><Message>No desk</Message></Error>");
            using (HttpPeer peer = new HttpPeer(reply))
            {
                var client = new gripsnow_HttpClient.HttpClient("127.0.0.1", peer.Port, "shop", "secret", "tests", false, false, "", null, true, 10);

                ApplicationException e = Assert.Throws<ApplicationException>(() => client.GetDeskConfiguration(new ShopInformation { ShopID = 1 }));

                // For the same reply the socket client reports just "No desk". This client is
                // expected to add the prefix and the code.
                Assert.Equal("Server responding with Error: 1 - No desk", e.Message);
                // The request must carry the versioned XML namespace.
                Assert.Contains("xmlns=\"https://dev.refund-service.example/gripsmx/xsd/v12_01\"", peer.Requests[0]);
            }
        }

        [Fact]
        public void RequestsAreLoggedInTheGivenDebugFolder()
        {
            // A fresh folder per run, so the file count below sees only this test's files.
            string folder = Path.Combine(Path.GetTempPath(), "tfs-debug-" + Guid.NewGuid().ToString("N"));
            // An empty range array is enough for the reply to deserialize.
            string reply = Messages.TypedReply(OperationType.GetCondensedTred, new CondensedTredTableResultType { Ranges = new CondensedTredRangeType[0] });
            using (HttpPeer peer = new HttpPeer(reply))
            {
                var client = new gripsnow_HttpClient.HttpClient("127.0.0.1", peer.Port, "shop", "secret", "tests", true, false, folder, null, true, 10);

                client.GetCondensedTred(276);

                // The single call is expected to leave two matching files in the folder.
                Assert.Equal(2, Directory.GetFiles(folder, "GetCondensedTred_*.xml").Length);
                Directory.Delete(folder, true);
            }
        }
    }
}
