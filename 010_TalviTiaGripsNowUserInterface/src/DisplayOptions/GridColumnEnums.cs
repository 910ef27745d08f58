/*
 * Enumerations that configure the data grid of the receipt forms: which columns can be shown,
 * which control kind a column uses, and what a grid button does. Each XmlEnum name equals its
 * member name, so XML settings carry the same text as the code. Values count up from 0 in
 * declaration order, so inserting or reordering members shifts every later integer.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	#region Datengitter in den Beleg-Forms

	#region Enumerationen

	#region ColumnName

	/// <summary>
	/// Enumeration, die die verfügbaren anzeigbaren Spalten auflistet.
	/// </summary>
	[Serializable]
	public enum ColumnName
	{
		/// <summary>
		/// GoodDescription is 0 and each later member adds one, so PurchasePaymentMethod ends at
		/// 20.
		/// </summary>
		[XmlEnum("GoodDescription")] GoodDescription = 0,

		[XmlEnum("GoodDetailDescription")] GoodDetailDescription,

		[XmlEnum("GoodID")] GoodID,

		[XmlEnum("UnitGrossAmount")] UnitGrossAmount,

		[XmlEnum("UnitNetAmount")] UnitNetAmount,

		[XmlEnum("UnitVATAmount")] UnitVATAmount,

		[XmlEnum("GrossAmount")] GrossAmount,

		[XmlEnum("NetAmount")] NetAmount,

		[XmlEnum("VATRate")] VATRate,

		[XmlEnum("Quantity")] Quantity,

		[XmlEnum("VATAmount")] VATAmount,

		[XmlEnum("ReceiptDate")] ReceiptDate,

		[XmlEnum("ReceiptNumber")] ReceiptNumber,

		[XmlEnum("PLU")] PLU,

		[XmlEnum("IsLuxury")] IsLuxury,

		[XmlEnum("Refundable")] Refundable,

		[XmlEnum("DeleteRow")] DeleteRow,

		[XmlEnum("UnitNet")] UnitNet,

		[XmlEnum("MeasurementUnit")] MeasurementUnit,

		[XmlEnum("UnitQuantity")] UnitQuantity,

		[XmlEnum("PurchasePaymentMethod")] PurchasePaymentMethod
	}

	#endregion

	#region ColumnType

	/// <summary>
	/// Enumeration, die die verfügbaren Controlarten für das Datengitter auflistet.
	/// </summary>
	[Serializable]
	public enum ColumnType
	{
		[XmlEnum("Button")] Button = 0,

		[XmlEnum("TextBox")] TextBox,

		[XmlEnum("CheckBox")] CheckBox,

		[XmlEnum("ComboBox")] ComboBox
	}

	#endregion

	#region ButtonActionType

	/// <summary>
	/// OK is 0 and Cancel is 1.
	/// </summary>
	public enum ButtonActionType
	{
		[XmlEnum("OK")] OK = 0,

		[XmlEnum("Cancel")] Cancel
	}

	#endregion

	#endregion

	#endregion
}
