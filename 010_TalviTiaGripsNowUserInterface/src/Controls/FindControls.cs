using System;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface.Controls
{
	/// <summary>
	/// This class is used to find the controls in specified locations for both the Southbound forms
	/// </summary>
	class FindControls
	{
        /// <summary>
        /// Given a TableLayoutPanel and a 0 based row and columns, return the first control found at the 
        /// column and row specified
        /// </summary>
        public static Control GetByPosition(TableLayoutPanel tlp, int column, int row)
		{
			return GetByPosition(tlp, new TableLayoutPanelCellPosition(column, row));
		}

        /// <summary>
        /// Given a TableLayoutPanel and a 0 based row and columns, return the first control found at the 
        /// TableLayoutPanelCellPosition specified
        /// </summary>
        public static Control GetByPosition(TableLayoutPanel tlp, TableLayoutPanelCellPosition tlpc)
		{
			// A null panel returns null instead of throwing.
			if (!object.Equals(tlp, null))
				foreach (Control control in tlp.Controls)
					if (tlp.GetCellPosition(control).Equals(tlpc))
						return control;
			// Also reached when no control sits in that cell; when several controls report the
			// same cell, the first one in the Controls order is returned.
			return null;
		}
	}
}
