/*
 * Holds a form's receipts, the properties used to choose its rounding rule, and the totals
 * RoundingEngine fills in. The engine also records the chosen rule and its Id here.
 */
using System.Collections.Generic;

namespace CyroNia.Library.Rounding
{
    public class TaxFreeForm
    {
        /// <summary>
        /// Values are held as strings and compared exactly during rule selection.
        /// </summary>
        internal Dictionary<string, string> properties;

        public TaxFreeForm()
        {
          TotalAmount = new Amount();
          TotalAmountPerTaxRate =
            new AmountPerTaxRate() { Items = new Dictionary<decimal, Amount>() };

          ReceiptList = new List<Receipt>();

          properties = new Dictionary<string, string>();
        }

        public string RoundingRuleID { get; set; }

        public RoundingRule RoundingRule { get; set; }

        /// <summary>
        /// Stores value.ToString() and replaces any earlier value for the same key. Keys are
        /// case-sensitive here, though rule matching ignores key case.
        /// </summary>
        public void SetProperty(string key, object value)
        {
          if (!properties.ContainsKey(key))
          {
            properties.Add(key, value.ToString());
          }
          else
          {
            properties[key] = value.ToString();
          }
        }

        /// <summary>
        /// Returns the same receipt so the caller can go on adding items to it.
        /// </summary>
        public Receipt AddReceipt(Receipt receipt)
        {
            if (ReceiptList == null)
            {
                ReceiptList = new List<Receipt>();
            }
            ReceiptList.Add(receipt);
            return receipt;
        }

        public AmountPerTaxRate TotalAmountPerTaxRate { get; internal set; }
        public Amount TotalAmount { get; internal set; }
        public List<Receipt> ReceiptList { get; internal set; }
    }
}
