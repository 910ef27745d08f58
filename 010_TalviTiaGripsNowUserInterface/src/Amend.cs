/*
 * Lets the user enter or correct a document id and search for the cheque before the dialog closes.
 * Both action buttons run the same search through POSUI when clicked. The dialog stays open when
 * nothing is found or the lookup throws. Only a hit sets that button's result and closes the form,
 * leaving the hits in SearchResult for the caller.
 */
using System;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Looks up an issued cheque by its document id for amending. OK amends it, Yes consolidates
    /// it to an amend; both close only when the cheque was found.
    /// </summary>
    public class Amend : Form
    {
        private readonly POSUI posui;
        private readonly TextBox docId = new TextBox();
        /// <summary>
        /// Null until the first search has run; each click replaces it, even when that search finds
        /// nothing.
        /// </summary>
        private SearchResults searchResult;

        public Amend(POSUI posui, string docId)
        {
            this.posui = posui;
            DialogLayout.Setup(this, UILocals.cmdAmendCheque);
            Label label = new Label();
            label.AutoSize = true;
            label.Text = "Document id";
            this.docId.Width = 260;
            this.docId.Text = docId;

            Button amend = CreateButton(UILocals.cmdAmendCheque, DialogResult.OK);
            Button consolidate = CreateButton("Consolidate to amend", DialogResult.Yes);
            Button cancel = DialogLayout.Button(UILocals.btnCancel, DialogResult.Cancel);
            AcceptButton = amend;
            CancelButton = cancel;
            DialogLayout.Column(this, label, this.docId, DialogLayout.Buttons(amend, consolidate, cancel));
        }

        /// <summary>The cheques found for the document id.</summary>
        public SearchResults SearchResult
        {
            get { return searchResult; }
        }

        private Button CreateButton(string text, DialogResult result)
        {
            // DialogResult.None keeps the button from closing the form by itself; the click
            // handler sets the result only after Search reports a hit.
            Button button = DialogLayout.Button(text, DialogResult.None);
            button.Click += delegate
            {
                if (Search())
                {
                    DialogResult = result;
                    Close();
                }
            };
            return button;
        }

        private bool Search()
        {
            try
            {
                // The id is trimmed, turned into a search item by POSUI and searched. A
                // DocumentIdException is shown as a warning with its own message; any other
                // exception goes to ErrorMsg.
                searchResult = new SearchResults(posui.OnSearchTransaktion1205(posui.GetDetailedItemFromDocID(docId.Text.Trim())));
                if (searchResult.Count > 0)
                    return true;
                MessageBox.Show(this, UILocals.MsgSearchNothingFound, UILocals.CaptionInfo, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (DocumentIdException dex)
            {
                MessageBox.Show(this, dex.Message, UILocals.CaptionInfo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                ErrorMsg.Show(ex);
            }
            // Reached when there are no hits and after either exception, so the dialog stays open.
            return false;
        }
    }
}
