/*
 * Subclasses DetailedAmounts with only an empty constructor, adding no members.
 */
namespace I1UserInterface
{
    public class SIAmountDetails : TalviTia.GripsNow.Interfaces.DetailedAmounts
    {
        public SIAmountDetails()
        {
        }
    }
}
