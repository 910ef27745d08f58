using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using TalviTia.GripsNow.SocketClient.Utils;

namespace TalviTia.GripsNow.SocketClient
{
    /// <summary>
    /// Transport of SClient1303 over one TCP connection (SSL when asked for). Every message, in
    /// both directions, is its UTF-8 XML text preceded by its byte length as a 4-byte big-endian
    /// integer. The header and message helpers are HttpClient's (CoordinatorRequestHelper).
    /// </summary>
    public class ConnectSocket
    {
        public class ServerErrorRequestArgs : EventArgs
        {
            public string Message { get; set; }
        }

        private readonly Stream stream;
        private readonly bool writeXml;
        private readonly string debugRequestResponsePath;
        private readonly int maxMessages;

        public ConnectSocket(TcpClient client, bool writeXml, string host, bool ssl, string debugRequestResponsePath, int timeout, int maxMessages)
        {
            this.writeXml = writeXml;
            this.debugRequestResponsePath = debugRequestResponsePath;
            this.maxMessages = maxMessages;

            // timeout is in seconds (GripsNowProperties.ConnectionTimeout, default 50).
            client.ReceiveTimeout = timeout * 1000;
            client.SendTimeout = timeout * 1000;
            if (ssl)
            {
                // The certificate check is the process-wide one HTTPS requests use (the system's
                // when none is set).
                SslStream sslStream = new SslStream(client.GetStream(), false, ServicePointManager.ServerCertificateValidationCallback);
                sslStream.AuthenticateAsClient(host);
                stream = sslStream;
            }
            else
            {
                stream = client.GetStream();
            }
        }

        public string RequestString { get; set; }

        public XmlDocument SetXmlHeader(string senderID, string coordinatorUsername, string coordinatorPassword, string currentMethod, bool containsDetailedAmountsField)
        {
            return CoordinatorRequestHelper.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, containsDetailedAmountsField);
        }

        /// <summary>
        /// Puts the serialized request object into GripsMXRequest/Message and takes the document
        /// as the request to send.
        /// </summary>
        public XmlDocument LoadCoordinatorObjects(object request, XmlDocument doc)
        {
            RequestString = CoordinatorRequestHelper.LoadCoordinatorObjects(request, doc);
            return doc;
        }

        public XmlDocument LoadCoordinatorObjectsTwelveThirtyNamespacePatch(object request, XmlDocument doc)
        {
            RequestString = CoordinatorRequestHelper.LoadCoordinatorObjectsTwelveThirtyNamespacePatch(request, doc);
            return doc;
        }

        /// <summary>
        /// Sends RequestString and returns the reply, trimmed to its XML from the first '<' to
        /// the last '>'.
        /// </summary>
        public string SendMessage(string currentMethod)
        {
            if (writeXml)
            {
                Util.WriteResponseRequestXml(RequestString, null, currentMethod, debugRequestResponsePath, maxMessages);
            }

            WriteFrame(Util.StrToByteArray(RequestString));
            string resultString = Encoding.UTF8.GetString(ReadFrame());

            if (writeXml)
            {
                Util.WriteResponseRequestXml(null, resultString, currentMethod, debugRequestResponsePath, maxMessages);
            }

            int startIndex = resultString.IndexOf('<');
            int endIndex = resultString.LastIndexOf('>');
            if ((startIndex > -1) && (endIndex > startIndex))
            {
                return resultString.Substring(startIndex, endIndex - startIndex + 1);
            }
            throw new ArgumentException("ResponseMessage");
        }

        private void WriteFrame(byte[] body)
        {
            byte[] length = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length));
            stream.Write(length, 0, length.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private byte[] ReadFrame()
        {
            int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ReadExactly(4), 0));
            if (length < 0)
            {
                throw new IOException("Invalid message length " + length);
            }
            return ReadExactly(length);
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int chunk = stream.Read(buffer, read, count - read);
                if (chunk == 0)
                {
                    throw new IOException("The server closed the connection.");
                }
                read += chunk;
            }
            return buffer;
        }
    }
}
