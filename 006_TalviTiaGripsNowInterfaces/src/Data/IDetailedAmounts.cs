using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// An amounts line with good and per-unit data. For example, quantity 2 at a unit gross of 50
    /// should give a GrossAmount of 100.
    /// </summary>
    public interface IDetailedAmounts : IAmounts
    {
        /// <summary>
        /// The description of the good (eg. Perfume)
        /// </summary>
        String GoodDescription { get; set; }

        /// <summary>
        /// The detail description of the good (eg. Burberry Perfume 100ML)
        /// </summary>
        String GoodDetailDescription { get; set; }

        /// <summary>
        /// The good ID
        /// </summary>
        long GoodID { get; set; }

        /// <summary>
        /// The gross amount per unit (= Unit price)
        /// </summary>
        decimal UnitGrossAmount { get; set; }

        /// <summary>
        /// The net amount per unit
        /// </summary>
        decimal UnitNetAmount { get; set; }

        /// <summary>
        /// The VAT amount per unit
        /// </summary>
        decimal UnitVATAmount { get; set; }

        /// <summary>
        /// Item product code
        /// </summary>
        String ProductCode { get; set; }
    }
}
