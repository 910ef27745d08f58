/*
 * Combo box that filters a master NameIDList as the user types, matching on Id or Description
 * prefixes, and keeps a list of favourite Ids at the top. Two lists are kept apart: items holds
 * every entry, while Items holds what the drop-down shows and is rebuilt on each filter. Key
 * events pass state through flags: KeyDown marks keyed input or arrow navigation, and TextChanged
 * then refilters and opens the drop-down. KeyPress and KeyUp handle typed characters, deletions
 * and arrows, and DropDownClosed makes the next SelectedIndexChanged restore the full list.
 * SelectedItemChanged is raised from ValidateEntry when the text exactly matches an entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using TalviTia.GripsNow.UserInterface.DisplayOptions;


using TalviTia.GripsNow.UserInterface.Controls;
using log4net;

namespace TalviTia.GripsNow.UserInterface
{
    public partial class NumericItemPicker : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Set by DropDownClosed and consumed by the next SelectedIndexChanged.
        /// </summary>
        private bool dropdownClosed;
        private string[] idList;
        public event EventHandler<EventArgs> SelectedItemChanged = delegate { };
        /// <summary>
        /// Set by KeyDown for non-arrow keys and cleared at the end of each TextChanged, so only
        /// keyed edits refilter.
        /// </summary>
        private bool inputFromKey;
        private bool ignoreInput;
        private bool ignoreTextChange;
        /// <summary>
        /// Reset to false by the Text setter, SetTextAndValidate and SelectItem. The first keyed
        /// text change after that only sets it again, so the drop-down opens from the second keyed
        /// change on, unless ignoreTextChange is set.
        /// </summary>
        private bool doDropDown;
        private bool _mandatory;

        /// <summary>
        /// A mandatory picker passes when its text is non-empty. Any other picker reports the flag
        /// last set in OnValidating.
        /// </summary>
        [System.ComponentModel.Category("Advanced")]
        public bool IsValidated()
        {
            if (_mandatory)
            {
                return (!string.IsNullOrEmpty(Text));
            }
            else
            {
                return _validated;
            }
        }

        [System.ComponentModel.Category("Advanced")]
        public bool IsMandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }

        /// <summary>
        /// Master list of all entries; Items holds only what is currently shown.
        /// </summary>
        private NameIDList items = null;

        [System.ComponentModel.Category("Advanced")]
        public NameIDList FilterItems
        {
            get
            {
                return items;
            }
            // Replaces both the master list and the shown entries, then moves the favourites to
            // the front. A null value is ignored.
            set
            {
                if (!object.Equals(value, null))
                {
                    items.Clear();
                    items.AddRange(value);


                    Items.Clear();
                    Items.AddRange(value.ToArray());
                    OrderFavorits();
                }
            }
        }

        public NumericItemPicker()
        {
            InitializeComponent();

            items = new NameIDList();
            this.KeyUp += new KeyEventHandler(NumericItemPickerKeyUp);
            items.ReadItems += new ReadItemsEventHandler(items_ReadItems);
            this.SelectedIndexChanged += new EventHandler(NumericItemPickerSelectedIndexChanged);
        }

        /// <summary>
        /// The shown list may still be filtered after the drop-down closes. It is refilled with all
        /// entries and the text revalidated, so SelectedIndex points into the full list and
        /// SelectedItemChanged is raised if needed.
        /// </summary>
        void NumericItemPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dropdownClosed)
            {
                this.dropdownClosed = false;
                string text = this.Text;
                Items.Clear();
                Items.AddRange(items.ToArray());
                ValidateEntry(text);
            }
        }

        [System.ComponentModel.Category("Advanced")]
        public object SelectedObject
        {
            // Searches only the shown Items, so an entry filtered out of view yields null even
            // when its text is in the box.
            get
            {
                NameIDItem item = FindItemByFullName(base.Text);
                if (item != null)
                    return item.Obj;
                else
                    return null;
            }
        }

        public string SelectedID
        {
            get
            {
                NameIDItem item = SelectedItem as NameIDItem;
                if (item != null)
                    return item.Id;
                else
                    return string.Empty;
            }
        }

        public bool IgnoreInput
        {
            get { return ignoreInput; }
            set { ignoreInput = value; }
        }

        public bool IgnoreTextChange
        {
            get { return ignoreTextChange; }
            set { ignoreTextChange = value; }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Writes only text that exactly matches an entry's display string, or empty text.
            // Anything else leaves the box as it was, but ValidateEntry still sets SelectedIndex
            // to -1.
            set
            {
                doDropDown = false;

                if (string.IsNullOrEmpty(value))
                {
                    OrderFavorits();
                }
                if (ValidateEntry(value) || string.IsNullOrEmpty(value))
                {
                    if (!base.Text.Equals(value))
                        base.Text = value;
                }

            }
        }

        /// <summary>
        /// Works like the Text setter, but does not reorder favourites and does not accept empty
        /// text.
        /// </summary>
        public void SetTextAndValidate(string value)
        {
            doDropDown = false;

            if (ValidateEntry(value))
            {
                base.Text = value;
            }
        }

        void items_ReadItems(object sender, EventArgs e)
        {
            Items.Clear();
            Items.AddRange(items.ToArray());
            this.Text = "";
        }

        public void SelectItem(string id)
        {
            SelectItem(id, false);
        }

        /// <summary>
        /// Clears the selection and pumps pending messages, then selects the item with this Id; an
        /// unknown Id leaves nothing selected. The ignoreTextChange flag keeps the resulting text
        /// changes from toggling the drop-down and is reset at the end.
        /// </summary>
        public void SelectItem(string id, bool ignoreTextChange)
        {
            this.ignoreTextChange = ignoreTextChange;

            this.doDropDown = false;

            this.SelectedItem = null;
            Application.DoEvents();
            this.SelectedItem = FindItemByID(id);

            this.ignoreTextChange = false;
        }

        /// <summary>
        /// Holds the Id being searched so the findByID predicate can read it; it is set only during
        /// FindItemByID.
        /// </summary>
        private string id = string.Empty;

        /// <summary>
        /// Ids are compared case-insensitively under the current culture, so "ab" finds an item
        /// with Id "AB"; the first match wins.
        /// </summary>
        public NameIDItem FindItemByID(string id)
        {
            this.id = id;
            NameIDItem item = items.Find(findByID);
            this.id = string.Empty;
            return item;
        }
        public void ReadFilterList(List<TalviTia.GripsNow.Interfaces.Data.ICountry> countries)
        {

            // The selection is remembered before reloading so the same Id can be selected again
            // afterwards, if it is still present.
            NameIDItem si = this.SelectedItem as NameIDItem;

            FilterItems.Read(countries);

            if (si != null)
            {
                this.SelectItem(si.Id);
            }


        }
        public void ReadFilterList(TalviTia.GripsNow.Interfaces.Interfaces.Data.IAdvancedPicker[] items)
        {
            NameIDItem si = this.SelectedItem as NameIDItem;

            FilterItems.Read(items);

            if (si != null)
            {
                this.SelectItem(si.Id);
            }
        }
        public void ReadFilterList(List<TalviTia.GripsNow.Interfaces.ShopResponse> shops)
        {
            NameIDItem si = this.SelectedItem as NameIDItem;

            FilterItems.Read(shops);

            if (si != null)
            {

                this.SelectItem(si.Id);
            }
        }

        /// <summary>
        /// Compares the text exactly and case-sensitively with each shown entry's ToString.
        /// Placeholder strings in Items are skipped.
        /// </summary>
        public NameIDItem FindItemByFullName(string text)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                NameIDItem item = Items[i] as NameIDItem;
                if (item != null && item.ToString().Equals(text))
                    return item;
            }
            return null;
        }

        public void SetFavorits(string[] idList)
        {
            this.idList = idList;

            OrderFavorits();
        }

        /// <summary>
        /// Moves each favourite found in the master list to the next front position of both lists,
        /// in idList order; an unknown Id does not use up a position. Example: entries A,B,C,D with
        /// favourites C,X,A give C,A,B,D. If the selected entry was among those moved, it is
        /// selected again by Id.
        /// </summary>
        private void OrderFavorits()
        {

            bool refreshItems = false;
            string orgSelected = SelectedID;
            int insetPos = 0;

            if (idList != null)
            {
                foreach (string id in idList)
                {
                    NameIDItem item = FindItemByID(id);
                    if (item != null)
                    {
                        FilterItems.Remove(item);
                        Items.Remove(item);
                        if (insetPos < FilterItems.Count)
                        {
                            FilterItems.Insert(insetPos, item);
                            Items.Insert(insetPos, item);
                        }
                        else
                        {
                            FilterItems.Add(item);
                            Items.Add(item);
                        }

                        if (id.Equals(orgSelected))
                        {
                            refreshItems = true;
                        }
                        insetPos++;
                    }
                }
            }

            if (refreshItems == true)
            {
                SelectItem(orgSelected);
            }
        }

        private string oldValue = string.Empty;

        /// <summary>
        /// Closes the drop-down and recomputes _validated: empty text passes, and non-empty text
        /// passes only when the picker is not mandatory. A null argument, as passed from
        /// ProcessDialogKey, skips the base Validating event.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            DroppedDown = false;
            if (string.IsNullOrEmpty(Text))
            {
                _validated = true;
            }
            else
            {
                _validated = !_mandatory;
            }

            if (e != null)
            {
                base.OnValidating(e);
            }
        }

        private bool _validated = true;

        /// <summary>
        /// Runs only right after a non-arrow KeyDown. Arrow keys set IgnoreInput so stepping
        /// through entries does not refilter the list. The caret is moved to the end so further
        /// typing appends.
        /// </summary>
        private void NumericItemPickerTextChanged(object sender, EventArgs e)
        {

            if (inputFromKey)
            {
                if (!IgnoreInput)
                {
                    SuspendLayout();
                    FilterList();
                    ResumeLayout(false);
                }

                if (!ignoreTextChange)
                {
                    if (doDropDown)
                    {
                        DroppedDown = true;
                    }
                    doDropDown = true;
                }

                if (!string.IsNullOrEmpty(Text))
                {
                    this.SelectionStart = Text.Length;
                    SelectionLength = 0;
                }
            }

            inputFromKey = false;
        }

        /// <summary>
        /// An entry matches when its Description or Id starts with the text, ignoring case, or when
        /// the text contains its combined "Id - Description" string. Empty text with no selection
        /// shows every entry, with favourites first.
        /// </summary>
        private void FilterList()
        {

            Items.Clear();
            if (string.IsNullOrEmpty(Text) && SelectedItem == null)
            {
                Items.AddRange(items.ToArray());
                OrderFavorits();
            }
            else
            {
                Items.AddRange(items.FindAll(
                    delegate(NameIDItem item)
                    {
                        return item.Description.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase) || item.Id.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase) || (Text.IndexOf(item.Id + " - " + item.Description, StringComparison.CurrentCultureIgnoreCase) > -1);
                    }
                    ).ToArray());
            }
            

            // When nothing matches, a single empty string is shown. It is not a NameIDItem, so
            // ValidateEntry and FindItemByFullName skip it.
            if (Items.Count.Equals(0))
            {
                Items.Add(string.Empty);
            }
        }

        /// <summary>
        /// Uses the same matching as FilterList(), but on a given string, so KeyPress can filter
        /// before the typed character reaches Text.
        /// </summary>
        private void FilterList(string filter)
        {

            Items.Clear();
            if (string.IsNullOrEmpty(filter) && SelectedItem == null)
            {
                Items.AddRange(items.ToArray());
                OrderFavorits();
            }
            else
            {
                Items.AddRange(items.FindAll(
                    delegate(NameIDItem item)
                    {
                        return item.Description.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase) || item.Id.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase) || (filter.IndexOf(item.Id + " - " + item.Description, StringComparison.CurrentCultureIgnoreCase) > -1);
                    }
                    ).ToArray());
            }

            if (Items.Count.Equals(0))
            {
                Items.Add(string.Empty);
            }
        }

        private bool findByID(NameIDItem item)
        {
            return item.Id.Equals(id, StringComparison.CurrentCultureIgnoreCase);
        }

        private void NumericItemPickerKeyPress(object sender, KeyPressEventArgs e)
        {

            // Space and any character above '/' in code order, such as digits and letters, start
            // filtering; control keys like Backspace fall below and are handled in KeyUp. When all
            // the text is selected, the typed character replaces it. Otherwise the current text,
            // still without the new character, is the filter.
            if (e.KeyChar > '/' || e.KeyChar == ' ')
            {
                string controlText = Text;
                if ((SelectionLength == Text.Length))
                {
                    Text = "";
                    SelectedIndex = -1;
                    controlText = e.KeyChar.ToString();
                }
                SuspendLayout();
                FilterList(controlText);

                ResumeLayout(false);

                DroppedDown = true;

                SelectedIndex = -1;

                Text = controlText;
                this.SelectionStart = Text.Length;
                SelectionLength = 0;
            }

        }

        private void NumericItemPickerKeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys mark navigation so the next text change does not refilter. Every other
            // key marks the coming text change as keyed input.
            ignoreInput = (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up);
            if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up)
                inputFromKey = true;
        }

        private void NumericItemPickerKeyUp(object sender, KeyEventArgs e)
        {
            string controlText = Text;
            // Backspace or Delete refilters on the remaining text and reopens the list. Clearing
            // SelectedIndex can blank the box, so the text and caret are put back afterwards.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                SuspendLayout();
                FilterList();
                ResumeLayout(false);

                DroppedDown = true;

                SelectedIndex = -1;

                Text = controlText;
                this.SelectionStart = Text.Length;
                SelectionLength = 0;
                return;
            }

            // Arrow keys open the list and copy the highlighted entry's text into the box, fully
            // selected so that typing replaces it.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                if (!DroppedDown)
                {
                    DroppedDown = true;
                }
                if (Items.Count > SelectedIndex && SelectedIndex > -1)
                {
                    Text = SelectedItem.ToString();
                    this.SelectionStart = 0;
                    SelectionLength = Text.Length;
                }
            }
        }

        /// <summary>
        /// Tab and Return recompute the validation flag without raising the Validating event, then
        /// normal dialog-key handling continues.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Tab:
                case Keys.Return:
                    OnValidating(null);
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        private bool ValidateEntry()
        {
            return ValidateEntry(this.Text);
        }


        /// <summary>
        /// Selects the first shown entry whose display string equals the text exactly, and clears
        /// the selection when none does. SelectedItemChanged is raised only when the matched text
        /// differs from the last matched one, or when nothing has matched yet. Because oldValue is
        /// kept on a miss, leaving an entry and typing it again raises no second event.
        /// </summary>
        private bool ValidateEntry(string controltext)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                NameIDItem item = Items[i] as NameIDItem;
                if (item != null && item.ToString().Equals(controltext))
                {
                    this.SelectedIndex = i;
                    if (!controltext.Equals(oldValue) || string.IsNullOrEmpty(oldValue))
                    {
                        oldValue = controltext;
                    
                        SelectedItemChanged(this, EventArgs.Empty);
                    }
                    return true;
                }
            }

            this.SelectedIndex = -1;
            return false;
        }

        /// <summary>
        /// Only flags the close; the list is restored in the next SelectedIndexChanged.
        /// </summary>
        private void NumericItemPickerDropDownClosed(object sender, EventArgs e)
        {
            dropdownClosed = true;
        }
    }
}
