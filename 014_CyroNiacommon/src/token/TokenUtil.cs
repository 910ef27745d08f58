/*
 * Builds tokens from cards, doc-ids, phone numbers and passports, and parses lookup values back
 * into tokens. Each builder writes a lookup value of the form "letter+field+..." and, when asked,
 * passes it to validateToken. validateToken splits the string on '+', picks the type from the
 * first letter and hands the fields to a per-type validator. Each validator rebuilds the canonical
 * lookup value and demands exact string equality, so non-canonical spellings are rejected.
 * Validators call the builders with validate set to false, which keeps the two directions from
 * calling each other endlessly. validateAndFixToken and getMxToken normalise external input before
 * it reaches validateToken.
 */
using System;
using CyroNia.common.card;
using CyroNia.common.dic;
using CyroNia.common.passport;
using CyroNia.common.util;

namespace CyroNia.common.token {

/** This class provides static utility methods for token validation and token creation, sometimes unified
 * with {@link EncryptionUtil}.
 */

public class TokenUtil {

	/**
	 * retrieves token from card
	 * @param card {@link IsoCard}
     * @return
     * @throws IllegalTokenException
	 */
	public static Token getCardToken(IsoCard card) {
		// The public entry always validates the built token, so an inconsistent card makes this
		// throw instead of returning.
		return getCardToken(card, true);
	}

	/**
	 * retrieve token from doc-id
	 * @param docIdString
	 * @return
	 * @throws DICNotValidException
	 */
	public static Token getDocIdToken(string docId) {
			
		Token result = new Token();
			
		DIC dic;

		try {

			// The DIC is parsed once to detect its type. Approval slips and contingency ids are
			// parsed again with their specific type before their fields are read.
			dic = new DIC(docId, DIC.Type.ALL, false);
			DIC.Type type = dic.getType();

			switch (type) {
			case DIC.Type.CYRONIA:
			case DIC.Type.ITRS:
            case DIC.Type.ALL:
				result.tokenType = TokenType.DOC_ID;
				// Example: vro 3, country 276, store 123456 and serial 42 give
				// "D+3+276+123456+42", which is the five-field form validateDocIdData expects.
				result.lookupValue = result.getTokenTypeValue() + "+" 
					+ dic.getVroNr() + "+" 
					+ dic.getCountry() + "+" 
					+ dic.getStore() + "+" 
					+ dic.getSerialNumber();
				result.tokenValues.docId = dic.ToString();
				break;

			case DIC.Type.APPROVAL_SLIP:
				result.tokenType = TokenType.APPROVAL_SLIP;
				dic = new DIC(docId, DIC.Type.APPROVAL_SLIP);
			    result.lookupValue = result.getTokenTypeValue() + "+" 
					+ dic.getCasId() + "+" 
					+ dic.getSerialNumber();
				result.tokenValues.approvalSlipId = dic.ToString();
				break;

            case DIC.Type.CONTINGENCY:
                result.tokenType = TokenType.CONTINGENCY;
                dic = new DIC(docId, DIC.Type.CONTINGENCY);
                result.lookupValue = result.getTokenTypeValue() + "+"
                    + dic;
                result.tokenValues.contingencyId = dic.ToString();
                break;
			}
		} catch (Exception) {
			// Every failure inside the try, including DIC parse errors, is reported with the same
			// "invalid doc-id" message.
			throw new IllegalTokenException("invalid doc-id");
		}

		result.displayValue = dic.getFormatted();
		return result;
	}


