/*
 * Checks bank-account validation. validateBankData returns a list of errors, empty when the data
 * passes, and also writes normalised values back into the BankAccountData it was given.
 * IBAN.checkIban and BIC.checkBic each check a single field.
 */
using CyroNia.common.bank;
using Xunit;

namespace GripsNow.Tests.Common
{
    public class BankTests
    {
        [Fact]
        public void ValidGermanIbanAndBicPass()
        {
            // Blanks and lower case in the IBAN are accepted; validation stores the IBAN compacted
            // and upper-cased and derives the bank country from it.
            BankAccountData data = new BankAccountData { iban = " de89 3704 0044 0532 0130 00 ", bic = "COBADEFFXXX", ownerLastname = "Muster" };

            Assert.Empty(new BankAccountValidation().validateBankData(data));
            Assert.Equal((short)276, data.bankCountryNr);
            Assert.Equal("DE89370400440532013000", data.iban);
        }

        [Fact]
        public void IbanWithWrongCheckDigitsIsInvalid()
        {
            // Only the last digit differs from the valid IBAN above, so the check digits no longer
            // fit.
            Assert.Equal(new[] { BankAccountValidation.Error.INVALID_IBAN }, IBAN.checkIban("DE89370400440532013001"));
        }

        [Fact]
        public void BicOfUnknownCountryIsInvalid()
        {
            Assert.Equal(new[] { BankAccountValidation.Error.INVALID_BIC }, BIC.checkBic("COBAXXFF"));
            Assert.Empty(BIC.checkBic("COBADEFF"));
        }

        [Fact]
        public void BicOfOtherCountryThanIbanIsReported()
        {
            BankAccountData data = new BankAccountData { iban = "DE89370400440532013000", bic = "BNPAFRPP" };

            Assert.Contains(BankAccountValidation.Error.UNEQUAL_BANK_COUNTRY, new BankAccountValidation().validateBankData(data));
        }

        [Fact]
        public void SwissGiroAccountNeedsClearingData()
        {
            // A Swiss account with a bank name but no IBAN or BIC is reported as missing its giro
            // data.
            BankAccountData data = new BankAccountData { bankCountryNr = 756, bankName = "UBS", ownerLastname = "Muster" };

            Assert.Contains(BankAccountValidation.Error.MISSING_GIRO_DATA, new BankAccountValidation().validateBankData(data));
        }
    }
}
