using System;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface.Controls
{
	/// <summary>
	/// This event arise when a field, such as a text box, has an invalid entry
	/// </summary>
	public class InvalidEntryEventArgs : EventArgs
	{
		// our fieldName
		private string fieldName;
		public string FieldName { get { return fieldName; } set { fieldName = value; } }

		// our constructor
		public InvalidEntryEventArgs(string fieldName)
		{
			// The name is stored as given; a null name is not checked.
			this.fieldName = fieldName;
		}
	}

	/// <summary>
	/// This event is used when a field value changes. It holds a references to the block and field that is changing as well
	/// as the value that it changes to
	/// </summary>
	public class FieldValueChangeEventArgs : EventArgs
	{
		// our members
		private readonly Control block;
		private readonly Control field;
		/// <summary>
		/// The constructor always overwrites this initial value, so Value can still be null if a
		/// null is passed in.
		/// </summary>
		private readonly string value = string.Empty;

		// our accessors
		public Control Block { get { return block; } }
		public Control Field { get { return this.field; } }
		public string Value { get { return value; } }

		// our constructor
		public FieldValueChangeEventArgs(Control block, Control field, string value)
		{
			this.block = block;
			this.field = field;
			this.value = value;
		}
   }
}
