/*
 * Builds GripsMX request XML, posts it over HTTP or HTTPS to the Coordinator and turns the XML
 * reply into interface objects. The shared requestString field links the steps. A load step, such
 * as LoadBasicAmounts, LoadCoordinatorObjects or GetRequestString, must set it before SendMessage
 * posts it. SendMessage trims the reply and lets CheckResponseForError throw on any Error element,
 * so the parsing methods mostly see successful replies. The currentMethod field names the
 * operation in debug file names and in fallback error text.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;

using System.Xml;
using System.Xml.Serialization;

using TalviTia.GripsNow.SocketClient.Domain;
using TalviTia.GripsNow.SocketClient.Utils;

using TalviTia.GripsNow.Interfaces.Data;
using SocketClient = TalviTia.GripsNow.SocketClient;
using IConfirmationRequest = TalviTia.GripsNow.Interfaces.Data.IConfirmationRequest;
using IConfirmationResponse = TalviTia.GripsNow.Interfaces.Data.IConfirmationResponse;
using IVoidRequest = TalviTia.GripsNow.Interfaces.Data.IVoidRequest;
using IGripsNow = TalviTia.GripsNow.Interfaces.IGripsNow;

namespace gripsnow_HttpClient
{
	/// <summary>
	/// Client for communicating with Coordinator 
	/// </summary>
	public partial class HttpClient : IGripsNow
	{
		#region Methods

	
		/// <summary>
		/// Replaces the cheque's AmountsI with BasicAmount wrappers and serializes requestObj. It
		/// then puts the serialized root element inside GripsMXRequest/Message of doc and stores
		/// the whole of doc as requestString. This changes chequeRequest in place. If doc has no
		/// Message node, requestString is doc as it was.
		/// </summary>
		public void LoadBasicAmounts(object requestObj, IChequeRequest chequeRequest, XmlDocument doc, Type requestType)
		{
			try
			{
				// Each amount is wrapped one for one, so an empty AmountsI gives an empty array,
				// and a null AmountsI makes the foreach throw.
				var tempI = new System.Collections.Generic.List<BasicAmount>();
				foreach (var item in chequeRequest.ChequeDetailsI.AmountsI)
				{
					tempI.Add(new BasicAmount(item));
				}
				chequeRequest.ChequeDetailsI.AmountsI = tempI.ToArray();


				XmlNode messageNode = doc.SelectSingleNode("GripsMXRequest/Message");
				XmlDocument tempDoc = new XmlDocument();
			    // The extra type lets XmlSerializer write BasicAmount instances found in members
			    // declared with a different type.
			    var xmlSerializer = new XmlSerializer(requestType, new Type[] { typeof(BasicAmount) });
			    var ms1 = new MemoryStream();
				var encoding = new UTF8Encoding();
			    // new UTF8Encoding() writes no byte order mark, so the decoded string starts with
			    // the XML declaration and LoadXml can parse it.
			    var xw1 = new XmlTextWriter(ms1, encoding);
				xmlSerializer.Serialize(xw1, requestObj);
				var bytes = ms1.ToArray();
				var xml = encoding.GetString(bytes);

				// Parse the serialized request on its own so that only its root element, without the
				// XML declaration, is copied into the Message node.

				tempDoc.LoadXml(xml);
				
				if (messageNode != null && tempDoc.DocumentElement != null) {
				  messageNode.InnerXml = tempDoc.DocumentElement.OuterXml;
				}

				doc.CreateTextNode(xml);

				// The stored string holds the header built by SetXmlHeader plus the embedded
				// request, and it is what SendMessage posts.
				this.requestString = doc.OuterXml;
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}
		
		/// <summary>
		/// Set Xml Header Information
		/// </summary>
		/// <param name="senderID"></param>
		/// <param name="coordinatorUsername"></param>
		/// <param name="coordinatorPassword"></param>
		/// <returns></returns>
		public XmlDocument SetXmlHeader(string senderID, string coordinatorUsername, string coordinatorPassword, string currentMethod, bool containsDetailedAmountsField)
		{
			return CoordinatorRequestHelper.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, containsDetailedAmountsField);
		}
		/// <summary>
		/// Sends the request string to the Coordinator
		/// and retrieves the GripsMXResponse Xml back.
		/// </summary>
		/// <param name="currentMethod"></param>
		/// <returns></returns>
		public string SendMessage(string currentMethod)
		{
			try
			{
				// Setting SecurityProtocol on ServicePointManager affects every later request in
				// the process, not only this one.
				if (useHttps)
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
					httpWebRequest = WebRequest.Create(string.Format("https://{0}:{1}/", serverAddress, httpPort)) as HttpWebRequest;
				}
				else
				{
					httpWebRequest = WebRequest.Create(string.Format("http://{0}:{1}/", serverAddress, httpPort)) as HttpWebRequest;
				}

				httpWebRequest.Method = "POST";
				httpWebRequest.ContentType = "text/xml";
				// With keep-alive off, each call opens its own connection.
				httpWebRequest.KeepAlive = false;
				httpWebRequest.Proxy = proxy;
				httpWebRequest.ProtocolVersion = HttpVersion.Version11;

				// This 10-second limit covers reading and writing the streams; the overall request
				// Timeout keeps its default.
				httpWebRequest.ReadWriteTimeout = 10000;

				if (writeXml)
				{
					// The request is logged before sending and the response afterwards, with null
					// in the other slot each time.
					Util.WriteResponseRequestXml(requestString, null, currentMethod, debugRequestResponsePath, intMaxMsgCount);
				}

				// ContentLength must be the UTF-8 byte count, not the character count; for example
				// "ä" is one character but two bytes. It has to be set before GetRequestStream is
				// called.
				httpWebRequest.ContentLength = Encoding.UTF8.GetBytes(requestString).Length;
				
				Stream stream = httpWebRequest.GetRequestStream();
				stream.Write(Encoding.UTF8.GetBytes(requestString), 0, (int)httpWebRequest.ContentLength);
				stream.Close();

				string resultString;
				WebResponse httpWebResponse = httpWebRequest.GetResponse();
				using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
				{
					resultString = streamReader.ReadToEnd();
					httpWebResponse.Close();
				}


				if (writeXml)
				{
					Util.WriteResponseRequestXml(null, resultString, currentMethod, debugRequestResponsePath, intMaxMsgCount);
				}

				// Keeps only the span from the first '<' to the last '>'. For example, in
				// "\r\n<a>x</a>\r\n" startIndex is 2 and endIndex is 9, so Substring(2, 8) gives
				// "<a>x</a>".
				int startIndex = resultString.IndexOf('<');
				int endIndex = resultString.LastIndexOf('>');

				if ((startIndex > -1) && (endIndex > startIndex))
				{
					resultString = resultString.Substring(startIndex, endIndex - startIndex + 1);
				}
				else
				{
					// A reply with no markup ends the call here, with "ResponseMessage" as the
					// exception message.
					throw new ArgumentException("ResponseMessage");
				}


				// Throws ApplicationException when the reply has GripsMXResponse/Message/Error, so
				// callers only get replies without that element.
				CheckResponseForError(resultString, currentMethod);

				return resultString;


			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}

		}
		
		/// <summary>
		/// Checks the Response
		/// </summary>
		/// <param name="response"></param>
		/// <param name="currentMethod"></param>
		private void CheckResponseForError(string response, string currentMethod)
		{
			try
			{
				// Returns normally when the reply has no Message node or no Error node. It throws
				// in every other case, and LoadXml throws XmlException on a reply that is not
				// well-formed.
				XmlDocument tempDoc = new XmlDocument();
				tempDoc.LoadXml(response);
				XmlNode messageNode = tempDoc.SelectSingleNode("GripsMXResponse/Message");
				if (messageNode != null)
				{
					//Get Error Node
					XmlNode errorNode = tempDoc.SelectSingleNode("GripsMXResponse/Message/Error");
					if (errorNode == null)
					{
						return;
					}
					//Get Error Code

					const string message = "Server responding with Error: {0} - {1}";
					XmlNode errorCodeNode = tempDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
					// Desk configuration replies carry the text in Error/Message instead.
					XmlNode errorMessageNode = tempDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage") ?? tempDoc.SelectSingleNode("GripsMXResponse/Message/Error/Message");
					string errorMessage;
					// With ErrorCode 12 and ErrorMessage "Bad desk", the text becomes "Server
					// responding with Error: 12 - Bad desk".
					if (errorCodeNode != null)
					{
						string errorCode = errorCodeNode.InnerText;
						string errorMessageInnerText = errorMessageNode.InnerText;
						errorMessage = string.Format(message, errorCode, errorMessageInnerText);
					}
					else
					{
						// Without an ErrorCode, only the operation name identifies the failure.
						errorMessage = string.Format("Server responding with Error: {0}", currentMethod);
					}
					throw new ApplicationException(errorMessage);

				}

			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}

		}
		/// <summary>
		/// Reads a stream to its end into an exactly sized array. It grows the buffer by doubling
		/// only when it is full and at least one more byte exists. For example, with initialLength
		/// 4 and a 5-byte stream, the first Read fills 4 bytes and ReadByte returns the fifth. The
		/// buffer then grows to 8, read becomes 5, the next Read returns 0, and the array is shrunk
		/// to 5.
		/// </summary>
		private static byte[] ReadFully(Stream stream, int initialLength)
		{
			// If we've been passed an unhelpful initial length, just
			// use 32K.
			if (initialLength < 1)
			{
				// Zero or negative lengths fall back to a 32 KB starting buffer.
				initialLength = 32768;
			}

			byte[] buffer = new byte[initialLength];
			int read = 0;

			int chunk;
			while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
			{
				read += chunk;

				// If we've reached the end of our buffer, check to see if there's
				// any more information
				if (read == buffer.Length)
				{
					int nextByte = stream.ReadByte();

					// End of stream? If so, we're done
					if (nextByte == -1)
					{
						// A stream exactly as long as the buffer returns the buffer itself, with
						// no copy.
						return buffer;
					}

					// Nope. Resize the buffer, put in the byte we've just
					// read, and continue
					byte[] newBuffer = new byte[buffer.Length * 2];
					Array.Copy(buffer, newBuffer, buffer.Length);
					// The probe byte from ReadByte has already been consumed from the stream, so
					// it must be stored here or it would be lost.
					newBuffer[read] = (byte)nextByte;
					buffer = newBuffer;
					read++;
				}
			}
			// Buffer is now too big. Shrink it.
			byte[] ret = new byte[read];
			Array.Copy(buffer, ret, read);
			return ret;
		}

		/// <summary>
		/// Creates a new IMimeObject for the information retrieved
		/// by rendering a eCheque
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		private static IMimeObject GetMimeObject(object obj)
		{
			// obj must be a RenderedCheque, or the cast throws InvalidCastException.
			// BinaryData.Value must be Base64, or Convert throws FormatException. Content holds
			// the decoded bytes, not the Base64 text.
			try
			{
				IMimeObject mimeObject = new TalviTia.GripsNow.Interfaces.MimeObject();
				mimeObject.MimeType = ((RenderedCheque)obj).mimetype;
				mimeObject.Encoding = ((RenderedCheque) obj).BinaryData.encoding;
				string value = ((RenderedCheque)obj).BinaryData.Value;
				var data = Convert.FromBase64String(value);
				mimeObject.Content = data;
				mimeObject.NumericDocIdentifier = ((RenderedCheque)obj).NumericDocIdentifier;
				mimeObject.TransactionID = ((RenderedCheque)obj).TransactionId;

				return mimeObject;
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		public void LoadCoordinatorObjects(object request, XmlDocument doc)
		{
			this.requestString = CoordinatorRequestHelper.LoadCoordinatorObjects(request, doc);
		}

		public void LoadCoordinatorObjectsTwelveThirtyNamespacePatch(object request, XmlDocument doc)
		{
			requestString = CoordinatorRequestHelper.LoadCoordinatorObjectsTwelveThirtyNamespacePatch(request, doc);
		}

		public void AdjustRequestStringForeBlockedCountries(XmlDocument doc)
		{
			// Works on the already stored requestString, so it must run after a load step. The
			// match is a plain, case-sensitive substring replacement of every occurrence of "int".
			requestString = requestString.Replace("int", "BlockedCountriesRequest");
		}
		/// <summary>
		/// Wraps the inner XML of Message in a BlockedCountryResponse root before deserializing. It
		/// returns null when the reply has no Message node. An Error reply throws with the
		/// ErrorMessage text alone, or with a type-name message when ErrorCode is missing.
		/// </summary>
		private object GetResponseObjectForBlockedCountries(string responseMessage, Type type)
		{
			try
			{
				object obj = null;

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(responseMessage);
				XmlNode messageNode = doc.SelectSingleNode("GripsMXResponse/Message");
				if (messageNode != null)
				{
					var errorNode = doc.SelectSingleNode("GripsMXResponse/Message/Error");
					if (errorNode == null)
					{
						//Serialize object
						string responseXmlString;
						const string xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
						// For example, Message content <Country>..</Country> becomes <?xml
						// ...?><BlockedCountryResponse><Country>..</Country></BlockedCountryResponse>.
						responseXmlString = xmlString + "<BlockedCountryResponse>" + messageNode.InnerXml + "</BlockedCountryResponse>";
						obj = SerializerHelper.Deserialize(responseXmlString, type);

					}
					else
					{
						//Get Error Code
						string errorMessage;
						XmlNode errorCodeNode = doc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
						XmlNode errorMessageNode = doc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
						if (errorCodeNode != null)
						{
							string errorCode = errorCodeNode.InnerText;
							string errorMessageText = errorMessageNode.InnerText;

							errorMessage = errorMessageText;
						}
						else
						{
							errorMessage = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
						}
						throw new ApplicationException(errorMessage);
					}
				}

				return obj;
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}

		}
		/// <summary>
		/// Unlike the blocked-countries variant, this keeps the Message element itself as the
		/// document root, so type must deserialize from an element named Message. It returns null
		/// when the reply has no Message node.
		/// </summary>
		private object GetGripsMXResponseObject(string responseMessage, Type type)
		{
			try
			{
				object obj = null;

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(responseMessage);
				XmlNode messageNode = doc.SelectSingleNode("GripsMXResponse/Message");
				if (messageNode != null)
				{
					XmlNode errorNode = doc.SelectSingleNode("GripsMXResponse/Message/Error");
					XmlNode errorMessageNode = doc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");

					string responseXmlString = string.Empty;
					if (errorNode == null)
					{
						//Serialize object
						string xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
						if (String.IsNullOrEmpty(messageNode.OuterXml))
							obj = null;
						else
						{
							responseXmlString = xmlString + messageNode.OuterXml;
							obj = SerializerHelper.Deserialize(responseXmlString, type);
						}
					}
					else
					{
						//Get Error Code
						string errorMessage;
						XmlNode errorCodeNode = doc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
						if (errorCodeNode != null)
						{
							string errorCode = errorCodeNode.InnerText;
							string errorMessageText = errorMessageNode.InnerText;

							errorMessage = errorMessageText;
						}
						else
						{
							errorMessage = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
						}
						throw new ApplicationException(errorMessage);
					}
				}

				return obj;
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}

		}

		public ITouristCountryEligibilityResult IsTouristCountryEligible(ITouristCountryEligibilityRequest request)
		{
			try
			{
				// Reflection yields "IsTouristCountryEligible", which SendMessage uses for debug
				// logging and for error text.
				currentMethod = MethodBase.GetCurrentMethod().Name;

				XmlDocument doc = SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);


				// Must come before SendMessage, because it sets the requestString that SendMessage
				// posts.
				LoadCoordinatorObjects(request, doc);
				var responseObject = GetResponseObject(SendMessage(currentMethod), typeof(TalviTia.GripsNow.Interfaces.TouristCountryEligibilityResult));
				// A null result stays null; any other object that does not implement the interface
				// throws InvalidCastException.
				return (ITouristCountryEligibilityResult)responseObject;
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		/// <summary>
		/// Builds a typed V1303 confirm request, serializes it into requestString and posts it. It
		/// maps the reply's ConfirmChequeResponseType item to a ConfirmationResponse. A reply
		/// without that item type returns null. SendMessage is outside the try, so transport and
		/// server errors reach the caller directly.
		/// </summary>
		public IConfirmationResponse ConfirmCheque(IConfirmationRequest request)
		{
			this.currentMethod = "ConfirmCheque";

			var coordinatorRequest = BuildConfirmCheque(request); 
			coordinatorRequest.Header.Operation = SocketClient.GMX.V1303.OperationType.ConfirmCheque; 

			requestString = GetRequestString(coordinatorRequest);
			// Error replies have already thrown inside SendMessage, so ParseResponse only sees
			// replies without an Error element.
			var resultString = SendMessage(this.currentMethod);

			try
			{
				var responseObj = ParseResponse(resultString);

				if (responseObj != null
					&& responseObj.Message != null
					&& responseObj.Message.Item != null
					&& responseObj.Message.Item is SocketClient.GMX.V1303.ConfirmChequeResponseType
					)
				{
					SocketClient.GMX.V1303.ConfirmChequeResponseType tempObj = responseObj.Message.Item as SocketClient.GMX.V1303.ConfirmChequeResponseType;
					IConfirmationResponse confirmationResponse = new TalviTia.GripsNow.Interfaces.ConfirmationResponse();
					confirmationResponse.NumericDocIdentifier = tempObj.NumericDocIdentifier;
					confirmationResponse.ConfirmationTime = tempObj.ConfirmationDateTime;

					return confirmationResponse;

				}

				return null;
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gives the same URL that SendMessage posts to, with the scheme chosen by useHttps.
		/// </summary>
		public string GetCoordinatorEndPoint
		{
			get
			{
				if (useHttps)
				{
					return string.Format("https://{0}:{1}/", serverAddress, httpPort);

				}
				return string.Format("http://{0}:{1}/", serverAddress, httpPort);
			}
		}

		/// <summary>
		/// ItemElementName picks the XML element name for the choice member Item. It has to match
		/// the object assigned to Item, here ReissueReq with a ReIssueRequestType.
		/// </summary>
		private SocketClient.GMX.V1303.GRIPSMXRequestType BuildReIssueChequeRequest(IReIssueRequest request)
		{
			var result = BuildRequestMessage(SocketClient.GMX.V1303.OperationType.ReissueCheque);
			result.Message.ItemElementName = SocketClient.GMX.V1303.ItemChoiceType1.ReissueReq;
			var reissue = new SocketClient.GMX.V1303.ReIssueRequestType();
			reissue.NumericDocIdentifier = request.NumericDocIdentifier;
			reissue.TotalGrossAmount = request.TotalGrossAmount;
			reissue.ShopInfo = new SocketClient.GMX.V1303.ClientIdentificationType();
			reissue.ShopInfo.Item = BuildShopInfo(request.ShopI.ShopID, request.ShopI.DeskID);
			reissue.ShopInfo.ShopCountryCode = request.ShopI.ShopCountryCode.ToString();
			result.Message.Item = reissue;
			return result;
		}

		private SocketClient.GMX.V1303.GRIPSMXRequestType BuildVoidCheque(IVoidRequest request)
		{
			// The operation in the header and the element named by ItemElementName both mark this
			// as a void request.
			var result = BuildRequestMessage(SocketClient.GMX.V1303.OperationType.VoidCheque);
			result.Message.ItemElementName = SocketClient.GMX.V1303.ItemChoiceType1.VoidTFSFormReq;
			var voidRequest = new SocketClient.GMX.V1303.VoidRequestType();
			voidRequest.NumericDocIdentifier = request.NumericDocIdentifier;
			voidRequest.TotalGrossAmount = request.TotalGrossAmount;
			voidRequest.ShopInfo = new SocketClient.GMX.V1303.ClientIdentificationType();
			voidRequest.ShopInfo.ShopCountryCode = request.ShopI.ShopCountryCode.ToString(); ;
			var shopInfo = new SocketClient.GMX.V1303.ClientShopIdentificationType();
			shopInfo.ShopID = request.ShopI.ShopID;
			// XmlSerializer writes ShopID and DeskID only when their Specified flags are true;
			// without these lines both values would be left out of the XML.
			shopInfo.ShopIDSpecified = true;
			shopInfo.DeskID = request.ShopI.DeskID;
			shopInfo.DeskIDSpecified = true;
			voidRequest.ShopInfo.Item = shopInfo;			
			result.Message.Item = voidRequest;
			return result;
		}

		/// <summary>
		/// Builds the confirm request from the shop country, shop and desk in
		/// request.ShopInformationI, with ConfirmTFSFormReq as the choice element name.
		/// </summary>
		private SocketClient.GMX.V1303.GRIPSMXRequestType BuildConfirmCheque(IConfirmationRequest request)
		{
			var result = BuildRequestMessage(SocketClient.GMX.V1303.OperationType.ConfirmCheque);
			result.Message.ItemElementName = SocketClient.GMX.V1303.ItemChoiceType1.ConfirmTFSFormReq;

			var confirmationReq = new SocketClient.GMX.V1303.ConfirmationRequestType();
			confirmationReq.NumericDocIdentifier = request.NumericDocIdentifier;

			var clientIdentity = new SocketClient.GMX.V1303.ClientIdentificationType();
			clientIdentity.ShopCountryCode = request.ShopInformationI.ShopCountryCode.ToString();

			var shopInfo = new SocketClient.GMX.V1303.ClientShopIdentificationType();
			shopInfo.ShopID = request.ShopInformationI.ShopID;
			// As in BuildVoidCheque, the Specified flags make the serializer emit ShopID and
			// DeskID.
			shopInfo.ShopIDSpecified = true;
			shopInfo.DeskID = request.ShopInformationI.DeskID;
			shopInfo.DeskIDSpecified = true;

			clientIdentity.Item = shopInfo;

			confirmationReq.ShopInfo = clientIdentity;

			result.Message.Item = confirmationReq;

			return result;
		}

		#endregion

	}
}
