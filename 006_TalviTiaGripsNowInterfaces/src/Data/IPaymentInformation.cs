using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The payment methods are checked in order: bank cheque first, then bank transfer, then credit
    /// card.
    /// </summary>
    public interface IPaymentInformation
    {
        /// <summary>
        /// Activates the cash in store payment method.
        /// </summary>
        bool CashInStore { get; set; }

        /// <summary>
        /// Payment on the alternative address if the flag is set to true.
        /// </summary>
        IBankCheque BankChequeI { get; set; }

        /// <summary>
        /// Payment as a bank transfer if the bank cheque option has not been set. The option can be configured in the configuration.
        /// </summary>
        IBankTransfer BankTransferI { get; set; }

        /// <summary>
        /// Payment as a credit card refund if bank cheque and bank transfer are not activated. The option can be configured in the configuration.
        /// </summary>
        ICreditCardInformation CreditCardI { get; set; }
    }
}
