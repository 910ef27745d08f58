/*
 * Result holding a single flag for a tourist country eligibility check.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITouristCountryEligibilityResult
    {
        bool IsTouristCountryEligible { get; set; }
    }
}
