/*
 * Turns the raw text of up to two magnetic stripe tracks into one IsoCardData. parseCardData
 * passes both tracks to parseTrack with the same data object, so the second track is checked
 * against what the first filled. A track that is empty after stripping is skipped. A malformed
 * track throws CardParsingExcepiton. Once a number is known, IsoCard derives the vendor and
 * sub-type from it.
 */
using System;
using System.Globalization;

namespace CyroNia.common.card
{
	/// <summary>
	/// Parses the magnetic stripe tracks of an ISO 7813 card. Track 1 (format B) is
	/// "%B&lt;number&gt;^&lt;SURNAME/FIRSTNAME&gt;^&lt;YYMM&gt;&lt;service code&gt;...?", track 2 is
	/// ";&lt;number&gt;=&lt;YYMM&gt;&lt;service code&gt;...?". Sentinels and the LRC may be present or already
	/// stripped; each track is recognised by its field separator. The expiry year is taken as 20YY.
	/// </summary>
	public class CardParser
	{
		public IsoCardData parseCardData(string track1, string track2)
		{
			IsoCardData data = new IsoCardData();
			bool parsed = parseTrack(track1, data);
			// Uses |= rather than ||, so track 2 is parsed even after track 1 succeeded and the
			// two numbers get compared.
			parsed |= parseTrack(track2, data);
			if (!parsed)
			{
				throw new CardParsingExcepiton("no track data");
			}

			// cardNr has a value here, because parseTrack returns true only after storing it.
			data.isoCard = new IsoCard(data.cardNr.Value);
			data.vendor = data.isoCard.getVendor();
			data.VendorSubType = data.isoCard.getVendorSubType();
			return data;
		}

		private static bool parseTrack(string track, IsoCardData data)
		{
			// A null track counts as empty.
			string content = (track ?? string.Empty).Trim();
			if (content.StartsWith("%") || content.StartsWith(";"))
			{
				content = content.Substring(1);
			}
			// Everything from the first '?' on, LRC included, is cut off.
			int end = content.IndexOf('?');
			if (end >= 0)
			{
				content = content.Substring(0, end);
			}
			if (content.Length == 0)
			{
				return false;
			}

			string number;
			string discretionary;
			// A '^' anywhere marks track 1, whatever else the text contains.
			if (content.IndexOf('^') >= 0)
			{
				string[] fields = content.Split('^');
				// For example, "B4111111111111111^DOE/JOHN^2512101" splits into number field, name
				// and "2512101". Any other count of '^' is rejected.
				if (fields.Length != 3 || !fields[0].StartsWith("B", StringComparison.OrdinalIgnoreCase))
				{
					throw new CardParsingExcepiton("invalid track 1 format");
				}
				number = fields[0].Substring(1);
				discretionary = fields[2];

				string[] name = fields[1].Split('/');
				data.lastName = name[0].Trim();
				// A name without '/' becomes the whole last name, with an empty first name.
				data.firstName = name.Length > 1 ? name[1].Trim() : string.Empty;
			}
			else if (content.IndexOf('=') >= 0)
			{
				string[] fields = content.Split('=');
				if (fields.Length != 2)
				{
					throw new CardParsingExcepiton("invalid track 2 format");
				}
				number = fields[0];
				discretionary = fields[1];
			}
			else
			{
				throw new CardParsingExcepiton("unknown track format");
			}

			long cardNr;
			// NumberStyles.None accepts digits only. A 19-digit value above long.MaxValue fails
			// TryParse and gets the same error.
			if (number.Length < 12 || number.Length > 19
				|| !long.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out cardNr))
			{
				throw new CardParsingExcepiton("invalid card number length or character");
			}
			// When both tracks carry numbers they must match. The later track's expiry overwrites
			// the earlier one.
			if (data.cardNr.HasValue && data.cardNr.Value != cardNr)
			{
				throw new CardParsingExcepiton("card numbers of track 1 and track 2 differ");
			}
			data.cardNr = cardNr;

			short year;
			short month;
			if (discretionary.Length < 4
				|| !short.TryParse(discretionary.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out year)
				|| !short.TryParse(discretionary.Substring(2, 2), NumberStyles.None, CultureInfo.InvariantCulture, out month)
				|| month < 1 || month > 12)
			{
				throw new CardParsingExcepiton("invalid expiry date");
			}
			// "2512" gives year 2025 and month 12. Months 00 and 13 are rejected; the year is not
			// range-checked.
			data.expiryYear = (short)(2000 + year);
			data.expiryMonth = month;
			return true;
		}
	}
}
