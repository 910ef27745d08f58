/*
 * Returns the confirmation time and the numeric document identifier of a confirmed document as
 * plain auto-properties.
 */
using System;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces {
	public class ConfirmationResponse : IConfirmationResponse {
		#region IConfirmationResponse Members

		public DateTime ConfirmationTime {
			get;
			set;
		}

		public string NumericDocIdentifier {
			get;
			set;
		}

		#endregion
	}
}
