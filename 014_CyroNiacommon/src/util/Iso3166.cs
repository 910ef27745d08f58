/*
 * Loads the country definition once, in the static constructor, and indexes each entry in three
 * dictionaries: by numeric ISO code, by MNA code, and by alpha-2 and alpha-3 strings together. An
 * entry without an MNA code is indexed there under its ISO code instead. One CountryProperties
 * object per entry is shared by all three dictionaries. It answers questions about the entry and
 * defers to a parent entry when the entry is inactive or lacks its own value. Static lookups
 * return null or throw for unknown codes, and getList returns active entries from one numeric
 * dictionary in a chosen order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
    public class Iso3166
    {
		/// <summary>
		/// Keyed by MNA code, or by ISO code for entries without an MNA code.
		/// </summary>
		internal static Dictionary<short, CountryProperties> _mapCountriesShortMNA = new Dictionary<short, CountryProperties>();
		internal static Dictionary<short, CountryProperties> _mapCountriesShort = new Dictionary<short, CountryProperties>();
		/// <summary>
		/// Holds alpha-2 and alpha-3 keys together; lookups use the default case-sensitive string
		/// comparison.
		/// </summary>
		internal static Dictionary<String, CountryProperties> _mapCountriesString = new Dictionary<String, CountryProperties>();

		internal static CyroNia.common.util.xml.Iso3166 iso3166Def;
		/// <summary>
		/// A duplicate code anywhere in the definition makes addToCountryMap throw, which fails
		/// type initialization and every later use of Iso3166.
		/// </summary>
		static Iso3166()
		{
			XmlReader<CyroNia.common.util.xml.Iso3166> reader = new XmlReader<CyroNia.common.util.xml.Iso3166>();
			iso3166Def = reader.Read();

			foreach (CyroNia.common.util.xml.Country c in iso3166Def.country)
			{
				addToCountryMap(c);
			}
		}

        public class CountryProperties
        {
			internal CyroNia.common.util.xml.Country country;
			/// <summary>
			/// Maps language to name, filled from the entry's names; a repeated language keeps the
			/// last value.
			/// </summary>
			internal Dictionary<string, string> countryNames = new Dictionary<string, string>();

			internal CountryProperties(CyroNia.common.util.xml.Country country)
            {
				this.country = country;
				foreach (CyroNia.common.util.xml.CountryName cn in country.name)
				{
					countryNames[cn.language] = cn.Value;
				}
            }

			public String Alpha3
			{
				get
				{
					// Inactive entries with a parent, and entries without their own code but with a
					// parent, show the parent's code.
					if ((country.inactive && country.parentCodeSpecified) || (country.alpha3 == null && country.parentCodeSpecified) )
					{
						return getProperties(country.parentCode).Alpha3;
					}
					return country.alpha3;
				}
			}

			internal Boolean Inactive
			{
				get
				{
					return country.inactive;
				}
			}

			public short Code
			{
				get
				{
					return getCode(Namespace.MNA);
				}
			}

			public String Name
			{
				get
				{
					try
					{
						return getName("en") == null ? null : getName("en").Trim();
					}
					catch (KeyNotFoundException)
					{
						return null;
					}
				}
			}

			public String Alpha2
			{
				get
				{
					if ((country.inactive && country.parentCodeSpecified) || (country.alpha2 == null && country.parentCodeSpecified))
					{
						return getProperties(country.parentCode).Alpha2;
					}
					return country.alpha2;
				}
			}

			public int PhoneCode
			{
				get
				{
					return country.phoneCode;
				}
			}

			/// <summary>
			/// Returns the part before the first occurrence of p1, or the whole name when p1 is
			/// absent; for example, "A, B" with "," gives "A".
			/// </summary>
			String removeAfter(String name, String p1)
			{
				if (!name.Contains(p1))
				{
					return name;
				}
				return name.Substring(0, name.IndexOf(p1));
			}

			public short getCode(Namespace iso3166Namespace)
			{
				// Inactive entries with a parent report the parent's code in either namespace,
				// following parents recursively.
				if (country.inactive && country.parentCodeSpecified)
				{
					return getProperties(country.parentCode).getCode(iso3166Namespace);
				}
				switch (iso3166Namespace)
				{
					// MNA prefers the MNA code and falls back to the ISO code, while ISO3166 uses
					// only the ISO code. In both cases an entry without the wanted code takes its
					// parent's.
					case Namespace.MNA:
						if (country.mnaCodeSpecified)
						{
							return country.mnaCode;
						}
						else if (country.codeSpecified)
						{
							return country.code;
						}
						break;
					default:
						if (country.codeSpecified)
						{
							return country.code;
						}
						break;
				}
				return getProperties(country.parentCode).getCode(iso3166Namespace);

			}

			public String getName(String language)
			{
				// A missing language and a null name both give null; names are returned trimmed.
				if (countryNames.ContainsKey(language) && countryNames[language] != null)
				{
					return countryNames[language].Trim();
				}
				return null;
			}

			/**
			* @deprecated only for phperl compatibility. does return English name
			*/
			public String getName()
			{
				return Name;
			}

			internal void setCurrenty(String currency)
			{
				// Writes into the Country object shared by every dictionary entry, so all lookups
				// of this country see the new currency in preferredCurrency.
				country.currency = currency;
			}

			public CurrencyUtil.Currency preferredCurrency()
			{
				return CurrencyUtil.get(country.currency);
			}

			public Boolean isEU()
			{
				// An entry whose EU flag is absent counts as not EU.
				return (country.isEUSpecified && country.isEU);
			}

			public String GetPassportCode()
			{
				return country.passportCode;
			}
		}

        /**
		* returns null if country does not exist
		*
		* looks up the MNA code first, then the ISO code
		*/
		public static CountryProperties getProperties(Nullable<short> code)
		{
			try
			{
				// A null code is not caught here, because code.Value throws
				// InvalidOperationException. When a number is one entry's MNA key and another
				// entry's ISO code, the MNA entry wins.
				if (_mapCountriesShortMNA.ContainsKey(code.Value))
				{
					return _mapCountriesShortMNA[code.Value];
				}
				else
				{
					return _mapCountriesShort[code.Value];
				}
			}
			catch (KeyNotFoundException)
			{
				return null;
			}
		}

		/**
		* returns null if country does not exist
		*/
		public static CountryProperties getProperties(String code)
		{
			return getProperties(code, Namespace.MNA);
		}

		/**
		* 
		* @param code (or Code)
		* @return
		*/
		public static Boolean isCodeValid(short code)
		{
			// True when getProperties finds the number in either numeric dictionary.
			return (get(code) != null);
		}

		/**
		* 
		* @param code alpha2 or alpha3
		* @return
		*/
		public static Boolean isCodeValid(String code)
		{
			// Any exception counts as invalid, including the Iso3166Exception that get throws for
			// unknown codes.
			try
			{
				get(code);
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal static void addToCountryMap(CyroNia.common.util.xml.Country country)
		{
			CountryProperties cp = new CountryProperties(country);
			// An entry lands in each numeric dictionary at most once. A clash with any existing
			// key in that dictionary throws.
			if (country.codeSpecified)
			{
				if (_mapCountriesShort.ContainsKey(country.code))
				{
					throw new Exception("duplicate iso country code: " + country.code);
				}
				_mapCountriesShort[country.code] = cp;
				if (!country.mnaCodeSpecified)
				{
					if (_mapCountriesShortMNA.ContainsKey(country.code))
					{
						throw new Exception("duplicate mna country code: " + country.code);
					}

					_mapCountriesShortMNA[country.code] = cp;
				}
			}
			if (country.mnaCodeSpecified)
			{
				if (_mapCountriesShortMNA.ContainsKey(country.mnaCode))
				{
					throw new Exception("duplicate mna country code: " + country.mnaCode);
				}
				_mapCountriesShortMNA[country.mnaCode] = cp;
			}

			if (country.alpha2 != null)
			{
				if (_mapCountriesString.ContainsKey(country.alpha2))
				{
					throw new Exception("duplicate alpha2 country code: " + country.alpha2);
				}
				_mapCountriesString[country.alpha2] = cp;
			}
			// Alpha-2 and alpha-3 share one dictionary, so a string used by two entries throws
			// whichever kind it is.
			if (country.alpha3 != null)
			{
				if (_mapCountriesString.ContainsKey(country.alpha3))
				{
					throw new Exception("duplicate alpha3 country code: " + country.alpha3);
				}
				_mapCountriesString[country.alpha3] = cp;
			}
		}

		/**
		* @deprecated - use public short get(String isoCode, Namespace
		* iso3166Namespace) - use public CountryProperties
		* getProperties(String isoCode, Iso3166.Namespace iso3166Namespace) for
		* detailed info.
		*/
		public static short get(String code)
		{
			Nullable<short> result = get(code, Namespace.MNA);

			 // Unlike the two-argument overload, an unknown code throws Iso3166Exception instead
			 // of returning null.
			 if (result == null)
			{
				throw new Iso3166Exception("unknown country code " + code);
			}
			return result.Value;
		}

		/**
		* @param code alpha2 or alpha3
		*/
		public static short? get(String code, Namespace iso3166Namespace)
		{
			CountryProperties cp = getProperties(code, iso3166Namespace);
			if (cp == null)
			{
				return null;
			}
			return cp.getCode(iso3166Namespace);
		}

		/**
		* @return the MNA code, or the ISO code if there is no MNA code
		*/
		public static Nullable<short> get(Nullable<short> isoCode)
		{
			CountryProperties cp = getProperties(isoCode);
			if (cp == null)
			{
				return null;
			}
			else
			{
				// Returns Code, the MNA code or its ISO fallback, even when isoCode matched an ISO
				// key.
				return getProperties(isoCode).Code;
			}
		}

		/**
		* returns null if country does not exist
		*
		* case ISO3166: returns null for MNA only codes (900 and above)
		*/
		public static CountryProperties getProperties(String code, Namespace iso3166Namespace)
		{
			CountryProperties cp = null;
			try
			{
				cp = _mapCountriesString[code];
				// An unknown key throws KeyNotFoundException, which leaves cp null. The 900 test
				// is applied to Code, the MNA-namespace value.
				if (iso3166Namespace == Iso3166.Namespace.ISO3166 && cp.Code >= 900)
				{
					return null;
				}
			}
			catch (KeyNotFoundException)
			{
				// ignore
			}
			return cp;
		}


		public static ICollection<CountryProperties> getList()
		{
			return getList(Namespace.ISO3166, SortOrder.NAME);
		}

		public static ICollection<CountryProperties> getList(Namespace namespace1, SortOrder sortOrder)
		{
			List<CountryProperties> result = new List<CountryProperties>();

			// No entry is added twice, because addToCountryMap puts each entry in a numeric
			// dictionary at most once. Entries with neither numeric code never appear.
			if (namespace1 == Namespace.ISO3166)
			{
				foreach (CountryProperties cp in _mapCountriesShort.Values)
				{
					if (!cp.Inactive)
					{
						result.Add(cp);
					}
				}
			}
			if (namespace1 == Namespace.MNA)
			{
				foreach (CountryProperties cp in _mapCountriesShortMNA.Values)
				{
					if (!cp.Inactive)
					{
						result.Add(cp);
					}
				}
			}
			result.Sort(new CountryComparer(sortOrder));
			return result;
		}

		internal class CountryComparer : IComparer<CountryProperties>
		{
			private SortOrder sortOrder;

			public CountryComparer(SortOrder sortOrder)
			{
				this.sortOrder = sortOrder;
			}

			public int Compare(CountryProperties x, CountryProperties y)
			{
				if (sortOrder == SortOrder.CODE)
				{
					// Orders ascending by MNA code.
					if (x.getCode(Namespace.MNA) >= y.getCode(Namespace.MNA))
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
				else if (sortOrder == SortOrder.ALPHA3)
				{
					return x.Alpha3.CompareTo(y.Alpha3);
				}
				else
				{
					// Name returns null when there is no English name; such entries sort first.
					return String.Compare(x.Name, y.Name);
				}
			}
		}

		/// <summary>
		/// Chooses which numeric code getCode returns and which dictionary getList reads. ISO3166
		/// also hides codes from 900 up in getProperties(String, Namespace).
		/// </summary>
		public enum Namespace
		{
			ISO3166,
			MNA,
		}

		public enum SortOrder
		{
			CODE,
			NAME,
			ALPHA3
		}
    }
    
}
