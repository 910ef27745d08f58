using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// This is the result of a VatOff calculation.
    /// </summary>
    public interface IVatOffResult
    {
        /// <summary>
        /// Gets or sets the vat off date limit. After this date VatOff will we not possible.
        /// </summary>
        /// <value>
        /// The vat off date limit. After this date VatOff will we not possible.
        /// </value>
        DateTime? PoxLimitDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the total payment.
        /// </summary>
        /// <value>
        /// The total payment.
        /// </value>
        decimal TotalPayment
        {
            get;
            set;
        }

        /// <summary>
        /// TravellerFeeI has only a getter here and cannot be replaced through this interface.
        /// </summary>
        ITravellerFee TravellerFeeI
        {
            get;
        }

        /// <summary>
        /// Gets or sets the vat off discount.
        /// </summary>
        /// <value>
        /// The vat off discount.
        /// </value>
        decimal VatOffDiscount
        {
            get;
            set;
        }
    }
}
