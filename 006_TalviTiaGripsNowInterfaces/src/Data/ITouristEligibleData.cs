/*
 * Carries a tourist eligibility flag together with the tourist country code, both as settable
 * properties.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITouristEligibleData
    {
        /// <inheritdoc />
        bool IsTouristEligible
        {
            get;
            set;
        }

        /// <inheritdoc />
        int TouristCountryCode
        {
            get;
            set;
        }
    }
}
