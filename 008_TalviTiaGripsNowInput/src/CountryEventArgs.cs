/*
 * Event arguments carrying a country. Invalid starts true and is recomputed from null-ness
 * whenever Country is set, so an explicit Invalid must be set afterwards.
 */
using System;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Input
{
    public class CountryEventArgs : EventArgs
    {
        private ICountry _country = null;
        private bool _invalid = true;
        
        public ICountry Country
        {
            get { return _country; }
            set { _country = value; _invalid = (null == value); }
        }

        public bool Invalid { get { return _invalid; } set { _invalid = value; } }

    }
}
