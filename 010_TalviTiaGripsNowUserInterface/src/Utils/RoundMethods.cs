namespace TalviTia.GripsNow.UserInterface.Utils
{
	/// <summary>
	/// Rounding methods supported.
	/// </summary>
	public enum RoundMethods {
	  /// <summary>
	  /// Without XmlEnum, XML uses member names; Commercial is the default (0).
	  /// </summary>
	  Commercial, 
	  Mathematical, 
	  Up, 
	  Down
	}
}