    public static Token getMobilePhoneToken(string phone)
    {
        string normalizedPhone = "";

        try
        {
            normalizedPhone = CountryCallingCodeUtil.validatePhoneNumber(phone);
        }
        catch (Exception e)
        {
            // Only the message of the validation error is kept; the original exception is not
            // attached.
            throw new IllegalTokenException(e.Message.ToString());
        }

        Token result = new Token();
        result.tokenType = TokenType.MOBILE_PHONE;

        // If validatePhoneNumber returns "4912345678", the lookup value is "M+4912345678" and the
        // display value is "004912345678".
        result.lookupValue = String.Format("{0}+{1}", result.getTokenTypeValue(), normalizedPhone);
        result.displayValue = String.Format("00{0}", normalizedPhone); 

        //Prepare the value for transmitting
        result.tokenValues.phone = result.displayValue;

        return result;
    }
    /**
	 * creates token form passport-number
	 * @param countryCode
	 * @param passportNr
	 * @return
	 * @throws IllegalTokenException
	 */
	public static Token getPassportToken(short countryCode, 
		string passportNr) {
			
		PassportData passport = new PassportData();
		passport.number = passportNr;
		// The public overload always validates. A PassportDataException raised during that
		// validation is turned into IllegalTokenException by the public validateToken.
		return getPassportToken(countryCode, passport.number, true);
	}

	/**
	 * get token-type
	 * @param vendor
	 * @param subType
	 * @return
	 */
	public static TokenType? getTokenType(IsoCard.Vendor vendor, 
		IsoCard.VendorSubType subType) {
			
		// Order matters: a CYRONIA vendor wins over any subtype, and the subtype is checked before
		// the OTHER vendor. Returns null when nothing matches.
		if (vendor == IsoCard.Vendor.CYRONIA) 
			return TokenType.CARD_CYRONIA;
			
		if (subType == IsoCard.VendorSubType.DEBITCARD)
			return TokenType.DEBITCARD;

        if (subType == IsoCard.VendorSubType.CREDITCARD)
			return TokenType.CREDITCARD;
			
		if (subType == IsoCard.VendorSubType.STORECARD)
			return TokenType.CARD_OTHER;
			
		if (vendor == IsoCard.Vendor.OTHER)
			return TokenType.CARD_OTHER;			

		return null;
	}

	/**
	 * determines token-type
	 * 
	 * @param lookupValue
	 * @return
     * @throws IllegalTokenException
	 */
	public static TokenType getTokenType(string lookupValue) {
		// Validates with checkMask set to false, so hashed card tokens are accepted without a
		// mask. Once validateToken returns, tokenType is always set, so .Value cannot fail.
		try {
			return validateToken(lookupValue, null, false).tokenType.Value;
		} catch (IllegalTokenException) {
			throw;
		} catch (Exception rt) {
			throw new IllegalTokenException("unknown error", rt);
		}
	}

    /**
	 * parses lookup value and returns parsed struct
	 *
	 * @param lookupValue
	 * @return
	 * @throws IllegalTokenException
	 */
	public static Token parseToken(string lookupValue) {
		try {
			// Parses without a mask, the same way getTokenType does. Exceptions that are not
			// IllegalTokenException are wrapped, so callers only ever see IllegalTokenException.
			return validateToken(lookupValue, null, false);
		} catch (IllegalTokenException) {
			throw;
		} catch (Exception rt) {
			throw new IllegalTokenException("unknown error", rt);
		}
	}

	/**
	 * validates / parses lookup-value
	 * @param lookupValue
	 * @param creditCardMask definition of credit card
	 * @return
	 * @throws IllegalTokenException
	 */
	public static Token validateToken(string lookupValue, string creditCardMask) {
		try {
			// This strict form requires a mask for hashed card tokens. Unexpected exceptions are
			// wrapped as "unknown error".
			return validateToken(lookupValue, creditCardMask, true);
		} catch (PassportDataException pde) {
			throw new IllegalTokenException("Passport token contains invalid characters.", pde);
		} catch (IllegalTokenException) {
			throw;
		} catch (Exception rt) {
			throw new IllegalTokenException("unknown error", rt);
		}
	}

    internal static string getDisplayValue(string card)
    {
        // Keeps the last four characters, so "123456******7890" becomes "*****7890". A string
        // shorter than four characters makes Substring throw.
        return "*****" + card.Substring(card.Length - 4, 4);
    }

