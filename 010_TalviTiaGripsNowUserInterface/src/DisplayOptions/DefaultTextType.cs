namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	using System.Xml.Serialization;

	/// <summary>
	/// Enumerates the possible types of a default text.
	/// </summary>
	public enum DefaultTextType: int
	{
		/// <summary>
		/// No default text type.
		/// </summary>
		[XmlEnum(Name = "None")]None,

		/// <summary>
		/// A default text that is specified in the UI file.
		/// </summary>
		[XmlEnum(Name = "UILocal")]UILocal,

		/// <summary>
		/// A default text that is specified in the edirable configuration file.
		/// </summary>
		[XmlEnum(Name = "EditableConfig")]EditableConfig,
		
		/// <summary>
		/// A default text that is equal to the current date and time.
		/// @since 2.10.0
		/// </summary>
		[XmlEnum(Name = "CurrentDateTime")]CurrentDateTime,
		
		/// <summary>
		/// A default text that is equal to the executing computer's name.
		/// @since 2.10.0
		/// </summary>
		[XmlEnum(Name = "Environment_MachineName")]Environment_MachineName
	}
}
