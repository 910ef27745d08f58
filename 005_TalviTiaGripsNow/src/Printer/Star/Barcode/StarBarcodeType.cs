namespace TalviTia.GripsNow.Printer.Star.Barcode
{
	/// <summary>
	/// Enumeration to represent star barcode types
	/// </summary>
	public enum StarBarcodeType
	{
		/// <summary>
		/// UPCE
		/// </summary>
		UPCE		= 0,

		/// <summary>
		/// UPCA
		/// </summary>
		UPCA		= 1,

		/// <summary>
		/// EAN8
		/// </summary>
		JANEAN8		= 2,

		/// <summary>
		/// EAN13
		/// </summary>
		JANEAN13	= 3,

		/// <summary>
		/// CODE39
		/// </summary>
		CODE39		= 4,

		/// <summary>
		/// ITF
		/// </summary>
		ITF			= 5,

		/// <summary>
		/// CODE128
		/// </summary>
		CODE128		= 6,

		/// <summary>
		/// CODE93
		/// </summary>
		CODE93		= 7,

		/// <summary>
		/// NW7
		/// </summary>
		NW7			= 8,

		/// <summary>
		/// NONE
		/// </summary>
		None		= 9,
	}
}
