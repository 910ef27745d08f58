/*
 * Defines one exception type per failing operation: payment and request validation, cheque issue,
 * amend, void, reissue and consolidation, configuration and lookup calls, searches, confirmation
 * and printing. Each type derives from GripsNowException and carries an ErrorCodes value next to
 * its message. Most constructors share one shape: the base constructor receives the message and an
 * optional inner exception, and the body then writes the class's fixed code into the inherited
 * errorCode field. Constructors that take no message draw their text from Locals. The last
 * constructor of each class instead passes a caller-chosen ErrorCodes to the base and sets nothing
 * itself.
 */
using System;
using TalviTia.GripsNow.localization;

namespace TalviTia.GripsNow.UserDefinedExceptions {
  /// <summary>
  /// Unlike the other types here, this class has no fixed code of its own: one constructor takes
  /// the code from the caller, one sets ErrorCodes.None, and one forwards the caller's code to the
  /// base.
  /// </summary>
  public class InvalidArgumentException : GripsNowException {
    /// <summary>
    /// The assignment runs after base(message) has finished, so whatever the base constructor left
    /// in errorCode is replaced by the caller's value.
    /// </summary>
    public InvalidArgumentException(string message, ErrorCodes errCode)
      : base(message) {
      errorCode = errCode;
    }

    /// <summary>
    /// Wrapping an inner exception without naming a code yields ErrorCodes.None, so a handler that
    /// reads only the code gets no specific category on this path.
    /// </summary>
    public InvalidArgumentException(string message, Exception innerexception) : base(message,innerexception) {
      errorCode = ErrorCodes.None;
    }

    /// <summary>
    /// Inside this constructor the parameter named errorCode hides the inherited field, so the code
    /// reaches the object only through the base call; an assignment added to this body would change
    /// the parameter, not the field.
    /// </summary>
    public InvalidArgumentException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Every constructor except the four-argument one tags the exception with
  /// ErrorCodes.DoublePaymentInfoException.
  /// </summary>
  public class DoublePaymentInfoException : GripsNowException {
    /// <summary>
    /// With no arguments the message text is Locals.ExDoublePaymentInfo, so `throw new
    /// DoublePaymentInfoException()` needs no caller-supplied wording.
    /// </summary>
    public DoublePaymentInfoException()
      : base(Locals.ExDoublePaymentInfo) {
      errorCode = ErrorCodes.DoublePaymentInfoException;
    }

    public DoublePaymentInfoException(string message)
      : base(message) {
      errorCode = ErrorCodes.DoublePaymentInfoException;
    }

    public DoublePaymentInfoException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.DoublePaymentInfoException;
    }

    /// <summary>
    /// This form does not force ErrorCodes.DoublePaymentInfoException; the caller's code goes to
    /// the base unchanged, so this type can travel with a different code.
    /// </summary>
    public DoublePaymentInfoException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Reports under ErrorCodes.NoKeywordInArgsFoundException rather than a code named after the
  /// class; the parameterless form uses Locals.ExNoKeywordsFound as its text.
  /// </summary>
  public class ActionKeywordException : GripsNowException {
    public ActionKeywordException()
      : base(Locals.ExNoKeywordsFound) {
      errorCode = ErrorCodes.NoKeywordInArgsFoundException;
    }

    /// <summary>
    /// A custom message keeps the same code as the default form, so only the text changes.
    /// </summary>
    public ActionKeywordException(string message)
      : base(message) {
      errorCode = ErrorCodes.NoKeywordInArgsFoundException;
    }

    public ActionKeywordException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.NoKeywordInArgsFoundException;
    }

    public ActionKeywordException(string message, Exception innerexception, ErrorCodes errorCode) : base(message,innerexception,errorCode) {
    }
  }

  /// <summary>
  /// Has five constructors, including one that takes only an inner exception and pairs it with
  /// Locals.ExInvalidPaymentInformation, so a caught error can be wrapped without writing a
  /// message.
  /// </summary>
  public class ValidatePaymentInformationException : GripsNowException {
    public ValidatePaymentInformationException()
      : base(Locals.ExInvalidPaymentInformation) {
      errorCode = ErrorCodes.ValidatePaymentInformationException;
    }

    /// <summary>
    /// For example, catching a FormatException ex and throwing new
    /// ValidatePaymentInformationException(ex) keeps ex as the inner exception, uses the Locals
    /// text and sets ErrorCodes.ValidatePaymentInformationException.
    /// </summary>
    public ValidatePaymentInformationException(Exception innerexception)
      : base(Locals.ExInvalidPaymentInformation, innerexception) {
      errorCode = ErrorCodes.ValidatePaymentInformationException;
    }

