/*
 * Holds one shop's invoice numbering settings, keyed by ShopId text, with a running number that
 * IncrementNumber advances by one.
 */
using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Invoice Item
    /// </summary>
    [Serializable]
    public class InvoiceItem
    {
        [XmlIgnore()]
        private string _prefix;
        [XmlIgnore()]
        private string _suffix;
        [XmlIgnore()]
        private string _delimiter;
        [XmlIgnore()]
        private string _shopId;
        /// <summary>
        /// Starts at -1 and stays there when the XML has no RunningNumber element; the first
        /// IncrementNumber then makes it 0.
        /// </summary>
        [XmlIgnore()]
        private int _runningNumber = -1;


        [XmlElement("Prefix")]
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        [XmlElement("Suffix")]
        public string Suffix
        {
            get { return _suffix; }
            set { _suffix = value; }
        }

        [XmlElement("Delimiter")]
        public string Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; }
        }

        [XmlElement("RunningNumber")]
        public int RunningNumber
        {
            get { return _runningNumber; }
            set { _runningNumber = value; }
        }

        /// <summary>
        /// InvoiceConfig.InvoiceByShopId matches this text exactly against the shop id's ToString,
        /// so "0042" does not match shop 42.
        /// </summary>
        [XmlElement("ShopId")]
        public string ShopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        public void IncrementNumber()
        {
            // In the default unchecked context, int.MaxValue wraps to int.MinValue.
            _runningNumber++;
        }
    }
}
