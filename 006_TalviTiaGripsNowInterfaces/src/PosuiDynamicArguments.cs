/*
 * Carries per-workstation values as four independent settable properties, with no validation and
 * no links between them; every value starts null.
 */
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Posui Dynamic Argument
    /// Child Shop Id
    /// </summary>
    public class PosuiDynamicArguments
    {
        private string _workStationChildShopId;
        /// <summary>
        /// Plain pass-through; an empty string and null are kept distinct.
        /// </summary>
        public string WorkStationChildShopId
        {
            get { return _workStationChildShopId; }
            set { _workStationChildShopId = value; }
        }

        /// <summary>
        /// Contigency Invoice Issuing Prefix
        /// </summary>
        private string _contingencyIssuingPrefix;
        public string ContingencyIssuingPrefix
        {
            get { return _contingencyIssuingPrefix; }
            set { _contingencyIssuingPrefix = value; }
        }


        /// <summary>
        /// PortOfEntry
        /// </summary>
        private object _portOfEntry;
        /// <summary>
        /// Typed object, so any value is accepted and readers must cast to the type they expect; a
        /// wrong guess fails only at the cast.
        /// </summary>
        public object PortOfEntry
        {
            get { return _portOfEntry; }
            set { _portOfEntry = value; }
        }

        /// <summary>
        /// StatusOfResidence
        /// </summary>
        private object _statusOfResidence;
        /// <summary>
        /// Uses the same object typing as PortOfEntry.
        /// </summary>
        public object StatusOfResidence
        {
            get { return _statusOfResidence; }
            set { _statusOfResidence = value; }
        }
    }
}
