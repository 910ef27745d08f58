using System;
using System.Text.RegularExpressions;
using System.Reflection;
using log4net;
using TalviTia.GripsNow.Helper;
using TalviTia.GripsNow.UserDefinedExceptions;
using TalviTia.GripsNow.Log;
using CyroNia.common.token;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;


namespace TalviTia.GripsNow.GripsMX
{
	/// <summary>
	/// Static checks run before a request is processed. Each public check throws an
	/// InvalidArgumentException carrying a specific error code, wrapped in a type named after the
	/// request.
	/// </summary>
	public class RequestValidation
	{
		/// <summary>
		/// One logger for the whole class, named after the declaring type.
		/// </summary>
		static readonly ILog logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region CHECK

		#region FUNCTIONAL

		/// <summary>
		///   Checks if TransactionSearchParameters are valid or throws exceptions <see
		/// cref="InvalidArgumentException"/> and <see cref="ValidateTransactionSearchParametersException"/>
		/// </summary>
		/// <param name="searchRequest">The search request.</param>
		/// <exception cref="ValidateTransactionSearchParametersException">validate chequeRequest error</exception>
		internal static void TransactionsSearchRequestValid( ITransactionSearchParameters searchRequest )
		{
			// Timing is stopped in finally so that the measurement ends on both success and
			// rejection.
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				if ( Equals( searchRequest, null ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullTransactionSearchParameterException );
				Check_ShopId_Valid( searchRequest.ShopID );
			}
			catch ( Exception ex )
			{
				// Every failure is logged as Fatal and wrapped, so callers see only the
				// request-specific exception with the cause inside.
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidateTransactionSearchParametersException( ex );
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		///   Checks if IReIssueRequest is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidateReissueRequestException"/>
		/// </summary>
		/// <param name="reissueRequest">The issue request.</param>
		/// <exception cref="ValidateReissueRequestException">validate IssueRequest error</exception>
		internal static void ReIssueRequestValid( IReIssueRequest reissueRequest )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				if ( Equals( reissueRequest, null ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullReIssueRequestException );

				ShopInfoValid(reissueRequest.ShopI);
				
				//check if doc identifier is not empty
				if (String.IsNullOrEmpty(reissueRequest.NumericDocIdentifier)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidDocIdentifierOrTransactionIDException);

				// A total of 0 is rejected as well as negative totals.
				if(reissueRequest.TotalGrossAmount <= 0) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidTotalGrossAmountException);
			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidateReissueRequestException( ex );
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		///   Checks if VoidRequest is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidateVoidRequestException"/>
		/// </summary>
		/// <param name="voidRequest">The void request.</param>
		/// <exception cref="ValidateVoidRequestException">validate void request error</exception>
		internal static void VoidRequestValid( IVoidRequest voidRequest )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				if ( Equals( voidRequest, null ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullVoidRequestException );

				ShopInfoValid(voidRequest.ShopI);

				//check if doc identifier is not empty or transaction Id
				if (String.IsNullOrEmpty(voidRequest.NumericDocIdentifier) && voidRequest.TransactionID <= 0)
					throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidDocIdentifierOrTransactionIDException);

				if (voidRequest.TotalGrossAmount <= 0) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidTotalGrossAmountException);
			}
			catch (Exception ex)
			{
				Logging.LogMessage(logger, Logging.LogClass.Fatal, ex );
				throw new ValidateVoidRequestException( ex );
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		///   Checks if ChequeRequest is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidateChequeRequestException"/>
		/// </summary>
		/// <param name="chequeRequest">The cheque request.</param>
		/// <exception cref="ValidateChequeRequestException">validate chequeRequest error</exception>
		internal static void ChequeRequestValid( IChequeRequest chequeRequest )
		{
			// This method does no timing; the nested checks time themselves.
			try
			{
				if ( chequeRequest == null ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullIssueChequeRequestException );
				ChequeDetailsValid(chequeRequest.ChequeDetailsI);
				ShopInfoValid(chequeRequest.ShopInfoI);
				PaymentInfoValid(chequeRequest.PaymentInfoI);
			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidateChequeRequestException(ex);
			}
		}

		/// <summary>
		///   Checks if ChequeRequest is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidateChequeRequestException"/>
		/// </summary>
		/// <param name="chequeRequest">The cheque request.</param>
		/// <exception cref="ValidateChequeRequestException">validate chequeRequest error</exception>
		internal static void ChequeRequestValidForGetTotals(IChequeRequest chequeRequest)
		{
			try
			{
				if (chequeRequest == null) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.NullIssueChequeRequestException);
				ChequeDetailsValid(chequeRequest.ChequeDetailsI);
				ShopInfoValid(chequeRequest.ShopInfoI);
			}
			catch (Exception ex)
			{
				Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
				throw new ValidateChequeRequestException(ex);
			}
		}