    public ValidatePaymentInformationException(string message)
      : base(message) {
      errorCode = ErrorCodes.ValidatePaymentInformationException;
    }

    public ValidatePaymentInformationException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ValidatePaymentInformationException;
    }

    /// <summary>
    /// The only constructor here whose code is not ValidatePaymentInformationException unless the
    /// caller passes that value.
    /// </summary>
    public ValidatePaymentInformationException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }
  /// <summary>
  /// Follows the payment-validation layout: the default text is
  /// Locals.ExCreditCardInformationInvalid and the code is
  /// ErrorCodes.ValidateCreditCardInformationException, unless the four-argument form supplies
  /// another.
  /// </summary>
  public class ValidateCreditCardInformationException : GripsNowException {
    public ValidateCreditCardInformationException ()
      : base (Locals.ExCreditCardInformationInvalid) {
        errorCode = ErrorCodes.ValidateCreditCardInformationException;
    }
    /// <summary>
    /// The inner-exception-only form lets a parsing or lookup failure be wrapped while keeping the
    /// card-validation code.
    /// </summary>
    public ValidateCreditCardInformationException (Exception innerexception)
      : base (Locals.ExCreditCardInformationInvalid, innerexception) { 
        errorCode = ErrorCodes.ValidateCreditCardInformationException;
    }

    public ValidateCreditCardInformationException (string message)
      : base (message) {
        errorCode = ErrorCodes.ValidateCreditCardInformationException;
    }

    public ValidateCreditCardInformationException (string message, Exception innerexception)
      : base (message, innerexception) {
        errorCode = ErrorCodes.ValidateCreditCardInformationException;
    }

    public ValidateCreditCardInformationException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Same five-constructor layout as the other validation types, with text
  /// Locals.ExInvalidBankTransfer and code ErrorCodes.ValidateBankTransferException.
  /// </summary>
  public class ValidateBankTransferException : GripsNowException
  {
    public ValidateBankTransferException()
      : base(Locals.ExInvalidBankTransfer)
    {
      errorCode = ErrorCodes.ValidateBankTransferException;
    }

    public ValidateBankTransferException(Exception innerexception)
      : base(Locals.ExInvalidBankTransfer, innerexception)
    {
      errorCode = ErrorCodes.ValidateBankTransferException;
    }

    public ValidateBankTransferException(string message)
      : base(message)
    {
      errorCode = ErrorCodes.ValidateBankTransferException;
    }

    public ValidateBankTransferException(string message, Exception innerexception)
      : base(message, innerexception)
    {
      errorCode = ErrorCodes.ValidateBankTransferException;
    }

    /// <summary>
    /// The braces are empty because the code arrives through the base call; adding a field
    /// assignment here would hit the parameter of the same name.
    /// </summary>
    public ValidateBankTransferException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode)
    {
    }
  }  
  
  /// <summary>
  /// Cheque-detail validation failures: default text Locals.ExInvalidChequeDetails, code
  /// ErrorCodes.ValidateChequeDetailsException.
  /// </summary>
  public class ValidateChequeDetailsException : GripsNowException {
    public ValidateChequeDetailsException ()
      : base (Locals.ExInvalidChequeDetails) {
        errorCode = ErrorCodes.ValidateChequeDetailsException;
    }

    /// <summary>
    /// Pairs the caller's inner exception with the default Locals text, so the cause stays
    /// reachable through the inner exception.
    /// </summary>
    public ValidateChequeDetailsException (Exception innerexception)
      : base (Locals.ExInvalidChequeDetails, innerexception) { 
        errorCode = ErrorCodes.ValidateChequeDetailsException;
    }

    public ValidateChequeDetailsException (string message)
      : base (message) {
        errorCode = ErrorCodes.ValidateChequeDetailsException;
    }

    public ValidateChequeDetailsException (string message, Exception innerexception)
      : base (message, innerexception) {
        errorCode = ErrorCodes.ValidateChequeDetailsException;
    }

    public ValidateChequeDetailsException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Has no parameterless constructor, so a caller must supply either a message or an inner
  /// exception; the inner-only form gets Locals.ExInvalidShopInfo as its text.
  /// </summary>
  public class ValidateShopInfoException : GripsNowException {

    /// <summary>
    /// The code is set after the base call, so it is the final value for this form.
    /// </summary>
    public ValidateShopInfoException (Exception innerexception)
      : base (Locals.ExInvalidShopInfo, innerexception) { 
        errorCode = ErrorCodes.ValidateShopInfoException;  
    }

    public ValidateShopInfoException (string message)
      : base (message) { 
        errorCode = ErrorCodes.ValidateShopInfoException;  
    }

    public ValidateShopInfoException (string message, Exception innerexception)
      : base (message, innerexception) { 
        errorCode = ErrorCodes.ValidateShopInfoException;  
    }

    public ValidateShopInfoException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Cheque-request validation failures; all four forms except the last use
  /// ErrorCodes.ValidateChequeRequestException.
  /// </summary>
  public class ValidateChequeRequestException : GripsNowException {
    /// <summary>
    /// Parameterless form with the Locals.ExInvalidChequeRequest text.
    /// </summary>
    public ValidateChequeRequestException ()
      : base (Locals.ExInvalidChequeRequest) {
        errorCode = ErrorCodes.ValidateChequeRequestException;
    }
    public ValidateChequeRequestException (Exception innerexception)
      : base (Locals.ExInvalidChequeRequest, innerexception) { 
        errorCode = ErrorCodes.ValidateChequeRequestException;
    }

    public ValidateChequeRequestException (string message)
      : base (message) {
        errorCode = ErrorCodes.ValidateChequeRequestException;
    }

    public ValidateChequeRequestException (string message, Exception innerexception)
      : base (message, innerexception) {
        errorCode = ErrorCodes.ValidateChequeRequestException;
    }

    public ValidateChequeRequestException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Like the shop-info type, it has no parameterless constructor; the inner-only form uses
  /// Locals.ExInvalidVoidRequest.
  /// </summary>
  public class ValidateVoidRequestException : GripsNowException {

    public ValidateVoidRequestException (Exception innerexception)
      : base (Locals.ExInvalidVoidRequest, innerexception) { 
        errorCode = ErrorCodes.ValidateVoidRequestException;
    }

    public ValidateVoidRequestException (string message)
      : base (message) {
        errorCode = ErrorCodes.ValidateVoidRequestException;
    }

    public ValidateVoidRequestException (string message, Exception innerexception)
      : base (message, innerexception) {
        errorCode = ErrorCodes.ValidateVoidRequestException;
    }

    public ValidateVoidRequestException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// The code is ErrorCodes.EligibleRequestException, whose name drops the Invalid prefix of the
  /// class.
  /// </summary>
  public class InvalidEligibleRequestException : GripsNowException {
    /// <summary>
    /// The inner-only form uses Locals.ExInvalidEligibleRequest as its text.
    /// </summary>
    public InvalidEligibleRequestException(Exception innerexception)
      : base(Locals.ExInvalidEligibleRequest, innerexception) {
      errorCode = ErrorCodes.EligibleRequestException;
    }

    public InvalidEligibleRequestException(string message)
      : base(message) {
      errorCode = ErrorCodes.EligibleRequestException;
    }
    
    public InvalidEligibleRequestException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.EligibleRequestException;
    }

    public InvalidEligibleRequestException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Reissue-request validation; the inner-only form uses Locals.ExInvalidReissueRequest and the
  /// code ErrorCodes.ValidateReissueRequestException.
  /// </summary>
  public class ValidateReissueRequestException : GripsNowException {

    public ValidateReissueRequestException(Exception innerexception)
      : base(Locals.ExInvalidReissueRequest, innerexception) {
      errorCode = ErrorCodes.ValidateReissueRequestException;
    }

    public ValidateReissueRequestException(string message)
      : base(message) {
      errorCode = ErrorCodes.ValidateReissueRequestException;
    }

    public ValidateReissueRequestException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ValidateReissueRequestException;
    }

    public ValidateReissueRequestException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Failures while issuing a cheque; the inner-only form uses Locals.ExIssueCheque as its message.
  /// </summary>
  public class IssueChequeException : GripsNowException {
    public IssueChequeException(Exception innerexception)
      : base(Locals.ExIssueCheque, innerexception) {
      errorCode = ErrorCodes.IssueChequeException;
    }

    /// <summary>
    /// Message-only form for a failure detected directly rather than caught from another call.
    /// </summary>
    public IssueChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.IssueChequeException;
    }

    public IssueChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.IssueChequeException;
    }

    public IssueChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// The class name puts Rendered last, while its code ErrorCodes.IssueRenderedChequeException and
  /// text Locals.ExIssueRenderedCheque put it in the middle, so a search by one spelling misses the
  /// other.
  /// </summary>
  public class IssueChequeRenderedException : GripsNowException {
    public IssueChequeRenderedException(Exception innerexception)
      : base(Locals.ExIssueRenderedCheque, innerexception) {
      errorCode = ErrorCodes.IssueRenderedChequeException;
    }

    public IssueChequeRenderedException(string message)
      : base(message) {
      errorCode = ErrorCodes.IssueRenderedChequeException;
    }

    public IssueChequeRenderedException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.IssueRenderedChequeException;
    }

    public IssueChequeRenderedException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Offers both a parameterless and an inner-only constructor, and both use
  /// Locals.ExGetGlobalConfiguration, so the two differ only in whether a cause is attached.
  /// </summary>
  public class GetGlobalConfigurationException : GripsNowException {
    public GetGlobalConfigurationException(Exception innerexception)
      : base(Locals.ExGetGlobalConfiguration, innerexception) {
      errorCode = ErrorCodes.GetGlobalConfigurationException;
    }

    /// <summary>
    /// Use this when the configuration lookup fails without an underlying exception to attach.
    /// </summary>
    public GetGlobalConfigurationException()
      : base(Locals.ExGetGlobalConfiguration) {
      errorCode = ErrorCodes.GetGlobalConfigurationException;
    }
    
    public GetGlobalConfigurationException(string message)
      : base(message) {
      errorCode = ErrorCodes.GetGlobalConfigurationException;
    }

    public GetGlobalConfigurationException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.GetGlobalConfigurationException;
    }

    public GetGlobalConfigurationException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Same shape as the global-configuration type: the text is Locals.ExGetDeskConfiguration and the
  /// code is ErrorCodes.GetDeskConfigurationException.
  /// </summary>
  public class GetDeskConfigurationException : GripsNowException {

    public GetDeskConfigurationException()
      : base(Locals.ExGetDeskConfiguration) {
      errorCode = ErrorCodes.GetDeskConfigurationException;
    }

    public GetDeskConfigurationException(Exception innerexception)
      : base(Locals.ExGetDeskConfiguration, innerexception) {
      errorCode = ErrorCodes.GetDeskConfigurationException;
    }

    public GetDeskConfigurationException(string message)
      : base(message) {
      errorCode = ErrorCodes.GetDeskConfigurationException;
    }

    public GetDeskConfigurationException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.GetDeskConfigurationException;
    }

    public GetDeskConfigurationException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Wraps failures of the tourist-eligibility check; the inner-only form uses
  /// Locals.ExIsTouristEligible.
  /// </summary>
  public class CheckIsTouristEligibleException : GripsNowException {
    public CheckIsTouristEligibleException(Exception innerexception)
      : base(Locals.ExIsTouristEligible, innerexception) {
      errorCode = ErrorCodes.CheckIsTouristEligibleException;
    }

    public CheckIsTouristEligibleException(string message)
      : base(message) {
      errorCode = ErrorCodes.CheckIsTouristEligibleException;
    }

    public CheckIsTouristEligibleException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.CheckIsTouristEligibleException;
    }

    public CheckIsTouristEligibleException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// The default text comes from Locals.ExTFSTransaktionException, whose name is spelled
  /// differently from the class and its code ErrorCodes.TFSTransactionException.
  /// </summary>
  public class TFSTransactionException : GripsNowException {
    public TFSTransactionException(Exception innerexception)
      : base(Locals.ExTFSTransaktionException, innerexception) {
      errorCode = ErrorCodes.TFSTransactionException;
    }

    public TFSTransactionException(string message)
      : base(message) {
      errorCode = ErrorCodes.TFSTransactionException;
    }

    public TFSTransactionException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.TFSTransactionException;
    }

    public TFSTransactionException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Failures while amending a cheque; the inner-only form uses Locals.ExAmendCheque.
  /// </summary>
  public class AmendChequeException : GripsNowException {
    public AmendChequeException(Exception innerexception)
      : base(Locals.ExAmendCheque, innerexception) {
      errorCode = ErrorCodes.AmendChequeException;
    }

    public AmendChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.AmendChequeException;
    }

    public AmendChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.AmendChequeException;
    }

    public AmendChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// The rendered counterpart of the amend type, with its own code
  /// ErrorCodes.AmendRenderedChequeException, so a handler can tell the two apart by code.
  /// </summary>
  public class AmendRenderedChequeException : GripsNowException {
    public AmendRenderedChequeException(Exception innerexception)
      : base(Locals.ExAmendRenderedCheque, innerexception) {
      errorCode = ErrorCodes.AmendRenderedChequeException;
    }

    public AmendRenderedChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.AmendRenderedChequeException;
    }

    public AmendRenderedChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.AmendRenderedChequeException;
    }

    public AmendRenderedChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// For example, new VoidChequeException(ex) passes Locals.ExVoidCheque and ex to the base, then
  /// sets ErrorCodes.VoidChequeException.
  /// </summary>
  public class VoidChequeException : GripsNowException {
    public VoidChequeException(Exception innerexception)
      : base(Locals.ExVoidCheque, innerexception) {
      errorCode = ErrorCodes.VoidChequeException;
    }

    public VoidChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.VoidChequeException;
    }

    public VoidChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.VoidChequeException;
    }

    /// <summary>
    /// Passing a different ErrorCodes value here is the only way this type carries a code other
    /// than VoidChequeException.
    /// </summary>
    public VoidChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Failures while reissuing a cheque; the inner-only form uses Locals.ExReissueCheque.
  /// </summary>
  public class ReIssueChequeException : GripsNowException {
    public ReIssueChequeException(Exception innerexception)
      : base(Locals.ExReissueCheque, innerexception) {
      errorCode = ErrorCodes.ReIssueChequeException;
    }

    public ReIssueChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.ReIssueChequeException;
    }

    public ReIssueChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ReIssueChequeException;
    }

    public ReIssueChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }
  /// <summary>
  /// Rendered counterpart of the reissue type; the inner-only form uses
  /// Locals.ExReissueRenderedCheque as its text.
  /// </summary>
  public class ReIssueRenderedChequeException : GripsNowException {
    public ReIssueRenderedChequeException(Exception innerexception)
      : base(Locals.ExReissueRenderedCheque, innerexception) {
      errorCode = ErrorCodes.ReIssueChequeException;
    }

    public ReIssueRenderedChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.ReIssueChequeException;
    }

    public ReIssueRenderedChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ReIssueChequeException;
    }

    public ReIssueRenderedChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }


  /// <summary>
  /// Failures while running a transaction search; the inner-only form uses
  /// Locals.ExTransactionSearch.
  /// </summary>
  public class TransactionSearchException : GripsNowException {
    public TransactionSearchException(Exception innerexception)
      : base(Locals.ExTransactionSearch, innerexception) {
      errorCode = ErrorCodes.TransactionSearchException;
    }

    public TransactionSearchException(string message)
      : base(message) {
      errorCode = ErrorCodes.TransactionSearchException;
    }

    public TransactionSearchException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.TransactionSearchException;
    }

    public TransactionSearchException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Separate from the search failure itself: this type covers the parameters handed to the search,
  /// with text Locals.ExInvalidTransactionSearchParameters.
  /// </summary>
  public class ValidateTransactionSearchParametersException : GripsNowException {
    public ValidateTransactionSearchParametersException(Exception innerexception)
      : base(Locals.ExInvalidTransactionSearchParameters, innerexception) {
      errorCode = ErrorCodes.ValidateTransactionSearchParametersException;
    }

    public ValidateTransactionSearchParametersException(string message)
      : base(message) {
      errorCode = ErrorCodes.ValidateTransactionSearchParametersException;
    }

    public ValidateTransactionSearchParametersException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ValidateTransactionSearchParametersException;
    }

    /// <summary>
    /// The parameter list is wrapped over two lines only for width; it matches the four-argument
    /// form of the other types.
    /// </summary>
    public ValidateTransactionSearchParametersException(string message, Exception innerexception,
                                                        ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Failures while consolidating cheques; the code is ErrorCodes.ConsolidateChequeException.
  /// </summary>
  public class ConsolidateChequeException : GripsNowException {
    public ConsolidateChequeException(Exception innerexception)
      : base(Locals.ExConsolidateCheque, innerexception) {
      errorCode = ErrorCodes.ConsolidateChequeException;
    }

    public ConsolidateChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.ConsolidateChequeException;
    }

    public ConsolidateChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ConsolidateChequeException;
    }

    public ConsolidateChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Rendered counterpart of the consolidation type, with its own code and text
  /// Locals.ExConsolidateRenderedCheque.
  /// </summary>
  public class ConsolidateRenderedChequeException : GripsNowException {
    public ConsolidateRenderedChequeException(Exception innerexception)
      : base(Locals.ExConsolidateRenderedCheque, innerexception) {
      errorCode = ErrorCodes.ConsolidateRenderedChequeException;
    }

    public ConsolidateRenderedChequeException(string message)
      : base(message) {
      errorCode = ErrorCodes.ConsolidateRenderedChequeException;
    }

    public ConsolidateRenderedChequeException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ConsolidateRenderedChequeException;
    }

    public ConsolidateRenderedChequeException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Failures while fetching the blocked-country list; the inner-only form uses
  /// Locals.ExGetBlockedCountries.
  /// </summary>
  public class GetBlockedCountriesException : GripsNowException {
    public GetBlockedCountriesException(Exception innerexception)
      : base(Locals.ExGetBlockedCountries, innerexception) {
      errorCode = ErrorCodes.GetBlockedCountriesException;
    }

    public GetBlockedCountriesException(string message)
      : base(message) {
      errorCode = ErrorCodes.GetBlockedCountriesException;
    }

    public GetBlockedCountriesException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.GetBlockedCountriesException;
    }

    public GetBlockedCountriesException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Failures while fetching totals; the inner-only form uses Locals.ExGetTotals.
  /// </summary>
  public class GetTotalsException : GripsNowException {
    public GetTotalsException(Exception innerexception)
      : base(Locals.ExGetTotals, innerexception) {
      errorCode = ErrorCodes.GetTotalsException;
    }

    public GetTotalsException(string message)
      : base(message) {
      errorCode = ErrorCodes.GetTotalsException;
    }

    public GetTotalsException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.GetTotalsException;
    }

    public GetTotalsException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Failures while fetching the table named Tred here; the text is Locals.ExGetTredTable and the
  /// code ErrorCodes.GetTredTableException.
  /// </summary>
  public class GetTredTableException : GripsNowException {
    public GetTredTableException(Exception innerexception)
      : base(Locals.ExGetTredTable, innerexception) {
      errorCode = ErrorCodes.GetTredTableException;
    }

    public GetTredTableException(string message)
      : base(message) {
      errorCode = ErrorCodes.GetTredTableException;
    }

    public GetTredTableException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.GetTredTableException;
    }

    public GetTredTableException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Takes its default text from Locals.MsgExConfirmation, which carries a Msg prefix unlike the
  /// other Ex entries, and its code from ErrorCodes.ConfirmationException.
  /// </summary>
  public class ConfirmRequestException : GripsNowException {
    public ConfirmRequestException(Exception innerexception)
      : base(Locals.MsgExConfirmation, innerexception) {
      errorCode = ErrorCodes.ConfirmationException;
    }

    public ConfirmRequestException(string message)
      : base(message) {
      errorCode = ErrorCodes.ConfirmationException;
    }

    public ConfirmRequestException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ConfirmationException;
    }

    public ConfirmRequestException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// Has a parameterless form with Locals.ExConfigFileDoesNotExist but no inner-only form, so
  /// wrapping a cause also needs a message.
  /// </summary>
  public class ConfigfileDoesNotExistsException : GripsNowException {
    public ConfigfileDoesNotExistsException()
      : base(Locals.ExConfigFileDoesNotExist) {
      errorCode = ErrorCodes.ConfigfileDoesNotExistsException;
    }

    public ConfigfileDoesNotExistsException(string message)
      : base(message) {
      errorCode = ErrorCodes.ConfigfileDoesNotExistsException;
    }

    public ConfigfileDoesNotExistsException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ConfigfileDoesNotExistsException;
    }

    public ConfigfileDoesNotExistsException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }

  /// <summary>
  /// The code for the first three forms is ErrorCodes.ResultToPrinterException, whose name differs
  /// from the class name.
  /// </summary>
  public class PrinterNotAccessibleException : GripsNowException {
    public PrinterNotAccessibleException()
      : base(Locals.ExConfigFileDoesNotExist) {
      errorCode = ErrorCodes.ResultToPrinterException;
    }

    /// <summary>
    /// A custom message keeps ErrorCodes.ResultToPrinterException, so only the text tells one
    /// printer failure from another.
    /// </summary>
    public PrinterNotAccessibleException(string message)
      : base(message) {
      errorCode = ErrorCodes.ResultToPrinterException;
    }

    public PrinterNotAccessibleException(string message, Exception innerexception)
      : base(message, innerexception) {
      errorCode = ErrorCodes.ResultToPrinterException;
    }

    public PrinterNotAccessibleException(string message, Exception innerexception, ErrorCodes errorCode)
      : base(message, innerexception, errorCode) {
    }
  }  
}
