/*
 * Exception for token strings that cannot be parsed, optionally carrying the token types that
 * matched; a subclass marks an input that looks like a passport number given without a country.
 */
using System;

namespace CyroNia.common.token
{
    public class IllegalTokenException : Exception
    {
        /// <summary>
        /// Defaults to an empty array, so getTokenTypes never returns null unless a caller passes
        /// null.
        /// </summary>
        private TokenType[] typeList = new TokenType[0];

        public IllegalTokenException(string msg)
            : base(msg)
        {
        }

        /// <summary>
        /// TokenParser.get uses this form to report several matching types.
        /// </summary>
        public IllegalTokenException(string msg, TokenType[] typeList)
            : base(msg)
        {
            this.typeList = typeList;
        }

        public IllegalTokenException(string msg, Exception e)
            : base(msg, e)
        {
        }

        public TokenType[] getTokenTypes()
        {
            return typeList;
        }
    }

    /// <summary>
    /// Thrown by TokenParser.get when nothing matched but the input is still a valid passport
    /// number without a country.
    /// </summary>
    public class PassportTokenMissingCountryException : IllegalTokenException
    {
        public PassportTokenMissingCountryException() : base("potential passport token, country missing")
        {
        }
    }
}
