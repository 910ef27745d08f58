/*
 * Checks document and transaction identifiers. DIC parses 20-digit ids guarded by a Verhoeff check
 * digit, and shorter legacy ids with a country check digit that callers can disable. It also
 * builds ITRS, approval-slip and contingency ids that parse back. VerhoeffCheck and LuhnCheck are
 * tested directly, and STCParser reads transaction codes given a reference date, throwing
 * STCNotValidException with an error code on bad input.
 */
using System;
using CyroNia.common.dic;
using CyroNia.common.stc;
using CyroNia.common.util;
using Xunit;

namespace GripsNow.Tests.Common
{
    public class DocumentIdTests
    {
        [Fact]
        public void TwentyDigitDocumentIdIsParsed()
        {
            // The store 12345 and the serial 42 appear as plain digit groups inside the id.
            DIC dic = new DIC("05013312345000000423");

            Assert.Equal((short)250, dic.getCountry());
            Assert.Equal(1, dic.getRefundRule());
            Assert.Equal(12345, dic.getStore());
            Assert.Equal(42L, dic.getSerialNumber());
            Assert.True(dic.isEuro());
            Assert.True(dic.isRefundMutable());
            Assert.False(dic.isSTNExpected());
        }

        [Fact]
        public void DocumentIdWithWrongVerhoeffDigitIsRejected()
        {
            // Only the last digit differs from the valid id above, which breaks the Verhoeff
            // check.
            Assert.Throws<DICNotValidException>(() => new DIC("05013312345000000424"));
        }

        [Fact]
        public void LegacyDocumentIdIsParsedOnlyWhenAllowed()
        {
            DIC dic = new DIC("4961234500000042");

            Assert.Equal((short)276, dic.getCountry());
            Assert.Equal(12345, dic.getStore());
            Assert.Equal(42L, dic.getSerialNumber());
            Assert.Equal("496.12345.00000042", dic.getFormatted());
            // The second argument turns legacy parsing off, which gives TYPE_DISABLED instead of a
            // parse.
            DICNotValidException e = Assert.Throws<DICNotValidException>(() => new DIC("4961234500000042", false));
            Assert.Equal(DICNotValidException.Error.TYPE_DISABLED, e.ErrorCode);
        }

        [Fact]
        public void LegacyDocumentIdWithWrongCountryCheckDigitIsRejected()
        {
            // Changing 496 to 495 breaks the check digit that belongs to the country part.
            DICNotValidException e = Assert.Throws<DICNotValidException>(() => new DIC("4951234500000042"));
            Assert.Equal(DICNotValidException.Error.INVALID_CHECKDIGIT, e.ErrorCode);
        }

        [Fact]
        public void CreatedIdsParseAsTheirType()
        {
            DIC itrs = DIC.createItrsBarcodeGb(12345, 42, 1);
            Assert.Equal(DIC.Type.ITRS, itrs.getType());
            Assert.Equal(42L, itrs.getSerialNumber());

            string slip = DIC.createApprovalSlipId(7, 42);
            // The CAS id 7 and the serial 42 given at creation come back from parsing.
            DIC parsed = new DIC(slip, DIC.Type.APPROVAL_SLIP);
            Assert.Equal((short)7, parsed.getCasId());
            Assert.Equal(42L, parsed.getSerialNumber());
        }

        [Fact]
        public void VerhoeffCheckDigit()
        {
            // The Verhoeff digit for 236 is 3; swapping the last two digits, as in 2336, is
            // detected.
            Assert.Equal("2363", VerhoeffCheck.appendCheckDigit("236"));
            Assert.True(VerhoeffCheck.isValid("2363"));
            Assert.False(VerhoeffCheck.isValid("2336"));
        }

        [Fact]
        public void LuhnCheckDigit()
        {
            Assert.True(LuhnCheck.isValid("4111111111111111"));
            Assert.False(LuhnCheck.isValid("4111111111111121"));
            // A non-digit character makes the number invalid instead of throwing.
            Assert.False(LuhnCheck.isValid("41x1"));
        }

        [Fact]
        public void SeparatedTransactionCodeIsParsed()
        {
            // The year of the result matches the year of the reference date passed in; store,
            // desk, month, day and number come from the code itself.
            STC stc = STCParser.parse("123-56200.424", new DateTime(2026, 12, 14));

            Assert.Equal(123, stc.getStore());
            Assert.Equal(5, stc.getDesk());
            Assert.False(stc.VatOff);
            Assert.Equal(new DateTime(2026, 4, 10), new DateTime(stc.Year, stc.Month, stc.Day));
            Assert.Equal(42, stc.getNumber());
            Assert.Null(stc.getCountry());
        }

        [Fact]
        public void TransactionCodeWithCountryCarriesCountryAndCurrency()
        {
            STC stc = STCParser.parse("0496000123056200000424", new DateTime(2026, 12, 14));

            Assert.Equal((short)276, stc.getCountry());
            Assert.Equal("EUR", stc.getCurrency());
        }

        [Fact]
        public void TransactionCodeWithWrongLuhnDigitIsRejected()
        {
            // The reference date may be null here; the wrong Luhn digit is reported as
            // INVALID_CONTENT.
            STCNotValidException e = Assert.Throws<STCNotValidException>(() => STCParser.parse("000123056200000425", null));
            Assert.Equal(STCNotValidException.INVALID_CONTENT, e.ErrorCode);
        }
    }
}
