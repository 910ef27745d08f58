using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The totals of a refund. TotalNetAmount counts only when TotalNetAmountIsSet is true, since 0
    /// can also be a real value.
    /// </summary>
    public interface IRefundDetails
    {
        /// <summary>
        /// The collection of VAT refunds per VAT rate
        /// </summary>
        IRefundPerVATRate[] RefundPerVATI { get; set; }

        /// <summary>
        /// The total debit amount
        /// </summary>
        decimal TotalDebitAmount { get; set; }

        /// <summary>
        /// The total fee
        /// </summary>
        decimal TotalFeeAmount { get; set; }

        /// <summary>
        /// The total gross amount
        /// </summary>
        decimal TotalGrossAmount { get; set; }

        /// <summary>
        /// The total refund amount
        /// </summary>
        decimal TotalRefundAmount { get; set; }

        /// <summary>
        /// The total VAT amount
        /// </summary>
        decimal TotalVATAmount { get; set; }

        /// <summary>
        /// The total net amount
        /// </summary>
        decimal TotalNetAmount { get; set; }

        /// <summary>
        /// Administrative charge
        /// </summary>
        decimal AdminCharge { get; set; }

        /// <summary>
        /// Total amount of ETs (equipment taxes)
        /// </summary>
        decimal TotalETAmount { get; set; }

        /// <summary>
        /// Total amount of ICTs (intermediates product taxes)
        /// </summary>
        decimal TotalICTAmount { get; set; }

        /// <summary>
        /// Total amount of taxes (ets and icts)
        /// </summary>
        decimal TotalTaxAmount { get; set; }

        /// <summary>
        /// indicates wether totalnetamount is set with valid value
        /// </summary>
        Boolean TotalNetAmountIsSet { get; set; }

    }
}
