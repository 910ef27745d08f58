using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

// Objects of the legacy 12.x message family (<GripsMXRequest> without namespace), as the clients
// build and read them.
namespace TalviTia.GripsNow.SocketClient.Domain
{
    /// <summary>
    /// Items holds the header at index 0 and the message at index 1.
    /// </summary>
    [Serializable]
    [XmlRoot("GripsMXRequest")]
    public class GripsMXRequest
    {
        [XmlElement("Header", typeof(GripsMXRequestHeader))]
        [XmlElement("Message", typeof(GripsMXRequestMessage))]
        public object[] Items { get; set; }
    }

    [Serializable]
    public class GripsMXRequestHeader
    {
        public string Operation { get; set; }
        public DateTime TransmissionDate { get; set; }
        public bool ContainsDetailedAmounts { get; set; }
        public GripsMXRequestHeaderSender Sender { get; set; }
    }

    [Serializable]
    public class GripsMXRequestHeaderSender
    {
        public string SenderID { get; set; }
        public string Version { get; set; }
        [XmlArrayItem("parameter")]
        public SenderSpecificDataArrayParameter[] SenderSpecificData { get; set; }
    }

    [Serializable]
    public class SenderSpecificDataArrayParameter
    {
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string value { get; set; }
    }

    /// <summary>
    /// Empty until the request object is loaded into it.
    /// </summary>
    [Serializable]
    public class GripsMXRequestMessage
    {
    }

    [Serializable]
    public class RenderedCheque
    {
        public string mimetype { get; set; }
        public RenderedChequeBinaryData BinaryData { get; set; }
        public string NumericDocIdentifier { get; set; }
        public decimal TotalGrossAmount { get; set; }
        public decimal TotalRefundAmount { get; set; }
        public long TransactionId { get; set; }
    }

    [Serializable]
    public class RenderedChequeBinaryData
    {
        [XmlAttribute]
        public string compression { get; set; }
        [XmlAttribute]
        public string encoding { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// A plain Amounts copy of any IAmounts, so the serializer knows the runtime type.
    /// </summary>
    [Serializable]
    public class BasicAmount : Amounts
    {
        public BasicAmount()
        {
        }

        public BasicAmount(IAmounts amounts)
        {
            GrossAmount = amounts.GrossAmount;
            NetAmount = amounts.NetAmount;
            Quantity = amounts.Quantity;
            ReceiptDate = amounts.ReceiptDate;
            ReceiptNumber = amounts.ReceiptNumber;
            VATAmount = amounts.VATAmount;
            VATRate = amounts.VATRate;
            Refundable = amounts.Refundable;
        }
    }

    [Serializable]
    public class TredRequest
    {
        public int ShopCountryIsoCode { get; set; }
    }
}
