/*
 * Describes one good as plain serializable data: ID, description, category, VAT rate and enum ID,
 * and refund, luxury and default flags. Each property reads and writes its own field with no
 * checks, so values such as VATRate are stored exactly as given. The luxury and default flags are
 * left out of XML, but because they lack OptionalField they are required in binary streams.
 */
namespace TalviTia.GripsNow.Interfaces
{

    [System.SerializableAttribute()]
    public class Good : TalviTia.GripsNow.Interfaces.Data.IGood
    {

        /// <summary>
        /// OptionalField fields missing from a binary stream deserialize to their defaults: false,
        /// 0 or null.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private bool IsRefundableField;

        /// <summary>
        /// Stored as given; nothing ties it to VatEnumID or limits its range.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private decimal VATRateField;

        [System.Runtime.Serialization.OptionalField()]
        private string CategoryField;

        [System.Runtime.Serialization.OptionalField()]
        private string DescriptionField;

        [System.Runtime.Serialization.OptionalField()]
        private long GoodIDField;

        [System.Runtime.Serialization.OptionalField()]
        private int VatEnumIDField;

        /// <summary>
        /// Not OptionalField, so binary deserialization needs this value in the stream, while
        /// XmlIgnore on IsLuxury keeps it out of XML.
        /// </summary>
        private bool IsLuxuryField;

        private bool IsDefaultField;

        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                this.DescriptionField = value;
            }
        }

        public decimal VATRate
        {
            get
            {
                return this.VATRateField;
            }
            set
            {
                this.VATRateField = value;
            }
        }

        public int VatEnumID
        {
            get
            {
                return this.VatEnumIDField;
            }
            set
            {
                this.VatEnumIDField = value;
            }
        }

        public bool IsRefundable
        {
            get
            {
                return this.IsRefundableField;
            }
            set
            {
                this.IsRefundableField = value;
            }
        }

        public string Category
        {
            get
            {
                return this.CategoryField;
            }
            set
            {
                this.CategoryField = value;
            }
        }

        public long GoodID
        {
            get
            {
                return this.GoodIDField;
            }
            set
            {
                this.GoodIDField = value;
            }
        }

        /// <summary>
        /// An XML round trip always resets this to false, because XmlSerializer neither writes nor
        /// reads it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsLuxury
        {
            get
            {
                return this.IsLuxuryField;
            }
            set
            {
                this.IsLuxuryField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsDefault
        {
            get
            {
                return this.IsDefaultField;
            }
            set
            {
                this.IsDefaultField = value;
            }
        }
    }
}
