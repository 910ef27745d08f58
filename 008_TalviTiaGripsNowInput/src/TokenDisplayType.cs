/*
 * Builds a display model for a traveller token from one of several inputs: a contingency prefix
 * with a value, card-reader data, passport-reader data, or a typed number with an explicit type.
 * Each constructor asks the CyroNia TokenUtil for a Token and wraps its display and lookup values
 * in a TravellerToken. It then sets the validity flags, the clear number, the country code and the
 * TokenTypes category through Convert. Card numbers go through ReadCCData. If Crypt is not yet
 * initialised, it first loads a certificate that sits beside the executing assembly, and only then
 * reads the token, encrypted value, hash and SKID from the IsoCard. Static helpers map library
 * token types or one-letter codes to TokenTypes and check passport syntax.
 */
namespace TalviTia.GripsNow.Input
{
    using CyroNia.common.card;
    using CyroNia.common.crypt;
    using CyroNia.common.passport;
    using CyroNia.common.token;
    using log4net;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using TalviTia.GripsNow.Interfaces;
    using Token = CyroNia.common.token.Token;

    public class TokenDisplayType
    {
        /// <summary>
        /// Shared by all instances. ReadCCData uses its Directory to find the certificate file it
        /// loads when Crypt is not initialised.
        /// </summary>
        private static FileInfo exe = new FileInfo(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Logger named after the declaring type, which is resolved through reflection.
        /// </summary>
        protected readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stays null when no constructor branch produced a token, for example on a card that fails
        /// isValidToken or on a lookup that threw.
        /// </summary>
        private TalviTia.GripsNow.Interfaces.Data.ITravellerToken token;
        private bool isValidCard;
        /// <summary>
        /// Set separately from isValidCard, and each path chooses which one to set: the phone and
        /// typed-passport paths set only this flag, while the card-reader passport path sets only
        /// isValidCard.
        /// </summary>
        private bool isValidToken;
        private bool isFilled;
        /// <summary>
        /// Keeps the enum's default value when no branch assigns it.
        /// </summary>
        private TokenTypes tokenType;
        private IsoCard.Vendor ccVendor;
        private string ccExpiration;
        /// <summary>
        /// Defaults to empty, not null, when no branch records a number.
        /// </summary>
        private string clearCardNumber = string.Empty;
        /// <summary>
        /// -1 means no country. ReadCCData resets it to -1 for cards, and the PassportData
        /// constructor passes -1 on when the passport has no country.
        /// </summary>
        private short countryCode = -1;
        private string ccHash;
        private string ccSKID;
        private string ccEncrypted;
        private string firstName;
        private string lastName;
        private bool isFromPassportReader;

        /// <summary>
        /// Concatenates the prefix and value and looks up a document-id token. Type is set to
        /// ContingencyId directly rather than through Convert. If the lookup throws, isValidToken
        /// is false, isFilled stays false and token stays null.
        /// </summary>
        public TokenDisplayType(string contingencyPrefix, string value)
        {
            try
            {
                Token contingencyToken = TokenUtil.getDocIdToken(contingencyPrefix + value);
                this.token = new TravellerToken(contingencyToken.displayValue, String.Empty, contingencyToken.lookupValue, contingencyToken.getTokenTypeValue());
                this.isFilled = true;
                this.isValidToken = true;
                this.tokenType = TokenTypes.ContingencyId;
            }
            catch (Exception exc)
            {
                // Failure is reported only through isValidToken, so callers must check that flag
                // rather than expect an exception.
                exc.ToString(); //Ignore exception
                this.isValidToken = false;
            }
        }

        /// <summary>
        /// A card number takes precedence over a passport number. isFilled becomes true for any
        /// non-null input, even when neither number is present or the passport lookup fails, so
        /// IsFilled alone does not mean a token exists.
        /// </summary>
        public TokenDisplayType(IsoCardData cd)
        {
            if (!object.Equals(cd, null))
            {
                if (!object.Equals(cd.cardNr, null))
                {
                    // The card number's Value is turned into a string for IsoCard.
                    IsoCard cc = new IsoCard(cd.cardNr.Value.ToString());
                    // Names are set before ReadCCData, which does not touch them.
                    this.FirstName = cd.firstName;
                    this.LastName = cd.lastName;
                    this.ReadCCData(cc);
                }
                else if (!string.IsNullOrEmpty(cd.passportNr))
                {
                    try
                    {
                        Token t = TokenUtil.getPassportToken(cd.passportCountryNr.Value, cd.passportNr);
                        this.token = new TravellerToken(t.displayValue, string.Empty, t.lookupValue, t.getTokenTypeValue());
                        this.clearCardNumber = cd.passportNr;
                        this.CountryCode = cd.passportCountryNr.Value;
                        // This path sets isValidCard but leaves isValidToken false, unlike the
                        // PassportData constructor, which asks PassportValidation.
                        this.isValidCard = true;
                        this.Type = Convert(t.tokenType);
                    }
                    catch (Exception exc)
                    {
                        exc.ToString(); // Ignore exception, stop processing at this point
                    }
                }
                this.isFilled = true;
            }
        }

        /// <summary>
        /// Besides the token, it copies the names, birth date and nationality. A missing country
        /// becomes -1 and is still passed to getPassportToken. IsValidToken comes from
        /// PassportValidation, so a passport can be a valid card with an invalid token.
        /// </summary>
        public TokenDisplayType(PassportData passport)
        {
            if (!object.Equals(passport, null))
            {
                if (!string.IsNullOrEmpty(passport.number))
                {
                    try
                    {
                        short country = -1;
                        if (passport.country.HasValue)
                        {
                            // ToInt16 throws if the value does not fit in a short or cannot be
                            // converted. The catch below then leaves every field unset except
                            // isFilled.
                            country = System.Convert.ToInt16(passport.country.Value);
                        }
                        Token t = TokenUtil.getPassportToken(country, passport.number);
                        this.token = new TravellerToken(t.displayValue, string.Empty, t.lookupValue, t.getTokenTypeValue());
                        this.LastName = passport.lastname;
                        this.FirstName = passport.firstname;
                        this.DateOfBirth = passport.dateOfBirth;
                        this.Nationality = passport.nationality;
                        this.clearCardNumber = passport.number;
                        this.CountryCode = country;
                        this.isValidCard = true;
                        this.IsValidToken = PassportValidation.validatePassportNr(country, passport.number);
                        this.Type = Convert(t.tokenType);
                    }
                    catch (Exception exc)
                    {
                        exc.ToString(); //Ignore exception, stop processing at this moment
                    }
                }
                this.isFilled = true;
            }
        }

        /// <summary>
        /// The type argument only selects the branch; the stored Type comes from the library token.
        /// A passport is validated first and leaves token null if invalid. A phone number is
        /// tokenised without checks. There is no try block, so library exceptions reach the caller.
        /// </summary>
        public TokenDisplayType(string cardNumber, short country, TokenTypes type)
        {
            type.ToString();
            if (type == TokenTypes.Passport)
            {
                if (PassportValidation.validatePassportNr(country, cardNumber))
                {
                    Token t = TokenUtil.getPassportToken(country, cardNumber);
                    this.token = new TravellerToken(t.displayValue, string.Empty, t.lookupValue, t.getTokenTypeValue());
                    this.clearCardNumber = cardNumber;
                    this.CountryCode = country;
                    // isValidCard stays false on this path, as it does on the phone path.
                    this.isValidToken = true;
                    this.Type = Convert(t.tokenType);
                }
            }
            else if (type == TokenTypes.PhoneNumber)
            {
                Token t = TokenUtil.getMobilePhoneToken(cardNumber);
                this.token = new TravellerToken(t.displayValue, string.Empty, t.lookupValue, t.getTokenTypeValue());
                this.clearCardNumber = cardNumber;
                this.isValidToken = true;
                this.Type = Convert(t.tokenType);
            }
            else
            {
                // Any type other than Passport and PhoneNumber, ContingencyId included, is read as
                // a card number.
                IsoCard cc = new IsoCard(cardNumber);
                // A card failing isValidToken is skipped entirely, which leaves token null and
                // both flags false.
                if (!object.Equals(cc, null) && cc.isValidToken())
                {
                    this.ReadCCData(cc);
                }
            }
            // Reflects only whether text was given. For example, an invalid passport string still
            // gives IsFilled true with a null token.
            this.isFilled = !String.IsNullOrEmpty(cardNumber);
        }

        /// <summary>
        /// Card-only shortcut that behaves like the default branch of the typed constructor.
        /// </summary>
        public TokenDisplayType(string cardNumber)
        {
            IsoCard cc = new IsoCard(cardNumber);
            if (!object.Equals(cc, null) && cc.isValidToken())
            {
                this.ReadCCData(cc);
            }
            this.isFilled = !String.IsNullOrEmpty(cardNumber);
        }

        
        /// <summary>
        /// Leaves CountryCode at -1, ClearCardNumber empty and token null.
        /// </summary>
        public TokenDisplayType()
        {
        }
        
        /// <summary>
        /// No constructor sets this; callers assign it.
        /// </summary>
        public bool IsFromPassportReader
        {
            get
            {
                return this.isFromPassportReader;
            }
            set
            {
                this.isFromPassportReader = value;
            }
        }

        public string FirstName
        {
            get
            {
                return this.firstName;
            }
            set
            {
                this.firstName = value;
            }
        }

        public string CcEncrypted
        {
            get
            {
                return this.ccEncrypted;
            }
            set
            {
                this.ccEncrypted = value;
            }
        }

        public string CcSKID
        {
            get
            {
                return this.ccSKID;
            }
            set
            {
                this.ccSKID = value;
            }
        }

        public string CcHash
        {
            get
            {
                return this.ccHash;
            }
            set
            {
                this.ccHash = value;
            }
        }

        public string LastName
        {
            get
            {
                return this.lastName;
            }
            set
            {
                this.lastName = value;
            }
        }

        public IsoCard.Vendor CcVendor
        {
            get
            {
                return this.ccVendor;
            }
            set
            {
                this.ccVendor = value;
            }
        }

        public string CcExpiration
        {
            get
            {
                return this.ccExpiration;
            }
            set
            {
                this.ccExpiration = value;
            }
        }

        public string ClearCardNumber
        {
            get
            {
                return this.clearCardNumber;
            }
            set
            {
                this.clearCardNumber = value;
            }
        }

        /// <summary>
        /// The setter replaces the wrapped token without updating the flags or Type.
        /// </summary>
        public TalviTia.GripsNow.Interfaces.Data.ITravellerToken Token
        {
            get
            {
                return this.token;
            }
            set
            {
                this.token = value;
            }
        }

        public bool IsValidCard
        {
            get
            {
                return this.isValidCard;
            }
            set
            {
                this.isValidCard = value;
            }
        }

        public bool IsValidToken
        {
            get
            {
                return this.isValidToken;
            }
            set
            {
                this.isValidToken = value;
            }
        }

        public bool IsFilled
        {
            get
            {
                return this.isFilled;
            }
            set
            {
                this.isFilled = value;
            }
        }

        /// <summary>
        /// The enum member name of Type, for example "PhoneNumber".
        /// </summary>
        public string TokenTypeDisplayText
        {
            get
            {
                return this.Type.ToString();
            }
        }

        public short CountryCode
        {
            get
            {
                return this.countryCode;
            }
            set
            {
                this.countryCode = value;
            }
        }

        public TokenTypes Type
        {
            get
            {
                return tokenType;
            }
            set
            {
                tokenType = value;
            }
        }

        public string Nationality
        {
            get;
            set;
        }

        public string DateOfBirth
        {
            get;
            set;
        }

        /// <summary>
        /// Parses free text with TokenParser and maps its library type through Convert. Any
        /// exception from TokenParser.get reaches the caller.
        /// </summary>
        public static TokenTypes GetType(string number)
        {
            Token t = TokenParser.get(number);
            return TokenDisplayType.Convert(t.tokenType);
        }

        /// <summary>
        /// Copies the vendor, encrypted value, hash, SKID, string form and both validity flags from
        /// the card. CountryCode is reset to -1, and the TravellerToken gets the card's masked
        /// value as its second argument where the other paths pass an empty string.
        /// </summary>
        private void ReadCCData(IsoCard cc)
        {
            // If exe or its Directory is null, Crypt is left uninitialised and the card calls
            // below still run.
            if (!Crypt.isInitialized() && !object.Equals(exe, null) && !object.Equals(exe.Directory, null))
            {
                String localServicesCertFilename = Path.Combine(exe.Directory.FullName, "gripsnownet.crt");
                log.DebugFormat("CCReader using local keys from [{0}]", localServicesCertFilename );
                Crypt.initLocalKeys(Path.Combine(exe.Directory.FullName, "gripsnownet.crt"), null);
            }
            // This local shadows the token field. The field is assigned only on the last line,
            // from the local's values.
            Token token = CyroNia.common.token.TokenUtil.getCardToken(cc);
            this.ccVendor = cc.getVendor();
            this.ccEncrypted = cc.getEncryptedValue();
            this.CcHash = cc.getHash();
            this.ccSKID = cc.getSKID();
            this.clearCardNumber = cc.ToString();
            this.CountryCode = -1;
            this.isValidCard = cc.isValid();
            this.isValidToken = cc.isValidToken();
            this.Type = Convert(token.tokenType);
            this.token = new TravellerToken(token.displayValue, cc.getMaskedValue(), token.lookupValue, token.getTokenTypeValue());
        }

        /// <summary>
        /// Matches either exactly nine digits or one uppercase ASCII letter followed by nine
        /// digits. "123456789" and "A123456789" pass; "a123456789" and "12345678" fail. A null
        /// argument makes IsMatch throw ArgumentNullException.
        /// </summary>
        public static bool ValidatePassportSyntax(string passportNumber)
        {
            //Check if passport number is valid. 
            // Passport number consists of either 9 numbers
            // or one capital letter and 9 numbers
            // Using a regexp.
            const string strRegExp = @"^[0-9]{9}$|^[A-Z]{1}[0-9]{9}$";
            Regex regexp = new Regex(strRegExp);

            return regexp.IsMatch(passportNumber);
        }

        /// <summary>
        /// Both a null type and any unlisted type map to CreditCard.
        /// </summary>
        public static TokenTypes Convert(System.Nullable<TokenType> type)
        {
            // A nullable without a value compares equal to null here, so the switch never reads a
            // missing Value.
            if (object.Equals(type, null))
            {
                return TokenTypes.CreditCard;
            }
            switch (type.Value)
            {
                case TokenType.CARD_CYRONIA:
                    {
                        return TokenTypes.CyroNia;
                    }
                case TokenType.PASSPORT:
                    {
                        return TokenTypes.Passport;
                    }
                case TokenType.CREDITCARD:
                    {
                        return TokenTypes.CreditCard;
                    }
                case TokenType.DEBITCARD:
                    {
                        return TokenTypes.Debitcard;
                    }
                case TokenType.CARD_OTHER:
                    {
                        return TokenTypes.IsoCompliant;
                    }
                case TokenType.MOBILE_PHONE:
                    {
                        return TokenTypes.PhoneNumber;
                    }
                // Any other TokenType becomes CreditCard. No case in this switch yields
                // ContingencyId.
                default:
                    {
                        return TokenTypes.CreditCard;
                    }
            }
        }

        public static TokenTypes Convert(string type)
        {
            // Enum.Parse ignores case here, so "passport" and "PASSPORT" both give Passport. A
            // null or unknown name throws instead of falling back to CreditCard.
            return TokenDisplayType.Convert(((TokenType)(System.Enum.Parse(typeof(TokenType), type, true))));
        }

        /// <summary>
        /// One-letter codes are case-sensitive; unknown codes, null included, map to IsoCompliant,
        /// unlike Convert, which falls back to CreditCard.
        /// </summary>
        public static TokenTypes TypeMapper(string tokentype)
        {
            // Unlike Convert, this mapping can return ContingencyId, through "T".
            switch (tokentype)
            {
                case "G":
                    return TokenTypes.CyroNia;

                case "C":
                    return TokenTypes.CreditCard;

                case "I":
                    return TokenTypes.Passport;

                case "B":
                    return TokenTypes.Debitcard;

                case "O":
                    return TokenTypes.IsoCompliant;

                case "T":
                    return TokenTypes.ContingencyId;

                case "M":
                    return TokenTypes.PhoneNumber;

                default:
                    return TokenTypes.IsoCompliant;
            }
        }
    }
}
