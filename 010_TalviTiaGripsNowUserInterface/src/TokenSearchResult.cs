using System;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Data interface holder, specific to Tourist.
    /// </summary>
    internal class TokenSearchResult : ITokenSearchResult
    {
        /// <summary>
        /// Construct a new TokenSearchResult
        /// </summary>
        /// <param name="tourist">Tourist credentials</param>
        /// <param name="isIdentityChecked">Was the identity checked</param>
        /// <param name="salesAssistantCode">Sales Assistant's code</param>
        public TokenSearchResult(ITouristDetails tourist, Boolean isIdentityChecked, string salesAssistantCode)
        {
            // The tourist reference is stored as given, and a null tourist is accepted.
            TourisField = tourist;
            IsIdentityCheckedField = isIdentityChecked;
            SalesAssistantCodField = salesAssistantCode;
        }

        /// <summary>
        /// Construct a new TokenSearchResult
        /// </summary>
        /// <param name="tourist">Tourist credentials</param>
        public TokenSearchResult(ITouristDetails tourist)
        {
            TourisField = tourist;
            // Without explicit values, the result starts with an empty assistant code and the
            // identity unchecked. It never starts with null or true.
            SalesAssistantCodField = string.Empty;
            IsIdentityCheckedField = false;
        }

        private Boolean IsIdentityCheckedField;
        private string SalesAssistantCodField;
        /// <summary>
        /// These fields back the public properties one to one. The setters replace values without
        /// any checks.
        /// </summary>
        private ITouristDetails TourisField;

        /// <summary>
        /// Has the identity has been checked.
        /// </summary>
        public bool IsIdentityChecked
        {
            get { return IsIdentityCheckedField; }
            set { IsIdentityCheckedField = value; }
        }

        /// <summary>
        /// Sales associate's code.
        /// </summary>
        public string SalesAssistantCode
        {
            get { return SalesAssistantCodField; }
            set { SalesAssistantCodField = value; }
        }

        /// <summary>
        /// Interface with Tourist details.
        /// </summary>
        public ITouristDetails Tourist
        {
            get { return TourisField; }
            set { TourisField = value; }
        }
    }
}