	/**
	 * validates / parses lookup-value
	 * @param lookupValue
     * @param creditCardMask definition of credit card
	 * @param checkMask: true: <code>creditCardMask</code> is required for hashed tokens;
     *  false: used for parsing upload of diffs 
	 * @return
	 * @throws IllegalTokenException
	 */
	internal static Token validateToken(string lookupValue, string creditCardMask, bool checkMask) {
		
		Token result = new Token();
		result.isoCardMask = creditCardMask;
		
		if (lookupValue == null) {
			throw new IllegalTokenException("token is null");
		}

		// Three characters is the shortest possible form: a type letter, '+', and at least one
		// character of data.
		if (lookupValue.Length < 3) {
			throw new IllegalTokenException("token data missing - " + lookupValue);
		}

		// Surrounding whitespace is rejected rather than trimmed. validateAndFixToken is the path
		// that trims.
		if (!lookupValue.Trim().Equals(lookupValue)) {
			throw new IllegalTokenException("token.trim() != token - " + lookupValue);
		}

		string[] fields = lookupValue.Split('+');

        // Letters are unique in getChrValue, so at most one enum value matches the first
        // character. A lookup value starting with an unknown letter leaves tokenType null.
        foreach (TokenType tokenType in Enum.GetValues(typeof(TokenType))) {
			string typeLetter = lookupValue.Substring(0, 1);
            if (TokenTypeUtil.getChrValue(tokenType).Equals(typeLetter))
            {
                result.tokenType = tokenType;
            }
        }
		
		if (!result.tokenType.HasValue) {
			throw new IllegalTokenException("illegal tokentype - " + lookupValue);
		}
		
		if (result.tokenType == TokenType.CREDITCARD || result.tokenType == TokenType.DEBITCARD) {
			// Card hashes are Base64, which can itself contain '+'. Splitting into at most two
			// parts keeps the hash whole.
			fields = lookupValue.Split(new char[]{'+'}, 2);
		}

		result.lookupValue = lookupValue;

		switch (result.tokenType.Value) {

			case TokenType.CARD_CYRONIA :
			case TokenType.CARD_OTHER :
             
                if (fields.Length != 2) {
					throw new IllegalTokenException("illegal token data - " + lookupValue);
				}		
				// CyroNia and other cards carry the plain card number as the second field.
				result.tokenValues = validateCardData(fields, lookupValue);
				// Drops the type letter and '+', so "G+1234" is shown as "1234".
				result.displayValue = lookupValue.Substring(2);
				break;

            case TokenType.CREDITCARD :
            case TokenType.DEBITCARD :
		
				if (fields.Length != 2) {
					throw new IllegalTokenException("illegal token data - " + lookupValue);
				}
				result.tokenValues = validateCardDataHashed(fields, lookupValue, creditCardMask, checkMask);
				// Without a mask, hashed card tokens have no display value.
				result.displayValue = String.IsNullOrEmpty(creditCardMask) ? null : getDisplayValue(creditCardMask);
				break;				
			
			case TokenType.DOC_ID :
				// A doc-id has five fields: D, vro, country, store and serial number.
				if (fields.Length != 5) {
					throw new IllegalTokenException("illegal token data - " + lookupValue);
				}
				result.tokenValues = validateDocIdData(fields, lookupValue);
				// Doc-id and approval-slip tokens leave displayValue null on this path.
				break;

			case TokenType.APPROVAL_SLIP :
				if (fields.Length != 3) {
					throw new IllegalTokenException("illegal token data - " + lookupValue);
				}
				result.tokenValues = validateApprovalSlipData(fields, lookupValue);
				break;

            case TokenType.CONTINGENCY:
                if (fields.Length != 2)
                {
                    throw new IllegalTokenException("illegal token data - " + lookupValue);
                }

                try
                {
                    result.tokenValues = new Token.TokenValues();
                    DIC dic = new DIC(fields[1], DIC.Type.CONTINGENCY);
                    result.tokenValues.contingencyId = dic.ToString();
                    result.displayValue = dic.getFormatted();

                    // The DIC's canonical string must equal the raw field, so any input that DIC
                    // would render differently is rejected.
                    if (!result.tokenValues.contingencyId.Equals(fields[1]))
                    {
                        throw new IllegalTokenException("contigency-id data not numeric " + lookupValue);
                    }
                }
                catch (DICNotValidException)
                {
                    throw new IllegalTokenException("no valid contingency-id" + lookupValue);
                }


                // The whole lookup value must also be exactly "T+" followed by the canonical id.
                string contigencyString = "T+" + result.tokenValues.contingencyId;

                if (!contigencyString.Equals(lookupValue))
                {
                    throw new IllegalTokenException("token format error " + lookupValue + " " + contigencyString);
                }

                break;

		    case TokenType.PASSPORT :
				
				if (fields.Length != 3) {
					throw new IllegalTokenException("illegal token data - " + lookupValue);
				}
				
				result.tokenValues = validatePassportData(fields, lookupValue);
				
				if (result.tokenValues == null) {
					break;
				}

				// The country was already resolved inside validatePassportData; here it is looked
				// up again to get the Alpha3 code for display.
				Iso3166.CountryProperties cp = Iso3166.getProperties(result.tokenValues.country);

				if (cp == null) {
					throw new IllegalTokenException("unknown country");
				}

				// For example, country 276 with "AB123" displays as the country's Alpha3 code,
				// then "/AB123".
				result.displayValue = cp.Alpha3 + "/" + result.tokenValues.passportNr;		

				break;

            case TokenType.MOBILE_PHONE:
                if (fields.Length != 2)
                {
                    throw new IllegalTokenException("illegal token data - " + lookupValue);
                }

                result.tokenValues = TokenUtil.validateMobilePhoneData(fields, lookupValue);
                // Passes "+digits" with the type letter dropped; displayValue ends up as the
                // "00"-prefixed display form returned by getMobilePhoneToken.
                result.displayValue = getMobilePhoneToken(lookupValue.Substring(1)).displayValue;
                break;

            default :
				// This is reached only by a TokenType whose letter matched but which has no case
				// above.
				throw new IllegalTokenException("type validation not implemented");
			}

		return result; 
	}

