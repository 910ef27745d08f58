namespace TalviTia.GripsNow
{
    /// <summary>
    /// Printer type
    /// </summary>
    public enum PrinterType
    {
		/// <summary>
		/// Epson printer type
		/// </summary>
		EpsonType=0,

		/// <summary>
		/// Star printer type
		/// </summary>
		StarType,

		/// <summary>
		/// GDI printer type
		/// </summary>
		GDIType,

		/// <summary>
		/// PCL printer type
		/// </summary>
		PCLType,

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
