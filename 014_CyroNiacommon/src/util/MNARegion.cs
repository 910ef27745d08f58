/*
 * Maps postal codes to region codes using a region list loaded once from XML. A code is cleaned to
 * letters and digits and uppercased, then split into a leading letter prefix and a trailing
 * number. A region matches when its prefix and country code are equal and the number falls in its
 * range. Any exception during matching yields null or false instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	public class MNARegion
	{

	    static internal List<Region> mnaRegionList;
		static internal MNARegions regions; 
			
		static MNARegion ()
		{
			mnaRegionList = new List<Region> ();

			var xmlReader = new XmlReader<MNARegions> ();
			regions = xmlReader.Read ();
			foreach (Region region in regions.Region) {
				mnaRegionList.Add (region);
			}
		}

		public static short? get (string zipcode, short countrycode)
		{
			string numPart = "";
			short? retVal = null;
			int? start = null;
			try {
				if (!string.IsNullOrEmpty (zipcode)) {	
					// For example "haifa-31040" becomes "HAIFA31040", giving prefix "HAIFA" and
					// number 31040.
					zipcode = RemoveSpecialCharacters (zipcode);
					zipcode = zipcode.ToUpper ();
					numPart = GetPrefix (zipcode);
					start = GetNumericZipCodePart (zipcode);
				}

				if (start != null) {
					for (int i = 0; i < mnaRegionList.Count; i++) {
						// The first matching region in list order wins; an all-digit code has a
						// null prefix, so it matches only regions whose prefix is null.
						if (IsInRange (Convert.ToInt32 (start), mnaRegionList [i]) && mnaRegionList [i].zipcode_prefix == numPart &&
						    countrycode == mnaRegionList [i].countrycode) {
							retVal = mnaRegionList [i].regioncode;
							break;
						}
					}
				}
				return retVal;
			} catch {
				return retVal;
			}
		}

		public static bool exists(string zipcode)
		{
			// Country code 0 is used, so only regions stored with country code 0 can match.
			return exists (zipcode, 0);
		}

		public static bool exists(string zipcode, short countrycode)
		{
			string numPart = "";
			int? start = null;
			try {
				if (!string.IsNullOrEmpty (zipcode)) {
					zipcode = RemoveSpecialCharacters (zipcode);
					zipcode = zipcode.ToUpper ();
					numPart = GetPrefix (zipcode);
					start = GetNumericZipCodePart (zipcode);
				}

				if (start != null) {
					for (int i = 0; i < mnaRegionList.Count; i++) {
						if (IsInRange (Convert.ToInt32 (start), mnaRegionList [i]) && mnaRegionList [i].zipcode_prefix == numPart &&
						    countrycode == mnaRegionList [i].countrycode) {
							return true;
						}
					}
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		// needed for zip-codes like HAIFA-31040 where start == end but
		// range exists
		public static bool IsInRange(int zipCode, Region region)
		{
			if (region.zipcode_tillSpecified) {
				// With an upper bound the range is inclusive at both ends; without one the number
				// must equal zipcode_from exactly.
				return ( region.zipcode_from <= zipCode && zipCode <= region.zipcode_till );
			} else {
				return ( region.zipcode_from == zipCode );	
			}
		}

		public static string RemoveSpecialCharacters(string zipCode)
		{
			return Regex.Replace(zipCode, "[^a-zA-Z0-9]+", string.Empty, RegexOptions.Compiled);
		}

		public static string GetPrefix(string zipCode)
		{
			// Letters are taken only when digits follow them; otherwise the result is null.
			string pattern = @"^([a-zA-Z]+)\d+";
			Match match = Regex.Match(zipCode, pattern);
			if (match.Success) {
				return match.Groups [1].Value;
			}
			return null;
		}

		public static int? GetNumericZipCodePart(string zipCode)
		{
			string pattern = @"(\d+)$";
			Match match = Regex.Match(zipCode, pattern);
			if (match.Success) {
				// A digit run too long for an int makes ToInt32 throw, which the calling methods
				// catch.
				return Convert.ToInt32(match.Groups [1].Value);
			}
			return null;
		}
	}
}
