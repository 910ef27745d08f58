/*
 * Cheque result contract that gathers identifiers, issue date, transaction ID, status and type
 * with nested refund, shop and tourist interfaces, payment and print objects, and per-line
 * detailed amounts.
 */
using System;
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ICheque
    {
        /// <summary>
        /// Custom parameters come only as an array here, whereas IChequeRequest exposes both a list
        /// and an array.
        /// </summary>
        ExtInfo[] CustomParameters { get; set; }
        String DocIdentifierDelimitedCode { get; set; }
        String DocIdentifierNumericCode { get; set; }
        DateTime IssueDate { get; set; }
        IRefundDetails RefundI { get; set; }
        IShopData ShopI { get; set; }
        ITouristDetails TouristI { get; set; }
        long TransactionID { get; set; }
        PaymentInformation PaymentInfo { get; set; }

        String FreeText { get; set; }
        String TourGuideNumber { get; set; }
        String ShopInvoiceNumber { get; set; }
        String Status { get; set; }
        DetailedAmounts[] Amounts { get; set; }
        String TransactionType { get; set; }
        Print Print { get; set; }
    }
}
