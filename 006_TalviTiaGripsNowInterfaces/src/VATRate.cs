/*
 * Pairs a VAT rate with an integer id; both default to 0, and the two-argument constructor sets
 * them together.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Summary description for VATRate.
    /// </summary>
    [Serializable]
    public class VATRate : IVATRate
    {
        private decimal _vatRate;
        private int _vatEnumId;



        public VATRate()
        {
        }

        public VATRate(decimal vatRate, int vatEnumId)
        {
            this._vatRate = vatRate;
            this._vatEnumId = vatEnumId;
        }

        public decimal VatRate
        {
            get { return _vatRate; }
            set { _vatRate = value; }
        }

        public int VatEnumID
        {
            get { return _vatEnumId; }
            set { _vatEnumId = value; }
        }

        public override string ToString()
        {
            // Uses decimal formatting with the current culture and keeps the scale, so 20.50m
            // prints as 20.50 or 20,50 depending on the culture.
            return _vatRate.ToString();
        }
    }
}
