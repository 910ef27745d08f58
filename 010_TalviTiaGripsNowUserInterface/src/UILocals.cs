/*
 * Serves the entries of one embedded resource table as static properties, so interface code reads
 * localized text and images through members instead of raw key strings. Every getter forwards to a
 * single ResourceManager created on first use and passes the shared culture field, so one
 * assignment to Culture changes what all later reads return, program-wide. String members call
 * GetString, and image members call GetObject and cast the result to Bitmap. The class keeps no
 * copy of any value, so each read is a fresh lookup. Culture must be set before any read whose
 * text is meant to appear in that culture.
 */
namespace TalviTia.GripsNow.UserInterface
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to UILocals.resx (written by hand; no resource generator runs here).
    /// </summary>
    public class UILocals
    {
        /// <summary>
        /// The one manager that every property uses. It stays null until the ResourceManager getter
        /// first runs and is reused after that, so resource sets for each culture are loaded and
        /// cached by this single instance rather than once per property.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// The culture handed to every lookup. It starts out null, and with null the
        /// ResourceManager uses the calling thread's CurrentUICulture at the moment of the read.
        /// Two threads with different UI cultures can therefore read different text from the same
        /// property.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Builds the manager on first access from a base name and this class's assembly. The base
        /// name must equal the manifest name of the embedded .resources file, minus its extension.
        /// The constructor does not open that stream, so a mismatch only shows up at the first
        /// GetString or GetObject call, as a MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("TalviTia.GripsNow.UserInterface.UILocals", typeof(UILocals).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// A culture override that applies to every member in the process. The setter stores any
        /// value without checking it, and assigning null brings back the per-thread UI culture
        /// behaviour described at the field.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            // This assignment does not refresh text that has already been read and placed on
            // controls. Only reads made afterwards see the new culture, so screens built earlier
            // keep their old language until their getters are called again.
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each string getter passes its own member name as the key. GetString searches the
        /// requested culture, then its parent cultures, then the neutral table. It returns null if
        /// no table holds the key, and throws InvalidOperationException if the entry under that key
        /// is not a string.
        /// </summary>
        public static string AmountsEqualsZeroException
        {
            // Example of the search: with Culture set to fi-FI, the lookup tries the fi-FI
            // satellite, then fi, then the neutral resources in the main assembly, and returns the
            // first entry it finds.
            get { return ResourceManager.GetString("AmountsEqualsZeroException", resourceCulture); }
        }

        /// <summary>
        /// AmountsValid and AmountsValidData are two separate keys despite the shared stem. Editing
        /// one entry in the table never changes what the other returns.
        /// </summary>
        public static string AmountsValid
        {
            get { return ResourceManager.GetString("AmountsValid", resourceCulture); }
        }

        public static string AmountsValidData
        {
            get { return ResourceManager.GetString("AmountsValidData", resourceCulture); }
        }

        /// <summary>
        /// Keys are compared case-sensitively because the manager's IgnoreCase is left at its
        /// default of false. "BtnAddRow" here and "btnCancel" further down must therefore match the
        /// table names exactly, initial letter included.
        /// </summary>
        public static string BtnAddRow
        {
            get { return ResourceManager.GetString("BtnAddRow", resourceCulture); }
        }

        /// <summary>
        /// The key is the member name verbatim, including the all-capital suffix. A table entry
        /// written with any other casing would make this getter return null.
        /// </summary>
        public static string BtnResetMSR
        {
            get { return ResourceManager.GetString("BtnResetMSR", resourceCulture); }
        }

        public static string CaptionCustomerSearch
        {
            get { return ResourceManager.GetString("CaptionCustomerSearch", resourceCulture); }
        }

        /// <summary>
        /// CaptionError and CaptionInfo are separate from the four MsgCaption entries further down.
        /// They are distinct keys and share no text unless the table gives them the same value.
        /// </summary>
        public static string CaptionError
        {
            get { return ResourceManager.GetString("CaptionError", resourceCulture); }
        }

        public static string CaptionInfo
        {
            get { return ResourceManager.GetString("CaptionInfo", resourceCulture); }
        }

        public static string CaptionPhoneApproval
        {
            get { return ResourceManager.GetString("CaptionPhoneApproval", resourceCulture); }
        }

        /// <summary>
        /// The key keeps the mixed casing "VAtOff", unlike HeaderVATOff below. Because lookups are
        /// case-sensitive, the two cannot be merged by renaming only one of the table entries.
        /// </summary>
        public static string CaptionVAtOff
        {
            get { return ResourceManager.GetString("CaptionVAtOff", resourceCulture); }
        }

        /// <summary>
        /// Returned as one string, exactly as stored. This class does no splitting or parsing, and
        /// a missing entry arrives as null rather than as an empty list.
        /// </summary>
        public static string ConfigurationLanguagesList
        {
            get { return ResourceManager.GetString("ConfigurationLanguagesList", resourceCulture); }
        }

        public static string ConnectionError
        {
            get { return ResourceManager.GetString("ConnectionError", resourceCulture); }
        }

        /// <summary>
        /// The pattern is read from the table of the active culture, so two cultures can yield
        /// different patterns from this one member. Nothing here checks that the text is a valid
        /// date pattern.
        /// </summary>
        public static string DateFormat
        {
            get { return ResourceManager.GetString("DateFormat", resourceCulture); }
        }

        /// <summary>
        /// If this key were absent, the getter would return null. DateTime.ToString given a null
        /// format falls back to the general "G" pattern instead of throwing, so a missing entry
        /// would change output without any error.
        /// </summary>
        public static string DateTimeFormat
        {
            get { return ResourceManager.GetString("DateTimeFormat", resourceCulture); }
        }

        /// <summary>
        /// DateTimeValidations and DateValidations are kept apart from the two format entries
        /// above. They are returned unparsed and have no link to DateFormat or DateTimeFormat
        /// inside this class.
        /// </summary>
        public static string DateTimeValidations
        {
            get { return ResourceManager.GetString("DateTimeValidations", resourceCulture); }
        }

        public static string DateValidations
        {
            get { return ResourceManager.GetString("DateValidations", resourceCulture); }
        }

        /// <summary>
        /// Returns text only. Nothing in this class throws with it or checks any argument.
        /// </summary>
        public static string ErrGripsMXReportArgument
        {
            get { return ResourceManager.GetString("ErrGripsMXReportArgument", resourceCulture); }
        }

        /// <summary>
        /// Ex-prefixed members return message text, not exception objects. These getters return
        /// null when a key is missing, and an exception built with a null message reports its
        /// type's default message instead.
        /// </summary>
        public static string ExCreatingNewRow
        {
            get { return ResourceManager.GetString("ExCreatingNewRow", resourceCulture); }
        }

        public static string ExInvalidAmountsSpecified
        {
            get { return ResourceManager.GetString("ExInvalidAmountsSpecified", resourceCulture); }
        }

        /// <summary>
        /// This long key has to match the table entry character for character. Any mismatch returns
        /// null without raising an error.
        /// </summary>
        public static string ExInvalidConfigurationInvalidDefaultValue
        {
            get { return ResourceManager.GetString("ExInvalidConfigurationInvalidDefaultValue", resourceCulture); }
        }

        public static string ExInvalidCultureTag
        {
            get { return ResourceManager.GetString("ExInvalidCultureTag", resourceCulture); }
        }

        public static string ExInvalidFile
        {
            get { return ResourceManager.GetString("ExInvalidFile", resourceCulture); }
        }

        /// <summary>
        /// ExMixOfLuxuryAndStandard, ExNoLuxuryAvailable, ExNoStandardAvailable and
        /// ExStandardIncoherent are four independent entries. This class makes no choice among
        /// them.
        /// </summary>
        public static string ExMixOfLuxuryAndStandard
        {
            get { return ResourceManager.GetString("ExMixOfLuxuryAndStandard", resourceCulture); }
        }

        public static string ExNoLuxuryAvailable
        {
            get { return ResourceManager.GetString("ExNoLuxuryAvailable", resourceCulture); }
        }

        public static string ExNoStandardAvailable
        {
            get { return ResourceManager.GetString("ExNoStandardAvailable", resourceCulture); }
        }

        public static string ExStandardIncoherent
        {
            get { return ResourceManager.GetString("ExStandardIncoherent", resourceCulture); }
        }

        /// <summary>
        /// The key is spelled exactly like the member name. The property name and the key are two
        /// separate literals: renaming only the property keeps the lookup working, while changing
        /// only the key string makes the getter return null.
        /// </summary>
        public static string ExTouristCountryNotEligable
        {
            get { return ResourceManager.GetString("ExTouristCountryNotEligable", resourceCulture); }
        }

        /// <summary>
        /// Like every string member here, each Header-prefixed getter makes one GetString call per
        /// read. The class holds no value between reads.
        /// </summary>
        public static string HeaderAddress
        {
            get { return ResourceManager.GetString("HeaderAddress", resourceCulture); }
        }

        public static string HeaderBankTransfer
        {
            get { return ResourceManager.GetString("HeaderBankTransfer", resourceCulture); }
        }

        public static string HeaderCreditCard
        {
            get { return ResourceManager.GetString("HeaderCreditCard", resourceCulture); }
        }

        public static string HeaderDetailedAmounts
        {
            get { return ResourceManager.GetString("HeaderDetailedAmounts", resourceCulture); }
        }

        public static string HeaderService
        {
            get { return ResourceManager.GetString("HeaderService", resourceCulture); }
        }

        public static string HeaderVATOff
        {
            get { return ResourceManager.GetString("HeaderVATOff", resourceCulture); }
        }

        /// <summary>
        /// InfoForBasic and InfoForDetailed are read separately. Nothing here selects one of them
        /// based on a mode.
        /// </summary>
        public static string InfoForBasic
        {
            get { return ResourceManager.GetString("InfoForBasic", resourceCulture); }
        }

        public static string InfoForDetailed
        {
            get { return ResourceManager.GetString("InfoForDetailed", resourceCulture); }
        }

        /// <summary>
        /// InvalidCCNumber and MsgInvalidCreditCard further down are distinct keys. The two
        /// messages can therefore differ in each culture and have to be translated independently.
        /// </summary>
        public static string InvalidCCNumber
        {
            get { return ResourceManager.GetString("InvalidCCNumber", resourceCulture); }
        }

        public static string InvalidDate
        {
            get { return ResourceManager.GetString("InvalidDate", resourceCulture); }
        }

        public static string LoginWrongUsernamePassword
        {
            get { return ResourceManager.GetString("LoginWrongUsernamePassword", resourceCulture); }
        }

        /// <summary>
        /// Image getters call GetObject, which returns object, and cast the result to Bitmap. A
        /// missing key gives null, and casting null succeeds, so the property yields null. An entry
        /// of another type, such as an icon or a string, makes the cast throw InvalidCastException.
        /// </summary>
        public static System.Drawing.Bitmap Logotype_TalviTia_RGB_60
        {
            // Images follow the same culture fallback as strings. A satellite table may supply its
            // own picture under this key, while other cultures get the neutral one.
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Logotype_TalviTia_RGB_60", resourceCulture); }
        }

        /// <summary>
        /// Reading this property needs System.Drawing to be available at run time, since both the
        /// cast and the returned type come from that library.
        /// </summary>
        public static System.Drawing.Bitmap Logotype_Tax_Free_RGB_60
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Logotype_Tax_Free_RGB_60", resourceCulture); }
        }

        /// <summary>
        /// The Menu-prefixed members share only the common rule that the key equals the member
        /// name. There is no other logic tying the group together.
        /// </summary>
        public static string MenuEdit
        {
            get { return ResourceManager.GetString("MenuEdit", resourceCulture); }
        }

        public static string MenuFile
        {
            get { return ResourceManager.GetString("MenuFile", resourceCulture); }
        }

        public static string MenuHelp
        {
            get { return ResourceManager.GetString("MenuHelp", resourceCulture); }
        }

        public static string MenuSearch
        {
            get { return ResourceManager.GetString("MenuSearch", resourceCulture); }
        }

        /// <summary>
        /// This is text for the menu entry only. Nothing here voids or tracks a cheque.
        /// </summary>
        public static string MenuVoidLastIssuedCheque
        {
            get { return ResourceManager.GetString("MenuVoidLastIssuedCheque", resourceCulture); }
        }

        public static string MenuWizard
        {
            get { return ResourceManager.GetString("MenuWizard", resourceCulture); }
        }

        /// <summary>
        /// The key keeps the spelling "Caracter" exactly as the member name has it. Changing the
        /// spelling in only the table, or only in this string literal, breaks the lookup and the
        /// getter returns null.
        /// </summary>
        public static string MsgAddressCityInvalidCaracter
        {
            get { return ResourceManager.GetString("MsgAddressCityInvalidCaracter", resourceCulture); }
        }

        /// <summary>
        /// The same rule applies to "ToHigh": the key and the member spelling are identical and
        /// must stay identical to the table name.
        /// </summary>
        public static string MsgAmountValueToHigh
        {
            get { return ResourceManager.GetString("MsgAmountValueToHigh", resourceCulture); }
        }

        public static string MsgBarcodeNotSupported
        {
            get { return ResourceManager.GetString("MsgBarcodeNotSupported", resourceCulture); }
        }

        /// <summary>
        /// The four MsgCaption members are independent of CaptionError and CaptionInfo above. Each
        /// one reads its own key.
        /// </summary>
        public static string MsgCaptionConfirmation
        {
            get { return ResourceManager.GetString("MsgCaptionConfirmation", resourceCulture); }
        }

        public static string MsgCaptionInformation
        {
            get { return ResourceManager.GetString("MsgCaptionInformation", resourceCulture); }
        }

        public static string MsgCaptionQuestion
        {
            get { return ResourceManager.GetString("MsgCaptionQuestion", resourceCulture); }
        }

        public static string MsgCaptionWarning
        {
            get { return ResourceManager.GetString("MsgCaptionWarning", resourceCulture); }
        }

        public static string MsgChequeWrongShop
        {
            get { return ResourceManager.GetString("MsgChequeWrongShop", resourceCulture); }
        }

        /// <summary>
        /// MsgConfigurationChanged, MsgManualRestartRequired and labConfigRestartWarning are three
        /// separate entries. Changing the wording of one leaves the others untouched.
        /// </summary>
        public static string MsgConfigurationChanged
        {
            get { return ResourceManager.GetString("MsgConfigurationChanged", resourceCulture); }
        }

        public static string MsgConfirmQuestion
        {
            get { return ResourceManager.GetString("MsgConfirmQuestion", resourceCulture); }
        }

        /// <summary>
        /// This getter never calls string.Format. Any placeholders in the stored text come back
        /// unfilled, and the caller has to supply the values.
        /// </summary>
        public static string MsgDeleteRowMsgBox
        {
            get { return ResourceManager.GetString("MsgDeleteRowMsgBox", resourceCulture); }
        }

        public static string MsgDocIdInvalid
        {
            get { return ResourceManager.GetString("MsgDocIdInvalid", resourceCulture); }
        }

        /// <summary>
        /// MsgDuplicateReceiptNumber and MsgWarningSameNumberSameDate are distinct keys, each read
        /// through its own member.
        /// </summary>
        public static string MsgDuplicateReceiptNumber
        {
            get { return ResourceManager.GetString("MsgDuplicateReceiptNumber", resourceCulture); }
        }

        public static string MsgErrorCCNotSupported
        {
            get { return ResourceManager.GetString("MsgErrorCCNotSupported", resourceCulture); }
        }

        public static string MsgErrorUnknown
        {
            get { return ResourceManager.GetString("MsgErrorUnknown", resourceCulture); }
        }

        /// <summary>
        /// MsgExColumnName sorts among the Msg members by ordinal order of its key, after
        /// MsgErrorUnknown, because 'x' follows 'r'.
        /// </summary>
        public static string MsgExColumnName
        {
            get { return ResourceManager.GetString("MsgExColumnName", resourceCulture); }
        }

        public static string MsgGoodDescriptionAlreadyExisting
        {
            get { return ResourceManager.GetString("MsgGoodDescriptionAlreadyExisting", resourceCulture); }
        }

        public static string MsgGoodDescriptionShouldNotBeEmpty
        {
            get { return ResourceManager.GetString("MsgGoodDescriptionShouldNotBeEmpty", resourceCulture); }
        }

        public static string MsgGoodIDAlreadyExisting
        {
            get { return ResourceManager.GetString("MsgGoodIDAlreadyExisting", resourceCulture); }
        }

        /// <summary>
        /// Returns message text only. No identifier value is inspected or compared with zero here.
        /// </summary>
        public static string MsgGoodIDShouldNotBeZero
        {
            get { return ResourceManager.GetString("MsgGoodIDShouldNotBeZero", resourceCulture); }
        }

        public static string MsgInvalidCreditCard
        {
            get { return ResourceManager.GetString("MsgInvalidCreditCard", resourceCulture); }
        }

        /// <summary>
        /// The three MsgInvoiceNumber members read three separate keys. This class does no
        /// validation of invoice numbers itself.
        /// </summary>
        public static string MsgInvoiceNumberIllegalCharacters
        {
            get { return ResourceManager.GetString("MsgInvoiceNumberIllegalCharacters", resourceCulture); }
        }

        public static string MsgInvoiceNumberInvalid
        {
            get { return ResourceManager.GetString("MsgInvoiceNumberInvalid", resourceCulture); }
        }

        public static string MsgInvoiceNumberToLong
        {
            get { return ResourceManager.GetString("MsgInvoiceNumberToLong", resourceCulture); }
        }

        public static string MsgMSRDriverNotFound
        {
            get { return ResourceManager.GetString("MsgMSRDriverNotFound", resourceCulture); }
        }

        public static string MsgMSREmptyPort
        {
            get { return ResourceManager.GetString("MsgMSREmptyPort", resourceCulture); }
        }

        /// <summary>
        /// MsgMSRError and MsgMSRError2 are distinct keys. The trailing 2 is part of the key
        /// string, not an index, and no member is chosen by number.
        /// </summary>
        public static string MsgMSRError
        {
            get { return ResourceManager.GetString("MsgMSRError", resourceCulture); }
        }

        public static string MsgMSRError2
        {
            get { return ResourceManager.GetString("MsgMSRError2", resourceCulture); }
        }

        public static string MsgMSRPortChanged
        {
            get { return ResourceManager.GetString("MsgMSRPortChanged", resourceCulture); }
        }

        /// <summary>
        /// In ordinal key order this member follows MsgMSRPortChanged, because uppercase 'S' (83)
        /// sorts before lowercase 'a' (97). The file keeps that ordering throughout, so a new
        /// member belongs at its ordinal position, not its dictionary-alphabetical one.
        /// </summary>
        public static string MsgManualRestartRequired
        {
            get { return ResourceManager.GetString("MsgManualRestartRequired", resourceCulture); }
        }

        public static string MsgMinimumPurchase
        {
            get { return ResourceManager.GetString("MsgMinimumPurchase", resourceCulture); }
        }

        public static string MsgPassportNumberInvalidCaracter
        {
            get { return ResourceManager.GetString("MsgPassportNumberInvalidCaracter", resourceCulture); }
        }

        /// <summary>
        /// MsgPosUIInvalidAmount0 to MsgPosUIInvalidAmount3 are four fixed keys. There is no
        /// indexed accessor, so a suffix outside 0 to 3 has no member, and each variant must be
        /// read through its own property.
        /// </summary>
        public static string MsgPosUIInvalidAmount0
        {
            get { return ResourceManager.GetString("MsgPosUIInvalidAmount0", resourceCulture); }
        }

        public static string MsgPosUIInvalidAmount1
        {
            get { return ResourceManager.GetString("MsgPosUIInvalidAmount1", resourceCulture); }
        }

        public static string MsgPosUIInvalidAmount2
        {
            get { return ResourceManager.GetString("MsgPosUIInvalidAmount2", resourceCulture); }
        }

        public static string MsgPosUIInvalidAmount3
        {
            get { return ResourceManager.GetString("MsgPosUIInvalidAmount3", resourceCulture); }
        }

        /// <summary>
        /// MsgQuestionClearCheque and MsgQuestionClearFilledCheque are two entries. This class does
        /// not decide which one applies.
        /// </summary>
        public static string MsgQuestionClearCheque
        {
            get { return ResourceManager.GetString("MsgQuestionClearCheque", resourceCulture); }
        }

        public static string MsgQuestionClearFilledCheque
        {
            get { return ResourceManager.GetString("MsgQuestionClearFilledCheque", resourceCulture); }
        }

        public static string MsgQuestionCloseApplication
        {
            get { return ResourceManager.GetString("MsgQuestionCloseApplication", resourceCulture); }
        }

        public static string MsgQuestionMSRError
        {
            get { return ResourceManager.GetString("MsgQuestionMSRError", resourceCulture); }
        }

        /// <summary>
        /// The key is spelled "Favorit" exactly as the member name. It must match the table entry
        /// in that form for the lookup to succeed.
        /// </summary>
        public static string MsgQuestionRemoveFromFavorit
        {
            get { return ResourceManager.GetString("MsgQuestionRemoveFromFavorit", resourceCulture); }
        }

        public static string MsgQuestionUseCash
        {
            get { return ResourceManager.GetString("MsgQuestionUseCash", resourceCulture); }
        }

        /// <summary>
        /// MsgSearchNotRegNothingFound and MsgSearchNothingFound are separate keys. One name is not
        /// a fallback for the other.
        /// </summary>
        public static string MsgSearchNotRegNothingFound
        {
            get { return ResourceManager.GetString("MsgSearchNotRegNothingFound", resourceCulture); }
        }

        public static string MsgSearchNothingFound
        {
            get { return ResourceManager.GetString("MsgSearchNothingFound", resourceCulture); }
        }

        /// <summary>
        /// MsgSearchResult is separate from labSearchFound further down. Each is looked up under
        /// its own key.
        /// </summary>
        public static string MsgSearchResult
        {
            get { return ResourceManager.GetString("MsgSearchResult", resourceCulture); }
        }

        public static string MsgTrunkReceiptNumber
        {
            get { return ResourceManager.GetString("MsgTrunkReceiptNumber", resourceCulture); }
        }

        public static string MsgValidationCaption
        {
            get { return ResourceManager.GetString("MsgValidationCaption", resourceCulture); }
        }

        /// <summary>
        /// This key uses a third casing, "VatOff", which differs from CaptionVAtOff and
        /// HeaderVATOff. Because lookups are case-sensitive, all three are distinct entries.
        /// </summary>
        public static string MsgVatOffNotification
        {
            get { return ResourceManager.GetString("MsgVatOffNotification", resourceCulture); }
        }

        public static string MsgVoidCaption
        {
            get { return ResourceManager.GetString("MsgVoidCaption", resourceCulture); }
        }

        /// <summary>
        /// MsgVoidCaption and MsgVoidResultOk are read independently. Neither getter depends on the
        /// other.
        /// </summary>
        public static string MsgVoidResultOk
        {
            get { return ResourceManager.GetString("MsgVoidResultOk", resourceCulture); }
        }

        public static string MsgWarnCCEnter
        {
            get { return ResourceManager.GetString("MsgWarnCCEnter", resourceCulture); }
        }

        public static string MsgWarningConsolidate2Amend
        {
            get { return ResourceManager.GetString("MsgWarningConsolidate2Amend", resourceCulture); }
        }

        public static string MsgWarningNoBarcode
        {
            get { return ResourceManager.GetString("MsgWarningNoBarcode", resourceCulture); }
        }

        public static string MsgWarningNoSearchFilled
        {
            get { return ResourceManager.GetString("MsgWarningNoSearchFilled", resourceCulture); }
        }

        /// <summary>
        /// Returned as stored. This class keeps no list of valid types and applies no check of its
        /// own.
        /// </summary>
        public static string MsgWarningNotValidGoodTypeList
        {
            get { return ResourceManager.GetString("MsgWarningNotValidGoodTypeList", resourceCulture); }
        }

        public static string MsgWarningReceiptDate
        {
            get { return ResourceManager.GetString("MsgWarningReceiptDate", resourceCulture); }
        }

        public static string MsgWarningSameNumberSameDate
        {
            get { return ResourceManager.GetString("MsgWarningSameNumberSameDate", resourceCulture); }
        }

        /// <summary>
        /// NotificationNo and NotificationYes are separate from VABtnNo, VABtnYes, btnOK and
        /// btnCancel. Each dialog reads its own keys, so similar captions can differ per culture.
        /// </summary>
        public static string NotificationNo
        {
            get { return ResourceManager.GetString("NotificationNo", resourceCulture); }
        }

        public static string NotificationPlusHeader
        {
            get { return ResourceManager.GetString("NotificationPlusHeader", resourceCulture); }
        }

        public static string NotificationPlusText
        {
            get { return ResourceManager.GetString("NotificationPlusText", resourceCulture); }
        }

        public static string NotificationYes
        {
            get { return ResourceManager.GetString("NotificationYes", resourceCulture); }
        }

        public static string PosCaption
        {
            get { return ResourceManager.GetString("PosCaption", resourceCulture); }
        }

        /// <summary>
        /// PrevCustomer returns a Bitmap, although its capitalised name looks like the string
        /// members around it. Its key is not case-folded, so it is unrelated to cmdPrevCustomer (a
        /// string) and to prevCheque (another image).
        /// </summary>
        public static System.Drawing.Bitmap PrevCustomer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PrevCustomer", resourceCulture); }
        }

        /// <summary>
        /// ReceiptSearchConnectivityError and ConnectionError are separate keys. Neither falls back
        /// to the other when missing.
        /// </summary>
        public static string ReceiptSearchConnectivityError
        {
            get { return ResourceManager.GetString("ReceiptSearchConnectivityError", resourceCulture); }
        }

        /// <summary>
        /// Each State-prefixed member reads its own key. This class holds no notion of a current
        /// state.
        /// </summary>
        public static string StateAmend
        {
            get { return ResourceManager.GetString("StateAmend", resourceCulture); }
        }

        public static string StateCheck
        {
            get { return ResourceManager.GetString("StateCheck", resourceCulture); }
        }

        public static string StateConsolidate
        {
            get { return ResourceManager.GetString("StateConsolidate", resourceCulture); }
        }

        public static string StateDownloadBlockedCountries
        {
            get { return ResourceManager.GetString("StateDownloadBlockedCountries", resourceCulture); }
        }

        public static string StateDownloadDeskConfig
        {
            get { return ResourceManager.GetString("StateDownloadDeskConfig", resourceCulture); }
        }

        public static string StateDownloadGlobalConfig
        {
            get { return ResourceManager.GetString("StateDownloadGlobalConfig", resourceCulture); }
        }

        /// <summary>
        /// StateDownloadTredConfig and cmdGetTred are distinct entries, even though both contain
        /// "Tred". Each must exist in the table under its exact name.
        /// </summary>
        public static string StateDownloadTredConfig
        {
            get { return ResourceManager.GetString("StateDownloadTredConfig", resourceCulture); }
        }

        public static string StateInvalidArrivalDate
        {
            get { return ResourceManager.GetString("StateInvalidArrivalDate", resourceCulture); }
        }

        /// <summary>
        /// StateInvalidEntry and the eight StateInvalidEntry-prefixed members that follow are
        /// independent keys. The shorter one is not used as a default for the longer ones.
        /// </summary>
        public static string StateInvalidEntry
        {
            get { return ResourceManager.GetString("StateInvalidEntry", resourceCulture); }
        }

        public static string StateInvalidEntryCountry
        {
            get { return ResourceManager.GetString("StateInvalidEntryCountry", resourceCulture); }
        }

        public static string StateInvalidEntryDateOfBirth
        {
            get { return ResourceManager.GetString("StateInvalidEntryDateOfBirth", resourceCulture); }
        }

        public static string StateInvalidEntryFirstName
        {
            get { return ResourceManager.GetString("StateInvalidEntryFirstName", resourceCulture); }
        }

        public static string StateInvalidEntryLastName
        {
            get { return ResourceManager.GetString("StateInvalidEntryLastName", resourceCulture); }
        }

        public static string StateInvalidEntryPassport
        {
            get { return ResourceManager.GetString("StateInvalidEntryPassport", resourceCulture); }
        }

        public static string StateInvalidEntryPort
        {
            get { return ResourceManager.GetString("StateInvalidEntryPort", resourceCulture); }
        }

        public static string StateInvalidEntryResidence
        {
            get { return ResourceManager.GetString("StateInvalidEntryResidence", resourceCulture); }
        }

        public static string StateInvalidExpirationDate
        {
            get { return ResourceManager.GetString("StateInvalidExpirationDate", resourceCulture); }
        }

        public static string StateInvalidStaffId
        {
            get { return ResourceManager.GetString("StateInvalidStaffId", resourceCulture); }
        }

        public static string StateInvalidToken
        {
            get { return ResourceManager.GetString("StateInvalidToken", resourceCulture); }
        }

        public static string StateLabel
        {
            get { return ResourceManager.GetString("StateLabel", resourceCulture); }
        }

        public static string StateNewCheque
        {
            get { return ResourceManager.GetString("StateNewCheque", resourceCulture); }
        }

        /// <summary>
        /// The key ends in "Notfound" with a lowercase "f". A table entry spelled with an uppercase
        /// "F" would not be found.
        /// </summary>
        public static string StatePLUNotfound
        {
            get { return ResourceManager.GetString("StatePLUNotfound", resourceCulture); }
        }

        public static string StatePrint
        {
            get { return ResourceManager.GetString("StatePrint", resourceCulture); }
        }

        public static string StateReady
        {
            get { return ResourceManager.GetString("StateReady", resourceCulture); }
        }

        public static string StateRealTimeCalc
        {
            get { return ResourceManager.GetString("StateRealTimeCalc", resourceCulture); }
        }

        public static string StateSearch
        {
            get { return ResourceManager.GetString("StateSearch", resourceCulture); }
        }

        public static string StateTokenDisabled
        {
            get { return ResourceManager.GetString("StateTokenDisabled", resourceCulture); }
        }

        public static string StateVoid
        {
            get { return ResourceManager.GetString("StateVoid", resourceCulture); }
        }

        /// <summary>
        /// ToolTipTravellerFee and labTravellerFee further down are two keys. The tooltip text does
        /// not fall back to the label text.
        /// </summary>
        public static string ToolTipTravellerFee
        {
            get { return ResourceManager.GetString("ToolTipTravellerFee", resourceCulture); }
        }

        public static string VABtnNo
        {
            get { return ResourceManager.GetString("VABtnNo", resourceCulture); }
        }

        public static string VABtnYes
        {
            get { return ResourceManager.GetString("VABtnYes", resourceCulture); }
        }

        public static string VATOffCCInvalid
        {
            get { return ResourceManager.GetString("VATOffCCInvalid", resourceCulture); }
        }

        /// <summary>
        /// "VATOffCCInvalid" sorts before "ValidationReceiptNumber" in ordinal order because
        /// uppercase 'A' precedes lowercase 'a'. That is why this member comes last in the
        /// uppercase block.
        /// </summary>
        public static string ValidationReceiptNumber
        {
            get { return ResourceManager.GetString("ValidationReceiptNumber", resourceCulture); }
        }

        /// <summary>
        /// This is the first member whose key starts with a lowercase letter. In ordinal order all
        /// such keys come after every uppercase-initial key, so the btn, cmd, col and lab members
        /// follow ValidationReceiptNumber.
        /// </summary>
        public static string btnCancel
        {
            get { return ResourceManager.GetString("btnCancel", resourceCulture); }
        }

        /// <summary>
        /// btnConfigCancel and btnConfigSave are separate from btnCancel and btnOK. The
        /// configuration buttons read their own entries.
        /// </summary>
        public static string btnConfigCancel
        {
            get { return ResourceManager.GetString("btnConfigCancel", resourceCulture); }
        }

        public static string btnConfigSave
        {
            get { return ResourceManager.GetString("btnConfigSave", resourceCulture); }
        }

        /// <summary>
        /// btnCustSearchFind and btnCustSearchSelect are two keys. Each is looked up only when its
        /// property is read.
        /// </summary>
        public static string btnCustSearchFind
        {
            get { return ResourceManager.GetString("btnCustSearchFind", resourceCulture); }
        }

        public static string btnCustSearchSelect
        {
            get { return ResourceManager.GetString("btnCustSearchSelect", resourceCulture); }
        }

        /// <summary>
        /// The key is "btnOK" with both letters capitalised. Any other casing in the table makes
        /// this getter return null.
        /// </summary>
        public static string btnOK
        {
            get { return ResourceManager.GetString("btnOK", resourceCulture); }
        }

        public static string btnSearchClose
        {
            get { return ResourceManager.GetString("btnSearchClose", resourceCulture); }
        }

        /// <summary>
        /// calculateRefund is an image key, while cmdCalculateRefund further down is a string key.
        /// They differ in case and prefix and are unrelated entries in the table.
        /// </summary>
        public static System.Drawing.Bitmap calculateRefund
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("calculateRefund", resourceCulture); }
        }

        /// <summary>
        /// chequesearch is all lowercase, so it will not match a table entry with different
        /// capitalization, such as the form used by cmdChequeSearch.
        /// </summary>
        public static System.Drawing.Bitmap chequesearch
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("chequesearch", resourceCulture); }
        }

        /// <summary>
        /// The cmd-prefixed members return text only. None of them runs a command or checks whether
        /// one is available.
        /// </summary>
        public static string cmdAbout
        {
            get { return ResourceManager.GetString("cmdAbout", resourceCulture); }
        }

        public static string cmdAmendCheque
        {
            get { return ResourceManager.GetString("cmdAmendCheque", resourceCulture); }
        }

        public static string cmdCalculateRefund
        {
            get { return ResourceManager.GetString("cmdCalculateRefund", resourceCulture); }
        }

        public static string cmdChequeSearch
        {
            get { return ResourceManager.GetString("cmdChequeSearch", resourceCulture); }
        }

        public static string cmdConfigure
        {
            get { return ResourceManager.GetString("cmdConfigure", resourceCulture); }
        }

        public static string cmdCustomerSearch
        {
            get { return ResourceManager.GetString("cmdCustomerSearch", resourceCulture); }
        }

        public static string cmdDownloadConfig
        {
            get { return ResourceManager.GetString("cmdDownloadConfig", resourceCulture); }
        }

        public static string cmdEditCheque
        {
            get { return ResourceManager.GetString("cmdEditCheque", resourceCulture); }
        }

        public static string cmdExit
        {
            get { return ResourceManager.GetString("cmdExit", resourceCulture); }
        }

        public static string cmdGetBlockedCountries
        {
            get { return ResourceManager.GetString("cmdGetBlockedCountries", resourceCulture); }
        }

        public static string cmdGetDeskConfig
        {
            get { return ResourceManager.GetString("cmdGetDeskConfig", resourceCulture); }
        }

        public static string cmdGetGlobalConfig
        {
            get { return ResourceManager.GetString("cmdGetGlobalConfig", resourceCulture); }
        }

        public static string cmdGetTred
        {
            get { return ResourceManager.GetString("cmdGetTred", resourceCulture); }
        }

        /// <summary>
        /// cmdGripsMXReport and ErrGripsMXReportArgument are separate keys. One is not derived from
        /// the other.
        /// </summary>
        public static string cmdGripsMXReport
        {
            get { return ResourceManager.GetString("cmdGripsMXReport", resourceCulture); }
        }

        public static string cmdNewCheque
        {
            get { return ResourceManager.GetString("cmdNewCheque", resourceCulture); }
        }

        public static string cmdPrevCheque
        {
            get { return ResourceManager.GetString("cmdPrevCheque", resourceCulture); }
        }

        /// <summary>
        /// cmdPrevCustomer is a string. The image with a similar name is the PrevCustomer member
        /// above.
        /// </summary>
        public static string cmdPrevCustomer
        {
            get { return ResourceManager.GetString("cmdPrevCustomer", resourceCulture); }
        }

        public static string cmdPrintCheque
        {
            get { return ResourceManager.GetString("cmdPrintCheque", resourceCulture); }
        }

        public static string cmdReprintCheque
        {
            get { return ResourceManager.GetString("cmdReprintCheque", resourceCulture); }
        }

        public static string cmdReprintLastIssuedTaxFreeForm
        {
            get { return ResourceManager.GetString("cmdReprintLastIssuedTaxFreeForm", resourceCulture); }
        }

        /// <summary>
        /// This key extends cmdReprintLastIssuedTaxFreeForm by a suffix. The two are distinct
        /// entries, and ordinal order places this longer one directly after the shorter one.
        /// </summary>
        public static string cmdReprintLastIssuedTaxFreeFormMsgPrompt
        {
            get { return ResourceManager.GetString("cmdReprintLastIssuedTaxFreeFormMsgPrompt", resourceCulture); }
        }

        public static string cmdVoidCheque
        {
            get { return ResourceManager.GetString("cmdVoidCheque", resourceCulture); }
        }

        /// <summary>
        /// The four cmdWizard members are independent keys. Any ordering of the wizard steps lies
        /// outside this class.
        /// </summary>
        public static string cmdWizardCancel
        {
            get { return ResourceManager.GetString("cmdWizardCancel", resourceCulture); }
        }

        public static string cmdWizardFinish
        {
            get { return ResourceManager.GetString("cmdWizardFinish", resourceCulture); }
        }

        public static string cmdWizardNext
        {
            get { return ResourceManager.GetString("cmdWizardNext", resourceCulture); }
        }

        public static string cmdWizardPrevious
        {
            get { return ResourceManager.GetString("cmdWizardPrevious", resourceCulture); }
        }

        /// <summary>
        /// The col-prefixed members read column header text. No column binding or grid layout is
        /// defined here.
        /// </summary>
        public static string colCountryCode
        {
            get { return ResourceManager.GetString("colCountryCode", resourceCulture); }
        }

        public static string colDeleteRow
        {
            get { return ResourceManager.GetString("colDeleteRow", resourceCulture); }
        }

        public static string colGoodDescription
        {
            get { return ResourceManager.GetString("colGoodDescription", resourceCulture); }
        }

        public static string colGoodDetailDescription
        {
            get { return ResourceManager.GetString("colGoodDetailDescription", resourceCulture); }
        }

        public static string colGoodID
        {
            get { return ResourceManager.GetString("colGoodID", resourceCulture); }
        }

        public static string colGrossAmount
        {
            get { return ResourceManager.GetString("colGrossAmount", resourceCulture); }
        }

        public static string colIsLuxury
        {
            get { return ResourceManager.GetString("colIsLuxury", resourceCulture); }
        }

        public static string colMeasure
        {
            get { return ResourceManager.GetString("colMeasure", resourceCulture); }
        }

        public static string colNetAmount
        {
            get { return ResourceManager.GetString("colNetAmount", resourceCulture); }
        }

        public static string colPLU
        {
            get { return ResourceManager.GetString("colPLU", resourceCulture); }
        }

        public static string colPurchasePaymentMethod
        {
            get { return ResourceManager.GetString("colPurchasePaymentMethod", resourceCulture); }
        }

        public static string colQuantity
        {
            get { return ResourceManager.GetString("colQuantity", resourceCulture); }
        }

        public static string colReceiptDate
        {
            get { return ResourceManager.GetString("colReceiptDate", resourceCulture); }
        }

        public static string colReceiptNumber
        {
            get { return ResourceManager.GetString("colReceiptNumber", resourceCulture); }
        }

        public static string colRefundable
        {
            get { return ResourceManager.GetString("colRefundable", resourceCulture); }
        }

        public static string colSearchFirstname
        {
            get { return ResourceManager.GetString("colSearchFirstname", resourceCulture); }
        }

        public static string colSearchLastname
        {
            get { return ResourceManager.GetString("colSearchLastname", resourceCulture); }
        }

        public static string colSearchPassport
        {
            get { return ResourceManager.GetString("colSearchPassport", resourceCulture); }
        }

        public static string colUnitGrossAmount
        {
            get { return ResourceManager.GetString("colUnitGrossAmount", resourceCulture); }
        }

        /// <summary>
        /// colUnitNet and colUnitNetAmount are separate keys, even though one name is a prefix of
        /// the other. Ordinal order puts the shorter one first.
        /// </summary>
        public static string colUnitNet
        {
            get { return ResourceManager.GetString("colUnitNet", resourceCulture); }
        }

        public static string colUnitNetAmount
        {
            get { return ResourceManager.GetString("colUnitNetAmount", resourceCulture); }
        }

        public static string colUnitOfMeasure
        {
            get { return ResourceManager.GetString("colUnitOfMeasure", resourceCulture); }
        }

        public static string colUnitVATAmount
        {
            get { return ResourceManager.GetString("colUnitVATAmount", resourceCulture); }
        }

        public static string colVATAmount
        {
            get { return ResourceManager.GetString("colVATAmount", resourceCulture); }
        }

        /// <summary>
        /// colVATRate returns text as stored. Nothing here reads or formats a rate value.
        /// </summary>
        public static string colVATRate
        {
            get { return ResourceManager.GetString("colVATRate", resourceCulture); }
        }

        /// <summary>
        /// customersearch is an image key, separate from the string keys cmdCustomerSearch and
        /// CaptionCustomerSearch.
        /// </summary>
        public static System.Drawing.Bitmap customersearch
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("customersearch", resourceCulture); }
        }

        /// <summary>
        /// The underscore is part of the key. The table entry must be named document_edit exactly.
        /// </summary>
        public static System.Drawing.Bitmap document_edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("document_edit", resourceCulture); }
        }

        /// <summary>
        /// This member returns a Bitmap, not message text. Error messages are read through the
        /// string members such as CaptionError.
        /// </summary>
        public static System.Drawing.Bitmap error
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("error", resourceCulture); }
        }

        /// <summary>
        /// gbContingencyIssuing and labContingencyIssuingPrefix are two entries. Neither getter
        /// reads the other's key.
        /// </summary>
        public static string gbContingencyIssuing
        {
            get { return ResourceManager.GetString("gbContingencyIssuing", resourceCulture); }
        }

        /// <summary>
        /// Ordinal order places these two lPOSServer members before the lab members, because
        /// uppercase 'P' sorts before lowercase 'a'.
        /// </summary>
        public static string lPOSServer_Address
        {
            get { return ResourceManager.GetString("lPOSServer_Address", resourceCulture); }
        }

        /// <summary>
        /// lPOSServer_Port is distinct from labConfigWebPort and labConfigDevicePort. All three
        /// must exist separately in the table.
        /// </summary>
        public static string lPOSServer_Port
        {
            get { return ResourceManager.GetString("lPOSServer_Port", resourceCulture); }
        }

        public static string labAccount
        {
            get { return ResourceManager.GetString("labAccount", resourceCulture); }
        }

        public static string labAccountHolder
        {
            get { return ResourceManager.GetString("labAccountHolder", resourceCulture); }
        }

        public static string labBankAddress
        {
            get { return ResourceManager.GetString("labBankAddress", resourceCulture); }
        }

        public static string labBankName
        {
            get { return ResourceManager.GetString("labBankName", resourceCulture); }
        }

        /// <summary>
        /// labCarScheme and labVACardScheme are separate keys, each spelled exactly as its member.
        /// </summary>
        public static string labCarScheme
        {
            get { return ResourceManager.GetString("labCarScheme", resourceCulture); }
        }

        public static string labCardHolder
        {
            get { return ResourceManager.GetString("labCardHolder", resourceCulture); }
        }

        public static string labCardNumber
        {
            get { return ResourceManager.GetString("labCardNumber", resourceCulture); }
        }

        public static string labCode
        {
            get { return ResourceManager.GetString("labCode", resourceCulture); }
        }

        public static string labConfigAccessInformation
        {
            get { return ResourceManager.GetString("labConfigAccessInformation", resourceCulture); }
        }

        public static string labConfigAdd
        {
            get { return ResourceManager.GetString("labConfigAdd", resourceCulture); }
        }

        public static string labConfigAddGood
        {
            get { return ResourceManager.GetString("labConfigAddGood", resourceCulture); }
        }

        public static string labConfigAddress
        {
            get { return ResourceManager.GetString("labConfigAddress", resourceCulture); }
        }

        public static string labConfigBarcodeReader
        {
            get { return ResourceManager.GetString("labConfigBarcodeReader", resourceCulture); }
        }

        /// <summary>
        /// labConfigBaudRate, labConfigDataBits, labConfigParity and labConfigStopBits return label
        /// text only. No port setting is stored or checked here.
        /// </summary>
        public static string labConfigBaudRate
        {
            get { return ResourceManager.GetString("labConfigBaudRate", resourceCulture); }
        }

        public static string labConfigCity
        {
            get { return ResourceManager.GetString("labConfigCity", resourceCulture); }
        }

        public static string labConfigComponent
        {
            get { return ResourceManager.GetString("labConfigComponent", resourceCulture); }
        }

        public static string labConfigCountry
        {
            get { return ResourceManager.GetString("labConfigCountry", resourceCulture); }
        }

        public static string labConfigDataBits
        {
            get { return ResourceManager.GetString("labConfigDataBits", resourceCulture); }
        }

        public static string labConfigDefaultProxy
        {
            get { return ResourceManager.GetString("labConfigDefaultProxy", resourceCulture); }
        }

        public static string labConfigDelete
        {
            get { return ResourceManager.GetString("labConfigDelete", resourceCulture); }
        }

        public static string labConfigDelimiter
        {
            get { return ResourceManager.GetString("labConfigDelimiter", resourceCulture); }
        }

        public static string labConfigDeskID
        {
            get { return ResourceManager.GetString("labConfigDeskID", resourceCulture); }
        }

        public static string labConfigDevicePort
        {
            get { return ResourceManager.GetString("labConfigDevicePort", resourceCulture); }
        }

        public static string labConfigDown
        {
            get { return ResourceManager.GetString("labConfigDown", resourceCulture); }
        }

        public static string labConfigEPSONThermalPrinter
        {
            get { return ResourceManager.GetString("labConfigEPSONThermalPrinter", resourceCulture); }
        }

        public static string labConfigFavoriteCountries
        {
            get { return ResourceManager.GetString("labConfigFavoriteCountries", resourceCulture); }
        }

        public static string labConfigGeneral
        {
            get { return ResourceManager.GetString("labConfigGeneral", resourceCulture); }
        }

        public static string labConfigGoods
        {
            get { return ResourceManager.GetString("labConfigGoods", resourceCulture); }
        }

        public static string labConfigIntegration
        {
            get { return ResourceManager.GetString("labConfigIntegration", resourceCulture); }
        }

        public static string labConfigInvoice
        {
            get { return ResourceManager.GetString("labConfigInvoice", resourceCulture); }
        }

        public static string labConfigInvoiceNumber
        {
            get { return ResourceManager.GetString("labConfigInvoiceNumber", resourceCulture); }
        }

        public static string labConfigLanguage
        {
            get { return ResourceManager.GetString("labConfigLanguage", resourceCulture); }
        }

        public static string labConfigLaserPrinterGDI
        {
            get { return ResourceManager.GetString("labConfigLaserPrinterGDI", resourceCulture); }
        }

        public static string labConfigLaserPrinterPCL
        {
            get { return ResourceManager.GetString("labConfigLaserPrinterPCL", resourceCulture); }
        }

        public static string labConfigMSRReader
        {
            get { return ResourceManager.GetString("labConfigMSRReader", resourceCulture); }
        }

        public static string labConfigMSRReaderKeyboard
        {
            get { return ResourceManager.GetString("labConfigMSRReaderKeyboard", resourceCulture); }
        }

        public static string labConfigPDFPrintouts
        {
            get { return ResourceManager.GetString("labConfigPDFPrintouts", resourceCulture); }
        }

        public static string labConfigPOSServer
        {
            get { return ResourceManager.GetString("labConfigPOSServer", resourceCulture); }
        }

        public static string labConfigParity
        {
            get { return ResourceManager.GetString("labConfigParity", resourceCulture); }
        }

        /// <summary>
        /// Returns only the label text. No credential is read or stored by this class.
        /// </summary>
        public static string labConfigPassword
        {
            get { return ResourceManager.GetString("labConfigPassword", resourceCulture); }
        }

        public static string labConfigPortDirectPrinting
        {
            get { return ResourceManager.GetString("labConfigPortDirectPrinting", resourceCulture); }
        }

        public static string labConfigPrefix
        {
            get { return ResourceManager.GetString("labConfigPrefix", resourceCulture); }
        }

        public static string labConfigPrinterName
        {
            get { return ResourceManager.GetString("labConfigPrinterName", resourceCulture); }
        }

        public static string labConfigPrinterOptions
        {
            get { return ResourceManager.GetString("labConfigPrinterOptions", resourceCulture); }
        }

        public static string labConfigPrinterWindowsDriver
        {
            get { return ResourceManager.GetString("labConfigPrinterWindowsDriver", resourceCulture); }
        }

        public static string labConfigProxy
        {
            get { return ResourceManager.GetString("labConfigProxy", resourceCulture); }
        }

        public static string labConfigRestartWarning
        {
            get { return ResourceManager.GetString("labConfigRestartWarning", resourceCulture); }
        }

        public static string labConfigSTARThermalPrinter
        {
            get { return ResourceManager.GetString("labConfigSTARThermalPrinter", resourceCulture); }
        }

        public static string labConfigShopID
        {
            get { return ResourceManager.GetString("labConfigShopID", resourceCulture); }
        }

        public static string labConfigShopInformation
        {
            get { return ResourceManager.GetString("labConfigShopInformation", resourceCulture); }
        }

        public static string labConfigShopName
        {
            get { return ResourceManager.GetString("labConfigShopName", resourceCulture); }
        }

        public static string labConfigShopProperty
        {
            get { return ResourceManager.GetString("labConfigShopProperty", resourceCulture); }
        }

        public static string labConfigStopBits
        {
            get { return ResourceManager.GetString("labConfigStopBits", resourceCulture); }
        }

        public static string labConfigSuffix
        {
            get { return ResourceManager.GetString("labConfigSuffix", resourceCulture); }
        }

        public static string labConfigTitle
        {
            get { return ResourceManager.GetString("labConfigTitle", resourceCulture); }
        }

        public static string labConfigUp
        {
            get { return ResourceManager.GetString("labConfigUp", resourceCulture); }
        }

        /// <summary>
        /// The key keeps the lowercase run "Uselocallayout". It must match the table entry in
        /// exactly that casing.
        /// </summary>
        public static string labConfigUselocallayout
        {
            get { return ResourceManager.GetString("labConfigUselocallayout", resourceCulture); }
        }

        public static string labConfigUsername
        {
            get { return ResourceManager.GetString("labConfigUsername", resourceCulture); }
        }

        public static string labConfigWebAddress
        {
            get { return ResourceManager.GetString("labConfigWebAddress", resourceCulture); }
        }

        public static string labConfigWebPort
        {
            get { return ResourceManager.GetString("labConfigWebPort", resourceCulture); }
        }

        public static string labConfigZipCode
        {
            get { return ResourceManager.GetString("labConfigZipCode", resourceCulture); }
        }

        public static string labConfirmCheck
        {
            get { return ResourceManager.GetString("labConfirmCheck", resourceCulture); }
        }

        public static string labConfirmHeader
        {
            get { return ResourceManager.GetString("labConfirmHeader", resourceCulture); }
        }

        public static string labContingencyIssuingPrefix
        {
            get { return ResourceManager.GetString("labContingencyIssuingPrefix", resourceCulture); }
        }

        public static string labEmailAddress
        {
            get { return ResourceManager.GetString("labEmailAddress", resourceCulture); }
        }

        public static string labExpirationMonth
        {
            get { return ResourceManager.GetString("labExpirationMonth", resourceCulture); }
        }

        public static string labExpirationYear
        {
            get { return ResourceManager.GetString("labExpirationYear", resourceCulture); }
        }

        public static string labFinalDestination
        {
            get { return ResourceManager.GetString("labFinalDestination", resourceCulture); }
        }

        public static string labFreeText
        {
            get { return ResourceManager.GetString("labFreeText", resourceCulture); }
        }

        /// <summary>
        /// labFreeText, labFreeTextJapan and labFreeTextNordic are three independent keys. This
        /// class does not choose between them by region.
        /// </summary>
        public static string labFreeTextJapan
        {
            get { return ResourceManager.GetString("labFreeTextJapan", resourceCulture); }
        }

        public static string labFreeTextNordic
        {
            get { return ResourceManager.GetString("labFreeTextNordic", resourceCulture); }
        }

        public static string labGbPassportReader
        {
            get { return ResourceManager.GetString("labGbPassportReader", resourceCulture); }
        }

        public static string labInvoiceNumber
        {
            get { return ResourceManager.GetString("labInvoiceNumber", resourceCulture); }
        }

        public static string labPassportReaderTokenInput
        {
            get { return ResourceManager.GetString("labPassportReaderTokenInput", resourceCulture); }
        }

        public static string labPurchaseDate
        {
            get { return ResourceManager.GetString("labPurchaseDate", resourceCulture); }
        }

        /// <summary>
        /// The labRA-prefixed members read four separate keys. Their text is returned as stored,
        /// with no amounts inserted.
        /// </summary>
        public static string labRACharge
        {
            get { return ResourceManager.GetString("labRACharge", resourceCulture); }
        }

        /// <summary>
        /// The key uses the casing "VatOff", matching MsgVatOffNotification but not HeaderVATOff or
        /// CaptionVAtOff.
        /// </summary>
        public static string labRAChargeVatOff
        {
            get { return ResourceManager.GetString("labRAChargeVatOff", resourceCulture); }
        }

        public static string labRAPurchase
        {
            get { return ResourceManager.GetString("labRAPurchase", resourceCulture); }
        }

        public static string labRAVat
        {
            get { return ResourceManager.GetString("labRAVat", resourceCulture); }
        }

        public static string labRefund
        {
            get { return ResourceManager.GetString("labRefund", resourceCulture); }
        }

        public static string labRefundMethod
        {
            get { return ResourceManager.GetString("labRefundMethod", resourceCulture); }
        }

        public static string labRefundable
        {
            get { return ResourceManager.GetString("labRefundable", resourceCulture); }
        }

        public static string labSearchExactMatch
        {
            get { return ResourceManager.GetString("labSearchExactMatch", resourceCulture); }
        }

        public static string labSearchFirstName
        {
            get { return ResourceManager.GetString("labSearchFirstName", resourceCulture); }
        }

        public static string labSearchFound
        {
            get { return ResourceManager.GetString("labSearchFound", resourceCulture); }
        }

        public static string labSearchLastName
        {
            get { return ResourceManager.GetString("labSearchLastName", resourceCulture); }
        }

        public static string labSearchPassport
        {
            get { return ResourceManager.GetString("labSearchPassport", resourceCulture); }
        }

        public static string labSearchToken
        {
            get { return ResourceManager.GetString("labSearchToken", resourceCulture); }
        }

        public static string labService
        {
            get { return ResourceManager.GetString("labService", resourceCulture); }
        }

        public static string labShop
        {
            get { return ResourceManager.GetString("labShop", resourceCulture); }
        }

        public static string labTotalVATOffDiscountAmount
        {
            get { return ResourceManager.GetString("labTotalVATOffDiscountAmount", resourceCulture); }
        }

        /// <summary>
        /// labTotalVATOffDiscountAmount and labTotalVATOffPayment are distinct entries. No totals
        /// are computed here.
        /// </summary>
        public static string labTotalVATOffPayment
        {
            get { return ResourceManager.GetString("labTotalVATOffPayment", resourceCulture); }
        }

        public static string labTourGuideNumber
        {
            get { return ResourceManager.GetString("labTourGuideNumber", resourceCulture); }
        }

        /// <summary>
        /// The labTourist members are plain labels. No tourist data is held or validated by this
        /// class.
        /// </summary>
        public static string labTouristArrivalDate
        {
            get { return ResourceManager.GetString("labTouristArrivalDate", resourceCulture); }
        }

        public static string labTouristCity
        {
            get { return ResourceManager.GetString("labTouristCity", resourceCulture); }
        }

        public static string labTouristCountry
        {
            get { return ResourceManager.GetString("labTouristCountry", resourceCulture); }
        }

        public static string labTouristDepartureDate
        {
            get { return ResourceManager.GetString("labTouristDepartureDate", resourceCulture); }
        }

        public static string labTouristStreet
        {
            get { return ResourceManager.GetString("labTouristStreet", resourceCulture); }
        }

        public static string labTouristZipCode
        {
            get { return ResourceManager.GetString("labTouristZipCode", resourceCulture); }
        }

        public static string labTravellerFee
        {
            get { return ResourceManager.GetString("labTravellerFee", resourceCulture); }
        }

        /// <summary>
        /// The three labVA members each read their own key, with the same case-sensitive rule as
        /// every other lookup.
        /// </summary>
        public static string labVACardNumber
        {
            get { return ResourceManager.GetString("labVACardNumber", resourceCulture); }
        }

        public static string labVACardScheme
        {
            get { return ResourceManager.GetString("labVACardScheme", resourceCulture); }
        }

        public static string labVAExpirationDate
        {
            get { return ResourceManager.GetString("labVAExpirationDate", resourceCulture); }
        }

        /// <summary>
        /// newCheque returns an image, while cmdNewCheque returns the matching command text. The
        /// two are separate keys of different types.
        /// </summary>
        public static System.Drawing.Bitmap newCheque
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("newCheque", resourceCulture); }
        }

        /// <summary>
        /// newChequePrevCustomer is its own image key. It is not assembled from newCheque and
        /// PrevCustomer.
        /// </summary>
        public static System.Drawing.Bitmap newChequePrevCustomer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("newChequePrevCustomer", resourceCulture); }
        }

        public static System.Drawing.Bitmap prevCheque
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("prevCheque", resourceCulture); }
        }

        public static System.Drawing.Bitmap printer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("printer", resourceCulture); }
        }

        /// <summary>
        /// printer and printer_new are two image keys. The underscore form sorts after the shorter
        /// name in ordinal order.
        /// </summary>
        public static System.Drawing.Bitmap printer_new
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("printer_new", resourceCulture); }
        }

        /// <summary>
        /// This is the last member. Like the other image getters, it yields null when the key is
        /// absent and throws InvalidCastException if the stored entry is not a Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap voidCheque
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("voidCheque", resourceCulture); }
        }
    }
}
