// Stand-in for the shop's POS server that GripsNow's POSServerInvoker calls: an HTTP listener on a loopback
// port. POST {operation} with an XML body (or GET with ?request=<xml>):
//  - operation "Login": the body's UserID and Password must match a user of the store, else 401;
//  - any other operation is a receipt search: the body's ReceiptNumber selects a receipt of the store and the
//    answer is its lines as a serialized DetailedAmounts[] (empty when the receipt is unknown). Amounts are
//    computed from quantity, unit price and VAT rate; ?baseAmount=Net means the unit prices are net, else gross.
// The store is an XML file:
//   <POSServerStore><User Name="" Password=""/><Receipt Number="" Date="2026-01-31">
//     <Item GoodID="" Description="" Quantity="" UnitPrice="" VATRate="19"/></Receipt></POSServerStore>
//   mono POSServer.exe --store FILE [--http 127.0.0.1:8091]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces;

namespace POSServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string store = null, endPoint = "127.0.0.1:8091";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--store") store = args[i + 1];
                else if (args[i] == "--http") endPoint = args[i + 1];
                else store = null;
            }
            if (store == null || !endPoint.StartsWith("127.0.0.1:"))
            {
                Console.Error.WriteLine("usage: POSServer.exe --store FILE [--http 127.0.0.1:PORT]");
                return 2;
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + endPoint + "/");
            listener.Start();
            Console.WriteLine("POSServer: store {0}, listening on {1}", store, endPoint);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, store);
                }
                catch (Exception ex)
                {
                    Reply(context, 400, Encoding.UTF8.GetBytes(ex.Message));
                }
            }
        }

        private static void Answer(HttpListenerContext context, string storeFile)
        {
            XmlDocument store = new XmlDocument();
            store.Load(storeFile);
            XmlDocument request = new XmlDocument();
            if (context.Request.HttpMethod == "GET")
                request.LoadXml(context.Request.QueryString["request"]);
            else
                request.Load(context.Request.InputStream);

            string operation = context.Request.Url.AbsolutePath.Trim('/');
            if (operation.Equals("Login", StringComparison.OrdinalIgnoreCase))
            {
                bool known = store.SelectNodes("/POSServerStore/User").Cast<XmlElement>().Any(user =>
                    user.GetAttribute("Name") == Text(request, "UserID") && user.GetAttribute("Password") == Text(request, "Password"));
                if (known)
                    Reply(context, 200, new byte[0]);
                else
                    Reply(context, 401, Encoding.UTF8.GetBytes("Unknown user or wrong password"));
                return;
            }

            bool netPrices = "Net".Equals(context.Request.QueryString["baseAmount"], StringComparison.OrdinalIgnoreCase);
            List<DetailedAmounts> lines = new List<DetailedAmounts>();
            foreach (XmlElement receipt in store.SelectNodes("/POSServerStore/Receipt"))
            {
                if (receipt.GetAttribute("Number") != Text(request, "ReceiptNumber"))
                    continue;
                foreach (XmlElement item in receipt.SelectNodes("Item"))
                    lines.Add(Line(receipt, item, netPrices));
            }
            MemoryStream body = new MemoryStream();
            new XmlSerializer(typeof(DetailedAmounts[])).Serialize(body, lines.ToArray());
            Reply(context, 200, body.ToArray());
        }

        private static DetailedAmounts Line(XmlElement receipt, XmlElement item, bool netPrices)
        {
            int quantity = int.Parse(item.GetAttribute("Quantity"), CultureInfo.InvariantCulture);
            decimal unitPrice = decimal.Parse(item.GetAttribute("UnitPrice"), CultureInfo.InvariantCulture);
            decimal rate = decimal.Parse(item.GetAttribute("VATRate"), CultureInfo.InvariantCulture);
            decimal factor = 1 + rate / 100;
            decimal unitGross = netPrices ? Math.Round(unitPrice * factor, 2) : unitPrice;
            decimal gross = unitGross * quantity;
            decimal net = Math.Round(gross / factor, 2);

            DetailedAmounts line = new DetailedAmounts();
            line.ReceiptNumber = receipt.GetAttribute("Number");
            line.ReceiptDate = DateTime.Parse(receipt.GetAttribute("Date"), CultureInfo.InvariantCulture);
            line.GoodID = long.Parse(item.GetAttribute("GoodID"), CultureInfo.InvariantCulture);
            line.GoodDescription = item.GetAttribute("Description");
            line.Quantity = quantity;
            line.UnitQuantity = quantity;
            line.VATRate = rate;
            line.UnitGrossAmount = unitGross;
            line.UnitNetAmount = Math.Round(unitGross / factor, 2);
            line.UnitVATAmount = unitGross - line.UnitNetAmount;
            line.GrossAmount = gross;
            line.NetAmount = net;
            line.VATAmount = gross - net;
            line.Refundable = true;
            return line;
        }

        private static string Text(XmlDocument document, string element)
        {
            XmlNode node = document.SelectSingleNode("//" + element);
            return node == null ? null : node.InnerText;
        }

        private static void Reply(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
