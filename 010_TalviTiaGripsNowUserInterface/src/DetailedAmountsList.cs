/*
 * Keeps a list of DetailedAmounts rows that can be pre-sized with blank placeholder rows, which
 * later additions overwrite before the list grows. Add and AddRange put each item in the first row
 * that IsFilled rejects and append only when no row is free, while AddStandard and Fill append
 * directly. AddJapan does the same slot search with its own test of a taken row, and
 * GetFilteredList returns only the rows IsFilled accepts.
 */
using System;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class DetailedAmountsList : List<DetailedAmounts>
    {
        /// <summary>
        /// Number of blank rows AppendToMaxRows appends; zero or a negative value appends none.
        /// </summary>
        private readonly int maxAllowedRows = -1;

        public DetailedAmountsList(int maxAllowedRows)
        {
            this.maxAllowedRows = maxAllowedRows;
            AppendToMaxRows();
        }

        /// <summary>
        /// Rows from the list are appended as they are, with no blank rows added, so maxAllowedRows
        /// here only records the starting count.
        /// </summary>
        public DetailedAmountsList(List<DetailedAmounts> list)
        {
            maxAllowedRows = list.Count;
            Fill(list);
        }

        public DetailedAmountsList(DetailedAmounts[] amounts, int maxAllowedRows)
        {
            this.maxAllowedRows = maxAllowedRows;
            AppendToMaxRows();
            // Null skips the add. Otherwise each item takes the first unfilled row: with
            // maxAllowedRows 3 and two amounts, rows 0 and 1 are replaced if the blanks fail
            // IsFilled, leaving row 2 blank.
            if (!Equals(amounts, null))
            {
                AddRange(amounts);
            }
        }

        #region Standard Method

        public void AppendToMaxRows()
        {
            // The loop keeps going after a failed add and rethrows only the last exception once it
            // ends, so earlier exceptions are lost.
            Exception exception = null;
            for (int i = 0; i < maxAllowedRows; i++)
            {
                try
                {
                    base.Add(new DetailedAmounts());
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            if(!Equals(exception, null))
            {
                throw exception;
            }
        }

        public void Fill(List<DetailedAmounts> list)
        {
            base.AddRange(list);
        }

        public void AddRange(IEnumerable<DetailedAmounts> amounts)
        {
            Exception exception = null;
            IEnumerator<DetailedAmounts> enumerator = amounts.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                try
                {
                    Add(enumerator.Current);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            if (!Equals(exception, null))
            {
                throw exception;
            }
        }

        /// <summary>
        /// Hides List.Add rather than overriding it, so calls made through a
        /// List&lt;DetailedAmounts&gt; reference skip this slot logic. A row that has amounts but
        /// Refundable false also counts as free and gets overwritten.
        /// </summary>
        public void Add(DetailedAmounts amounts)
        {
            bool filled = false;
            for (int i = 0; i < Count; i++)
            {
                if (!IsFilled(this[i]))
                {
                    this[i] = amounts;
                    filled = true;
                    break;
                }
            }
            
            if (!filled)
            {
                base.Add(amounts);
            }
        }

        public void AddStandard(DetailedAmounts amounts)
        {
            base.Add(amounts);
        }

        public new void Remove(DetailedAmounts amounts)
        {
            base.Remove(amounts);
        }

        #endregion

        #region Custom Method

        /// <summary>
        /// Returns the rows that pass IsFilled in list order and leaves the list itself unchanged.
        /// </summary>
        public IDetailedAmounts[] GetFilteredList()
        {
            List<DetailedAmounts> filteredList = FindAll(IsFilled);
            var test = filteredList.ToArray();
            return FindAll(IsFilled).ToArray();
        }

        #endregion

        private bool IsFilled(IDetailedAmounts amount)
        {
            bool filled = true;
            // A row is unfilled when all three amounts are zero, or when it is not refundable
            // whatever its amounts are.
            if ((amount.VATAmount == 0 && amount.NetAmount == 0 && amount.GrossAmount == 0) || !amount.Refundable)
            {
                filled = false;
            }

            return filled;
        }

        /// <summary>
        /// Same replace-or-append logic as Add, but free rows are judged by IsFilledJapan, which
        /// ignores the VAT and gross amounts and the Refundable flag.
        /// </summary>
        public void AddJapan(DetailedAmounts amounts)
        {
            bool filled = false;
            for (int i = 0; i < Count; i++)
            {
                if (!IsFilledJapan(this[i]))
                {
                    this[i] = amounts;
                    filled = true;
                    break;
                }
            }

            if (!filled)
            {
                base.Add(amounts);
            }
        }

        private bool IsFilledJapan(IDetailedAmounts amount)
        {
            bool filled = false;
            // Any description, receipt number or nonzero net amount marks the row as taken, so a
            // row holding only a gross amount still counts as free.
            if (!string.IsNullOrEmpty(amount.GoodDescription) || !string.IsNullOrEmpty(amount.ReceiptNumber) || 
                amount.NetAmount != 0)
            {
                filled = true;
            }

            return filled;
        }

    }
}
