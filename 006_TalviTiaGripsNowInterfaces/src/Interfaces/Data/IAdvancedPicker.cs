/*
 * A selectable entry with a name and a string identifier, both settable.
 */
namespace TalviTia.GripsNow.Interfaces.Interfaces.Data
{
    public interface IAdvancedPicker
    {
        string Name
        {
            get;
            set;
        }

        string Id
        {
            get;
            set;
        }
    }
}
