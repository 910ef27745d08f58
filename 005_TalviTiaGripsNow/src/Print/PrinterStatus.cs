namespace TalviTia.GripsNow.Print
{
	/// <summary>
	/// Printer status
	/// </summary>
	public enum PrinterStatus{
		/// <summary>
		/// Other
		/// </summary>
		Other=1, 
		
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// idle
		/// </summary>
		Idle,

		/// <summary>
		/// printing
		/// </summary>
		Printing,

		/// <summary>
		/// warmup
		/// </summary>
		Warmup,

		/// <summary>
		/// stoppedprinting
		/// </summary>
		Stoppedprinting,

		/// <summary>
		/// offline
		/// </summary>
		Offline
	}

}
