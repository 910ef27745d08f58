/*
 * Holds a desk record, an integer ID plus a description, as plain serializable data; neither
 * backing field has OptionalField, so a binary stream being deserialized must contain both.
 */
namespace TalviTia.GripsNow.Interfaces
{
    [System.SerializableAttribute()]
    public class Desk
    {

        private int DeskIDField;

        private string DescriptionField;

        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                this.DescriptionField = value;
            }
        }

        public int DeskID
        {
            get
            {
                return this.DeskIDField;
            }
            set
            {
                this.DeskIDField = value;
            }
        }
    }
}