	/**
	 * constructs a token from an {@link IsoCard}
	 * @param card
	 * @return
	 * @throws IllegalTokenException
	 */
	private static Token getCardToken(IsoCard card, bool validate) {
			
		// Cards that fail their own isValidToken check are refused before any token field is set.
		if (!card.isValidToken()) {
			throw new IllegalTokenException("card not valid");
		}

		
		Token result = new Token();
		result.tokenValues.cardNumber = card.getCardNumber();
		// The type comes from the card's vendor and subtype. A combination that getTokenType
		// cannot map gives null and is rejected.
		result.tokenType = getTokenType(card.getVendor(), card.getVendorSubType());

		if (!result.tokenType.HasValue) {
			throw new IllegalTokenException("card not valid for token");
		}
			
		// CyroNia and other cards show their full string form. Credit and debit cards show only
		// the last four digits of their mask and keep the mask for later validation.
		if (result.tokenType == TokenType.CARD_CYRONIA || result.tokenType == TokenType.CARD_OTHER) {
			result.displayValue = card.ToString();
		} else {
			result.displayValue = getDisplayValue(card.getMaskedValue());
			result.isoCardMask = card.getMaskedValue();
		}
		
        // Cards with handling restriction NONE get their plain number in the lookup value, for
        // example "G+<number>". All others get the card hash, for example "C+<base64>", which
        // validateToken then treats as hashed only for credit and debit types.
        if (card.getHandlingRestriction() == IsoCard.HandlingRestriction.NONE)
        {
            result.lookupValue = result.getTokenTypeValue() + "+" + card.getCardNumber();                
        }
        else
        {
            result.lookupValue = result.getTokenTypeValue() + "+" + card.getHash();
        }

		if (validate) {
			// The result is discarded; this call only throws if the freshly built token fails the
			// strict check with the card's own mask.
			validateToken(result.lookupValue, card.getMaskedValue());
		}
		
		return result;
	}

