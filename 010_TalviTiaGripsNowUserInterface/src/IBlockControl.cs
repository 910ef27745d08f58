using System;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Contract for a data-entry block on a form: validation, clearing, enabling and reading or
	/// writing field values by control name.
	/// </summary>
	public interface IBlockControl
	{
		#region Properties

		#region Localized

		/// <summary>
		/// Reads the crency format from settings and sets this value
		/// to all currency fields.
		/// </summary>
		string CurrencyFormat { set; }

		#endregion

		/// <summary>
		/// Gets wether this control contains valid values or not.
		/// </summary>
		/// <value>Boolean value indicating data validity.</value>
		bool Filled { get; }

		#endregion

		#region Events

		/// <summary>
		/// Raised when an entry fails validation, so the host form can react.
		/// </summary>
		event EventHandler<InvalidEntryEventArgs> InvalidEntry;
		#endregion

		#region Methods
		#region Members

		/// <summary>
		/// Runs validation over the entries; Filled reports the outcome without running it.
		/// </summary>
		bool EntriesValid();

		void Clear();

		void EnableFields();

		void DisableFields();

		/// <summary>
		/// Clears earlier validation results without touching the entered values.
		/// </summary>
		void ResetValidation();

		/// <summary>
		/// Gibt den Wert eines Form-Controls als Objekt zurueck
		/// </summary>
		/// <param name="fieldName">Name des Controls</param>
		/// <returns>Wert</returns>
		object GetFieldValue(string fieldName);

		/// <summary>
		/// Oeffentliche Methode zum Setzen eines bestimmten Button-States
		/// </summary>
		/// <param name="fieldName">Fieldname</param>
		/// <param name="value">Anzuzeigender Wert</param>
		/// <param name="overrideOld">Knopfbestimmende Variable, bei true wird der Wert ueberschrieben, sonst
		/// wird addiert</param>
		void SetFieldValue(string fieldName, object value, bool overrideOld);

		/// <summary>
		/// Selektiert das erste Control auf einem Block.
		/// </summary>
		/// <returns>>True, wenn das Control selektiert werden konnte.</returns>
		bool SelectFirstControl();

		/// <summary>
		/// Minimum-size members used by the host when laying out blocks.
		/// </summary>
		int GetMinHeight();

		void SetMinHeigth();

		System.Drawing.Size GetMinSize();

		#endregion   
		#endregion
	}
}
