using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Interface mit von allen POSServer-invoking-Blocks implementierten Funktionen.
    /// </summary>
	public interface IPOSServerInvokingBlock
	{
		#region Properties

		#region Public

		/// <summary>
		/// Zum Aufbau des XML-Headers, Version.
		/// </summary>
		string XmlVersion
		{
			// These header values are used when building the XML request sent to the POS server.
			get; set;
		}

		/// <summary>
		/// Zum Aufbau des XML-Headers, Encoding.
		/// </summary>
		string XmlEncoding
		{
			get; set;
		}

		/// <summary>
		/// Zum Aufbau des XML-Headers, Root-Element.
		/// </summary>
		string RootElement
		{
			get; set;
		}

		/// <summary>
		/// Zum Aufbau des XML-Headers, HTTP-Methode.
		/// </summary>
		string HttpMethod
		{
			get; set;
		}

		/// <summary>
		/// Zum Aufbau des XML-Headers, Operation-Name.
		/// </summary>
		string OperationName
		{
			get; set;
		}

		/// <summary>
		/// Größenbeschränkungen der darzustellenden Zahl.
		/// </summary>
		StringDictionary FieldFormats
		{
			// Keyed by field name, giving the size limits for displayed numbers.
			get; set;
		}

		/// <summary>
		/// Alle Controls zur Ein-/Ausgabe von Parametern.
		/// <remarks>Dieses Array wird für das MANDATORY-Control benötigt.</remarks>
		/// </summary>
		Control[] ParameterFieldControls
		{
			get; set;
		}

		/// <summary>
		/// Alle Controls, die für eine Transaktion ausgefüllt sein müssen.
		/// </summary>
		Control[] MandatoryFieldControls
		{
			// All of these controls must be filled before a transaction can be sent.
			get; set;
		}

		/// <summary>
		/// Alle aus der DB zu ladenden Felder.
		/// </summary>
		StringDictionary EditableConfigValues
		{
			// Keyed configuration values that are loaded from the database and may be edited.
			get; set;
		}

		#endregion

		#endregion

		#region Methoden

		#region Public

		/// <summary>
		/// OK-Button-Handler
		/// </summary>
		/// <param name="sender">Datenquelle des Events</param>
		/// <param name="e">EventArgs</param>
		void Button_OK(Object sender, EventArgs e);

		/// <summary>
		/// Cancel-Button-Handler
		/// </summary>
		/// <param name="sender">Datenquelle des Events</param>
		/// <param name="e">EventArgs</param>
		void Button_Cancel(Object sender, EventArgs e);

		#endregion

		#endregion

	}
}
