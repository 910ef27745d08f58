using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow
{
    /// <summary>
    /// HTTP client to the shop's POS server: sends a request document to {address}:{port}/{operationName}
    /// and reads back the receipt amounts (a serialized DetailedAmounts array).
    /// </summary>
    public class POSServerInvoker
    {
        private Uri _baseAddress;
        private readonly string _baseAmount;

        public POSServerInvoker(string address, int port, string baseAmount)
        {
            _baseAmount = baseAmount;
            ChangeBaseAddress(address, port);
        }

        public void ChangeBaseAddress(string address, int port)
        {
            UriBuilder builder = new UriBuilder(address);
            if (port != 0)
                builder.Port = port;
            _baseAddress = builder.Uri;
        }

        /// <summary>
        /// A login returns null when the server accepts it; any other call returns the DetailedAmounts[] the
        /// server sent. A refusal comes back as a WebException.
        /// </summary>
        public object Invoke(string httpMethod, string operationName, XmlDocument document, bool isLogin)
        {
            string method = string.IsNullOrEmpty(httpMethod) ? "POST" : httpMethod.ToUpperInvariant();
            string query = string.IsNullOrEmpty(_baseAmount) ? string.Empty : "baseAmount=" + Uri.EscapeDataString(_baseAmount);
            if (method == "GET")
                query += (query.Length > 0 ? "&" : string.Empty) + "request=" + Uri.EscapeDataString(document.OuterXml);

            UriBuilder url = new UriBuilder(new Uri(_baseAddress, operationName));
            url.Query = query;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.Uri);
            request.Method = method;
            if (method != "GET")
            {
                byte[] body = Encoding.UTF8.GetBytes(document.OuterXml);
                request.ContentType = "text/xml; charset=utf-8";
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                if (isLogin)
                    return null;
                try
                {
                    return new XmlSerializer(typeof(DetailedAmounts[])).Deserialize(stream);
                }
                catch (InvalidOperationException)
                {
                    throw new Exception("Unrecognized object was returned by the server");
                }
            }
        }
    }
}
