/*
 * Holds the field options of an advanced cheque search for XML serialization: XmlSerializer fills
 * the public field, and other code reads it through a property that never returns null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[XmlType(TypeName = "AdvancedChequeSearchType")]
	public class AdvancedChequeSearchType
	{				
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[XmlElement( Type = typeof(FieldOptionsType), ElementName = "Fields", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified )]
		public FieldOptionsTypeCollection __FieldsCollection;
		[XmlIgnore]
		public FieldOptionsTypeCollection FieldsCollection
		{
			get
			{
				// Creates an empty collection on first read whenever the field is null, such as on
				// a new object.
				if ( __FieldsCollection == null )
				{
					__FieldsCollection = new FieldOptionsTypeCollection();					
				}
				return __FieldsCollection;
			}
			set
			{
				__FieldsCollection = value;
			}
		}						
	}	
}
