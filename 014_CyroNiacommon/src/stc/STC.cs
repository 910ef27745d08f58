/*
 * Extends STN with an optional country, area and currency. Each value is range-checked by an
 * internal setter that throws ArgumentException and is read back through a public getter. Null
 * passes every setter and clears the value.
 */
using System;

namespace CyroNia.common.stc
{
    public class STC : STN
    {
        private Nullable<short> _area;
        private Nullable<short> _country;
        private String _currency;

        internal STC(Nullable<DateTime> parseDate) : base(parseDate)
        {
        } // STC constructor

        // BEGIN java setter
        internal virtual void setCountry(Nullable<short> country)
        {
            if (country != null)
            {
                // Country accepts 0 to 999; 1000 throws with the message "country=1000".
                if (country < 0 || country > 999)
                {
                    throw new ArgumentException("country=" + country);
                }
            }
            _country = country;
        }

        internal virtual void setArea(Nullable<short> area)
        {
            if (area != null)
            {
                // Area accepts only 0 or 1.
                if (area < 0 || area > 1)
                {
                    throw new ArgumentException("area=" + area);
                }
            }
            _area = area;
        }

        internal virtual void setCurrency(String currency)
        {
            // Currency must be null or exactly three characters; its content is not checked.
            if (currency != null && currency.Length != 3)
            {
                throw new ArgumentException("currency=" + currency);
            }
            _currency = currency;
        }
        // END java setter

        // BEGIN cs -> java getter
        public virtual Nullable<short> getCountry()
        {
            return _country;
        }

        public virtual Nullable<short> getArea()
        {
            return _area;
        }

        public virtual String getCurrency()
        {
            return _currency;
        }
        // END cs -> java getter
    }
}
