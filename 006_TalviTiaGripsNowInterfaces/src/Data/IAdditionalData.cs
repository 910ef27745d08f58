/*
 * Settable contract grouping free text, a purchase date and two string reference numbers.
 */
using System;
namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IAdditionalData
    {
        String FreeText { get; set; }
        DateTime PurchaseDate { get; set; }
        String TourGuideNumber { get; set; }
        String ShopInvoiceNumber { get; set; }
    }
}
