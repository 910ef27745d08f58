/*
 * Holds one document record: its id, content bytes, type, signature, active flag, creation and
 * update dates, and an electronic customs stamp id. Every setter compares the new value with the
 * stored one and raises PropertyChanged with the property name only when they differ, so bindings
 * refresh only on real changes. Value types and nullables compare by value, while strings and the
 * byte array compare by reference. All fields are marked OptionalField, so runtime deserialization
 * of data written without some of them leaves those fields at their defaults instead of failing.
 */
using System;
using System.ComponentModel;

namespace TalviTia.GripsNow.Interfaces
{
    [System.SerializableAttribute()]
    public class TFSDocument : INotifyPropertyChanged
    {
        [System.Runtime.Serialization.OptionalField]
        private long TFSDocumentIDField;

        /// <summary>
        /// Holds the caller's array itself; changing its bytes in place raises no event, while
        /// assigning a new array with identical bytes does.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private byte[] DocumentContentField;

        /// <summary>
        /// Null means no type; Equals treats null and 0 as different, so going from null to 0
        /// raises DocumentType, and setting 0 again does not.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private System.Nullable<int> DocumentTypeField;

        [System.Runtime.Serialization.OptionalField]
        private string SignatureField;

        [System.Runtime.Serialization.OptionalField]
        private System.Nullable<int> ActiveField;

        [System.Runtime.Serialization.OptionalField]
        private System.Nullable<System.DateTime> CreationDateField;

        /// <summary>
        /// Not nullable, unlike CreationDate, so an unset update date reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private System.DateTime UpdateDateField;

        [System.Runtime.Serialization.OptionalField]
        private string ElectronicCustomsStampIDField;

        public long TFSDocumentID
        {
            get
            {
                return this.TFSDocumentIDField;
            }
            set
            {
                if ((this.TFSDocumentIDField.Equals(value) != true))
                {
                    this.TFSDocumentIDField = value;
                    this.RaisePropertyChanged("TFSDocumentID");
                }
            }
        }

        public byte[] DocumentContent
        {
            get
            {
                return this.DocumentContentField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DocumentContentField, value) != true))
                {
                    this.DocumentContentField = value;
                    this.RaisePropertyChanged("DocumentContent");
                }
            }
        }

        public System.Nullable<int> DocumentType
        {
            get
            {
                return this.DocumentTypeField;
            }
            set
            {
                if ((this.DocumentTypeField.Equals(value) != true))
                {
                    this.DocumentTypeField = value;
                    this.RaisePropertyChanged("DocumentType");
                }
            }
        }

        public string Signature
        {
            get
            {
                return this.SignatureField;
            }
            set
            {
                // Reference comparison: an equal string held in another instance still counts as a
                // change.
                if ((object.ReferenceEquals(this.SignatureField, value) != true))
                {
                    this.SignatureField = value;
                    this.RaisePropertyChanged("Signature");
                }
            }
        }

        public System.Nullable<int> Active
        {
            get
            {
                return this.ActiveField;
            }
            set
            {
                if ((this.ActiveField.Equals(value) != true))
                {
                    this.ActiveField = value;
                    this.RaisePropertyChanged("Active");
                }
            }
        }

        public System.Nullable<System.DateTime> CreationDate
        {
            get
            {
                return this.CreationDateField;
            }
            set
            {
                if ((this.CreationDateField.Equals(value) != true))
                {
                    this.CreationDateField = value;
                    this.RaisePropertyChanged("CreationDate");
                }
            }
        }

        public System.DateTime UpdateDate
        {
            get
            {
                return this.UpdateDateField;
            }
            set
            {
                // DateTime.Equals compares ticks only, so the same instant with a different Kind
                // counts as unchanged and raises nothing.
                if ((this.UpdateDateField.Equals(value) != true))
                {
                    this.UpdateDateField = value;
                    this.RaisePropertyChanged("UpdateDate");
                }
            }
        }

        public string ElectronicCustomsStampID
        {
            get
            {
                return this.ElectronicCustomsStampIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ElectronicCustomsStampIDField, value) != true))
                {
                    this.ElectronicCustomsStampIDField = value;
                    this.RaisePropertyChanged("ElectronicCustomsStampID");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reads the handler into a local once, so the null check and the call see the same
            // delegate.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
