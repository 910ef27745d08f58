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
        private SearchResults searchResult;

        public Amend(POSUI posui, string docId)
        {
            this.posui = posui;
            Text = UILocals.cmdAmendCheque;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            Label label = new Label();
            label.AutoSize = true;
            label.Text = "Document id";
            this.docId.Width = 260;
            this.docId.Text = docId;

            Button amend = CreateButton(UILocals.cmdAmendCheque, DialogResult.OK);
            Button consolidate = CreateButton("Consolidate to amend", DialogResult.Yes);
            Button cancel = new Button();
            cancel.AutoSize = true;
            cancel.Text = UILocals.btnCancel;
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = amend;
            CancelButton = cancel;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Fill;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(consolidate);
            buttons.Controls.Add(amend);

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Controls.Add(label, 0, 0);
            layout.Controls.Add(this.docId, 0, 1);
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);
        }

        /// <summary>The cheques found for the document id.</summary>
        public SearchResults SearchResult
        {
            get { return searchResult; }
        }

        private Button CreateButton(string text, DialogResult result)
        {
            Button button = new Button();
            button.AutoSize = true;
            button.Text = text;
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
            return false;
        }
    }
}
