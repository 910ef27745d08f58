/*
 * Maps an XML Message root in no namespace; its repeated ShopResponse child elements, with no
 * wrapper element, fill the array.
 */
using System;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// CalLog Response ELement fro GripsMXResponse
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("Message", Namespace = "")]
    public class GripsMXResponseElement
    {
        [System.Xml.Serialization.XmlElementAttribute("ShopResponse")]
        public ShopResponse[] ShopResponse;
    }
}
