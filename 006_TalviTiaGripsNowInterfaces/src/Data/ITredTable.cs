/*
 * Holds all prefix rows as one settable array.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITredTable
    {
        ITred[] TredRowsI
        {
            get;
            set;
        }
    }
}
