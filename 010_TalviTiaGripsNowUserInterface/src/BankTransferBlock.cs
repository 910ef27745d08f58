/*
 * A WinForms user control that shows and edits one IBankTransfer record in five text boxes:
 * account holder, account number, bank code, bank name and bank address. The BankTransfer property
 * moves the data: setting it copies the record into the boxes, and reading it copies the boxes
 * back into the held record before returning it. LoadOptions stores a TextBlockOptionsType whose
 * FieldsCollection configures the layout panel's fields, then resizes the control and reloads the
 * localized label texts. EntriesValid and ResetValidation defer to that collection once options
 * exist. All labels and boxes start hidden in InitializeComponent, so showing them is left to the
 * loaded options.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.UserInterface.DisplayOptions;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// User Control with Bank Trasfer data
    /// </summary>
    public class BankTransferBlock : BlockControlBase, IBlockControl
    {
        /// <summary>
        /// Stays null until LoadOptions receives non-null options; while null, validation is
        /// skipped and EntriesValid returns true.
        /// </summary>
        private TextBlockOptionsType options;
        /// <summary>
        /// The record read and written by SetBankTransfer and GetBankTransfer. The constructor
        /// creates an empty one, and both helpers replace a null value with a fresh instance.
        /// </summary>
        private IBankTransfer bankTransfer;
        /// <summary>
        /// Static, so the flag is shared by every BankTransferBlock instance; this class only
        /// stores it through FormIsLoaded.
        /// </summary>
        private static bool formIsLoaded;
        //--------------------private control-----------------------
    
        /// <summary>
        /// required Designer variable
        /// </summary>
        private System.ComponentModel.IContainer components;

        // field labels
        private System.Windows.Forms.GroupBox grBankCheque;
        /// <summary>
        /// Column 0 holds the labels and column 1 the boxes. Rows 0 to 4 are holder, account, code,
        /// bank name and bank address.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpBankTransfer;
        private System.Windows.Forms.Label labAccountHolder;
        private System.Windows.Forms.Label labAccount;
        private System.Windows.Forms.Label labCode;
        private System.Windows.Forms.Label labBankAddress;
        private System.Windows.Forms.Label labBankName;

        // entry fields
        private TextBox BankAddress;
        private TextBox BankName;
        private TextBox Code;
        private TextBox Account;
        private TextBox AccountHolder;

        /// <summary>
        /// Initializes a new instance of the BankTransferBlock class.
        /// </summary>
        public BankTransferBlock()
        {
            InitializeComponent();

            // Hands the layout panel to the base class through its Tlp property.
            this.Tlp = this.tlpBankTransfer;
            // Ensures the getter has an object to fill even if the setter was never called.
            this.bankTransfer = new BankTransfer();
        }

        #region Properties

        /// <summary>
        /// Bank transfer interface with the data
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBankTransfer BankTransfer
        {
            get
            {
                // Reading the property has a side effect: the held record's five fields are
                // overwritten with the current box texts. The same instance is returned each time,
                // so an earlier reference also sees these changes.
                this.GetBankTransfer();
                return this.bankTransfer;
            }
            set
            {
                this.bankTransfer = value;
                // Assigning null does not leave the field null: SetBankTransfer creates an empty
                // record and shows its values.
                SetBankTransfer();
            }
        }

        /// <summary>
        /// True if one control is filled with data
        /// </summary>
        [Category("GripsProperties")]
        public bool Filled
        {
            get
            {
                // True as soon as any one of the five boxes holds text.
                return isControlFilled();
            }
        }
        #endregion

        /// <summary>
        /// Programm thinks it is controllable by form logic.
        /// </summary>
        public static bool FormIsLoaded
        {
            get { return formIsLoaded; }
            // Setting this on one instance changes it for all instances.
            set { formIsLoaded = value; }
        }

        /// <summary>
        /// Enables all controls to be editable by the user.
        /// For example while a refund transaction is initilaized
        /// or while searching.
        /// </summary>
        public void EnableFields()
        {
            this.Account.Enabled = true;
            this.AccountHolder.Enabled = true;
            this.BankName.Enabled = true;
            this.BankAddress.Enabled = true;
            this.Code.Enabled = true;
            // Resetting the colours after enabling undoes the disabled colour set by
            // DisableFields.
            FieldColors.ResetControl(this.Account);
            FieldColors.ResetControl(this.AccountHolder);
            FieldColors.ResetControl(this.BankName);
            FieldColors.ResetControl(this.BankAddress);
            FieldColors.ResetControl(this.Code);
        }

        /// <summary>
        /// Disables all controls from being editable.
        /// For example while a refund transaction is finished.
        /// </summary>
        public void DisableFields()
        {
            this.Account.Enabled = false;
            this.AccountHolder.Enabled = false;
            this.BankName.Enabled = false;
            this.BankAddress.Enabled = false;
            this.Code.Enabled = false;
            FieldColors.SetDisabledColor(this.Account);
            FieldColors.SetDisabledColor(this.AccountHolder);
            FieldColors.SetDisabledColor(this.BankName);
            FieldColors.SetDisabledColor(this.BankAddress);
            FieldColors.SetDisabledColor(this.Code);
        }

        /// <summary>
        /// Clear all fields on this control.
        /// </summary>
        public void Clear()
        {
            // Only the boxes are cleared; the held record keeps its values until the next read of
            // BankTransfer overwrites them with empty strings.
            this.AccountHolder.Clear();
            this.Account.Clear();
            this.BankAddress.Clear();
            this.Code.Clear();
            this.BankName.Clear();
        }

        /// <summary>
        /// Load new Labels texts.
        /// </summary>
        public void ReloadUI()
        {
            this.ReloadUI(System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Load labels texts in a specific culture set
        /// </summary>
        /// <param name="culture"></param>
        public void ReloadUI(CultureInfo culture)
        {
            // The culture is switched on the current thread, not just for this control; the label
            // texts below are read after the switch.
            if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(culture))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            }
                       
                this.grBankCheque.Text = UILocals.HeaderBankTransfer;
                this.labAccount.Text = UILocals.labAccount;
                this.labAccountHolder.Text = UILocals.labAccountHolder;
                this.labBankName.Text = UILocals.labBankName;
                this.labBankAddress.Text = UILocals.labBankAddress;
                this.labCode.Text = UILocals.labCode;

            // Runs after the labels are refreshed, so visibility and focus are reset on every UI
            // reload.
            this.ResetValidation();
        }

        /// <summary>
        /// Changes visibility and put focus for the first entry field
        /// </summary>
        public void ResetValidation()
        {
            // Without loaded options there is no field collection to reset, so nothing happens.
            if (!Equals(this.options,null))
            {
                this.options.FieldsCollection.ResetValidation(this, ShowOptionalFields);
            }
        }

        /// <summary>
        /// Validates all visible fields in this control.
        /// </summary>
        /// <returns></returns>
        public bool EntriesValid()
        {
            // Short-circuits to true when no options are loaded, for example before LoadOptions
            // has been called.
            return Equals(this.options, null) || this.options.FieldsCollection.ValidateAll(this);
        }

        /// <summary>
        /// Loads new field options.
        /// </summary>
        /// <param name="options">new options</param>
        /// <param name="showOptionalFields">fields with showInTravelDoc=false are hidden</param>
        public void LoadOptions(TextBlockOptionsType options, bool showOptionalFields)
        {
            // Stored even when options is null, so a later ResetValidation uses the new flag with
            // the previously loaded options.
            this.ShowOptionalFields = showOptionalFields;
            if (!Equals(options, null))
            {
                this.options = options;

                // Order matters: the invalid-entry event and field options are applied before
                // SetMinHeigth, so the height is computed after the fields' visibility changes.
                this.SetInvalidEntryEvent(options);

                options.FieldsCollection.SetAllOptions(this.tlpBankTransfer, showOptionalFields);
                
                this.SetMinHeigth();
            }
            
            // Runs even for null options, refreshing the labels and calling ResetValidation
            // through ReloadUI.
            this.ReloadUI();
        }

        /// <summary>
        /// Sets the field contents with the data given from the database. This is done
        /// when a search is done.
        /// </summary>
        private void SetBankTransfer()
        {
            if (this.bankTransfer == null)
            {
                this.bankTransfer = new BankTransfer();
            }

            // Always true after the null check above.
            if (!Equals(this.bankTransfer, null))
            {

                // Each record value is copied into its box; a null string shows as an empty
                // TextBox.
                this.AccountHolder.Text = this.bankTransfer.AccountHolder;
                this.Account.Text = this.bankTransfer.AccountNumber;
                this.BankAddress.Text = this.bankTransfer.BankAddress;
                this.Code.Text = this.bankTransfer.BankCode;
                this.BankName.Text = this.bankTransfer.BankName;
                
            }
        }

        /// <summary>
        /// Fills the field contents of this controls into the database object.
        /// </summary>
        private void GetBankTransfer()
        {
            // A null record is replaced so that the box texts always have a target.
            if (this.bankTransfer == null)
            {
                this.bankTransfer = new BankTransfer();
            }

            if (!Equals(this.bankTransfer, null))
            {
                this.bankTransfer.AccountHolder = this.AccountHolder.Text;
                this.bankTransfer.AccountNumber = this.Account.Text;
                this.bankTransfer.BankAddress = this.BankAddress.Text;
                this.bankTransfer.BankCode = this.Code.Text;
                this.bankTransfer.BankName = this.BankName.Text;
            }
        }

        /// <summary>
        /// check for every fild if it is filled
        /// </summary>
        /// <returns>True if something is written in one field</returns>
        public bool isControlFilled()
        {
            // The nullable bool stays non-null through the |= steps, so the cast below cannot
            // fail. Example: only Code filled gives false, false, false, true, false, which ORs to
            // true.
            bool? returnValue = false;

            returnValue |= !string.IsNullOrEmpty(this.AccountHolder.Text);
            returnValue |= !string.IsNullOrEmpty(this.Account.Text);
            returnValue |= !string.IsNullOrEmpty(this.BankAddress.Text);
            returnValue |= !string.IsNullOrEmpty(this.Code.Text);
            returnValue |= !string.IsNullOrEmpty(this.BankName.Text);

            return (bool)returnValue;
        }

        /// <summary>
        /// Sets Control size to MinimumSize
        /// With the logic of the layoutpanel in mind this control is always
        /// visible.
        /// </summary>
        private void SetMinHeigth()
        {
            // Keeps the current minimum width and takes the height from the base class's
            // GetMinHeight. Setting Size to the minimum then grows or shrinks the control to
            // exactly that height.
            this.MinimumSize = new Size(this.MinimumSize.Width, this.GetMinHeight());
            this.Size = this.MinimumSize;
        }

        /// <summary>
        /// Registers the entered control with the field colour handling.
        /// </summary>
        private void ValidationControl_Enter(object sender, EventArgs e)
        {
            // Wired only to the five text boxes' Enter events in InitializeComponent, so sender is
            // one of those boxes.
            FieldColors.SetControl(sender as Control);
        }

        /// <summary>
        /// not implemented in this class, This property is implemented to avoid
        /// some ifs in CallcenterForm.
        /// </summary>
        public string CurrencyFormat
        {
            // The value is ignored and there is no getter.
            set {}
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-held components only when called from Dispose rather than from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grBankCheque = new System.Windows.Forms.GroupBox();
            this.tlpBankTransfer = new System.Windows.Forms.TableLayoutPanel();
            this.BankAddress = new System.Windows.Forms.TextBox();
            this.BankName = new System.Windows.Forms.TextBox();
            this.Code = new System.Windows.Forms.TextBox();
            this.Account = new System.Windows.Forms.TextBox();
            this.labAccountHolder = new System.Windows.Forms.Label();
            this.labAccount = new System.Windows.Forms.Label();
            this.labCode = new System.Windows.Forms.Label();
            this.labBankAddress = new System.Windows.Forms.Label();
            this.labBankName = new System.Windows.Forms.Label();
            this.AccountHolder = new System.Windows.Forms.TextBox();
            this.grBankCheque.SuspendLayout();
            this.tlpBankTransfer.SuspendLayout();
            this.SuspendLayout();
            // 
            // grBankCheque
            // 
            this.grBankCheque.Controls.Add(this.tlpBankTransfer);
            this.grBankCheque.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grBankCheque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grBankCheque.Location = new System.Drawing.Point(2, 2);
            this.grBankCheque.MinimumSize = new System.Drawing.Size(247, 0);
            this.grBankCheque.Name = "grBankCheque";
            this.grBankCheque.Size = new System.Drawing.Size(253, 160);
            this.grBankCheque.TabIndex = 2;
            this.grBankCheque.TabStop = false;
            this.grBankCheque.Text = "Bank Transfer";
            // 
            // tlpBankTransfer
            // 
            this.tlpBankTransfer.ColumnCount = 2;
            this.tlpBankTransfer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBankTransfer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBankTransfer.Controls.Add(this.BankAddress, 1, 4);
            this.tlpBankTransfer.Controls.Add(this.BankName, 1, 3);
            this.tlpBankTransfer.Controls.Add(this.Code, 1, 2);
            this.tlpBankTransfer.Controls.Add(this.Account, 1, 1);
            this.tlpBankTransfer.Controls.Add(this.labAccountHolder, 0, 0);
            this.tlpBankTransfer.Controls.Add(this.labAccount, 0, 1);
            this.tlpBankTransfer.Controls.Add(this.labCode, 0, 2);
            this.tlpBankTransfer.Controls.Add(this.labBankAddress, 0, 4);
            this.tlpBankTransfer.Controls.Add(this.labBankName, 0, 3);
            this.tlpBankTransfer.Controls.Add(this.AccountHolder, 1, 0);
            this.tlpBankTransfer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBankTransfer.Location = new System.Drawing.Point(3, 16);
            this.tlpBankTransfer.Name = "tlpBankTransfer";
            this.tlpBankTransfer.RowCount = 5;
            this.tlpBankTransfer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBankTransfer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBankTransfer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBankTransfer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBankTransfer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBankTransfer.Size = new System.Drawing.Size(247, 141);
            this.tlpBankTransfer.TabIndex = 1;
            // 
            // BankAddress
            // 
            this.BankAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BankAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BankAddress.Location = new System.Drawing.Point(106, 107);
            this.BankAddress.Name = "BankAddress";
            this.BankAddress.Size = new System.Drawing.Size(138, 20);
            this.BankAddress.TabIndex = 9;
            this.BankAddress.Visible = false;
            this.BankAddress.Enter += new System.EventHandler(ValidationControl_Enter);
            // 
            // BankName
            // 
            this.BankName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BankName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BankName.Location = new System.Drawing.Point(106, 81);
            this.BankName.Name = "BankName";
            this.BankName.Size = new System.Drawing.Size(138, 20);
            this.BankName.TabIndex = 8;
            this.BankName.Visible = false;
            this.BankName.Enter += new System.EventHandler(ValidationControl_Enter);
            // 
            // Code
            // 
            this.Code.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Code.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Code.Location = new System.Drawing.Point(106, 55);
            this.Code.Name = "Code";
            this.Code.Size = new System.Drawing.Size(138, 20);
            this.Code.TabIndex = 7;
            this.Code.Visible = false;
            this.Code.Enter += new System.EventHandler(ValidationControl_Enter);
            // 
            // Account
            // 
            this.Account.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Account.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Account.Location = new System.Drawing.Point(106, 29);
            this.Account.Name = "Account";
            this.Account.Size = new System.Drawing.Size(138, 20);
            this.Account.TabIndex = 6;
            this.Account.Visible = false;
            this.Account.Enter += new System.EventHandler(ValidationControl_Enter);
            // 
            // labAccountHolder
            // 
            this.labAccountHolder.AutoSize = true;
            this.labAccountHolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labAccountHolder.Location = new System.Drawing.Point(3, 0);
            this.labAccountHolder.Name = "labAccountHolder";
            this.labAccountHolder.Size = new System.Drawing.Size(95, 13);
            this.labAccountHolder.TabIndex = 0;
            this.labAccountHolder.Text = "Account Holder";
            this.labAccountHolder.Visible = false;
            // 
            // labAccount
            // 
            this.labAccount.AutoSize = true;
            this.labAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labAccount.Location = new System.Drawing.Point(3, 26);
            this.labAccount.Name = "labAccount";
            this.labAccount.Size = new System.Drawing.Size(97, 13);
            this.labAccount.TabIndex = 1;
            this.labAccount.Text = "Account / IBAN";
            this.labAccount.Visible = false;
            // 
            // labCode
            // 
            this.labCode.AutoSize = true;
            this.labCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCode.Location = new System.Drawing.Point(3, 52);
            this.labCode.Name = "labCode";
            this.labCode.Size = new System.Drawing.Size(71, 13);
            this.labCode.TabIndex = 2;
            this.labCode.Text = "Code / BIC";
            this.labCode.Visible = false;
            // 
            // labBankAddress
            // 
            this.labBankAddress.AutoSize = true;
            this.labBankAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labBankAddress.Location = new System.Drawing.Point(3, 104);
            this.labBankAddress.Name = "labBankAddress";
            this.labBankAddress.Size = new System.Drawing.Size(81, 13);
            this.labBankAddress.TabIndex = 4;
            this.labBankAddress.Text = "Bank Address";
            this.labBankAddress.Visible = false;
            // 
            // labBankName
            // 
            this.labBankName.AutoSize = true;
            this.labBankName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labBankName.Location = new System.Drawing.Point(3, 78);
            this.labBankName.Name = "labBankName";
            this.labBankName.Size = new System.Drawing.Size(72, 13);
            this.labBankName.TabIndex = 3;
            this.labBankName.Text = "Bank Name";
            this.labBankName.Visible = false;
            // 
            // AccountHolder
            // 
            this.AccountHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountHolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccountHolder.Location = new System.Drawing.Point(106, 3);
            this.AccountHolder.Name = "AccountHolder";
            this.AccountHolder.Size = new System.Drawing.Size(138, 20);
            this.AccountHolder.TabIndex = 5;
            this.AccountHolder.Visible = false;
            this.AccountHolder.Enter += new System.EventHandler(ValidationControl_Enter);
            // 
            // BankTransferBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grBankCheque);
            this.MinimumSize = new System.Drawing.Size(250, 0);
            this.Name = "BankTransferBlock";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(257, 164);
            this.grBankCheque.ResumeLayout(false);
            this.tlpBankTransfer.ResumeLayout(false);
            this.tlpBankTransfer.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
