/*
 * Flat detail record for a transaction, mostly free-text strings covering bank, bank cheque, debit
 * and refund card, shop and tourist fields, with most dates and codes nullable and
 * TFSTransactionID linking it to its parent.
 */
using System;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces.Data
{
    public interface ITFSTransactionDetail
    {
        /// <summary>
        /// Unlike the parent's int Active, this one is int?, so readers must handle null as a third
        /// state.
        /// </summary>
        int? Active { get; set; }
        DateTime? ArrivalDate { get; set; }
        int? BankAccountCountryIsoCode { get; set; }
        String BankAccountHolder { get; set; }
        String BankAccountNumber { get; set; }
        String BankAddress { get; set; }
        String BankAddress2 { get; set; }
        String BankAddress3 { get; set; }
        /// <summary>
        /// BankCheque is one string here, while the BankCheque-prefixed members below hold name and
        /// address parts separately.
        /// </summary>
        String BankCheque { get; set; }
        String BankChequeAddress { get; set; }
        String BankChequeCity { get; set; }
        int? BankChequeCountryCode { get; set; }
        String BankChequeFirstName { get; set; }
        String BankChequeLastName { get; set; }
        String BankChequeZip { get; set; }
        String BankCode { get; set; }
        String BankCountry { get; set; }
        DateTime? CreationDate { get; set; }
        /// <summary>
        /// DebitCCExpDate is a single DateTime?, while ICreditCardInformation uses separate month
        /// and year ints, so mapping between them must combine or split those values.
        /// </summary>
        DateTime? DebitCCExpDate { get; set; }
        String DebitCCHolder { get; set; }
        /// <summary>
        /// Each card number appears in plain, encrypted, hashed and masked forms, the same four
        /// number fields ICreditCardInformation has.
        /// </summary>
        String DebitCCNumber { get; set; }
        String DebitCCNumberEncrypted { get; set; }
        String DebitCCNumberHashed { get; set; }
        String DebitCCNumberMasked { get; set; }
        DateTime? DepartureDate { get; set; }
        /// <summary>
        /// DeskCode is an int?, while desk IDs elsewhere in this namespace are long.
        /// </summary>
        int? DeskCode { get; set; }
        String DocIdentifierDelimitedCode { get; set; }
        String GripsSolution { get; set; }
        String RefundCCHolder { get; set; }
        String RefundCCNumber { get; set; }
        String RefundCCNumberEncrypted { get; set; }
        String RefundCCNumberHashed { get; set; }
        String RefundCCNumberMasked { get; set; }
        String RefundCCType { get; set; }
        DateTime? RefundDate { get; set; }
        int? RefundPointNumber { get; set; }
        String Sentence { get; set; }
        String ShopAddress1 { get; set; }
        String ShopAddress2 { get; set; }
        String ShopCity { get; set; }
        /// <summary>
        /// ShopCode is a long here but a string in IShopData, and ShopCountry is a string while
        /// shop country codes elsewhere are ints, so copying across needs parsing or formatting.
        /// </summary>
        long ShopCode { get; set; }
        String ShopCountry { get; set; }
        String ShopName1 { get; set; }
        String ShopName2 { get; set; }
        String ShopState { get; set; }
        String ShopZip { get; set; }
        long TFSTransactionID { get; set; }
        String ThirdPersonAddress { get; set; }
        String ThirdPersonAddress2 { get; set; }
        String ThirdPersonAddress3 { get; set; }
        String TouristAddress { get; set; }
        String TouristAddress2 { get; set; }
        String TouristAddress3 { get; set; }
        String TouristCity { get; set; }
        /// <summary>
        /// Only the tourist country has a numeric ISO code, while residence and final destination
        /// are plain strings.
        /// </summary>
        int? TouristCountryNumISOCode { get; set; }
        String TouristCountryOfFinalDestination { get; set; }
        String TouristCountryOfResidence { get; set; }
        String TouristEmail { get; set; }
        String TouristFirstName { get; set; }
        String TouristGender { get; set; }
        String TouristLastName { get; set; }
        String TouristMobilePhone { get; set; }
        String TouristPassport { get; set; }
        String TouristPassportIssuedBy { get; set; }
        String TouristState { get; set; }
        String TouristZip { get; set; }
        /// <summary>
        /// UpdateDate is the only non-nullable date in this record, since CreationDate,
        /// ArrivalDate, DepartureDate, RefundDate and DebitCCExpDate are all DateTime?.
        /// </summary>
        DateTime UpdateDate { get; set; }
        String BankName { get; set; }
    }
}
