using System;

namespace CyroNia.common.cardReader
{
	//This class stores the source of the data read
	//Assember of OCR code need to know the source to perform reverse OCR
	//Internal as DataSource should not be referenced by applications
	internal class DataSource
	{
		/// <summary>
		/// Msr, Ocr and Bcr are distinct values, so none can be mistaken for another.
		/// </summary>
		public const Int32 Msr = 0x0F; //15
		public const Int32 Ocr = 0x10; //16
		public const Int32 Bcr = 0x20; //32
	}
}
