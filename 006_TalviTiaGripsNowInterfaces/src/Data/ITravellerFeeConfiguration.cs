/*
 * Settings for a traveller fee: base and type as strings, a value, minimum and maximum bounds,
 * rounding type and precision, VAT treatment and VAT rate, and whether the fee may be changed.
 */
using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITravellerFeeConfiguration
    {
        /// <inheritdoc />
        string Base
        {
            get;
            set;
        }

        /// <inheritdoc />
        bool IsChangeable
        {
            get;
            set;
        }

        /// <inheritdoc />
        decimal MaximumFee
        {
            get;
            set;
        }

        /// <inheritdoc />
        decimal MinimumFee
        {
            get;
            set;
        }

        /// <inheritdoc />
        int RoundingPrecision
        {
            // RoundingPrecision is an int and RoundingType a string, and this contract does not
            // restrict either to a range or a fixed set of values.
            get;
            set;
        }

        /// <inheritdoc />
        string RoundingType
        {
            get;
            set;
        }

        /// <inheritdoc />
        string Type
        {
            get;
            set;
        }

        /// <inheritdoc />
        decimal Value
        {
            get;
            set;
        }

        /// <inheritdoc />
        string VatOnTravellerFeeType
        {
            get;
            set;
        }

        /// <inheritdoc />
        decimal VatRate
        {
            get;
            set;
        }
    }
}
