/*
 * Loads the language list from XML once in a static constructor and indexes each language under
 * both its code and its alpha-3 code, wrapping it in a Language object that maps language keys to
 * that language's localized names.
 */
using System;
using System.Collections.Generic;

using CyroNia.common.util.xml;

namespace CyroNia.common.util
{
	public class LanguageUtil
	{

		static internal Dictionary<string, Language> _mapLanguageString;

		static LanguageUtil ()
		{
			_mapLanguageString = new Dictionary<string, Language> ();

			var languages = new XmlReader<Languages> ().Read ();
			foreach (xml.Language language in languages.language) {
				addToLanguageMap (language);
			}
		}

		private static void addToLanguageMap (xml.Language newLanguage)
		{
			var language = new Language (newLanguage);
			if (newLanguage.code != null) {
				// Both keys point to the same object; a later language with the same key replaces
				// the earlier one.
				_mapLanguageString [newLanguage.code] = language;
			}
			if (newLanguage.alpha3 != null) {
				_mapLanguageString [newLanguage.alpha3] = language;
			}
		}

		public static Language get (string language)
		{			
			try {
				if (language != null) {
					// Input is lowercased before lookup, but stored keys are used as read, so only
					// lowercase keys in the data are reachable; a null argument makes the
					// dictionary indexer throw ArgumentNullException, which is not caught.
					language = language.ToLower ();
				}
				return _mapLanguageString [language];	    
			} catch (KeyNotFoundException) {
				return null;
			}
		}

		public static ICollection<Language> getList ()
		{
			try {
				// Each language appears once per key it was stored under, so a language with both
				// codes is listed twice.
				return _mapLanguageString.Values;
			} catch (KeyNotFoundException) {
				return null;
			}
		}

		public class Language
		{
			private xml.Language language;

			internal Dictionary<string, string> languageNames =
				new Dictionary<string, string>();

			internal Language (xml.Language language)
			{
				this.language = language;

				var namesSources = language.name;
				var namesTargets = languageNames;

				foreach(LanguageName name in namesSources) {
					// Language names are derived from additional tags keyed by language
					// (e.g. <nl>Engels</nl> where "Engels" means "English" in Dutch).
					// So, language name should be put into the map as the index value of its language.
					namesTargets[name.language] = name.Value;
				}
			}

			public string Alpha {
				get{ 
					return language.code;
				}
			}

			public string Alpha3 {
				get{ 
					return language.alpha3;
				}
			}

			public string Name {
				get{ 
					try {
						// The English name, or null when the data has no "en" entry.
						return languageNames ["en"];
					} catch (KeyNotFoundException) {
						return null;
					}
				}
			}
		}
	}
}
