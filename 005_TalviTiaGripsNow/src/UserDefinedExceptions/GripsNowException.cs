/*
 * Defines the application's exception type together with its numeric error codes.
 * GripsNowException extends ApplicationException with an ErrorCode, which stays None unless the
 * three-argument constructor or the property setter supplies one. The nested ErrorCodes enum gives
 * each failure an explicit number: OK is 0, None is 99999, and the specific errors run
 * consecutively from 90001 to 90100. GetInvalidArgumentEx is a factory that picks a localized
 * message for an argument-related code and wraps the message and the code in an
 * InvalidArgumentException, which the caller then throws.
 */
using System;
using TalviTia.GripsNow.localization;

namespace TalviTia.GripsNow.UserDefinedExceptions
{
    /// <summary>
    /// This class defines all TalviTia.GripsNow UserDefinedExceptions
    /// </summary>
    public class GripsNowException : ApplicationException
    {
        #region Enums

        /// <summary>
        /// Enum of all ErrorCodes which are required by this file.
        /// </summary>
        public enum ErrorCodes
        {

            #region Importand Note

            //Don't rename any mapped old error messages
            //egal if they are not used any more
            //only extend list

            #endregion Importand Note

            OK = 0,

            /// <summary>
            /// Default code for exceptions created without one. It lies outside the 90001 to 90100
            /// block, so it never equals a specific error code.
            /// </summary>
            None = 99999,

            /// <summary>
            /// Configurations file does not exists.
            /// </summary>
            ConfigfileDoesNotExistsException = 90001,

            /// <summary>
            /// Every specific code is assigned explicitly, so reordering or inserting members
            /// leaves the number each existing error reports unchanged; a new code continues after
            /// 90100.
            /// </summary>
            DirectoryInvalidException = 90002,

            /// <summary>
            /// Input file or output folder is missing
            /// </summary>
            InputFileAndOutputFolderInvalidException = 90003,

            /// <summary>
            /// No keyword in args found.
            /// </summary>
            NoKeywordInArgsFoundException = 90004,

            OpenCoordinatorServiceException = 90005,

            OpenSerialPortException = 90006,

            CloseCoordinatorServiceException = 90007,

            CloseSerialPortException = 90008,

            CustomClientChannelAddBehaviorsException = 90009,

            CustomClientChannelCreateBindingException = 90010,

            CustomClientChannelCreateDescriptionException = 90011,

            CustomClientChannelGetBindingException = 90012,

            CustomClientChannelGetIdentityException = 90013,

            CustomClientChannelInitializeEndpointException = 90014,

            CustomClientChannelInvalidConfigurationPathException = 90015,

            PrintException = 90016,

            ReadPrinterPropertiesDllConfigException = 90017,

            ResultToPrinterException = 90018,

            ResultToRenderTSP600Exception = 90019,

            ReadDllConfigException = 90020,

            ReadExeConfigException = 90021,

            ReadFromBinaryException = 90022,

            ReadFromXMLException = 90023,

            WriteException = 90024,

            WriteLineException = 90025,

            WriteToBinaryException = 90026,

            WriteToFileException = 90027,

            WriteToXMLException = 90028,

            IssueChequeException = 90029,

            IssueRenderedChequeException = 90030,

            DoublePaymentInfoException = 90031,

            EligibleRequestException = 90032,

            GetDeskConfigurationException = 90033,

            GetGlobalConfigurationException = 90034,

            GetStatusException = 90035,

            HandleWCFResultsException = 90036,

            InitSerialPortConfigException = 90037,

            ArgumentValidationFailedException = 90038,

            CheckIsTouristEligibleException = 90039,

            ReIssueChequeException = 90040,

            ReissueChequeRenderedException = 90041,

            ReissueRequestInvalidException = 90042,

            TransactionSearchException = 90043,

            VoidChequeException = 90044,

            /// <summary>
            /// The Validate codes 90045 to 90053 and ArgumentValidationFailedException have no case
            /// in GetInvalidArgumentEx, so if passed to it they get the generic unknown-argument
            /// message.
            /// </summary>
            ValidateTransactionSearchParametersException = 90045,

            ValidateVoidRequestException = 90046,

            ValidateBankTransferException = 90047,

            ValidateChequeDetailsException = 90048,

            ValidateChequeRequestException = 90049,

            ValidatePaymentInformationException = 90050,

            ValidateReissueRequestException = 90051,

            ValidateShopInfoException = 90052,

            ValidateCreditCardInformationException = 90053,

