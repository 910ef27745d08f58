/*
 * Holds a token's type, lookup value and display value as three strings, and each setter raises
 * PropertyChanged only when the new string is a different instance from the stored one.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System;
using System.ComponentModel;

namespace TalviTia.GripsNow.Interfaces
{
    [Serializable]
    public class Token : INotifyPropertyChanged
    {
  
        /// <summary>
        /// OptionalField on each field lets runtime deserialization accept data that lacks it and
        /// leave the field null.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private string TokenTypeField;

        [System.Runtime.Serialization.OptionalField]
        private string TokenLookupValueField;

        [System.Runtime.Serialization.OptionalField]
        private string TokenDisplayValueField;

        public string TokenType
        {
            get
            {
                return this.TokenTypeField;
            }
            set
            {
                // Reference comparison: reassigning the same instance raises nothing, but an equal
                // string held in another instance still raises TokenType.
                if ((object.ReferenceEquals(this.TokenTypeField, value) != true))
                {
                    this.TokenTypeField = value;
                    this.RaisePropertyChanged("TokenType");
                }
            }
        }

        /// <summary>
        /// Lookup and display values are independent; setting one never changes or notifies the
        /// other.
        /// </summary>
        public string TokenLookupValue
        {
            get
            {
                return this.TokenLookupValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TokenLookupValueField, value) != true))
                {
                    this.TokenLookupValueField = value;
                    this.RaisePropertyChanged("TokenLookupValue");
                }
            }
        }

        public string TokenDisplayValue
        {
            get
            {
                return this.TokenDisplayValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TokenDisplayValueField, value) != true))
                {
                    this.TokenDisplayValueField = value;
                    this.RaisePropertyChanged("TokenDisplayValue");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the invocation on one delegate.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
