using System;

#region POSUIEventArgs class

/// <summary>
/// Class for the arguments used for all POS UI events.
/// </summary>
public class POSUIEventArgs : EventArgs
{
	/// <summary>
	/// Flag used to indicate whether the event was called during a form load.
	/// </summary>
	private bool formLoad;
	/// <summary>
	/// Property for the flag used to indicate whether the event was called 
	/// during a form load.
	/// </summary>
	public bool FormLoad { get { return formLoad; } }

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="formLoad">
	/// Flag used to indicate whether the event was called during a form load.
	/// </param>
	public POSUIEventArgs(bool formLoad)
	{
		// Fixed at construction, since FormLoad has no setter, so handlers can check it to tell
		// load-time events from user actions.
		this.formLoad = formLoad;
	}
}
#endregion
