using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// The numeric values are fixed explicitly so serialized responses keep their meaning if
    /// members are reordered.
    /// </summary>
    [Serializable]
    public enum TransactionResponseGroup
    {
        /// <summary>
        /// Response will include data about Links + Data about Tourist
        /// </summary>
        Full = 0,
        /// <summary>
        /// Response will include data about Links
        /// </summary>
        Overview = 1,
        /// <summary>
        /// Response will include data about corresponding Tourist 
        /// </summary>
        Tourist = 2,
        /// <summary>
        /// Response will include data about Date + Shop + Time
        /// </summary>
        DailyJournal = 3
    }
}
