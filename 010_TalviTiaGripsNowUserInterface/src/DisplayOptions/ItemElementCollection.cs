/*
 * ItemElementCollection is an ArrayList typed to ItemElement. It can also convert the value of
 * every element it holds to a given Type in one call.
 */
using System;
using System.Collections;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ItemElementCollection : ArrayList
    {
        public ItemElement Add(ItemElement obj)
        {
            this.Add(((object)(obj)));
            return obj;
        }

        public new ItemElement Add()
        {
            return Add(new ItemElement());
        }

        public void Insert(int index, ItemElement obj)
        {
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(ItemElement obj)
        {
            this.Remove(((object)(obj)));
        }

        public new ItemElement this[int index]
        {
            get
            {
                return ((ItemElement)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }

        /// <summary>
        /// Calls each element's ConvertValueTo in list order. If one element throws, the elements
        /// before it stay converted and the rest are left unchanged.
        /// </summary>
        public void ConvertValueTo(Type type)
        {
            foreach (ItemElement elem in this)
            {
                elem.ConvertValueTo(type);
            }
        }
    }
}
