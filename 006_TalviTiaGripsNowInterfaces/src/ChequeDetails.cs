/*
 * Holds the amount lines, a service ID and VAT-off data for one cheque, with interface-typed views
 * for IChequeDetails callers. XML uses the concrete Amounts and VatOff properties, and the views
 * are XmlIgnore.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces {

	[Serializable()]
	public class ChequeDetails : IChequeDetails {



		[System.Runtime.Serialization.OptionalField()]
		private Amounts[] AmountsField;

		[System.Runtime.Serialization.OptionalField()]
		private long ServiceIDField;

		[XmlArrayItem("DetailedAmount")]
		public Amounts[] Amounts {
			get { return AmountsField; }
			set { AmountsField = value; }
		}

		[XmlIgnore]
		public IAmounts[] AmountsI {
			// Returns the stored array itself through array covariance, so writing a non-Amounts
			// element into it throws ArrayTypeMismatchException.
			get {
				return AmountsField;
			}
			set {
				// A null array is ignored and the old array kept; otherwise each element goes
				// through Converter.ConvertAmounts into a fresh Amounts array.
				if (!object.Equals(value, null))
					this.AmountsField = value.ToList().ConvertAll<Amounts>
					(new Converter<IAmounts, Amounts>(Converter.ConvertAmounts)).ToArray();
			}
		}

		public long ServiceID {
			get { return ServiceIDField; }
			set { ServiceIDField = value; }

		}


		[System.Runtime.Serialization.OptionalField()]
		private VatOffData VatOffField;

		public VatOffData VatOff {
			get { return VatOffField; }
			set { VatOffField = value; }

		}

		[XmlIgnore()]
		public IVatOffData VatOffDataI {
			get { return VatOffField; }
			// Hard cast: null passes, but any other IVatOffData implementation throws
			// InvalidCastException.
			set { VatOffField = (VatOffData)value; }
		}
	}
}
