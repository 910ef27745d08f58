/*
 * Reads a 72-character two-line machine-readable zone, made of two 36-character lines joined, into
 * an IdentityDocument by fixed offsets. The injected helper resolves country codes and names, and
 * the four ICAO 9303 check digits are verified at the end. Any exception inside is rethrown as
 * InvalidIdentityDocumentException carrying only the original message; this includes a track
 * shorter than 72 characters, an unknown country or a wrong digit.
 */
using System;
using CyroNia.common.helper;
using CyroNia.common.Resources;
using CyroNia.common.util;

namespace CyroNia.common.IdentityDocument {
	class IdentityDocument2OCRParser : IIdentityDocumentParser {
		private readonly string ocrTrack;
		private readonly IIdentityHelper identityHelper;

		public IdentityDocument2OCRParser(string ocrTrack) : this(ocrTrack, new IdentityHelper()) { }

		public IdentityDocument2OCRParser(string ocrTrack, IIdentityHelper identityHelper)
		{
			this.ocrTrack = ocrTrack;
			this.identityHelper = identityHelper;
		}

		public IdentityDocument CreateIdentityDocument() {
			var identityDocument = new IdentityDocument();
			var passport = new Passport();

			try {
				const int lengthPart1 = 36;
				const int lengthPart2 = 36;

				short? hostCountryCode = null;
				var ocrTrackPart1 = ocrTrack.Substring(0, lengthPart1);
				identityDocument.Type = ocrTrackPart1.Substring(0, 1);
				var issuingStateCode = ocrTrackPart1.Substring(2, 3);
				issuingStateCode = issuingStateCode.Replace("<", string.Empty);
				hostCountryCode = identityHelper.CountryCode(passport, issuingStateCode);
				Iso3166.CountryProperties country = identityHelper.Country(hostCountryCode);
				identityDocument.CountryISOCode = country == null ? (int?)null : country.Code;
				identityDocument.CountryICAOCode = country == null ? null : country.Alpha3;
				identityDocument.LastName = identityHelper.Name(ocrTrackPart1.Substring(5, 31), true);
				identityDocument.FirstName = identityHelper.Name(ocrTrackPart1.Substring(5, 31), false);

				var ocrTrackPart2 = ocrTrack.Substring(lengthPart1, lengthPart2);
				// These nine characters may include '<' filler. The Number setter strips it, but
				// check digit 1 is computed over the raw nine characters, where '<' counts as 0.
				identityDocument.Number = ocrTrackPart2.Substring(0, 9);
				var checkdigit1 = ocrTrackPart2.Substring(9, 1);

				identityDocument.NationalityICAOCode = ocrTrackPart2.Substring(10, 3);
				identityDocument.NationalityISOCode = identityHelper.Country(identityHelper.CountryCode(passport, ocrTrackPart2.Substring(10, 3))).Code;

				identityDocument.DateOfBirth = ocrTrackPart2.Substring(13, 6).Trim(new[] { '<' });
				var checkdigit2 = ocrTrackPart2.Substring(19, 1);

				identityDocument.Gender = identityHelper.GetGender(ocrTrackPart2.Substring(20, 1).Trim(new[] { '<' }));

				identityDocument.ExpirationDate = ocrTrackPart2.Substring(21, 6).Trim(new[] { '<' });
				var checkdigit3 = ocrTrackPart2.Substring(27, 1);

				var checkdigit4 = ocrTrackPart2.Substring(35, 1);

				// Fields are assigned first and validated afterwards. A failing check throws, so
				// the caller never receives the partly filled document.
				identityHelper.ValidateCheckDigit(checkdigit1, ocrTrackPart2.Substring(0, 9), "1");
				identityHelper.ValidateCheckDigit(checkdigit2, ocrTrackPart2.Substring(13, 6), "2");
				identityHelper.ValidateCheckDigit(checkdigit3, ocrTrackPart2.Substring(21, 6), "3");
				// The composite digit at 35 covers the number with its check (0–9), the birth date
				// with its check (13–19), the expiry with its check (21–27) and the optional data
				// (28–34). Nationality and sex are not included.
				identityHelper.ValidateCheckDigit(checkdigit4, ocrTrackPart2.Substring(0, 10) + ocrTrackPart2.Substring(13, 7) + ocrTrackPart2.Substring(21, 7) + ocrTrackPart2.Substring(28, 7), "4");
			}
			catch (Exception e) {
				throw new InvalidIdentityDocumentException(e.Message);
			}
			return identityDocument;
		}
	}
}
