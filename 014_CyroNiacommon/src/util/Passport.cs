/*
 * Loads the passport list from XML through an IXmlReader and answers lookups by code, by code type
 * and for localized country names.
 */
using System.Collections.Generic;
using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	public class Passport : IPassport
	{
		#region Implementing IPassport.

		private Passports passPorts;
		private IXmlReader<Passports> xmlReader;

		public Passport()
		{
			xmlReader = new XmlReader<Passports>();
			Init();
		}

		public Passport(IXmlReader<Passports> xmlReader)
		{
			this.xmlReader = xmlReader;
			Init();
		}

		private void Init()
		{
			passPorts = xmlReader.Read();
		}

		public bool Exists(string code)
		{
			return passPorts.Passport.Exists(x => x.Code == code);
		}

		public Passports GetAll()
		{
			return passPorts;
		}

		public List<CyroNia.common.util.xml.Passport> GetAllGBCodePassports()
		{
			return passPorts.Passport.FindAll(x => x.CodeType == xml.PassportCodeType.GBCode);
		}

		public List<CyroNia.common.util.xml.Passport> GetAllICAOCodePassports()
		{
			return passPorts.Passport.FindAll(x => x.CodeType == xml.PassportCodeType.ICAOPassportCode);
		}

		public CyroNia.common.util.xml.Passport Get(string code)
		{
			// Returns null for an unknown code instead of throwing.
			if (Exists(code))
				return passPorts.Passport.Find(x => x.Code == code);

			return null;
		}

		/// <summary>
		/// The country name in the given language, else the default Name.
		/// </summary>
		public string GetPassPortCountryName(string code, string language)
		{
			// An unknown code gives null; a known code without a name in the requested language
			// falls back to the default Name.
			if (Exists(code))
			{
				xml.Passport passport = Get(code);
				if (passport.PassportCountryName.Exists(x => x.language == language))
					return passport.PassportCountryName.Find(x => x.language == language).Value;
				return passport.Name;
			}
			return null;
		}
		#endregion
	}
}
