/*
 * Checks card handling. CardParser turns magnetic-stripe track 1 and track 2 text into IsoCardData
 * with number, name, expiry, vendor and an IsoCard that masks the number, and it throws
 * CardParsingExcepiton on bad input. IsoCard maps a number to a vendor and sub-type through number
 * ranges, and isValid needs both a fitting Luhn digit and a payment-target number.
 * CardDefinitionReader serves those ranges per country code, so the payment-target and token flags
 * can differ between countries.
 */
using System.Linq;
using CyroNia.common.card;
using CyroNia.common.card.xml;
using Xunit;

namespace GripsNow.Tests.Common
{
    public class CardTests
    {
        [Fact]
        public void CardTracksGiveCardData()
        {
            // Track 1 holds the number, the name as last name, slash, first name, and a year-month
            // expiry; track 2 repeats number and expiry after the equals sign.
            IsoCardData data = new CardParser().parseCardData(
                "%B4111111111111111^DOE/JOHN MR^2512101000000000000000000?",
                ";4111111111111111=25121010000000000000?");

            Assert.Equal(4111111111111111L, data.cardNr);
            Assert.Equal("DOE", data.lastName);
            Assert.Equal("JOHN MR", data.firstName);
            Assert.Equal((short)2025, data.expiryYear);
            Assert.Equal((short)12, data.expiryMonth);
            Assert.Equal(IsoCard.Vendor.VISA, data.vendor);
            Assert.Equal(IsoCard.VendorSubType.CREDITCARD, data.VendorSubType);
            Assert.Equal("411111******1111", data.isoCard.getMaskedValue());
        }

        [Fact]
        public void SecondTrackAloneIsEnough()
        {
            // Track 2 text without its start and end sentinels is enough; with no track 1 there is
            // no name.
            IsoCardData data = new CardParser().parseCardData("5555555555554444=2707", string.Empty);

            Assert.Equal(IsoCard.Vendor.MASTER, data.vendor);
            Assert.Null(data.lastName);
            Assert.Equal((short)7, data.expiryMonth);
        }

        [Fact]
        public void BadTracksAreRejected()
        {
            CardParser parser = new CardParser();

            // Rejected in turn: no track data, an expiry month of 13, a number that is too short,
            // and two tracks carrying different numbers.
            Assert.Throws<CardParsingExcepiton>(() => parser.parseCardData("", null));
            Assert.Throws<CardParsingExcepiton>(() => parser.parseCardData(";4111111111111111=2513?", ""));
            Assert.Throws<CardParsingExcepiton>(() => parser.parseCardData("%B41111^DOE/JOHN^2512?", ""));
            Assert.Throws<CardParsingExcepiton>(() => parser.parseCardData("%B4111111111111111^DOE/JOHN^2512?", ";5555555555554444=2512?"));
        }

        [Fact]
        public void VendorComesFromTheFirstMatchingRange()
        {
            Assert.Equal(IsoCard.Vendor.AMEX, IsoCard.getVendor(378282246310005L));
            Assert.Equal(IsoCard.Vendor.DINERS, IsoCard.getVendor(30569309025904L));
            Assert.Equal(IsoCard.VendorSubType.DEBITCARD, IsoCard.getVendorSubType(4508000000000009L));
            Assert.Equal(IsoCard.VendorSubType.CREDITCARD, IsoCard.getVendorSubType(4532015112830366L));
            Assert.Equal(IsoCard.Vendor.UNKNOWN, IsoCard.getVendor(1234567890123456L));
            // Only the leading and trailing digits survive in a masked number, and they are enough
            // to find the vendor.
            Assert.Equal(IsoCard.Vendor.VISA, IsoCard.getVendorMaskedCard("411111******1111"));
        }

        [Fact]
        public void CardIsValidOnlyWithCheckDigitAndPaymentTarget()
        {
            Assert.True(new IsoCard(4111111111111111L).isValid());
            Assert.False(new IsoCard(4111111111111112L).isValid());
            // Text that is not a card number makes the card invalid instead of throwing.
            Assert.False(new IsoCard("4111 abc").isValid());
            // own cards are tokens but no payment target
            Assert.True(new IsoCard(9990000000000128L).isValidToken());
            Assert.False(new IsoCard(9990000000000128L).isValid());
        }

        [Fact]
        public void CountrySettingsDecidePaymentTargetAndToken()
        {
            CardDefinitionReader reader = CardDefinitionReader.getCardDefinitionReader();

            CardNumberRange cupInSingapore = reader.getRangeListCompressed(702).First(r => r.vendor == IsoCard.Vendor.CUP);
            CardNumberRange cupInGermany = reader.getRangeListCompressed(276).First(r => r.vendor == IsoCard.Vendor.CUP);
            Assert.True(cupInSingapore.paymentTarget);
            Assert.False(cupInGermany.paymentTarget);
            Assert.False(reader.getRangeListCompressed(840).First(r => r.vendor == IsoCard.Vendor.OTHER).token);
            // A country code with no settings gives null instead of a list.
            Assert.Null(reader.getRangeListCompressed(1));
        }
    }
}
