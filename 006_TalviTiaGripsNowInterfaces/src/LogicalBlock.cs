/*
 * Holds a logical block as four strings (ID, description, type and name), each a plain
 * serializable property with no validation. PaymentMethod and Service reference it, and their
 * interface setters keep only instances of this class.
 */
namespace TalviTia.GripsNow.Interfaces
{
    using TalviTia.GripsNow.Interfaces.Data;

    [System.SerializableAttribute()]
    public class LogicalBlock : ILogicalBlock
    {

        /// <summary>
        /// BlockID is a string rather than a number; all four fields are OptionalField and read as
        /// null when absent from a binary stream.
        /// </summary>
        [System.Runtime.Serialization.OptionalField()]
        private string BlockIDField;

        [System.Runtime.Serialization.OptionalField()]
        private string BlockDescriptionField;

        [System.Runtime.Serialization.OptionalField()]
        private string BlockTypeField;

        [System.Runtime.Serialization.OptionalField()]
        private string NameField;

        public string BlockID
        {
            get
            {
                return this.BlockIDField;
            }
            set
            {
                this.BlockIDField = value;
            }
        }

        public string BlockDescription
        {
            get
            {
                return this.BlockDescriptionField;
            }
            set
            {
                this.BlockDescriptionField = value;
            }
        }

        public string BlockType
        {
            get
            {
                return this.BlockTypeField;
            }
            set
            {
                this.BlockTypeField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }
    }
}
