/*
 * Holds the traveller's data for a request, serialized as TouristInfo. This covers name, passport
 * details, street, city, zip and free address, home and final-destination countries by code and
 * name, arrival and departure dates, birth date, email, residence status, port of entry and an
 * optional TravellerToken. Every setter stores its value as given, and FullName is the only
 * derived value. XML uses the concrete TravellerToken property, with TokenI as an interface view
 * over the same field.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces {

	[Serializable()]

	[XmlType(TypeName = "TouristInfo")]
	public class TouristDetails : ITouristDetails {
		#region ITouristDetails Members




		[System.Runtime.Serialization.OptionalField()]
		private string ZipField;

		[System.Runtime.Serialization.OptionalField()]
		private string PassportNumberField;

		[System.Runtime.Serialization.OptionalField()]
		private string LastNameField;

		[System.Runtime.Serialization.OptionalField()]
		private string FirstNameField;

		[System.Runtime.Serialization.OptionalField()]
		private DateTime DepartureDateField;

		[System.Runtime.Serialization.OptionalField()]
		private int CountryCodeField;

		[System.Runtime.Serialization.OptionalField()]
		private string CityField;

		[System.Runtime.Serialization.OptionalField()]
		private string StreetField;

		[System.Runtime.Serialization.OptionalField()]
		private DateTime ArrivalDateField;

		[System.Runtime.Serialization.OptionalField()]
		private string AddressField;

		[System.Runtime.Serialization.OptionalField()]
		private string CountryNameField;

		[System.Runtime.Serialization.OptionalField()]
		private string PassportIssuedByField;

		[System.Runtime.Serialization.OptionalField()]
		private string PassportNumISOCodeField;

		[System.Runtime.Serialization.OptionalField()]
		private int FinalDestinationCountryCodeField;

		[System.Runtime.Serialization.OptionalField()]
		private string FinalDestinationCountryNameField;

		/// <summary>
		/// Nullable, so an unknown birth date stays null, whereas the other DateTime fields fall
		/// back to DateTime.MinValue when unset.
		/// </summary>
		private DateTime? DateOfBirthField = null;

		[System.Runtime.Serialization.OptionalField()]
		private string EmailAddressField;

		[System.Runtime.Serialization.OptionalField()]
		private TravellerToken TokenField;

		/// <summary>
		/// Backing field for ProfileId; XmlIgnore on that property keeps it out of XML, though
		/// runtime formatters still write the field.
		/// </summary>
		private long ProfileIdField;

		[System.Runtime.Serialization.OptionalField()]
		private string StatusOfResidenceField;

		[System.Runtime.Serialization.OptionalField()]
		private string PortOfEntryField;

		/// <summary>
		/// Obsolete makes callers get a compiler warning, and XmlIgnore means XML neither writes
		/// nor reads it.
		/// </summary>
		[XmlIgnore]
		[Obsolete("NoLonger used in API")]
		public long ProfileId {
			get { return ProfileIdField; }
			set { ProfileIdField = value; }
		}

		public string Zip {
			get {
				return this.ZipField;
			}
			set {
				this.ZipField = value;
			}
		}

		public string PassportNumber {
			get {
				return this.PassportNumberField;
			}
			set {
				this.PassportNumberField = value;
			}
		}

		public string LastName {
			get {
				return this.LastNameField;
			}
			set {
				this.LastNameField = value;
			}
		}

		public string FirstName {
			get {
				return this.FirstNameField;
			}
			set {
				this.FirstNameField = value;
			}
		}

		/// <summary>
		/// Read-only and XmlIgnore, so it is never serialized; it is rebuilt on each read from the
		/// current names.
		/// </summary>
		[XmlIgnore]
		public string FullName {
			// Last name comes first: LastName "A" and FirstName "B" give "A B". A null part
			// becomes empty, so two null names give a single space.
			get { return LastName + " " + FirstName; }
		}

		/// <summary>
		/// Stored unchanged, with no kind adjustment and no check against ArrivalDate.
		/// </summary>
		public DateTime DepartureDate {
			get {
				return this.DepartureDateField;
			}
			set {
				this.DepartureDateField = value;
			}
		}

		/// <summary>
		/// Numeric code held apart from CountryName, and the two are not checked against each
		/// other; FinalDestinationCountryCode and FinalDestinationCountryName follow the same rule.
		/// </summary>
		public int CountryCode {
			get {
				return this.CountryCodeField;
			}
			set {
				this.CountryCodeField = value;
			}
		}

		public string City {
			get {
				return this.CityField;
			}
			set {
				this.CityField = value;
			}
		}

		public string Street {
			get {
				return this.StreetField;
			}
			set {
				this.StreetField = value;
			}
		}

		public DateTime ArrivalDate {
			get {
				return this.ArrivalDateField;
			}
			set {
				this.ArrivalDateField = value;
			}
		}

		public string Address {
			get {
				return this.AddressField;
			}
			set {
				this.AddressField = value;
			}
		}

		public string CountryName {
			get {
				return this.CountryNameField;
			}
			set {
				this.CountryNameField = value;
			}
		}

		public string PassportIssuedBy {
			get {
				return this.PassportIssuedByField;
			}
			set {
				this.PassportIssuedByField = value;
			}
		}

		public string PassportNumISOCode {
			get {
				return this.PassportNumISOCodeField;
			}
			set {
				this.PassportNumISOCodeField = value;
			}
		}

		public int FinalDestinationCountryCode {
			get {
				return this.FinalDestinationCountryCodeField;
			}
			set {
				this.FinalDestinationCountryCodeField = value;
			}
		}

		public string FinalDestinationCountryName {
			get {
				return this.FinalDestinationCountryNameField;
			}
			set {
				this.FinalDestinationCountryNameField = value;
			}
		}

		public string EmailAddress {
			get {
				return this.EmailAddressField;
			}
			set {
				this.EmailAddressField = value;
			}
		}

		public TravellerToken TravellerToken {
			get {
				return TokenField;
			}
			set {
				TokenField = value;
			}
		}

		[XmlIgnore]
		public ITravellerToken TokenI {
			get {
				return this.TravellerToken;
			}
			// The as cast stores null for any ITravellerToken that is not a TravellerToken,
			// dropping it without an error.
			set {
				this.TravellerToken = value as TravellerToken;
			}
		}


		public DateTime? DateOfBirth {
			get {
				return DateOfBirthField;
			}
			set {
				DateOfBirthField = value;
			}
		}

		public string StatusOfResidence {
			get { return StatusOfResidenceField; }
			set { StatusOfResidenceField = value; }
		}

		public string PortOfEntry {
			get { return PortOfEntryField; }
			set { PortOfEntryField = value; }
		}
		#endregion
	}
}
