using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Client contract for the refund service. Each issue, amend, consolidate and reissue call has
    /// a twin that returns the rendered document instead of the cheque data.
    /// </summary>
    public interface IGripsNow
    {
        /// <summary>
        /// The address of the coordinator service that the calls are sent to.
        /// </summary>
        String GetCoordinatorEndPoint { get; }

        /// <summary>
        /// Amends a cheque.
        /// </summary>
        /// <param name="request">the amend request.</param>
        /// <returns>the amended cheque.</returns>
        ICheque AmendCheque(IAmendRequest request);

        /// <summary>
        /// Amends a rendered cheque.
        /// </summary>
        /// <param name="request">the amend request.</param>
        /// <returns>the rendered cheque.</returns>
        IMimeObject AmendRenderedCheque(IAmendRequest request);

        /// <summary>
        /// Consolidates the cheque.
        /// </summary>
        /// <param name="request">the amend request.</param>
        /// <returns>the in-progress cheque.</returns>
        ICheque ConsolidateCheque(IConsolidationRequest request);

        /// <summary>
        /// Consolidates a rendered cheque
        /// </summary>
        /// <param name="request">the amend request.</param>
        /// <returns>the in-progress cheque.</returns>
        IMimeObject ConsolidateRenderedCheque(IConsolidationRequest request);

        /// <summary>
        /// Retreives the blocked countries
        /// </summary>
        /// <param name="isoCountryCode">Tourist country code</param>
        /// <param name="shopid">Deskaddress</param>
        /// <param name="deskid">Deskaddress</param>
        /// <returns>BlockedCountryResponse</returns>
        BlockedCountryResponse GetBlockedCountries(int isoCountryCode, long shopid, long deskid);

        /// <summary>
        /// Retrieves the desk configuration.
        /// </summary>
        /// <param name="request">the desk address.</param>
        /// <returns>the desk configuration.</returns>
        IDeskConfiguration GetDeskConfiguration(IShopInformation request);

        /// <summary>
        /// Retrieves the configuration.
        /// </summary>
        /// <param name="request">the desk address.</param>
        /// <returns>the configuration.</returns>
        IIssuingCenter GetConfiguration(IShopInformation request);
		
        /// <summary>
        /// GetShops retrieves all shops for a given parentShopId
        /// </summary>
        /// <param name="parentShopId">A ShopRequest with the ShopId </param>
        /// <returns>List<ShopResponses></returns>
        GripsMXResponseElement GetShops(ShopRequest parentShopId);

        /// <summary>
        /// Retrieves a list of Airports.
        /// </summary>
        /// <param name="request">the desk address.</param>
        /// <returns>the list of shopinformations.</returns>
        GripsMXResponseElement GetShops(IShopInformation request);

        /// <summary>
        /// Retrieves the global configuration.
        /// </summary>
        /// <param name="request">the desk address.</param>
        /// <returns>the global configuration.</returns>
        IGlobalConfiguration GetGlobalConfiguration(IShopInformation request);

        /// <summary>
        /// Retrieves a cheque information for a given cheque identifier.
        /// </summary>
        /// <param name="request">the cheque identifier.</param>
        /// <returns>the cheque transaction.</returns>
        ICheque GetTotals(IChequeRequest request);

        /// <summary>
        /// gets a transaction.
        /// </summary>
        /// <param name="request">the transaction ID.</param>
        /// <returns>the Transaction.</returns>
        ITFSTransaction GetTransaction(long request);

        /// <summary>
        /// Gets the contents of the codensed TRED table for corresponding to a specific country.
        /// </summary>
        /// <param name="isoCountryCode">The iso country code for which to retrieve the condensed TRED table. If the parameter is 0, then the condensed TRED table for all countries will be returned</param>
        /// <returns>returns the condensed TRED table for the corresponding country</returns>
        ICondensedTredTable GetCondensedTred(int isoCountryCode);

        /// <summary>
        /// Issues a cheque.
        /// </summary>
        /// <param name="request">the cheque request.</param>
        /// <returns>the issued cheque.</returns>
        ICheque IssueCheque(IChequeRequest request);

        /// <summary>
        /// Issues a cheque and returns a rendered version.
        /// </summary>
        /// <param name="request">the cheque request.</param>
        /// <returns>the rendered cheque.</returns>
        IMimeObject IssueRenderedCheque(IChequeRequest request);

        /// <summary>
        /// Determines whether a tourist is eligible.
        /// </summary>
        /// <param name="request">the tourist eligibility request.</param>
        /// <returns>the tourist eligibility.</returns>
        ITouristEligibleData IsTouristEligible(TouristEligibilityRequest request);

        /// <summary>
        /// Determines a tourist's country eligibility.
        /// </summary>
        /// <param name="request">the tourist country eligibility request.</param>
        /// <returns>the tourist country eligibility.</returns>
        ITouristCountryEligibilityResult IsTouristCountryEligible(ITouristCountryEligibilityRequest request);

        /// <summary>
        /// Re-issues a cheque.
        /// </summary>
        /// <param name="request">the reissue request.</param>
        /// <returns>the re-issued cheque.</returns>
        ICheque ReissueCheque(IReIssueRequest request);

        /// <summary>
        /// Re-issues a rendered cheque.
        /// </summary>
        /// <param name="request">the reissue request.</param>
        /// <returns>the re-issued rendered cheque.</returns>
        IMimeObject ReissueRenderedCheque(IReIssueRequest request);

        /// <summary>
        /// Searches the transactions.
        /// </summary>
        /// <param name="request">the search parameters.</param>
        /// <returns>the search results.</returns>
        ITransactionSearchResult SearchTransactions(ITransactionSearchParameters request);

        /// <summary>
        /// Voids the cheque.
        /// </summary>
        /// <param name="request">the void request.</param>
        /// <returns>the void result.</returns>
        IVoidResult VoidCheque(IVoidRequest request);

        /// <summary>
        /// Looks up a single transaction result item from one search item.
        /// </summary>
        ITransactionResultItem Search1205(ITransactionSearchItem item);

        /// <summary>
        /// Gets the data of the tourist involved in the transaction.
        /// The access is controled by a token.
        /// </summary>
        /// <param name="request">the id of the transaction for which the tourist has to be retrieved and the token</param>
        /// <returns>the tourist of this transaction</returns>
        ITouristDetails GetTraveller(ITravellerRequest request);

        /// <summary>
        /// confirms the receipt of the cheque and transaction number
        /// </summary>
        /// <param name="request">the confirmation request</param>
        /// <returns>the confirmation response</returns>
        IConfirmationResponse ConfirmCheque(IConfirmationRequest request);

    }
}
