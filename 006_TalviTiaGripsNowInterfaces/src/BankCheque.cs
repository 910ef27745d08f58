/*
 * Carries the details for paying by bank cheque: a currency and an optional alternative postal
 * address made of street, zip, city and numeric country code. Every property is a plain store with
 * no checks. The class does not tie the address fields to UseAlternativeAddress, so callers decide
 * whether the address is read. PaymentInformation holds one of these next to the other payment
 * methods.
 */
using System;
using System.Xml.Serialization;
using TalviTia.GripsNow.Interfaces.Data;

namespace TalviTia.GripsNow.Interfaces
{
	[Serializable()]
	public class BankCheque : IBankCheque
	{
		#region IBankCheque Members




		[System.Runtime.Serialization.OptionalField()]
		private bool UseAlternativeAddressField;

		[System.Runtime.Serialization.OptionalField()]
		private string AlternativeAddressStreetField;

		[System.Runtime.Serialization.OptionalField()]
		private string AlternativeAddressZipField;

		[System.Runtime.Serialization.OptionalField()]
		private string AlternativeAddressCityField;

		[System.Runtime.Serialization.OptionalField()]
		private int AlternativeAddressCountryCodeField;

		[System.Runtime.Serialization.OptionalField()]
		private string CurrencyField;


		/// <summary>
		/// Only a flag: setting it false leaves any stored address fields in place.
		/// </summary>
		public bool UseAlternativeAddress
		{
			get
			{
				return this.UseAlternativeAddressField;
			}
			set
			{
				this.UseAlternativeAddressField = value;
			}
		}

		public string AlternativeAddressStreet
		{
			get
			{
				return this.AlternativeAddressStreetField;
			}
			set
			{
				this.AlternativeAddressStreetField = value;
			}
		}

		public string AlternativeAddressZip
		{
			get
			{
				return this.AlternativeAddressZipField;
			}
			set
			{
				this.AlternativeAddressZipField = value;
			}
		}

		public string AlternativeAddressCity
		{
			get
			{
				return this.AlternativeAddressCityField;
			}
			set
			{
				this.AlternativeAddressCityField = value;
			}
		}

		/// <summary>
		/// Kept as an int code, unlike the string address parts; zero is the default when none was
		/// set.
		/// </summary>
		public int AlternativeAddressCountryCode
		{
			get
			{
				return this.AlternativeAddressCountryCodeField;
			}
			set
			{
				this.AlternativeAddressCountryCodeField = value;
			}
		}

		public string Currency
		{
			get
			{
				return this.CurrencyField;
			}
			set
			{
				this.CurrencyField = value;
			}
		}


		#endregion
	}
}
