/*
 * Holds extra values for a tax transaction: a tour guide number, free text, a purchase date and
 * two obsolete fields. Each setter raises PropertyChanged with the property's name only when the
 * new value differs, comparing strings and the ExtInfo array by reference and the date by value.
 * The obsolete CustomParameters and ShopInvoiceNumber are skipped by XmlSerializer and give
 * compiler warnings when used, but they still store values and raise events when set through code.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// acts as value-container for Tax-Transaction
    /// </summary>
    [Serializable()]
    public class TransactionAdditionalData : INotifyPropertyChanged
    {
        /// <summary>
        /// OptionalField lets runtime deserialization accept data written without this field and
        /// leave it null; the same holds for the other fields.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private String TourGuideNumberField;

        [System.Runtime.Serialization.OptionalField()]
        private string FreeTextField;

        /// <summary>
        /// Not nullable, so an unset purchase date reads as DateTime.MinValue, and assigning
        /// MinValue to a fresh instance raises nothing.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private DateTime PurchaseDateField;

        /// <summary>
        /// The array reference itself is kept; replacing an element inside it raises no event.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private ExtInfo[] CustomParametersField;

        [System.Runtime.Serialization.OptionalField()]
        private string ShopInvoiceNumberField;

        public String TourGuideNumber
        {
            get
            {
                return this.TourGuideNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TourGuideNumberField, value) != true))
                {
                    this.TourGuideNumberField = value;
                    this.RaisePropertyChanged("TourGuideNumber");
                }
            }
        }

        public string FreeText
        {
            get
            {
                return this.FreeTextField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FreeTextField, value) != true))
                {
                    this.FreeTextField = value;
                    this.RaisePropertyChanged("FreeText");
                }
            }
        }

        public DateTime PurchaseDate
        {
            get
            {
                return this.PurchaseDateField;
            }
            set
            {
                // DateTime.Equals ignores Kind, so a local and a UTC value with equal ticks count
                // as unchanged.
                if ((this.PurchaseDateField.Equals(value) != true))
                {
                    this.PurchaseDateField = value;
                    this.RaisePropertyChanged("PurchaseDate");
                }
            }
        }

        [XmlIgnore()]
        [Obsolete("NoLonger used in API")]
        public ExtInfo[] CustomParameters
        {
            get
            {
                return this.CustomParametersField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CustomParametersField, value) != true))
                {
                    this.CustomParametersField = value;
                    this.RaisePropertyChanged("CustomParameters");
                }
            }
        }

        [XmlIgnore()]
        [Obsolete("NoLonger used in API")]
        public string ShopInvoiceNumber
        {
            get
            {
                return this.ShopInvoiceNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ShopInvoiceNumberField, value) != true))
                {
                    this.ShopInvoiceNumberField = value;
                    this.RaisePropertyChanged("ShopInvoiceNumber");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy makes the null check and the call use one delegate.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ITravellerFee CalcTotalAmounts(IVatOffConfiguration config)
        {
            return null;
        }

    }
}
