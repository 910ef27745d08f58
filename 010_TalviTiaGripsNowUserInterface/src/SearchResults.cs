using System;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Serialisable collection of searchResults
    /// </summary>
    [Serializable()]
    public class SearchResults : List<SearchResult>
    {

        /// <summary>
        /// Set only through the property, so it is false until a caller sets it. It belongs to the
        /// whole collection, not to any single result.
        /// </summary>
        private bool amendCheque;
        /// <summary>
        /// Construct SearchResults from a TransactionResultItem
        /// </summary>
        /// <param name="tri">TransactionResultItem to wrap the SearchResults around</param>
        public SearchResults(ITransactionResultItem tri)
        {
            //check if the transaction is not null
            if (!Equals(tri, null))
            {
                //check that tri has a cheque
                if (tri.ChequeI != null)
                {
                    //if the transaction has a chque get all the cheques
                    foreach (ICheque cheque in tri.ChequeI)
                    {
                        //add each cheque to the search results
                        this.Add(new SearchResult(cheque));
                    }
                }
            }
        }

        /// <summary>
        /// Construct SearchResults holding a single SearchResult
        /// </summary>
        /// <param name="result">SearchResult to put in the collection</param>
        public SearchResults(SearchResult result)
        {
            //If the search result is not null
            if (!Equals(result, null))
            {
                // A null result leaves the collection empty, so callers never meet a null entry.
                this.Add(result);
            }
        }

        /// <summary>
        /// Construct an empty SearchResults
        /// </summary>
        public SearchResults() { }
        
        /// <summary>
        /// Determines if amend cheque is to be called or not
        /// </summary>
        public bool AmendCheque
        {
            get { return amendCheque; }
            set { amendCheque = value; }
        }
    }

    /// <summary>
    /// Basic searchResult used to display search results to the clients.
    /// Sole purpose, to be a common denominator for results.
    /// </summary>
    [Serializable()]
    public class SearchResult : ITransactionOverview
    {
        /// <summary>
        /// The two constructors each fill only one of these fields. A result built from a
        /// transaction keeps a null cheque, so the guarded members below return their defaults for
        /// it.
        /// </summary>
        private ITransaction transaction;
        /// <summary>
        /// Construct using a IDataAccess Transaction
        /// </summary>
        /// <param name="transaction">Data Access Transaction</param>
        public SearchResult(ITransaction transaction)
        {
            //if the transaction is not null
            if (!Equals(transaction, null))
            {
                // A null argument leaves the field null, the same state as the parameterless
                // constructor.
                this.transaction = transaction;
            }
        }

        private ICheque cheques;
        /// <summary>
        /// Construct using a IDataAccess Cheque
        /// </summary>
        /// <param name="cheques">Data Access Cheque</param>
        public SearchResult(ICheque cheques)
        {
            //if the cheque is not null
            if (!Equals(cheques, null))
            {
                // A null cheque leaves the field null. The guarded members then return empty
                // strings, zero or DateTime.MinValue.
                this.cheques = cheques;
            }
        }

        /// <summary>
        /// Construct an empty SearchResult
        /// </summary>
        public SearchResult() { }

        /// <summary>
        /// The IDataAccess Transaction object
        /// </summary>
        public ITransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        /// <summary>
        /// The DAL Cheque object.
        /// </summary>
        public ICheque Cheques
        {
            get { return cheques; }
            set { cheques = value; }
        }

        #region ITransactionOverview Members

        /// <summary>
        /// SearchResult's Custom parameters.
        /// </summary>
        public ExtInfo[] CustomParameters
        {
            get
            {
                // Null is returned both when there is no cheque and when the cheque has no custom
                // parameters.
                if (!Equals(cheques, null))
                {
                    if (!Equals(cheques.CustomParameters, null))
                    {
                        return cheques.CustomParameters;
                    }
                }
                return null;
            }
            // Unlike the getter, the setter needs a cheque to be present.
            set { cheques.CustomParameters = value; }
        }

        /// <summary>
        /// The formatted delimited document identifier.
        /// </summary>
        public string DocIdentifierDelimitedCode
        {
            get
            {
                if (!Equals(cheques, null) && !String.IsNullOrEmpty(cheques.DocIdentifierDelimitedCode))
                {
                    return cheques.DocIdentifierDelimitedCode;
                }
                return string.Empty;
            }
            set { cheques.DocIdentifierDelimitedCode = value; }
        }

        /// <summary>
        /// The numeric document identifier.
        /// </summary>
        public string DocIdentifierNumericCode
        {
            get
            {
                if (!Equals(cheques, null) && !String.IsNullOrEmpty(cheques.DocIdentifierNumericCode))
                {
                    return cheques.DocIdentifierNumericCode;
                }
                return string.Empty;
            }
            set { cheques.DocIdentifierNumericCode = value; }
        }

        /// <summary>
        /// The issue date of the cheque.
        /// </summary>
        public DateTime Issue_Date
        {
            get
            {
                if (!Equals(cheques, null) && !cheques.IssueDate.Equals(DateTime.MinValue))
                {
                    return cheques.IssueDate;
                }
                return DateTime.MinValue;
            }
            set { cheques.IssueDate = value; }
        }

        /// <summary>
        /// The refund object, consisting of TotalGrossAmount and TotalRefundAmount
        /// </summary>
        public IRefundDetails RefundI
        {
            get
            {
                if (!Equals(cheques, null) && !Equals(cheques.RefundI, null))
                {
                    return cheques.RefundI;
                }
                return null;
            }
            set { cheques.RefundI = value; }
        }

        /// <summary>
        /// The shop information.
        /// </summary>
        public IShopData ShopI
        {
            get
            {
                if (!Equals(cheques, null) && !Equals(cheques.ShopI, null))
                {
                    return cheques.ShopI;
                }
                return null;
            }
            set { cheques.ShopI = value; }
        }

        /// <summary>
        /// The tourist information.
        /// </summary>
        public ITouristDetails TouristI
        {
            get
            {
                if (!Equals(cheques, null) && !Equals(cheques.TouristI, null))
                {
                    return cheques.TouristI;
                }
                return null;
            }
            set { cheques.TouristI = value; }
        }

        /// <summary>
        /// The transaction identifier.
        /// </summary>
        public long Transaction_ID
        {
            get
            {
                // Any non-positive ID is reported as 0, for example -5 gives 0. TransactionID
                // further down passes the stored value through unchanged.
                if (!Equals(cheques, null) && cheques.TransactionID > 0)
                {
                    return cheques.TransactionID;
                }
                return 0;
            }
            set { cheques.TransactionID = value; }
        }

        /// <summary>
        /// The Tourist's payment information.
        /// </summary>
        public PaymentInformation PaymentInfo
        {
            get
            {
                // Null means there is no cheque or it carries no payment information.
                if (!Equals(cheques, null) && !Equals(cheques.PaymentInfo, null))
                {
                    return cheques.PaymentInfo;
                }
                return null;
            }
            set { cheques.PaymentInfo = value; }
        }

        /// <summary>
        /// Any message to the tourist.
        /// </summary>
        public string FreeText
        {
            get
            {
                // A null or empty value is returned as string.Empty, so display code never
                // receives null here.
                if (!Equals(cheques, null) && !String.IsNullOrEmpty(cheques.FreeText))
                {
                    return cheques.FreeText;
                }
                return string.Empty;
            }
            set { cheques.FreeText = value; }
        }

        /// <summary>
        /// The tour's guide number.
        /// </summary>
        public string TourGuideNumber
        {
            get
            {
                if (!Equals(cheques, null) && !String.IsNullOrEmpty(cheques.TourGuideNumber))
                {
                    return cheques.TourGuideNumber;
                }
                return string.Empty;
            }
            set { cheques.TourGuideNumber = value; }
        }

        /// <summary>
        /// The Shop's reference number.
        /// </summary>
        public string ShopInvoiceNumber
        {
            get
            {
                if (!Equals(cheques, null) && !String.IsNullOrEmpty(cheques.ShopInvoiceNumber))
                {
                    return cheques.ShopInvoiceNumber;
                }
                return string.Empty;
            }
            set { cheques.ShopInvoiceNumber = value; }
        }

        /// <summary>
        /// The detailed amount information (for itemised receipts).
        /// </summary>
        public DetailedAmounts[] Amounts
        {
            get
            {
                if (!Equals(cheques, null) && !Equals(cheques.Amounts))
                {
                    return cheques.Amounts;
                }
                return null;
            }
            set { cheques.Amounts = value; }
        }

        /// <summary>
        /// The Tourists email address.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                // This returns the tourist's stored address as is, which may be null. An empty
                // string comes back only when the cheque or tourist is missing.
                if (!Equals(cheques, null))
                {
                    if (!Equals(cheques.TouristI, null))
                    {
                        return cheques.TouristI.EmailAddress;
                    }
                }
                return string.Empty;
            }
            // The setter needs both a cheque and tourist details to be present.
            set { cheques.TouristI.EmailAddress = value; }
        }

        /// <summary>
		/// Return the Shop Code as a string. If the ShopCode cannot be extracted then an empty string is returned.
		/// </summary>
		/// <returns>Shop code or empty string</returns>
		public string GetShopCode()
		{
			// Each missing level gives an empty string, so this method never returns null.
			if (cheques == null)
				return "";

			if (cheques.ShopI == null)
				return "";

			if (string.IsNullOrEmpty(cheques.ShopI.ShopCode))
				return "";

			return cheques.ShopI.ShopCode;			
		}

        /// <summary>
        /// Set/Return the Delimited Document Identifier
        /// </summary>
        public string DelimitedDocIdentifier
        {
            get
            {
                // This reads the field of the same name directly and passes a null through. It
                // returns string.Empty only when there is no cheque.
                if (!Equals(cheques, null))
                {
                    return cheques.DocIdentifierDelimitedCode;
                }
                return string.Empty;
            }
            set
            {
                // A value set while there is no cheque is silently dropped.
                if (!Equals(cheques, null))
                {
                    cheques.DocIdentifierDelimitedCode = value;
                }
            }
        }
        
        /// <summary>
        /// Set/Return the Numeric Document Identifier
        /// </summary>
        public string NumericDocIdentifier
        {
            get
            {
                if (!Equals(cheques, null))
                {
                    return cheques.DocIdentifierNumericCode;
                }
                return string.Empty;
            }
            set
            {
                if (!Equals(cheques, null))
                {
                    cheques.DocIdentifierNumericCode = value;
                }
            }
        }

        /// <summary>
        /// Set/Return the Total Gross Amount
        /// </summary>
        public decimal TotalGrossAmount
        {
            get
            {
                // A missing cheque or missing refund details reads as 0. That looks the same as a
                // real zero amount.
                if (!Equals(cheques, null))
                    if (!Equals(cheques.RefundI, null))
                        return cheques.RefundI.TotalGrossAmount;
                return 0;
            }
            set
            {
                // Assignment is ignored unless both the cheque and its refund details exist. It
                // never creates refund details.
                if (!Equals(cheques, null))
                    if (!Equals(cheques.RefundI, null))
                        cheques.RefundI.TotalGrossAmount = value;
            }
        }

        /// <summary>
        /// Set/Return the Tourist's Country Code
        /// </summary>
        public int TouristCountryCode
        {
            get
            {
                // 0 is returned when there is no cheque or no tourist, so 0 cannot tell "unknown"
                // apart from a stored zero code.
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        return cheques.TouristI.CountryCode;
                return 0;
            }
            set
            {
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        cheques.TouristI.CountryCode = value;
            }
        }
         
        /// <summary>
        /// Set/Return the Tourist's First Name
        /// </summary>
        public string TouristFirstName
        {
            get
            {
                // The value is passed through as stored and may be null. string.Empty is returned
                // only when the cheque or tourist is missing.
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        return cheques.TouristI.FirstName;
                return string.Empty;
            }
            set
            {
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        cheques.TouristI.FirstName = value;
            }
        }

        /// <summary>
        /// Set/Return the Tourist's Last Name
        /// </summary>
        public string TouristLastName
        {
            get
            {
                if (!Equals(cheques, null))
                {
                    if (!Equals(cheques.TouristI, null))
                        return cheques.TouristI.LastName;
                }
                return string.Empty;
                
            }
            set
            {
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        cheques.TouristI.LastName = value;
            }
        }

        /// <summary>
        /// Set/Return the Transaction ID
        /// </summary>
        public long TransactionID
        {
            get
            {
                // Unlike Transaction_ID, negative values are returned as stored. 0 is returned
                // only for a missing cheque.
                if (!Equals(cheques, null))
                {
                    return cheques.TransactionID;
                }
                return 0;
            }
            set
            {
                if (!Equals(cheques, null))
                {
                    cheques.TransactionID = value;
                }
            }
        }
        
        /// <summary>
        /// Set/Return the Tourist's Passport Number.
        /// </summary>
        public string PassportNumber
        {
            get
            {
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        return cheques.TouristI.PassportNumber;
                return string.Empty;
            }
            set
            {
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        cheques.TouristI.PassportNumber = value;
            }
        }

        /// <summary>
        /// Set/Return the cheque status 
        /// </summary>
        public string Status
        {
            get
            {
                // The cheque's status may itself be null. Only a missing cheque maps to
                // string.Empty.
                if (!Equals(cheques, null))
                    return cheques.Status;
                return string.Empty;
            }
            set
            {
                if (!Equals(cheques, null))
                    cheques.Status = value;
            }
        }

        /// <summary>
        /// Set/Return the Issue Date
        /// </summary>
        public DateTime IssueDate
        {
            get
            {
                // DateTime.MinValue stands for "no cheque". A cheque whose date was never set
                // reads the same way.
                if (!Equals(cheques, null))
                    return cheques.IssueDate;
                return DateTime.MinValue;
            }
            set
            {
                if (!Equals(cheques, null))
                    cheques.IssueDate = value;
            }
        }

        /// <summary>
        /// Set/Return the Total Refund Amount
        /// </summary>
        public decimal TotalRefundAmount
        {
            get
            {
                // As with the gross amount, 0 comes back when refund details are missing, and
                // assignment is dropped in that case.
                if (!Equals(cheques, null))
                    if (!Equals(cheques.RefundI, null))
                        return cheques.RefundI.TotalRefundAmount;
                return 0;
            }
            set
            {
                if (!Equals(cheques, null))
                    if (!Equals(cheques.RefundI, null))
                        cheques.RefundI.TotalRefundAmount = value;
            }
        }


        /// <summary>
        /// Type of transaction - e.g. R (refund), A (ammending transaction), X (cancel), C (Claim) etc...
        /// </summary>
        public string TransactionType
        {
            get
            {
                if (!Equals(cheques, null))
                {
                    return cheques.TransactionType;
                }
                return string.Empty;
            }
            set
            {
                // This setter has no guard, so it needs a cheque to be present.
                cheques.TransactionType = value;
            }
        }

        /// <summary>
        /// Set/Return the Tourist's Street
        /// </summary>
        public string Street
        {
            get
            {
                // The street is passed through as stored. string.Empty is returned only when the
                // cheque or tourist is missing.
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        return cheques.TouristI.Street;
                return string.Empty;
            }
            set
            {
                if (!Equals(cheques, null))
                    if (!Equals(cheques.TouristI, null))
                        cheques.TouristI.Street = value;
            }
        }
        #endregion 
    }
}