	/**
	 * creates a token from passport-data
	 * @param countryCode
	 * @param passportNr
	 * @param validate
	 * @return
	 * @throws IllegalTokenException
	 */
	internal static Token getPassportToken(short countryCode, 
		string passportNr, bool validate) {

		Iso3166.CountryProperties cp = Iso3166.getProperties(countryCode);
	
		if (cp == null) {
			throw new IllegalTokenException("unknown country");
		}
		
		// The number is trimmed and upper-cased before validation and storage, so " ab123 " is
		// stored as "AB123".
		passportNr = passportNr.Trim().ToUpper();

        PassportValidation.validatePassportNr(countryCode, passportNr);
		
		Token result = new Token();
		result.tokenType = TokenType.PASSPORT;
		result.tokenValues.passportNr = passportNr;
		result.displayValue = cp.Alpha3 + "/" + passportNr;
		// Example: "I+276+AB123".
		result.lookupValue = result.getTokenTypeValue() + "+" 
			+ countryCode + "+" 
			+ passportNr;
		result.tokenValues.country = countryCode;
		
		if (validate) {
			// Passport validation does not use a card mask, so null is passed.
			validateToken(result.lookupValue, null);
		}
		
		return result;
	}

    /**
	 * validates approval slip data
	 * @param fields
	 * @param lookupValue
	 * @return
	 * @throws IllegalTokenException
	 */
	private static Token.TokenValues validateApprovalSlipData(string[] fields, string lookupValue) {

		Token.TokenValues values = new Token.TokenValues();
		
		try {
            // casId must fit in Int16 and serial in Int64. Any parse or DIC failure is reported as
            // "not numeric".
            values.casId = Convert.ToInt16(fields[1]);
            values.serialNumber = Convert.ToInt64(fields[2]);
            values.approvalSlipId = DIC.createApprovalSlipId(values.casId.Value, values.serialNumber.Value);
        } catch (Exception) {
			throw new IllegalTokenException("approval slip not numeric " + lookupValue);
		}
		
		// This is a round-trip check. For example, "S+007+5" parses to 7 and 5 and rebuilds as
		// "S+7+5", which differs, so leading zeros are rejected.
		string approvalString =
			"S+" + values.casId + "+" + values.serialNumber;
		
		if (!approvalString.Equals(lookupValue)) {
			throw new IllegalTokenException("token format error " + lookupValue + " " + approvalString);
		}

		return values;
	}

	/**
	 * validates card-data
	 * @param fields
	 * @param lookupValue
	 * @return
	 * @throws IllegalTokenException
	 */
	private static Token.TokenValues validateCardData(string[] fields, string lookupValue) {

		Token.TokenValues values = new Token.TokenValues();
		
		try {
			// The bare catch turns every conversion failure, including Int64 overflow, into the
			// same message.
			values.cardNumber = Convert.ToInt64(fields[1]); 
		} catch  {
			throw new IllegalTokenException("card number not numeric " + lookupValue);
		}
		
		IsoCard card = new IsoCard(values.cardNumber.Value);
		
		if (!card.isValidToken()) {
			throw new IllegalTokenException("illegal cardnumber " + lookupValue + " " + values.cardNumber);
		}
		
		TokenType? cst = getTokenType(card.getVendor(), card.getVendorSubType());
		
		// The type letter has to match the one derived from the card itself, e.g. a CyroNia card
		// number labelled "O" is rejected.
		if (TokenTypeUtil.getChrValue(cst) != fields[0]) {
			throw new IllegalTokenException("illegal tokenType " + lookupValue + " " + fields[0] + "/" + TokenTypeUtil.getChrValue(cst));
		}

		// Building with validate set to false avoids calling back into validateToken. Because
		// restricted cards are built with their hash, a plain card number is accepted only for
		// cards whose handling restriction is NONE.
		Token ct = getCardToken(card, false);
		if (!ct.lookupValue.Equals(lookupValue)) {
			throw new IllegalTokenException("token format error " + lookupValue + " " + ct);
		}

		return values;
	}

