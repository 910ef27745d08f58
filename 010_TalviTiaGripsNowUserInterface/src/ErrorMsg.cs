/*
 * Turns an exception into an error dialog with a short message and a detail text that lists each
 * message down the inner-exception chain, then the outer stack trace. Show waits on the modal
 * dialog and returns its result, while ShowMessageBox opens it modelessly and returns at once.
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;

using log4net;

namespace TalviTia.GripsNow.UserInterface
{
	public class ErrorMsg
	{
		public static DialogResult Show( Exception ex )
		{			
			return Show( GetErrorMessage( ex ), GetErrorDetails( ex ) );			
		}			
		public static DialogResult Show( string message, string detail )
		{
			ErrorMessageBox msg = new ErrorMessageBox( message, detail );
			msg.BringToFront();
			return msg.ShowDialog();
		}

		public static void ShowMessageBox( Exception ex )
		{
			ErrorMessageBox msg = new ErrorMessageBox( GetErrorMessage( ex ), GetErrorDetails( ex ) );			
			msg.BringToFront();
			msg.Show();
			msg.BringToFront();
		}

		private static string GetErrorMessage( Exception ex )
		{
			// Kept when ex is null, or when it has an empty message and no inner exception.
			string errorMessage = UILocals.MsgErrorUnknown;

			if ( !object.Equals( ex, null ) )
			{	
				if ( !string.IsNullOrEmpty( ex.Message ) )
				{
					errorMessage = ex.Message;
				}
				// The deepest reachable inner message replaces the outer one, so A wrapping B
				// wrapping C gives C's message. The walk stops after 101 inner levels.
				if (!object.Equals(ex.InnerException, null))
				{
					Exception innerEx = ex.InnerException;
					errorMessage = innerEx.Message;
					for(int i=0; i < 100; i++)
					{
						innerEx = innerEx.InnerException;
						if( object.Equals(innerEx, null) )
							break;
						errorMessage = innerEx.Message;
					}
				}
			}
			return errorMessage;
		}

		private static string GetErrorDetails( Exception ex )
		{
			StringBuilder msg = new StringBuilder();
			if ( !object.Equals( ex, null ) )
			{				
				msg.AppendLine( ex.Message );		
				if (!object.Equals(ex.InnerException, null))
				{
					Exception innerEx = ex.InnerException;
					msg.AppendLine(innerEx.Message);
					for(int i=0; i < 100; i++)
					{
						innerEx = innerEx.InnerException;
						if( object.Equals(innerEx, null) )
							break;
						msg.AppendLine(innerEx.Message);
					}
				}
				msg.AppendLine();
				// Only the outer exception's stack trace is added.
				msg.AppendLine( ex.StackTrace );
			}
			return msg.ToString();
		}

	}
}
