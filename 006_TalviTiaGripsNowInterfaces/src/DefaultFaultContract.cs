/*
 * Carries an error id, a message and a correlation Guid for a fault, and each setter raises
 * PropertyChanged only when the stored value actually changes.
 */
using System;
using System.ComponentModel;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// This class is being used  in WCF Faults
    /// </summary>
    [System.SerializableAttribute()]
    public class DefaultFaultContract : INotifyPropertyChanged
    {
        private int ErrorIdField;

        private string ErrorMessageField;

        private System.Guid CorrelationIdField;

        public int ErrorId
        {
            get
            {
                return this.ErrorIdField;
            }
            set
            {
                if ((this.ErrorIdField.Equals(value) != true))
                {
                    this.ErrorIdField = value;
                    this.RaisePropertyChanged("ErrorId");
                }
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.ErrorMessageField;
            }
            set
            {
                // Compares references, not text: assigning a different string instance with the
                // same characters still raises ErrorMessage, while reassigning the same instance
                // does not.
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true))
                {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }

        public System.Guid CorrelationId
        {
            get
            {
                return this.CorrelationIdField;
            }
            set
            {
                // Guid equality is by value, so assigning a copy of the current id raises no
                // event.
                if ((this.CorrelationIdField.Equals(value) != true))
                {
                    this.CorrelationIdField = value;
                    this.RaisePropertyChanged("CorrelationId");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is read into a local once, so the null check and the call use the same
            // delegate even if subscribers change in between.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
