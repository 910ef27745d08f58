/*
 * Serializable three-value enum whose zero default value is Undefined.
 */
using System;

namespace TalviTia.GripsNow.Interfaces
{
    [Serializable]
    public enum WhoDebitsTravellerFeeVATAmount
    {
        Undefined, Merchant, TalviTia
    }
}
