/*
 * Scales the visible columns of a DataGridView so their widths keep the proportions configured in
 * a GridColumnOptionTypeCollection and add up to about maxOverallWidth. A first pass sums the
 * configured widths. A second pass multiplies each width by maxOverallWidth divided by that sum.
 * Columns with no options, or with a non-positive width, count as 20. The GoodDescriptionCB column
 * borrows the options of GoodDescription.
 */
using System;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    class PercentageWidth
    {
        public static void CalcWidths(DataGridView gridView, GridColumnOptionTypeCollection columns, int maxOverallWidth)
        {
            double overallWidth = 0;

            foreach (DataGridViewColumn column in gridView.Columns)
            {

                if (column.Visible)
                {
                    GridColumnOptionType colOpt = columns.GetOptionsFor(column.Name);
                    
                    if (column.Name.Equals("GoodDescriptionCB"))
                    {
                        colOpt = columns.GetOptionsFor("GoodDescription");
                    }

                    if (!object.Equals(colOpt, null))
                    {
                        // A non-positive configured width adds 20, matching the sizing pass below,
                        // which always treats such columns as 20 wide.
                        if (colOpt.ColumnWidth <= 0)
                        {
                            overallWidth += 20;
                        }
                        else
                            overallWidth += colOpt.ColumnWidth;
                    }
                    else
                        overallWidth += 20;
                }
            }

            // Example: configured widths 100 and 300 with maxOverallWidth 800 give a factor of 2,
            // so the columns become 200 and 600. Each column is rounded on its own, which can
            // leave the total a pixel or so off.
            double factor = maxOverallWidth / overallWidth;
            foreach (DataGridViewColumn column in gridView.Columns)
            {
                if (column.Visible)
                {
                    GridColumnOptionType colOpt = columns.GetOptionsFor(column.Name);

                    if (column.Name.Equals("GoodDescriptionCB"))
                    {
                        colOpt = columns.GetOptionsFor("GoodDescription");
                    }

                    if (!object.Equals(colOpt, null))
                    {
                        if (colOpt.ColumnWidth <= 0)
                            column.Width = Convert.ToInt32(20 * factor);
                        else
                            column.Width = Convert.ToInt32(colOpt.ColumnWidth * factor);
                    }
                    else
                        column.Width = Convert.ToInt32(20 * factor);
                }
            }
        }
    }
}
