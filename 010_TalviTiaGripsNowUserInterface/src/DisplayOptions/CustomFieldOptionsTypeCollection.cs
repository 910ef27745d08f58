/*
 * CustomFieldOptionsTypeCollection is an ArrayList typed to CustomFieldOptionsType. Each typed
 * member forwards to ArrayList's object-based member after a cast, so items added through the base
 * API must still be CustomFieldOptionsType for the indexer's cast to succeed.
 */
using System;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CustomFieldOptionsTypeCollection : System.Collections.ArrayList
    {
        public CustomFieldOptionsType Add(CustomFieldOptionsType obj)
        {
            this.Add(((object)(obj)));
            return obj;
        }

        public new CustomFieldOptionsType Add()
        {
            return Add(new CustomFieldOptionsType());
        }

        public void Insert(int index, CustomFieldOptionsType obj)
        {
            // ArrayList.Insert throws ArgumentOutOfRangeException when index is below 0 or above
            // Count.
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(CustomFieldOptionsType obj)
        {
            this.Remove(((object)(obj)));
        }

        public new CustomFieldOptionsType this[int index]
        {
            get
            {
                return ((CustomFieldOptionsType)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }
    }
}
