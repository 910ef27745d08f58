using System;
using System.Collections.Generic;
using TalviTia.GripsNow.UserInterface.Controls;
using TalviTia.GripsNow.Interfaces.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalviTia.GripsNow.UserInterface
{
    public class AddressBlock : BlockControlBase, IBlockControl
    {
        private static bool formIsLoaded;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ICountry> Countries
        {
            set { this.Country.ReadFilterList(value); }
            get { return this.Country.FilterItems.ToCountryList(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBankCheque BankCheque
        {
            set
            {
                if (!object.Equals(value, null))
                {
                    this.City.Text = value.AlternativeAddressCity;
                    this.Street.Text = value.AlternativeAddressStreet;
                    this.ZipCode.Text = value.AlternativeAddressZip;
                    this.Country.SelectItem(value.AlternativeAddressCountryCode.ToString());
                }
            }
            get
            {
                IBankCheque cheque = new TalviTia.GripsNow.Interfaces.BankCheque();
                cheque.AlternativeAddressCity = this.City.Text;
                cheque.AlternativeAddressStreet = this.Street.Text;
                cheque.AlternativeAddressZip = this.ZipCode.Text;

                ICountry selectedCountry = this.Country.SelectedObject as ICountry;
                if (!object.Equals(selectedCountry, null))
                {
                    cheque.AlternativeAddressCountryCode = selectedCountry.CountryCode;
                }

                return cheque;
            }
        }

        [System.ComponentModel.Category("GripsProperties")]
        public bool Filled
        {
            get { return this.isControlFilled(); }
        }

        public static bool FormIsLoaded
        {
            get { return formIsLoaded; }
            set { formIsLoaded = value; }
        }

        public AddressBlock()
        {
            InitializeComponent();
            this.EmailAddress.Text = string.Empty;
            base.Tlp = this.tlpAddress;
        }

        public void EnableFields()
        {
            this.Street.Enabled = true;
            this.City.Enabled = true;
            this.ZipCode.Enabled = true;
            this.Country.Enabled = true;
            this.EmailAddress.Enabled = true;
            FieldColors.ResetControl(Street);
            FieldColors.ResetControl(City);
            FieldColors.ResetControl(ZipCode);
            FieldColors.ResetControl(Country);
            FieldColors.ResetControl(EmailAddress);
        }

        public void DisableFields()
        {
            this.Street.Enabled = false;
            this.City.Enabled = false;
            this.ZipCode.Enabled = false;
            this.Country.Enabled = false;
            this.EmailAddress.Enabled = false;
            FieldColors.SetDisabledColor(Street);
            FieldColors.SetDisabledColor(City);
            FieldColors.SetDisabledColor(ZipCode);
            FieldColors.SetDisabledColor(Country);
            FieldColors.SetDisabledColor(EmailAddress);
        }

        public void Clear()
        {
            this.Street.Clear();
            this.City.Clear();
            this.ZipCode.Clear();
            this.Country.Text = string.Empty;
            this.Country.SelectedIndex = -1;
            this.EmailAddress.Clear();
        }

        public void ReloadUI()
        {
            ReloadUI(System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        public void ReloadUI(System.Globalization.CultureInfo culture)
        {
            if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(culture))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            }

            this.gbAddress.Text = UILocals.HeaderAddress;
            this.labStreet.Text = UILocals.labTouristStreet;
            this.labCity.Text = UILocals.labTouristCity;
            this.labZipCode.Text = UILocals.labTouristZipCode;
            this.labCountry.Text = UILocals.labTouristCountry;
            this.labEmailAdress.Text = UILocals.labEmailAddress;
            this.ResetValidation();
        }

        public void ResetValidation()
        {
            if (!object.Equals(Options, null))
            {
                Options.FieldsCollection.ResetValidation(this, ShowOptionalFields);
            }
        }

        public bool EntriesValid()
        {
            return Options == null ? true : Options.FieldsCollection.ValidateAll(this);
        }

        public void LoadOptions(DisplayOptions.TextBlockOptionsType options, bool showOptionalFields)
        {
            this.ShowOptionalFields = showOptionalFields;
            if (!object.Equals(options, null))
            {
                this.Options = options;
                this.SetInvalidEntryEvent(options);
                options.FieldsCollection.SetAllOptions(this.tlpAddress, showOptionalFields);
                SetMinHeigth();
            }
            this.ReloadUI();
        }

        public void SetAddress(ITouristDetails touristDetails)
        {
            if (!object.Equals(touristDetails, null))
            {
                this.Street.Text = touristDetails.Address;
                this.City.Text = touristDetails.City;
                this.ZipCode.Text = touristDetails.Zip;
                this.EmailAddress.Text = touristDetails.EmailAddress;
                this.Country.SelectItem(touristDetails.CountryCode.ToString());
            }
        }

        public ITouristDetails GetAddress(ITouristDetails touristDetails)
        {
            if (!object.Equals(touristDetails, null))
            {
                touristDetails.Address = this.Street.Text;
                touristDetails.Street = this.Street.Text;
                touristDetails.City = this.City.Text;
                touristDetails.Zip = this.ZipCode.Text;

                if (!this.EmailAddress.Text.Equals(string.Empty))
                {
                    touristDetails.EmailAddress = this.EmailAddress.Text;
                }
                else
                {
                    touristDetails.EmailAddress = null;
                }

                ICountry selectedCountry = this.Country.SelectedObject as ICountry;
                if (!object.Equals(selectedCountry, null))
                {
                    touristDetails.CountryCode = selectedCountry.CountryCode;
                    touristDetails.CountryName = selectedCountry.Name;
                }

                return touristDetails;
            }
            return null;
        }

        public bool isControlFilled()
        {
            bool blankControl = false;
            blankControl = blankControl || !String.IsNullOrEmpty(Street.Text);
            blankControl = blankControl || !String.IsNullOrEmpty(City.Text);
            blankControl = blankControl || !String.IsNullOrEmpty(ZipCode.Text);
            blankControl = blankControl || !String.IsNullOrEmpty(EmailAddress.Text);
            blankControl = blankControl || !object.Equals((Country.SelectedObject as ICountry), null);
            return blankControl;
        }

        public void LoadTransactionDetails(ITFSTransactionDetail tfsDetails)
        {
            if (!object.Equals(tfsDetails, null))
            {
                this.Street.Text = tfsDetails.TouristAddress;
                this.City.Text = tfsDetails.TouristCity;
                this.ZipCode.Text = tfsDetails.TouristZip;
                this.EmailAddress.Text = tfsDetails.TouristEmail;
                this.Country.SelectItem(tfsDetails.TouristCountryNumISOCode.ToString());
            }
        }

        public void SetFavoritCountries(string[] idList)
        {
            this.Country.SetFavorits(idList);
        }

        public void SetMinHeigth()
        {
            this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, GetMinHeight());
            this.Size = this.MinimumSize;
        }

        private void ValidationControl_Enter(object sender, EventArgs e)
        {
            FieldColors.SetControl(sender as Control);
        }

        private void City_Leave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex("^[\\p{L}\\p{M}\\d\\s.'\u2019\\-]*$");
            if (!regEx.IsMatch(textBox.Text))
			{
                if (UILocals.MsgAddressCityInvalidCaracter != null)
			    {
                    MessageBox.Show(UILocals.MsgAddressCityInvalidCaracter, UILocals.MsgCaptionWarning, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			    }
			    textBox.Focus();			    
			}
        }

        public string CurrencyFormat
        {
            set { }
        }

        #region Designer-Komponenten

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbAddress = new System.Windows.Forms.GroupBox();
            this.tlpAddress = new System.Windows.Forms.TableLayoutPanel();
            this.labEmailAdress = new System.Windows.Forms.Label();
            this.EmailAddress = new System.Windows.Forms.TextBox();
            this.labStreet = new System.Windows.Forms.Label();
            this.labCity = new System.Windows.Forms.Label();
            this.labZipCode = new System.Windows.Forms.Label();
            this.labCountry = new System.Windows.Forms.Label();
            this.City = new System.Windows.Forms.TextBox();
            this.ZipCode = new System.Windows.Forms.TextBox();
            this.Street = new System.Windows.Forms.TextBox();
            this.Country = new TalviTia.GripsNow.UserInterface.AdvancedItemPicker();
            this.gbAddress.SuspendLayout();
            this.tlpAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAddress
            // 
            this.gbAddress.Controls.Add(this.tlpAddress);
            this.gbAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbAddress.Location = new System.Drawing.Point(2, 2);
            this.gbAddress.Name = "gbAddress";
            this.gbAddress.Padding = new System.Windows.Forms.Padding(5);
            this.gbAddress.Size = new System.Drawing.Size(234, 154);
            this.gbAddress.TabIndex = 4;
            this.gbAddress.TabStop = false;
            this.gbAddress.Text = "Address";
            // 
            // tlpAddress
            // 
            this.tlpAddress.ColumnCount = 2;
            this.tlpAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAddress.Controls.Add(this.labEmailAdress, 0, 4);
            this.tlpAddress.Controls.Add(this.EmailAddress, 0, 4);
            this.tlpAddress.Controls.Add(this.labStreet, 0, 0);
            this.tlpAddress.Controls.Add(this.labCity, 0, 1);
            this.tlpAddress.Controls.Add(this.labZipCode, 0, 2);
            this.tlpAddress.Controls.Add(this.labCountry, 0, 3);
            this.tlpAddress.Controls.Add(this.City, 1, 1);
            this.tlpAddress.Controls.Add(this.ZipCode, 1, 2);
            this.tlpAddress.Controls.Add(this.Street, 1, 0);
            this.tlpAddress.Controls.Add(this.Country, 1, 3);
            this.tlpAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAddress.Location = new System.Drawing.Point(5, 18);
            this.tlpAddress.Name = "tlpAddress";
            this.tlpAddress.RowCount = 5;
            this.tlpAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAddress.Size = new System.Drawing.Size(224, 131);
            this.tlpAddress.TabIndex = 0;
            // 
            // labEmailAdress
            // 
            this.labEmailAdress.AutoSize = true;
            this.labEmailAdress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labEmailAdress.Location = new System.Drawing.Point(3, 105);
            this.labEmailAdress.Name = "labEmailAdress";
            this.labEmailAdress.Size = new System.Drawing.Size(85, 13);
            this.labEmailAdress.TabIndex = 24;
            this.labEmailAdress.Text = "Email address";
            this.labEmailAdress.Visible = false;
            // 
            // EmailAddress
            // 
            this.EmailAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmailAddress.Location = new System.Drawing.Point(94, 108);
            this.EmailAddress.MaxLength = 100;
            this.EmailAddress.Name = "EmailAddress";
            this.EmailAddress.Size = new System.Drawing.Size(154, 20);
            this.EmailAddress.TabIndex = 23;
            this.EmailAddress.Visible = false;
            this.EmailAddress.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // labStreet
            // 
            this.labStreet.AutoSize = true;
            this.labStreet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labStreet.Location = new System.Drawing.Point(3, 0);
            this.labStreet.Name = "labStreet";
            this.labStreet.Size = new System.Drawing.Size(41, 13);
            this.labStreet.TabIndex = 18;
            this.labStreet.Text = "Street";
            this.labStreet.Visible = false;
            // 
            // labCity
            // 
            this.labCity.AutoSize = true;
            this.labCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCity.Location = new System.Drawing.Point(3, 26);
            this.labCity.Name = "labCity";
            this.labCity.Size = new System.Drawing.Size(28, 13);
            this.labCity.TabIndex = 19;
            this.labCity.Text = "City";
            this.labCity.Visible = false;
            // 
            // labZipCode
            // 
            this.labZipCode.AutoSize = true;
            this.labZipCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labZipCode.Location = new System.Drawing.Point(3, 52);
            this.labZipCode.Name = "labZipCode";
            this.labZipCode.Size = new System.Drawing.Size(58, 13);
            this.labZipCode.TabIndex = 20;
            this.labZipCode.Text = "Zip Code";
            this.labZipCode.Visible = false;
            // 
            // labCountry
            // 
            this.labCountry.AutoSize = true;
            this.labCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCountry.Location = new System.Drawing.Point(3, 78);
            this.labCountry.Name = "labCountry";
            this.labCountry.Size = new System.Drawing.Size(50, 13);
            this.labCountry.TabIndex = 21;
            this.labCountry.Text = "Country";
            this.labCountry.Visible = false;
            // 
            // City
            // 
            this.City.Dock = System.Windows.Forms.DockStyle.Fill;
            this.City.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.City.Location = new System.Drawing.Point(94, 29);
            this.City.MaxLength = 50;
            this.City.Name = "City";
            this.City.Size = new System.Drawing.Size(154, 20);
            this.City.TabIndex = 8;
            this.City.Visible = false;
            this.City.Leave += new System.EventHandler(this.City_Leave);
            this.City.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // ZipCode
            // 
            this.ZipCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ZipCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ZipCode.Location = new System.Drawing.Point(94, 55);
            this.ZipCode.MaxLength = 20;
            this.ZipCode.Name = "ZipCode";
            this.ZipCode.Size = new System.Drawing.Size(154, 20);
            this.ZipCode.TabIndex = 9;
            this.ZipCode.Visible = false;
            this.ZipCode.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // Street
            // 
            this.Street.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Street.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Street.Location = new System.Drawing.Point(94, 3);
            this.Street.MaxLength = 50;
            this.Street.Name = "Street";
            this.Street.Size = new System.Drawing.Size(154, 20);
            this.Street.TabIndex = 7;
            this.Street.Visible = false;
            this.Street.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // Country
            // 
            this.Country.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Country.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Country.FormattingEnabled = true;
            this.Country.IgnoreInput = false;
            this.Country.IgnoreTextChange = false;
            this.Country.IsMandatory = false;
            this.Country.Location = new System.Drawing.Point(94, 81);
            this.Country.Name = "Country";
            this.Country.Size = new System.Drawing.Size(154, 21);
            this.Country.TabIndex = 22;
            this.Country.Visible = false;
            this.Country.Enter += new System.EventHandler(this.ValidationControl_Enter);
            // 
            // AddressBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbAddress);
            this.MinimumSize = new System.Drawing.Size(234, 133);
            this.Name = "AddressBlock";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(238, 158);
            this.gbAddress.ResumeLayout(false);
            this.tlpAddress.ResumeLayout(false);
            this.tlpAddress.PerformLayout();
            this.ResumeLayout(false);

        }

        private GroupBox gbAddress;
        private System.Windows.Forms.TableLayoutPanel tlpAddress;
        private Label labStreet;
        private Label labCity;
        private Label labZipCode;
        private Label labCountry;
        private TextBox City;
        private TextBox ZipCode;
        private TextBox Street;
        private AdvancedItemPicker Country;
        private TextBox EmailAddress;
        private Label labEmailAdress;

        #endregion

        #endregion
    }
}
