/*
 * Outcome of a void: a result code and message, a success flag, the gross and refund totals, the
 * void and issue dates, and the transaction's identifiers.
 */
using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface IVoidResult
    {
        int ResultCode
        {
            get;
            set;
        }

        string ResultMessage
        {
            get;
            set;
        }

        /// <summary>
        /// VoidSuccessful is a separate flag, and this contract does not tie it to any ResultCode
        /// value.
        /// </summary>
        bool VoidSuccessful
        {
            get;
            set;
        }

        decimal TotalRefundAmount
        {
            get;
            set;
        }

        decimal TotalGrossAmount
        {
            get;
            set;
        }

        DateTime VoidDate
        {
            get;
            set;
        }

        DateTime IssueDate
        {
            get;
            set;
        }

        long TransactionID
        {
            get;
            set;
        }

        string NumericDocIdentifier
        {
            get;
            set;
        }
    }
}
