/*
 * A traveller data-entry block whose fields are built in a loop inside InitializeComponent as
 * label and field pairs in a two-column table, all of them hidden at first; LoadOptions then hands
 * the table to the configured field options. The TouristDetails getter copies the current field
 * values into a cached details object, and its setter pushes a details object back into the
 * fields; Clear drops the cache and reselects the picker defaults. The TokenInput's card
 * validation, card-type and status events are raised again from this block, and its
 * issuing-country request is answered by a modal country picker. The enable and disable helpers
 * walk the table's controls and recolour them through FieldColors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// The traveller block: token, card number, name, passport, issuing country, country of
    /// residence, date of birth, port of entry, status of residence and the customer search
    /// button. Which fields show comes from the TouristBlockOptions of UIOptions.xml.
    /// </summary>
    public class TouristBlock : BlockControlBase, IBlockControl
    {
        public delegate void SetStatusEventHandler(object sender, SetStatusEventArgs e);

        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event FieldValueChangeEventHandler FieldValueChanged = delegate { };
        public event EventHandler SearchNotRegistredTraveller = delegate { };
        public event SetStatusEventHandler SetStatus = delegate { };
        public event ValidatedCardEventHandler ValidatedCard = delegate { };
        public event EventHandler<CardTypeAllowedEventArgs> CardTypeAllowed = delegate { };

        /// <summary>
        /// Both fields are static, so they are shared by every TouristBlock.
        /// </summary>
        private static bool formIsLoaded;
        private static PrintBehaviors printBehaviorIsReissue;

        /// <summary>
        /// This is null until the TouristDetails getter creates it or its setter assigns it; Clear
        /// sets it back to null, so the next read builds a fresh object.
        /// </summary>
        private ITouristDetails touristDetails;
        private bool isContingencyIssuing;
        private string contingencyIssuingPrefix;
        /// <summary>
        /// Defaults to true; only false has an effect, which is to hide the search button.
        /// </summary>
        private bool showCustomerSearch = true;
        /// <summary>
        /// Both configured lists are kept so that Clear can reapply them and reselect their
        /// defaults.
        /// </summary>
        private PortOfEntryType portsOfEntry;
        private StatusOfResidenceType statiOfResidence;

        public TouristBlock()
        {
            InitializeComponent();
            // The table is handed to the base class only after InitializeComponent has created it.
            base.Tlp = this.tlpTourist;
            // The lambdas pass on the token field's sender and event arguments unchanged, so
            // listeners see the TokenInput and not this block as the sender.
            this.Token.ValidatedCard += (s, e) => ValidatedCard(s, e);
            this.Token.CardTypeAllowed += (s, e) => CardTypeAllowed(s, e);
            this.Token.SetStatus += (s, e) => SetStatus(s, e);
            this.Token.IssuingCountry += Token_IssuingCountry;
        }

        #region Properties

        public static bool FormIsLoaded { get { return formIsLoaded; } set { formIsLoaded = value; } }

        public static PrintBehaviors PrintBehaviorIsReIssue { set { printBehaviorIsReissue = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITouristDetails TouristDetails
        {
            get
            {
                // The object is created on the first read, and every read then writes the current
                // field values into it, so reading the property changes the cached object.
                if (object.Equals(touristDetails, null))
                    touristDetails = new TouristDetails();
                touristDetails.FirstName = FirstName.Text;
                touristDetails.LastName = LastName.Text;
                touristDetails.PassportNumber = Passport.Text;
                // With no picker selection, the issuer values are not touched, so values from an
                // earlier setter call stay in place.
                ICountry issuedBy = IssuedBy.SelectedObject as ICountry;
                if (!object.Equals(issuedBy, null))
                {
                    touristDetails.PassportIssuedBy = issuedBy.Name;
                    touristDetails.PassportNumISOCode = issuedBy.CountryCode.ToString();
                }
                ICountry country = Country.SelectedObject as ICountry;
                if (!object.Equals(country, null))
                {
                    touristDetails.CountryCode = country.CountryCode;
                    touristDetails.CountryName = country.Name;
                }
                // Empty date text gives null; otherwise the editor's Value is used.
                touristDetails.DateOfBirth = string.IsNullOrEmpty(DateOfBirth.Text) ? (DateTime?)null : DateOfBirth.Value;
                // A hidden picker keeps whatever port or status the cached object already held.
                touristDetails.PortOfEntry = PortOfEntry.Visible ? PortOfEntry.SelectedID : touristDetails.PortOfEntry;
                touristDetails.StatusOfResidence = StatusOfResidence.Visible ? StatusOfResidence.SelectedID : touristDetails.StatusOfResidence;
                // The token is copied only when it is filled; otherwise the earlier TokenI stays.
                if (!object.Equals(Token.DisplayToken, null) && Token.DisplayToken.IsFilled)
                    touristDetails.TokenI = Token.DisplayToken.Token;
                return touristDetails;
            }
            set
            {
                // The value is stored before the null check, so assigning null drops the cache but
                // leaves the fields as they are.
                touristDetails = value;
                if (object.Equals(value, null))
                    return;
                FirstName.Text = value.FirstName;
                LastName.Text = value.LastName;
                Passport.Text = value.PassportNumber;
                // Both pickers are keyed by the country code as text, the same form the getter
                // stores in PassportNumISOCode; for example, code 246 is selected as "246".
                if (!string.IsNullOrEmpty(value.PassportNumISOCode))
                    IssuedBy.SelectItem(value.PassportNumISOCode);
                // A code of zero or less counts as no country and leaves the picker unchanged.
                if (value.CountryCode > 0)
                    Country.SelectItem(value.CountryCode.ToString());
                // A null date, or an empty port, status or token below, leaves that field as it is
                // rather than clearing it.
                if (value.DateOfBirth.HasValue)
                    DateOfBirth.Value = value.DateOfBirth.Value;
                if (!string.IsNullOrEmpty(value.PortOfEntry))
                    PortOfEntry.SelectItem(value.PortOfEntry);
                if (!string.IsNullOrEmpty(value.StatusOfResidence))
                    StatusOfResidence.SelectItem(value.StatusOfResidence);
                if (!object.Equals(value.TokenI, null))
                    Token.SetToken(value.TokenI);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ICountry> Countries
        {
            set { Country.ReadFilterList(value); }
            // The list is read back from the picker's filter items, not from the list that was
            // assigned.
            get { return Country.FilterItems.ToCountryList(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ICountry> PassPortIssuingCountries
        {
            set { IssuedBy.ReadFilterList(value); }
            get { return IssuedBy.FilterItems.ToCountryList(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ICountry> TouristCountries
        {
            // Another name for Countries.
            set { Countries = value; }
            get { return Countries; }
        }

        /// <summary>Shows a token that was used on an earlier cheque.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITravellerToken DisplayContgToken
        {
            set
            {
                // Null is ignored and the shown token stays.
                if (!object.Equals(value, null))
                    Token.SetToken(value);
            }
        }

        public bool IsContingencyIssuing
        {
            get { return isContingencyIssuing; }
            set
            {
                isContingencyIssuing = value;
                // The prefix is read at the moment of this set, so ContingencyIssuingPrefix must
                // be assigned before contingency issuing is switched on; turning it off passes
                // null.
                Token.ContingencyIssuingOn(value ? contingencyIssuingPrefix : null);
                // Setting Checked raises CheckedChanged, whose handler calls this setter only when
                // the box and the field differ; since the field is already updated, the loop stops
                // there.
                if (ContingencyIssuing.Checked != value)
                    ContingencyIssuing.Checked = value;
            }
        }

        public string ContingencyIssuingPrefix
        {
            get { return contingencyIssuingPrefix; }
            set { contingencyIssuingPrefix = value; }
        }

        public PortOfEntryType PortsOfEntry
        {
            get { return portsOfEntry; }
            set
            {
                // The list is stored even when it is null; a null list or a list without items
                // leaves the picker untouched.
                portsOfEntry = value;
                if (!object.Equals(value, null) && !object.Equals(value.Item, null))
                {
                    PortOfEntry.ReadFilterList(value.Item);
                    // The default is selected by its identifier, and Clear reaches this line again
                    // by assigning the stored list.
                    if (!string.IsNullOrEmpty(value.@default))
                        PortOfEntry.SelectItem(value.@default);
                }
            }
        }

        public StatusOfResidenceType StatiOfResidence
        {
            get { return statiOfResidence; }
            set
            {
                statiOfResidence = value;
                if (!object.Equals(value, null) && !object.Equals(value.Item, null))
                {
                    StatusOfResidence.ReadFilterList(value.Item);
                    if (!string.IsNullOrEmpty(value.@default))
                        StatusOfResidence.SelectItem(value.@default);
                }
            }
        }

        public bool ShowCustomerSearch
        {
            get { return showCustomerSearch; }
            set
            {
                showCustomerSearch = value;
                // Setting true does not show the button again; it only stops this property from
                // hiding it.
                if (!value)
                    CustomerSearch.Visible = false;
            }
        }

        public bool Filled
        {
            get
            {
                // True as soon as any one of these fields holds something; port of entry and
                // status of residence are not counted.
                bool filled = !object.Equals(Token.DisplayToken, null) && Token.DisplayToken.IsFilled;
                filled |= !string.IsNullOrEmpty(CardNumber.Text);
                filled |= !string.IsNullOrEmpty(FirstName.Text);
                filled |= !string.IsNullOrEmpty(LastName.Text);
                filled |= !string.IsNullOrEmpty(Passport.Text);
                filled |= !string.IsNullOrEmpty(DateOfBirth.Text);
                filled |= !object.Equals(IssuedBy.SelectedObject, null);
                filled |= !object.Equals(Country.SelectedObject, null);
                return filled;
            }
        }

        /// <summary>Set by POSUI once the token has been checked against the server.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Validated { get; set; }

        public bool TokenFieldEnabled
        {
            get { return Token.Visible && Token.Enabled; }
        }

        public bool CCFieldEnabled
        {
            get { return CardNumber.Visible && CardNumber.Enabled; }
        }

        /// <summary>A bank cheque sent to the traveller's own address.</summary>
        public IBankCheque BankCheque
        {
            // Each read returns a new, empty BankCheque.
            get { return new BankCheque(); }
        }

        public string CurrencyFormat
        {
            // The assigned value is ignored.
            set { }
        }

        #endregion

        #region Methods

        public void Clear()
        {
            touristDetails = null;
            Validated = false;
            Token.Clear();
            CardNumber.Clear();
            FirstName.Clear();
            LastName.Clear();
            Passport.Clear();
            // Both text and index are reset, so the picker shows nothing and SelectedObject no
            // longer points to a country.
            IssuedBy.Text = string.Empty;
            IssuedBy.SelectedIndex = -1;
            Country.Text = string.Empty;
            Country.SelectedIndex = -1;
            DateOfBirth.Clear();
            // Port of entry and status of residence go back to their configured defaults.
            PortsOfEntry = portsOfEntry;
            StatiOfResidence = statiOfResidence;
        }

        /// <summary>
        /// Locks the mandatory fields that already hold a value, so data that came with a token
        /// or a found traveller is not changed by hand. The token field stays open.
        /// </summary>
        public void DisableMandatoryFields()
        {
            // Only controls tagged with a GrFieldInfo are considered; the token field is skipped
            // by reference, and a picker counts as filled by its text.
            foreach (Control c in tlpTourist.Controls)
            {
                GrFieldInfo gfi = c.Tag as GrFieldInfo;
                if (c != Token && !object.Equals(gfi, null) && gfi.Mandatory && !string.IsNullOrEmpty(c.Text))
                {
                    c.Enabled = false;
                    FieldColors.SetDisabledColor(c);
                }
            }
        }

        /// <summary>As above; a valid card read into the card number field locks that field too.</summary>
        public void DisableMandatoryFields(TokenDisplayType token)
        {
            DisableMandatoryFields();
            // Null or a token that is not a valid card leaves the card number field as it is.
            if (!object.Equals(token, null) && token.IsValidCard)
            {
                CardNumber.Enabled = false;
                FieldColors.SetDisabledColor(CardNumber);
            }
        }

        public void EnableFields()
        {
            foreach (Control c in tlpTourist.Controls)
            {
                // Labels are skipped, so only the input controls change state and colour.
                if (c is Label)
                    continue;
                c.Enabled = true;
                FieldColors.ResetControl(c);
            }
        }

        public void DisableFields()
        {
            foreach (Control c in tlpTourist.Controls)
            {
                if (c is Label)
                    continue;
                c.Enabled = false;
                FieldColors.SetDisabledColor(c);
            }
        }

        /// <summary>
        /// The configured field rules, and a typed token that is not a valid token.
        /// </summary>
        public bool EntriesValid()
        {
            // Without options there are no configured rules, so validation starts as passed.
            bool valid = Options == null || Options.FieldsCollection.ValidateAll(this);
            // An empty token is not an error here; only a filled one that is not a valid token is
            // marked, reported under the token field's name, and makes the result false.
            if (Token.Visible && !object.Equals(Token.DisplayToken, null) && Token.DisplayToken.IsFilled && !Token.DisplayToken.IsValidToken)
            {
                FieldColors.SetInvalidColor(Token);
                OnInvalidEntry(this, new InvalidEntryEventArgs(Token.Name));
                valid = false;
            }
            return valid;
        }

        public void LoadOptions(TextBlockOptionsType options, bool showOptionalFields)
        {
            // The optional-fields flag is stored, and the UI reloaded, even when options is null.
            this.ShowOptionalFields = showOptionalFields;
            if (!object.Equals(options, null))
            {
                this.Options = options;
                this.SetInvalidEntryEvent(options);
                options.FieldsCollection.SetAllOptions(this.tlpTourist, showOptionalFields);
                // Hidden again after the options are applied, so a false ShowCustomerSearch keeps
                // the button hidden whatever the options set.
                if (!showCustomerSearch)
                    CustomerSearch.Visible = false;
                // The minimum height is taken after the options are applied.
                SetMinHeigth();
            }
            ReloadUI();
        }

        public void ReloadUI()
        {
            gbTourist.Text = Local("HeaderTourist");
            foreach (Control c in tlpTourist.Controls)
            {
                // Labels are named "lab" plus the field name, so the resource key is that name:
                // "labPassport" looks up "Passport". The search button's label is skipped because
                // it stays empty and the button gets its own text.
                if (c is Label && c.Name.StartsWith("lab") && c.Name != "labCustomerSearch")
                    c.Text = Local(c.Name.Substring(3));
            }
            CustomerSearch.Text = UILocals.cmdCustomerSearch;
            // Validation marks are reset after the texts are reloaded.
            ResetValidation();
        }

        public void ResetValidation()
        {
            if (!object.Equals(Options, null))
                Options.FieldsCollection.ResetValidation(this, ShowOptionalFields);
        }

        public void SelectTokenField()
        {
            if (TokenFieldEnabled)
                Token.Focus();
        }

        /// <summary>
        /// Fills the traveller fields from a read passport or card: name, passport number,
        /// issuing country and date of birth. Empty values leave a field as it is.
        /// </summary>
        public void PublishTokenFields(TokenDisplayType token)
        {
            if (object.Equals(token, null))
                return;
            if (!string.IsNullOrEmpty(token.FirstName))
                FirstName.Text = token.FirstName;
            if (!string.IsNullOrEmpty(token.LastName))
                LastName.Text = token.LastName;
            // The passport number is taken only from a passport token, not from a card.
            if (token.Type == TokenTypes.Passport && !string.IsNullOrEmpty(token.ClearCardNumber))
                Passport.Text = token.ClearCardNumber;
            // The issuing country is selected by its numeric code as text; zero or less leaves the
            // picker unchanged.
            if (token.CountryCode > 0)
                IssuedBy.SelectItem(token.CountryCode.ToString());
            DateTime dob;
            // The formats are tried in this order with the invariant culture, and a value that
            // matches none leaves the date field unchanged.
            if (!string.IsNullOrEmpty(token.DateOfBirth) &&
                DateTime.TryParseExact(token.DateOfBirth, new[] { "yyMMdd", "yyyyMMdd", UILocals.DateFormat }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dob))
            {
                // Two-digit years after the current one are births in the last century.
                if (dob > DateTime.Today)
                    dob = dob.AddYears(-100);
                // The shift applies to any parsed date after today, four-digit years included.
                DateOfBirth.Value = dob;
            }
        }

        public void SetTouristName(string firstName, string lastName)
        {
            FirstName.Text = firstName;
            LastName.Text = lastName;
        }

        public void SetFavoritCountries(string[] idList)
        {
            // The same favourites are set on both country pickers.
            Country.SetFavorits(idList);
            IssuedBy.SetFavorits(idList);
        }

        /// <summary>The cheque search request for this traveller: shop, token, name and passport.</summary>
        public ITransactionSearchItem GetSearchParameter(POSUI posui)
        {
            // Without a display token, the search is built with a null token.
            ITravellerToken token = object.Equals(Token.DisplayToken, null) ? null : Token.DisplayToken.Token;
            ITransactionSearchItem searchItem = UserInterface.CustomerSearch.GetSearchParameter(posui, token);
            // The shared search item is turned into a loose match and then given this block's name
            // and passport texts.
            searchItem.ExactMatch = false;
            searchItem.TouristFirstName = FirstName.Text;
            searchItem.TouristLastName = LastName.Text;
            searchItem.TouristPassportNumber = Passport.Text;
            return searchItem;
        }

        public void SetMinHeigth()
        {
            // The width is kept; the height comes from GetMinHeight, and the block is shrunk to
            // that minimum size.
            this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, GetMinHeight());
            this.Size = this.MinimumSize;
        }

        private static string Local(string key)
        {
            // A missing resource yields null, so the key itself is shown.
            return UILocals.ResourceManager.GetString(key, UILocals.Culture) ?? key;
        }

        /// <summary>Asks for the issuing country of a passport number typed without one (also used by Search).</summary>
        internal static void Token_IssuingCountry(object sender, CountryEventArgs e)
        {
            // The picker is disposed after the dialog closes; on Cancel, e.Country is left as it
            // was.
            using (var cp = new TokenInputCountryPicker())
            {
                if (cp.ShowDialog() == DialogResult.OK)
                    e.Country = cp.SelectedCountry;
            }
        }

        private void ContingencyIssuing_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when the box and the field differ, which stops the setter's own Checked
            // update from looping back.
            if (ContingencyIssuing.Checked != isContingencyIssuing)
                IsContingencyIssuing = ContingencyIssuing.Checked;
        }

        private void CustomerSearch_Click(object sender, EventArgs e)
        {
            SearchNotRegistredTraveller(this, EventArgs.Empty);
        }

        private void Picker_Leave(object sender, EventArgs e)
        {
            // The cast assumes a Control sender; this handler is wired only to the IssuedBy and
            // Country pickers.
            Control picker = (Control)sender;
            FieldValueChanged(this, new FieldValueChangeEventArgs(this, picker, picker.Text));
        }

        private void ValidationControl_Enter(object sender, EventArgs e)
        {
            FieldColors.SetControl(sender as Control);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Builds one table row per entry of fields and names, whose indexes must match. Each row
        /// gets a label in column 0 named "lab" plus the field's name, which ReloadUI relies on,
        /// and the field in column 1. The tab order follows the row order, and every label and
        /// field starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbTourist = new GroupBox();
            this.tlpTourist = new TableLayoutPanel();
            this.Token = new TokenInput();
            this.ContingencyIssuing = new ContingencyIssuing();
            this.CardNumber = new TextBox();
            this.FirstName = new TextBox();
            this.LastName = new TextBox();
            this.Passport = new TextBox();
            this.IssuedBy = new AdvancedItemPicker();
            this.Country = new AdvancedItemPicker();
            this.DateOfBirth = new DateTimeEdit();
            this.PortOfEntry = new AdvancedItemPicker();
            this.StatusOfResidence = new AdvancedItemPicker();
            this.CustomerSearch = new Button();
            this.gbTourist.SuspendLayout();
            this.tlpTourist.SuspendLayout();
            this.SuspendLayout();

            this.gbTourist.Controls.Add(this.tlpTourist);
            this.gbTourist.Dock = DockStyle.Fill;
            this.gbTourist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.gbTourist.Name = "gbTourist";
            this.gbTourist.Padding = new Padding(5);
            this.gbTourist.TabStop = false;
            this.gbTourist.Text = "Traveller";

            this.tlpTourist.ColumnCount = 2;
            this.tlpTourist.ColumnStyles.Add(new ColumnStyle());
            this.tlpTourist.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpTourist.Dock = DockStyle.Fill;
            this.tlpTourist.Name = "tlpTourist";
            Control[] fields = { Token, ContingencyIssuing, CardNumber, FirstName, LastName, Passport, IssuedBy, Country, DateOfBirth, PortOfEntry, StatusOfResidence, CustomerSearch };
            string[] names = { "TokenSearch", "ContingencyIssuing", "CardNumber", "FirstName", "LastName", "Passport", "IssuedBy", "Country", "DateOfBirth", "PortOfEntry", "StatusOfResidence", "CustomerSearch" };
            this.tlpTourist.RowCount = fields.Length;
            for (int row = 0; row < fields.Length; row++)
            {
                this.tlpTourist.RowStyles.Add(new RowStyle());
                Control field = fields[row];
                Label label = new Label();
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
                label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
                label.Name = "lab" + names[row];
                label.Text = field == CustomerSearch ? string.Empty : names[row];
                label.Visible = false;
                field.Dock = DockStyle.Fill;
                field.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
                field.Name = names[row];
                field.TabIndex = row;
                field.Visible = false;
                field.Enter += new EventHandler(this.ValidationControl_Enter);
                this.tlpTourist.Controls.Add(label, 0, row);
                this.tlpTourist.Controls.Add(field, 1, row);
            }
            this.FirstName.MaxLength = 50;
            this.LastName.MaxLength = 50;
            this.Passport.MaxLength = 20;
            this.CardNumber.MaxLength = 19;
            this.DateOfBirth.DateTimeFormat = UILocals.DateFormat;
            this.DateOfBirth.ValidationFormat = UILocals.DateValidations.Split('|');
            this.IssuedBy.Leave += new EventHandler(this.Picker_Leave);
            this.Country.Leave += new EventHandler(this.Picker_Leave);
            this.CustomerSearch.Dock = DockStyle.None;
            this.CustomerSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.CustomerSearch.Click += new EventHandler(this.CustomerSearch_Click);
            this.ContingencyIssuing.CheckedChanged += new EventHandler(this.ContingencyIssuing_CheckedChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbTourist);
            this.MinimumSize = new System.Drawing.Size(254, 162);
            this.Name = "TouristBlock";
            this.Padding = new Padding(2);
            this.Size = new System.Drawing.Size(260, 328);
            this.gbTourist.ResumeLayout(false);
            this.tlpTourist.ResumeLayout(false);
            this.tlpTourist.PerformLayout();
            this.ResumeLayout(false);
        }

        private GroupBox gbTourist;
        private TableLayoutPanel tlpTourist;
        /// <summary>
        /// Token and CardNumber are public; every other field is private.
        /// </summary>
        public TokenInput Token;
        private ContingencyIssuing ContingencyIssuing;
        public TextBox CardNumber;
        private TextBox FirstName;
        private TextBox LastName;
        private TextBox Passport;
        private AdvancedItemPicker IssuedBy;
        private AdvancedItemPicker Country;
        private DateTimeEdit DateOfBirth;
        private AdvancedItemPicker PortOfEntry;
        private AdvancedItemPicker StatusOfResidence;
        private Button CustomerSearch;

        #endregion
    }
}
