/*
 * Holds a traveller token as four strings (type, lookup, display and masked value), serialized as
 * Token. XML serialization needs the parameterless constructor; the four-argument one fills all
 * values at once.
 */
using System;

using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;
namespace TalviTia.GripsNow.Interfaces {

	[Serializable()]
	[XmlType("Token")]
	public class TravellerToken : ITravellerToken {



		[System.Runtime.Serialization.OptionalField()]
		private string TokenTypeField;

		[System.Runtime.Serialization.OptionalField()]
		private string TokenLookupValueField;

		[System.Runtime.Serialization.OptionalField()]
		private string TokenDisplayValueField;

		[System.Runtime.Serialization.OptionalField()]
		private string TokenMaskedValueField;


		/// <summary>
		/// Arguments arrive as display, masked, lookup, type, which is not the property order. The
		/// masked value goes straight to its field, which has the same effect as the plain setter.
		/// </summary>
		public TravellerToken(string display, string masekedvalue, string lookup, string type) {
			TokenDisplayValue = display;
			TokenLookupValue = lookup;
			TokenType = type;
			TokenMaskedValueField = masekedvalue;
		}

		public TravellerToken() {
		}

		#region ITravellerToken Members

		public string TokenType {
			get {
				return this.TokenTypeField;
			}
			set {
				this.TokenTypeField = value;
			}
		}

		public string TokenLookupValue {
			get {
				return this.TokenLookupValueField;
			}
			set {
				this.TokenLookupValueField = value;
			}
		}

		public string TokenDisplayValue {
			get {
				return this.TokenDisplayValueField;
			}
			set {
				this.TokenDisplayValueField = value;
			}
		}

		public string TokenMaskedValue {
			get {
				return this.TokenMaskedValueField;
			}
			set {
				this.TokenMaskedValueField = value;
			}
		}

		#endregion
	}
}
