/*
 * Copies a PassportData object field by field into a new IdentityDocument, throwing
 * ArgumentNullException when given null.
 */
using System;
using CyroNia.common.helper;
using CyroNia.common.passport;

namespace CyroNia.common.IdentityDocument {
	class PassportDataToIdentityDocumentTranslator {

		public IdentityDocument Translate(PassportData passportData) {
			if (passportData == null) {
				throw new ArgumentNullException("passportData");
			}
			// Number goes through the IdentityDocument setter, which strips non-alphanumeric
			// characters and throws on a null passport number.
			var identityDocument = new IdentityDocument {
				Type = passportData.type,
				Number = passportData.number,
				CountryICAOCode = passportData.countryStr,
				CountryISOCode = passportData.country,
				NationalityICAOCode = passportData.nationality,
				LastName = passportData.lastname
			};

			// The raw gender value is cast to Gender, so it must match a Gender member's
			// underlying value. A missing gender leaves the field null.
			if (passportData.gender != null) {
				identityDocument.Gender = (Gender)passportData.gender.Value;	
			}			

			identityDocument.FirstName = passportData.firstname;
			identityDocument.ExpirationDate = passportData.expiration;
			identityDocument.DateOfBirth = passportData.dateOfBirth;
			return identityDocument;
		}
	}
}
