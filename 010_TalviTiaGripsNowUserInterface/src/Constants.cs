/*
 * Holds field-name strings and one numeric limit as compile-time constants shared by the user
 * interface code.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Resources;


namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Field names and limits shared by the user interface.
	/// </summary>
	public class Constants
	{
		public const string VATRate = "VATRate";		
		public const string Quantity = "Quantity";		
		/// <summary>
		/// Declared long because the value is above the Int32 range.
		/// </summary>
		public const long maxAmount = 1000000000000;	
		public const string UnitGrossAmount = "UnitGrossAmount";
		public const string UnitNetAmount = "UnitNetAmount";	
		public const string UnitVATAmount = "UnitVATAmount";
		public const string GrossAmount = "GrossAmount";		
		public const string NetAmount = "NetAmount";			
		public const string VATAmount = "VATAmount";			
		/// <summary>
		/// Here and for Measure, the constant name differs from its value: "ReceiptNumber" and
		/// "UnitQuantity".
		/// </summary>
		public const string RecNumber = "ReceiptNumber";			
		public const string Measure = "UnitQuantity";			
		public const string UnitNet = "UnitNet";				
		public const string MeasurementUnit = "MeasurementUnit";	
		public const string GoodDescription = "GoodDescription";	
	}
}
