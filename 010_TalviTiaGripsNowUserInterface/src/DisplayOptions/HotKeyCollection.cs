/*
 * HotKeyCollection is an ArrayList typed to HotKeyType. It casts on the way in and out, so reading
 * an item of another type through the indexer throws InvalidCastException.
 */
using System;
using System.Collections;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class HotKeyCollection : ArrayList
    {
        public HotKeyType Add(HotKeyType obj)
        {
            this.Add(((object)(obj)));
            return obj;
        }

        public new HotKeyType Add()
        {
            // The parameterless Add stores HotKeyType.Control instead of a newly built item.
            return Add(HotKeyType.Control);
        }

        public void Insert(int index, HotKeyType obj)
        {
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(HotKeyType obj)
        {
            this.Remove(((object)(obj)));
        }

        public new HotKeyType this[int index]
        {
            get
            {
                return ((HotKeyType)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }
    }
}
