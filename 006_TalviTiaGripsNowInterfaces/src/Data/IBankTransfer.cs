using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The refund is paid as a bank transfer. All fields are free text, and no format is enforced
    /// here.
    /// </summary>
    public interface IBankTransfer
    {
        /// <summary>
        /// The account holder
        /// </summary>
        String AccountHolder { get; set; }

        /// <summary>
        /// The account number
        /// </summary>
        String AccountNumber { get; set; }

        /// <summary>
        /// The address of the bank
        /// </summary>
        String BankAddress { get; set; }

        /// <summary>
        /// The bank code
        /// </summary>
        String BankCode { get; set; }

        /// <summary>
        /// The bank name
        /// </summary>
        String BankName { get; set; }
    }
}
