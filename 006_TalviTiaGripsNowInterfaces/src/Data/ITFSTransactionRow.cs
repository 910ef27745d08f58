/*
 * Line-item row for a transaction with good ID and descriptions, quantity, and row and unit
 * amounts, linked through TFSTransactionID.
 */
using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITFSTransactionRow
    {
        int Active { get; set; }
        DateTime CreationDate { get; set; }
        String GoodDescription { get; set; }
        String GoodDetailDescription { get; set; }
        long? GoodID { get; set; }
        /// <summary>
        /// Row and unit amounts, quantity and GoodID are nullable while RowVatRate is not, and
        /// adding nullables with + gives null if either side is null, so totals need an explicit
        /// default.
        /// </summary>
        decimal? RowGrossAmount { get; set; }
        decimal? RowNetAmount { get; set; }
        int? RowQuantity { get; set; }
        decimal? RowVatAmount { get; set; }
        decimal RowVatRate { get; set; }
        long TFSTransactionID { get; set; }
        long TFSTransactionRowID { get; set; }
        decimal? UnitGrossPrice { get; set; }
        decimal? UnitNetPrice { get; set; }
        decimal? UnitVatAmount { get; set; }
        DateTime UpdateDate { get; set; }
    }
}