	/**
	 * validates hashed card-data
	 * @param fields
	 * @param lookupValue
	 * @return
	 * @throws IllegalTokenException
	 */
	private static Token.TokenValues validateCardDataHashed(string[] fields, string lookupValue, string creditCardMask, bool checkMask) {
		Token.TokenValues values = new Token.TokenValues();

		// validate hash length
		values.cardHash = fields[1];
		// checkHash accepts only Base64 that decodes to 32 bytes, which is 44 characters with one
		// '=' of padding.
		if (!checkHash(values.cardHash))
		{
			throw new IllegalTokenException(String.Format("hash not sha256, illegal lengh {0}", values.cardHash));
		}

		// only validate token/hash pair - mask is only required if access to card data is required
		if (checkMask)
		{
			if (creditCardMask == null) {
				throw new IllegalTokenException("no card-mask given for hashed token " + lookupValue);
			}

			// The mask must contain '*' to count as masked.
			if (!creditCardMask.Contains("*")) {
				throw new IllegalTokenException("card-mask does not contain '*' " + lookupValue);
			}

			IsoCard.HandlingRestriction hndRestriction = IsoCard.getHandlingRestrictionMaskedCard(creditCardMask);
			// A mask that derives restriction NONE is refused, because getCardToken writes hashed
			// lookup values only for restricted cards.
			if (hndRestriction == IsoCard.HandlingRestriction.NONE)
			{
				throw new IllegalTokenException("card number not numeric " + lookupValue);
			}

            IsoCard.Vendor vendor = IsoCard.getVendorMaskedCard(creditCardMask);

            IsoCard.VendorSubType vendorSubType = IsoCard.getVendorSubTypeMaskedCard(creditCardMask);

			TokenType? cst = getTokenType(vendor, vendorSubType);
			
			// If vendor and subtype give no token type, getChrValue(null) throws a plain
			// Exception. The public validateToken reports that as "unknown error".
			if (TokenTypeUtil.getChrValue(cst) != fields[0]) {
				throw new IllegalTokenException("illegal tokenType " + lookupValue + " " + fields[0] + "/" + TokenTypeUtil.getChrValue(cst));
			}

			string tokenValue = TokenTypeUtil.getChrValue(getTokenType(vendor, vendorSubType)) + "+" + values.cardHash.Trim();
			
			if (!tokenValue.Equals(lookupValue)) {
				throw new IllegalTokenException("token format error " + lookupValue + " " + tokenValue);
			}
		}		

		// When checkMask is false, only the hash length has been checked.
		return values;
	}
	

	/**
	 * validates doc-id data
	 * @param fields
	 * @param lookupValue
	 * @return
	 * @throws IllegalTokenException
	 */
	private static Token.TokenValues validateDocIdData(string[] fields, string lookupValue) {

		Token.TokenValues values = new Token.TokenValues();
		try {
			// The fields must fit Int16, Int16, Int32 and Int64 in that order. Overflow counts as
			// "not numeric".
			values.vro = Convert.ToInt16(fields[1]); 
			values.country = Convert.ToInt16(fields[2]); 
			values.store = Convert.ToInt32(fields[3]); 
			values.serialNumber = Convert.ToInt64(fields[4]);
		} catch  {
			throw new IllegalTokenException("doc-id data not numeric " + lookupValue);
		}

		if (values.vro < 1) {
			throw new IllegalTokenException("illegal vro number " + lookupValue);
		}

		// This round-trip rejects non-canonical digits. For example, "D+03+276+1+9" rebuilds as
		// "D+3+276+1+9" and fails.
		string docidString = 
			"D+" + values.vro + "+" + values.country + "+" + values.store + "+" + values.serialNumber;

		if (!docidString.Equals(lookupValue)) {
			throw new IllegalTokenException("token format error " + lookupValue + " " + docidString);
		}

		return values;
	}

