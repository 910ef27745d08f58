/*
 * Declares lookups over passport codes: existence, all entries, GB- or ICAO-coded subsets, one
 * code, localised country name.
 */
using System.Collections.Generic;
using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	public interface IPassport
	{
		bool Exists(string code);
		Passports GetAll();
		List<xml.Passport> GetAllGBCodePassports();
		List<xml.Passport> GetAllICAOCodePassports();
		xml.Passport Get(string code);
		string GetPassPortCountryName(string code, string language);
	}
}
