/*
 * Serializable request and payload holders whose public properties read and write private fields
 * for XML and binary serialization. AmendRequest and ConsolidationRequest each keep one field
 * behind both a concrete-typed property and an interface-typed one. Callers can therefore work
 * through the interfaces while XmlSerializer sees only the concrete types. No property validates
 * or copies its value; arrays and nested objects are stored as given.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.Interfaces
{
	// ************************************************************************************
	// BinaryData
	// ************************************************************************************
	[Serializable()]
	public class BinaryData : IBinaryData
	{
		/// <summary>
		/// Backing fields for the three properties below; each property only reads and writes its
		/// own field.
		/// </summary>
		string ValueField;
		string CompressionField;
		string EncodingField;

		[XmlElement()]
		public string Encoding
		{
			get { return this.EncodingField; }
			set { this.EncodingField = value; }
		}
		[XmlElement()]
		public string Compression
		{
			get { return this.CompressionField; }
			set { this.CompressionField = value; }
		}

		/// <summary>
		/// Without an attribute this public property is still written by XmlSerializer, as an
		/// element named Value.
		/// </summary>
		public string Value
		{
			get { return this.ValueField; }
			set { this.ValueField = value; }
		}
	}

	// ************************************************************************************
	// AmendRequest
	// ************************************************************************************
	[Serializable()]
	public class AmendRequest : IAmendRequest
	{
		/// <summary>
		/// OptionalField lets binary deserialization succeed when the stream lacks these fields,
		/// leaving them at their defaults.
		/// </summary>
		[OptionalField()]
		string[] OldNumericDocIdentifiersField;
		[OptionalField()]
		long[] OldTransactionIDsField;
		[OptionalField()]
		ChequeRequest NewChequeRequestField;

		/// <summary>
		/// Each array entry is written as a DocID element inside a NumericDocIDs element.
		/// </summary>
		[XmlArrayItem("DocID")]
		public string[] NumericDocIDs
		{
			get { return this.OldNumericDocIdentifiersField; }
			set { this.OldNumericDocIdentifiersField = value; }
		}
		[XmlArrayItem("TxID")]
		public long[] TransactionIDs
		{
			get { return this.OldTransactionIDsField; }
			set { this.OldTransactionIDsField = value; }
		}
		public ChequeRequest ChequeRequest
		{
			get { return this.NewChequeRequestField; }
			set { this.NewChequeRequestField = value; }
		}
		/// <summary>
		/// Hidden from XML because it reads and writes NewChequeRequestField, which the
		/// ChequeRequest property already serializes.
		/// </summary>
		[XmlIgnore()]
		public IChequeRequest ChequeRequestI
		{
			get { return this.NewChequeRequestField; }
			// The as cast stores null for any IChequeRequest that is not a ChequeRequest.
			set { this.NewChequeRequestField = value as ChequeRequest; }
		}
	}

	// ************************************************************************************
	// ConsolidationRequest
	// ************************************************************************************
	[Serializable()]
	public class ConsolidationRequest : IConsolidationRequest
	{
		[OptionalField()]
		long[] OldTransactionIDsField;
		[OptionalField()]
		string[] OldNumericDocIdentifiersField;
		/// <summary>
		/// Being a long, this is 0 rather than null when absent from a binary stream.
		/// </summary>
		[OptionalField()]
		long NewServiceIDField;
		[OptionalField()]
		ShopInformation ShopField;
		[OptionalField()]
		CreditCardInformation CreditCardField;

		[XmlArrayItem("TxID")]
		public long[] TransactionIDs
		{
			get { return this.OldTransactionIDsField; }
			set { this.OldTransactionIDsField = value; }
		}
		[XmlArrayItem("DocID")]
		public string[] NumericDocIDs
		{
			get { return this.OldNumericDocIdentifiersField; }
			set { this.OldNumericDocIdentifiersField = value; }
		}
		public long NewServiceID
		{
			get { return this.NewServiceIDField; }
			set { this.NewServiceIDField = value; }
		}
		/// <summary>
		/// Shop and ShopInfo share ShopField, and only ShopInfo reaches XML, so the field is
		/// written once.
		/// </summary>
		[Obsolete("NoLonger used in API")]
		[XmlIgnore()]
		public ShopInformation Shop
		{
			get { return this.ShopField; }
			set { this.ShopField = value; }
		}
		public ShopInformation ShopInfo
		{
			get { return this.ShopField; }
			set { this.ShopField = value; }
		}
		public CreditCardInformation CreditCard
		{
			get { return this.CreditCardField; }
			set { this.CreditCardField = value; }
		}
		[XmlIgnore()]
		public ICreditCardInformation CreditCardI
		{
			get { return this.CreditCardField; }
			// As with ChequeRequestI, an implementation other than CreditCardInformation is stored
			// as null.
			set { this.CreditCardField = value as CreditCardInformation; }
		}
		[XmlIgnore()]
		public IShopInformation ShopI
		{
			get { return this.ShopField; }
			set { this.ShopField = value as ShopInformation; }
		}
	}
}