            /// <summary>
            /// Each code from 90054 to 90064, and also 90089, has its own message in
            /// GetInvalidArgumentEx.
            /// </summary>
            NullBankChequeException = 90054,

            NullChequeDetailsException = 90055,

            NullEligibleRequestException = 90056,

            NullIssueChequeRequestException = 90057,

            NullorEmptyAmountsException = 90058,

            NullorEmptyCreditcardNumberException = 90059,

            NullPaymentInformationException = 90060,

            NullReIssueRequestException = 90061,

            NullShopInformationException = 90062,

            NullTransactionSearchParameterException = 90063,

            NullVoidRequestException = 90064,

            /// <summary>
            /// Of the invalid-value codes 90065 to 90087, GetInvalidArgumentEx gives its own
            /// message to each one except InvalidBankNameException (90072), which gets the generic
            /// unknown-argument text.
            /// </summary>
            InvalidAccountHolderException = 90065,

            InvalidAccountNumberException = 90066,

            InvalidAmountValuesException = 90067,

            InvalidAmountVATRateException = 90068,

            InvalidArrivalDepartureDateException = 90069,

            InvalidBankAddressException = 90070,

            InvalidBankCodeException = 90071,

            InvalidBankNameException = 90072,

            InvalidCardHolderNameException = 90073,

            InvalidCardNumberPrefixException = 90074,

            InvalidCreditcardNumberContainsWrongCharactersException = 90075,

            InvalidCreditcardNumberWrongLenghtException = 90076,

            InvalidShopIdentification = 90077,

            InvalidDocIdentifierOrTransactionIDException = 90078,

            InvalidExpirationMonthException = 90079,

            InvalidExpirationYearException = 90080,

            InvalidServiceIDException = 90081,

            InvalidCountryCodeException = 90082,

            InvalidShopIDException = 90083,

            InvalidTotalGrossAmountException = 90084,

            InvalidTouristFirstNameException = 90085,

            InvalidTouristLastNameException = 90086,

            InvalidTransactionIDException = 90087,

            TFSTransactionException = 90088,

            NullOrEmptyTransaktionIdsException = 90089,

            AmendChequeException = 90090,

            AmendRenderedChequeException = 90091,

            ConsolidateChequeException = 90092,

            ConsolidateRenderedChequeException = 90093,

            GetBlockedCountriesException = 90094,

            GetTotalsException = 90095,

            GetTredTableException = 90096,

            InvalidCultureTag = 90097,

            WriteDllConfigException = 90098,

            TredRequestNullExceptrion = 90099,

            ConfirmationException = 90100
        }
        #endregion Enums

        #region FactoryMethodes GetInvalidArgumentEx

