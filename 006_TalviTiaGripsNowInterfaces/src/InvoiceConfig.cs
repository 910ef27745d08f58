using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Configuration Data for Invoice Number to be printed on
    /// The configue desk receipt and replace %Invoice% with InvoiceNumber
    /// Prefix + Counter + Suffix
    /// </summary>
    [Serializable]
    public class InvoiceConfig
    {
        [XmlIgnore()]
        private List<InvoiceItem> _invoice = new List<InvoiceItem>();

        [XmlElement("Invoice")]
        public List<InvoiceItem> Invoice
        {
            get { return _invoice; }
            set { _invoice = value; }
        }


        /// <summary>
        /// Get InvoiceConfig item on respective ShopId
        /// </summary>
        /// <param name="shopId">ShopId</param>
        public InvoiceItem InvoiceByShopId(long shopId)
        {
            InvoiceItem InvoiceItemOut = null;
            // ShopId is matched as text against shopId.ToString(), so "042" or " 42" never matches
            // 42. Items with a null or empty ShopId are skipped. With duplicates the first match
            // wins, and the result is null when none match.
            if (_invoice.Exists(item => !string.IsNullOrEmpty(item.ShopId) && item.ShopId.Equals(shopId.ToString())))
            {
                InvoiceItemOut = _invoice.Find(item => !string.IsNullOrEmpty(item.ShopId) && item.ShopId.Equals(shopId.ToString()));
            }
            return InvoiceItemOut;
        }
    }
}
