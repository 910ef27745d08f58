/*
 * Describes a service: ID, code, type, description, a minimum purchase, a minimum card validity in
 * months, the payment methods it allows and its logical block. Serializers see the concrete
 * properties. The XmlIgnore interface views share the same fields: they convert payment methods
 * through Converter and keep the block only if it is a LogicalBlock.
 */
namespace TalviTia.GripsNow.Interfaces
{
    using TalviTia.GripsNow.Interfaces.Data;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Linq;

    [System.SerializableAttribute()]
    public class Service : IService
    {

        [System.Runtime.Serialization.OptionalField()]
        private string DescriptionField;

        [System.Runtime.Serialization.OptionalField()]
        private string ServiceCodeField;

        [System.Runtime.Serialization.OptionalField()]
        private long ServiceIDField;

        [System.Runtime.Serialization.OptionalField()]
        private PaymentMethod[] AllowedPaymentMethodsField;

        [System.Runtime.Serialization.OptionalField()]
        private LogicalBlock LogicalBlockField;

        /// <summary>
        /// Stored as an int with no range check; 0 when unset or absent from the stream.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private int MinimumCreditcardValidityInMonthsField;

        /// <summary>
        /// Unlike its neighbours, this field has no OptionalField, so it must be present when a
        /// binary stream is deserialized.
        /// </summary>
        private string ServiceTypeField;

        /// <summary>
        /// Decimal keeps amounts exact; it defaults to 0 when absent, and nothing here checks that
        /// it is non-negative.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private decimal MinimumPurchaseField;

        public string ServiceType
        {
            get
            {
                return this.ServiceTypeField;
            }
            set
            {
                this.ServiceTypeField = value;
            }
        }

        public int MinimumCreditcardValidityInMonths
        {
            get
            {
                return this.MinimumCreditcardValidityInMonthsField;
            }
            set
            {
                this.MinimumCreditcardValidityInMonthsField = value;
            }
        }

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

        public string ServiceCode
        {
            get
            {
                return this.ServiceCodeField;
            }
            set
            {
                this.ServiceCodeField = value;
            }
        }

        public long ServiceID
        {
            get
            {
                return this.ServiceIDField;
            }
            set
            {
                this.ServiceIDField = value;
            }
        }

        public PaymentMethod[] AllowedPaymentMethods
        {
            get
            {
                return this.AllowedPaymentMethodsField;
            }
            set
            {
                this.AllowedPaymentMethodsField = value;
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

        public decimal MinimumPurchase
        {
            get
            {
                return this.MinimumPurchaseField;
            }
            set
            {
                this.MinimumPurchaseField = value;
            }
        }

        [XmlIgnore]
        public IPaymentMethod[] AllowedPaymentMethodsI
        {
            // Returns the PaymentMethod[] itself via array covariance, so storing a
            // non-PaymentMethod element into it throws ArrayTypeMismatchException.
            get
            {
                return this.AllowedPaymentMethodsField;
            }
            set
            {
                // Null is ignored and the current list is kept, whereas AllowedPaymentMethods
                // accepts null.
                if (!object.Equals(value, null))
                {
                    // Replaces the array with a new one holding one Converter.ConvertPaymentMethod
                    // result per input element, in order.
                    this.AllowedPaymentMethodsField = new List<IPaymentMethod>(value).ConvertAll(Converter.ConvertPaymentMethod).ToArray();
                }
            }
        }

        [XmlIgnore]
        public ILogicalBlock LogicalBlockI
        {
            get
            {
                return this.LogicalBlockField;
            }
            set
            {
                // Stores null, with no error, for null or for any ILogicalBlock that is not a
                // LogicalBlock.
                this.LogicalBlockField = value as LogicalBlock;
            }
        }

        /// <summary>
        /// Default Display string
        /// </summary>
        public override string ToString()
        {
            // For example, ServiceID 5 with a null Description gives "5 - ".
            return ServiceID + " - " + Description;
        }

    }

}
