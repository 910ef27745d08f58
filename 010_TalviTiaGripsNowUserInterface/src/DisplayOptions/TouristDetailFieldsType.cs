/*
 * Declares an XML type with no elements, so an instance carries no settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable, EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlType(TypeName = "TouristDetailFieldsType")]
    public class TouristDetailFieldsType
    {
    }
}
