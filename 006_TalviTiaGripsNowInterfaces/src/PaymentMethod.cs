/*
 * Describes a payment method by ID and description and links it to one LogicalBlock, with an
 * interface-typed view of that link for callers holding ILogicalBlock.
 */
namespace TalviTia.GripsNow.Interfaces
{
    using TalviTia.GripsNow.Interfaces.Data;
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    public class PaymentMethod : IPaymentMethod
    {

        [System.Runtime.Serialization.OptionalField()]
        private string DescriptionField;

        [System.Runtime.Serialization.OptionalField()]
        private long PaymentMethodIDField;

        /// <summary>
        /// Shared by LogicalBlock and LogicalBlockI, so a write through either replaces what the
        /// other returns.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private LogicalBlock LogicalBlockField;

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

        public long PaymentMethodID
        {
            get
            {
                return this.PaymentMethodIDField;
            }
            set
            {
                this.PaymentMethodIDField = value;
            }
        }
        public LogicalBlock LogicalBlock
        {
            get
            {
                return this.LogicalBlockField;
            }
            set
            {
                this.LogicalBlockField = value;
            }
        }

        /// <summary>
        /// XmlSerializer cannot handle interface members, so only LogicalBlock is written to XML.
        /// </summary>
        [XmlIgnore]
        public ILogicalBlock LogicalBlockI
        {
            get
            {
                return LogicalBlockField;
            }
            set
            {
                // An ILogicalBlock that is not a LogicalBlock, or null, stores null and drops any
                // earlier block without an error.
                LogicalBlockField = value as LogicalBlock;
            }
        }
        /// <summary>
        /// Default Display string
        /// </summary>
        public override string ToString()
        {
            // For example, PaymentMethodID 12 and Description "Card" give "12 - Card".
            return PaymentMethodID + " - " + Description;
        }
    }
}
