namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The refund totals for one VAT rate. Each rate has one entry in RefundPerVATI.
    /// </summary>
    public interface IRefundPerVATRate
    {
        /// <summary>
        /// The gross amount
        /// </summary>
        decimal GrossAmount { get; set; }

        /// <summary>
        /// The net amount
        /// </summary>
        decimal NetAmount { get; set; }

        /// <summary>
        /// The refund amount
        /// </summary>
        decimal RefundAmount { get; set; }

        /// <summary>
        /// The VAT amount
        /// </summary>
        decimal VATAmount { get; set; }

        /// <summary>
        /// The VAT rate
        /// </summary>
        decimal VatRate { get; set; }
    }
}
