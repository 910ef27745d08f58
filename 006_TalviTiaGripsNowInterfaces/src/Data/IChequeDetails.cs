using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The purchase lines and chosen service of a cheque request.
    /// </summary>
    public interface IChequeDetails
    {
        /// <summary>
        /// The array of amounts
        /// </summary>
        IAmounts[] AmountsI { get; set; }

        /// <summary>
        /// The service ID
        /// </summary>
        long ServiceID { get; set; }

        /// <summary>
        /// Contains VAT-Off data
        /// </summary>.
        IVatOffData VatOffDataI{ get; set; }        
    }
}