		/// <summary>
		/// Checks if PaymentInformation is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidatePaymentInformationException"/>
		/// </summary>
		/// <param name="paymentInformation">The payment information.</param>
		/// <exception cref="ValidatePaymentInformationException">validate paymentInformation Error</exception>
		internal static void PaymentInfoValid( IPaymentInformation paymentInformation )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				//payment info can be omitted

				if (paymentInformation == null)
					return;

				else 
				{
					// Counts the payment methods present; more than one is rejected, while zero is
					// allowed.
					int i = 0;
					if(!Equals(paymentInformation.BankChequeI, null)) i++;
					if(!Equals(paymentInformation.BankTransferI, null)) i++;
					if(!Equals(paymentInformation.CreditCardI, null)) i++;
					if (i > 1) throw new DoublePaymentInfoException();

					// Each of these returns at once on null, so only the method actually supplied
					// gets its fields checked.
					BankTransferValid(paymentInformation.BankTransferI);
					CreditCardInformationValid(paymentInformation.CreditCardI);
				}
			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidatePaymentInformationException(ex);
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks if BankCheque is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidatePaymentInformationException"/>
		/// </summary>
		/// <param name="bankCheque">The bank cheque.</param>
		/// <exception cref="ValidatePaymentInformationException">validate BankCheque error</exception>
		internal static void BankChequeValid( IBankCheque bankCheque )
		{
			if(bankCheque == null) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.NullBankChequeException);
		}

