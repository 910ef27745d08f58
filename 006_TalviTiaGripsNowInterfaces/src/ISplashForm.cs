namespace TalviTia.GripsNow.Interfaces
{
	/// <summary>
	/// This is an interface for splash forms that can be opened from outside, so they can show what ever status messages it wants.
	/// </summary>
	public interface ISplashForm
	{
		/// <summary>
		/// Sets the text on the BytesTransfered label.
		/// </summary>
		/// <param name="NewStatusInfo">Text to set in bytes ransfered field.</param>
		void SetStatusInfo(string NewStatusInfo);
	}
}
