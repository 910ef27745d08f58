using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    /// <summary>
    /// The input for issuing a cheque. The list and the array both hold custom parameters, and
    /// which one is read is left to the implementation.
    /// </summary>
    public interface IChequeRequest
    {
        List<ExtInfo> CustomParameterList { get; set; }
        ExtInfo[] CustomParameters { get; set; }

        /// <summary>
        /// The cheque details.
        /// </summary>
        IChequeDetails ChequeDetailsI { get; set; }

        /// <summary>
        /// The payment information; only checked if non-standard payment is specified in the shop.
        /// </summary>
        IPaymentInformation PaymentInfoI { get; set; }

        /// <summary>
        /// The desk address; note that the desk ID is coherence checked.
        /// </summary>
        IShopInformation ShopInfoI { get; set; }

        /// <summary>
        /// The tourist information; note that the up-to-date globally configured tourist eligibility rules are checked on the server.
        /// </summary>
        ITouristDetails TouristInfoI { get; set; }

        /// <summary>
        /// Free text field
        /// </summary>
        String FreeText { get; set; }

        /// <summary>
        /// Specifies the date format to use while rendering the cheque. Value will be found in CTS\DayNamingStyles table. Default value is GBR
        /// </summary>
        String DateFormat { get; set; }

        /// <summary>
        /// Specifies the culture to use while rendering the cheque. Value will be found in CTS\Cultures table. Default value is en-GB
        /// </summary>
        String Culture { get; set; }

        /// <summary>
        /// Aditional shop invoice number
        /// </summary>
		String ShopInvoiceNumber { get; set; }

        /// <summary>
        /// allows to set a personal number known always by the tourist. Useful in case of two shops using a shared DeskID : the tourist will know his ref number wherever he makes the purchase.
        /// </summary>
        String TourGuideNumber { get; set; }

        /// <summary>
        /// The purchase date of the cheque
        /// </summary>
        DateTime PurchaseDate { get; set; }

        /// <summary>
        /// States wether or not the tourist identity has been checked (i.e. passport checked, ID card checked etc...).
        /// </summary>
        bool IsIdentityChecked { get; set; }

        /// <summary>
        /// The transaction type of the cheque. Known values are NORMAL, REPLACEMENT, PARTIALREPLACEMENT and REEDIT
        /// </summary>
        String TransactionType { get; set; }

        /// <summary>
        /// The sales assistant's code
        /// </summary>
        String SalesAssistantCode { get; set; }

        /// <summary>
        /// Identifies what created the request. It is not interpreted in this contract.
        /// </summary>
        String CreatorTrait { get; set; }
    }
}
