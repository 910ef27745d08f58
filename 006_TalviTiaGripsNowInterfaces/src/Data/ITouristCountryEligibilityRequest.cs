namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// Both fields are numeric country codes, as in ICountry.CountryCode.
    /// </summary>
    public interface ITouristCountryEligibilityRequest
    {
        /// <summary>
        /// Numeric code of shop's country
        /// </summary>
        int ShopCountryCode { get; set; }

        /// <summary>
        /// Numeric code of tourist's country
        /// </summary>
        int TouristCountryCode { get; set; }
    }
}