    /**
	 * validates Mobile Phone-data
	 * @param fields
	 * @param lookupValue
	 * @return
	 * @throws IllegalTokenException
	 */
	private static Token.TokenValues validateMobilePhoneData(string[] fields, string lookupValue)
    {
		Token.TokenValues values = new Token.TokenValues();
		
		try {
			values.phone = fields[1];
        } catch {
			throw new IllegalTokenException("phone number not numeric " + lookupValue);
		}

        // The accepted length is 5 to 15 characters, which always fits Int64 for the numeric check
        // below.
        if (values.phone.Length < 5)
        {
            throw new IllegalTokenException("phone number length < 5 digits " + lookupValue);          
        }

        if (values.phone.Length > 15)
        {
            throw new IllegalTokenException("phone number length > 15 digits " + lookupValue);      
        }

        try
        {
            // This parse only tests that the text is numeric; the parsed value is not kept.
            Convert.ToInt64(values.phone);
        }
        catch
        {
            throw new IllegalTokenException("phone-nr data not numeric " + values.phone);
        }

        string phoneString = "M+" + values.phone;

        if (!phoneString.Equals(lookupValue)) {
			throw new IllegalTokenException("token format error " + lookupValue + " " + phoneString);
		}

		return values;
	}

	/**
	 * construct security value, requires valid country code
	 * @param fields
	 * @param lookupValue
	 * @return
	 * @throws IllegalTokenException
	 */
	private static Token.TokenValues validatePassportData(string[] fields, string lookupValue)  {
		
		Token.TokenValues values = new Token.TokenValues();
		
		try {
            values.country = Convert.ToInt16(fields[1]); 
            values.passportNr = fields[2];
        } catch {
            throw new IllegalTokenException("passport data not numeric " + lookupValue);
		}

        // The country field must resolve to a properties entry whose Code is exactly this number.
        short couCode = (short)Iso3166.getProperties(values.country).Code;
        if (couCode != values.country)
        {
            throw new IllegalTokenException("illegal token country code " + values.country);
        }

		// The comparison makes the lookup value's passport number already trimmed and upper case.
		// For example, "I+276+ab123" rebuilds as "I+276+AB123" and fails.
		Token ptoken = getPassportToken(values.country, values.passportNr, false);
		if (!ptoken.lookupValue.Equals(lookupValue)) {
			throw new IllegalTokenException("token format error " + lookupValue + " " + ptoken.lookupValue);
		}

		return values;
	}

	/**
	 * fixes lookupValue for Merchandise Exports, i.e. no leading \t at input data
	 * @param lookupValue
	 * @param creditCardMask
	 * @return
	 * @throws IllegalTokenException
	 */
	public static Token validateAndFixToken(string lookupValue, string creditCardMask) {

		string finalLookupValue = "";
		// Values that are null or contain no '+' skip normalisation and reach validateToken
		// unchanged, where null is rejected.
		if (lookupValue != null && lookupValue.Contains("+")) {
			string[] subTokens = lookupValue.Trim().Split('+');

			string tokenType = subTokens[0];

			for (int i = 0; i < subTokens.Length; i++) {
				string token = subTokens[i];

				// The passport country field is replaced by the Code of the country it looks up,
				// so a spelling such as "0276" becomes that code's plain digits. A failed lookup
				// leaves the field as it was.
				if (tokenType.Equals("I") & i == 1) {	// Passport Id
					short countryCode = 0;
					if (Int16.TryParse(token, out countryCode)) {
						try {
							token = Iso3166.getProperties(countryCode).Code.ToString();
						} catch {}
					}

				}

				// remove (any kind of) leading 00 from mobile phone numbers 
				if (tokenType.Equals("M") && i == 1 && token.StartsWith("00"))
                {
                    // Example: "M+004912345678" becomes "M+4912345678", matching the form
                    // getMobilePhoneToken produces.
                    token = token.Substring(2, token.Length - 2);
                }
				
				// Fields are joined with '+' again after the first one, rebuilding the trimmed
				// lookup value.
				if (!finalLookupValue.Equals("")) {
					finalLookupValue += '+';
				}
				
				finalLookupValue += token;
			}
		} else {
			finalLookupValue = lookupValue;
		}

		return validateToken(finalLookupValue, creditCardMask);
	}

