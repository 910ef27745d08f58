namespace TalviTia.GripsNow.Print
{
	/// <summary>
	/// Pdf operation file verbs
	/// </summary>
	public enum FileVerbs{
		/// <summary>
		/// Open
		/// </summary>
		Open,

		/// <summary>
		/// Print
		/// </summary>
		Print
		
	}
}
