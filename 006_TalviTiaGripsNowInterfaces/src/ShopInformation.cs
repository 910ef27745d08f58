/*
 * Identifies the shop and desk, each by a string legacy ID and a numeric ID, plus the shop's
 * numeric country code; serialized as ShopInformation. The two ID forms are separate fields, so
 * setting one never fills or checks the other.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces {

	[Serializable()]
	[XmlType("ShopInformation")]
	public class ShopInformation : IShopInformation {
		#region IShopInformation Members



		[System.Runtime.Serialization.OptionalField()]
		private string ShopLegacyIDField;

		[System.Runtime.Serialization.OptionalField()]
		private long ShopIDField;

		[System.Runtime.Serialization.OptionalField()]
		private string DeskLegacyIDField;

		[System.Runtime.Serialization.OptionalField()]
		private long DeskIDField;

		[System.Runtime.Serialization.OptionalField()]
		private int ShopCountryCodeField;


		public string ShopLegacyID {
			get {
				return this.ShopLegacyIDField;
			}
			set {
				this.ShopLegacyIDField = value;
			}
		}

		/// <summary>
		/// Zero, the default, is what a reader sees when no numeric ID was set; the same holds for
		/// DeskID and ShopCountryCode.
		/// </summary>
		public long ShopID {
			get {
				return this.ShopIDField;
			}
			set {
				this.ShopIDField = value;
			}
		}

		public string DeskLegacyID {
			get {
				return this.DeskLegacyIDField;
			}
			set {
				this.DeskLegacyIDField = value;
			}
		}

		public long DeskID {
			get {
				return this.DeskIDField;
			}
			set {
				this.DeskIDField = value;
			}
		}

		public int ShopCountryCode {
			get {
				return this.ShopCountryCodeField;
			}
			set {
				this.ShopCountryCodeField = value;
			}
		}

		#endregion
	}
}
