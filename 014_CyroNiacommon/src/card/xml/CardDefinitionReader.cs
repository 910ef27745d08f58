/*
 * Turns card definitions read through an IXmlReader into CardNumberRange entries and answers
 * lookups on them. Each vendor card range yields one entry per listed length, with numeric low and
 * high bounds and vendor settings that range settings may override. A lazily created shared
 * instance holds this list in build order: findRange and findRangeForMask scan it, getRangeList
 * hands out sorted copies, and getRangeListCompressed folds entries per eight-digit prefix. The
 * country overload deep-clones the folded list and resolves the payment-target and token flags for
 * one country.
 */
using System;
using System.Collections.Generic;
using CyroNia.common.util.xml;
using System.Runtime.Serialization;
using System.IO;
using CyroNia.common.util;



namespace CyroNia.common.card.xml
{
	public class CardDefinitionReader
	{
		/// <summary>
		/// Shared instance, created on the first getCardDefinitionReader call and used by the
		/// static lookups.
		/// </summary>
		private static CardDefinitionReader instanceCardDefinitionReader;

		private IXmlReader<CardDefinition> xmlReader;

		/// <summary>
		/// Ranges in build order (vendor, then card range, then length token); findRange returns
		/// the first match in this order.
		/// </summary>
		private List<CardNumberRange> rangeList;

		internal CardDefinitionReader() : this(new XmlReader<CardDefinition>())
		{
			CardDefinition cardDef = xmlReader.Read();
			rangeList = convertXmlDefinition(cardDef);
		}

		/// <summary>
		/// Reads the definition once at construction, so rangeList stays fixed for the life of the
		/// object; any read or conversion failure propagates out of the constructor.
		/// </summary>
		internal CardDefinitionReader(IXmlReader<CardDefinition> _xmlReader)
		{
			xmlReader = _xmlReader;
			CardDefinition cardDef = xmlReader.Read();
			rangeList = convertXmlDefinition(cardDef);
		}

		/// <summary>
		/// Parses the value's text as a member name of ToType; an unknown name makes Enum.Parse
		/// throw, which fails the whole conversion.
		/// </summary>
		private static ToType convertEnum<ToType>(object name)
		{
			return (ToType)Enum.Parse(typeof(ToType), name.ToString());
		}
		

