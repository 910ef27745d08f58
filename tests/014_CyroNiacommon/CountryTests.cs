/*
 * Checks country lookups. Iso3166 resolves alpha-2, alpha-3 and numeric codes to numeric codes and
 * to CountryProperties with name, EU membership and preferred currency. MNA-only regions borrow
 * their parent country's ISO codes, Passport maps passport country codes to countries, and
 * CountryCallingCodeUtil splits phone numbers by calling code.
 */
using CyroNia.common.util;
using PhoneNumber = CyroNia.common.util.xml.PhoneNumber;
using Xunit;

namespace GripsNow.Tests.Common
{
    public class CountryTests
    {
        [Fact]
        public void CountriesAreFoundByAlphaAndNumericCode()
        {
            Assert.Equal((short)276, Iso3166.get("DEU"));
            Assert.Equal((short)276, Iso3166.get("DE"));
            Iso3166.CountryProperties fra = Iso3166.getProperties((short?)250);
            Assert.Equal("FRA", fra.Alpha3);
            Assert.Equal("France", fra.Name);
            Assert.True(fra.isEU());
            Assert.Equal("EUR", fra.preferredCurrency().Alpha);
        }

        [Fact]
        public void UnknownCountryIsNullOrThrows()
        {
            // Lookups differ on unknown codes: getProperties and the numeric get return null,
            // while the alpha get throws Iso3166Exception, and lower-case codes are not valid.
            Assert.Null(Iso3166.getProperties("XX"));
            Assert.Null(Iso3166.get((short?)999));
            Assert.False(Iso3166.isCodeValid("de"));
            Assert.Throws<Iso3166Exception>(() => Iso3166.get("XX"));
        }

        [Fact]
        public void MnaOnlyRegionTakesItsParentsCodes()
        {
            // Region 901 keeps its own code but reports Germany's ISO code and alpha-3;
            // MNARegion.get maps a string plus a parent country to the region, or to null when
            // nothing matches.
            Iso3166.CountryProperties region = Iso3166.getProperties((short?)901);

            Assert.Equal((short)901, region.Code);
            Assert.Equal((short)276, region.getCode(Iso3166.Namespace.ISO3166));
            Assert.Equal("DEU", region.Alpha3);
            Assert.Equal((short?)901, MNARegion.get("27498", 276));
            Assert.Null(MNARegion.get("27499", 276));
        }

        [Fact]
        public void PassportCodesResolveToCountries()
        {
            Passport passports = new Passport();

            Assert.Equal((short)276, passports.Get("D").Iso3166Code);
            Assert.Equal("Germany", passports.GetPassPortCountryName("D", "en"));
            Assert.All(passports.GetAllGBCodePassports(), p => Assert.Equal((short)826, p.Iso3166Code));
        }

        [Fact]
        public void PhoneNumberIsSplitAtTheLongestCallingCode()
        {
            CountryCallingCodeUtil util = new CountryCallingCodeUtil();

            // The calling code 352 is split off after the 00 prefix, and the spaces in the rest
            // are dropped.
            PhoneNumber number = util.SplitPhoneNumber("00352 621 123456");
            Assert.Equal(352, number.CountryCallingCode);
            Assert.Equal("621123456", number.SubscriberNumber);
            Assert.Contains(util.GetCodes("CHE"), c => c.CallingCode == 41);
        }
    }
}
