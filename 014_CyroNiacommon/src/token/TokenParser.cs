/*
 * Turns a user-typed token string into a Token by trying several formats in turn. The instance
 * parse method routes strings containing '+' to passport parsing; otherwise it tries a document id
 * and then a card number, and it reports failure as IllegalTokenException. The static get method
 * tries document id, card and passport, adds mobile phone only when none of those matched, and
 * then demands exactly one match unless the caller named the type it expects.
 */
using System;
using System.Collections.Generic;
using CyroNia.common.card;
using CyroNia.common.dic;
using CyroNia.common.passport;
using CyroNia.common.util;

namespace CyroNia.common.token
{
    public class TokenParser
    {
        [Obsolete("use TokenParser.get instead")]
        public Token parse(string tokenInput)
        {
            return parse(tokenInput, DIC.Type.CYRONIA);
        }

        /// <summary>
        /// The input is trimmed first, so leading or trailing spaces do not affect which format
        /// matches.
        /// </summary>
        public Token parse(string tokenInput, DIC.Type tokenType)
        {
            try
            {
                if (tokenInput == null)
                    throw new IllegalTokenException("unknown token");

                tokenInput = tokenInput.Trim();

                // Any '+' commits the input to the passport format; document id and card are not
                // tried.
                if (tokenInput.Contains("+"))
                    return parsePassport(tokenInput);
                else
                {
                    try
                    {
                        return TokenUtil.getDocIdToken(tokenInput);
                    }
                    catch (IllegalTokenException)
                    {
                    }
                    // Card failures of any kind are swallowed here, so control reaches the final
                    // "unknown token" throw.
                    try
                    {
                        return parseCard(tokenInput);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (IllegalTokenException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // Exceptions that are not IllegalTokenException are wrapped, so callers see only
                // IllegalTokenException.
                throw new IllegalTokenException("unknown token", e);
            }

            throw new IllegalTokenException("unknown token");
        }

        private static Token parseCard(string tokenInput)
        {
            var card = new IsoCard(tokenInput);
            // A card that parses but fails its validity check is rejected like a parse error.
            if (!card.isValidToken())
                throw new Exception("isoCard not valid");
            return TokenUtil.getCardToken(card);
        }


        private static Token parsePassport(string tokenInput)
        {
            // The expected form is "country+number"; zero or several '+' signs are rejected.
            var parts = tokenInput.Split(new[] {'+'});
            if (parts.Length != 2)
                throw new IllegalTokenException("error in passport token");

            short countryCode;
            try
            {
                // A numeric country code is checked and then normalized by going through its
                // alpha-3 code back to a numeric code.
                countryCode = Convert.ToInt16(parts[0]);
                if (!Iso3166.isCodeValid(countryCode))
                    throw new IllegalTokenException("unknown passport country");
                countryCode = Iso3166.getProperties(Iso3166.getProperties(countryCode).Alpha3).Code;
            }
            catch (Exception)
            {
                // Reached both for a non-numeric country and for a numeric code that failed
                // validation, so the same text is retried as a code string.
                if (!Iso3166.isCodeValid(parts[0]))
                    throw new IllegalTokenException("unknown passport country");
                countryCode = Iso3166.getProperties(parts[0]).Code;
            }
            try
            {
                return TokenUtil.getPassportToken(countryCode, parts[1], true);
            }
            catch (IllegalTokenException e)
            {
                throw new IllegalTokenException("illegal token", e);
            }
        }

        public static Token get(string tokenString)
        {
            return @get(tokenString, null);
        }

        /// <summary>
        /// With a null expectedType no parse returns early, because null never equals a parsed
        /// type; every match is collected instead. With a type given, the first parse that produces
        /// that type returns at once.
        /// </summary>
        public static Token get(string tokenString, TokenType? expectedType)
        {
            var typeList = new List<TokenType>();
            Token tok = null;

            if (tokenString == null)
                throw new IllegalTokenException("unknown token");

            tokenString = tokenString.Trim();

            try
            {
                tok = TokenUtil.getDocIdToken(tokenString);

                if ((expectedType == tok.tokenType))
                    return tok;
                else
                    typeList.Add(tok.tokenType.Value);
            }
            catch (Exception)
            {
            }

            try
            {
                tok = parseCard(tokenString);
                if ((expectedType == tok.tokenType))
                    return tok;
                else
                    typeList.Add(tok.tokenType.Value);
            }
            catch (Exception)
            {
            }


            try
            {
                tok = parsePassport(tokenString);
                if ((expectedType == tok.tokenType))
                    return tok;
                else
                    typeList.Add(tok.tokenType.Value);
            }
            catch (Exception)
            {
            }


            // Mobile phone is tried only when document id, card and passport all failed.
            if (typeList.Count == 0)
            {
                try
                {
                    tok = TokenUtil.getMobilePhoneToken(tokenString);

                    if ((expectedType == tok.tokenType))
                        return tok;
                    else
                        typeList.Add(tok.tokenType.Value);
                }
                catch (Exception)
                {
                }
            }


            // Several matches without the expected type are ambiguous, and the matching types go
            // with the exception.
            if (typeList.Count > 1)
                throw new IllegalTokenException("unambigous token", typeList.ToArray());
            if (typeList.Count == 0)
            {
                try
                {
                    // With nothing matched, an input that passes passport number validation on its
                    // own gets the more specific missing-country exception.
                    if (PassportValidation.validatePassportNr(null, tokenString))
                        throw new PassportTokenMissingCountryException();
                }
                catch (PassportDataException)
                {
                }
                throw new IllegalTokenException("illegal token");
            }
            else
                return tok;
        }
    }
}
