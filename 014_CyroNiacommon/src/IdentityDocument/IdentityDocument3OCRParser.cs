/*
 * Reads a 90-character three-line zone, made of three 30-character lines joined, into an
 * IdentityDocument by fixed offsets. Each check digit is verified right after the field it guards.
 * Any exception, including one from a track under 90 characters, is rethrown as
 * InvalidIdentityDocumentException with the original message only.
 */
using System;
using CyroNia.common.helper;
using CyroNia.common.Resources;
using CyroNia.common.util;

namespace CyroNia.common.IdentityDocument {
	class IdentityDocument3OCRParser : IIdentityDocumentParser {
		private readonly string ocrTrack;
		private readonly IIdentityHelper identityHelper;

		public IdentityDocument3OCRParser(string ocrTrack) : this(ocrTrack, new IdentityHelper()) { }

		public IdentityDocument3OCRParser(string ocrTrack, IIdentityHelper identityHelper)
		{
			this.ocrTrack = ocrTrack;
			this.identityHelper = identityHelper;
		}

		public IdentityDocument CreateIdentityDocument() {
			try {
				var identityDocument = new IdentityDocument();
				var passport = new Passport();
				identityDocument.Type = ocrTrack.Substring(0, 1);
				var issuingStateCode = ocrTrack.Substring(2, 3);
				issuingStateCode = issuingStateCode.Trim(new[] { '<' });
				short? hostCountryCode = identityHelper.CountryCode(passport, issuingStateCode);
				Iso3166.CountryProperties country = identityHelper.Country(hostCountryCode);
				identityDocument.CountryISOCode = country == null ? (int?)null : country.Code;
				identityDocument.CountryICAOCode = country == null ? null : country.Alpha3;
				identityDocument.Number = ocrTrack.Substring(5, 9).Trim(new[] { '<' });
				identityHelper.ValidateCheckDigit(ocrTrack.Substring(14, 1), ocrTrack.Substring(5, 9), "1");
				identityDocument.DateOfBirth = ocrTrack.Substring(30, 6).Trim(new[] { '<' });
				identityHelper.ValidateCheckDigit(ocrTrack.Substring(36, 1), ocrTrack.Substring(30, 6), "2");
				// The sex is not trimmed here; a '<' simply yields a null gender.
				identityDocument.Gender = identityHelper.GetGender(ocrTrack.Substring(37, 1));
				identityDocument.ExpirationDate = ocrTrack.Substring(38, 6).Trim(new[] { '<' });
				identityHelper.ValidateCheckDigit(ocrTrack.Substring(44, 1), ocrTrack.Substring(38, 6), "3");
				identityDocument.NationalityICAOCode = ocrTrack.Substring(45, 3);
				identityDocument.NationalityISOCode = identityHelper.Country(identityHelper.CountryCode(passport, ocrTrack.Substring(45, 3))).Code;
				// The composite covers 5–29, 30–36, 38–44 and 48–58, skipping sex and nationality.
				identityHelper.ValidateCheckDigit(ocrTrack.Substring(59, 1), ocrTrack.Substring(5, 25) + ocrTrack.Substring(30, 7) + ocrTrack.Substring(38, 7) + ocrTrack.Substring(48, 11), "4");
				identityDocument.FirstName = identityHelper.Name(ocrTrack.Substring(60, 30), false);
				identityDocument.LastName = identityHelper.Name(ocrTrack.Substring(60, 30), true);
				return identityDocument;
			}
			catch (Exception e) {
				throw new InvalidIdentityDocumentException(e.Message);
			}
		}
	}
}
