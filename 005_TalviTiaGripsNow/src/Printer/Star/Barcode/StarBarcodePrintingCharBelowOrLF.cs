namespace TalviTia.GripsNow.Printer.Star.Barcode
{
	/// <summary>
	/// Enumeration to represent code below character or line feed
	/// </summary>
	public enum StarBarcodePrintingCharBelowOrLF
	{
		/// <summary>
		/// Chr not printed LF
		/// </summary>
		ChrNotPrintedLF	= 1,

		/// <summary>
		/// Chr printed LF
		/// </summary>
		ChrPrintedLF	= 2,

		/// <summary>
		/// Chr not printed
		/// </summary>
		ChrNotPrinted	= 3,

		/// <summary>
		/// Chr printed
		/// </summary>
		ChrPrinted	= 4,

		/// <summary>
		/// None
		/// </summary>
		None			= 5,
	}
}
