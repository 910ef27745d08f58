/*
 * Extends a ComboBox into a type-to-filter picker over a master NameIDList. The drop-down shows
 * only entries whose id or description starts with the typed text. Key handlers and TextChanged
 * rebuild the shown Items from the master list through FilterList. ValidateEntry ties the text to
 * a shown entry, selects it and raises SelectedItemChanged. OnValidating, also run on Tab and
 * Return, clears text that matches no entry and records whether the control counts as valid, while
 * favorite ids from SetFavorits are moved to the top of both lists when the list is assigned, the
 * text is emptied or filtering shows the full list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class AdvancedItemPicker : ComboBox
    {
        /// <summary>
        /// Set by DropDownClosed so the next SelectedIndexChanged restores the full list once the
        /// drop-down has closed.
        /// </summary>
        private bool dropdownClosed = false;
        #region Members

        /// <summary>
        /// Starts with an empty delegate, so it can be invoked without a null check even when no
        /// handler is attached.
        /// </summary>
        event EventHandler<EventArgs> selectedItemChanged = delegate {};
        /// <summary>
        /// Carries the searched id into findByID, because the predicate receives only the item;
        /// FindItemByID sets it and clears it again.
        /// </summary>
        private string id = string.Empty;
        /// <summary>
        /// Text for which ValidateEntry last raised SelectedItemChanged; a repeated match on the
        /// same text does not raise it again.
        /// </summary>
        private string oldValue = string.Empty;
        /// <summary>
        /// Favorite ids in the order they should appear at the top of the list; null until
        /// SetFavorits is called.
        /// </summary>
        private string[] idList;
        /// <summary>
        /// Result of the last OnValidating run, returned by IsValidated when the control is not
        /// mandatory.
        /// </summary>
        bool _validated = true;
        bool needsValidation = true;
        /// <summary>
        /// Set in KeyDown for any key other than Up and Down and cleared at the end of every
        /// TextChanged, so only text changes caused by typing are filtered.
        /// </summary>
        bool inputFromKey = false;
        bool ignoreInput = false;
        bool ignoreTextChange = false;
        /// <summary>
        /// False after a programmatic text change, so the first typed TextChanged after it leaves
        /// the list closed and later ones drop it down.
        /// </summary>
        bool doDropDown = false;
        private IContainer components = null;
        /// <summary>
        /// Master list of all entries; Items holds only the currently shown, possibly filtered,
        /// subset.
        /// </summary>
        NameIDList items;
        bool _mandatory;
        #endregion

        #region Properties & Events
        public event EventHandler<EventArgs> SelectedItemChanged 
        {
            add { selectedItemChanged += value; }
            remove { selectedItemChanged -= value; }
        }
        /// <summary>
        /// A mandatory control that needs validation matches the current text again, which also
        /// selects the entry and may raise SelectedItemChanged. A mandatory one without validation
        /// only needs some text. Otherwise the stored result of the last OnValidating is returned.
        /// </summary>
        [Category("Advanced")]
        public bool IsValidated()
        {
            if (_mandatory)
            {
                if (needsValidation)
                    return ValidateEntry();
                else
                    return !string.IsNullOrEmpty(this.Text);
            }
            else
            {
                return _validated;
            }
        }

      
        [Category("Advanced")]
        public bool IsMandatory
        {
            get
            {
                return _mandatory;
            }
            set
            {
                _mandatory = value;
            }
        }
        /// <summary>
        /// The getter hands out the master list itself, so changes made through it do not reach
        /// Items until the list is rebuilt. A null value is ignored; otherwise both lists get the
        /// new entries and favorites are moved to the front.
        /// </summary>
        [Category("Advanced")]
        public NameIDList FilterItems
        {
            get
            {
                return items;
            }
            set
            {
                if (!object.Equals(value, null))
                {
                    // The master list is cleared and refilled rather than replaced, so the
                    // ReadItems handler attached in the constructor stays attached.
                    items.Clear();
                    items.AddRange(value);
                    this.Items.Clear();
                    this.Items.AddRange(value.ToArray());
                    OrderFavorits();
                }
            }
        }
        /// <summary>
        /// Found by matching Text exactly against the shown entries, so text with no exact match,
        /// or an entry filtered out, yields null.
        /// </summary>
        [Category("Advanced")]
        public object SelectedObject
        {
            get
            {
                NameIDItem item = FindItemByFullName(this.Text);
                if (item != null)
                    return item.Obj;
                else
                    return null;
            }
        }
        /// <summary>
        /// Set in KeyDown for Up and Down, so arrow keys that move through the list do not refilter
        /// it.
        /// </summary>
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
       

       
     
       
      
        #endregion

        #region Methods
        #region Constructors
        /// <summary>
        /// The master list must exist before its ReadItems event can be hooked; that handler
        /// refreshes the shown entries and clears the text.
        /// </summary>
        public AdvancedItemPicker()
            : base()
        {
            InitializeComponent();
            items = new NameIDList();
            this.KeyUp+= new KeyEventHandler(AdvancedItemPicker_KeyUp);
            items.ReadItems += new ReadItemsEventHandler(items_ReadItems);
            SelectedIndexChanged+= new EventHandler(AdvancedItemPicker_SelectedIndexChanged);
        
        }

        /// <summary>
        /// After a drop-down closes, the shown list may still be filtered, so the whole master list
        /// is put back and the remembered text is matched again to reselect its entry in the full
        /// list.
        /// </summary>
        void AdvancedItemPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            
             if(dropdownClosed)
             {
                 dropdownClosed = false;
                 // Saved first so the match uses the text shown before Items is cleared.
                 string text = this.Text;
                 this.Items.Clear();
                 this.Items.AddRange(items.ToArray());
                 ValidateEntry(text);

             }
                e.ToString();
        }

        /// <summary>
        /// Empty string when nothing is selected; the selection is the one ValidateEntry and
        /// SelectItem set.
        /// </summary>
        public string SelectedID
        {
            get
            {
                NameIDItem item = this.SelectedItem as NameIDItem;
                if (!object.Equals(item, null))
                    return item.Id;
                else
                    return string.Empty;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Backspace and Delete are handled on KeyUp because the KeyPress test lets neither
        /// through. After they have changed the text, the list is refiltered and dropped down.
        /// </summary>
        void AdvancedItemPicker_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                string text = this.Text;

                this.SuspendLayout();
                FilterList();
                this.ResumeLayout(false);

                this.DroppedDown = true;
                // The index is cleared and the saved text written back through base.Text,
                // bypassing the overriding setter's matching, so partly typed text survives the
                // refiltering; the caret then goes to its end.
                this.SelectedIndex = -1;
                base.Text = text;
                this.SelectionStart = this.Text.Length;
                this.SelectionLength = 0;
               
            }
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {

                if (!this.DroppedDown)
                    this.DroppedDown = true;


                // Only with a valid index is the entry's text shown, fully selected so the next
                // keystroke replaces it.
                if (this.Items.Count > this.SelectedIndex && this.SelectedIndex > -1)
                {
                    this.Text = this.SelectedItem.ToString();
                    this.SelectionStart = 0;
                    this.SelectionLength = this.Text.Length;
                }
            }
        }
        /// <summary>
        /// A value is shown only if it is empty or equals a shown entry, which ValidateEntry then
        /// also selects. For example, setting "Bolt" when no entry reads exactly "Bolt" leaves the
        /// text unchanged. Empty text first puts the favorites back on top.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
              
                  doDropDown = false;
                    if (string.IsNullOrEmpty(value))
                        OrderFavorits();
                    if(ValidateEntry(value) || string.IsNullOrEmpty(value))
                       if (!base.Text.Equals(value))
                        base.Text = value;

            }
        }

        [Category("Advanced")]
        public bool NeedsValidation
        {
            get
            {
                return needsValidation;
            }
            set
            {
                needsValidation = value;
            }
        }

        /// <summary>
        /// Unlike the Text setter, an empty value is not accepted here, and the text is written
        /// even when it is already the same.
        /// </summary>
        public void SetTextAndValidate(string value)
        {
            doDropDown = false;
            if (ValidateEntry(value)){ base.Text = value;}
         
        }
        

        /// <summary>
        /// Runs when the master list raises ReadItems. The shown entries become the full list, and
        /// the text is cleared through the Text setter, which also reorders favorites.
        /// </summary>
        void items_ReadItems(object sender, EventArgs e)
        {
            this.Items.Clear();
            this.Items.AddRange(items.ToArray());
            this.Text = "";
        }

        public void SelectItem(string id)
        {
            SelectItem(id, false);
        }
        /// <summary>
        /// The selection is cleared and pending window messages are processed with DoEvents before
        /// the new entry is set; an id with no entry leaves nothing selected. ignoreTextChange
        /// holds for the whole call, which switches off the drop-down logic in TextChanged.
        /// </summary>
        public void SelectItem(string id, bool ignoreTextChange)
        {
           this.ignoreTextChange = ignoreTextChange;
            doDropDown = false;
            this.SelectedItem = null;
            Application.DoEvents();
            this.SelectedItem = FindItemByID(id);
          this.ignoreTextChange = false;
        }
      

        /// <summary>
        /// Searches the master list, not only the shown entries, and compares ids without regard to
        /// case.
        /// </summary>
        public NameIDItem FindItemByID(string id)
        {
           
            this.id = id;
            NameIDItem item = items.Find(findByID);
            this.id = string.Empty;
            return item;
        }
        /// <summary>
        /// The selected entry is remembered before the master list is reread and is chosen again by
        /// id afterwards, so the selection survives a reload when its id is still present.
        /// </summary>
        public void ReadFilterList(List<ICountry> countries)
        {
            NameIDItem itemSelected = this.SelectedItem as NameIDItem;
            FilterItems.Read(countries);
            if (!object.Equals(itemSelected, null))
                SelectItem(itemSelected.Id);
           
        }

        public void ReadFilterList(IAdvancedPicker[] items)
        {
            NameIDItem itemSelected = this.SelectedItem as NameIDItem;
            FilterItems.Read(items);
            if (!object.Equals(itemSelected, null))
                SelectItem(itemSelected.Id);

        }

        public void ReadFilterList(List<ShopResponse> shops)
        {
            NameIDItem itemSelected = this.SelectedItem as NameIDItem;
            FilterItems.Read(shops);
            if (!object.Equals(itemSelected, null))
                SelectItem(itemSelected.Id);
        }
        
        /// <summary>
        /// Exact, case-sensitive comparison against the display text of the shown entries only;
        /// null when none matches.
        /// </summary>
        public NameIDItem FindItemByFullName(string text)
        {
            NameIDItem item;
            for (int i = 0; i < this.Items.Count; i++)
            {
                item = Items[i] as NameIDItem;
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
        /// Each favorite found in the master list is moved to the next front slot of both lists, in
        /// idList order. Example: master [A, B, C] with ids [B, X, A]. B goes to slot 0, giving [B,
        /// A, C]; X is skipped without using a slot; A goes to slot 1, giving [B, A, C]. If the
        /// selected entry was moved, it is selected again by id.
        /// </summary>
        private void OrderFavorits()
        {
            bool selectAfterOrder = false;
            string selectedID = this.SelectedID;
            int indexToSet = 0;
            if (!object.Equals(idList, null))
            {
                NameIDItem item;
                foreach (string s in idList)
                {
                    item = this.FindItemByID(s);
                    if (!object.Equals(item, null))
                    {
                        this.FilterItems.Remove(item);
                        this.Items.Remove(item);
                        // When fewer entries remain than the slot number, the item is appended
                        // instead, because Insert beyond Count would throw.
                        if (indexToSet < this.FilterItems.Count)
                        {
                            this.FilterItems.Insert(indexToSet, item);
                            this.Items.Insert(indexToSet, item);
                        }
                        else
                        {
                            this.FilterItems.Add(item);
                            this.Items.Add(item);
                        }

                        if (s.Equals(selectedID))
                            selectAfterOrder = true;

                        indexToSet++;

                    }
                }
            }
            if (selectAfterOrder)
                SelectItem(selectedID);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The drop-down is closed first. base.OnValidating, and with it the Validating event, runs
        /// only for a real event; the Tab and Return path passes null. Empty text always counts as
        /// valid.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            this.DroppedDown = false;
            if (e != null)
                base.OnValidating(e);

            if (string.IsNullOrEmpty(this.Text))
            {
                _validated = true;
                return;
            }
            if (needsValidation)
            {
                if (ValidateEntry())
                {
                    _validated = true;
                    
                    // Raised here on every successful validation, in addition to the raise inside
                    // ValidateEntry when the text changed.
                    selectedItemChanged(this, EventArgs.Empty);
                }
                else
                {
                    // Text with no matching entry is cleared, and the control then counts as valid
                    // only when it is not mandatory.
                    _validated = !_mandatory;
                    this.Text = string.Empty;
                }
            }
            else
            {
                _validated = !_mandatory;
            }

           
        }

      

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Acts only on changes caused by typing; inputFromKey is reset at the end, so programmatic
        /// text changes pass through untouched.
        /// </summary>
        private void this_TextChanged(object sender, EventArgs e)
        {
            
            if (inputFromKey)
            {
          
                if (!IgnoreInput)
                {
                    this.SuspendLayout();
                   
                    FilterList();
                    this.ResumeLayout(false);
                }

                if (!ignoreTextChange)
                {
           
                    if (doDropDown)
                        this.DroppedDown = true;
                    doDropDown = true;
                }

                // Moves the caret to the end so further typing appends to the text.
                if(!string.IsNullOrEmpty(this.Text)){
                      this.SelectionStart = this.Text.Length;
                this.SelectionLength = 0;
                }
                
            }
            inputFromKey = false;
        }

        
        

        /// <summary>
        /// Empty text with no selection shows the full list with favorites on top; otherwise only
        /// matching entries are shown. Example: text "12" keeps an entry with id "123" or with a
        /// description starting with "12".
        /// </summary>
        private void FilterList()
        {
            this.Items.Clear();
            if (string.IsNullOrEmpty(this.Text) && this.SelectedItem == null)
            {
                this.Items.AddRange(items.ToArray());
                OrderFavorits();
            }
            else
                this.Items.AddRange(items.FindAll(findByNameOrID).ToArray());

            // An empty string is added when nothing matches, so the list is never empty; it is not
            // a NameIDItem and so never matches in ValidateEntry.
            if (this.Items.Count.Equals(0))
                this.Items.Add(string.Empty);
        }

        /// <summary>
        /// The third test matches an entry whose id, " - " and description appear together inside
        /// the text, so text that already holds the whole combined form keeps its entry.
        /// </summary>
        private bool findByNameOrID(NameIDItem item)
        {
            
            return item.Description.StartsWith(this.Text, StringComparison.CurrentCultureIgnoreCase) || 
          item.Id.StartsWith(this.Text, StringComparison.CurrentCultureIgnoreCase) ||
          this.Text.IndexOf(item.Id + " - " + item.Description, StringComparison.CurrentCultureIgnoreCase)>-1;

        }
        private bool findByID(NameIDItem item)
        {
            return item.Id.Equals(id, StringComparison.CurrentCultureIgnoreCase);
        }
        

        #endregion

        /// <summary>
        /// Runs for characters above '/' in code order, which covers digits and letters, and for
        /// space; control characters such as Backspace and punctuation below '/' are skipped.
        /// KeyPress comes before the character reaches Text, so this filters on the earlier text,
        /// and TextChanged filters again afterwards.
        /// </summary>
        private void AdvancedItemPicker_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar > '/' || e.KeyChar.Equals(' '))
            {
                string text = this.Text;
                this.SuspendLayout();
                FilterList();
                this.ResumeLayout(false);

                this.DroppedDown = true;
                this.SelectedIndex = -1;
                base.Text = text;
                this.SelectionStart = this.Text.Length;
                this.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Up and Down set IgnoreInput and leave inputFromKey unset; any other key clears
        /// IgnoreInput and marks the next TextChanged as typed.
        /// </summary>
        private void AdvancedItemPicker_KeyDown(object sender, KeyEventArgs e)
        {
            ignoreInput = e.KeyCode == Keys.Down || e.KeyCode == Keys.Up;
            if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up)
               inputFromKey = true;

        }

        /// <summary>
        /// Tab and Return validate the entry before the key does its usual dialog work.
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

        private void AdvancedItemPicker_SelectionChangeCommitted(object sender, EventArgs e)
        {
            

        }
     
        private bool ValidateEntry()
        {
            return ValidateEntry(this.Text);
        }
        /// <summary>
        /// Scans the shown entries for one whose display text equals controltext exactly and
        /// selects it. SelectedItemChanged fires only when the text differs from the last one
        /// raised or none was raised yet; for example, matching "A" twice raises once. Without a
        /// match, the selection is cleared and false is returned.
        /// </summary>
        private bool ValidateEntry(string controltext)
        {
         
            for (int i = 0; i < this.Items.Count; i++)
            {
                NameIDItem item = this.Items[i] as NameIDItem;
                if (item != null && item.ToString().Equals(controltext))
                {
                    this.SelectedIndex = i;
                  
                        if (!controltext.Equals(oldValue) || string.IsNullOrEmpty(oldValue))
                        {
                            oldValue = controltext;
                            selectedItemChanged(this, EventArgs.Empty);
                        }

                    
                    return true;
                }
            }
            this.SelectedIndex = -1;
            return false;
        }

        /// <summary>
        /// Only flags the close; the list is restored on the next SelectedIndexChanged.
        /// </summary>
        private void AdvancedItemPicker_DropDownClosed(object sender, EventArgs e)
        {
            dropdownClosed = true;
        }

        /// <summary>
        /// Hooks the key, text and drop-down handlers that drive filtering and validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // AdvancedItemPicker
         
            this.SelectionChangeCommitted+= new EventHandler(AdvancedItemPicker_SelectionChangeCommitted);
            this.KeyPress += new KeyPressEventHandler(AdvancedItemPicker_KeyPress);
            this.KeyUp += new KeyEventHandler(AdvancedItemPicker_KeyUp);
            this.DropDownClosed += new EventHandler(AdvancedItemPicker_DropDownClosed);
            this.KeyDown += new KeyEventHandler(AdvancedItemPicker_KeyDown);
            this.TextChanged += new EventHandler(this_TextChanged);
            this.ResumeLayout(false);

        }
    }
}
