using System.Linq;
using System.Xml.Serialization;
namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Tourist Eligibility Request 
    /// for calling future service such as CalLog, Rule 
    /// This clas should be inherit from the respective service request class
    /// </summary>
    public class TouristEligibilityRequest : TouristEligibleRequest
    {
        #region Constructor
        /// <summary>
        /// Adds nothing to TouristEligibleRequest; the constructor only runs the base one.
        /// </summary>
        public TouristEligibilityRequest()
        {

        }
        #endregion
    }
}
