/*
 * Checks TokenUtil, which turns cards, passports, document ids, mobile numbers and contingency ids
 * into Tokens and parses them back. Each lookup value is a type letter, a plus sign and a payload,
 * and each token also carries a display value. Own and other cards keep their number in the lookup
 * value, while credit and debit cards carry a hash and need their mask to be validated. Malformed
 * input throws IllegalTokenException, apart from a bad passport number.
 */
using System;
using CyroNia.common.card;
using CyroNia.common.dic;
using CyroNia.common.token;
using Xunit;

namespace GripsNow.Tests.Common
{
    public class TokenTests
    {
        [Fact]
        public void CardTokensOfEachCardKindParseBack()
        {
            // Spaces in the number are dropped, and a card in the own-card range gets the letter
            // G.
            Token cyronia = TokenUtil.getCardToken(new IsoCard("9990 0000 0000 0128"));
            Assert.Equal("G+9990000000000128", cyronia.lookupValue);
            Assert.Equal(TokenType.CARD_CYRONIA, TokenUtil.parseToken(cyronia.lookupValue).tokenType);

            Token other = TokenUtil.getCardToken(new IsoCard(8000000000000128L));
            Assert.Equal("O+8000000000000128", other.lookupValue);
            Assert.Equal(TokenType.CARD_OTHER, TokenUtil.parseToken(other.lookupValue).tokenType);

            // PCI DSS cards are looked up by their SHA-256 hash and shown by their mask.
            Token credit = TokenUtil.getCardToken(new IsoCard(4111111111111111L));
            Assert.StartsWith("C+", credit.lookupValue);
            // Substring(2) skips the type letter and the plus sign before the Base64 payload is
            // decoded.
            Assert.Equal(32, Convert.FromBase64String(credit.lookupValue.Substring(2)).Length);
            Assert.Equal("411111******1111", credit.isoCardMask);
            // The display value keeps only the last four digits.
            Assert.Equal("*****1111", credit.displayValue);
            Assert.Equal(TokenType.CREDITCARD, TokenUtil.validateToken(credit.lookupValue, credit.isoCardMask).tokenType);

            Token debit = TokenUtil.getCardToken(new IsoCard(4508000000000009L));
            Assert.StartsWith("B+", debit.lookupValue);
            Assert.Equal(TokenType.DEBITCARD, TokenUtil.validateToken(debit.lookupValue, debit.isoCardMask).tokenType);
        }

        [Fact]
        public void CardTokenWithWrongTypeLetterOrCheckDigitIsRejected()
        {
            // The number belongs to an own card, so the letter O does not fit it; a number that
            // fails the Luhn check cannot become a token at all.
            Assert.Throws<IllegalTokenException>(() => TokenUtil.parseToken("O+9990000000000128"));
            Assert.Throws<IllegalTokenException>(() => TokenUtil.getCardToken(new IsoCard(4111111111111112L)));
            // a hashed token needs the card mask to be validated
            Token credit = TokenUtil.getCardToken(new IsoCard(4111111111111111L));
            Assert.Throws<IllegalTokenException>(() => TokenUtil.validateToken(credit.lookupValue, null));
        }

        [Fact]
        public void PassportTokenParsesBack()
        {
            // The number is trimmed and upper-cased, and the display value shows the country by
            // its alpha-3 code.
            Token token = TokenUtil.getPassportToken(276, " c01x00t47");

            Assert.Equal("I+276+C01X00T47", token.lookupValue);
            Assert.Equal("DEU/C01X00T47", token.displayValue);
            Token parsed = TokenUtil.parseToken(token.lookupValue);
            Assert.Equal(TokenType.PASSPORT, parsed.tokenType);
            Assert.Equal("DEU/C01X00T47", parsed.displayValue);
            // TokenParser.get accepts the alpha-3 country form joined with a plus sign and builds
            // the same lookup value.
            Assert.Equal(token.lookupValue, TokenParser.get("DEU+C01X00T47").lookupValue);
        }

        [Fact]
        public void PassportTokenOfUnknownCountryOrBadNumberIsRejected()
        {
            Assert.Throws<IllegalTokenException>(() => TokenUtil.getPassportToken(999, "C01X00T47"));
            // A bad number is reported through the passport validation's own exception, not
            // IllegalTokenException.
            Assert.Throws<CyroNia.common.passport.PassportDataException>(() => TokenUtil.getPassportToken(276, "C0-"));
        }

        [Fact]
        public void DocumentIdTokenParsesBack()
        {
            Token token = TokenUtil.getDocIdToken("0501.3312345.00000042.3");

            Assert.Equal(TokenType.DOC_ID, token.tokenType);
            // The lookup value lists refund rule, country, store and serial, the same parts DIC
            // reads from the id, while the display value regroups the 20 digits.
            Assert.Equal("D+1+250+12345+42", token.lookupValue);
            Assert.Equal("050133.12345.0000.00423", token.displayValue);
            Token parsed = TokenUtil.parseToken(token.lookupValue);
            Assert.Equal((short)250, parsed.tokenValues.country);
            Assert.Equal(42L, parsed.tokenValues.serialNumber);
            // A store written with a leading zero is rejected.
            Assert.Throws<IllegalTokenException>(() => TokenUtil.parseToken("D+1+250+012345+42"));
        }

        [Fact]
        public void MobilePhoneTokenParsesBack()
        {
            Token token = TokenUtil.getMobilePhoneToken("+49 170-1234567");

            // The plus sign, spaces and dash are dropped from the lookup value, and the display
            // value writes the plus sign as 00.
            Assert.Equal("M+491701234567", token.lookupValue);
            Assert.Equal("00491701234567", token.displayValue);
            Assert.Equal(TokenType.MOBILE_PHONE, TokenUtil.parseToken(token.lookupValue).tokenType);
            Assert.Throws<IllegalTokenException>(() => TokenUtil.getMobilePhoneToken("0049 170"));
        }

        [Fact]
        public void ContingencyTokenParsesBack()
        {
            string id = DIC.createContingencyId(42);
            Token token = TokenUtil.getDocIdToken(id);

            Assert.Equal(TokenType.CONTINGENCY, token.tokenType);
            // A contingency id is kept whole after T+ and comes back unchanged from parsing.
            Assert.Equal("T+" + id, token.lookupValue);
            Assert.Equal(id, TokenUtil.parseToken(token.lookupValue).tokenValues.contingencyId);
        }

        [Fact]
        public void UnknownTypeLetterIsRejected()
        {
            IllegalTokenException e = Assert.Throws<IllegalTokenException>(() => TokenUtil.parseToken("X+123"));
            Assert.Contains("illegal tokentype", e.Message);
        }
    }
}