    /// <summary>
    /// Helper method, combgines several methods in one for a masked token and eventually throws an 
    /// Illegal Token Exception as propagated from TokenUtil.validateToken
    /// </summary>
    /// <param name="token">hashed lookupValue</param>
    /// <param name="maskedValue">limited credit card real value</param>
    /// <returns></returns>
    public static Token getMxToken(string token, string maskedValue)
    {
        // If the input is a 32-byte Base64 hash, it is treated as a hashed card token. Otherwise
        // TokenParser parses it as a full lookup value. A null token throws at Trim.
        bool isValidHash = checkHash(token.Trim());
        IsoCard.Vendor vendor;
        IsoCard.VendorSubType subType;
        TokenType? tokenType;
        string lookupValue;
        string displayValue;
        if (isValidHash)
        {
            // A hashed value needs the mask to find the vendor and type letter.
            if (String.IsNullOrEmpty(maskedValue))
            {
                throw new IllegalTokenException("error creating token for hashed value, illegal mask value");
            }
            try
            {
                vendor = IsoCard.getVendorMaskedCard(maskedValue);
                subType = IsoCard.getVendorSubTypeMaskedCard(maskedValue);
                tokenType = getTokenType(vendor, subType);
                lookupValue = String.Format("{0}+{1}",
                                            TokenTypeUtil.getChrValue(tokenType),
                                            token.Trim());
                displayValue = getDisplayValue(maskedValue);
            }
            catch (Exception e)
            {
                throw new IllegalTokenException("error creating token for hashed value, illegal mask value", e);
            }
            
        }
        else
        {
            Token tokenNew = TokenParser.get(token.Trim());
            if (tokenNew.tokenType.HasValue)
            {
                if (tokenNew.tokenType.Value == TokenType.CREDITCARD ||
                    tokenNew.tokenType.Value == TokenType.DEBITCARD)
                {
                    // On the non-hash path, credit and debit tokens are refused because their
                    // value failed the hash check above.
                    throw new IllegalTokenException(String.Format("hash not sha256, illegal lengh {0}", token));
                }
                
                if (tokenNew.tokenType.Value == TokenType.PASSPORT)
                {
                    int idx = token.IndexOf("+");
                    // This value holds everything after the first '+', such as "276+AB123" for
                    // "I+276+AB123", and it must occur in the parsed lookup value.
                    string countryCode = token.Substring(++idx);
                    if (! tokenNew.lookupValue.Contains(countryCode))
                    {
                        throw new IllegalTokenException("token format error " + token + " " + tokenNew.lookupValue);
                    }
                }
            }
            displayValue = tokenNew.displayValue;
            lookupValue = tokenNew.lookupValue;
            // The parser's mask replaces the caller's mask for the final validation.
            maskedValue = tokenNew.isoCardMask;
        }
        Token augToken = validateAndFixToken(lookupValue, maskedValue);
        // The display value chosen above replaces the one validateToken computed.
        augToken.displayValue = displayValue;
        return augToken;            
    }

    private static bool checkHash(string hashValue)
    {
        try
        {
            // Invalid Base64 throws and is caught, so any decoding failure simply gives false.
            return Convert.FromBase64String(hashValue).Length == 32;
        }
        catch
        {
            // ignore
        }
        return false;
    }
}
}
