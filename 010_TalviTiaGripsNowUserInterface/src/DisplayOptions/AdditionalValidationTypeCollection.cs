/*
 * AdditionalValidationTypeCollection is an ArrayList that takes and returns
 * AdditionalValidationType items, and it can look an item up by name. Each typed member casts to
 * object and passes the call to ArrayList's own object-based member.
 */
using System;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class AdditionalValidationTypeCollection : System.Collections.ArrayList
    {
        public AdditionalValidationType Add(AdditionalValidationType obj)
        {
            // The cast to object makes this call ArrayList.Add(object), not this typed overload
            // calling itself.
            this.Add(((object)(obj)));
            return obj;
        }

        public new AdditionalValidationType Add()
        {
            return Add(new AdditionalValidationType());
        }

        public void Insert(int index, AdditionalValidationType obj)
        {
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(AdditionalValidationType obj)
        {
            // ArrayList.Remove uses Equals, takes out only the first match, and does nothing if
            // the item is absent.
            this.Remove(((object)(obj)));
        }

        public new AdditionalValidationType this[int index]
        {
            get
            {
                // An item stored through the base object-typed API that is not an
                // AdditionalValidationType makes this cast throw InvalidCastException.
                return ((AdditionalValidationType)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }

        /// <summary>
        /// Returns the first item in list order whose Name matches, ignoring case under the current
        /// culture, or null if none matches. Each item's Name must be non-null because Equals is
        /// called on it.
        /// </summary>
        public AdditionalValidationType GetByName(string name)
        {
            foreach (AdditionalValidationType item in this)
            {
                if (item.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
