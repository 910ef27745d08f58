namespace TalviTia.GripsNow
{
    /// <summary>
    /// Printer type
    /// </summary>
    public static class PrinterType
    {
		/// <summary>
		/// Epson printer type
		/// </summary>
		public const int Epson = 0;

		/// <summary>
		/// Star printer type
		/// </summary>
		public const int Star = 1;

		/// <summary>
		/// GDI printer type
		/// </summary>
		public const int GDI = 2;

		/// <summary>
		/// PCL printer type
		/// </summary>
		public const int PCL = 3;

		/// <summary>
		/// Thermal printer types (Epson, Star)
		/// </summary>
		public const int THERMALEPSON = Epson;
		public const int THERMALSTAR = Star;

    }

	/// <summary>
	/// Pdf Component type
	/// </summary>
	public enum PdfComponentType{
		/// <summary>
		/// Adobe reader
		/// </summary>
		AdobeReader=0,

		/// <summary>
		/// Foxit
		/// </summary>
		Foxit,		
	}
}
