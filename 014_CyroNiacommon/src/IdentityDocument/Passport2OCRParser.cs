/*
 * Parses a passport track through PassportValidation.parsePassportOcr and forces its type to "P".
 * The parsed data is kept in PassportData for later reading and translated into an
 * IdentityDocument.
 */
using CyroNia.common.passport;

namespace CyroNia.common.IdentityDocument {
	class Passport2OCRParser : IIdentityDocumentParser {
		private readonly string ocrTrack;
		private readonly PassportDataToIdentityDocumentTranslator passportDataToIdentityDocumentTranslator;

		public PassportData PassportData { get; private set; }

		public Passport2OCRParser(string ocrTrack)
		{
			this.ocrTrack = ocrTrack;
			passportDataToIdentityDocumentTranslator = new PassportDataToIdentityDocumentTranslator();
		}
		
		public IdentityDocument CreateIdentityDocument() {
			PassportData = PassportValidation.parsePassportOcr(ocrTrack);
			PassportData.type = "P";
			return passportDataToIdentityDocumentTranslator.Translate(PassportData);
		}
	}
}