		private List<CardNumberRange> convertXmlDefinition(CardDefinition cardDef)
		{
			List<CardNumberRange> rangeList = new List<CardNumberRange>();

			foreach (Vendor vendor in cardDef.vendor)
			{
				foreach (CardRange cardRange in vendor.cardRange)
				{
					// The length attribute is a comma list, so one card range becomes several
					// entries; for example "16,19" yields one entry of 16 digits and one of 19.
					String[] tokenLengths = cardRange.length.Split(',');
					foreach (String length in tokenLengths)
					{

						int tokenLength = Convert.ToInt16(length);

						// Pads the prefix with zeros to the full length: prefix 51 with length 16
						// gives low 5100000000000000.
						String strLow = cardRange.prefix + new string('0', tokenLength - cardRange.prefix.ToString().Length);
						// Without prefixTo the range covers a single prefix; the prefix is written
						// into the XML object itself.
						if (!cardRange.prefixToSpecified)
						{
							cardRange.prefixTo = cardRange.prefix;
						}
						// Pads with nines: prefixTo 55 at length 16 gives high 5599999999999999,
						// so the entry spans every 16-digit number starting with 51 through 55.
						String strHigh = cardRange.prefixTo + new string('9', tokenLength - cardRange.prefixTo.ToString().Length);

						Int64 low = Convert.ToInt64(strLow);
						Int64 high = Convert.ToInt64(strHigh);

						bool paymentTarget = true;
						string paymentTargetInludedCountries = string.Empty;
						string paymentTargetExcludedcountries = string.Empty;

						// Vendor-level payment settings come first; without them the entry
						// defaults to usable with no country lists. When several entries share the
						// same isAllowed value, the last one wins.
						if (vendor.gbPaymentTarget != null)
						{
							paymentTarget = vendor.gbPaymentTarget.canBeUsedAsPaymentTarget;
							if (paymentTarget)
							{
								if (vendor.gbPaymentTarget.countrySpecificSettings != null)
								{
									foreach (SupportedCountries countries in vendor.gbPaymentTarget.countrySpecificSettings)
									{
										if (countries.isAllowed)
										{
											paymentTargetInludedCountries = countries.Value;
										}
										else
										{
											paymentTargetExcludedcountries = countries.Value;
										}
									}
								}
							}
						}


						bool paymentTargetITRS = vendor.itrsPaymentTarget;
						// Range-level settings replace the vendor's flag, but the vendor's country
						// lists stay unless the range lists its own.
						if (cardRange.gbPaymentTarget != null)
						{
							paymentTarget = cardRange.gbPaymentTarget.canBeUsedAsPaymentTarget;
							if (paymentTarget)
							{
								if (cardRange.gbPaymentTarget.countrySpecificSettings != null)
								{
									foreach (SupportedCountries countries in cardRange.gbPaymentTarget.countrySpecificSettings)
									{
										if (countries.isAllowed)
										{
											paymentTargetInludedCountries = countries.Value;
										}
										else
										{
											paymentTargetExcludedcountries = countries.Value;
										}
									}
								}
							}
						}

						IsoCard.Vendor cardVendor = convertEnum<IsoCard.Vendor>(vendor.name);
						IsoCard.VendorSubType cardVendorSubType = convertEnum<IsoCard.VendorSubType>(vendor.subType);
						// Subtype and check digit likewise take the range value when specified,
						// otherwise the vendor's.
						if (cardRange.subTypeSpecified)
						{
							cardVendorSubType = convertEnum<IsoCard.VendorSubType>(cardRange.subType);
						}

						IsoCard.HandlingRestriction handlingRestriction = convertEnum<IsoCard.HandlingRestriction>(vendor.handlingRestriction);

						IsoCard.CheckDigitAlgorithm checkDigit = convertEnum<IsoCard.CheckDigitAlgorithm>(vendor.checkDigit);

						if (cardRange.checkDigitSpecified)
						{
							checkDigit = convertEnum<IsoCard.CheckDigitAlgorithm>(cardRange.checkDigit);
						}

						// Token settings are read only at vendor level and default to allowed with
						// no country lists.
						bool token = true;
						string tokenInludedCountries = string.Empty;
						string tokenExcludedCountries = string.Empty;

						if (vendor.token != null)
						{
							token = vendor.token.canBeUsedAsToken;
							if (token)
							{
								SupportedCountries[] countries = vendor.token.countrySpecificSettings;
								if (countries != null)
								{
									foreach (SupportedCountries country in countries)
									{
										if (country.isAllowed)
										{
											tokenInludedCountries = country.Value;
										}
										else
										{
											tokenExcludedCountries = country.Value;
										}
									}
								}
							}
						}

						CardNumberRange cardNumberRange = new CardNumberRange(
							low,
							high,
							cardVendor,
							cardVendorSubType,
							checkDigit,
							handlingRestriction,
							paymentTarget,
                            paymentTargetITRS,
							token,
							tokenInludedCountries,
							tokenExcludedCountries,
							paymentTargetInludedCountries,
							paymentTargetExcludedcountries);

						rangeList.Add(cardNumberRange);
					}
				}
			}
			return rangeList;
		}

		/// <summary>
		/// Creates the shared reader on first use, which reads and converts the definitions at that
		/// moment.
		/// </summary>
		public static CardDefinitionReader getCardDefinitionReader()
		{
			if (instanceCardDefinitionReader == null)
			{
				instanceCardDefinitionReader = new CardDefinitionReader();
			}
			return instanceCardDefinitionReader;
		}

		public List<CardNumberRange> getRangeList()
		{
			return getRangeList(SortOrder.RANGE);
		}

		/// <summary>
		/// Sorts a new list, so the stored order that findRange relies on stays unchanged; the
		/// range objects themselves are shared with the stored list. List.Sort is not stable, so
		/// entries that compare equal may come back in any order.
		/// </summary>
		public List<CardNumberRange> getRangeList(SortOrder sortOrder)
		{
			List<CardNumberRange> returnRangeList = new List<CardNumberRange>(rangeList);
			returnRangeList.Sort(new RangeComparer(sortOrder));
			return returnRangeList;
		}

