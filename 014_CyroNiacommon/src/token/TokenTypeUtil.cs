/*
 * Maps each TokenType to a one-letter code and to a short number. The letters start every lookup
 * value, and TokenUtil.validateToken finds a token's type by comparing the first character against
 * getChrValue for each enum value. A null type, or a type without a case, throws a plain
 * Exception. As a result, a TokenType member added without a case here makes that loop throw for
 * every input.
 */
using System;


namespace CyroNia.common.token {

public class TokenTypeUtil {

	/**
	 * Method getChrValue.
	 * @param type
	 * @return String
	 */
	public static string getChrValue(TokenType? type) {

		// TokenUtil.validateToken calls this for every enum value, so each letter must stay unique
		// and every member needs a case.
		if (!type.HasValue) {
			throw new Exception("unknown token-type");
		}

		switch (type.Value) {
		case TokenType.DOC_ID :
			return "D";
		case TokenType.CARD_CYRONIA :
			return "G";
		case TokenType.CREDITCARD :
			return "C";
		case TokenType.PASSPORT :
			return "I";
		case TokenType.CARD_OTHER :
			return "O";
		case TokenType.DEBITCARD :
			return "B";
        case TokenType.APPROVAL_SLIP :
            return "S";
        case TokenType.MOBILE_PHONE:
            return "M";
        case TokenType.CONTINGENCY:
            return "T";
        default :
			throw new Exception("unknown token-type");
		}
	}

	/**
	 * Method getNumValue.
	 * @param type
	 * @return short
	 */
	public static short getNumValue(TokenType? type) {
		if (!type.HasValue) {
			throw new Exception("unknown token-type");
		}

		switch (type.Value) {
		case TokenType.CARD_CYRONIA :
			return 1;
		case TokenType.CREDITCARD :
			return 2;
		case TokenType.PASSPORT :
			return 3;
		case TokenType.DOC_ID :
			return 4;
		case TokenType.CARD_OTHER :
			return 5;
		case TokenType.DEBITCARD :
			return 6;
        // DEBITCARD and APPROVAL_SLIP both map to 6, so this number alone does not tell them
        // apart.
        case TokenType.APPROVAL_SLIP:
            return 6;
        case TokenType.MOBILE_PHONE:
            return 7;
        case TokenType.CONTINGENCY:
            return 8;
        default :
            throw new Exception("unknown token-type");
		}
	}

}
}
