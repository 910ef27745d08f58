/*
 * Pairs a traveller token with shop information for a traveller request, with interface views for
 * ITravellerRequest callers. Shop and ShopInfo are two separate ShopInformation fields; the
 * constructor and ShopInfoI fill only ShopInfo and leave Shop null.
 */
using System.Xml.Serialization;

using TalviTia.GripsNow.Interfaces.Data;
namespace TalviTia.GripsNow.Interfaces {
	public class TravellerRequest : ITravellerRequest {

		private TravellerToken fieldTravellerToken;

		private ShopInformation fieldShopInfo;

		private ShopInformation ShopField;

		public TravellerRequest() {
		}

		/// <summary>
		/// Goes through the interface views, so a token or shop info of another implementation type
		/// is stored as null.
		/// </summary>
		public TravellerRequest(ITravellerToken token, IShopInformation shopinfo) {
			ShopInfoI = shopinfo;
			TravellerTokenI = token;
		}


		public ShopInformation Shop {
			get {
				return this.ShopField;
			}
			set {
				this.ShopField = value;
			}
		}

		public TravellerToken TravellerToken {
			get {
				return this.fieldTravellerToken;
			}
			set {
				this.fieldTravellerToken = (TravellerToken)value;
			}
		}

		public ShopInformation ShopInfo {
			get {
				return this.fieldShopInfo;
			}
			set {
				this.fieldShopInfo = (ShopInformation)value;
			}
		}

		#region ITravellerRequest Members

		[XmlIgnore]
		public ITravellerToken TravellerTokenI {
			get {
				return fieldTravellerToken;
			}
			set {
				fieldTravellerToken = value as TravellerToken;
			}
		}


		[XmlIgnore]
		public IShopInformation ShopInfoI {
			get {
				return fieldShopInfo;
			}
			set {
				fieldShopInfo = value as ShopInformation;
			}
		}

		#endregion
	}
}
