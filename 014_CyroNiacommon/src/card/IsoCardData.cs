/*
 * Mutable holder for one card: its number, expiry, vendor and subtype, the linked IsoCard, name,
 * address and passport fields, and operator details; nullable fields may stay unset.
 */
using System;

namespace CyroNia.common.card
{
	public class IsoCardData
	{
		public IsoCard.VendorSubType VendorSubType;
		public long? cardNr;
		public short? countryNr;
		public string city;
		public string dbValue;
		public short? expiryMonth;
		public short? expiryYear;
		public string firstName;
		public bool isOperatorCard;
		public IsoCard isoCard;
		public String lastName;
		public int? operatorId;
		public short? passportCountryNr;
		public String passportNr;
		public string street1;
		public string street2;
		public IsoCard.Vendor vendor;
		public string zip;
	}
}
