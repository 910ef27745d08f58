/*
 * Reports an unreadable or inconsistent identity document track through its message alone.
 */
using System;

namespace CyroNia.common.IdentityDocument {
	[Serializable]
	public class InvalidIdentityDocumentException : Exception{

		public InvalidIdentityDocumentException(string errorMessage)
			: base(errorMessage)
		{
		}

	}
}