        /// <summary>
        /// Factory methode
        /// </summary>
        public static InvalidArgumentException GetInvalidArgumentEx(ErrorCodes code)
        {
            // Starting from the generic unknown-argument message means that any code without a
            // case below still yields a message, for example PrintException or OK.
            string message = Locals.ExInvalidUnknownArgument;
            // The switch only replaces the message. The code that was passed in goes into the
            // result unchanged, whichever branch runs; 34 codes have a case of their own.
            switch (code)
            {
                case ErrorCodes.InvalidShopIDException: message = Locals.ExInvalidShopID;
                    break;
                case ErrorCodes.InvalidDocIdentifierOrTransactionIDException: message = Locals.ExInvalidDocIdentifierOrTransactionID;
                    break;
                case ErrorCodes.InvalidTotalGrossAmountException: message = Locals.ExInvalidTotalGrossAmount;
                    break;
                case ErrorCodes.InvalidCardNumberPrefixException: message = Locals.ExInvalidCardNumberPrefix;
                    break;
                case ErrorCodes.InvalidCountryCodeException: message = Locals.ExInvalidCountryCode;
                    break;
                case ErrorCodes.InvalidShopIdentification: message = Locals.ExInvalidShopIdentification;
                    break;
                case ErrorCodes.InvalidAmountVATRateException: message = Locals.ExInvalidAmountVATRate;
                    break;
                case ErrorCodes.InvalidAmountValuesException: message = Locals.ExInvalidAmountValues;
                    break;
                case ErrorCodes.InvalidServiceIDException: message = Locals.ExInvalidServiceId;
                    break;
                case ErrorCodes.InvalidAccountHolderException: message = Locals.ExInvalidAccountHolder;
                    break;
                case ErrorCodes.InvalidAccountNumberException: message = Locals.ExInvalidAccountNumber;
                    break;
                case ErrorCodes.InvalidBankAddressException: message = Locals.ExInvalidBankAddress;
                    break;
                case ErrorCodes.InvalidBankCodeException: message = Locals.ExInvalidBankCode;
                    break;
                case ErrorCodes.InvalidCardHolderNameException: message = Locals.ExInvalidCardHolderName;
                    break;
                case ErrorCodes.InvalidCreditcardNumberWrongLenghtException: message = Locals.ExInvalidCreditcardNumberWrongLenght;
                    break;
                case ErrorCodes.InvalidCreditcardNumberContainsWrongCharactersException: message = Locals.ExInvalidCreditcardNumberContainsWrongCharacters;
                    break;
                case ErrorCodes.InvalidExpirationMonthException: message = Locals.ExInvalidExpirationMonth;
                    break;
                case ErrorCodes.InvalidExpirationYearException: message = Locals.ExInvalidExpirationYear;
                    break;
                case ErrorCodes.InvalidArrivalDepartureDateException: message = Locals.ExInvalidArrivalDepartureDate;
                    break;
                case ErrorCodes.InvalidTouristFirstNameException: message = Locals.ExInvalidTouristFirstName;
                    break;
                case ErrorCodes.InvalidTouristLastNameException: message = Locals.ExInvalidTouristLastName;
                    break;
                case ErrorCodes.InvalidTransactionIDException: message = Locals.ExInvalidTransactionID;
                    break;
                case ErrorCodes.NullVoidRequestException: message = Locals.ExNullVoidRequest;
                    break;
                case ErrorCodes.NullEligibleRequestException: message = Locals.ExNullEligibleRequest;
                    break;
                case ErrorCodes.NullShopInformationException: message = Locals.ExNullShopInformation;
                    break;
                case ErrorCodes.NullReIssueRequestException: message = Locals.ExNullReIssueRequest;
                    break;
                case ErrorCodes.NullIssueChequeRequestException: message = Locals.ExNullIssueChequeRequest;
                    break;
                case ErrorCodes.NullChequeDetailsException: message = Locals.ExNullChequeDetails;
                    break;
                case ErrorCodes.NullPaymentInformationException: message = Locals.ExNullPaymentInformation;
                    break;
                case ErrorCodes.NullBankChequeException: message = Locals.ExNullBankCheque;
                    break;
                case ErrorCodes.NullTransactionSearchParameterException: message = Locals.ExNullTransactionSearchParameter;
                    break;
                case ErrorCodes.NullorEmptyAmountsException: message = Locals.ExNullorEmptyAmounts;
                    break;
                case ErrorCodes.NullorEmptyCreditcardNumberException: message = Locals.ExNullorEmptyCreditcardNumber;
                    break;
                case ErrorCodes.NullOrEmptyTransaktionIdsException: message = Locals.ExNullOrEmptyTransaktionIds;
                    break;
                default:
                    break;
            }

            // The exception is returned, not thrown, so the caller decides where to throw it. For
            // example, GetInvalidArgumentEx(ErrorCodes.InvalidShopIDException) carries
            // Locals.ExInvalidShopID and code 90083.
            return new InvalidArgumentException(message, code);

        }
        #endregion FactoryMethodes GetInvalidArgumentEx

        /// <summary>
        /// Starts as None. The first two constructors set None again, and only the three-argument
        /// constructor stores a code given by the caller.
        /// </summary>
        protected ErrorCodes errorCode = ErrorCodes.None;

        public GripsNowException(string message)
            : base(message)
        {
            // Exceptions built from a message alone therefore report ErrorCode 99999 until the
            // setter changes it.
            errorCode = ErrorCodes.None;
        }

        public GripsNowException(string message, Exception innerexception)
            : base(message, innerexception)
        {
            errorCode = ErrorCodes.None;
        }

        /// <summary>
        /// The only constructor that records a specific code; the message and inner exception are
        /// handed on to the ApplicationException constructor.
        /// </summary>
        public GripsNowException(string message, Exception innerexception, ErrorCodes errorCode)
            : base(message, innerexception)
        {
            this.errorCode = errorCode;
        }

        #region Properties
        /// <summary>
        /// Get/Set for enum ErrorCodes
        /// </summary>
        public ErrorCodes ErrorCode
        {
            get { return errorCode; }
            // The setter can attach or replace the code after construction, for example on an
            // exception made with the one-argument constructor.
            set { errorCode = value; }
        }
        #endregion Properties 
    }
}
