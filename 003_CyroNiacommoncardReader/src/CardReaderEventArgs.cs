/*
 * Turns the raw track strings from a card reader into parsed event data. An OCR read parses the
 * first track into an identity document, and a document of type "P" also gets legacy passport data
 * and a passport token. An MSR read parses one or two tracks into ISO card data, and a card token
 * is derived from that. Any failure while parsing is stored in Exception rather than thrown, so
 * consumers should check Exception before using the parsed properties.
 */
using System;

namespace CyroNia.common.cardReader
{
    using CyroNia.common.passport;
    using CyroNia.common.token;
    using CyroNia.common.IdentityDocument;
    using CyroNia.common.card;
	using System.Globalization;

	public class CardReaderEventArgs : EventArgs
	{
		#region Constructors

		public CardReaderEventArgs(DocumentType type, String[] trackData)
		{
			// These are assigned before the try, so they stay available even when parsing fails.
			this.TrackData = trackData;
			this.DocumentType = type;

			try
			{
				switch (type)
				{
					case DocumentType.OCR:
						{
							IdentityDocumentFactory factory = new IdentityDocumentFactory();
							this.IdentityDocument = factory.CreateDocument(trackData[0]);

							if (this.DocumentIsPassport(this.IdentityDocument.Type))
							{
								this.PassportData = TranslateToPassportData(this.IdentityDocument); // for backwards compatibility for MrvOcrParser client of IPOS
								this.Token = GenerateTokenFromPassport(this.IdentityDocument);
							}
							break;
						}
					case DocumentType.MSR:
						// A single-track read passes an empty string as the second track.
						if (trackData.Length == 1)
						{
							this.IsoCardData = new CardParser().parseCardData(trackData[0], string.Empty);
						}
						else
						{
							this.IsoCardData = new CardParser().parseCardData(trackData[0], trackData[1]);
						}
						// If parsing threw, IsoCard and Token stay null and only Exception is set.
						this.IsoCard = IsoCardData.isoCard;
						this.Token = TokenUtil.getCardToken(IsoCard);
						break;
					// For BCR and NoValidDocumentType only the raw tracks and type are kept.
					default:
						break;
				}
			}
			catch (Exception exception)
			{
				// Exceptions cannot be thrown on callbacks, so we need to store this exception.
				this.Exception = exception;
			}
		}
		#endregion

		#region Properties

		public DocumentType DocumentType { get; private set; }

		public Exception Exception { get; private set; }

		public IdentityDocument IdentityDocument { get; private set; }

		public IsoCard IsoCard { get; private set; }

		public IsoCardData IsoCardData { get; private set; }

		//the rest is already deprecated but kept for backwards compatibility, IdentityDocument should be used
		public PassportData PassportData { get; private set; }

		public Token Token { get; private set; }

		public String[] TrackData { get; private set; }

		#endregion
		
		#region private methods

		private Token GenerateTokenFromPassport(IdentityDocument identityDocument)
		{
			Int32? countryIsoCodeInt = identityDocument.CountryISOCode;
			// The throw is caught by the constructor, so IdentityDocument and PassportData remain
			// set while Token stays null.
			if (!countryIsoCodeInt.HasValue)
			{
				throw new Exception("Cannot generate Token if countryIsoCode is null.");
			}

			short countryIsoCode = (short)(int)countryIsoCodeInt;
			return TokenUtil.getPassportToken(countryIsoCode, identityDocument.Number);
		}

		// this is for backwards compatability with MrvOcrParser parsed results
		private PassportData TranslateToPassportData(IdentityDocument identityDocument)
		{
			PassportData passportData = new PassportData();
			passportData.countryStr = identityDocument.CountryICAOCode;
			passportData.country = identityDocument.CountryISOCode;
			passportData.dateOfBirth = identityDocument.DateOfBirth;
			passportData.expiration = identityDocument.ExpirationDate;
			passportData.firstname = identityDocument.FirstName;
			passportData.lastname = identityDocument.LastName;
			passportData.nationality = identityDocument.NationalityICAOCode;
			passportData.number = identityDocument.Number;
			// Hard-coded because this is only called after DocumentIsPassport matched.
			passportData.type = "P";
			var gender = identityDocument.Gender;
			// When gender is absent, passportData.gender is left unassigned.
			if (gender != null)
			{
				passportData.gender = (PassportData.Gender?)identityDocument.Gender;
			}
			return passportData;
		}
		private Boolean DocumentIsPassport(String documentType)
		{
			// The match ignores case, so "p" and "P" both count; a null type does not match.
			return String.Compare(documentType, "P", true, CultureInfo.InvariantCulture) == 0;
		}
		
		#endregion private methods
	}
}
