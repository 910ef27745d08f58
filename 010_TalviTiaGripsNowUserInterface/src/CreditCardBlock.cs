/*
 * Shows one credit card's holder name, company, number and expiry month and year as a two-column
 * table inside a group box, with every row hidden until the display options act on it. Data comes
 * in through the CreditCardInfo setter, which copies the values into the text boxes and builds a
 * TokenDisplayType from the number. Data goes out through the getter, which writes the box
 * contents back, blanks the plain number and copies the encrypted, hashed and masked values from
 * the token instead. Leaving the number box rebuilds the token when the text has changed and
 * raises FieldValueChanged and then ValidatedCard. LoadOptions stores the options, applies them to
 * the table, hides the block when nothing is visible and relabels it through ReloadUI.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Layout for credit card information.
	/// </summary>
	public class CreditCardBlock : BlockControlBase, IBlockControl
	{
		#region Private Members

		/// <summary>
		/// Stays null until LoadOptions gets non-null options; while it is null, validation falls
		/// back to the asterisk check in EntriesValid.
		/// </summary>
		private TextBlockOptionsType options;

		/// <summary>Data layer for the credit card</summary>
		private ICreditCardInformation creditCardInfo;

		/// <summary>Token for the credit card</summary>
		private TokenDisplayType token = new TokenDisplayType();

		/// <summary>
		/// Static, so every CreditCardBlock reads and writes the same flag through FormIsLoaded.
		/// </summary>
		private static bool formIsLoaded;

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox grCreditCard;
		private System.Windows.Forms.TableLayoutPanel tlpCreditCard;
		private System.Windows.Forms.Label labCardHolder;
		private System.Windows.Forms.Label labCardNumber;
		private System.Windows.Forms.Label labCardCompany;
		private System.Windows.Forms.Label labExpirationYear;
		private System.Windows.Forms.Label labExpirationMonth;
		private System.Windows.Forms.TextBox CreditCardCompany;
		private System.Windows.Forms.TextBox CreditCardHolder;
		/// <summary>
		/// Public, unlike the other boxes, so outside code can read or set the number text
		/// directly.
		/// </summary>
		public System.Windows.Forms.TextBox CreditCardNumber;
		private System.Windows.Forms.TextBox ExpirationYear;
		private System.Windows.Forms.TextBox ExpirationMonth;

		#endregion //Private Members

		/// <summary>
		/// Designer-compatible constructor
		/// </summary>
		public CreditCardBlock()
		{
			// Must run first because the designer method creates every control used below. It
			// gives number, month and year the text "0", which these lines blank.
			InitializeComponent();

			CreditCardNumber.Text = string.Empty;
			ExpirationMonth.Text = string.Empty;
			ExpirationYear.Text = string.Empty;
					
			// Hands the table panel to the base class only after InitializeComponent has created
			// it.
			Tlp = this.tlpCreditCard;
		}

		/// <summary>
		/// Enables the fields.
		/// </summary>
		public void EnableFields()
		{	
			CreditCardHolder.Enabled    = true;
			CreditCardNumber.Enabled    = true;
			CreditCardCompany.Enabled   = true;
			ExpirationMonth.Enabled     = true;
			ExpirationYear.Enabled      = true;

			// After re-enabling, each box goes back to its normal colors.
			FieldColors.ResetControl(CreditCardHolder);
			FieldColors.ResetControl(CreditCardNumber);
			FieldColors.ResetControl(CreditCardCompany);
			FieldColors.ResetControl(ExpirationMonth);
			FieldColors.ResetControl(ExpirationYear);
		}

		/// <summary>
		/// Disables the fields.
		/// </summary>
		public void DisableFields()
		{	
			CreditCardHolder.Enabled    = false;
			CreditCardNumber.Enabled    = false;
			CreditCardCompany.Enabled   = false;
			ExpirationMonth.Enabled     = false;
			ExpirationYear.Enabled      = false;

			// The disabled color is set on all five boxes so they match their Enabled state.
			FieldColors.SetDisabledColor(CreditCardHolder);
			FieldColors.SetDisabledColor(CreditCardNumber);
			FieldColors.SetDisabledColor(CreditCardCompany);
			FieldColors.SetDisabledColor(ExpirationMonth);
			FieldColors.SetDisabledColor(ExpirationYear);
		}

		/// <summary>
		/// Clear all of the textboxes and comboboxes in the control.
		/// </summary>
		public void Clear()
		{
			// The data object and token are dropped too, so the next CreditCardInfo read starts
			// from a new empty CreditCardInformation.
			creditCardInfo = null;
			token = null;
			CreditCardHolder.Clear();
			CreditCardCompany.Clear();
			CreditCardNumber.Clear();
			ExpirationMonth.Clear();
			ExpirationYear.Clear();
		}

		/// <summary>
		/// Reload the ui
		/// </summary>
		public void ReloadUI()
		{
			// Passes the current UI culture, so the overload finds it equal and leaves the thread
			// culture as it is.
			this.ReloadUI(System.Threading.Thread.CurrentThread.CurrentUICulture);
		}

		/// <summary>
		/// Reload the ui
		/// </summary>
		/// <param name="culture"></param>
		public void ReloadUI(System.Globalization.CultureInfo culture)
		{
			#region --- New Resource Logic

			// The thread culture is only assigned when it differs; the labels below are set
			// afterwards, so they are read under the requested culture.
			if ( !System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(culture) )
			{				
				System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
			}

			this.grCreditCard.Text     = UILocals.HeaderCreditCard;
			this.labCardNumber.Text    = UILocals.labCardNumber;
			this.labCardHolder.Text    = UILocals.labCardHolder;	
			this.labExpirationMonth.Text = UILocals.labExpirationMonth;
			this.labExpirationYear.Text  = UILocals.labExpirationYear;
			this.labCardCompany.Text     = UILocals.labCarScheme;		

			// Relabeling is followed by a validation reset, which does nothing until options are
			// loaded.
			ResetValidation();			
		
			#endregion
		}

		/// <summary>
		/// Reset the validation status of all elements in the UI.
		/// </summary>
		public void ResetValidation()
		{			
			if ( !Equals(options, null) )	
				options.FieldsCollection.ResetValidation(this, this.ShowOptionalFields);
		}

		/// <summary>
		/// Check if all information of the UI is valid.
		/// </summary>
		/// <returns>true if information is valid, false otherwise</returns>
		public bool EntriesValid()
		{
			// With options loaded, validation is left entirely to the field collection, and the
			// asterisk check below is skipped.
			if ( !Equals(options, null) )
				return options.FieldsCollection.ValidateAll(this);
			
			// Without options, a number containing '*' counts as invalid: "12**34" turns the box
			// to the invalid color and returns false.
			if (CreditCardNumber.Text.IndexOf("*") > -1) {
					FieldColors.SetInvalidColor(this.CreditCardNumber);
					return false;
				}
			
			return true;
		}

		public void LoadOptions(TextBlockOptionsType options, bool showOptionalFields)
		{
			// Stored before the null check, so even a call with null options updates the flag.
			this.ShowOptionalFields = showOptionalFields;     // stores locally to be applied in several places
			
			if (!Equals(options, null))
			{
				this.options = options;
				SetInvalidEntryEvent(options);
				options.FieldsCollection.SetAllOptions(this.tlpCreditCard, showOptionalFields);
				SetInvalidEntryEvent(options);
				
				// Checks if any of the items in TableLayoutPalen (tlpCreditCard) is visible - if no item is visible then the whole block must be invisible
				if ( !AnyVisibleItem() )
				{
					// Nothing visible, so the block is hidden and shrunk to zero size so it takes
					// no room in its parent.
					this.Visible = false;
					this.MinimumSize = new System.Drawing.Size(0, 0);
					this.Size = this.MinimumSize;
				}
				else
				{
					this.SetMinHeigth();
				}
			}

			// Runs even when options is null, so the labels are always refreshed.
			ReloadUI();
		}

		public string CurrencyFormat
		{
			set {}
		}

#region Credit Card context
		/// <summary>
		/// Description of Property CreditCard.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICreditCardInformation CreditCardInfo
		{
		    get 
		    {
		        // Each read first copies the current box contents into the stored object, creating
		        // one if needed, and returns that same instance.
		        GetCreditCardInfo();
		        return this.creditCardInfo;
		    }
		    set 
		    {
		        this.creditCardInfo = value;
		        // The boxes and the token are refreshed right away from the new value.
		        SetCreditCardInfo(); 
		    }
		}
#endregion Credit Card context

        [Category("GripsProperties")]
        public bool Filled
        {
            get
            {
                // True as soon as any one of the five boxes has text.
                return this.isControlFilled();
            }
        }

        /// <summary>
        /// Description of Property FormIsLoaded.
        /// </summary>
        public static bool FormIsLoaded
        {
            get 
            { 
                return formIsLoaded; 
            }
            set 
            { 
                formIsLoaded = value; 
            }
        }

		#region Events
		/// <summary>
		/// The empty delegates let both events be raised without a null check.
		/// </summary>
		public event FieldValueChangeEventHandler FieldValueChanged = delegate(object sender, FieldValueChangeEventArgs e) {};

		public event ValidatedCardEventHandler ValidatedCard = delegate(object sender, CardValidationEventArgs e) {};
		#endregion Events

		#region Private Methods

		/// <summary>
		/// A null value becomes an empty instance. Month and year go through ToString, so a zero
		/// expiry shows as "0".
		/// </summary>
		private void SetCreditCardInfo()
		{
			// Sets to an empty instance to avoid possible exceptions below.
			if (this.creditCardInfo == null)
				this.creditCardInfo = new CreditCardInformation();

			if(this.creditCardInfo != null)
			{
				this.CreditCardHolder.Text = this.creditCardInfo.CardholderName;
				this.CreditCardCompany.Text = this.creditCardInfo.CreditCardCompany;
				this.CreditCardNumber.Text = this.creditCardInfo.CreditCardNumber;
				this.ExpirationMonth.Text = this.creditCardInfo.ExpirationMonth.ToString();
				this.ExpirationYear.Text = this.creditCardInfo.ExpirationYear.ToString();
				this.token = new TokenDisplayType(this.CreditCardNumber.Text);
			}
		}

		private void GetCreditCardInfo()
		{
			// Sets to an empty instance to avoid possible exceptions below.
			if (this.creditCardInfo == null)
				this.creditCardInfo = new CreditCardInformation();

			if(this.creditCardInfo != null)
			{
				this.creditCardInfo.CardholderName = this.CreditCardHolder.Text;
				this.creditCardInfo.CreditCardCompany = this.CreditCardCompany.Text;
				// The plain number is never written back. Only token-derived values are kept, and
				// when the token is null or not filled, the encrypted and hashed fields keep
				// whatever they held before.
				this.creditCardInfo.CreditCardNumber = string.Empty;
				if( this.token != null && this.token.IsFilled)
				{
					this.creditCardInfo.CreditCardNumberEncrypted = this.token.CcEncrypted;
					this.creditCardInfo.CreditCardNumberHashed = this.token.CcHash;
					if(this.token.Token != null)
					{
						this.creditCardInfo.CreditCardNumberMasked = this.token.Token.TokenDisplayValue;
					}
					this.creditCardInfo.KeyId = this.token.CcSKID;
				}

				int month = 0;
				// TryParse leaves 0 on failure: "07" gives 7, while "" or "ab" gives 0.
				int.TryParse(ExpirationMonth.Text, out month);
				creditCardInfo.ExpirationMonth = month;

				int year = 0;
				int.TryParse(ExpirationYear.Text, out year);
				creditCardInfo.ExpirationYear = year;                					 
			}
		}

		public bool isControlFilled()
		{
			// OR over the five boxes: false only when all of them are empty.
			bool response = false;

			response |= !string.IsNullOrEmpty(this.CreditCardHolder.Text);
			response |= !string.IsNullOrEmpty(this.CreditCardCompany.Text);
			response |= !string.IsNullOrEmpty(this.CreditCardNumber.Text);
			response |= !string.IsNullOrEmpty(this.ExpirationMonth.Text);
			response |= !string.IsNullOrEmpty(this.ExpirationYear.Text);
			
			return response;
		}

		/// <summary>
		/// Checks whether any item in the table layout is visible.
		/// </summary>
		private bool AnyVisibleItem()
		{
			// Labels count as well as text boxes, so a single visible label keeps the block shown.
			foreach (Control control in this.tlpCreditCard.Controls)
			{
				if (control.Visible)
					return true;
			}
			return false;
		}

		#endregion //Private Methods	

		/// <summary>
		/// Validation handlers: Sets field to normal color and allows user to edit it
		/// </summary>
		private void ValidationControl_Enter(object sender, EventArgs e)
		{
			// Wired to the Enter event of all five boxes, so entering a box clears its validation
			// color.
			FieldColors.SetControl(sender as Control);
		}

#region Event Handlers

		/// <summary>
		/// Sets the text and token without raising events. Because the text then equals the token's
		/// display value, leaving the box unedited raises nothing. token.Token must not be null.
		/// </summary>
		internal void SetTokenSilent(TokenDisplayType token) {
			CreditCardNumber.Text = token.Token.TokenDisplayValue;
			this.token = token;
		}

		private void CreditCardNumber_Leave(object sender, EventArgs e)
		{
			// Send event when the user moves away from the control.
			// This event will have less processing overhead than a change event but
			// is still synchronized with the UI.
			if(this.token == null || this.token.Token == null ||
			   !CreditCardNumber.Text.Equals(this.token.Token.TokenDisplayValue))
			{
				// The token is rebuilt from the typed text before either event fires, so
				// ValidatedCard handlers receive the new token.
				this.token = new TokenDisplayType(CreditCardNumber.Text);
				this.FieldValueChanged(sender, new FieldValueChangeEventArgs(this, CreditCardNumber, CreditCardNumber.Text));
				this.ValidatedCard(sender, new CardValidationEventArgs(this.token));
			}
		}
#endregion Event Handlers

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the child controls are left to the
			// base disposal.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Labels go in column 0 and boxes in column 1 across five rows. All ten start hidden, all
		/// five boxes get the Enter handler, and only the number box gets Leave.
		/// </summary>
		private void InitializeComponent()
		{
			this.grCreditCard = new System.Windows.Forms.GroupBox();
			this.tlpCreditCard = new System.Windows.Forms.TableLayoutPanel();
			this.ExpirationYear = new System.Windows.Forms.TextBox();
			this.ExpirationMonth = new System.Windows.Forms.TextBox();
			this.CreditCardCompany = new System.Windows.Forms.TextBox();
			this.labCardHolder = new System.Windows.Forms.Label();
			this.labCardNumber = new System.Windows.Forms.Label();
			this.labCardCompany = new System.Windows.Forms.Label();
			this.labExpirationYear = new System.Windows.Forms.Label();
			this.labExpirationMonth = new System.Windows.Forms.Label();
			this.CreditCardHolder = new System.Windows.Forms.TextBox();
			this.CreditCardNumber = new System.Windows.Forms.TextBox();
			this.grCreditCard.SuspendLayout();
			this.tlpCreditCard.SuspendLayout();
			this.SuspendLayout();
			// 
			// grCreditCard
			// 
			this.grCreditCard.Controls.Add(this.tlpCreditCard);
			this.grCreditCard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grCreditCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grCreditCard.Location = new System.Drawing.Point(2, 2);
			this.grCreditCard.Name = "grCreditCard";
			this.grCreditCard.Padding = new System.Windows.Forms.Padding(5);
			this.grCreditCard.Size = new System.Drawing.Size(253, 156);
			this.grCreditCard.TabIndex = 2;
			this.grCreditCard.TabStop = false;
			this.grCreditCard.Text = "Credit Card";
			// 
			// tlpCreditCard
			// 
			this.tlpCreditCard.ColumnCount = 2;
			this.tlpCreditCard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpCreditCard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpCreditCard.Controls.Add(this.ExpirationYear, 1, 4);
			this.tlpCreditCard.Controls.Add(this.ExpirationMonth, 1, 3);
			this.tlpCreditCard.Controls.Add(this.CreditCardCompany, 1, 2);
			this.tlpCreditCard.Controls.Add(this.labCardHolder, 0, 0);
			this.tlpCreditCard.Controls.Add(this.labCardNumber, 0, 1);
			this.tlpCreditCard.Controls.Add(this.labCardCompany, 0, 2);
			this.tlpCreditCard.Controls.Add(this.labExpirationYear, 0, 4);
			this.tlpCreditCard.Controls.Add(this.labExpirationMonth, 0, 3);
			this.tlpCreditCard.Controls.Add(this.CreditCardHolder, 1, 0);
			this.tlpCreditCard.Controls.Add(this.CreditCardNumber, 1, 1);
			this.tlpCreditCard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpCreditCard.Location = new System.Drawing.Point(5, 18);
			this.tlpCreditCard.Name = "tlpCreditCard";
			this.tlpCreditCard.RowCount = 5;
			this.tlpCreditCard.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpCreditCard.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpCreditCard.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpCreditCard.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpCreditCard.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpCreditCard.Size = new System.Drawing.Size(243, 133);
			this.tlpCreditCard.TabIndex = 1;
			// 
			// ExpirationYear
			// 
			this.ExpirationYear.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ExpirationYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ExpirationYear.Location = new System.Drawing.Point(108, 107);
			this.ExpirationYear.Name = "ExpirationYear";
			this.ExpirationYear.Size = new System.Drawing.Size(136, 20);
			this.ExpirationYear.TabIndex = 4;
			this.ExpirationYear.Text = "0";
			this.ExpirationYear.Visible = false;
			this.ExpirationYear.Enter += new System.EventHandler(this.ValidationControl_Enter);
			// 
			// ExpirationMonth
			// 
			this.ExpirationMonth.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ExpirationMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ExpirationMonth.Location = new System.Drawing.Point(108, 81);
			this.ExpirationMonth.Name = "ExpirationMonth";
			this.ExpirationMonth.Size = new System.Drawing.Size(136, 20);
			this.ExpirationMonth.TabIndex = 3;
			this.ExpirationMonth.Text = "0";
			this.ExpirationMonth.Visible = false;
			this.ExpirationMonth.Enter += new System.EventHandler(this.ValidationControl_Enter);
			// 
			// CreditCardCompany
			// 
			this.CreditCardCompany.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CreditCardCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CreditCardCompany.Location = new System.Drawing.Point(108, 55);
			this.CreditCardCompany.Name = "CreditCardCompany";
			this.CreditCardCompany.Size = new System.Drawing.Size(136, 20);
			this.CreditCardCompany.TabIndex = 2;
			this.CreditCardCompany.Visible = false;
			this.CreditCardCompany.Enter += new System.EventHandler(this.ValidationControl_Enter);
			// 
			// labCardHolder
			// 
			this.labCardHolder.AutoSize = true;
			this.labCardHolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labCardHolder.Location = new System.Drawing.Point(3, 0);
			this.labCardHolder.Name = "labCardHolder";
			this.labCardHolder.Size = new System.Drawing.Size(74, 13);
			this.labCardHolder.TabIndex = 0;
			this.labCardHolder.Text = "Card Holder";
			this.labCardHolder.Visible = false;
			// 
			// labCardNumber
			// 
			this.labCardNumber.AutoSize = true;
			this.labCardNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labCardNumber.Location = new System.Drawing.Point(3, 26);
			this.labCardNumber.Name = "labCardNumber";
			this.labCardNumber.Size = new System.Drawing.Size(80, 13);
			this.labCardNumber.TabIndex = 1;
			this.labCardNumber.Text = "Card Number";
			this.labCardNumber.Visible = false;
			// 
			// labCardCompany
			// 
			this.labCardCompany.AutoSize = true;
			this.labCardCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labCardCompany.Location = new System.Drawing.Point(3, 52);
			this.labCardCompany.Name = "labCardCompany";
			this.labCardCompany.Size = new System.Drawing.Size(88, 13);
			this.labCardCompany.TabIndex = 2;
			this.labCardCompany.Text = "Card Company";
			this.labCardCompany.Visible = false;
			// 
			// labExpirationYear
			// 
			this.labExpirationYear.AutoSize = true;
			this.labExpirationYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labExpirationYear.Location = new System.Drawing.Point(3, 104);
			this.labExpirationYear.Name = "labExpirationYear";
			this.labExpirationYear.Size = new System.Drawing.Size(93, 13);
			this.labExpirationYear.TabIndex = 4;
			this.labExpirationYear.Text = "Expiration Year";
			this.labExpirationYear.Visible = false;
			// 
			// labExpirationMonth
			// 
			this.labExpirationMonth.AutoSize = true;
			this.labExpirationMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labExpirationMonth.Location = new System.Drawing.Point(3, 78);
			this.labExpirationMonth.Name = "labExpirationMonth";
			this.labExpirationMonth.Size = new System.Drawing.Size(99, 13);
			this.labExpirationMonth.TabIndex = 3;
			this.labExpirationMonth.Text = "Expiraton Month";
			this.labExpirationMonth.Visible = false;
			// 
			// CreditCardHolder
			// 
			this.CreditCardHolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CreditCardHolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CreditCardHolder.Location = new System.Drawing.Point(108, 3);
			this.CreditCardHolder.Name = "CreditCardHolder";
			this.CreditCardHolder.Size = new System.Drawing.Size(136, 20);
			this.CreditCardHolder.TabIndex = 0;
			this.CreditCardHolder.Visible = false;
			this.CreditCardHolder.Enter += new System.EventHandler(this.ValidationControl_Enter);
			// 
			// CreditCardNumber
			// 
			this.CreditCardNumber.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CreditCardNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CreditCardNumber.Location = new System.Drawing.Point(108, 29);
			this.CreditCardNumber.Name = "CreditCardNumber";
			this.CreditCardNumber.Size = new System.Drawing.Size(136, 20);
			this.CreditCardNumber.TabIndex = 1;
			this.CreditCardNumber.Text = "0";
			this.CreditCardNumber.Visible = false;
			this.CreditCardNumber.Enter += new System.EventHandler(this.ValidationControl_Enter);
			this.CreditCardNumber.Leave += new System.EventHandler(this.CreditCardNumber_Leave);
			// 
			// CreditCardBlock
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grCreditCard);
			this.MinimumSize = new System.Drawing.Size(257, 160);
			this.Name = "CreditCardBlock";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.Size = new System.Drawing.Size(257, 160);
			this.grCreditCard.ResumeLayout(false);
			this.tlpCreditCard.ResumeLayout(false);
			this.tlpCreditCard.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

	}
}
