/*
 * Holds store, desk, date and running-number values. Internal setters range-check each value and
 * throw ArgumentException, and public getters and properties read them back. A date carries only
 * the last digit of its year, so the parse date given to the constructor decides which decade the
 * date falls in. Year, Month and Day stay 0 until setDate succeeds.
 */
using System;

namespace CyroNia.common.stc
{
    public class STN
    {
        private readonly Nullable<DateTime> _parseDate;
        private bool _bFirstDay;
        private bool _bVatOff;
        private sbyte _day;
        private sbyte _desk;

        private sbyte _month;
        private int _number;
        private int _store;
        private short _year;

        internal STN(Nullable<DateTime> parseDate)
        {
            if (parseDate == null)
            {
                // Without a parse date, the current local time anchors year resolution in setDate.
                parseDate = DateTime.Now;
            }
            _parseDate = parseDate;
        }

        // BEGIN java 9er-containers
        public virtual int Year
        {
            get
            {
                return _year;
            }
        }
        public virtual int Month
        {
            get
            {
                return _month;
            }
        }
        public virtual int Day
        {
            get
            {
                return _day;
            }
        }
        public virtual bool VatOff
        {
            get
            {
                return _bVatOff;
            }
        }
        public virtual bool FirstDay
        {
            get
            {
                return _bFirstDay;
            }
        }

        // BEGIN java setter
        internal virtual void setStore(int store)
        {
            if (store < 0 || store > 999999)
            {
                throw new ArgumentException("store=" + store);
            }
            _store = store;
        }

        internal virtual void setDesk(int desk)
        {
            if (desk < 0 || desk > 99)
            {
                throw new ArgumentException("desk=" + desk);
            }
            // Bit-setzen: desk >= 50 -> Vat-off-Kennzeichen
            if (desk >= 50)
            {
                _bVatOff = true;
                desk -= 50;
            }
            else
            {
                _bVatOff = false;
            }
            _desk = (sbyte)desk;
        }

        internal virtual void setDate(int julianDate)
        {
            // ACHTUNG: gültiges Datum kann nicht cs=0 sein!
            if (julianDate < 2 || julianDate > 9999)
            {
                throw new ArgumentException("julianDate=" + julianDate);
            }

            // The value packs the year's last digit in the thousands, and twice the day of year
            // plus a first-day bit below that. For example, 4121 is digit 4, day 60, with the
            // first-day bit set.
            int year = julianDate / 1000;
            int dayOfYear = (julianDate % 1000) / 2;

            // the year the julianDate is related to
            int iYear;
            // Picks the latest year ending in that digit whose date is not after the parse date.
            // With parse date 1 March 2024 (day 61), 4120 gives 2024, 4200 (day 100) gives 2014,
            // 2050 gives 2022 and 7050 gives 2017.
            if (year == (unchecked(_parseDate.Value.Year % 10)) && dayOfYear <= unchecked(_parseDate.Value.DayOfYear))
            {
                iYear = unchecked(_parseDate.Value.Year);
            }
            else if (year < unchecked(_parseDate.Value.Year % 10))
            {
                iYear = unchecked((_parseDate.Value.Year - (_parseDate.Value.Year % 10)) + year);
            }
            else
            {
                iYear = unchecked((_parseDate.Value.Year - 10 - (_parseDate.Value.Year % 10)) + year);
            }

            DateTime dt = new DateTime(iYear, 1, 1);
            // Day 0, or a day past the year's end, moves dt into another year and is rejected
            // below; 4800 (day 400) throws as too big.
            dt = dt.AddDays(dayOfYear - 1);

            _year = (short)dt.Year;
            _month = (sbyte)dt.Month;
            _day = (sbyte)dt.Day;

            // check date, adjust date as before
            if (dt.Year != iYear)
            {
                throw new ArgumentException("julianDate too big for year " + iYear + ": " + julianDate);
            }

            // first day
            _bFirstDay = (julianDate % 2) != 0;
        }

        internal virtual void setNumber(int number)
        {
            if (number < 0 || number > 99999)
            {
                throw new ArgumentException("running number=" + number);
            }
            _number = number;
        }
        // END java setter
        // END java 9er-containers

        // BEGIN cs -> java getter
        public virtual int getStore()
        {
            return _store;
        }

        public virtual int getDesk()
        {
            return _desk;
        }

        public virtual int getNumber()
        {
            return _number;
        }
        // END cs -> java getter
    }
}
