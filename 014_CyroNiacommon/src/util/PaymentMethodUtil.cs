/*
 * Loads payment methods from XML once in a static constructor and indexes them by numeric id and
 * by code, returning null for unknown keys.
 */
using System.Collections.Generic;

using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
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
				// If two methods share an id or a code, the later one replaces the earlier in that
				// map.
				_mapPaymentId [paymentMethod.id] = paymentMethod;
				_mapPaymentCode [paymentMethod.code] = paymentMethod;
			}
		}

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
				// A null code makes the dictionary indexer throw ArgumentNullException, which is
				// not caught.
				return _mapPaymentCode [code];
			} catch (KeyNotFoundException) {
				return null;
			}
		}

		public static ICollection<PaymentMethod> getList ()
		{
			try {
				// Lists the id map, so methods whose id was reused later in the data are left out.
				return _mapPaymentId.Values;
			} catch (KeyNotFoundException) {
				return null;
			}
		}
	}
}
