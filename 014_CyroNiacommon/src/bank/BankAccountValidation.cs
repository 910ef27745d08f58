using System;
using System.Collections.Generic;
using System.Configuration;
using CyroNia.common.util;

namespace CyroNia.common.bank
{

	/// <summary>
	/// A collection of methods to validate bank account data
	/// </summary>
	public class BankAccountValidation
	{
		/// <summary>
		/// Create an object of this class. It will use the defaults of allowed countries to perform validation methods.
		/// </summary>
		public BankAccountValidation()
		{
		}


		/// <summary>
		/// Create an object of this class. The <paramref name="allowedCountryList" /> will be used to perform validation methods.
		/// </summary>
		/// <param name="allowedCountryList">Allowed countries for validation. Must not be null.</param>
		public BankAccountValidation(List<short> allowedCountryList)
		{
			// The list is kept by reference and used as is; no defaults from configuration are
			// read for this instance.
			this.allowedCountryList = allowedCountryList;
		}


		/// <summary>
		/// Validates <paramref name="accountData"/> and returns an array of errors (empty array if no errors were detected).
		/// If mandatory fields are missing or data is inconsistent the result array may contain several entries.
		/// Validation is adapted by using Swiss bank rules (Für Schweizer Bankkonto müssen PSK Post- oder ZKB Daten angegeben werden, ansonsten BIC 
		/// und IBAN).  So bankdata of WIR Bank will be checked with Swiss rules.
		/// </summary>
		/// <param name="accountData">this data will be checked</param>
		/// <returns>Array of errors (empty array if no errors were detected; never null)</returns>
		public Error[] validateBankData(BankAccountData accountData)
		{
			List<Error> errors = new List<Error>();
			// Any exception from the steps below, including a bad country code in the configured
			// list, ends validation with UNKNOWN added to whatever was already collected.
			try
			{
				// cleanup input data
				cleanupAccountData(accountData);

				// leave if we have errors at this step
				if (errors.Count != 0)
				{
					return errors.ToArray();
				}

				// check IBAN and BIC
				if (accountData.iban != null)
				{
					errors.AddRange(IBAN.checkIban(accountData.iban)); // including syntax check
				}

				if (accountData.bic != null)
				{
					errors.AddRange(BIC.checkBic(accountData.bic)); // including syntax check
				}

				// The bank country is filled in from the IBAN first and from the BIC only if still
				// empty, so with both present the IBAN country wins and the BIC country is
				// compared against it below.
				if (accountData.bankCountryNr == null && accountData.iban != null)
				{
					if (IBAN.getCountry(accountData.iban) != null)
					{
						accountData.bankCountryNr = IBAN.getCountry(accountData.iban).Code;
					}
					else
					{
						errors.Add(Error.INVALID_IBAN);
					}
				}

				if (accountData.bankCountryNr == null && accountData.bic != null)
				{
					if (BIC.getCountry(accountData.bic) != null)
					{
						accountData.bankCountryNr = BIC.getCountry(accountData.bic).Code;
					}
					else
					{
						errors.Add(Error.INVALID_BIC);
					}
				}

				// check for errors before we can perform further checks
				if (accountData.bankCountryNr == null)
				{
					errors.Add(Error.MISSING_BANK_COUNTRY);
				}
				else
				{
					if (accountData.iban != null && IBAN.getCountry(accountData.iban) != null)
					{
						// The BIC country is only compared when the IBAN country matched, so at
						// most one UNEQUAL_BANK_COUNTRY is reported.
						if (IBAN.getCountry(accountData.iban).Code != accountData.bankCountryNr.Value)
						{
							errors.Add(Error.UNEQUAL_BANK_COUNTRY);
						}
						else if (accountData.bic != null && BIC.getCountry(accountData.bic) != null)
						{
							if (BIC.getCountry(accountData.bic).Code != accountData.bankCountryNr.Value)
							{
								errors.Add(Error.UNEQUAL_BANK_COUNTRY);
							}
						}
					}
				}


				if (accountData.currency != null)
				{
					// With no bank country this compares against the EUR default, so only EUR
					// passes.
					if (accountData.currency != getLocalCurrency(accountData.bankCountryNr))
					{
						errors.Add(Error.CURRENCY_NOT_ALLOWD);
					}
					// Switzerland and Liechtenstein accept EUR as well as their local currency;
					// removing the error here undoes the mismatch added just above.
					if (accountData.bankCountryNr == Iso3166.get("CHE") || accountData.bankCountryNr == Iso3166.get("LIE"))
					{
						if (accountData.currency.CompareTo("EUR") == 0)
						{
							errors.Remove(Error.CURRENCY_NOT_ALLOWD);
						}
					}
				}

				List<Error> additionalErrors = new List<Error>();
				/** The allowed countries come from the config. */
				bool noSwissBank = false;
				// The allowed list is read before any country-specific check; a country outside it
				// gets COUNTRY_NOT_ALLOWD but may still reach the detail checks if giro is allowed
				// for it.
				List<short> countryList = GetAllowedCountries();

				if (accountData.bankCountryNr != null && countryList.Contains(accountData.bankCountryNr.Value))
				{
					if (accountData.bic == null)
					{
						additionalErrors.Add(Error.MISSING_BIC);
					}

					if (accountData.iban == null)
					{
						additionalErrors.Add(Error.MISSING_IBAN);
					}

					// With both IBAN and BIC present the account is treated as an IBAN account and
					// all detail checks below are skipped.
					if (additionalErrors.Count == 0)
					{
						noSwissBank = true;
					}
					else if (!IsGiroAllowed(accountData.bankCountryNr))
					{
						errors.AddRange(additionalErrors);
					}
				}
				else
				{
					errors.Add(Error.COUNTRY_NOT_ALLOWD);
				}

				if (!noSwissBank && IsGiroAllowed(accountData.bankCountryNr))
				{
					// Count-wise check of IBAN AND BIC
					if (accountData.iban != null && accountData.bic == null)
					{
						errors.Add(Error.MISSING_BIC);
					}

					if (accountData.bic != null && accountData.iban == null)
					{
						errors.Add(Error.MISSING_IBAN);
					}

					// Detail checks only run when nothing has failed so far, so earlier errors
					// hide missing names and clearing data.
					if (errors.Count == 0)
					{

						if (accountData.bankName == null)
						{
							errors.Add(Error.MISSING_BANK_NAME);
						}
						if (accountData.ownerFirstname == null && accountData.ownerLastname == null)
						{
							errors.Add(Error.MISSING_OWNER_NAME);
						}

						// Check detail data
						if (accountData.bankCountryNr == Iso3166.get("CHE") || accountData.bankCountryNr == Iso3166.get("LIE"))
						{
							if (accountData.type == BankAccountType.Postsparkasse)
							{
								if (accountData.clearingNr == null || accountData.accountNr == null || accountData.bankAddress == null || accountData.bankCity == null || accountData.bankZip == null)
								{
									errors.Add(Error.MISSING_PSK_DATA);
								}
							}

							if (accountData.type == BankAccountType.GiroAccount)
							{
								if (accountData.clearingNr == null || accountData.accountNr == null)
								{
									errors.Add(Error.MISSING_GIRO_DATA);
								}

							}

							if (accountData.bankCountryNr == Iso3166.get("CHE"))
							{
								String correctedBankName = "";

								if (accountData.bankName != null)
								{
									correctedBankName = accountData.bankName.ToUpper();
								}

								bool isZkb = false;

								Int64? bankcode = null;
								try
								{
									// Convert.ToInt32 of a null string gives 0, so an empty
									// clearing number is not an INVALID_BANKCODE and is not in the
									// ZKB range.
									bankcode = Convert.ToInt32(accountData.clearingNr);
								}
								catch (Exception)
								{
									errors.Add(Error.INVALID_BANKCODE);
								}

								if (bankcode != null)
								{
									// Clearing numbers 700 to 759 inclusive count as ZKB; e.g. 700
									// and 759 match, 760 does not.
									if ((bankcode >= 700) && (bankcode <= 759))
									{
										isZkb = true;
									}
								}
								if (!isZkb)
								{
									// The bank name was upper-cased above, so these spellings are
									// matched without regard to case; a name needs one Zurich
									// spelling and KANTONAL, or ZKB alone.
									if ((correctedBankName.Contains("ZKB") || ((correctedBankName.Contains("ZURCH") || correctedBankName.Contains("ZUERCH") || correctedBankName.Contains("ZÜRCH") || correctedBankName.Contains("ZURICH") || correctedBankName.Contains("ZUERICH") || correctedBankName.Contains("ZÜRICH")) && correctedBankName.Contains("KANTONAL"))))
									{
										isZkb = true;
									}
								}

								// Error if ZKB is specified
								if (isZkb)
								{
									// A ZKB account must be given as IBAN and BIC, so these errors
									// replace the giro data error.
									errors.Add(Error.MISSING_ZUERCHER_KANTONALBANK_DATA);
									errors.Add(Error.MISSING_BIC);
									errors.Add(Error.MISSING_IBAN);
									errors.Remove(Error.MISSING_GIRO_DATA);
								}
							}
						}
						else
						{
							// Check detail data for Germany
							if (accountData.clearingNr == null || accountData.accountNr == null)
							{
								// Every giro country other than Switzerland and Liechtenstein
								// lands here, which is only Germany.
								errors.Add(Error.MISSING_DE_DATA);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				errors.Add(Error.UNKNOWN);
			}


			return errors.ToArray();
		}

		/// <summary>
		/// Giro (clearing and account number) data is accepted only for Switzerland, Liechtenstein
		/// and Germany; null gives false.
		/// </summary>
		private bool IsGiroAllowed(short? bankCountryNr)
		{
			bankCountryNr = Iso3166.get(bankCountryNr);
			if (bankCountryNr != Iso3166.get("CHE") && bankCountryNr != Iso3166.get("LIE"))
			{
				return bankCountryNr == Iso3166.get("DEU");
			}
			return true;
		}

		/// <summary>
		/// Performs some normalization on <paramref name="accountData"/>,
		/// e.g. remove leading and strailing whitespace in all fields.
		/// </summary>
		/// <param name="accountData"></param>
		private void cleanupAccountData(BankAccountData accountData)
		{
			// A missing account type defaults to giro account before any rule that looks at the
			// type.
			if (accountData.type == null)
			{
				accountData.type = BankAccountType.GiroAccount;
			}
			accountData.bankName = trim(accountData.bankName);
			accountData.bankAddress = trim(accountData.bankAddress);
			accountData.bankZip = trim(accountData.bankZip);
			accountData.bankCity = trim(accountData.bankCity);

			accountData.clearingNr = trim(accountData.clearingNr);
			accountData.accountNr = trim(accountData.accountNr);
			accountData.iban = trim(accountData.iban);
			//remove spaces
			if (accountData.iban != null)
			{
				// IBAN and BIC are stored without inner spaces and in upper case so the syntax
				// checks and country lookups see one form.
				accountData.iban = accountData.iban.Replace(" ", "").ToUpper();
			}
			accountData.bic = trim(accountData.bic);
			if (accountData.bic != null)
			{
				accountData.bic = accountData.bic.Replace(" ", "").ToUpper();
			}
			accountData.currency = trim(accountData.currency);
			if (accountData.currency != null)
			{
				// The trim returns null for a blank value, which leaves the currency absent.
				accountData.currency = accountData.currency.ToUpper();
			}

			accountData.ownerFirstname = trim(accountData.ownerFirstname);
			accountData.ownerLastname = trim(accountData.ownerLastname);
			accountData.ownerZip = trim(accountData.ownerZip);
			accountData.ownerCity = trim(accountData.ownerCity);
		}

		private static Object syncLockAllowedCountryListCache = new Object();

		private string getLocalCurrency(short? country)
		{
			if (country == Iso3166.get("DNK"))
			{
				return "DKK";
			}
			if (country == Iso3166.get("NOR"))
			{
				return "NOK";
			}
			if (country == Iso3166.get("SWE"))
			{
				return "SEK";
			}
			if (country == Iso3166.get("GBR")) // United Kingdom
			{
				return "GBP";
			}
			if (country == Iso3166.get("CHE")) // Switzerland
			{
				return "CHF";
			}
			if (country == Iso3166.get("LIE")) // Liechtenshtein
			{
				return "CHF";
			}

			// Every country not named above, and a null country, is assumed to use EUR.
			return "EUR";
		}

		/// <summary>
		/// Trim string, return null if resulting string is empty.
		/// </summary>
		/// <param name="s">a string to trim</param>
		/// <returns>trimmed string</returns>
		private string trim(String s)
		{
			if (s != null)
			{
				s = s.Trim();
				if (s.Length == 0)
				{
					s = null;
				}
			}
			return s;
		}

		private static List<short> allowedCountryListCache = null;
		private List<short> allowedCountryList = null;

		/// <summary>
		/// The list comes from the constructor, else from the static cache shared by all instances,
		/// else from configuration; after the first call the instance keeps its result.
		/// </summary>
		private List<short> GetAllowedCountries()
		{
			if (allowedCountryList != null)
			{
				return allowedCountryList;
			}
			else
			{
				if (allowedCountryListCache != null)
				{
					allowedCountryList = allowedCountryListCache;
					return allowedCountryList;
				}
				else
				{
					lock (syncLockAllowedCountryListCache)
					{
						// check again if cache has been set while waiting for the lock
						if (allowedCountryListCache != null)
						{
							allowedCountryList = allowedCountryListCache;
						}

						// The list is rebuilt from configuration even if another thread filled the
						// cache while this one waited.
						allowedCountryList = new List<short>();
						List<String> allowedCountries = GetCountriesFromConfig();
						foreach (String countryStr in allowedCountries)
						{
							try
							{
								allowedCountryList.Add(Iso3166.get(countryStr));
							}
							catch (Iso3166Exception e)
							{
								String msg = "Allowed country list for bank account validation contains invalid country code '{0}'.";
								// One unknown code makes the whole lookup fail rather than being
								// skipped.
								throw new Exception(String.Format(msg, countryStr), e);
							}
						}
						allowedCountryListCache = allowedCountryList;
					}
				}
			}
			return allowedCountryList;
		}

		private static List<String> GetCountriesFromConfig()
		{
			List<String> result = new List<string>();
			string configValue = ConfigurationManager.AppSettings["SharedComponents.BankAccountValidation.AllowedCountries"];
			if (configValue != null)
			{
				try
				{
					// The setting is a comma separated list of country codes; empty and blank
					// items are dropped, e.g. "DEU, ,CHE," gives DEU and CHE.
					String[] countries = configValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < countries.Length; i++)
					{
						if (!string.IsNullOrEmpty(countries[i].Trim()))
						{
							result.Add(countries[i].Trim());
						}
					}
				}
				catch (Exception e)
				{
					throw new ConfigurationErrorsException("Error while parsing 'SharedComponents.BankAccountValidation.AllowedCountries' key from application settings.", e);
				}
			}
			else
			{
				// default settings
				result.AddRange(new List<String> { "AUT", "FIN", "DEU", "DNK", "NOR", "SWE", "GBR", "CHE", "LIE", "FRA" });
			}
			return result;
		}


		/// <summary>
		/// List of error codes that may be returned by <see cref="BankAccountValidation.validateBankData(BankAccountData)"/>.
		/// </summary>
		public enum Error
		{
			MISSING_OWNER_NAME,
			MISSING_IBAN,
			MISSING_PSK_DATA,
			MISSING_GIRO_DATA,
			INVALID_BANKCODE,
			MISSING_ZUERCHER_KANTONALBANK_DATA,
			MISSING_DE_DATA,
			MISSING_BANK_COUNTRY,
			MISSING_BANK_NAME,
			MISSING_BANK_TYPE,
			UNKNOWN,
			COUNTRY_NOT_ALLOWD,
			MISSING_BIC,
			CURRENCY_NOT_ALLOWD,
			INVALID_IBAN,
			INVALID_BIC,
			UNEQUAL_BANK_COUNTRY
		}



	}
}
