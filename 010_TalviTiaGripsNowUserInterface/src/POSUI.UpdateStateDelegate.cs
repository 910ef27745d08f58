/*
 * Adds to the POSUI form a private delegate type for void methods taking one string.
 */
using System.Windows.Forms;
using TalviTia.GripsNow.Input;
using Microsoft.Win32.SafeHandles;

namespace TalviTia.GripsNow.UserInterface
{
	public partial class POSUI : System.Windows.Forms.Form
	{
		private delegate     void UpdateStateDelegate  ( string text);
	}
}
