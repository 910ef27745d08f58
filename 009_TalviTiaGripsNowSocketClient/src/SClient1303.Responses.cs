/*
 * Parses GripsMX XML responses into typed objects and implements two IGripsNow calls on top of the
 * socket connection. Each of the three parsers loads the reply, looks for GripsMXResponse/Message
 * and, if there is no Error child, hands a rebuilt XML string to SerializerHelper.Deserialize. If
 * there is an Error child, it throws an ApplicationException carrying the server's text. The
 * parsers differ only in how that string is rebuilt: inside a synthetic root, the Message's
 * children alone, or the whole Message element. BuildRequestMessage fills in the header and sender
 * credentials, and callers then fill in the message body.
 */
using System;
using System.Xml;
using System.Net.Sockets;
using TalviTia.GripsNow.SocketClient.Utils;
using System.Reflection;
using TalviTia.GripsNow.SocketClient.GMX.V1303;

namespace TalviTia.GripsNow.SocketClient
{
    public partial class SClient1303 : TalviTia.GripsNow.Interfaces.IGripsNow
    {
        /// <summary>
        /// Used for the blocked-countries reply, where the Message children need a common root
        /// element, so they are wrapped in BlockedCountryResponse before deserializing into the
        /// given type. Returns null when the reply has no Message element.
        /// </summary>
        object GetResponseObjectForBlockedCountries(string responseMessage, Type type)
        {
            try
            {
                object resultObject = null;

                XmlDocument xmlDoc = new XmlDocument();
                // With a null resolver, the document does not fetch external DTDs or entities that
                // the response text refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(responseMessage);

                XmlNode node = xmlDoc.SelectSingleNode("GripsMXResponse/Message");
                if ((!object.Equals(node, null)))
                {
                    XmlNode errorNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error");
                    
                    if ((object.Equals(errorNode, null)))
                    {
                        // The children of Message, without the Message tag itself, become the
                        // content of a single BlockedCountryResponse root, and the target type
                        // must map to that root name.
                        var convertXmlStringForBlockedCountryResponse = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + "<BlockedCountryResponse>" + node.InnerXml + "</BlockedCountryResponse>";
                       
                        resultObject = SerializerHelper.Deserialize(convertXmlStringForBlockedCountryResponse, type);
                    }
                    else
                    {
                        string exceptionMsg;
                        XmlNode errorCodeNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
                        XmlNode errorMsgNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
                        // The exception text is the server's ErrorMessage; the error code is read
                        // but not put into the message. Without an ErrorCode element, a generic
                        // text naming the target type is used.
                        if ((!object.Equals(errorCodeNode, null)))
                        {
                            string errCode = errorCodeNode.InnerText;
                            string errMsg = errorMsgNode.InnerText;

                            exceptionMsg = errMsg;
                        }
                        else
                        {
                            exceptionMsg = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
                        }

                        throw new ApplicationException(exceptionMsg);;
                    }

                }
                return resultObject;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// General parser. When the reply has no Error child, the inner XML of Message is
        /// deserialized with that first child element as the document root. Returns null when
        /// Message is missing or empty.
        /// </summary>
        object GetResponseObject(string responseMessage, Type type)
        {
            try
            {
                object resultObject = null;

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(responseMessage);

                XmlNode node = xmlDoc.SelectSingleNode("GripsMXResponse/Message");
                if ((!object.Equals(node, null)))
                {
                    XmlNode errorNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error");

                    // It seems the 13.05 response is different from previous releases.
                    // The 13.05 response is missing element ErrorMessage element.
                    //
                    // <Message>
                    //     <Error>
                    //          <ErrorCode>1</ErrorCode>
                    //          <Message>Customer card already exists at customer card range</Message>
                    //     </Error>
                    //
                    XmlNode errorMessageNode;
                    // The reply must contain GripsMXResponse/Header/Operation. The name is
                    // lowercased before comparing, so "GetDeskConfiguration" in any case picks the
                    // alternate error-text path.
                    string operationType = xmlDoc.SelectSingleNode("GripsMXResponse/Header/Operation").InnerText.ToLower();
                    if(operationType.Equals("getdeskconfiguration"))
                    {
                        errorMessageNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error/Message");
                    }
                    else
                    {
                        errorMessageNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
                    }
                    
                    var nodeString = string.Empty;
                    if ((object.Equals(errorNode, null)))
                    {
                        var convertXmlStringForCalculateRefund = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                        // A Message with no content yields null rather than a deserialization
                        // failure.
                        if (string.IsNullOrEmpty(node.InnerXml))
                        {
                            resultObject = null;
                        }
                        else
                        {
                            // Only an XML declaration is prepended, so the Message's inner XML
                            // must form a single root element that matches the target type.
                            nodeString = convertXmlStringForCalculateRefund + node.InnerXml;
                            resultObject = SerializerHelper.Deserialize(nodeString, type);
                        }
                    }
                    else
                    {
                        string exceptionMsg;
                        XmlNode errorCodeNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
                        // The error text comes from whichever node the operation check chose
                        // above.
                        if ((!object.Equals(errorCodeNode, null)))
                        {
                            string errCode = errorCodeNode.InnerText;
                            string errMsg = errorMessageNode.InnerText;

                            exceptionMsg = errMsg;
                        }
                        else
                        {
                            exceptionMsg = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
                        }

                        throw new ApplicationException(exceptionMsg); ;
                    }

                }
                return resultObject;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Same flow as GetResponseObject, except that the whole Message element, tag included, is
        /// deserialized. The target type must therefore map to the Message element as its root.
        /// </summary>
        object GetGripsMXResponseObject(string responseMessage, Type type)
        {
            try
            {
                object resultObject = null;

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(responseMessage);

                XmlNode node = xmlDoc.SelectSingleNode("GripsMXResponse/Message");
                if ((!object.Equals(node, null)))
                {
                    XmlNode errorNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error");
                    XmlNode errorMessageNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorMessage");
                    var nodeString = string.Empty;
                    if ((object.Equals(errorNode, null)))
                    {
                        var convertXmlStringForCalculateRefund = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                        if (string.IsNullOrEmpty(node.OuterXml))
                        {
                            resultObject = null;
                        }
                        else
                        {
                            // OuterXml keeps the Message tag, which is what separates this parser
                            // from GetResponseObject.
                            nodeString = convertXmlStringForCalculateRefund + node.OuterXml;
                            resultObject = SerializerHelper.Deserialize(nodeString, type);
                        }
                    }
                    else
                    {
                        string exceptionMsg;
                        XmlNode errorCodeNode = xmlDoc.SelectSingleNode("GripsMXResponse/Message/Error/ErrorCode");
                        // Only ErrorMessage is consulted here, with no special case for desk
                        // configuration.
                        if ((!object.Equals(errorCodeNode, null)))
                        {
                            string errCode = errorCodeNode.InnerText;
                            string errMsg = errorMessageNode.InnerText;

                            exceptionMsg =  errMsg;
                        }
                        else
                        {
                            exceptionMsg = string.Format("Error in SClient.GetResponseObject for the type: {0}", type.Name);
                        }

                        throw new ApplicationException(exceptionMsg);;
                    }
                   
                }
                return resultObject;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        #region IGripsNow interface members

        /// <summary>
        /// Builds the request document through connectSocket, sends it under this method's name,
        /// and parses the reply with GetResponseObject into TouristCountryEligibilityResult. Server
        /// errors surface as ApplicationException.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.Data.ITouristCountryEligibilityResult IsTouristCountryEligible(TalviTia.GripsNow.Interfaces.Data.ITouristCountryEligibilityRequest request)
        {
            currentMethod = "IsTouristCountryEligible";

            try
            {
                // The name read by reflection is stored in the shared currentMethod field, which
                // serves both as the header operation and as the argument to SendMessage.
                currentMethod = MethodBase.GetCurrentMethod().Name;

                XmlDocument Doc = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                // Takes the header document produced by SetXmlHeader, so the header must be built
                // first.
                XmlDocument docWithMessageElement = connectSocket.LoadCoordinatorObjects(request, Doc);

                Object result = GetResponseObject(connectSocket.SendMessage(this.currentMethod), typeof(TalviTia.GripsNow.Interfaces.TouristCountryEligibilityResult));
                return ((TalviTia.GripsNow.Interfaces.Data.ITouristCountryEligibilityResult)result);
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Builds a typed ConfirmCheque request, serializes it onto connectSocket, sends it and
        /// parses the typed reply. Returns null unless the reply's Message item is a
        /// ConfirmChequeResponseType.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.Data.IConfirmationResponse ConfirmCheque(TalviTia.GripsNow.Interfaces.Data.IConfirmationRequest request)
        {
            currentMethod = "ConfirmCheque";
			TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType gmxrequest = BuildConfirmCheque(request);
			// The operation is set explicitly after building, so the header always says
			// ConfirmCheque whatever BuildConfirmCheque put there.
			gmxrequest.Header.Operation = TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.ConfirmCheque;

            try {
				// RequestString has to be assigned before SendMessage, which sends whatever string
				// connectSocket currently holds.
				connectSocket.RequestString = GetRequestString(gmxrequest);
                string xmlResponseForConfirmCheque = connectSocket.SendMessage(this.currentMethod);
                var response = ParseResponse(xmlResponseForConfirmCheque);

                // Each link of the chain is checked, so a reply without a message, or without an
                // item, gives null instead of an exception.
                if(response != null && response.Message != null && response.Message.Item != null)
                {
					if(response.Message.Item is TalviTia.GripsNow.SocketClient.GMX.V1303.ConfirmChequeResponseType)
					{
						TalviTia.GripsNow.SocketClient.GMX.V1303.ConfirmChequeResponseType confirmChequeResponse = response.Message.Item as TalviTia.GripsNow.SocketClient.GMX.V1303.ConfirmChequeResponseType;
						TalviTia.GripsNow.Interfaces.Data.IConfirmationResponse output = new TalviTia.GripsNow.Interfaces.ConfirmationResponse();
						// Only the document identifier and the confirmation time are copied into
						// the interface object; ConfirmationDateTime becomes ConfirmationTime.
						output.NumericDocIdentifier = confirmChequeResponse.NumericDocIdentifier;
						output.ConfirmationTime = confirmChequeResponse.ConfirmationDateTime;
						return output;
					}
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

        /// <summary>
        /// Creates the request skeleton shared by typed calls: a header with the operation, the
        /// local send time, the sender ID, the version and the credentials, plus an empty message
        /// that the caller fills.
        /// </summary>
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType op)
        {
			TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType request = new TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType();

			request.Header = new TalviTia.GripsNow.SocketClient.GMX.V1303.HeaderRequestType();
            request.Header.Operation = op;
            // DateTime.Now is local time, not UTC.
            request.Header.TransmissionDate = System.DateTime.Now;

            request.Header.Sender = new TalviTia.GripsNow.SocketClient.GMX.V1303.HeaderRequestTypeSender();
            request.Header.Sender.SenderID = senderID;
            request.Header.Sender.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            request.Header.Sender.SenderSpecificData = new TalviTia.GripsNow.SocketClient.GMX.V1303.SpecificDataListType();
			// Sized for exactly two name/value parameters, UserName and Password, which are set at
			// indexes 0 and 1.
			request.Header.Sender.SenderSpecificData.parameter = new TalviTia.GripsNow.SocketClient.GMX.V1303.SpecificDataListTypeParameter[2];
			
            request.Header.Sender.SenderSpecificData.parameter[0] = new TalviTia.GripsNow.SocketClient.GMX.V1303.SpecificDataListTypeParameter();
            request.Header.Sender.SenderSpecificData.parameter[0].name = "UserName";
            request.Header.Sender.SenderSpecificData.parameter[0].value = coordinatorUsername;

			request.Header.Sender.SenderSpecificData.parameter[1] = new TalviTia.GripsNow.SocketClient.GMX.V1303.SpecificDataListTypeParameter();
			request.Header.Sender.SenderSpecificData.parameter[1].name = "Password";
            request.Header.Sender.SenderSpecificData.parameter[1].value = coordinatorPassword;

			// The message is left empty, and the caller must set its item before serializing.
			request.Message = new TalviTia.GripsNow.SocketClient.GMX.V1303.RequestMessageType();

            return request;
        }
    }
}
