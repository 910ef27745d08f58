namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// This class is used to hold both an item to display in a drop down list and an ID value to hold that is not displayed
    /// in the drop down box like shopCode for example
    /// </summary>
    public class NameIDItem
    {
        // our members
        private string description;
        private string id;
        /// <summary>
        /// Returned unchanged; the code that reads it must cast it back to its own type.
        /// </summary>
        private object obj;												// generic opject passed in that is returned when an item is selected. used for ShopResponses
        public object Obj { get { return obj; } set { obj = value; } }

        // our accessors
        public string Id { get { return id; } set { id = value; } }
        public string Description { get { return description; } set { description = value; } }

        // a default constructor
        public NameIDItem()
        {
            /* do nothing */
        }

        // an obj constructor
        public NameIDItem(string description, object obj)
        {
            // Id is left null here, so ToString shows the description with an empty id part.
            this.description = description;
            this.obj = obj;
        }

        // an id/obj constructor
        public NameIDItem(string id, string description, object obj)
        {
            this.id = id;
            this.description = description;
            this.obj = obj;
        }

        // our ToString(), although this isn't a control we fake it by overriting this in the event 
        // the client wants to use ToString()
        public override string ToString()
        {
            // Null parts are concatenated as empty text, so an item with no id shows " - "
            // followed by the description.
            return Id + " - " + Description;
        }
    }
}
