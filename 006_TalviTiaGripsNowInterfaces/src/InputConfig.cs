/*
 * Holds card reader, bar code and magnetic stripe keyboard input settings, which XmlSerializer
 * reads and writes through the public element properties. Prefix and suffix values are kept
 * exactly as given, and the Decoded properties URL-decode them on every read, so the raw form is
 * what round-trips through XML. CopyTo pushes one instance's settings into another and overwrites
 * every value except the passport token lookup flag, which it can only turn on.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Web;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Input config from gripsnow.config
    /// CashLoj 90700
    /// </summary>
    [Serializable]
    public class InputConfig
    {
        [XmlIgnore()]
        private string ccReaderPort = null;
        [XmlIgnore()]
        private string ccReaderBaudRate = "9600";
        [XmlIgnore()]
        private string barCodePrefix = null;
        [XmlIgnore()]
        private string barCodeSuffix = null;
        [XmlIgnore()]
        private string msrKeyboardPrefix = null;
        [XmlIgnore()]
        private string msrKeyboardSuffix = null;
        /// <summary>
        /// Stays false when the XML has no PassportReaderTokenLookup element.
        /// </summary>
        [XmlIgnore()]
        private bool passportReaderTokenLookup = false;

        #region XML Element properties

        [XmlElement("CCReaderPort")]
        public string CCReaderPort
        {
            get
            {
                return this.ccReaderPort;
            }
            set
            {
                this.ccReaderPort = value;
            }
        }

        [XmlElement("CCReaderBaudrate")]
        public string CCReaderBaudrate
        {
            get
            {
                return this.ccReaderBaudRate;
            }
            set
            {
                this.ccReaderBaudRate = value;
            }
        }
        
        [XmlElement("BarCodePrefix")]
        public string BarCodePrefix
        {
            get { return this.barCodePrefix; }
            set
            {
                this.barCodePrefix = value;
            }
        }

        [XmlElement("BarCodeSuffix")]
        public string BarCodeSuffix
        {
            get { return this.barCodeSuffix; }
            set
            {
                this.barCodeSuffix = value;
            }
        }

        /// <summary>
        /// Computed on each read and excluded from XML; HttpUtility.UrlDecode turns %0D%0A into a
        /// carriage return and line feed, turns + into a space, and returns null when the raw value
        /// is null.
        /// </summary>
        [XmlIgnore]
        public string DecodedBarCodeSuffix
        {
            get { return HttpUtility.UrlDecode(barCodeSuffix); }
        }
        [XmlIgnore]
        public string DecodedBarCodePrefix
        {
            get { return HttpUtility.UrlDecode(barCodePrefix); }
        }

        [XmlElement("MsrKeyboardPrefix")]
        public string MsrKeyboardPrefix
        {
            get { return this.msrKeyboardPrefix; }
            set
            {
                this.msrKeyboardPrefix = value;
            }
        }

        [XmlElement("MsrKeyboardSuffix")]
        public string MsrKeyboardSuffix
        {
            get { return this.msrKeyboardSuffix; }
            set
            {
                this.msrKeyboardSuffix = value;
            }
        }

        [XmlElement("PassportReaderTokenLookup")]
        public bool PassportReaderTokenLookup
        {
            get { return this.passportReaderTokenLookup; }
            set { passportReaderTokenLookup = value; }
        }
        /// <summary>
        /// Applies the same decoding as the bar code pair to the stored MSR keyboard values.
        /// </summary>
        [XmlIgnore]
        public string DecodedMsrKeyboardSuffix
        {
            get { return HttpUtility.UrlDecode(msrKeyboardSuffix); }
        }
        [XmlIgnore]
        public string DecodedMsrKeyboardPrefix
        {
            get { return HttpUtility.UrlDecode(msrKeyboardPrefix); }
        }
        #endregion

        public void CopyTo(InputConfig target)
        {
            if (target == null)
            {
                target = new InputConfig(); 
            }
            // The raw, still-encoded values are copied, so the target's Decoded properties match
            // the source's; null values are copied too and clear whatever the target held.
            target.BarCodePrefix = this.barCodePrefix;
            target.BarCodeSuffix = this.barCodeSuffix;
            target.CCReaderBaudrate = this.ccReaderBaudRate;
            target.CCReaderPort = this.ccReaderPort;
            target.MsrKeyboardPrefix = this.msrKeyboardPrefix;
            target.MsrKeyboardSuffix = this.msrKeyboardSuffix;
            // Only switches the lookup on: an unset workstation is seeded on every read, and
            // copying false would undo the workstation's own choice.
            target.PassportReaderTokenLookup = target.passportReaderTokenLookup || this.passportReaderTokenLookup;
        }
    }
}
