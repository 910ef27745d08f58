/*
 * One row of a transaction search result, holding cheque number, delimited document identifier,
 * issue date, refund amount, state, transaction ID, and the tourist's name and passport.
 */
using System;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITransactionSearchResultItem
    {
        long ChequeNumber
        {
            get;
            set;
        }

        string DelimitedDocIdentifier
        {
            get;
            set;
        }

        DateTime IssueDate
        {
            get;
            set;
        }

        decimal RefundAmount
        {
            get;
            set;
        }

        /// <summary>
        /// State is a free string, and this contract does not limit it to a set of values.
        /// </summary>
        string State
        {
            get;
            set;
        }

        /// <summary>
        /// TfsTransactionId is a long held apart from ChequeNumber, and each is set on its own.
        /// </summary>
        long TfsTransactionId
        {
            get;
            set;
        }

        string TouristFirstName
        {
            get;
            set;
        }

        string TouristLastName
        {
            get;
            set;
        }

        string TouristPassportNumber
        {
            get;
            set;
        }
    }
}
