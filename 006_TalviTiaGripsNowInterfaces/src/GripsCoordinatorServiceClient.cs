/*
 * Declares an empty class with no members, fields or behaviour.
 */
namespace TalviTia.GripsNow.Interfaces
{
    public class GripsCoordinatorServiceClient
    {
    }
}
