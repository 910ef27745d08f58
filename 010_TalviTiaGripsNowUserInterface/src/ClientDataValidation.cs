using System;
using System.Windows.Forms;

using TalviTia.GripsNow.UserInterface;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Summary description for ClientDataValidation.
	/// </summary>
	public class ClientDataValidation
	{
		private InvalidPropertyEventHandler IPV;
		
		/// <summary>
		/// On Invalid property, show the field which is invalid.
		/// </summary>
		public event InvalidPropertyEventHandler InvalidProperty
		{
			add			
			{
				IPV += value;
			}
			remove
			{				
				IPV -= value;
			}
		}

		private DisplayOptions.AdditionalValidationTypeCollection validation = new DisplayOptions.AdditionalValidationTypeCollection();

		public ClientDataValidation(DisplayOptions.AdditionalValidationTypeCollection validation)
		{
			this.validation = validation;
		}
		
		/// <summary>
		/// Runs every configured check in order and returns false if any fails; a null
		/// getFieldValue skips all checks and returns true.
		/// </summary>
		public bool IsValid(GetFieldValue getFieldValue)
		{
			bool valid = true;
			bool cancelOtherValidation = false;
			if(!Object.Equals(getFieldValue,null))
			{
				foreach (DisplayOptions.AdditionalValidationType item in validation)
				{
					if(!Object.Equals(item,null))
					{
						bool tmpValid = true;
						try
						{
							// While the Nordic block form is loaded, the total purchase amount
							// comes from that block's calculation instead of the entered field.
							if(item.Name.Equals("TotalPurchaseAmount") && NordicBlock.FormIsLoaded)
							{
								string nordicAmount = (string)TalviTia.GripsNow.UserInterface.Controls.OnTheFlyCalc.TryDoCalc(NordicBlock.getNordicAmount());
								decimal nordicAmountDecimal = 0;
								decimal.TryParse(nordicAmount,out nordicAmountDecimal);
								
								// A total that is zero or does not parse throws here and is caught
								// below, where the check is marked as failed.
								if (nordicAmountDecimal == 0)
								{
									throw new ApplicationException(UILocals.AmountsEqualsZeroException);
								}
								tmpValid = TalviTia.GripsNow.UserInterface.Controls.OnTheFlyCalc.Validate(item,nordicAmount);
							}
							else
							{
								tmpValid = TalviTia.GripsNow.UserInterface.Controls.OnTheFlyCalc.Validate(item,getFieldValue(item.Name));
							}

							// A failed optional check is put to the clerk as a yes/no question;
							// answering yes accepts the value.
							if(!item.RequiredForIssuing && !tmpValid)
							{
								string action = UILocals.ResourceManager.GetString(item.Action);
								if(!String.IsNullOrEmpty(action))
								{
								// Drops one trailing '!' or '.' so the question reads "action,
								// confirm ?" without doubled punctuation.
								if(action.EndsWith("!") || action.EndsWith("."))
										action = action.Substring(0,action.Length-1);
								}
								tmpValid = POSUI.YNQuestion(action + ", " +UILocals.MsgConfirmQuestion + " ?");
							}
						}
						catch(Exception ex)
						{
							// Any exception from a check counts as a failed check.
							ex.ToString();
							tmpValid = false;
						}
						
						valid = valid && tmpValid;
					
						// The event is raised only for the check that failed.
						if(!tmpValid)
							cancelOtherValidation = OnInvalidPropertyEvent(item);
					}
					if(!valid)
					{
						if(cancelOtherValidation)
							return valid;
					}
				}
			}
			return valid;
		}
		/// <summary>
		/// With no subscribers this returns true, so the first failure ends validation.
		/// </summary>
		private bool OnInvalidPropertyEvent(DisplayOptions.AdditionalValidationType avt)
		{
			if(! Object.Equals(IPV,null))
			{
				InvalidPropertyEventArgs ipArg = new InvalidPropertyEventArgs(avt);
				IPV(this,ipArg);
				return ipArg.CancelOtherValidation;
			}
			// IF there is no eventhandler, then stop the checking.
			return true;
		}
			public void ShowMessageBox(string action)
			{
			string text = UILocals.ResourceManager.GetString(action);
			if(!String.IsNullOrEmpty(text))
					MessageBox.Show(text,
						UILocals.MsgValidationCaption);
			}
	}
}
