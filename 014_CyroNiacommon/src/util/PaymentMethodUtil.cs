using System.Collections.Generic;

using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	/// <summary>
	/// Both maps are built once from configuration. A duplicate id or code keeps the later entry.
	/// </summary>
	public class PaymentMethodUtil
	{

		static internal Dictionary<int, PaymentMethod> _mapPaymentId;
		static internal Dictionary<string, PaymentMethod> _mapPaymentCode;

		static PaymentMethodUtil ()
		{
			_mapPaymentId = new Dictionary<int, PaymentMethod> ();
			_mapPaymentCode = new Dictionary<string, PaymentMethod> ();

			var xmlReader = new XmlReader<PaymentMethods> ();
			var paymentMethods = xmlReader.Read ();
			foreach (PaymentMethod paymentMethod in paymentMethods.paymentMethod) {
				_mapPaymentId [paymentMethod.id] = paymentMethod;
				_mapPaymentCode [paymentMethod.code] = paymentMethod;
			}
		}

		/// <summary>
		/// Unknown keys give null rather than an exception.
		/// </summary>
		public static PaymentMethod get (int id)
		{
			try {
				return _mapPaymentId [id];
			} catch (KeyNotFoundException) {
				return null;
			}
		}

		public static PaymentMethod get (string code)
		{
			try {
				return _mapPaymentCode [code];
			} catch (KeyNotFoundException) {
				return null;
			}
		}

		public static ICollection<PaymentMethod> getList ()
		{
			try {
				return _mapPaymentId.Values;
			} catch (KeyNotFoundException) {
				return null;
			}
		}

		/// <summary>
		/// Name is the English name only, and it is null when no "en" entry exists.
		/// </summary>
		public class Currency
		{
			private xml.Currency currency;

			internal Dictionary<string, string> currencyNames =
				new Dictionary<string, string>();

			internal Currency (xml.Currency currency)
			{
				this.currency = currency;
				foreach(CurrencyName name in currency.name){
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
						return currencyNames ["en"];
					} catch (KeyNotFoundException) {
						return null;
					}
				}
			}
		}
	}
}
