using System;
using TalviTia.GripsNow.UserInterface;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
		/// <summary>
		/// Enum to Text
		/// The only thing that is confusing is the name.
		/// </summary>
	public class EnumGoodsTypeString
	{
		/// <summary>
		/// Holds a goods-type enum value; its name doubles as the resource key for the label.
		/// </summary>
		private readonly Enum _Enum = null; 
		public EnumGoodsTypeString(Enum _enum)
		{
			_Enum = _enum;
		}
		public Enum EnumGoodID
		{
			get
			{
				return _Enum;
			}
		}
		public string EnumGoodString
		{
			get
			{
				// Returns null when the resource file has no entry for the enum name.
				return UILocals.ResourceManager.GetString(_Enum.ToString());
			}
		}
	}
}
