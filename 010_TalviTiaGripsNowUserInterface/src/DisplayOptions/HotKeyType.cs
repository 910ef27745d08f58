namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	using System.Xml.Serialization;

	/// <summary>
	/// Enumerates the possible hot keys.
	/// </summary>
	[System.Serializable]
	public enum HotKeyType
	{
		/// <summary>The Control key.</summary>
		[XmlEnum(Name = "Control")]Control,
		
		/// <summary>The Shift key.</summary>
		[XmlEnum(Name = "Shift")]Shift,
		
		/// <summary>The Alt key.</summary>
		[XmlEnum(Name = "Alt")]Alt,
		
		/// <summary>The A key.</summary>
		[XmlEnum(Name = "A")]A,
		
		/// <summary>The B key.</summary>
		[XmlEnum(Name = "B")]B,
		
		/// <summary>The C key.</summary>
		[XmlEnum(Name = "C")]C,
		
		/// <summary>The D key.</summary>
		[XmlEnum(Name = "D")]D,
		
		/// <summary>The E key.</summary>
		[XmlEnum(Name = "E")]E,
		
		/// <summary>The F key.</summary>
		[XmlEnum(Name = "F")]F,
		
		/// <summary>The G key.</summary>
		[XmlEnum(Name = "G")]G,
		
		/// <summary>The H key.</summary>
		[XmlEnum(Name = "H")]H,
		
		/// <summary>The I key.</summary>
		[XmlEnum(Name = "I")]I,
		
		/// <summary>The J key.</summary>
		[XmlEnum(Name = "J")]J,
		
		/// <summary>The K key.</summary>
		[XmlEnum(Name = "K")]K,
		
		/// <summary>The L key.</summary>
		[XmlEnum(Name = "L")]L,
		
		/// <summary>The M key.</summary>
		[XmlEnum(Name = "M")]M,
		
		/// <summary>The N key.</summary>
		[XmlEnum(Name = "N")]N,
		
		/// <summary>The O key.</summary>
		[XmlEnum(Name = "O")]O,
		
		/// <summary>The P key.</summary>
		[XmlEnum(Name = "P")]P,
		
		/// <summary>The Q key.</summary>
		[XmlEnum(Name = "Q")]Q,
		
		/// <summary>The R key.</summary>
		[XmlEnum(Name = "R")]R,
		
		/// <summary>The S key.</summary>
		[XmlEnum(Name = "S")]S,
		
		/// <summary>The T key.</summary>
		[XmlEnum(Name = "T")]T,
		
		/// <summary>The U key.</summary>
		[XmlEnum(Name = "U")]U,
		
		/// <summary>The V key.</summary>
		[XmlEnum(Name = "V")]V,
		
		/// <summary>The W key.</summary>
		[XmlEnum(Name = "W")]W,
		
		/// <summary>The X key.</summary>
		[XmlEnum(Name = "X")]X,
		
		/// <summary>The Y key.</summary>
		[XmlEnum(Name = "Y")]Y,
		
		/// <summary>The Z key.</summary>
		[XmlEnum(Name = "Z")]Z,
		
		/// <summary>The 0 key.</summary>
		[XmlEnum(Name = "D0")]D0,
		
		/// <summary>The 1 key.</summary>
		[XmlEnum(Name = "D1")]D1,
		
		/// <summary>The 2 key.</summary>
		[XmlEnum(Name = "D2")]D2,
		
		/// <summary>The 3 key.</summary>
		[XmlEnum(Name = "D3")]D3,
		
		/// <summary>The 4 key.</summary>
		[XmlEnum(Name = "D4")]D4,
		
		/// <summary>The 5 key.</summary>
		[XmlEnum(Name = "D5")]D5,
		
		/// <summary>The 6 key.</summary>
		[XmlEnum(Name = "D6")]D6,
		
		/// <summary>The 7 key.</summary>
		[XmlEnum(Name = "D7")]D7,
		
		/// <summary>The 8 key.</summary>
		[XmlEnum(Name = "D8")]D8,
		
		/// <summary>The 9 key.</summary>
		[XmlEnum(Name = "D9")]D9,
		
		/// <summary>The F1 key.</summary>
		[XmlEnum(Name = "F1")]F1,
		
		/// <summary>The F2 key.</summary>
		[XmlEnum(Name = "F2")]F2,
		
		/// <summary>The F3 key.</summary>
		[XmlEnum(Name = "F3")]F3,
		
		/// <summary>The F4 key.</summary>
		[XmlEnum(Name = "F4")]F4,
		
		/// <summary>The F5 key.</summary>
		[XmlEnum(Name = "F5")]F5,
		
		/// <summary>The F6 key.</summary>
		[XmlEnum(Name = "F6")]F6,
		
		/// <summary>The F7 key.</summary>
		[XmlEnum(Name = "F7")]F7,
		
		/// <summary>The F8 key.</summary>
		[XmlEnum(Name = "F8")]F8,
		
		/// <summary>The F9 key.</summary>
		[XmlEnum(Name = "F9")]F9,
		
		/// <summary>The F10 key.</summary>
		[XmlEnum(Name = "F10")]F10,
		
		/// <summary>The F11 key.</summary>
		[XmlEnum(Name = "F11")]F11,
		
		/// <summary>The F12 key.</summary>
		[XmlEnum(Name = "F12")]F12,
		
		/// <summary>The F13 key.</summary>
		[XmlEnum(Name = "F13")]F13,
		
		/// <summary>The Esc key.</summary>
		[XmlEnum(Name = "Escape")]Escape,
		
		/// <summary>The <b>Space</b> key.</summary>
		[XmlEnum(Name = "Space")]Space,
		
		/// <summary>The <b>Tab</b> key.</summary>
		[XmlEnum(Name = "Tab")]Tab,
		
		/// <summary>The Up key.</summary>
		[XmlEnum(Name = "Up")]Up,
		
		/// <summary>The Down key.</summary>
		[XmlEnum(Name = "Down")]Down,
		
		/// <summary>The Left key.</summary>
		[XmlEnum(Name = "Left")]Left,
		
		/// <summary>The Right key.</summary>
		[XmlEnum(Name = "Right")]Right
	}
}
