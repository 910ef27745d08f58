/*
 * Checks machine-readable-zone parsing. The obsolete PassportValidation.parsePassportOcr turns a
 * two-line passport zone into PassportData, and IdentityDocumentFactory turns passport zones and
 * two- or three-line ID card zones into IdentityDocument objects. Both verify check digits and
 * report failures through their own exception types, whose messages the tests match exactly.
 */
using CyroNia.common.helper;
using CyroNia.common.IdentityDocument;
using CyroNia.common.passport;
using Xunit;

namespace GripsNow.Tests.Common
{
    public class IdentityDocumentTests
    {
        internal const string PassportLine1 = "P<D<<MUSTERMANN<<ERIKA<<<<<<<<<<<<<<<<<<<<<<";
        /// <summary>
        /// The line follows the ICAO 9303 passport layout: number and check digit, nationality,
        /// birth date and check digit, sex, expiry and check digit, optional data and a final
        /// composite check digit, 44 characters in all.
        /// </summary>
        internal const string PassportLine2 = "C01X00T478D<<6408125F2702283<<<<<<<<<<<<<<04";

        [Fact]
        public void PassportOcrLinesGivePassportData()
        {
#pragma warning disable 618
            // Warning 618 is suppressed because parsePassportOcr is marked obsolete; these lines
            // are joined by CRLF, while the next call joins them with no separator at all.
            PassportData data = PassportValidation.parsePassportOcr(PassportLine1 + "\r\n" + PassportLine2);
            // An unspecified sex (<) leaves the gender unset and the passport valid.
            PassportData unspecified = PassportValidation.parsePassportOcr(PassportLine1 + PassportLine2.Replace("6408125F", "6408125<"));
#pragma warning restore 618

            Assert.Equal(276, data.country);
            Assert.Equal("DEU", data.countryStr);
            Assert.Equal("MUSTERMANN", data.lastname);
            Assert.Equal("ERIKA", data.firstname);
            Assert.Equal("C01X00T47", data.number);
            // Nationality keeps its raw three characters, fillers included, unlike the issuing
            // country, which is mapped to 276 and DEU.
            Assert.Equal("D<<", data.nationality);
            Assert.Equal("640812", data.dateOfBirth);
            Assert.Equal("270228", data.expiration);
            Assert.Equal(PassportData.Gender.FEMALE, data.gender);
            Assert.Null(unspecified.gender);
        }

        [Fact]
        public void PassportOcrLinesGiveIdentityDocument()
        {
            IdentityDocument document = new IdentityDocumentFactory().CreateDocument(PassportLine1 + "\n" + PassportLine2);

            Assert.Equal("P", document.Type);
            Assert.Equal(276, document.CountryISOCode);
            Assert.Equal("DEU", document.CountryICAOCode);
            Assert.Equal("C01X00T47", document.Number);
            Assert.Equal(Gender.FEMALE, document.Gender);
        }

        [Fact]
        public void PassportWithWrongCheckDigitIsRejected()
        {
#pragma warning disable 618
            // Changing one birth-date digit breaks the second check digit, and the message gives
            // that digit's number.
            PassportDataException e = Assert.Throws<PassportDataException>(() =>
                PassportValidation.parsePassportOcr(PassportLine1 + PassportLine2.Replace("6408125", "6408135")));
#pragma warning restore 618
            Assert.Equal("incorrect checkdigit 2", e.Message);
        }

        [Fact]
        public void ThreeLineIdCardIsParsed()
        {
            // The three 30-character lines hold type, issuer and number first, then birth date,
            // sex, expiry and nationality, then the names.
            IdentityDocument document = new IdentityDocumentFactory().CreateDocument(
                "IDD<<T220001293<<<<<<<<<<<<<<<\n6408125F2702283D<<<<<<<<<<<<<4\nMUSTERMANN<<ERIKA<<<<<<<<<<<<<");

            Assert.Equal("I", document.Type);
            Assert.Equal("T22000129", document.Number);
            Assert.Equal(276, document.NationalityISOCode);
            Assert.Equal("MUSTERMANN", document.LastName);
            Assert.Equal("ERIKA", document.FirstName);
        }

        [Fact]
        public void TwoLineIdCardIsParsed()
        {
            // The two-line form uses 36-character lines and puts the names on the first line.
            IdentityDocument document = new IdentityDocumentFactory().CreateDocument(
                "I<D<<MUSTERMANN<<ERIKA<<<<<<<<<<<<<<\nT220001293D<<6408125F2702283<<<<<<<4");

            Assert.Equal("T22000129", document.Number);
            Assert.Equal(276, document.CountryISOCode);
            Assert.Equal("ERIKA", document.FirstName);
        }

        [Fact]
        public void IdCardWithWrongCompositeCheckDigitIsRejected()
        {
            // Only the last digit differs from the valid two-line card above, so the composite
            // check fails.
            InvalidIdentityDocumentException e = Assert.Throws<InvalidIdentityDocumentException>(() =>
                new IdentityDocumentFactory().CreateDocument("I<D<<MUSTERMANN<<ERIKA<<<<<<<<<<<<<<\nT220001293D<<6408125F2702283<<<<<<<5"));
            Assert.Equal("Incorrect Check Digit for 4", e.Message);
        }

        [Fact]
        public void UnknownDocumentTypeOrLengthIsRejected()
        {
            IdentityDocumentFactory factory = new IdentityDocumentFactory();

            Assert.Equal("Invalid Track Data X. Expected P, V, I or A",
                Assert.Throws<InvalidIdentityDocumentException>(() => factory.CreateDocument("X<D<<MUSTERMANN")).Message);
            Assert.Equal("Invalid Track Length 15",
                Assert.Throws<InvalidIdentityDocumentException>(() => factory.CreateDocument("I<D<<MUSTERMANN")).Message);
        }

        [Fact]
        public void UnknownIssuingCountryIsRejected()
        {
            InvalidIdentityDocumentException e = Assert.Throws<InvalidIdentityDocumentException>(() =>
                new IdentityDocumentFactory().CreateDocument("I<XYZMUSTERMANN<<ERIKA<<<<<<<<<<<<<<\nT220001293D<<6408125F2702283<<<<<<<4"));
            // StartsWith allows more text after the country code in the message.
            Assert.StartsWith("Invalid Country Code XYZ", e.Message);
        }
    }
}
