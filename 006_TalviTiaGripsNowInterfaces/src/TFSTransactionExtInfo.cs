/*
 * Holds an extension-info record: a free-form ExtInfo string plus an ID, an Active flag, creation
 * and update timestamps and a TFSTransactionID, each a private field passed straight through a
 * public property. When formatter deserialization meets a stream missing any of these
 * OptionalField-marked fields, they keep their defaults: 0 for the longs and Active,
 * DateTime.MinValue for the dates, null for ExtInfo.
 */
namespace TalviTia.GripsNow.Interfaces
{
	using System.Xml.Serialization;
    [System.SerializableAttribute()]
		
	#pragma warning disable 1591
	
	public class TFSTransactionExtInfo : global::TalviTia.GripsNow.Interfaces.Data.ITFSTransactionExtInfo
	{
		[System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TFSTransactionExtInfoIDField;

        /// <summary>
        /// A plain int here, so an unset record reads 0 rather than the null that
        /// TFSTransactionDetail.Active can hold.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ActiveField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreationDateField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ExtInfoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UpdateDateField;
		
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TFSTransactionIDField;

		/// <summary>
		/// Stored as given; the class neither parses nor checks the contents of this string.
		/// </summary>
		public string ExtInfo {
			get {
				return this.ExtInfoField;
			}
			set {
				this.ExtInfoField = value;
			}
		}
		
        public long TFSTransactionExtInfoID {
            get {
                return this.TFSTransactionExtInfoIDField;
            }
            set {
                this.TFSTransactionExtInfoIDField = value;
            }
        }

        public int Active {
            get {
                return this.ActiveField;
            }
            set {
                this.ActiveField = value;
            }
        }

        public System.DateTime CreationDate {
            get {
                return this.CreationDateField;
            }
            set {
                this.CreationDateField = value;
            }
        }

        public System.DateTime UpdateDate {
            get {
                return this.UpdateDateField;
            }
            set {
                this.UpdateDateField = value;
            }
        }

        public long TFSTransactionID {
            get {
                return this.TFSTransactionIDField;
            }
            set {
                this.TFSTransactionIDField = value;
            }
        }
	}
}
#pragma warning restore 1591
