/*
 * Turns POS cheque, totals, tred-table and transaction calls into GRIPSMX 1.3.03 messages sent
 * over a socket, then maps the replies back into interface objects. Most calls follow one path. A
 * Build helper creates a GRIPSMXRequestType, GetRequestString serializes it into
 * connectSocket.RequestString, and SendMessage sends it under the name held in the shared
 * currentMethod member. ParseResponse then turns the reply text into a GRIPSMXResponseType, and
 * its Message.Item is type-checked before mapping. GetTransaction instead builds an XmlDocument
 * header from the sender and coordinator credentials and reads its reply through
 * GetResponseObject. Where a response is parsed, a missing or unexpected item yields null, and
 * every caught exception is rethrown unchanged.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace TalviTia.GripsNow.SocketClient
{
    /// <summary>
    /// Class which implements IGripsNow v1.3.03
    /// </summary>
    public partial class SClient1303 : TalviTia.GripsNow.Interfaces.IGripsNow
    {
        #region IGripsNow Function Implementations (1.3.03)

        /// <summary>
        /// Calculates total refund amounts and returns information about a potential refund.
        /// </summary>
        /// <param name="request"><c>IChequeRequest</c> containing cheque information sent by the POS.</param>
        /// <returns><c>ICheque</c> response object containing the calculated refund details.</returns>
        public TalviTia.GripsNow.Interfaces.Data.ICheque GetTotals(TalviTia.GripsNow.Interfaces.Data.IChequeRequest request)
        {
            // Each public method here sets currentMethod on entry, so SendMessage below is
            // labelled with this operation's name rather than the previous call's.
            currentMethod = "GetTotals";
            GMX.V1303.GRIPSMXRequestType grxRequest = this.BuildGetTotalsRequest(request);

            // The request is built first and its header operation is then set to CalculateRefund,
            // overwriting whatever operation the builder put there; the reply is expected to carry
            // a GetTotalsResponseType.
            grxRequest.Header.Operation = GMX.V1303.OperationType.CalculateRefund;

            try
            {
                String output = string.Empty;

                    // GetRequestString serializes the request and the text is stored on
                    // connectSocket; SendMessage then sends that stored text, so these two lines
                    // must stay in this order.
                    connectSocket.RequestString = GetRequestString(grxRequest);
                    output = connectSocket.SendMessage(currentMethod);
                

                // The response, its Message and its Item are each checked for null before use; a
                // gap at any level falls through to the null return at the end of the try.
                TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXResponseType tmpRet = ParseResponse(output);

                if (tmpRet != null && tmpRet.Message != null && tmpRet.Message.Item != null)
                {
                    // Message.Item can hold several message types; only a GetTotalsResponseType is
                    // mapped here, and any other type also ends in return null.
                    if (tmpRet.Message.Item is GMX.V1303.GetTotalsResponseType)
                    {
                        GMX.V1303.GetTotalsResponseType getTotalsResponse = tmpRet.Message.Item as GMX.V1303.GetTotalsResponseType;

                        TalviTia.GripsNow.Interfaces.Data.ICheque returnCheque = new TalviTia.GripsNow.Interfaces.Cheque();

                        #region Total Amounts
                        // Totals come from the server's reply; when TotalAmounts is absent,
                        // RefundI stays unset on the returned cheque rather than holding zeros.
                        if (!object.Equals(getTotalsResponse.TotalAmounts, null))
                        {
                            returnCheque.RefundI = new TalviTia.GripsNow.Interfaces.RefundDetails();
                            returnCheque.RefundI.TotalGrossAmount = getTotalsResponse.TotalAmounts.GrossAmount;
                            returnCheque.RefundI.TotalRefundAmount = getTotalsResponse.TotalAmounts.RefundAmount;
                            returnCheque.RefundI.AdminCharge = getTotalsResponse.TotalAmounts.AdminCharge;
                            returnCheque.RefundI.TotalFeeAmount = getTotalsResponse.TotalAmounts.ServiceFee;
                            returnCheque.RefundI.TotalVATAmount = getTotalsResponse.TotalAmounts.VATAmount;
                            //New fields
                            returnCheque.RefundI.TotalETAmount = getTotalsResponse.TotalAmounts.ETAmount;
                            returnCheque.RefundI.TotalICTAmount = getTotalsResponse.TotalAmounts.ICTAmount;
                            returnCheque.RefundI.TotalTaxAmount = getTotalsResponse.TotalAmounts.TaxAmount;

                            // AmountsPerVATRateList and its array are optional. When either is
                            // absent, RefundPerVATI stays unset.
                            if (getTotalsResponse.TotalAmounts.AmountsPerVATRateList != null
                                && getTotalsResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate != null)
                            {
                                // One RefundPerVATRate per server entry, in the same order; for
                                // example, two entries for rates 10 and 24 give a two-element
                                // array whose index 0 holds the first rate's gross, net, refund
                                // and VAT amounts.
                                returnCheque.RefundI.RefundPerVATI = new TalviTia.GripsNow.Interfaces.RefundPerVATRate[getTotalsResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length];
                                for (int i = 0; i < returnCheque.RefundI.RefundPerVATI.Length; i++)
                                {
                                    returnCheque.RefundI.RefundPerVATI[i] = new TalviTia.GripsNow.Interfaces.RefundPerVATRate();
                                    returnCheque.RefundI.RefundPerVATI[i].GrossAmount = getTotalsResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].GrossAmount;
                                    returnCheque.RefundI.RefundPerVATI[i].NetAmount = getTotalsResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].NetAmount;
                                    returnCheque.RefundI.RefundPerVATI[i].RefundAmount = getTotalsResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].RefundAmount;
                                    returnCheque.RefundI.RefundPerVATI[i].VATAmount = getTotalsResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATAmount;
                                    returnCheque.RefundI.RefundPerVATI[i].VatRate = getTotalsResponse.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATRate;
                                }
                            }
                        }
                        #endregion

                        // From here on the cheque is filled from the request, not the reply, so
                        // the server's totals are combined with the caller's own shop, tourist,
                        // parameter and amount data. ShopInfoI is read without a check; a null
                        // value raises NullReferenceException, which the catch rethrows.
                        returnCheque.FreeText = request.FreeText;
                        returnCheque.IssueDate = request.PurchaseDate;
                        returnCheque.ShopI = new TalviTia.GripsNow.Interfaces.ShopData();
                        returnCheque.ShopI.DeskID = request.ShopInfoI.DeskID;
                        returnCheque.ShopI.ShopID = request.ShopInfoI.ShopID;
                        returnCheque.ShopI.ShopCountryCode = request.ShopInfoI.ShopCountryCode;
                        returnCheque.ShopInvoiceNumber = request.ShopInvoiceNumber;
                        returnCheque.TourGuideNumber = request.TourGuideNumber;

                        #region Tourist Details
                        TalviTia.GripsNow.Interfaces.TouristDetails tourist = new TalviTia.GripsNow.Interfaces.TouristDetails();

                        // A TouristDetails object is always created, but it is attached to the
                        // cheque only when the request carries TouristInfoI; otherwise TouristI
                        // stays unset.
                        if (!object.Equals(request.TouristInfoI, null))
                        {// No mapping for TravellerInformation; it is not needed.
                            tourist.Address = request.TouristInfoI.Address;
                            tourist.ArrivalDate = request.TouristInfoI.ArrivalDate;
                            tourist.City = request.TouristInfoI.City;
                            tourist.CountryCode = request.TouristInfoI.CountryCode;
                            tourist.CountryName = request.TouristInfoI.CountryName;
                            tourist.DateOfBirth = request.TouristInfoI.DateOfBirth;
                            tourist.DepartureDate = request.TouristInfoI.DepartureDate;
                            tourist.EmailAddress = request.TouristInfoI.EmailAddress;
                            tourist.FinalDestinationCountryCode = request.TouristInfoI.FinalDestinationCountryCode;
                            tourist.FinalDestinationCountryName = request.TouristInfoI.FinalDestinationCountryName;
                            tourist.FirstName = request.TouristInfoI.FirstName;
                            tourist.LastName = request.TouristInfoI.LastName;
                            tourist.PassportIssuedBy = request.TouristInfoI.PassportIssuedBy;
                            tourist.PassportNumber = request.TouristInfoI.PassportNumber;
                            tourist.PassportNumISOCode = request.TouristInfoI.PassportNumISOCode;
                            tourist.PortOfEntry = request.TouristInfoI.PortOfEntry;
                            tourist.StatusOfResidence = request.TouristInfoI.StatusOfResidence;
                            tourist.Street = request.TouristInfoI.Street;
                            tourist.Zip = request.TouristInfoI.Zip;
                            // No mapping for regfileid.
                            if (!object.Equals(request.TouristInfoI.TokenI, null))
                            {
                                // The token is copied field by field into a new TravellerToken,
                                // and only when the request has one; without it TokenI stays
                                // unset.
                                tourist.TokenI = new TalviTia.GripsNow.Interfaces.TravellerToken();
                                tourist.TokenI.TokenDisplayValue = request.TouristInfoI.TokenI.TokenDisplayValue;
                                tourist.TokenI.TokenLookupValue = request.TouristInfoI.TokenI.TokenLookupValue;
                                tourist.TokenI.TokenMaskedValue = request.TouristInfoI.TokenI.TokenMaskedValue;
                                tourist.TokenI.TokenType = request.TouristInfoI.TokenI.TokenType;
                            }
                            returnCheque.TouristI = tourist;
                        }
                        #endregion

                        #region CustomParameterList
                        GMX.V1303.CustomParameterListType grxCustomParameters = new GMX.V1303.CustomParameterListType();
                        // Each request key/value pair becomes one ExtInfo at the same index. A
                        // null list leaves CustomParameters unset, while an empty list gives an
                        // empty array.
                        if (request.CustomParameterList != null)
                        {
                            grxCustomParameters.cp = new GMX.V1303.CustomParameterListTypeCP[request.CustomParameterList.Count];
                            returnCheque.CustomParameters = new TalviTia.GripsNow.Interfaces.ExtInfo[request.CustomParameterList.Count];

                            for (int i = 0; i < request.CustomParameterList.Count; i++)
                            {
                                returnCheque.CustomParameters[i] = new TalviTia.GripsNow.Interfaces.ExtInfo();
                                returnCheque.CustomParameters[i].Key = request.CustomParameterList[i].Key;
                                returnCheque.CustomParameters[i].Value = request.CustomParameterList[i].Value; 
                            }
                        }
                        #endregion

                        #region Detailed amounts
                        List<TalviTia.GripsNow.Interfaces.DetailedAmounts> DetailedAmountItems = new List<TalviTia.GripsNow.Interfaces.DetailedAmounts>();
                        // ChequeDetailsI and its AmountsI array are read without checks and must
                        // be non-null, or the loop throws. The resulting lines describe what the
                        // caller sent, not amounts recalculated by the server.
                        for (int i = 0; i < request.ChequeDetailsI.AmountsI.Length; i++)
                        {
                            // Receipt date, number, rate and amounts all come from element i, so
                            // each line reports its own receipt.
                            TalviTia.GripsNow.Interfaces.DetailedAmounts DetailedAmountItem = new TalviTia.GripsNow.Interfaces.DetailedAmounts()
                            {
                                ReceiptDate = request.ChequeDetailsI.AmountsI[i].ReceiptDate,
                                ReceiptNumber = request.ChequeDetailsI.AmountsI[i].ReceiptNumber,
                                VATRate = request.ChequeDetailsI.AmountsI[i].VATRate,
                                GrossAmount = request.ChequeDetailsI.AmountsI[i].GrossAmount,
                                VATAmount = request.ChequeDetailsI.AmountsI[i].VATAmount,
                                NetAmount = request.ChequeDetailsI.AmountsI[i].NetAmount,
                                Quantity = request.ChequeDetailsI.AmountsI[i].Quantity
                            };
                            DetailedAmountItems.Add(DetailedAmountItem);
                        }
                        // ToArray returns an empty array, not null, when AmountsI has no elements.
                        returnCheque.Amounts = DetailedAmountItems.ToArray();
                        #endregion

                        return returnCheque;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace intact, so
                // callers see the same type they would without this handler.
                ex.ToString();
                throw;
            }

        }

        /// <summary>
        /// Fetches a transaction from the central back office system.
        /// </summary>
        /// <param name="transactionID">ID of the transaction to fetch.</param>
        /// <returns><c>ITFSTransaction</c> object containing the transaction returned by the back office system.</returns>
        public Interfaces.Data.ITFSTransaction GetTransaction(long transactionID)
        {
            currentMethod = "GetTransaction";
            try
            {
                // Reflection supplies the running method's name, and that name labels the
                // SendMessage call below.
                currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;

                // Only the ID is filled in before the transaction object is passed, together with
                // the header document, to LoadCoordinatorObjects.
                TalviTia.GripsNow.Interfaces.TFSTransaction transaction = new Interfaces.TFSTransaction();
                transaction.TFSTransactionID = transactionID;

                // Unlike the GRIPSMX calls, this request starts from an XmlDocument header built
                // from the sender ID, the coordinator username and password, and the method name;
                // RequestString is not assigned in this method.
                XmlDocument xDoc = connectSocket.SetXmlHeader(senderID, coordinatorUsername, coordinatorPassword, currentMethod, false);
                
                    connectSocket.LoadCoordinatorObjects(transaction, xDoc);
                    String output = connectSocket.SendMessage(currentMethod);
                    
                // GetResponseObject is given the concrete TFSTransaction type to read the reply
                // as. A null result passes through the cast as null, while an object of another
                // type throws InvalidCastException from the cast.
                Object returnObject = GetResponseObject(output, typeof(TalviTia.GripsNow.Interfaces.TFSTransaction));

                return (TalviTia.GripsNow.Interfaces.Data.ITFSTransaction)returnObject;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Fetches a 'condensed tred table' - a list of ranges of DOCIDs valid for the country code supplied.
        /// </summary>
        /// <param name="isoCountryCode">ISO Country code for which to fetch the TredList.</param>
        /// <returns><c>ICondensedTredTable</c> containing version of the TRED table and a ranges list.</returns>
        public Interfaces.Data.ICondensedTredTable GetCondensedTred(int isoCountryCode)
        {
            currentMethod = "GetCondensedTred";

            // The request is built before the try, so an exception from BuildCondensedTredRequest
            // reaches the caller without passing through the catch.
            GMX.V1303.GRIPSMXRequestType grxRequest = this.BuildCondensedTredRequest(isoCountryCode);

            try
            {
                currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;

                TalviTia.GripsNow.SocketClient.Domain.TredRequest request = new TalviTia.GripsNow.SocketClient.Domain.TredRequest();
                request.ShopCountryIsoCode = isoCountryCode;

                connectSocket.RequestString = GetRequestString(grxRequest);
                String output = connectSocket.SendMessage(currentMethod);
                
                TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXResponseType tmpRet = ParseResponse(output);

                if (tmpRet != null && tmpRet.Message != null && tmpRet.Message.Item != null)
                {
                    if (tmpRet.Message.Item is GMX.V1303.CondensedTredTableResultType)
                    {
                        GMX.V1303.CondensedTredTableResultType condensedTredTableResult = tmpRet.Message.Item as GMX.V1303.CondensedTredTableResultType;

                        TalviTia.GripsNow.Interfaces.Data.ICondensedTredTable returnCondensedTredTable = new TalviTia.GripsNow.Interfaces.CondensedTredTable();

                        // Ranges is read without a null check. Its length sizes the result: for
                        // example, 3 server ranges give Range[0] to Range[2], each holding one
                        // PrefixFrom/PrefixTo pair in server order.
                        int ranges = condensedTredTableResult.Ranges.Length;
                        // CountryCode comes from the argument, not from the reply, so the table is
                        // labelled with the code the caller asked for.
                        returnCondensedTredTable.CountryCode = isoCountryCode;
                        returnCondensedTredTable.Range = new TalviTia.GripsNow.Interfaces.Range[ranges];

                        for (int i = 0; i < ranges; i++)
                        {
                            returnCondensedTredTable.Range[i] = new TalviTia.GripsNow.Interfaces.Range();
                            returnCondensedTredTable.Range[i].PrefixFrom = condensedTredTableResult.Ranges[i].PrefixFrom;
                            returnCondensedTredTable.Range[i].PrefixTo = condensedTredTableResult.Ranges[i].PrefixTo;
                        }

                        return returnCondensedTredTable;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Issues a cheque, finalizes a refund, and returns information about the issued refund.
        /// </summary>
        /// <param name="request"><c>IChequeRequest</c> object containing information about the issued refund.</param>
        /// <returns><c>ICheque</c> containing information about the issued refund.</returns>
        public TalviTia.GripsNow.Interfaces.Data.ICheque IssueCheque(TalviTia.GripsNow.Interfaces.Data.IChequeRequest request)
        {
            currentMethod = "IssueCheque";

            // The operation is passed to BuildChequeRequest explicitly. returnCheque is created
            // before sending, and the mapping below fills it piece by piece, so fields whose
            // source is absent from the reply keep their defaults.
            GMX.V1303.GRIPSMXRequestType grxRequest = this.BuildChequeRequest(request, GMX.V1303.OperationType.IssueCheque);
            TalviTia.GripsNow.Interfaces.Data.ICheque returnCheque = new TalviTia.GripsNow.Interfaces.Cheque();


            try
            {
                connectSocket.RequestString = GetRequestString(grxRequest);
                String output = connectSocket.SendMessage(currentMethod);
                
                TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXResponseType tmpRet = ParseResponse(output);

                if (tmpRet != null && tmpRet.Message != null && tmpRet.Message.Item != null)
                {
                    // Only a ChequeResponseType is mapped; any other item type, or a missing item,
                    // ends in return null.
                    if (tmpRet.Message.Item is GMX.V1303.ChequeResponseType)
                    {
                        GMX.V1303.ChequeResponseType responseCheque = tmpRet.Message.Item as GMX.V1303.ChequeResponseType;

                        TalviTia.GripsNow.Interfaces.Data.ICondensedTredTable CondensedTred = new TalviTia.GripsNow.Interfaces.CondensedTredTable();

                        if (responseCheque.PurchaseDetails != null)
                        {
                            List<TalviTia.GripsNow.Interfaces.DetailedAmounts> DetailedAmountItems = new List<TalviTia.GripsNow.Interfaces.DetailedAmounts>();

                            // Receipts and their items are flattened into one list. For example,
                            // two receipts with 3 and 1 items give 4 DetailedAmounts entries, the
                            // first three carrying receipt 0's date and number. Each PurchaseItems
                            // array must be non-null.
                            for (int i = 0; i < responseCheque.PurchaseDetails.Length; i++)
                            {
                                for (int j = 0; j < responseCheque.PurchaseDetails[i].PurchaseItems.Length; j++)
                                {
                                    GMX.V1303.PurchaseItemType purchaseItem = responseCheque.PurchaseDetails[i].PurchaseItems[j];

                                    TalviTia.GripsNow.Interfaces.DetailedAmounts DetailedAmountItem = new TalviTia.GripsNow.Interfaces.DetailedAmounts();

                                    DetailedAmountItem.GoodDescription = purchaseItem.GoodDescription;
                                    DetailedAmountItem.GoodDetailDescription = purchaseItem.GoodDetailDescription;
                                    // GoodID, IsLuxury and Refundable have no source in the reply,
                                    // so every line gets the same fixed values: 0, false and true.
                                    DetailedAmountItem.GoodID = 0;
                                    DetailedAmountItem.GrossAmount = purchaseItem.GrossAmount;
                                    DetailedAmountItem.IsLuxury = false;
                                    // Measure and MeasurementUnit both receive the reply's
                                    // MeasurementUnit.
                                    DetailedAmountItem.Measure = purchaseItem.MeasurementUnit;
                                    DetailedAmountItem.MeasurementUnit = purchaseItem.MeasurementUnit;
                                    DetailedAmountItem.NetAmount = purchaseItem.NetAmount;
                                    DetailedAmountItem.ProductCode = purchaseItem.ProductCode;
                                    DetailedAmountItem.Quantity = purchaseItem.Quantity;
                                    // Receipt date and number come from the parent receipt, not
                                    // from the item, so every item of one receipt shares them.
                                    DetailedAmountItem.ReceiptDate = responseCheque.PurchaseDetails[i].ReceiptDateTime;
                                    DetailedAmountItem.ReceiptNumber = responseCheque.PurchaseDetails[i].ReceiptNumber;
                                    DetailedAmountItem.Refundable = true;
                                    DetailedAmountItem.UnitGrossAmount = purchaseItem.UnitGrossAmount;
                                    DetailedAmountItem.UnitNetAmount = purchaseItem.UnitNetAmount;
                                    DetailedAmountItem.UnitQuantity = purchaseItem.UnitQuantity;
                                    DetailedAmountItem.UnitVATAmount = purchaseItem.UnitVATAmount;
                                    DetailedAmountItem.VATAmount = purchaseItem.VATAmount;
                                    DetailedAmountItem.VATRate = purchaseItem.VATRate;

                                    DetailedAmountItems.Add(DetailedAmountItem);
                                }
                            }
                            returnCheque.Amounts = DetailedAmountItems.ToArray();
                        }
                        
                        #region Custom Parameters
                        if (responseCheque.CustomParameters != null)
                        {
                            // Once CustomParameters is present, its cp array is read directly and
                            // must be non-null; each cp entry becomes an ExtInfo at the same
                            // index.
                            returnCheque.CustomParameters = new TalviTia.GripsNow.Interfaces.ExtInfo[responseCheque.CustomParameters.cp.Length];
                            for (int i = 0; i < returnCheque.CustomParameters.Length; i++)
                            {
                                returnCheque.CustomParameters[i] = new TalviTia.GripsNow.Interfaces.ExtInfo();
                                returnCheque.CustomParameters[i].Key = responseCheque.CustomParameters.cp[i].Key;
                                returnCheque.CustomParameters[i].Value = responseCheque.CustomParameters.cp[i].Value;
                            }

                        }
                        #endregion

                        returnCheque.DocIdentifierDelimitedCode = responseCheque.DelimitedDocIdentifier;

                        returnCheque.DocIdentifierNumericCode = responseCheque.NumericDocIdentifier;
                        returnCheque.FreeText = responseCheque.FreeText;
                        returnCheque.TransactionType = responseCheque.TransactionType.ToString();
                        returnCheque.IssueDate = responseCheque.IssueDateTime;
                        returnCheque.TourGuideNumber = responseCheque.TourGuideNumber;

                        #region Refund details

                        TalviTia.GripsNow.Interfaces.RefundDetails RefundDetails = new TalviTia.GripsNow.Interfaces.RefundDetails();
                        // TotalAmounts is read without a null check, so a cheque reply must carry
                        // it. On this path RefundI is always set, unlike in GetTotals, where it
                        // depends on TotalAmounts.
                        RefundDetails.AdminCharge = responseCheque.TotalAmounts.AdminCharge;

                        if (responseCheque.TotalAmounts.VATOffAmounts != null)
                        {
                            // TotalDebitAmount is filled only when VATOffAmounts is present;
                            // otherwise it keeps its default.
                            RefundDetails.TotalDebitAmount = responseCheque.TotalAmounts.VATOffAmounts.DebitAmount;
                        }

                        if (responseCheque.TotalAmounts.AmountsPerVATRateList != null)
                        {
                            // When AmountsPerVATRateList is present, its AmountsPerVATRate array
                            // is read directly. RefundPerVATI is assigned inside the loop, so an
                            // empty array leaves it unset rather than empty.
                            int EntriesPerVATRate = responseCheque.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate.Length;

                            Interfaces.Data.IRefundPerVATRate[] RefundPerVAT = new Interfaces.Data.IRefundPerVATRate[EntriesPerVATRate];
                            for (int i = 0; i < EntriesPerVATRate; i++)
                            {
                                RefundPerVAT[i] = new TalviTia.GripsNow.Interfaces.RefundPerVATRate();
                                RefundPerVAT[i].GrossAmount = responseCheque.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].GrossAmount;
                                RefundPerVAT[i].NetAmount = responseCheque.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].NetAmount;
                                RefundPerVAT[i].RefundAmount = responseCheque.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].RefundAmount;
                                RefundPerVAT[i].VATAmount = responseCheque.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATAmount;
                                RefundPerVAT[i].VatRate = responseCheque.TotalAmounts.AmountsPerVATRateList.AmountsPerVATRate[i].VATRate;
                                RefundDetails.RefundPerVATI = RefundPerVAT;
                            }
                        }


                        RefundDetails.TotalFeeAmount = responseCheque.TotalAmounts.ServiceFee;
                        RefundDetails.TotalGrossAmount = responseCheque.TotalAmounts.GrossAmount;
                        RefundDetails.TotalNetAmount = responseCheque.TotalAmounts.NetAmount;
                        RefundDetails.TotalRefundAmount = responseCheque.TotalAmounts.RefundAmount;
                        RefundDetails.TotalVATAmount = responseCheque.TotalAmounts.VATAmount;

                        RefundDetails.TotalETAmount = responseCheque.TotalAmounts.ETAmount;
                        RefundDetails.TotalICTAmount = responseCheque.TotalAmounts.ICTAmount;
                        RefundDetails.TotalTaxAmount = responseCheque.TotalAmounts.TaxAmount;

                        returnCheque.RefundI = (TalviTia.GripsNow.Interfaces.Data.IRefundDetails)RefundDetails;
                        #endregion

                        if (responseCheque.Shop != null)
                        {
                            TalviTia.GripsNow.Interfaces.ShopData ShopData = new TalviTia.GripsNow.Interfaces.ShopData();
                            // ClientIdentification.Item is cast to ClientShopIdentificationType.
                            // Another identification type throws InvalidCastException, and a null
                            // Item throws NullReferenceException.
                            ShopData.DeskID = ((GMX.V1303.ClientShopIdentificationType)responseCheque.Shop.ClientIdentification.Item).DeskID;
                            ShopData.ShopID = ((GMX.V1303.ClientShopIdentificationType)responseCheque.Shop.ClientIdentification.Item).ShopID;
                            ShopData.ShopAddress1 = responseCheque.Shop.Address1;
                            ShopData.ShopAddress2 = responseCheque.Shop.Address2;

                            ShopData.ShopCity = responseCheque.Shop.Town;
                            ShopData.ShopCode = string.Concat(responseCheque.Shop.ShopCode);
                            if (!string.IsNullOrEmpty(responseCheque.Shop.ClientIdentification.ShopCountryCode))
                            {
                                // The text code is parsed as an integer, so "056" becomes 56 and
                                // loses its leading zero. Non-numeric text throws FormatException,
                                // while null or empty text is skipped and the default is kept.
                                ShopData.ShopCountryCode = int.Parse(responseCheque.Shop.ClientIdentification.ShopCountryCode);
                            }
                            ShopData.ShopName1 = responseCheque.Shop.Name1;
                            ShopData.ShopName2 = responseCheque.Shop.Name2;
                            ShopData.ShopZip = responseCheque.Shop.PostalCode;
                            ShopData.VatRegNumber = responseCheque.Shop.TaxRegistrationNumber;
                            // ShopInvoiceNumber belongs to the cheque, but it is copied only when
                            // the reply includes Shop.
                            returnCheque.ShopInvoiceNumber = responseCheque.ShopInvoiceNumber;
                            returnCheque.ShopI = ShopData;


                        }

                        if (responseCheque.Traveller != null)
                        {
                            TalviTia.GripsNow.Interfaces.TouristDetails TouristDetails = new TalviTia.GripsNow.Interfaces.TouristDetails();

                            // The reply's date is not nullable, so the wrapped value always has a
                            // value, even when the reply holds DateTime's default.
                            TouristDetails.DateOfBirth = new Nullable<DateTime>(responseCheque.Traveller.DateOfBirth);
                            TouristDetails.EmailAddress = responseCheque.Traveller.Email;
                            TouristDetails.FirstName = responseCheque.Traveller.FirstName;
                            TouristDetails.LastName = responseCheque.Traveller.LastName;
                            if (responseCheque.Traveller.Address != null)
                            {
                                // The street is written to both Address and Street. The country
                                // code goes through the same empty check and int.Parse rules as
                                // the shop's code.
                                TouristDetails.Address = responseCheque.Traveller.Address.Street;
                                TouristDetails.Zip = responseCheque.Traveller.Address.PostalCode;
                                TouristDetails.City = responseCheque.Traveller.Address.Town;
                                TouristDetails.CountryName = responseCheque.Traveller.Address.CountryName;
                                TouristDetails.Street = responseCheque.Traveller.Address.Street;
                                if (!string.IsNullOrEmpty(responseCheque.Traveller.Address.CountryCode))
                                {
                                    TouristDetails.CountryCode = int.Parse(responseCheque.Traveller.Address.CountryCode);
                                }
                            }
                            if (responseCheque.Traveller.TravelDetails != null)
                            {
                                // Arrival and departure dates, and the final destination, are only
                                // taken when TravelDetails is present.
                                TouristDetails.ArrivalDate = responseCheque.Traveller.TravelDetails.ArrivalDate;
                                TouristDetails.DepartureDate = responseCheque.Traveller.TravelDetails.DepartureDate;
                                if (!string.IsNullOrEmpty(responseCheque.Traveller.TravelDetails.FinalDestinationCountryCode))
                                {
                                    TouristDetails.FinalDestinationCountryCode = int.Parse(responseCheque.Traveller.TravelDetails.FinalDestinationCountryCode);
                                }
                                TouristDetails.FinalDestinationCountryName = responseCheque.Traveller.TravelDetails.FinalDestinationCountryName;
                            }
                            if (responseCheque.Traveller.Passport != null)
                            {
                                // PassportIssuedBy receives the passport country's name and
                                // PassportNumISOCode its code. PortOfEntry is set only when both
                                // Passport and TravelDetails exist, and StatusOfResidence only
                                // when Passport exists.
                                TouristDetails.PassportIssuedBy = responseCheque.Traveller.Passport.PassportCountryName;
                                TouristDetails.PassportNumber = responseCheque.Traveller.Passport.PassportNumber;
                                TouristDetails.PassportNumISOCode = responseCheque.Traveller.Passport.PassportCountryCode;
                                if (responseCheque.Traveller.TravelDetails != null)
                                {
                                    TouristDetails.PortOfEntry = responseCheque.Traveller.TravelDetails.PortOfEntry;
                                }
                                TouristDetails.StatusOfResidence = responseCheque.Traveller.StatusOfResidence;
                            }
                            if (responseCheque.TravellerIdentifier != null)
                            {
                                TalviTia.GripsNow.Interfaces.TravellerToken Token = new TalviTia.GripsNow.Interfaces.TravellerToken();
                                // Only the display and lookup values are copied; the token's
                                // masked value and type stay unset, since the identifier is not
                                // read for them.
                                Token.TokenDisplayValue = responseCheque.TravellerIdentifier.IdentifierDisplayValue;
                                Token.TokenLookupValue = responseCheque.TravellerIdentifier.IdentifierLookupValue;
                                TouristDetails.TokenI = Token;
                            }
                            returnCheque.TouristI = TouristDetails;

                            //skipping "paymentdetails", "travellerpreferences", "refundconversion" and "detailedamount" as the return object does not support it.

                            if (responseCheque.Traveller.RefundTarget != null)
                            {
                                // PaymentInfo is attached only when the traveller has a
                                // RefundTarget; a reply without Traveller never sets it.
                                TalviTia.GripsNow.Interfaces.PaymentInformation myPaymentInformation = new TalviTia.GripsNow.Interfaces.PaymentInformation();

                                // The serializer's Specified flag tells whether the optional
                                // CashInStore element was present; both it and the value must be
                                // true, so a missing element leaves CashInStore at its default.
                                if (responseCheque.Traveller.RefundTarget.CashInStoreSpecified == true && responseCheque.Traveller.RefundTarget.CashInStore == true)
                                {
                                    myPaymentInformation.CashInStore = true;
                                }
                                // Bank account, bank cheque and credit card are tested in that
                                // order, and only the first present one is mapped; CashInStore is
                                // set independently of all three.
                                if (responseCheque.Traveller.RefundTarget.BankAccount != null)
                                {
                                    myPaymentInformation.BankTransfer = new TalviTia.GripsNow.Interfaces.BankTransfer();
                                    myPaymentInformation.BankTransfer.AccountHolder = responseCheque.Traveller.RefundTarget.BankAccount.AccountHolder;
                                    myPaymentInformation.BankTransfer.AccountNumber = responseCheque.Traveller.RefundTarget.BankAccount.AccountNumber;
                                    myPaymentInformation.BankTransfer.BankAddress = responseCheque.Traveller.RefundTarget.BankAccount.BankAddress;
                                    myPaymentInformation.BankTransfer.BankCode = responseCheque.Traveller.RefundTarget.BankAccount.BankCode;
                                    myPaymentInformation.BankTransfer.BankName = responseCheque.Traveller.RefundTarget.BankAccount.BankName;
                                }
                                else if (responseCheque.Traveller.RefundTarget.BankCheque != null)
                                {
                                    myPaymentInformation.BankCheque = new TalviTia.GripsNow.Interfaces.BankCheque();
                                    // UseAlternativeAddress is always true here, and the cheque's
                                    // address, country code and currency come from the reply's
                                    // BankCheque block.
                                    myPaymentInformation.BankCheque.UseAlternativeAddress = true;
                                    myPaymentInformation.BankCheque.AlternativeAddressCity = responseCheque.Traveller.RefundTarget.BankCheque.Town;
                                    if (!string.IsNullOrEmpty(responseCheque.Traveller.RefundTarget.BankCheque.CountryCode))
                                    {

                                        myPaymentInformation.BankCheque.AlternativeAddressCountryCode = int.Parse(responseCheque.Traveller.RefundTarget.BankCheque.CountryCode);
                                    }
                                    myPaymentInformation.BankCheque.AlternativeAddressStreet = responseCheque.Traveller.RefundTarget.BankCheque.Street;
                                    myPaymentInformation.BankCheque.AlternativeAddressZip = responseCheque.Traveller.RefundTarget.BankCheque.PostalCode;
                                    myPaymentInformation.BankCheque.Currency = responseCheque.Traveller.RefundTarget.BankCheque.CurrencyCode;
                                }
                                else if (responseCheque.Traveller.RefundTarget.CreditCard != null)
                                {
                                    myPaymentInformation.CreditCard = new TalviTia.GripsNow.Interfaces.CreditCardInformation();
                                    myPaymentInformation.CreditCard.CardholderName = responseCheque.Traveller.RefundTarget.CreditCard.CardholderName;
                                    // Only the cardholder name and the display form of the card
                                    // number are copied.
                                    myPaymentInformation.CreditCard.CreditCardNumberMasked = responseCheque.Traveller.RefundTarget.CreditCard.CreditCardNumberDisplay;
                                }
                                returnCheque.PaymentInfo = myPaymentInformation;
                            }
                        }

                        if (responseCheque.Print != null)
                        {
                            TalviTia.GripsNow.Interfaces.Print myPrint = new Interfaces.Print();

                            // Print.var is read without a null check. When it has no entries, the
                            // result's var array stays unset and the loop below does nothing.
                            if (responseCheque.Print.var.Length > 0)
                            {
                                myPrint.var = new Interfaces.PrintVar[responseCheque.Print.var.Length];
                            }

                            for (int i = 0; i < responseCheque.Print.var.Length; i++)
                            {
                                myPrint.var[i] = new Interfaces.PrintVar();
                                myPrint.var[i].Key = responseCheque.Print.var[i].Key;
                                myPrint.var[i].Value = responseCheque.Print.var[i].Value;
                            }

                            returnCheque.Print = myPrint;
                        }
                        return returnCheque;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// Builds a GetShops GRIPSMX message for the given shop and desk. The base message comes
        /// from BuildRequestMessage, and a GetShopsRequestType is then attached as its item.
        /// </summary>
        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildShopRequest(TalviTia.GripsNow.Interfaces.Data.IShopInformation request)
        {
            GMX.V1303.GRIPSMXRequestType GRIPSMX = BuildRequestMessage(GMX.V1303.OperationType.GetShops);

            // ItemElementName tells the XML serializer which element name the Message.Item is
            // written under; it must match the item type assigned below.
            GRIPSMX.Message.ItemElementName = GMX.V1303.ItemChoiceType1.GetChildshopsReq;

            GMX.V1303.GetShopsRequestType getShopsRequest = new GMX.V1303.GetShopsRequestType();

            // The Specified flags are set to true so that the XML serializer emits ShopID and
            // DeskID; with the flags false, those values would be left out of the message.
            GMX.V1303.ClientShopIdentificationType clientShopIdentification = new GMX.V1303.ClientShopIdentificationType
            {
                ShopIDSpecified = true,
                ShopID = request.ShopID,
                DeskIDSpecified = true,
                DeskID = request.DeskID
            };

            TalviTia.GripsNow.SocketClient.GMX.V1303.ClientIdentificationType shopInfo = new GMX.V1303.ClientIdentificationType();
            shopInfo.Item = new Object();
            // Item is assigned the client shop identification, which is what the reply mapping in
            // IssueCheque later casts back from its own ClientIdentification.Item.
            shopInfo.Item = clientShopIdentification;
            // The numeric country code is sent as its decimal text without padding, for example 56
            // becomes "56".
            shopInfo.ShopCountryCode = request.ShopCountryCode.ToString();

            getShopsRequest.ShopInfo = shopInfo;
            getShopsRequest.GripsSolution = "gripsnow";

            GRIPSMX.Message.Item = getShopsRequest;

            return GRIPSMX;
        }

        private TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType BuildCondensedTredRequest(int isoCountryCode)
        {
            // Builds the GetCondensedTred message: the base message from BuildRequestMessage, its
            // element name, and a TredRequestType item carrying only the shop country code.
            TalviTia.GripsNow.SocketClient.GMX.V1303.GRIPSMXRequestType grx = BuildRequestMessage(TalviTia.GripsNow.SocketClient.GMX.V1303.OperationType.GetCondensedTred);

            grx.Message.ItemElementName = GMX.V1303.ItemChoiceType1.GetCondensedTredReq;

            GMX.V1303.TredRequestType CondensedTredRequest = new GMX.V1303.TredRequestType();
            // The code is sent as plain decimal text, so 56 becomes "56" with no leading zero.
            CondensedTredRequest.ShopCountryCode = isoCountryCode.ToString();

            grx.Message.Item = CondensedTredRequest;

            return grx;
        }

        
        #endregion
    }

}
