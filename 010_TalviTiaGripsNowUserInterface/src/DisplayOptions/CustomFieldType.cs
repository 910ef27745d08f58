namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	using System.Xml.Serialization;

	/// <summary>
	/// Enumerates the <see cref="Field"/> types.
	/// </summary>
	public enum CustomFieldType :int
	{
		/// <summary>
		/// Fields of this type trigger a lua script when clicked.
		/// </summary>
		[XmlEnum(Name = "Button")]Button,
		
		/// <summary>
		/// Fields of this type behave like HTML-input or TextBox.
		/// </summary>
		[XmlEnum(Name = "TextBox")]TextBox,
		
		/// <summary>
		/// Fields of this type behave like labels.
		/// </summary>
		[XmlEnum(Name = "Label")]Label,
		
		/// <summary>
		/// Fields of this type behave like NumericEdit.
		/// @since 2.8.0
		/// </summary>
		[XmlEnum(Name = "NumericEdit")]NumericEdit,
		
		/// <summary>
		/// Fields of this type behave like DateEdit.
		/// @since 2.8.0
		/// </summary>
		[XmlEnum(Name = "DateTimeEdit")]DateTimeEdit,
		
		/// <summary>
		/// Fields of this type behave like combo box/dropdown field.
		/// </summary>
		[XmlEnum(Name = "ComboBox")] ComboBox
	}
}
