/*
 * CommandItemTypeCollection is a typed ArrayList of CommandItemType entries. It tells whether a
 * menu item should be enabled by matching the command name against the ToolStripMenuItem's Name.
 * Anything it cannot match is treated as enabled.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CommandItemTypeCollection : ArrayList
    {
        public CommandItemType Add(CommandItemType obj)
        {
            this.Add(((object)(obj)));
            return obj;
        }

        public new CommandItemType Add()
        {
            return Add(new CommandItemType());
        }

        public void Insert(int index, CommandItemType obj)
        {
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(CommandItemType obj)
        {
            this.Remove(((object)(obj)));
        }

        public new CommandItemType this[int index]
        {
            get
            {
                return ((CommandItemType)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }

        /// <summary>
        /// A null menu item returns true.
        /// </summary>
        public bool GetEnabledState(ToolStripMenuItem mItem)
        {
            if (!Equals(mItem, null))
            {
                foreach (CommandItemType item in this)
                {
                    // Command's string form is compared with the menu item's Name, ignoring case
                    // under the current culture. Only the first matching entry is used.
                    if (item.Command.ToString().Equals(mItem.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // An entry whose Enabled value was never set counts as enabled.
                        return (item.EnabledSpecified ? item.Enabled : true);
                    }
                }
            }
            // Reached when mItem is null or no entry matches.
            return true;
        }
    }
}
