namespace TalviTia.GripsNow.GripsMX.ResultTypes
{
	/// <summary>
	/// Returns the standard structure names for byte array results
	/// </summary>
	internal struct WCFResultTypes
    {
		/// <summary>
		/// Cheque name
		/// </summary>
		internal const string NameCheque		= "Cheque";

		/// <summary>
		/// Cheque details name
		/// </summary>
		internal const string NameChequeDetails	= "ChequeDetails";

		/// <summary>
		/// Cheque request name
		/// </summary>
		internal const string NameChequeRequest	= "ChequeRequest";

		/// <summary>
		/// Tourist data name
		/// </summary>
		internal const string NameTouristDetails = "TouristDetails";

		/// <summary>
		/// Tourist eligible data name
		/// </summary>
		internal const string NameTouristEligibleData = "TouristEligibleData";

		/// <summary>
		/// Tourist eligible request name
		/// </summary>
		internal const string NameTouristEligibleRequest = "TouristEligibleRequest";

		/// <summary>
		/// Mime object name
		/// </summary>
		internal const string NameMimeObject = "MimeObject";

		/// <summary>
		/// GlobalConfiguration name
		/// </summary>
		internal const string GlobalConfiguration = "GlobalConfiguration";

		/// <summary>
		/// DeskData name
		/// </summary>
		internal const string DeskConfiguration = "DeskConfiguration";

		/// <summary>
		/// IssuingCenterData name
		/// </summary>
		internal const string IssuingCenter = "GripsMXResponseElement";

		/// <summary>
		/// Tred table name
		/// </summary>
		internal const string TredTable = "TredTable";

    }
}
