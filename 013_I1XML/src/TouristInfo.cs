/*
 * Holds a traveller's identity, passport, address, contact details and travel dates as a plain
 * data object with no logic. Each property ending in 1 passes straight through to the private
 * field with the same name minus the suffix.
 */
using System;

namespace I1XML
{
	internal class TouristInfo
	{
		public string Zip1
		{
			get { return Zip; }
			set { Zip = value; }
		} private string Zip;

		public string Identifier1
		{
			get { return Identifier; }
			set { Identifier = value; }
		} private string Identifier;

		public string PassportNumber1
		{
			get { return PassportNumber; }
			set { PassportNumber = value; }
		} private string PassportNumber;

		public string LastName1
		{
			get { return LastName; }
			set { LastName = value; }
		} private string LastName;

		public string FirstName1
		{
			get { return FirstName; }
			set { FirstName = value; }
		} private string FirstName;

		public DateTime DepartureDate1
		{
			get { return DepartureDate; }
			set { DepartureDate = value; }
		} private DateTime DepartureDate;

		public string EmailAddress1
		{
			get { return EmailAddress; }
			set { EmailAddress = value; }
		} private string EmailAddress;

		/// <summary>
		/// A numeric code, kept separately from the free-text CountryName1; nothing links the two.
		/// </summary>
		public int CountryCode1
		{
			get { return CountryCode; }
			set { CountryCode = value; }
		} private int CountryCode;

		public string City1
		{
			get { return City; }
			set { City = value; }
		} private string City;

		/// <summary>
		/// No ordering is enforced between ArrivalDate1 and DepartureDate1; when unset, both return
		/// DateTime.MinValue.
		/// </summary>
		public DateTime ArrivalDate1
		{
			get { return ArrivalDate; }
			set { ArrivalDate = value; }
		} private DateTime ArrivalDate;

		public string Address1
		{
			get { return Address; }
			set { Address = value; }
		} private string Address;

		public string CountryName1
		{
			get { return CountryName; }
			set { CountryName = value; }
		} private string CountryName;

		public string PassportIssuedBy1
		{
			get { return PassportIssuedBy; }
			set { PassportIssuedBy = value; }
		} private string PassportIssuedBy;

        /// <summary>
        /// Stored as a string, unlike the integer country codes.
        /// </summary>
        public string PassportNumISOCode1
        {
            get { return PassportNumISOCode; }
            set { PassportNumISOCode = value; }
        }
        private string PassportNumISOCode;

    /// <summary>
    /// Integer code, independent of CountryCode1; both default to 0 when not set.
    /// </summary>
    public int FinalDestinationCountryCode1
        {
            get { return FinalDestinationCountryCode; }
            set { FinalDestinationCountryCode = value; }
        } private int FinalDestinationCountryCode;

		public TouristInfo() { }
	}
}
