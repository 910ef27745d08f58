using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// A payment method that a service allows, tied to its logical block.
    /// </summary>
    public interface IPaymentMethod
    {
        /// <summary>
        /// description for payment method
        /// </summary>
        String Description { get; set; }

        /// <summary>
        /// reference to the logical block this payment method is declared for (Bank, CreditCard)
        /// </summary>
        ILogicalBlock LogicalBlockI { get; set; }

        /// <summary>
        /// ID for this payment method
        /// </summary>
        long PaymentMethodID { get; set; }
    }
}
