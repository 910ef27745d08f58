/*
 * Mutable bundle that passes desk info, CountryFavorits strings, invoice settings, a contingency
 * issuing prefix and a reset flag as one object, and each property reads or writes its own backing
 * field with no checks.
 */
using System;

namespace TalviTia.GripsNow.Interfaces
{
    public class UpdateConfigDynamicArguments
    {
        private Data.IDeskInfo _deskInfo;
        private String[] _countryFavorits;
        private InvoiceConfig _invoiceConfig;
        private String _contingencyIssuingPrefix;
        private Boolean _forceResetForm;

        public Data.IDeskInfo DeskInfo { get { return _deskInfo; } set { _deskInfo = value; } }
        /// <summary>
        /// The array is stored and returned as the same instance, so the caller and holder share
        /// later changes to it.
        /// </summary>
        public String[] CountryFavorits { get { return _countryFavorits; } set { _countryFavorits = value; } }
        public InvoiceConfig InvoiceConfig { get { return _invoiceConfig; } set { _invoiceConfig = value; } }
        public String ContingencyIssuingPrefix { get { return _contingencyIssuingPrefix; } set { _contingencyIssuingPrefix = value; } }
        public Boolean ForceResetForm { get { return _forceResetForm; } set { _forceResetForm = value; } }


    }
}
