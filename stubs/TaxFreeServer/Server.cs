// Stand-in for the remote tax-free server: listens on loopback for SClient1303 (TCP, SSL or plain,
// each message a 4-byte big-endian length and the UTF-8 XML) and for HttpClient (POST of the XML,
// HTTP or HTTPS), and hands every message to Handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace TaxFreeServer
{
    public class Server
    {
        private readonly Handler handler;
        private readonly X509Certificate2 certificate;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> connections = new List<TcpClient>();
        private volatile bool stopping;

        public Server(Store store, X509Certificate2 certificate)
        {
            handler = new Handler(store);
            this.certificate = certificate;
        }

        public int TcpPort { get; private set; }
        public int HttpPort { get; private set; }

        /// <summary>Starts both listeners; port 0 takes a free port (see TcpPort/HttpPort).</summary>
        public void Start(IPEndPoint tcp, IPEndPoint http)
        {
            if (tcp != null) TcpPort = Listen(tcp, ServeTcp);
            if (http != null) HttpPort = Listen(http, ServeHttp);
        }

        public void Stop()
        {
            stopping = true;
            lock (listeners)
            {
                foreach (TcpListener l in listeners) l.Stop();
                listeners.Clear();
            }
            // Open connections end too: their readers would wait for the clients for good.
            lock (connections)
            {
                foreach (TcpClient c in connections) c.Close();
                connections.Clear();
            }
        }

        private int Listen(IPEndPoint endPoint, Action<Stream> serve)
        {
            TcpListener listener = new TcpListener(endPoint);
            listener.Start();
            lock (listeners) listeners.Add(listener);
            Thread accept = new Thread(() =>
            {
                while (!stopping)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    lock (connections) connections.Add(client);
                    Thread t = new Thread(() => Serve(client, serve));
                    t.IsBackground = true;
                    t.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>A TLS handshake starts with byte 0x16; anything else is served in plain.</summary>
        private void Serve(TcpClient client, Action<Stream> serve)
        {
            using (client)
            {
                try
                {
                    byte[] first = new byte[1];
                    if (client.Client.Receive(first, SocketFlags.Peek) == 0) return;
                    Stream stream = client.GetStream();
                    if (first[0] == 0x16)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                        stream = ssl;
                    }
                    serve(stream);
                }
                catch (Exception ex)
                {
                    if (!stopping) Console.Error.WriteLine("connection: " + ex.Message);
                }
                lock (connections) connections.Remove(client);
            }
        }

        private void ServeTcp(Stream stream)
        {
            byte[] length = new byte[4];
            while (ReadFully(stream, length, 4))
            {
                int size = (length[0] << 24) | (length[1] << 16) | (length[2] << 8) | length[3];
                byte[] body = new byte[size];
                if (!ReadFully(stream, body, size)) return;
                byte[] reply = Encoding.UTF8.GetBytes(handler.Handle(Encoding.UTF8.GetString(body)));
                byte[] prefix = { (byte)(reply.Length >> 24), (byte)(reply.Length >> 16), (byte)(reply.Length >> 8), (byte)reply.Length };
                stream.Write(prefix, 0, 4);
                stream.Write(reply, 0, reply.Length);
                stream.Flush();
            }
        }

        /// <summary>One request per connection (the client sends KeepAlive off): request line,
        /// headers, Content-Length body; answers 100-continue when asked.</summary>
        private void ServeHttp(Stream stream)
        {
            string line = ReadLine(stream);
            if (string.IsNullOrEmpty(line)) return;
            int contentLength = 0;
            bool expectContinue = false;
            string header;
            while (!string.IsNullOrEmpty(header = ReadLine(stream)))
            {
                int colon = header.IndexOf(':');
                if (colon < 0) continue;
                string name = header.Substring(0, colon).Trim().ToLowerInvariant();
                string value = header.Substring(colon + 1).Trim();
                if (name == "content-length") contentLength = int.Parse(value);
                if (name == "expect" && value.ToLowerInvariant() == "100-continue") expectContinue = true;
            }
            if (expectContinue)
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
                stream.Flush();
            }
            byte[] body = new byte[contentLength];
            if (!ReadFully(stream, body, contentLength)) return;
            byte[] reply = Encoding.UTF8.GetBytes(handler.Handle(Encoding.UTF8.GetString(body)));
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
                + reply.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(reply, 0, reply.Length);
            stream.Flush();
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r') sb.Append((char)b);
            }
            return b < 0 && sb.Length == 0 ? null : sb.ToString();
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }
    }
}
