/*
 * Tests POSServerInvoker, the HTTP client for the shop's POS server, against the POSServer stub.
 * The stub runs as a child process on a free loopback port, started in the constructor and killed
 * in Dispose. xUnit makes a new instance for each test, so each test gets its own stub. Requests
 * are XML documents built with Xml. The invoker's answer is checked as a typed result, a null, or
 * an exception. One test points the invoker at a one-shot HttpListener that answers with HTML.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using TalviTia.GripsNow;
using TalviTia.GripsNow.Interfaces;
using Xunit;

namespace GripsNow.Tests.Core
{
    /// <summary>
    /// UIHandler's client to the shop's POS server, against the POS server stand-in (stubs/POSServer).
    /// </summary>
    public class POSServerInvokerTests : IDisposable
    {
        /// <summary>
        /// Port 0 makes the system pick a port. The port is read and the listener stopped, so the
        /// stub can bind that port right after.
        /// </summary>
        private readonly int port = FreePort();
        private readonly Process server;

        public POSServerInvokerTests()
        {
            string store = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "posserver-store.xml");
            server = Process.Start(new ProcessStartInfo("mono", "POSServer.exe --store \"" + store + "\" --http 127.0.0.1:" + port)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the stub writes its first output line, so no request is sent before it
            // has started.
            server.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // The stub is killed, never stopped in an orderly way; its store file is only read
            // here.
            server.Kill();
            server.Dispose();
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return free;
        }

        private static XmlDocument Xml(string text)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(text);
            return document;
        }

        [Fact]
        public void ReceiptSearchAnswersTheReceiptsLines()
        {
            POSServerInvoker invoker = new POSServerInvoker("127.0.0.1", port, "Gross");
            // The answer is a DetailedAmounts array, one entry for each line of receipt 100001 in
            // the stub's store.
            DetailedAmounts[] lines = (DetailedAmounts[])invoker.Invoke("POST", "ReceiptSearch",
                Xml("<ReceiptRequest><ReceiptNumber>100001</ReceiptNumber></ReceiptRequest>"), false);

            Assert.Equal(2, lines.Length);
            Assert.Equal("Watch", lines[0].GoodDescription);
            Assert.Equal(595.00m, lines[0].GrossAmount);
            Assert.Equal(95.00m, lines[0].VATAmount);
        }

        [Fact]
        public void ALoginWithAWrongPasswordIsRefused()
        {
            POSServerInvoker invoker = new POSServerInvoker("127.0.0.1", port, "Gross");
            // A correct login yields null. A refused one surfaces as the WebException from the
            // HTTP call.
            Assert.Null(invoker.Invoke("POST", "Login", Xml("<Login><UserID>cashier</UserID><Password>1234</Password></Login>"), true));
            Assert.Throws<WebException>(() =>
                invoker.Invoke("POST", "Login", Xml("<Login><UserID>cashier</UserID><Password>0000</Password></Login>"), true));
        }

        [Fact]
        public void AnAnswerThatIsNoAmountListIsRejected()
        {
            // A second server on its own free port, used only to send an answer of the wrong kind.
            HttpListener other = new HttpListener();
            int otherPort = FreePort();
            other.Prefixes.Add("http://127.0.0.1:" + otherPort + "/");
            other.Start();
            Thread answer = new Thread(() =>
            {
                // Blocks until one request arrives. That request gets the HTML body, and the
                // thread then ends.
                HttpListenerContext context = other.GetContext();
                byte[] body = Encoding.UTF8.GetBytes("<html>not a receipt</html>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            answer.Start();
            try
            {
                POSServerInvoker invoker = new POSServerInvoker("127.0.0.1", port, "Gross");
                // The invoker is first built for the stub and then moved to the second server.
                invoker.ChangeBaseAddress("127.0.0.1", otherPort);
                Exception error = Assert.Throws<Exception>(() => invoker.Invoke("POST", "ReceiptSearch",
                    Xml("<ReceiptRequest><ReceiptNumber>100001</ReceiptNumber></ReceiptRequest>"), false));
                // The invoker throws a plain Exception with this message when the body cannot be
                // read as an amount list.
                Assert.Equal("Unrecognized object was returned by the server", error.Message);
            }
            finally
            {
                // Joined before the listener is stopped, so the answering thread has finished with
                // its request.
                answer.Join();
                other.Stop();
            }
        }
    }
}
