using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// A refund service. It can be sold only when the purchase total is at least MinimumPurchase
    /// and the card is valid for at least MinimumCreditcardValidityInMonths.
    /// </summary>
    public interface IService
    {
        /// <summary>
        /// all payment methods supported on this desk (eg bank or card)
        /// </summary>
        IPaymentMethod[] AllowedPaymentMethodsI { get; set; }

        /// <summary>
        /// description for the service
        /// </summary>
        String Description { get; set; }

        /// <summary>
        /// the logical block as described in the logicalblocks for this service configuration
        /// </summary>
        ILogicalBlock LogicalBlockI { get; set; }

        /// <summary>
        /// the service cod
        /// </summary>
        String ServiceCode { get; set; }

        /// <summary>
        /// the ID of the service
        /// </summary>
        long ServiceID { get; set; }

        /// <summary>
        /// the service type (GRS)
        /// </summary>
        String ServiceType { get; set; }

        /// <summary>
        /// the minimum credit card validity in months to sell this service type
        /// </summary>
        int MinimumCreditcardValidityInMonths { get; set; }

        /// <summary>
        /// the minimum amount (TTC) to sell this service type
        /// </summary>
        decimal MinimumPurchase { get; set; }

    }
}
