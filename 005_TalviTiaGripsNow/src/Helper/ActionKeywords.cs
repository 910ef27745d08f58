using System;

namespace TalviTia.GripsNow.Helper
{
    /// <summary>
    /// Standard Action keywords
    /// </summary>
	public struct ActionKeywords
    {
        /// <summary>
        /// ChequeRendered keyword. Value="issuechequerendered"
        /// </summary>
        internal const string ChequeRendered = "issuechequerendered";

        /// <summary>
        /// Cheque keyword. Value="issuecheque"
        /// </summary>
        internal const string Cheque = "issuecheque";

        /// <summary>
        /// Tourist Eligible keyword. Value="istouristeligible"
        /// </summary>
        internal const string IsTouristEligible = "istouristeligible";

        /// <summary>
        /// StartSequence keyword. Value="startsequence"
        /// </summary>
        internal const string StartSequence = "startsequence";

        /// <summary>
        /// RenderResult keyword. Value="renderresult"
        /// </summary>
        internal const string RenderResult = "renderresult";

        /// <summary>
        /// GetChildShops keyword. Value="getchildshops"
        /// </summary>
        internal const string GetChildShops = "getchildshops";

        /// <summary>
        /// GetDeskConfiguration keyword. Value="getdeskconfiguration"
        /// </summary>
        internal const string GetDeskConfiguration = "getdeskconfiguration";
        
        /// <summary>
        /// GetGlobalConfiguration keyword. Value="getglobalconfiguration"
        /// </summary>
        internal const string GetGlobalConfiguration = "getglobalconfiguration";

        /// <summary>
        /// VoidCheque keyword. Value="voidcheque"
        /// </summary>
        internal const string VoidCheque = "voidcheque";

        /// <summary>
        /// ReissueCheque keyword. Value="reissuecheque"
        /// </summary>
        internal const string ReissueCheque = "reissuecheque";

        /// <summary>
        /// ReissueRenderedCheque keyword. Value="reissuerenderedcheque"
        /// </summary>
        internal const string ReissueRenderedCheque = "reissuerenderedcheque";

        /// <summary>
        /// GetCondensedTred keyword. Value="getcondensedtred"
        /// </summary>
        internal const string GetCondensedTred = "getcondensedtred";

        /// <summary>
        /// GetBlockedCountries keyword. Value="getblockedcountries"
        /// </summary>
        internal const string GetBlockedCountries = "getblockedcountries";

        /// <summary>
        /// Search keyword. Value="search"
        /// </summary>
        internal const string Search = "search";

    }
}
