/*
 * Keeps a list of amount rows that starts with a fixed number of blank rows. Adding an entry fills
 * the first blank row before the list grows, and GetFilteredList returns only the rows with a
 * non-zero amount. A row counts as blank when its VAT, net and gross amounts are all zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
	public class AmountsList : List<IAmounts>
	{
		private int maxAllowedRows = -1;

        public AmountsList(int maxAllowedRows)
        {
            this.maxAllowedRows = maxAllowedRows;

            this.AppendToMaxRows();
        }

		public AmountsList(IAmounts[] amounts, int maxAllowedRows)
		{
            this.maxAllowedRows = maxAllowedRows;

            // Blank rows are created first so the given amounts fill them in order: with 3 rows
            // and 2 amounts, rows 0 and 1 are taken and row 2 stays blank.
            this.AppendToMaxRows();

            if (!object.Equals(amounts, null))
            {
                this.AddRange(amounts);
            }
		}

		public void AddRange(IEnumerable<IAmounts> amounts)
		{
			IEnumerator<IAmounts> ls = amounts.GetEnumerator();

			while (ls.MoveNext())
			{
				this.Add(ls.Current);
			}
		}

        public void AppendToMaxRows()
        {
            //create empty rows which are not used for calculation etc.
            for (int i = 0; i < this.maxAllowedRows; i++)
            {
                // base.Add appends directly and skips the slot-filling Add below; a zero or
                // negative row count adds nothing.
                base.Add(new Amounts());
            }
        }

		public new void Add(IAmounts amounts)
		{
            //internal variable to check for empty row
            bool isAdded = false;
            for (int i = 0; i < this.Count; i++)
            {
                // An added entry that is itself all zero still counts as blank, so the next Add
                // overwrites it.
                if ( ! this.IsFilled(this[i]) )
                {
                    this[i] = amounts;
                    isAdded = true;
                    break;
                }
            }

            if (!isAdded)
            {
                base.Add(amounts);
            }
		}

		public new void Remove(IAmounts amounts)
		{
			base.Remove(amounts);
		}

        public IAmounts[] GetFilteredList()
        {
            return this.FindAll(this.IsFilled).ToArray();
        }

        private bool IsFilled(IAmounts amount)
        {
            return amount.VATAmount != 0 || amount.NetAmount != 0 || amount.GrossAmount != 0;
        }

	}
}
