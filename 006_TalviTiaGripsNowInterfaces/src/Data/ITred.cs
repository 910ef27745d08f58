/*
 * One row that maps the string prefixes PrefixFrom to PrefixTo onto a country code, with its own
 * long ID.
 */
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITred
    {
        int CountryCode
        {
            get;
            set;
        }

        string PrefixFrom
        {
            get;
            set;
        }

        string PrefixTo
        {
            get;
            set;
        }

        long TredID
        {
            get;
            set;
        }
    }
}
