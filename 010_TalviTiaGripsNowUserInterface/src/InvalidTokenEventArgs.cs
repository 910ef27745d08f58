/*
 * Event data carrying one TokenTypes value, set once in the constructor and exposed read-only
 * through TokenType.
 */
using System;
using System.Windows.Forms;
using TalviTia.GripsNow.Input;

namespace TalviTia.GripsNow.UserInterface
{
	public class InvalidTokenEventArgs : System.EventArgs
	{
		private TokenTypes token = TokenTypes.UNKNOWN;

		public TokenTypes TokenType {
			 get { return token; }
		}

		public InvalidTokenEventArgs(TokenTypes token)
		{
			this.token = token;		
		}
	}
}
