// Stand-in for the remote tax-free server: reads one request, tells the two message families
// apart by their root element (typed 13.03 GRIPSMXRequestType, or the legacy <GripsMXRequest>),
// checks the user, echoes Header/Operation and answers from the store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.SocketClient.GMX.V1303;

namespace TaxFreeServer
{
    /// <summary>An answer the client reads as the server's error reply.</summary>
    public class ServerError : Exception
    {
        public const int UnknownUser = 401, UnknownDocument = 404, WrongState = 409, BadRequest = 400, WrongAmount = 422, Failed = 500;

        public ServerError(int code, string message) : base(message) { Code = code; }

        public int Code { get; private set; }
    }

    public partial class Handler
    {
        private readonly Store store;
        private static readonly XmlSerializer typedRequest = new XmlSerializer(typeof(GRIPSMXRequestType));
        private static readonly XmlSerializer typedResponse = new XmlSerializer(typeof(GRIPSMXResponseType));
        private static readonly Dictionary<string, XmlSerializer> legacySerializers = new Dictionary<string, XmlSerializer>();

        public Handler(Store store)
        {
            this.store = store;
        }

        public string Handle(string xml)
        {
            lock (store.Sync)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.LoadXml(xml);
                }
                catch (XmlException)
                {
                    return LegacyError("", new ServerError(ServerError.BadRequest, "The request is no XML message."));
                }
                if (typedRequest.CanDeserialize(new XmlNodeReader(doc)))
                {
                    return HandleTyped((GRIPSMXRequestType)typedRequest.Deserialize(new XmlNodeReader(doc)));
                }
                return HandleLegacy(doc);
            }
        }

        private void CheckUser(IEnumerable<KeyValuePair<string, string>> senderData)
        {
            string user = senderData.Where(p => p.Key == "UserName").Select(p => p.Value).FirstOrDefault();
            string password = senderData.Where(p => p.Key == "Password").Select(p => p.Value).FirstOrDefault();
            if (!store.CheckUser(user, password))
            {
                throw new ServerError(ServerError.UnknownUser, "Unknown user or wrong password.");
            }
        }

        private StoredCheque FindCheque(string numericDocIdentifier)
        {
            StoredCheque stored = store.Find(numericDocIdentifier);
            if (stored == null)
            {
                throw new ServerError(ServerError.UnknownDocument, "Unknown document " + numericDocIdentifier + ".");
            }
            return stored;
        }

        private static StoredCheque Active(StoredCheque stored)
        {
            if (stored.Status != StoredCheque.Issued)
            {
                throw new ServerError(ServerError.WrongState, "Document " + stored.Cheque.NumericDocIdentifier + " is " + stored.Status.ToLower() + ".");
            }
            return stored;
        }

        #region typed 13.03 family

        private string HandleTyped(GRIPSMXRequestType request)
        {
            object item;
            try
            {
                List<KeyValuePair<string, string>> senderData = new List<KeyValuePair<string, string>>();
                if (request.Header.Sender != null && request.Header.Sender.SenderSpecificData != null && request.Header.Sender.SenderSpecificData.parameter != null)
                {
                    foreach (SpecificDataListTypeParameter p in request.Header.Sender.SenderSpecificData.parameter)
                        senderData.Add(new KeyValuePair<string, string>(p.name, p.value));
                }
                CheckUser(senderData);
                item = AnswerTyped(request.Header.Operation, request.Message == null ? null : request.Message.Item);
            }
            catch (Exception ex)
            {
                ServerError e = ex as ServerError ?? new ServerError(ServerError.Failed, ex.Message);
                item = new ErrorMessageResponseType { ErrorCode = e.Code.ToString(), Message = e.Message };
            }
            GRIPSMXResponseType response = new GRIPSMXResponseType();
            response.Header = new HeaderResponseType { Operation = request.Header.Operation };
            response.Message = new ResponseMessageType { Item = item };
            using (StringWriter writer = new Utf8StringWriter())
            {
                typedResponse.Serialize(writer, response);
                return writer.ToString();
            }
        }

        #endregion

        #region legacy family

        private string HandleLegacy(XmlDocument doc)
        {
            XmlElement header = Child(doc.DocumentElement, "Header");
            XmlElement operationNode = header == null ? null : Child(header, "Operation");
            string operation = operationNode == null ? "" : operationNode.InnerText;
            try
            {
                List<KeyValuePair<string, string>> senderData = new List<KeyValuePair<string, string>>();
                if (header != null)
                {
                    foreach (XmlElement e in header.GetElementsByTagName("*"))
                    {
                        string name = Field(e, "name");
                        if (name != null) senderData.Add(new KeyValuePair<string, string>(name, Field(e, "value")));
                    }
                }
                CheckUser(senderData);
                XmlElement message = Child(doc.DocumentElement, "Message");
                XmlElement body = message == null ? null : message.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                object answer = AnswerLegacy(operation, body);
                string answerXml = StripDeclarations(Serialize(answer));
                if (!(answer is GripsMXResponseElement))
                {
                    answerXml = "<Message>" + answerXml + "</Message>";
                }
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?><GripsMXResponse>" + LegacyHeader(operation) + answerXml + "</GripsMXResponse>";
            }
            catch (Exception ex)
            {
                return LegacyError(operation, ex as ServerError ?? new ServerError(ServerError.Failed, ex.Message));
            }
        }

        /// <summary>The request body as the 006 type, whatever its root name or default namespace.</summary>
        private static T Body<T>(XmlElement body)
        {
            if (body == null)
            {
                throw new ServerError(ServerError.BadRequest, "The message holds no " + typeof(T).Name + ".");
            }
            string key = typeof(T).FullName + "/" + body.LocalName;
            XmlSerializer serializer;
            if (!legacySerializers.TryGetValue(key, out serializer))
            {
                serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(body.LocalName));
                legacySerializers[key] = serializer;
            }
            string xml = Regex.Replace(body.OuterXml, "\\sxmlns=\"[^\"]*\"", "");
            return (T)serializer.Deserialize(new StringReader(xml));
        }

        private static string LegacyHeader(string operation)
        {
            return "<Header><Operation>" + SecurityElementEscape(operation) + "</Operation><TransmissionDate>"
                + XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local) + "</TransmissionDate></Header>";
        }

        private static string LegacyError(string operation, ServerError e)
        {
            string text = operation.ToLower() == "getdeskconfiguration" ? "Message" : "ErrorMessage";
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><GripsMXResponse>" + LegacyHeader(operation)
                + "<Message><Error><ErrorCode>" + e.Code + "</ErrorCode><" + text + ">" + SecurityElementEscape(e.Message)
                + "</" + text + "></Error></Message></GripsMXResponse>";
        }

        private static XmlElement Child(XmlElement parent, string localName)
        {
            return parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName);
        }

        /// <summary>A name/value pair may be written as attributes or as child elements.</summary>
        private static string Field(XmlElement e, string name)
        {
            if (e.HasAttribute(name)) return e.GetAttribute(name);
            XmlElement child = Child(e, name);
            return child == null ? null : child.InnerText;
        }

        private static string SecurityElementEscape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? "");
        }

        private static string StripDeclarations(string xml)
        {
            return Regex.Replace(xml, "^<\\?xml[^>]*\\?>\\s*", "");
        }

        #endregion

        private static string Serialize(object obj)
        {
            using (StringWriter writer = new Utf8StringWriter())
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding { get { return Encoding.UTF8; } }
        }
    }
}
