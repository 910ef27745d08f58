namespace TalviTia.GripsNow.Printer.Star.Barcode
{
	/// <summary>
	/// Enumeration to represent the barcode mode (module width) of the ESC b command
	/// </summary>
	public enum StarBarcodeMode : byte
	{
		/// <summary>
		/// Minimum module 2 dots (narrow:wide 2:6)
		/// </summary>
		Mode1	= 1,

		/// <summary>
		/// Minimum module 3 dots (narrow:wide 3:9)
		/// </summary>
		Mode2	= 2,

		/// <summary>
		/// Minimum module 4 dots (narrow:wide 4:12)
		/// </summary>
		Mode3	= 3,
	}
}
