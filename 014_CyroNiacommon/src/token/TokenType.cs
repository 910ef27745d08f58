namespace CyroNia.common.token {

/// <summary>
/// Kinds of lookup tokens; TokenTypeUtil maps each to its letter and number.
/// </summary>
public enum TokenType {
	DOC_ID,
	CARD_CYRONIA,
	CREDITCARD,
	PASSPORT,
	CARD_OTHER,
	DEBITCARD,
	APPROVAL_SLIP,
	MOBILE_PHONE,
	CONTINGENCY
}
}
