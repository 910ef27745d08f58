/*
 * Carries the failed AdditionalValidationType to InvalidProperty handlers, and a handler sets
 * CancelOtherValidation to stop the remaining checks.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Summary description for InvalidPropertyEventArgs.
	/// </summary>
	public class InvalidPropertyEventArgs:EventArgs
	{
		private readonly AdditionalValidationType validation;
		/// <summary>
		/// Starts false, so unless a handler sets it, validation goes on to the next check.
		/// </summary>
		private bool cancelOtherValidation = new bool();
		public bool CancelOtherValidation
		{
			get
			{
				return cancelOtherValidation;
			}
			set
			{
				cancelOtherValidation = value;
			}
		}
		
		public AdditionalValidationType Validation
		{
			get
			{
				return validation;
			}
		}

		public InvalidPropertyEventArgs(AdditionalValidationType validation)
		{
			this.validation = validation;
		}
	}
}