		/// <summary>
		/// Folds entries that share their first eight digits and have consecutive lengths into the
		/// shortest one, whose toLength becomes the longest length in the run. For prefix 45000000
		/// with lengths 16, 17, 18 and 19, one entry stays with toLength 19; with lengths 16 and
		/// 19, both stay, with toLength 16 and 19.
		/// </summary>
		public List<CardNumberRange> getRangeListCompressed()
		{
			List<CardNumberRange> sortedList = getRangeList(SortOrder.PREFIX);
			List<CardNumberRange> compressedList = new List<CardNumberRange>();
			CardNumberRange lastRange = null;
			int tokenLength = 0;

			foreach (CardNumberRange currentRange in sortedList)
			{
				// The first entry is compared with itself below, which starts the run and moves
				// tokenLength to the next expected length.
				if (lastRange == null)
				{
					lastRange = currentRange;
					tokenLength = currentRange.low.ToString().Length;
				}

				// tokenLength holds the length the next entry needs to extend the current run;
				// each low value must have at least eight digits for Substring.
				if (lastRange.low.ToString().Substring(0, 8) == currentRange.low.ToString().Substring(0, 8))
				{
					if (tokenLength == currentRange.low.ToString().Length)
					{
						tokenLength++;
						continue;
					}
				}
				compressedList.Add(lastRange);
				// This sets toLength on the range object shared with the stored list, not on a
				// copy.
				lastRange.toLength = tokenLength - 1;
				lastRange = currentRange;
				tokenLength = currentRange.low.ToString().Length + 1;
			}

			compressedList.Add(lastRange);
			lastRange.toLength = tokenLength - 1;

			return compressedList;
		}



		/// <summary>
		/// Round-trips through DataContractSerializer to get copies that the country overload can
		/// change without touching the shared ranges.
		/// </summary>
		private static T DeepClone<T>(T obj)
		{
			using (var ms = new MemoryStream())
			{
				var serializer = new DataContractSerializer(typeof(T));
				serializer.WriteObject(ms, obj);
				ms.Position = 0;

				return (T)serializer.ReadObject(ms);
			}
		}

		/// <summary>
		/// Returns null when countryCode is null or unknown to Iso3166; otherwise works on cloned
		/// entries and replaces their flags with values for that country.
		/// </summary>
		public List<CardNumberRange> getRangeListCompressed(short? countryCode)
		{

			if (countryCode.HasValue)
			{

				CyroNia.common.util.Iso3166.CountryProperties CountryProperties = CyroNia.common.util.Iso3166.getProperties(countryCode);
				if (CountryProperties != null)
				{

					// Replaces the given value with the resolved code that the list comparisons
					// below use.
					countryCode = CountryProperties.Code;

					List<CardNumberRange> cardNumberRangeList = new List<CardNumberRange>(DeepClone<List<CardNumberRange>>(getRangeListCompressed()));

					foreach (CardNumberRange cardNumberRange in cardNumberRangeList)
					{
						bool newPaymentTarget = false;
						// A disabled general flag always applies; otherwise an included-country
						// list takes precedence, the excluded list is used only when no included
						// list exists, and with neither the general flag applies.
						if (!cardNumberRange.paymentTarget || (string.IsNullOrEmpty(cardNumberRange.paymentTargetInludedCountries) && string.IsNullOrEmpty(cardNumberRange.paymentTargetExcludedcountries)))
						{
							newPaymentTarget = cardNumberRange.paymentTarget;
						}
						else if (!string.IsNullOrEmpty(cardNumberRange.paymentTargetInludedCountries))
						{
							newPaymentTarget = IsCountryCodeExists(cardNumberRange.paymentTargetInludedCountries, (short)countryCode);
						}
						else if (!string.IsNullOrEmpty(cardNumberRange.paymentTargetExcludedcountries))
						{
							newPaymentTarget = !(IsCountryCodeExists(cardNumberRange.paymentTargetExcludedcountries, (short)countryCode));
						}

						// Token follows a similar order: with no lists the flag stays, an included
						// list wins, and otherwise the excluded list applies; excluded "100,200"
						// with country 200 gives false.
						bool newToken = false;
						if (string.IsNullOrEmpty(cardNumberRange.tokenInludedCountries) && string.IsNullOrEmpty(cardNumberRange.tokenExcludedCountries))
						{
							newToken = cardNumberRange.token;
						}
						else if (!string.IsNullOrEmpty(cardNumberRange.tokenInludedCountries))
						{
							newToken = IsCountryCodeExists(cardNumberRange.tokenInludedCountries, (short)countryCode);
						}
						else if (!string.IsNullOrEmpty(cardNumberRange.tokenExcludedCountries))
						{
							newToken = !(IsCountryCodeExists(cardNumberRange.tokenExcludedCountries, (short)countryCode));
						}

						cardNumberRange.paymentTarget = newPaymentTarget;
						cardNumberRange.token = newToken;
					}
					return cardNumberRangeList;

				}
			}

			return null;
		}

