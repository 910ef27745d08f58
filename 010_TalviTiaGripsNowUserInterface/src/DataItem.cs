/*
 * Holds one entry of a grid combo box list: the Text shown and the Value stored, which
 * ColumnDataSource binds by those member names.
 */
namespace TalviTia.GripsNow.UserInterface
{
    public class DataItem
    {
        string text = string.Empty;
        object objvalue;

        /// <summary>
        /// The value to save
        /// </summary>
        public object Value
        {
            get { return objvalue; }
            set { objvalue = value; }
        }
        /// <summary>
        /// The value to display
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public DataItem(string text, object value)
        {
            this.text = text;
            objvalue = value;
        }

        /// <summary>
        /// Leaves Text empty and Value null until the properties are set.
        /// </summary>
        public DataItem()
        {
        }
    }
}
