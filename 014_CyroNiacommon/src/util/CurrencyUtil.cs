/*
 * Loads every currency from the Currencies XML once, in the static constructor, into a map keyed
 * by alphabetic code. Each entry is wrapped in a Currency that indexes its names by language. get
 * looks codes up in that map.
 */
using System.Collections.Generic;
using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	/// <summary>
	/// Currencies by alphabetic code, read once from the Currencies XML.
	/// </summary>
	public class CurrencyUtil
	{
		static internal Dictionary<string, Currency> _mapCurrencyAlpha = new Dictionary<string, Currency>();

		static CurrencyUtil()
		{
			var xmlReader = new XmlReader<Currencies>();
			foreach (xml.Currency currency in xmlReader.Read().currency)
			{
				// A repeated alphabetic code keeps the last entry.
				_mapCurrencyAlpha[currency.alpha] = new Currency(currency);
			}
		}

		/// <summary>
		/// Null for an unknown or missing code.
		/// </summary>
		public static Currency get(string alpha)
		{
			Currency result;
			// The lookup is case-sensitive: "eur" does not find "EUR".
			if (alpha == null || !_mapCurrencyAlpha.TryGetValue(alpha, out result))
			{
				return null;
			}
			return result;
		}

		public class Currency
		{
			private xml.Currency currency;

			internal Dictionary<string, string> currencyNames =
				new Dictionary<string, string>();

			internal Currency (xml.Currency currency)
			{
				this.currency = currency;
				foreach(CurrencyName name in currency.name){
					// A repeated language keeps the last name.
					currencyNames [name.language] = name.Value;
				}
			}

			public string Alpha {
				get{ 
					return currency.alpha;
				}
			}

			public short Code {
				get{ 
					return currency.code;
				}
			}

			public string Name {
				get{ 
					try {
						// Null when no English name exists.
						return currencyNames ["en"];
					} catch (KeyNotFoundException) {
						return null;
					}
				}
			}
		}
	}
}
