/*
 * Chooses a parser for a raw OCR track. Line breaks and spaces are removed first, and the first
 * character must match the name of an IdentityDocumentType member. Passport tracks ('P') go to the
 * passport parser whatever their length; all other tracks are parsed as two-line (72) or
 * three-line (90) zones, and any other length throws.
 */
using System;
using System.Collections.Generic;
using CyroNia.common.Resources;

namespace CyroNia.common.IdentityDocument
{
	public sealed class IdentityDocumentFactory {
		private readonly List<IdentityDocumentType> supportedDocumentTypes;

		/// <summary>
		/// Caches every IdentityDocumentType value once, so each CreateDocument call can match
		/// against the list.
		/// </summary>
		public IdentityDocumentFactory()
		{
			Array supportedTypes = Enum.GetValues(typeof(IdentityDocumentType));
			supportedDocumentTypes = new List<IdentityDocumentType>();

			foreach (var docType in supportedTypes)
				supportedDocumentTypes.Add((IdentityDocumentType)docType);
		}

		public IdentityDocument CreateDocument(string ocrTrack) {

			if (string.IsNullOrEmpty(ocrTrack))
				throw new InvalidIdentityDocumentException(string.Format(ErrorMessages.InvalidTrackLength, 0));

			// Stripping runs before the length switch, so two 36-character lines joined by CR/LF
			// (74 characters) count as 72.
			ocrTrack = ocrTrack
				.Replace("\n", string.Empty)
				.Replace("\r", string.Empty)
				.Replace(" ", string.Empty);

			String currentDocType = ocrTrack.Substring(0, 1);

			if (!DocumentTypeIsValid(currentDocType))
				throw new InvalidIdentityDocumentException(string.Format(ErrorMessages.InvalidTrackData, currentDocType));

			if (DocumentIsPassport(currentDocType))
				return new Passport2OCRParser(ocrTrack).CreateIdentityDocument();

			switch (ocrTrack.Length) {
				case 72:
				return new IdentityDocument2OCRParser(ocrTrack).CreateIdentityDocument();
				case 90:
				return new IdentityDocument3OCRParser(ocrTrack).CreateIdentityDocument();
			}

			throw new InvalidIdentityDocumentException(string.Format(ErrorMessages.InvalidTrackLength, ocrTrack.Length));
		}

		private static bool DocumentIsPassport(string currentDocType)
		{
			return string.Compare(currentDocType, IdentityDocumentType.P.ToString(), true,
			                      global::System.Globalization.CultureInfo.InvariantCulture) == 0;
		}

		/// <summary>
		/// Compares case-insensitively in the invariant culture, so only enum members whose name is
		/// a single character can ever match.
		/// </summary>
		private bool DocumentTypeIsValid(string currentDocType)
		{
			return supportedDocumentTypes.Exists(docType => (string.Compare(currentDocType, docType.ToString(), true,
			                                                                global::System.Globalization.CultureInfo.InvariantCulture) == 0));
		}
	}
}
