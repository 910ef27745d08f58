/*
 * Holds the settings for a traveller fee: its base, type, value, minimum and maximum, rounding
 * rule and precision, whether it can be changed, and a VAT rate with its VAT type. Values are
 * stored exactly as assigned; this class computes no fee and checks no ranges, so nothing here
 * keeps MinimumFee at or below MaximumFee. Each setter raises PropertyChanged only when the new
 * value differs from the stored one, comparing strings by reference and numbers and flags by
 * value. XmlSerializer writes the type under the XML type name TravellerFee.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System;
using System.ComponentModel;

namespace TalviTia.GripsNow.Interfaces
{
    [Serializable]
    [System.Xml.Serialization.XmlType("TravellerFee")]
    public class TravellerFeeConfiguration : INotifyPropertyChanged, ITravellerFeeConfiguration
    {

        /// <summary>
        /// Carries no OptionalField mark, unlike every other field here, so runtime deserialization
        /// does not treat a missing Base as optional.
        /// </summary>
        private string BaseField;

        [System.Runtime.Serialization.OptionalField()]
        private string RoundingTypeField;

        /// <summary>
        /// Defaults to 0 when never assigned or absent; RoundingType is stored as free text beside
        /// it, and the two are not cross-checked.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private int RoundingPrecisionField;

        [System.Runtime.Serialization.OptionalField()]
        private bool IsChangeableField;

        [System.Runtime.Serialization.OptionalField()]
        private string TypeField;

        /// <summary>
        /// A decimal keeps its scale, so 5m and 5.00m are different representations of one amount.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private decimal ValueField;

        [System.Runtime.Serialization.OptionalField()]
        private decimal MinimumFeeField;

        [System.Runtime.Serialization.OptionalField()]
        private decimal MaximumFeeField;

        [System.Runtime.Serialization.OptionalField()]
        private decimal VatRateField;

        [System.Runtime.Serialization.OptionalField()]
        private string VatOnTravellerFeeTypeField;

        public string Base
        {
            get
            {
                return this.BaseField;
            }
            set
            {
                if ((object.ReferenceEquals(this.BaseField, value) != true))
                {
                    this.BaseField = value;
                    this.RaisePropertyChanged("Base");
                }
            }
        }

        public string RoundingType
        {
            get
            {
                return this.RoundingTypeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RoundingTypeField, value) != true))
                {
                    this.RoundingTypeField = value;
                    this.RaisePropertyChanged("RoundingType");
                }
            }
        }

        /// <summary>
        /// int equality: reassigning the current precision raises nothing.
        /// </summary>
        public int RoundingPrecision
        {
            get
            {
                return this.RoundingPrecisionField;
            }
            set
            {
                if ((this.RoundingPrecisionField.Equals(value) != true))
                {
                    this.RoundingPrecisionField = value;
                    this.RaisePropertyChanged("RoundingPrecision");
                }
            }
        }

        /// <summary>
        /// A plain flag; the setters of the other properties do not consult it, so every property
        /// stays assignable whatever its value.
        /// </summary>
        public bool IsChangeable
        {
            get
            {
                return this.IsChangeableField;
            }
            set
            {
                if ((this.IsChangeableField.Equals(value) != true))
                {
                    this.IsChangeableField = value;
                    this.RaisePropertyChanged("IsChangeable");
                }
            }
        }

        public string Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                // Reference comparison: assigning an equal string held in another instance still
                // raises Type.
                if ((object.ReferenceEquals(this.TypeField, value) != true))
                {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }

        public decimal Value
        {
            get
            {
                return this.ValueField;
            }
            set
            {
                // decimal.Equals compares numeric value, so after Value holds 5.0m, assigning
                // 5.00m raises nothing and the stored value keeps its one-digit scale.
                if ((this.ValueField.Equals(value) != true))
                {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
                }
            }
        }

        public decimal MinimumFee
        {
            get
            {
                return this.MinimumFeeField;
            }
            set
            {
                // Uses the same value comparison as Value; setting MinimumFee above MaximumFee is
                // accepted silently.
                if ((this.MinimumFeeField.Equals(value) != true))
                {
                    this.MinimumFeeField = value;
                    this.RaisePropertyChanged("MinimumFee");
                }
            }
        }

        public decimal MaximumFee
        {
            get
            {
                return this.MaximumFeeField;
            }
            set
            {
                if ((this.MaximumFeeField.Equals(value) != true))
                {
                    this.MaximumFeeField = value;
                    this.RaisePropertyChanged("MaximumFee");
                }
            }
        }

        public decimal VatRate
        {
            get
            {
                return this.VatRateField;
            }
            set
            {
                if ((this.VatRateField.Equals(value) != true))
                {
                    this.VatRateField = value;
                    this.RaisePropertyChanged("VatRate");
                }
            }
        }

        public string VatOnTravellerFeeType
        {
            get
            {
                return this.VatOnTravellerFeeTypeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.VatOnTravellerFeeTypeField, value) != true))
                {
                    this.VatOnTravellerFeeTypeField = value;
                    this.RaisePropertyChanged("VatOnTravellerFeeType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the call on one delegate.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
