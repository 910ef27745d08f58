/*
 * Holds one authentication token. It carries the lookupValue string, which is the token-type
 * letter followed by '+'-separated fields, a human-readable displayValue, the type, an optional
 * card mask, and the parsed parts in TokenValues. TokenUtil creates and fills these objects. The
 * type-based getters delegate to TokenTypeUtil and throw when tokenType is null, while
 * getTypeDisplayValue returns "" in that case.
 */
using System;
using CyroNia.common.card;
using CyroNia.common.dic;
using CyroNia.common.passport;
using CyroNia.common.util;

///<summary>
///Bullet-proof representation of authentication object
///</summary>

namespace CyroNia.common.token {

public class Token {
	/// <summary>
	/// Set by TokenUtil: a masked card form, "ALPHA3/number" for passports, or "00"-prefixed digits
	/// for phones.
	/// </summary>
	public string displayValue;
	public string lookupValue;
	/// <summary>
	/// Stays null until a builder or validateToken has determined the type.
	/// </summary>
	public TokenType? tokenType;
	/// <summary>
	/// Set only for hashed card tokens. It is passed to TokenUtil.validateToken, which needs it to
	/// check hashed tokens.
	/// </summary>
	public string isoCardMask;

	public string getTokenTypeValue() {
		return TokenTypeUtil.getChrValue(tokenType);
	}

	public short getTokenTypeNumValue() {
		return TokenTypeUtil.getNumValue(tokenType);
	}

    /// <summary>
    /// Unlike the other two getters, this one returns "" instead of throwing for a null or unlisted
    /// type.
    /// </summary>
    public string getTypeDisplayValue()
    {
        if (!tokenType.HasValue)
        {
            return "";
        }

        switch (tokenType.Value)
        {
                case TokenType.DOC_ID:
                    return "Doc-ID";
                case TokenType.CARD_CYRONIA:
                    return "CyroNia Card";
                case TokenType.CREDITCARD:
                    return "Credit Card";
                case TokenType.CARD_OTHER:
                    return "Other Card";
                case TokenType.DEBITCARD:
                    return "Debit Card";
                case TokenType.PASSPORT:
                    return "Passport";
                case TokenType.APPROVAL_SLIP:
                    return "Approval Slip";
                case TokenType.MOBILE_PHONE:
                    return "Mobile Phone";
                case TokenType.CONTINGENCY:
                    return "Contingency Token";
                default: return "";
            }
    }

	#region "InnerClasses"

	/// <summary>
	/// Holds the parsed fields of a token. Only the fields that belong to the token's type are
	/// filled; the rest keep their defaults.
	/// </summary>
	public class TokenValues
	{

		/** grCardnr in J15 */
		public Nullable<long> cardNumber;

		/// <summary>
		/// Set from the second field of an approval-slip lookup value "S+casId+serial".
		/// </summary>
		public Nullable<short> casId;

		/** documentIdString */
		public string docId;

		/** Country in J15 */
		public short country;

		/** docNumberString */
		public string docNumber;

        /// <summary>
        /// Holds the id returned by DIC for approval-slip tokens.
        /// </summary>
        public string approvalSlipId;

        public string contingencyId;

        /** cardNumberExists */
        public string cardHash;

		/** docNumberString */
		public string passportNr;

		/** grDocnrInt */
		public Nullable<long> serialNumber;

		/** Store in J15 */
		public Int32 store;

		/** utcXXXX in J15 */
		public short vro;

		/** phone */
		public string phone;
	} 

	#endregion "InnerClasses"

	/** for internal use only */	
	public TokenValues tokenValues = new TokenValues();
}
}
