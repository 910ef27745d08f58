using System.Xml.Serialization;

namespace CyroNia.common.card.xml
{
	/// <summary>
	/// Root of the card range definition (CardDefinition.xml). The enum-valued attributes hold the
	/// member names of IsoCard.Vendor, VendorSubType, HandlingRestriction and CheckDigitAlgorithm.
	/// </summary>
	[XmlRoot("cardDefinition")]
	public class CardDefinition
	{
		[XmlElement("vendor")]
		public Vendor[] vendor;
	}

	public class Vendor
	{
		[XmlAttribute]
		public string name;

		[XmlAttribute]
		public string subType;

		[XmlAttribute]
		public string handlingRestriction;

		[XmlAttribute]
		public string checkDigit;

		[XmlAttribute]
		public bool itrsPaymentTarget;

		public PaymentTarget gbPaymentTarget;

		public TokenSetting token;

		[XmlElement("cardRange")]
		public CardRange[] cardRange;
	}

	public class CardRange
	{
		/// <summary>One length ("16") or a comma-separated list ("13,16,19").</summary>
		[XmlAttribute]
		public string length;

		[XmlAttribute]
		public long prefix;

		[XmlAttribute]
		public long prefixTo;

		[XmlIgnore]
		public bool prefixToSpecified;

		[XmlAttribute]
		public string subType;

		[XmlIgnore]
		public bool subTypeSpecified;

		[XmlAttribute]
		public string checkDigit;

		[XmlIgnore]
		public bool checkDigitSpecified;

		public PaymentTarget gbPaymentTarget;
	}

	public class PaymentTarget
	{
		[XmlAttribute]
		public bool canBeUsedAsPaymentTarget;

		[XmlElement("countrySpecificSettings")]
		public SupportedCountries[] countrySpecificSettings;
	}

	public class TokenSetting
	{
		[XmlAttribute]
		public bool canBeUsedAsToken;

		[XmlElement("countrySpecificSettings")]
		public SupportedCountries[] countrySpecificSettings;
	}

	/// <summary>Comma-separated numeric country codes that are allowed or excluded.</summary>
	public class SupportedCountries
	{
		[XmlAttribute]
		public bool isAllowed;

		[XmlText]
		public string Value;
	}
}