		/// <summary>
		/// Checks if CreditCardInformation is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidatePaymentInformationException"/>
		/// </summary>
		/// <param name="creditCardInformation"></param>
		/// <exception cref="ValidatePaymentInformationException">validate CreditCardInformation error</exception>
		internal static void CreditCardInformationValid( ICreditCardInformation creditCardInformation )
		{
			if (creditCardInformation == null) return;
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				CreditcardNumberValid(creditCardInformation.CreditCardNumber);
			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidateCreditCardInformationException( ex );
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks if content is a valid creditcard number or throws exceptions <see cref="InvalidArgumentException"/>
		/// </summary>
		/// <param name="checkString">string with numbers.(whether value nor contains another characters)
		/// <example>"12345678912345678912"</example></param>
		internal static void CreditcardNumberValid( String checkString )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			// A null or empty number is accepted here; the eligibility check below rejects it
			// instead.
			if ( !String.IsNullOrEmpty( checkString ) )
			{
				//Lenght valid, min 13 characters, max 20 + avoid debug conf * numbers
				if ( checkString.Length > 20 ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidCreditcardNumberWrongLenghtException );
				if ( checkString.Length < 13 ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidCreditcardNumberWrongLenghtException );

				//contains value valid characters
				var isNotAllowed_Character = new Regex( @"[^0-9\*]" ); //gives back true if regex finds a character other then a number or *

				//if string contains at least one of another character then numbers 
				if ( isNotAllowed_Character.IsMatch( checkString ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidCreditcardNumberContainsWrongCharactersException );
			}
			measure.StopMeasure();
		}

		/// <summary>
		/// Checks if content is a eligible creditcard number or throws exceptions <see cref="InvalidArgumentException"/>
		/// </summary>
		/// <param name="checkString">string with numbers.(whether value nor contains another characters)
		/// <example>"12345678912345678912"</example></param>
		internal static void CreditcardNumberEgilibleValid( String checkString )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			// Unlike the plain number check, an empty prefix is rejected, the minimum length is 6
			// and asterisks are not allowed.
			if ( String.IsNullOrEmpty( checkString ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullorEmptyCreditcardNumberException );
			//Lenght valid, min 6 characters, max 20
			if ( checkString.Length > 20 ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidCreditcardNumberWrongLenghtException );
			if ( checkString.Length < 6 ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidCreditcardNumberWrongLenghtException );

			//contains value valid characters
			var isNotAllowed_Character = new Regex( @"[^0-9]" ); //gives back true if regex finds a character other then a number

			//if string contains at least one of another character then numbers 
			if ( isNotAllowed_Character.IsMatch( checkString ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidCreditcardNumberContainsWrongCharactersException );
			measure.StopMeasure();
		}

		/// <summary>
		/// Checks if BankTransfer is valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidateBankTransferException"/>
		/// </summary>
		/// <param name="bankTransfer">The bank transfer.</param>
		/// <exception cref="ValidateBankTransferException">validate BankTransfer error</exception>
		internal static void BankTransferValid( IBankTransfer bankTransfer )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			if ( Equals( bankTransfer, null ) ) return;

			try
			{
				if (String.IsNullOrEmpty(bankTransfer.AccountHolder)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidAccountHolderException);
				if (String.IsNullOrEmpty(bankTransfer.AccountNumber)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidAccountNumberException);
				if (String.IsNullOrEmpty(bankTransfer.BankAddress)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidBankAddressException);
				if (String.IsNullOrEmpty(bankTransfer.BankCode)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidBankCodeException);
				if (String.IsNullOrEmpty(bankTransfer.BankName)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidBankNameException);
			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidateBankTransferException(ex);
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks if ShopInfo valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidateShopInfoException"/>
		/// </summary>
		/// <param name="shopInformation">The shop information.</param>
		/// <exception cref="ValidateShopInfoException">validate ShopInformation error</exception>
		internal static void ShopInfoValid( IShopInformation shopInformation )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				if ( Equals( shopInformation, null ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullShopInformationException );

				// Throws only when both checks report invalid, so the request passes whenever
				// either check accepts the shop.
				if(Check_LegacyID_ContryCode_Invalid(shopInformation) && Check_IDs_InValid(shopInformation)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidShopIdentification);

			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidateShopInfoException(ex);
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks if ChequeDetails are valid or throws exceptions <see cref="InvalidArgumentException"/> and <see cref="ValidateChequeDetailsException"/>
		/// </summary>
		/// <param name="chequeDetails">The cheque details.</param>
		/// <exception cref="ValidateChequeDetailsException">_validate chequeDetails error</exception>
		internal static void ChequeDetailsValid( IChequeDetails chequeDetails )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				if (chequeDetails == null) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.NullChequeDetailsException);
				
				AmountsValid(chequeDetails.AmountsI);
				ServiceIdValid(chequeDetails.ServiceID);
			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new ValidateChequeDetailsException(ex);
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks the eligible request valid.
		/// </summary>
		/// <param name="eligibleRequest">The eligible request.</param>
		internal static void EligibleRequestValid( TouristEligibilityRequest eligibleRequest )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				if ( Equals( eligibleRequest, null ) ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullEligibleRequestException );
				CreditcardNumberEgilibleValid(eligibleRequest.CardNumberPrefix);
				// A country code of 0 passes here, while ShopInfoValid rejects 0.
				if (eligibleRequest.ShopCountryCode < 0) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidCountryCodeException);

			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw new InvalidEligibleRequestException(ex);
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks the eligible request valid.
		/// </summary>
		/// <param name="eligibleRequest">The eligible request.</param>
		internal static void CountryEligibleRequestValid(ITouristCountryEligibilityRequest eligibleRequest)
		{
			var measure = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
			try
			{
				if (Equals(eligibleRequest, null)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.NullEligibleRequestException);
				
				// Both codes may be 0; only negative values are rejected.
				if (eligibleRequest.ShopCountryCode < 0) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidCountryCodeException);
				if (eligibleRequest.TouristCountryCode < 0) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidCountryCodeException);

			}
			catch (Exception ex)
			{
				Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
				throw new InvalidEligibleRequestException(ex);
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks if Amounts are valid or throws exceptions <see cref="InvalidArgumentException"/>
		/// </summary>
		/// <param name="amounts">Amounts to validate.</param>
		internal static void AmountsValid( IAmounts[] amounts )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				// A null or zero-length array is rejected before the loop, so at least one amounts
				// line always reaches the checks below.
				if (Equals(amounts, null) || amounts.Length.Equals(0)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.NullorEmptyAmountsException);
				foreach (IAmounts amount in amounts)
				{
					//DK SE NO SPECIALITY
					if (TalviTia.GripsNow.UserInterface.NordicBlock.FormIsLoadedNordic && amount.VATAmount == 0 && amount.GrossAmount == 0)
					{
						break;
					}
					// A VAT rate of 0 is accepted; only negative rates are rejected.
					if ( amount.VATRate >= 0 )
					{
						// A line is rejected only when VAT, net and gross are all zero, so one
						// non-zero field is enough (e.g. net 0, VAT 0, gross 10 passes).
						if (amount.VATAmount == 0 && amount.NetAmount == 0 && amount.GrossAmount == 0) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidAmountValuesException);
					}
					else throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidAmountVATRateException );
				}
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks if TransactionID is Valid or throws exceptions <see cref="InvalidArgumentException"/>
		/// </summary>
		/// <param name="transaktionID">The transaktion ID.</param>
		/// <exception cref="InvalidArgumentException">transakionID is invalid</exception>
		internal static void TransactionIDValid( long transaktionID )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				// Transaction IDs start at 1; 0 and negative values are rejected.
				if (transaktionID <= 0) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidTransactionIDException);
			}
			catch ( Exception ex )
			{
				Logging.LogMessage( logger, Logging.LogClass.Fatal, ex );
				throw ex;
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		internal static void DocIdentifierValid(string docID)
		{
			var measure = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
			try
			{
				try
				{
					// Only the parse result matters; the returned token is discarded.
					TokenUtil.getDocIdToken(docID);
				}
				catch (Exception)
				{
					throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidTransactionIDException);

				}
				if (String.IsNullOrEmpty(docID)) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.InvalidTransactionIDException);
			}
			catch (Exception ex)
			{
				Logging.LogMessage(logger, Logging.LogClass.Fatal, ex);
				throw ex;
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		/// <summary>
		/// Checks if TransactionIDs are valid or throws exceptions <see cref="InvalidArgumentException"/>
		/// </summary>
		/// <param name="transactionIDs">The transaction I ds.</param>
		/// <exception cref="InvalidArgumentException">a transakionID is invalid</exception>
		internal static void TransactionIDsValid( long[] transactionIDs )
		{
			var measure = new HighPerformanceCounter( MethodInfo.GetCurrentMethod() );
			try
			{
				if ( Equals( transactionIDs, null ) || transactionIDs.Length < 1 ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.NullOrEmptyTransaktionIdsException );
				foreach ( var transactionId in transactionIDs )
				{
					// Stops at the first invalid ID; the later IDs are not checked.
					TransactionIDValid(transactionId);
				}
			}
			catch ( Exception ex )
			{
				throw ex;
			}
			finally
			{
				measure.StopMeasure();
			}
		}

		internal static void DocIDsValid(string[] docIDs) 
		{
			var measure = new HighPerformanceCounter(MethodInfo.GetCurrentMethod());
			try
			{
				if (Equals(docIDs, null) || docIDs.Length < 1) throw GripsNowException.GetInvalidArgumentEx(GripsNowException.ErrorCodes.NullOrEmptyTransaktionIdsException);
				foreach (var transactionId in docIDs)
				{
					DocIdentifierValid(transactionId);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				measure.StopMeasure();
			}
		}


		#endregion FUNCTIONAL


		#region FUNCTIONAL ASSISTANTS

		/// <summary>
		/// check if the IDs are invalid
		/// </summary>
		/// <param name="shopInformation">shop info</param>
		/// <returns>always false</returns>
		private static bool Check_IDs_InValid( IShopInformation shopInformation )
		{
			return false;
		}

		/// <summary>
		/// check if Shop Id invalid
		/// </summary>
		/// <param name="shopID">shop id</param>
		private static void Check_ShopId_Valid( long shopID )
		{
			// A shop ID must be at least 1.
			if ( shopID <= 0 ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidShopIDException );
		}

		/// <summary>
		///  check if Shop country code and legacy ids are invalid
		/// </summary>
		/// <param name="shopInformation">shop info</param>
		/// <returns>true if one isnt valid</returns>
		private static bool Check_LegacyID_ContryCode_Invalid( IShopInformation shopInformation )
		{
			// True when any of the country code, desk legacy ID or shop legacy ID is missing; a
			// country code of 0 counts as missing.
			return (shopInformation.ShopCountryCode <= 0 || string.IsNullOrEmpty(shopInformation.DeskLegacyID) || string.IsNullOrEmpty(shopInformation.ShopLegacyID));
		}

		/// <summary>
		/// A service ID of 0 is allowed.
		/// </summary>
		private static void ServiceIdValid( long serviceId ) { if ( serviceId < 0 ) throw GripsNowException.GetInvalidArgumentEx( GripsNowException.ErrorCodes.InvalidServiceIDException ); }


		#endregion FUNCTIONAL ASSISTANTS

		#endregion CHECK
	}
}
