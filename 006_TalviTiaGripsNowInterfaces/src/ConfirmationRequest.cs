/*
 * Asks for confirmation of the document named by NumericDocIdentifier at a given shop; XML uses
 * ShopInformation, while ShopInformationI, a hard cast over the same property, serves interface
 * callers.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces {
	public class ConfirmationRequest : IConfirmationRequest {

		public ShopInformation ShopInformation {
			get;
			set;
		}

		[XmlIgnore]
		public IShopInformation ShopInformationI {
			get {
				return this.ShopInformation;
			}
			set {
				this.ShopInformation = (ShopInformation)value; ;
			}
		}

		public string NumericDocIdentifier {
			get;
			set;
		}
	}
}
