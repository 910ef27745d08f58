/*
 * Holds one card number range with its vendor, sub-type, check-digit algorithm, handling
 * restriction, payment-target and token settings. The constructor copies its arguments into the
 * public fields one to one. Serializable allows instances to be stored or copied with .NET
 * serialisation.
 */
using System;

namespace CyroNia.common.card
{
	/// <summary>
	/// One card number range of one length, converted from the card definition XML.
	/// </summary>
	[Serializable]
	public class CardNumberRange
	{
		/// <summary>
		/// The constructor stores both bounds without checking that low is at most high.
		/// </summary>
		public long low;
		public long high;
		/// <summary>
		/// Not set by the constructor, so it stays 0 until assigned separately.
		/// </summary>
		public int toLength;
		public IsoCard.Vendor vendor;
		public IsoCard.VendorSubType subtype;
		public IsoCard.CheckDigitAlgorithm checkDigitAlgorithm;
		public IsoCard.HandlingRestriction handlingRestriction;
		public bool paymentTarget;
		public bool itrsPaymentTarget;
		public bool token;
		/// <summary>
		/// The country lists are stored as given, without splitting or validation.
		/// </summary>
		public string tokenInludedCountries;
		public string tokenExcludedCountries;
		public string paymentTargetInludedCountries;
		public string paymentTargetExcludedcountries;

		public CardNumberRange(long low, long high, IsoCard.Vendor vendor, IsoCard.VendorSubType subtype,
			IsoCard.CheckDigitAlgorithm checkDigitAlgorithm, IsoCard.HandlingRestriction handlingRestriction,
			bool paymentTarget, bool itrsPaymentTarget, bool token, string tokenInludedCountries,
			string tokenExcludedCountries, string paymentTargetInludedCountries, string paymentTargetExcludedcountries)
		{
			this.low = low;
			this.high = high;
			this.vendor = vendor;
			this.subtype = subtype;
			this.checkDigitAlgorithm = checkDigitAlgorithm;
			this.handlingRestriction = handlingRestriction;
			this.paymentTarget = paymentTarget;
			this.itrsPaymentTarget = itrsPaymentTarget;
			this.token = token;
			this.tokenInludedCountries = tokenInludedCountries;
			this.tokenExcludedCountries = tokenExcludedCountries;
			this.paymentTargetInludedCountries = paymentTargetInludedCountries;
			this.paymentTargetExcludedcountries = paymentTargetExcludedcountries;
		}
	}
}
