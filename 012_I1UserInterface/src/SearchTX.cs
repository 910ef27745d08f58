/*
 * Searches the cheques of the configured shop by document number and issue-date range, lists them,
 * and voids or reissues the selected one. The Command field picks the operation and labels the
 * title and OK button; save and folder are passed only to ReissueCheque. btnSearch_Click fills
 * lvResults and stores each search result item in its row's Tag. btnOk_Click reads that Tag,
 * fetches the full transaction and runs the operation through a SimpleInterface opened on
 * GripsNowProperties.UserDocumentPath. On a zero code the dialog closes with DialogResult.OK and
 * _back holds the response.
 */
using System;
using System.Windows.Forms;
using TalviTia.GripsNow;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace I1UserInterface
{
    /// <summary>
    /// Finds a cheque of this shop (by document number and issue dates) through GripsNow and voids or
    /// reissues the selected one (Command "Void" or "Reissue"). _back keeps a null ErrorDescription when
    /// the dialog is closed without doing so.
    /// </summary>
    public class SearchTX : Form
    {
        /// <summary>
        /// Any value other than "Void" is handled as a reissue by btnOk_Click.
        /// </summary>
        public string Command = "";
        public bool save;
        public string folder = "";
        public SimpleInterface.ResponseVoidReissue _back;

        private readonly Label lblDocID = new Label { Name = "lblDocID", Text = "Document id", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly TextBox txtDocID = new TextBox { Name = "txtDocID", Dock = DockStyle.Fill };
        private readonly DateTimePicker dtFrom = new DateTimePicker { Name = "dtFrom", Dock = DockStyle.Fill };
        private readonly DateTimePicker dtTo = new DateTimePicker { Name = "dtTo", Dock = DockStyle.Fill };
        private readonly Button btnSearch = new Button { Name = "btnSearch", Text = "Search", Dock = DockStyle.Fill };
        private readonly ListView lvResults = new ListView { Name = "lvResults", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
        private readonly Button btnOk = new Button { Name = "btnOk", Dock = DockStyle.Fill };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Dock = DockStyle.Fill, DialogResult = DialogResult.Cancel };
        private readonly Label lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Fill };

        public SearchTX()
        {
            ClientSize = new System.Drawing.Size(840, 360);
            StartPosition = FormStartPosition.CenterScreen;
            // The default range is the last 30 days; dtTo keeps its default, the current date.
            dtFrom.Value = DateTime.Today.AddDays(-30);
            lvResults.Columns.Add("Document", 200);
            lvResults.Columns.Add("Issued", 140);
            lvResults.Columns.Add("Refund", 90);
            lvResults.Columns.Add("State", 90);
            // Rows are the search bar, the result list, the status line and the buttons. The
            // percent-sized column and row take the remaining space, so the list grows with the
            // window.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 5, RowCount = 4 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            table.Controls.Add(lblDocID, 0, 0);
            table.Controls.Add(txtDocID, 1, 0);
            table.Controls.Add(dtFrom, 2, 0);
            table.Controls.Add(dtTo, 3, 0);
            table.Controls.Add(btnSearch, 4, 0);
            table.Controls.Add(lvResults, 0, 1);
            table.SetColumnSpan(lvResults, 5);
            table.Controls.Add(lblStatus, 0, 2);
            table.SetColumnSpan(lblStatus, 5);
            table.Controls.Add(btnOk, 0, 3);
            table.Controls.Add(btnCancel, 4, 3);
            Controls.Add(table);
            // Enter starts a search; the void or reissue runs only when btnOk is clicked.
            AcceptButton = btnSearch;
            CancelButton = btnCancel;
            btnSearch.Click += btnSearch_Click;
            btnOk.Click += btnOk_Click;
            // Done at Load rather than in the constructor, so a Command assigned after
            // construction, as with an object initializer, appears in the title and on the OK
            // button.
            Load += (s, e) => { Text = Command + " - search cheque"; btnOk.Text = Command; };
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                TransactionSearchParameters p = new TransactionSearchParameters();
                p.ShopID = EditableConfig.ShopId;
                p.ShopCountryCode = GripsNowProperties.ShopCountryCode;
                p.FromIssueDate = dtFrom.Value.Date;
                // Adding one day covers the whole last day: choosing the 5th sends midnight at the
                // start of the 6th as the upper bound.
                p.ToIssueDate = dtTo.Value.Date.AddDays(1);
                p.NumericDocIdentifier = txtDocID.Text.Trim();
                // A typed document number requests an exact match. When the box is empty after
                // trimming, ExactMatch is false.
                p.ExactMatch = p.NumericDocIdentifier != "";
                ITransactionSearchResult found = new TalviTia.GripsNow.GripsNow().SearchTransactions(p);
                lvResults.Items.Clear();
                // A null item array counts as no results, so the list is just cleared and the
                // status shows 0 found.
                foreach (ITransactionSearchResultItem item in found.ItemsI ?? new ITransactionSearchResultItem[0])
                    lvResults.Items.Add(new ListViewItem(new[] { item.DelimitedDocIdentifier, item.IssueDate.ToString("g"), item.RefundAmount.ToString("N2"), item.State }) { Tag = item });
                // Preselecting the first row lets the OK button act right after a search without a
                // click in the list.
                if (lvResults.Items.Count > 0)
                    lvResults.Items[0].Selected = true;
                lblStatus.Text = string.Format("{0} found", lvResults.Items.Count);
            }
            catch (Exception err)
            {
                // The message comes from the exception GetFirstException returns. If the failure
                // happens before Clear, the previous list remains.
                lblStatus.Text = SimpleInterface.GetFirstException(err).Message;
            }
        }

        /// <summary>
        /// Reads the selected cheque's document number and gross amount from its transaction, then voids
        /// or reissues it as SimpleInterface does for a known document, with the configuration in use.
        /// A result other than 0 shows in the status line and the dialog stays open; _back keeps it, so
        /// closing the dialog then hands that result on.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing and the dialog stays open.
            if (lvResults.SelectedItems.Count == 0)
                return;
            try
            {
                ITransactionSearchResultItem item = (ITransactionSearchResultItem)lvResults.SelectedItems[0].Tag;
                // The numeric document code and gross amount passed on come from the full
                // transaction, not from the listed row.
                ITFSTransaction tx = new TalviTia.GripsNow.GripsNow().GetTransaction(item.TfsTransactionId);
                // Disposed right after the single void or reissue call.
                using (SimpleInterface si = new SimpleInterface(GripsNowProperties.UserDocumentPath))
                {
                    if (Command == "Void")
                        _back = si.VoidCheque(tx.DocIdentifierNumericCode, tx.TotalGrossAmount);
                    else
                        _back = si.ReissueCheque(tx.DocIdentifierNumericCode, tx.TotalGrossAmount, save, folder);
                }
                if (_back.code != 0)
                {
                    lblStatus.Text = string.Format("{0} {1} {2}", _back.code, _back.ErrorDescription, _back.DocID);
                    return;
                }
                // DialogResult becomes OK only after a zero code, so a ShowDialog caller sees OK
                // only on success.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception err)
            {
                // An exception leaves _back as it was, which may be the result of an earlier
                // failed attempt.
                lblStatus.Text = SimpleInterface.GetFirstException(err).Message;
            }
        }
    }
}