		/// <summary>
		/// Matches the code's decimal text exactly against each comma-separated entry, so " 200" in
		/// "100, 200" does not match 200.
		/// </summary>
		private bool IsCountryCodeExists(string countryCodes, short countryCode)
		{
			string[] strCountryCode = countryCodes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			return Array.Exists(strCountryCode, s => s.Equals(countryCode.ToString()));
		}

		/// <summary>
		/// Scans every range linearly with inclusive bounds and returns the first hit in build
		/// order; null input or no hit gives null.
		/// </summary>
		internal static CardNumberRange findRange(Int64? cardNumber)
		{

			if (cardNumber == null)
			{
				return null;
			}

			CardDefinitionReader cardDefinitionReader = getCardDefinitionReader();

			foreach (CardNumberRange cardNumberRange in cardDefinitionReader.rangeList)
			{

				if (cardNumberRange.low <= cardNumber && cardNumber <= cardNumberRange.high)
				{
					return cardNumberRange;
				}
			}

			return null;
		}

		/// <summary>
		/// Replaces each * with 0, so "4111********1111" looks up 4111000000001111; null, non-digit
		/// or overflowing input returns null.
		/// </summary>
		internal static CardNumberRange findRangeForMask(string maskedCardNumber)
		{
			try
			{
				Int64 rangeNumber = Convert.ToInt64(maskedCardNumber.Replace("*", "0"));
				return findRange(rangeNumber);
			}
			catch (Exception)
			{
				return null;
			}
		}


		/// <summary>
		/// Compares ranges by the key chosen in SortOrder, for use with List.Sort.
		/// </summary>
		internal class RangeComparer : IComparer<CardNumberRange>
		{
			private SortOrder sortOrder;

			public RangeComparer(SortOrder sortOrder)
			{
				this.sortOrder = sortOrder;
			}

			public int Compare(CardNumberRange range1, CardNumberRange range2)
			{
				switch (sortOrder)
				{
					// Orders by vendor enum value alone; ranges with the same vendor compare
					// equal.
					case SortOrder.VENDOR:
						if (range1.vendor == range2.vendor)
						{
							return 0;
						}
						if (range1.vendor != range2.vendor)
						{
							if (range1.vendor <= range2.vendor)
							{
								return -1;
							}
							return 1;
						}
						if (range1.low <= range2.low)
						{
							return -1;
						}
						return 1;

					// Orders by subtype enum value alone; ranges with the same subtype compare
					// equal.
					case SortOrder.VENDORSUPTYPE:
						if (range1.subtype == range2.subtype)
						{
							return 0;
						}
						if (range1.subtype != range2.subtype)
						{
							if (range1.subtype <= range2.subtype)
							{
								return -1;
							}
							return 1;
						}
						if (range1.low <= range2.low)
						{
							return -1;
						}
						return 1;
					
					case SortOrder.RANGE:
						// Ranges are ordered by their low value; equal low values compare as 0.
						return range1.low.CompareTo(range2.low);

					// Compares the first eight digits as text, then digit count: 4000000000000
					// sorts before 4000000000000000 because both start with 40000000.
					case SortOrder.PREFIX:
						String prefix1 = range1.low.ToString().Substring(0, 8);
						String prefix2 = range2.low.ToString().Substring(0, 8);
						if (prefix1.Equals(prefix2))
						{
							return range1.low.ToString().Length.CompareTo(range2.low.ToString().Length);
						}
						return prefix1.CompareTo(prefix2);
				}
				// Any other enum value makes all entries compare equal.
				return 0;
			}

		}

		/// <summary>
		/// Sort key for RangeComparer; getRangeList without arguments uses RANGE.
		/// </summary>
		public enum SortOrder
		{
			RANGE,
			VENDOR,
			VENDORSUPTYPE,
			PREFIX
		}

	}
}
