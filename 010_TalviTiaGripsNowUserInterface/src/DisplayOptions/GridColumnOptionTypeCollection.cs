/*
 * GridColumnOptionTypeCollection holds per-column options for a DataGridView. It replaces the
 * grid's columns with configured ones, sets widths, fills default values into rows, and validates
 * single cells. Columns are matched by the string form of each option's ColumnName. Cell
 * validation raises InvalidEntry and colors the cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GridColumnOptionTypeCollection : ArrayList
    {
        public GridColumnOptionType Add(GridColumnOptionType obj)
        {
            this.Add(((object)(obj)));
            return obj;
        }

        public new GridColumnOptionType Add()
        {
            return Add(new GridColumnOptionType());
        }

        public void Insert(int index, GridColumnOptionType obj)
        {
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(GridColumnOptionType obj)
        {
            this.Remove(((object)(obj)));
        }

        public new GridColumnOptionType this[int index]
        {
            get
            {
                return ((GridColumnOptionType)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }

        public event EventHandler<InvalidEntryEventArgs> InvalidEntry = delegate { };

        /// <summary>
        /// Checks every column without stopping early. It returns true if at least one column has a
        /// default value.
        /// </summary>
        public bool DefaultValueSpecified()
        {
            bool hasDefault = false;

            foreach (GridColumnOptionType gridColumn in this)
            {
                hasDefault |= gridColumn.DefaultValueSpecified;
            }

            return hasDefault;
        }

        public void SetDefaultValues(DataGridViewRow dgvr, DataGridView dgv)
        {
            foreach (GridColumnOptionType gridColumn in this)
            {
                gridColumn.SetDefaultValue(dgvr, dgv);
            }
        }

        public void SetGridOptions(DataGridView grid)
        {
            if (!Equals(grid, null))
            {
                //set all columns unfrozen
                foreach (DataGridViewColumn dgvc in grid.Columns)
                {
                    dgvc.Frozen = false;
                }

                try
                {
                    foreach (GridColumnOptionType opt in this)
                    {
                        DataGridViewColumn origCol = grid.Columns[opt.ColumnName.ToString()];

                        // Options naming a column the grid does not have are skipped.
                        if (origCol != null)
                        {
                            grid.Enabled = false;
                            DataGridViewColumn newCol = opt.CreateColumn();
                            // The new column is inserted at the original's index, which pushes the
                            // original one place right. Its options are copied from the original
                            // before the original is removed, so the new column ends up at the
                            // original position.
                            grid.Columns.Insert(origCol.Index, newCol);
                            opt.SetColumnOptions(newCol, origCol);
                            grid.Columns.Remove(origCol);
                            grid.Enabled = true;
                        }
                    }
                }
                catch(Exception e_)
                {
                    e_.ToString();
                    // "throw;" rethrows the same exception and keeps its stack trace.
                    throw;
                }
            }
        }

        public void SetColumnWidths(DataGridView gridView)
        {
            if (!Equals(gridView, null))
            {
                // The width passed on is the grid width minus the row header width minus 20. For
                // example, 800 − 41 − 20 gives 739.
                PercentageWidth.CalcWidths(gridView, this, gridView.Width - gridView.RowHeadersWidth - 20);
            }
        }

        /// <summary>
        /// Returns the first option with this ColumnName, or null.
        /// </summary>
        public GridColumnOptionType GetOptionsFor(ColumnName name)
        {
            foreach (GridColumnOptionType opt in this)
            {
                if (opt.ColumnName.Equals(name))
                {
                    return opt;
                }
            }

            return null;
        }

        public GridColumnOptionType GetOptionsFor(string name)
        {
            foreach (GridColumnOptionType opt in this)
            {
                // Matches ColumnName's string form exactly, with case. Returns null if nothing
                // matches.
                if (opt.ColumnName.ToString().Equals(name))
                {
                    return opt;
                }
            }

            return null;
        }

        public bool CheckValidation(DataGridViewCell cell)
        {
            bool retVal = true;

            // A null cell, or a cell not attached to a grid, counts as valid.
            if (!Equals(cell, null)&& cell.DataGridView != null)
            {
                foreach (GridColumnOptionType opt in this)
                {
                    string compare = cell.DataGridView.Columns[cell.ColumnIndex].Name;
                    // A cell in the "GoodDescriptionCB" column is validated with the
                    // GoodDescription options.
                    if (compare.Equals("GoodDescriptionCB"))
                    {
                        compare = ColumnName.GoodDescription.ToString();
                    }

                    if (opt.ColumnName.ToString().Equals(compare) && cell.Visible)
                    {
                        // The mandatory color is applied first. When the check fails it is
                        // replaced by the invalid color below.
                        FieldColors.SetMandatoryColor(cell.Style);
                        
                        if (!opt.DataValidation.Validate(cell))
                        {
                            InvalidEntry(this, new InvalidEntryEventArgs(opt.ColumnName.ToString()));
                            FieldColors.SetInvalidColor(cell.Style);
                            retVal = false;
                            // Stops at the first failing option, so InvalidEntry is raised at most
                            // once per call.
                            break;
                        }
                    }
                }
            }

            return retVal;
        }
    }
}
