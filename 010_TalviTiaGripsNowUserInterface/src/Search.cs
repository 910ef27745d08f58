/*
 * Cheque search dialog. Find searches by the trimmed document id when one is typed, otherwise by
 * the token in the TokenInput, and passes the search item to POSUI.OnSearchTransaktion1205. With
 * no hits it only reports a status; exactly one hit sets SearchResult and closes with OK; several
 * are bound to the grid, where OK or a double-click picks the current row. Status text and the
 * token field's events leave through this form's events, so callers subscribe once on the dialog.
 * Clear resets it for reuse.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalviTia.GripsNow.Input;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Cheque search by document id (typed or scanned) or by traveller token. The search runs
    /// through POSUI's SearchTransaktion1205 event; one hit closes the dialog with OK, several are
    /// listed to pick from.
    /// </summary>
    public class Search : Form
    {
        /// <summary>
        /// Empty-delegate defaults let these be raised without null checks.
        /// </summary>
        public event EventHandler<CardTypeAllowedEventArgs> CardTypeAllowed = delegate { };
        public event TouristBlock.SetStatusEventHandler SetStatus = delegate { };

        private readonly POSUI posui;

        public Search(POSUI posui)
        {
            this.posui = posui;
            InitializeComponent();
            // The lambdas forward the token control's events with the original sender.
            Token.CardTypeAllowed += (s, e) => CardTypeAllowed(s, e);
            Token.SetStatus += (s, e) => SetStatus(s, e);
            Token.IssuingCountry += TouristBlock.Token_IssuingCountry;
        }

        public SearchResults SearchResult { get; private set; }

        public List<ICountry> Countries { get; set; }

        /// <summary>
        /// Resets all search state so the same instance can be shown again; OK stays disabled until
        /// a search returns several hits.
        /// </summary>
        public void Clear()
        {
            SearchResult = null;
            DocId.Clear();
            Token.Clear();
            dgvResults.DataSource = null;
            btnOK.Enabled = false;
        }

        /// <summary>Searches for the cheques of a token read by a card or passport reader.</summary>
        public void SetToken(TokenDisplayType token)
        {
            // object.Equals guards against a null token; an unfilled token is ignored without any
            // message.
            if (!object.Equals(token, null) && token.IsFilled)
                Find(CustomerSearch.GetSearchParameter(posui, token.Token));
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // When both fields are filled, the document id wins over the token.
                if (DocId.Text.Trim().Length > 0)
                    Find(posui.GetDetailedItemFromDocID(DocId.Text.Trim()));
                else if (!object.Equals(Token.DisplayToken, null) && Token.DisplayToken.IsFilled)
                    Find(CustomerSearch.GetSearchParameter(posui, Token.DisplayToken.Token));
                else
                    SetStatus(this, new SetStatusEventArgs(UILocals.MsgWarningNoSearchFilled));
            }
            catch (DocumentIdException dex)
            {
                SetStatus(this, new SetStatusEventArgs(dex.Message));
            }
            catch (Exception ex)
            {
                // A refusal of the server: its own message is the innermost one.
                SetStatus(this, new SetStatusEventArgs((ex.InnerException ?? ex).Message));
            }
        }

        private void Find(ITransactionSearchItem item)
        {
            SearchResults results = new SearchResults(posui.OnSearchTransaktion1205(item));
            // The found count is shown before the result is handled, including zero.
            labFound.Text = string.Format(UILocals.labSearchFound, results.Count);
            if (results.Count == 0)
            {
                SetStatus(this, new SetStatusEventArgs(UILocals.MsgSearchNothingFound));
                return;
            }
            SetStatus(this, new SetStatusEventArgs(string.Empty));
            // A single hit closes the modal dialog by setting DialogResult; the grid is never
            // filled.
            if (results.Count == 1)
            {
                SearchResult = results;
                DialogResult = DialogResult.OK;
                return;
            }
            // Several hits: columns bind by DataPropertyName because automatic columns are off.
            dgvResults.DataSource = results;
            btnOK.Enabled = true;
            dgvResults.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty, e.g. a double-click before any result,
            // and then nothing happens.
            SearchResult selected = dgvResults.CurrentRow == null ? null : dgvResults.CurrentRow.DataBoundItem as SearchResult;
            if (selected != null)
            {
                // The chosen row is wrapped in SearchResults so callers get the same type as for a
                // single hit.
                SearchResult = new SearchResults(selected);
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.tlp = new TableLayoutPanel();
            this.labDocId = new Label();
            this.DocId = new TextBox();
            this.labToken = new Label();
            this.Token = new TokenInput();
            this.labFound = new Label();
            this.dgvResults = new DataGridView();
            this.btnFind = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).BeginInit();
            this.SuspendLayout();

            this.tlp.ColumnCount = 2;
            this.tlp.ColumnStyles.Add(new ColumnStyle());
            this.tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlp.Dock = DockStyle.Top;
            this.tlp.AutoSize = true;
            this.tlp.Controls.Add(this.labDocId, 0, 0);
            this.tlp.Controls.Add(this.DocId, 1, 0);
            this.tlp.Controls.Add(this.labToken, 0, 1);
            this.tlp.Controls.Add(this.Token, 1, 1);
            this.tlp.Controls.Add(this.labFound, 1, 2);
            this.labDocId.AutoSize = true;
            this.labDocId.Anchor = AnchorStyles.Left;
            this.labDocId.Text = UILocals.cmdChequeSearch;
            this.DocId.Dock = DockStyle.Fill;
            this.DocId.TabIndex = 0;
            this.labToken.AutoSize = true;
            this.labToken.Anchor = AnchorStyles.Left;
            this.labToken.Text = UILocals.labSearchToken;
            this.Token.Dock = DockStyle.Fill;
            this.Token.Name = "SearchToken";
            this.Token.TabIndex = 1;
            this.labFound.AutoSize = true;

            this.dgvResults.Dock = DockStyle.Fill;
            this.dgvResults.ReadOnly = true;
            this.dgvResults.AllowUserToAddRows = false;
            this.dgvResults.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvResults.MultiSelect = false;
            this.dgvResults.AutoGenerateColumns = false;
            this.dgvResults.Columns.Add(Column("NumericDocIdentifier", UILocals.cmdChequeSearch));
            this.dgvResults.Columns.Add(Column("IssueDate", UILocals.colReceiptDate));
            this.dgvResults.Columns.Add(Column("TouristFirstName", UILocals.colSearchFirstname));
            this.dgvResults.Columns.Add(Column("TouristLastName", UILocals.colSearchLastname));
            this.dgvResults.Columns.Add(Column("TotalRefundAmount", UILocals.labRefund));
            this.dgvResults.DoubleClick += new EventHandler(this.btnOK_Click);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            this.btnCancel.Text = UILocals.btnCancel;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnOK.Text = UILocals.btnOK;
            this.btnOK.Enabled = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnFind.Text = UILocals.btnCustSearchFind;
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            buttons.Controls.Add(this.btnCancel);
            buttons.Controls.Add(this.btnOK);
            buttons.Controls.Add(this.btnFind);

            this.AcceptButton = this.btnFind;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 360);
            this.Controls.Add(this.dgvResults);
            this.Controls.Add(buttons);
            this.Controls.Add(this.tlp);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Search";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = UILocals.cmdChequeSearch;
            this.tlp.ResumeLayout(false);
            this.tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static DataGridViewTextBoxColumn Column(string property, string header)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.HeaderText = header;
            // Fill mode shares the grid width among all five columns.
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            return column;
        }

        private TableLayoutPanel tlp;
        private Label labDocId;
        private TextBox DocId;
        private Label labToken;
        public TokenInput Token;
        private Label labFound;
        private DataGridView dgvResults;
        private Button btnFind;
        private Button btnOK;
        private Button btnCancel;
    }
}
