/*
 * A modal Windows Forms dialog that finds a traveller either by a token or by name and passport
 * fields, and hands the choice back through DialogResult plus the SearchResult and
 * TokenSearchResult properties. The constructor builds the controls, sets their localized texts
 * and wires a KeyBoardEvents listener whose trigger prefixes and suffixes come from
 * posui.inputConfig. A card event fills the token and runs Search. With a filled token, Search
 * calls posui.OnGetTourist and may require an IDCheck dialog. Otherwise it calls
 * posui.OnSearchTransaktion1205 and binds the rows to the grid, where btnShow takes the current
 * row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Input;

namespace TalviTia.GripsNow.UserInterface
{
	/// <summary>
	/// Summary description for Search.
	/// </summary>
	public class CustomerSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source of input configuration, selected shop, UI options, desk countries and both search
		/// calls; it is never replaced after construction.
		/// </summary>
		private readonly POSUI posui;
		/// <summary>
		/// Written by the token path of Search and by btnShow_Click, so after an OK result it holds
		/// the traveller from whichever path closed the dialog.
		/// </summary>
		private ITouristDetails searchResult;
		/// <summary>
		/// Set only on the token path of Search; after an OK result from btnShow it is left at its
		/// earlier value.
		/// </summary>
		private ITokenSearchResult tokenSearchResult;
		private readonly KeyBoardEvents kbe;

		private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private Button btnSearch;
        private Button btnClose;
        private SplitContainer splitContainer2;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox SearchPassport;
        private Label labSearchFirstName;
        private TextBox SearchLastname;
        private Label labSearchPassport;
        private Label labSearchLastName;
        private TextBox SearchFirstname;
        private SplitContainer splitContainer3;
        private DataGridView dgvSearchResult;
        private Button btnShow;
        private Label labFound;
        private CheckBox SearchExactMatch;
        private BindingSource searchResultsBindingSource;
        private DataGridViewTextBoxColumn touristLastNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn touristFirstNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn PassportNumber;
        private DataGridViewTextBoxColumn TouristCountryCode;
        private Label labToken;
        internal Input.TokenInput SearchToken;

		/// <summary>
		/// Gets the search result.
		/// </summary>
		/// <value>The searchResult.</value>
		public ITokenSearchResult TokenSearchResult
		{
			get { return tokenSearchResult; }
			set { tokenSearchResult = value;}
		}

		/// <summary>
		/// Gets the search result.
		/// </summary>
		/// <value>The searchResult.</value>
		public ITouristDetails SearchResult
		{
			get { return searchResult; }
			set { searchResult = value; }
		}

		#region constructor

		public CustomerSearch(POSUI posui)
		{
			this.posui = posui;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, because it writes texts and sizes into the controls
			// created there.
			ResetUI();
            // Barcode prefix and suffix go in through the constructor and again through the
            // properties, while the magnetic-stripe prefix and suffix are set only through the
            // properties.
            kbe = new KeyBoardEvents(this, posui.inputConfig.DecodedBarCodePrefix,
                                     posui.inputConfig.DecodedBarCodeSuffix);
			kbe.TriggerPrefix = posui.inputConfig.DecodedBarCodePrefix;
			kbe.TriggerSuffix = posui.inputConfig.DecodedBarCodeSuffix;
			kbe.TriggerPrefixMSR = posui.inputConfig.DecodedMsrKeyboardPrefix;
			kbe.TriggerSuffixMSR = posui.inputConfig.DecodedMsrKeyboardSuffix;
			kbe.KeyBoartEntryTriggered += kbe_KeyBoartEntryTriggered;
		    kbe.InvalidKeyBoardEntryTriggered += kbe_InvalidKeyBoardEntryTriggered;
            kbe.CreditCardInserted += kbe_CreditCardInserted;
		}

        /// <summary>
        /// Answers input that the listener rejects with a warning box; nothing else on the form
        /// changes.
        /// </summary>
        private void kbe_InvalidKeyBoardEntryTriggered(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(
                UILocals.MsgBarcodeNotSupported,
                UILocals.MsgCaptionWarning,
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

	    /// <summary>
	    /// Forwards a typed EventHandler&lt;T&gt; to Control.Invoke, so the handler runs on the
	    /// form's UI thread and the caller waits until it returns.
	    /// </summary>
	    public void Invoke<T>(EventHandler<T> fnc, object sender, T e) where T:EventArgs
	    {
            base.Invoke(fnc, sender, e);
	    }

		/// <summary>
		/// The card event may be raised off the UI thread, so the work is marshalled through
		/// Invoke; any exception from that call is caught here and does not reach the listener.
		/// </summary>
		void kbe_CreditCardInserted(object sender, CreditCardInsertedEventArgs e)
		{
		    try
			{
			    Invoke(HandleCreditCardInsertedOnUiThread, sender, e);
			}
			catch (Exception exInvoke)
			{
				exInvoke.ToString();
			}
		}

		/// <summary>
		/// Setting DisplayToken before Search makes EntriesValid and the token check in Search see
		/// a filled token, so Search takes the token path. A null token only brings up the
		/// invalid-card warning.
		/// </summary>
		private void HandleCreditCardInsertedOnUiThread(object sender, CreditCardInsertedEventArgs e)
		{
			if (e.CCToken != null)
			{
				SearchToken.DisplayToken = e.CCToken;
				Search();
			}
			else
			{
                System.Windows.Forms.MessageBox.Show(
                    UILocals.MsgInvalidCreditCard,
                    UILocals.MsgCaptionWarning,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// A recognised keyboard or barcode entry starts no search; it only produces this message.
		/// </summary>
		private void kbe_KeyBoartEntryTriggered(object sender, KeyBoardTriggerEventArgs e)
		{
			MessageBox.Show(UILocals.MsgWarningNoBarcode);
		}

		#endregion constructor

		#region form functions

		/// <summary>
		/// Hides the token label and input on load, so in this form a token reaches Search through
		/// the card event or an earlier fill, not by typing.
		/// </summary>
		private void Search_Load(object sender, System.EventArgs e)
		{
			labFound.Text = string.Empty;
	        labToken.Visible = false;
			SearchToken.Visible = false;
		}

		#endregion form functions

		#region buttons

		private void btnShow_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Current is null, or not a SearchResult, when the grid holds no row; then the
				// dialog stays open and nothing is assigned.
				if (searchResultsBindingSource.Current as SearchResult != null
					&& Equals(searchResultsBindingSource.Current as SearchResult, null) == false)
				{
					var sr = searchResultsBindingSource.Current as SearchResult;

                    // The full traveller record from the cheque is preferred. Without it, a
                    // minimal TouristDetails is built from the three grid columns the row carries.
                    if (!Equals(sr, null) && !Equals(sr.Cheques, null)
                        && !Equals(sr.Cheques.TouristI, null))
                    {
                        SearchResult = sr.Cheques.TouristI;
                    }
                    else
                    {
                        // ReceiptMessages does not contain UK id info
                        SearchResult = new TalviTia.GripsNow.Interfaces.TouristDetails();
                        SearchResult.FirstName = sr.TouristFirstName;
                        SearchResult.LastName = sr.TouristLastName;
                        SearchResult.CountryCode = sr.TouristCountryCode;
                    }

					DialogResult = System.Windows.Forms.DialogResult.OK;
					Close();
				}
			}
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
            }
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
		    Search();
		}

		/// <summary>
		/// Runs the search and either closes the dialog with OK or fills the grid. The button is
		/// disabled and a wait cursor shown for the duration. Both are restored after the try
		/// block, so an exception caught by the handler still leaves the form usable.
		/// </summary>
		private void Search()
		{
			Cursor = Cursors.WaitCursor;
			btnSearch.Enabled = false;
			try
			{
				btnSearch.Select();

				if (EntriesValid())
				{
					// A filled token takes priority over the text fields; if both are present, the
					// name and passport fields are ignored.
					if (!Equals(SearchToken, null) && SearchToken.DisplayToken.IsFilled)
					{
						SearchResult = posui.OnGetTourist(new TravellerRequest(SearchToken.DisplayToken.Token, posui.SelectedShop.GetShopInfo()));
						if (Equals(SearchResult, null) == false)
						{
							if (posui.UIOptions.TravellerIdentityCheckEnabled)
							{
								var idCheck =
									new IDCheck(SearchResult, posui.DeskInfo.Countries);

								// With the identity check enabled, the dialog closes only when
								// IDCheck returns Yes. Any other answer clears the token and keeps
								// this form open for another attempt.
								if (idCheck.ShowDialog().Equals(DialogResult.Yes))
								{
									tokenSearchResult = new TokenSearchResult(SearchResult, true, idCheck.SalesAssistentCode);
									DialogResult = System.Windows.Forms.DialogResult.OK;
									Close();
								}
								else
								{
									SearchToken.Clear();
								}
							}
							else
							{
								tokenSearchResult = new TokenSearchResult(SearchResult);
								DialogResult = System.Windows.Forms.DialogResult.OK;
								Close();
							}
						}
						else
						{
							MessageBox.Show(
								UILocals.MsgSearchNothingFound,
								UILocals.MsgSearchResult,
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);
						}
					}
					else
					{
						// The grid is emptied before the remote call, so rows from an earlier
						// search do not remain if this one finds nothing or throws.
						searchResultsBindingSource.DataSource = new SearchResults();
						var resultItem = posui.OnSearchTransaktion1205(GetSearchParameter());

						if (!Equals(resultItem, null) && !Equals(resultItem.ChequeI, null))
						{
							// labFound shows the cheque count through the localized format, e.g. 3
							// cheques gives the format filled with 3, and 0 is shown as well.
							labFound.Text = string.Format(UILocals.labSearchFound, resultItem.ChequeI.Length);
							if (resultItem.ChequeI.Length > 0)
							{
								searchResultsBindingSource.DataSource = new SearchResults(resultItem);
							}
							else
							{
								// The splash window is closed first so the message box is not
								// hidden behind it.
								Splasher.Close();
								MessageBox.Show(
									UILocals.MsgSearchNothingFound,
									UILocals.MsgSearchResult,
									MessageBoxButtons.OK,
									MessageBoxIcon.Asterisk);
							}
							// Show stays usable only when at least one cheque came back.
							btnShow.Enabled = resultItem.ChequeI.Length > 0;
							
							if (resultItem.ChequeI.Length > 0
								&& dgvSearchResult != null)
							{
								// Selecting the first row lets Enter, through
								// CustomerSearch_KeyDown, or btnShow pick a result without a mouse
								// click.
								if (dgvSearchResult.Rows.Count > 0)
								{
									dgvSearchResult.Rows[0].Selected = true;
								}
								dgvSearchResult.Focus();
							}
						}
						else
						{
							labFound.Text = String.Format(UILocals.labSearchFound, 0);
							btnShow.Enabled = false;
							MessageBox.Show(
								UILocals.MsgSearchNothingFound,
								UILocals.MsgSearchResult,
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Re-enabled here as well as after the try block; the error box is shown while the
				// button is already usable.
				btnSearch.Enabled = true;
                ErrorMsg.Show(e);
			}
			Cursor = Cursors.Default;
			btnSearch.Enabled = true;
		}

		/// <summary>
		/// Combines the shared request from the static overload with the form's fields and the
		/// exact-match flag; the token is passed along even when Search chose the field path.
		/// </summary>
		private ITransactionSearchItem GetSearchParameter()
		{
			var searchItem =
				GetSearchParameter(posui, SearchToken.DisplayToken.Token);
			searchItem.ExactMatch = SearchExactMatch.Checked;
			searchItem.TouristFirstName = SearchFirstname.Text;
			searchItem.TouristLastName = SearchLastname.Text;
			searchItem.TouristPassportNumber = SearchPassport.Text;
			return searchItem;
		}

		/// <summary>
		/// Builds the shared request: shop and token are set only when present, and only the
		/// Overview response group is asked for.
		/// </summary>
		internal static ITransactionSearchItem GetSearchParameter(POSUI posui, ITravellerToken token)
		{
			ITransactionSearchItem searchItem = new TransactionSearchItem();

			if (Equals(posui.SelectedShop, null) == false)
			{
				searchItem.ShopInformationI = posui.SelectedShop.GetShopInfo();
			}

			if (Equals(token, null) == false)
			{
				searchItem.TouristTokenI = token;
			}

			searchItem.ResponseGroups = new[] {TransactionResponseGroup.Overview};
			return searchItem;
		}
		#endregion buttons

		#region private functions

		/// <summary>
		/// Replaces the designer's fixed texts with localized strings and shrinks each input to its
		/// MinimumSize, from which docking in the table layout can grow it.
		/// </summary>
		private void ResetUI()
		{
			// Coption
			Text = UILocals.CaptionCustomerSearch;
			btnSearch.Text = UILocals.btnCustSearchFind;
			btnShow.Text = UILocals.btnCustSearchSelect;
			btnClose.Text = UILocals.btnSearchClose;

			labSearchFirstName.Text = UILocals.labSearchFirstName;
			labSearchLastName.Text = UILocals.labSearchLastName;
			labSearchPassport.Text = UILocals.labSearchPassport;
			SearchExactMatch.Text = UILocals.labSearchExactMatch;
			labToken.Text = UILocals.labSearchToken;

			// get minimum size
			SearchFirstname.Size = SearchFirstname.MinimumSize;
			SearchLastname.Size = SearchLastname.MinimumSize;
			SearchPassport.Size = SearchPassport.MinimumSize;
			SearchToken.Size = SearchToken.MinimumSize;

			touristFirstNameDataGridViewTextBoxColumn.HeaderText = UILocals.colSearchFirstname;
			touristLastNameDataGridViewTextBoxColumn.HeaderText = UILocals.colSearchLastname;
			PassportNumber.HeaderText = UILocals.colSearchPassport;
			TouristCountryCode.HeaderText = UILocals.colCountryCode;
		}

		/// <summary>
		/// A double-click on a row goes through the same code as the Show button.
		/// </summary>
		private void dgvSearchResult_DoubleClick(object sender, EventArgs e)
		{
			btnShow.PerformClick();
		}

		/// <summary>
		/// True if any criterion is present. The token counts only when filled and valid, and each
		/// text field counts when non-empty. Example: only a last name of "Smith" gives true, while
		/// an invalid filled token with empty fields gives false plus a warning.
		/// </summary>
		private bool EntriesValid()
		{
			var bFilled = false;

		    if (SearchToken.DisplayToken.IsFilled)
		    {
		        bFilled |= SearchToken.DisplayToken.IsValidToken;
		    }

		    bFilled |= !string.IsNullOrEmpty(SearchFirstname.Text);
			bFilled |= !string.IsNullOrEmpty(SearchLastname.Text);
			bFilled |= !string.IsNullOrEmpty(SearchPassport.Text);

			if (!bFilled)
			{
				Splasher.Close();
				MessageBox.Show(UILocals.MsgWarningNoSearchFilled,
				                UILocals.MsgCaptionWarning,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Moves focus forward or back in tab order, nested controls included and without wrapping.
		/// When there is no next control, or none is active, it clicks Search instead.
		/// </summary>
		private void SelectNextControl(bool forward)
		{
			var activeControl = POSUI.GetActiveControl(ActiveControl);
			if (Equals(activeControl, null) == false)
			{
				var isSelectedNextControl = SelectNextControl(activeControl, forward, true, true, false);
				if (isSelectedNextControl == false)
				{
					btnSearch.PerformClick();
				}
			}
			else
			{
				btnSearch.PerformClick();
			}
		}

		/// <summary>
		/// Only Return is handled, and not while the listener reports a trigger string in progress,
		/// so reader input ending in Return does not fire a click. With a selected grid row, Return
		/// means Show; otherwise it means Search.
		/// </summary>
		private void CustomerSearch_KeyDown(object sender, KeyEventArgs e)
		{
		    if (!Equals(e.KeyCode, Keys.Return) || kbe.IsTriggerString)
		        return;

		    if (dgvSearchResult.DataSource != null && dgvSearchResult.SelectedRows.Count > 0)
		    {
		        btnShow.PerformClick();
		    }
		    else
		    {
		        btnSearch.PerformClick();
		    }
		}

		/// <summary>
		/// Supplies the token's issuing country from a picker; if the picker is cancelled,
		/// e.Country is left as it was.
		/// </summary>
		private void TokenSearch_IssuingCountry(object sender, CountryEventArgs e)
		{
            using (var cp = new TokenInputCountryPicker())
            {
                if (cp.ShowDialog() == DialogResult.OK)
                    e.Country = cp.SelectedCountry;
            }
		}

        /// <summary>
        /// Prefills the three text fields from a request and runs the normal search. The request's
        /// token is not copied, so the token path is taken only if SearchToken is already filled.
        /// </summary>
        public void Search(ITransactionSearchItem searchItem)
        {
			SearchFirstname.Text = searchItem.TouristFirstName;
			SearchLastname.Text = searchItem.TouristLastName;
			SearchPassport.Text = searchItem.TouristPassportNumber;
            Search();
        }


		#endregion private functions

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the binding source created with it,
            // before the base form cleans up its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labToken = new System.Windows.Forms.Label();
			this.SearchToken = new TalviTia.GripsNow.Input.TokenInput();
			this.SearchPassport = new System.Windows.Forms.TextBox();
			this.labSearchPassport = new System.Windows.Forms.Label();
			this.SearchExactMatch = new System.Windows.Forms.CheckBox();
			this.SearchLastname = new System.Windows.Forms.TextBox();
			this.labSearchLastName = new System.Windows.Forms.Label();
			this.SearchFirstname = new System.Windows.Forms.TextBox();
			this.labSearchFirstName = new System.Windows.Forms.Label();
			this.labFound = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnSearch = new System.Windows.Forms.Button();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.dgvSearchResult = new System.Windows.Forms.DataGridView();
			this.touristLastNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.touristFirstNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PassportNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.TouristCountryCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.searchResultsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.btnShow = new System.Windows.Forms.Button();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvSearchResult)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.searchResultsBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
			this.splitContainer1.Size = new System.Drawing.Size(524, 363);
			this.splitContainer1.SplitterDistance = 175;
			this.splitContainer1.TabIndex = 84;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer2.IsSplitterFixed = true;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.splitContainer2.Panel2.Controls.Add(this.labFound);
			this.splitContainer2.Panel2.Controls.Add(this.btnClose);
			this.splitContainer2.Panel2.Controls.Add(this.btnSearch);
			this.splitContainer2.Size = new System.Drawing.Size(524, 175);
			this.splitContainer2.SplitterDistance = 129;
			this.splitContainer2.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.labToken, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.SearchToken, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.SearchPassport, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.labSearchPassport, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.SearchExactMatch, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.SearchLastname, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labSearchLastName, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.SearchFirstname, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.labSearchFirstName, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(524, 129);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// labToken
			// 
			this.labToken.AutoSize = true;
			this.labToken.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labToken.Location = new System.Drawing.Point(6, 3);
			this.labToken.Name = "labToken";
			this.labToken.Size = new System.Drawing.Size(43, 13);
			this.labToken.TabIndex = 85;
			this.labToken.Text = "Token";
			// 
			// SearchToken
			// 
			this.SearchToken.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchToken.Location = new System.Drawing.Point(163, 3);
			this.SearchToken.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.SearchToken.MinimumSize = new System.Drawing.Size(222, 21);
			this.SearchToken.Name = "SearchToken";
			this.SearchToken.Size = new System.Drawing.Size(432, 26);
			this.SearchToken.TabIndex = 0;
			this.SearchToken.TokenType = "";
			this.SearchToken.IssuingCountry += this.TokenSearch_IssuingCountry;
			// 
			// SearchPassport
			// 
			this.SearchPassport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchPassport.Location = new System.Drawing.Point(163, 84);
			this.SearchPassport.Name = "SearchPassport";
			this.SearchPassport.Size = new System.Drawing.Size(432, 20);
			this.SearchPassport.TabIndex = 3;
			// 
			// labSearchPassport
			// 
			this.labSearchPassport.AutoSize = true;
			this.labSearchPassport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labSearchPassport.Location = new System.Drawing.Point(6, 81);
			this.labSearchPassport.Name = "labSearchPassport";
			this.labSearchPassport.Size = new System.Drawing.Size(151, 13);
			this.labSearchPassport.TabIndex = 81;
			this.labSearchPassport.Text = "Traveller Passportnumber";
			// 
			// SearchExactMatch
			// 
			this.SearchExactMatch.AutoSize = true;
			this.SearchExactMatch.Location = new System.Drawing.Point(163, 110);
			this.SearchExactMatch.Name = "SearchExactMatch";
			this.SearchExactMatch.Size = new System.Drawing.Size(84, 17);
			this.SearchExactMatch.TabIndex = 4;
			this.SearchExactMatch.Text = "exact match";
			this.SearchExactMatch.UseVisualStyleBackColor = true;
			// 
			// SearchLastname
			// 
			this.SearchLastname.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchLastname.Location = new System.Drawing.Point(163, 32);
			this.SearchLastname.Name = "SearchLastname";
			this.SearchLastname.Size = new System.Drawing.Size(432, 20);
			this.SearchLastname.TabIndex = 1;
			// 
			// labSearchLastName
			// 
			this.labSearchLastName.AutoSize = true;
			this.labSearchLastName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labSearchLastName.Location = new System.Drawing.Point(6, 29);
			this.labSearchLastName.Name = "labSearchLastName";
			this.labSearchLastName.Size = new System.Drawing.Size(115, 13);
			this.labSearchLastName.TabIndex = 79;
			this.labSearchLastName.Text = "Traveller Lastname";
			// 
			// SearchFirstname
			// 
			this.SearchFirstname.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchFirstname.Location = new System.Drawing.Point(163, 58);
			this.SearchFirstname.Name = "SearchFirstname";
			this.SearchFirstname.Size = new System.Drawing.Size(432, 20);
			this.SearchFirstname.TabIndex = 2;
			// 
			// labSearchFirstName
			// 
			this.labSearchFirstName.AutoSize = true;
			this.labSearchFirstName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labSearchFirstName.Location = new System.Drawing.Point(6, 55);
			this.labSearchFirstName.Name = "labSearchFirstName";
			this.labSearchFirstName.Size = new System.Drawing.Size(115, 13);
			this.labSearchFirstName.TabIndex = 77;
			this.labSearchFirstName.Text = "Traveller Firstname";
			// 
			// labFound
			// 
			this.labFound.AutoSize = true;
			this.labFound.Location = new System.Drawing.Point(166, 8);
			this.labFound.Name = "labFound";
			this.labFound.Size = new System.Drawing.Size(51, 13);
			this.labFound.TabIndex = 2;
			this.labFound.Text = "labFound";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(368, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(151, 23);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "&Cancel";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(9, 3);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(151, 23);
			this.btnSearch.TabIndex = 5;
			this.btnSearch.Text = "&Search";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// splitContainer3
			// 
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer3.IsSplitterFixed = true;
			this.splitContainer3.Location = new System.Drawing.Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.dgvSearchResult);
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.Controls.Add(this.btnShow);
			this.splitContainer3.Size = new System.Drawing.Size(524, 184);
			this.splitContainer3.SplitterDistance = 122;
			this.splitContainer3.TabIndex = 2;
			// 
			// dgvSearchResult
			// 
			this.dgvSearchResult.AllowUserToAddRows = false;
			this.dgvSearchResult.AllowUserToDeleteRows = false;
			this.dgvSearchResult.AutoGenerateColumns = false;
			this.dgvSearchResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvSearchResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvSearchResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.touristLastNameDataGridViewTextBoxColumn,
									this.touristFirstNameDataGridViewTextBoxColumn,
									this.PassportNumber,
									this.TouristCountryCode});
			this.dgvSearchResult.DataSource = this.searchResultsBindingSource;
			this.dgvSearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvSearchResult.Location = new System.Drawing.Point(0, 0);
			this.dgvSearchResult.MultiSelect = false;
			this.dgvSearchResult.Name = "dgvSearchResult";
			this.dgvSearchResult.ReadOnly = true;
			this.dgvSearchResult.RowHeadersVisible = false;
			this.dgvSearchResult.RowTemplate.Height = 33;
			this.dgvSearchResult.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvSearchResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvSearchResult.ShowCellErrors = false;
			this.dgvSearchResult.ShowCellToolTips = false;
			this.dgvSearchResult.ShowEditingIcon = false;
			this.dgvSearchResult.ShowRowErrors = false;
			this.dgvSearchResult.Size = new System.Drawing.Size(524, 122);
			this.dgvSearchResult.TabIndex = 1;
			this.dgvSearchResult.DoubleClick += new System.EventHandler(this.dgvSearchResult_DoubleClick);
			// 
			// touristLastNameDataGridViewTextBoxColumn
			// 
			this.touristLastNameDataGridViewTextBoxColumn.DataPropertyName = "TouristLastName";
			this.touristLastNameDataGridViewTextBoxColumn.HeaderText = "Last Name";
			this.touristLastNameDataGridViewTextBoxColumn.Name = "touristLastNameDataGridViewTextBoxColumn";
			this.touristLastNameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// touristFirstNameDataGridViewTextBoxColumn
			// 
			this.touristFirstNameDataGridViewTextBoxColumn.DataPropertyName = "TouristFirstName";
			this.touristFirstNameDataGridViewTextBoxColumn.HeaderText = "First Name";
			this.touristFirstNameDataGridViewTextBoxColumn.Name = "touristFirstNameDataGridViewTextBoxColumn";
			this.touristFirstNameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// PassportNumber
			// 
			this.PassportNumber.DataPropertyName = "PassportNumber";
			this.PassportNumber.HeaderText = "PassportNumber";
			this.PassportNumber.Name = "PassportNumber";
			this.PassportNumber.ReadOnly = true;
			// 
			// TouristCountryCode
			// 
			this.TouristCountryCode.DataPropertyName = "TouristCountryCode";
			this.TouristCountryCode.HeaderText = "TravellerCountryCode";
			this.TouristCountryCode.Name = "TouristCountryCode";
			this.TouristCountryCode.ReadOnly = true;
			// 
			// searchResultsBindingSource
			// 
			this.searchResultsBindingSource.DataSource = typeof(TalviTia.GripsNow.UserInterface.SearchResults);
			// 
			// btnShow
			// 
			this.btnShow.Enabled = false;
			this.btnShow.Location = new System.Drawing.Point(9, 18);
			this.btnShow.Name = "btnShow";
			this.btnShow.Size = new System.Drawing.Size(151, 24);
			this.btnShow.TabIndex = 7;
			this.btnShow.Text = "S&how";
			this.btnShow.UseVisualStyleBackColor = true;
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			// 
			// CustomerSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(524, 363);
			this.Controls.Add(this.splitContainer1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(433, 356);
			this.Name = "CustomerSearch";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Search";
			this.Load += new System.EventHandler(this.Search_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CustomerSearch_KeyDown);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.Panel2.PerformLayout();
			this.splitContainer2.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvSearchResult)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.searchResultsBindingSource)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Windows Form Designer generated code
	}
}
