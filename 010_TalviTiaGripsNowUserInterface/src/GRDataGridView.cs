using System;
using System.Windows.Forms;
using log4net;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// GRDataGridView behaviour on ENTER key: move to the next cell, or to the first cell of the next row
    /// </summary>
	public class GRDataGridView : DataGridView
	{
        /// <summary>
        /// Stored only; nothing in this grid reads it.
        /// </summary>
        private int maxRows = -1;
        public int MaxRows { get { return maxRows; } set { maxRows = value; } }

        #region Mono

        // Stand-in for two things .NET's DataGridView does and Mono's does not (only active under
        // Mono): (1) a column whose DataPropertyName is set after it was added (the block options
        // replace columns that way) gets bound to its data field; Mono binds columns only when the
        // data source is set, so the grid is bound again. (2) CellValueChanged comes only when a
        // cell's value really changed; Mono raises it for every write, so the blocks' derived-cell
        // writes (gross -> unit gross -> gross ...) never stop. Values seen per cell are kept until
        // rows are added or removed.
        private static readonly bool onMono = Type.GetType("Mono.Runtime") != null;
        private readonly System.Collections.Generic.Dictionary<System.Drawing.Point, object> seenValues =
            new System.Collections.Generic.Dictionary<System.Drawing.Point, object>();

        protected override void OnColumnDataPropertyNameChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDataPropertyNameChanged(e);
            if (onMono && DataSource != null)
            {
                object dataSource = DataSource;
                DataSource = null;
                DataSource = dataSource;
            }
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (onMono && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                System.Drawing.Point cell = new System.Drawing.Point(e.ColumnIndex, e.RowIndex);
                object value = this[e.ColumnIndex, e.RowIndex].Value;
                object seen;
                if (seenValues.TryGetValue(cell, out seen) && Equals(seen, value))
                    return;
                seenValues[cell] = value;
            }
            base.OnCellValueChanged(e);
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            seenValues.Clear();
            base.OnRowsAdded(e);
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            seenValues.Clear();
            base.OnRowsRemoved(e);
        }

        #endregion

        public delegate void ClearRowTriggeredEventHandler(object sender, EventArgs e);
        public event ClearRowTriggeredEventHandler ClearRowTriggered;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                if (this.CurrentRow != null)
                {
                    // Ctrl+Delete raises ClearRowTriggered only while a row is current; the key
                    // still reaches the base handler afterwards.
                    if (e.Control && e.KeyCode.Equals(Keys.Delete))
                    {
                        OnClearRowTriggered();                        
                    }
                }
                base.OnKeyDown(e);
            }
            catch (Exception ex)
            {
                // The original exception type and stack trace are not carried over, only the
                // message.
                throw new ApplicationException(ex.Message);
            }
        }
		
        /// <summary>
        /// hack for grid to ignore dialog processing
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// The modifier bits are masked off, so Shift+Enter and Ctrl+Enter also move to the
			// next cell.
			Keys key = (keyData & Keys.KeyCode);
			if (key == Keys.Return)
				return this.ProcessRightKey(keyData);
 
			return base.ProcessDialogKey (keyData);
		}

        /// <summary>
        /// Returns the column index, not the display index, of the displayed column that comes
        /// first on screen, or -1 when no column is displayed.
        /// </summary>
        public int GetFirstDisplayedCell()
        {
            DataGridViewColumn l = null;

            foreach (DataGridViewColumn dc in this.Columns)
            {
                if (l == null && dc.Displayed)
                    l = dc;

                // Keeps the column with the smallest DisplayIndex among displayed ones.
                if (dc.Displayed && l.DisplayIndex > dc.DisplayIndex)
                {
                    l = dc;
                }
            }

            if (l != null)
                return l.Index;
            return -1;
        }

        /// <summary>
        /// when ENTER was pressed in the last visible cell of a row that is not the last one,
        /// the cursor moves to the first displayed cell of the next row;
        /// in the last visible cell of the last row the ENTER key is processed normally;
        /// otherwise the cursor moves to the next cell
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public bool ProcessRightKey(Keys keyData)
        {
            try
            {
                Keys key = (keyData & Keys.KeyCode);
                if (key == Keys.Return
                    && this.CurrentCell != null)
                {
                    // In the last visible column of a row that is not the last, jump to the first
                    // displayed cell of the next row.
                    if (IsLastVisibleCell(this.Columns[this.CurrentCell.ColumnIndex].DisplayIndex)
                        && this.CurrentCell.RowIndex < (this.Rows.Count - 1))
                    {
                        int cellIndex = GetFirstDisplayedCell();
                        if (cellIndex > -1)
                            this.CurrentCell = this.Rows[this.CurrentCell.RowIndex + 1].Cells[cellIndex];
                        // The key counts as handled even when no displayed column was found and
                        // the cell did not move.
                        return true;
                    }
                    else if (IsLastVisibleCell(this.Columns[this.CurrentCell.ColumnIndex].DisplayIndex)
                        && this.CurrentCell.RowIndex == (this.Rows.Count - 1))
                    {
                        // In the last visible cell of the last row, Enter is handled by the grid's
                        // normal Enter handling.
                        return ProcessEnterKey(keyData);
                    }
                    else
                        return base.ProcessRightKey(keyData);
                }
                else
                    return base.ProcessRightKey(keyData);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return base.ProcessRightKey(keyData);
        }

        /// <summary>
        /// Compares a display index with the largest DisplayIndex of the visible columns; with no
        /// visible columns that largest value stays 0.
        /// </summary>
        private bool IsLastVisibleCell(int cellidx)
        {
            int lastIndex = 0;
            foreach (DataGridViewColumn col in this.Columns)
            {
                if (col.Visible && lastIndex < col.DisplayIndex)
                    lastIndex = col.DisplayIndex;
            }
            return lastIndex.Equals(cellidx);
        }

        /// <summary>
        /// overrides ProcessDataGridViewKey to provide GR's own data grid key processing
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
            try
            {
			// Enter pressed while the grid itself has focus takes the same path as in
			// ProcessDialogKey.
			if (e.KeyCode == Keys.Return)
			{
				return this.ProcessRightKey(e.KeyData);
			}

			return base.ProcessDataGridViewKey(e);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("GRDataGridView.ProcessDataGridViewKey: "+ex.Message);
            }
		}

        private void OnClearRowTriggered()
        {
            if (ClearRowTriggered != null)
            {
                ClearRowTriggered(this, new EventArgs());
            }
        }
	}
}
