using System;
using System.Reflection;
using System.Xml;

using TalviTia.GripsNow.SocketClient.Domain;

namespace TalviTia.GripsNow.SocketClient.Utils
{
	/// <summary>
	/// The GripsMXRequest header and message helpers shared by HttpClient and ConnectSocket
	/// (moved here from HttpClient). The Load* methods return the request string to send.
	/// </summary>
	public static class CoordinatorRequestHelper
	{
		/// <summary>
		/// Set Xml Header Information
		/// </summary>
		/// <param name="senderID"></param>
		/// <param name="coordinatorUsername"></param>
		/// <param name="coordinatorPassword"></param>
		/// <returns></returns>
		public static XmlDocument SetXmlHeader(string senderID, string coordinatorUsername, string coordinatorPassword, string currentMethod, bool containsDetailedAmountsField)
		{
			try
			{
				//Create GripsMXRequest Object
				GripsMXRequest request = new GripsMXRequest();
				// Index 0 must be the header and index 1 the message; the cast below and the
				// "GripsMXRequest/Message" lookups elsewhere depend on this order.
				request.Items = new object[2];
				request.Items[0] = new GripsMXRequestHeader();
				request.Items[1] = new GripsMXRequestMessage();

				//Create Sender and Assign SenderID and Version
				GripsMXRequestHeaderSender sender = new GripsMXRequestHeaderSender();
				sender.SenderID = senderID;                

				// Sends the version of this client assembly, not the server's.
				sender.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

				//Set coordinator usename and password
				SenderSpecificDataArrayParameter SenderSpecificDataUsername = new SenderSpecificDataArrayParameter();
				SenderSpecificDataUsername.name = "UserName";
				SenderSpecificDataUsername.value = coordinatorUsername;
				SenderSpecificDataArrayParameter SenderSpecificDataPassword = new SenderSpecificDataArrayParameter();
				SenderSpecificDataPassword.name = "Password";
				SenderSpecificDataPassword.value = coordinatorPassword;
				SenderSpecificDataArrayParameter[] senderSpecificDataList = new SenderSpecificDataArrayParameter[2] { SenderSpecificDataUsername, SenderSpecificDataPassword };

				//Assign current method and time to 
				GripsMXRequestHeader requestHeader = request.Items[0] as GripsMXRequestHeader;
				requestHeader.Operation = currentMethod;
				// Local time, not UTC.
				requestHeader.TransmissionDate = DateTime.Now;
				requestHeader.ContainsDetailedAmounts = containsDetailedAmountsField;
				sender.SenderSpecificData = senderSpecificDataList;
				requestHeader.Sender = sender;

				// Write GripsMXRequest Object to XmlDocument and return XmlDocument for further manipulation
				XmlDocument xmlDoc = new XmlDocument();
				// Returned as a document so a Load* method can later fill the Message node before
				// the text is sent.
				xmlDoc.LoadXml(SerializerHelper.SerializeWithEncodingUTF8(request));
				return xmlDoc;

			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		public static string LoadCoordinatorObjects(object request, XmlDocument doc)
		{
			try
			{
				XmlNode messageNode = doc.SelectSingleNode("GripsMXRequest/Message");
				XmlDocument tempDoc = new XmlDocument();
				string xml = SerializerHelper.SerializeWithEncodingUTF8(request);

				// Parse the serialized request on its own so that only its root element, without the
				// XML declaration, is copied into the Message node.

				tempDoc.LoadXml(xml);

				if ( messageNode != null && tempDoc.DocumentElement != null )
				{
	                messageNode.InnerXml = tempDoc.DocumentElement.OuterXml;
				}

				doc.CreateTextNode(xml);

				return doc.OuterXml;
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		public static string LoadCoordinatorObjectsTwelveThirtyNamespacePatch(object request, XmlDocument doc)
		{
			string requestString = LoadCoordinatorObjects(request, doc);			

			XmlNode gripsMxRequestNode = doc.SelectSingleNode("GripsMXRequest");

			if (gripsMxRequestNode == null)
				return requestString;

            // The default namespace is set as a plain attribute, so child nodes keep their empty
            // namespace. Only the reload below makes the serialized text carry it.
            var xattrib = doc.CreateAttribute("xmlns");

			xattrib.InnerText = "https://dev.refund-service.example/gripsmx/xsd/v12_01";

            gripsMxRequestNode.Attributes.Append(xattrib);
			
			string docString = doc.OuterXml;

			// Plain text replace over the whole document, so every occurrence of "ShopInformation"
			// becomes "ShopInfo", in element names and in text values alike, and so does any
			// longer name that contains it.
			docString = docString.Replace("ShopInformation", "ShopInfo");

			// Reparsing is needed because the rename was done on the string; the xmlns attribute
			// added above survives the round trip since it is part of OuterXml.
			doc.LoadXml(docString);

			return doc.OuterXml;
		}
	}
}
