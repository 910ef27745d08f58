/*
 * Binds a list of DataItem entries to a grid combo box column so each cell shows Text and stores
 * Value. SetColumnDataSource sets the list on the column and on each existing row's cell, and
 * gives most columns the first entry as their default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
    public class ColumnDataSource
    {
        List<DataItem> dataitems = new List<DataItem>();
        public List<DataItem> DataItems
        {
            get { return dataitems; }
            set { dataitems = value; }
        }

        private ColumnName columnName;

        public ColumnName ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public ColumnDataSource(ColumnName columnName)
        {
            this.columnName = columnName;
        }
        /// <summary>
        /// A null column is ignored. Any exception is caught and dropped. A column not yet in a
        /// grid, whose DataGridView is null, is still bound itself, but its row loop stops without
        /// an error reaching the caller.
        /// </summary>
        public void SetColumnDataSource(DataGridViewComboBoxColumn cbc)
        {
            try
            {
                if (!object.Equals(cbc, null))
                {
                    // The DataSource is reset first so the Items collection can be refilled, and
                    // the list is then bound again.
                    cbc.DataSource = null;
                    cbc.Items.Clear();
                    cbc.Items.AddRange(DataItems.ToArray());
                    cbc.DataSource = DataItems;
                    cbc.DisplayMember = "Text";
                    cbc.ValueMember = "Value";
                    // Every column except GoodDescription and MeasurementUnit gives new and empty
                    // cells the first entry's Value; those two keep no default.
                    if (DataItems.Count > 0 && !cbc.Name.Equals(ColumnName.GoodDescription.ToString()) && !cbc.Name.Equals(ColumnName.MeasurementUnit.ToString()) )
                    {

                        cbc.DefaultCellStyle.NullValue = DataItems[0].Value;
                        cbc.CellTemplate.Value = DataItems[0].Value;
                    }
                    // The cells of rows already there get the list too (Mono does not pass it on from the column).
                    foreach (DataGridViewRow row in cbc.DataGridView.Rows)
                    {
                        DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells[cbc.Index];
                        cell.DataSource = DataItems;
                        cell.DisplayMember = "Text";
                        cell.ValueMember = "Value";
                    }
                }
            }
            catch (Exception ex) 
            {
                ex.ToString();
            }
        }
    }
}
