using System;
using CyroNia.common.util;

namespace CyroNia.common.dic
{
	/// <summary>
	/// Parsed document identification code. parse normalizes the string, and the format parsers
	/// fill the fields through the internal setters.
	/// </summary>
	public class DIC
	{
		/// <summary>
		/// Defines the VAT method used to handle this refund. </summary>
		/// <returns> <c>VATOFF_YES</c> if VAT through web. 
		/// 	   <c>VATOFF_MAYBE</c> if VAT trough web is only allowed if the cheque contains
		/// 	  an refund  STN. If there is no STN VAT will be calculated per POS.
		///            <c>VATOFF_NO</c> if calculation is pos-side.
		/// </returns>
		public const sbyte VATOFF_NO = 0;
		/// <summary>
		/// VAT through web only if the cheque contains a refund STN. </summary>
		public const sbyte VATOFF_MAYBE = 1;
		/// <summary>
		/// VAT through web. </summary>
		public const sbyte VATOFF_YES = 2;
		/// <summary>
		/// Defines the VAT format. </summary>
		/// <returns> <c>VATENUM_FULL</c> if VAT number expected. <c>VATENUM_REDUCED</c> if the VAT
		/// 	  number can be omitted. <c>VATENUM_SPECIAL1</c> if customer is required to provide
		/// 	  VAT number as issued in another country. <c>VATENUM_SPECIAL2</c> if customer needs
		/// 	  an VAT number from another country. </returns>
		public const sbyte VATENUM_FULL = 2;
		public const sbyte VATENUM_REDUCED = 1;
		public const sbyte VATENUM_SPECIAL1 = 3;
		public const sbyte VATENUM_SPECIAL2 = 4;

		public const short DOCTYPE_TAXCHEQUE = 0;
		public const short DOCTYPE_WARRANT = 1;
		public const short DOCTYPE_REFUNDABLE_DOCUMENT = 2;
		
		/// <summary>
		/// verbose DIC type </summary>
		public enum VRO
		{
			CYRONIA = 1,
			PTF = 2,
			DFS = 4,
			MUSTAFA = 3,
			UNKNOWN = 0
		}

		/// <summary>
		/// the DIC type </summary>
		public enum Type
		{
			/// <summary>
			/// MIZ SER MIZ STR REFUNDRULE
			/// </summary>
			CYRONIA = 0,

			/// <summary>
			/// MIZ 00000000 MIZ SER
			/// </summary>
			ITRS = 1,

			/// <summary>
			/// used in the TH - this type is used to parse DICs.
			/// </summary>
			ALL = 2,

			/// <summary>
			/// Approval-Slip-ID
			/// </summary>
			APPROVAL_SLIP = 3,

			/// <summary>
			/// MIZ SER
			/// </summary>
			CONTINGENCY = 4
		}

		private string strDic;
		private sbyte[] vatEnumerations = new sbyte[0];
		private short country;
		private short area;
		private int refundRule;
		private long serialNumber;
		private int store;
		private short nameSpace;
		private bool bRefundMutable;
		private bool bEuro;
		private bool bETFS;
		private bool bECB;
		private bool bSTNExpected;
		private bool bUnsafe;
		/// <summary>
		/// Defaults to 1, so getVro returns CYRONIA unless a parser sets another number.
		/// </summary>
		private short vroNr = 1;
		private sbyte vatoffMode;
		private short storeNumberDigits;
		private short serialNumberDigits;
		private short documentType;
		/// <summary>
		/// Defaults to CYRONIA (0) until a parser or setIdentity changes it. setIdentity's range
		/// limits depend on it.
		/// </summary>
		private Type type;
		private short? casId = null;

		/// <summary>
		/// allowDIC16 is true here, so the legacy format is accepted.
		/// </summary>
		public DIC(string dic) : this(dic, Type.CYRONIA, true)
		{
		}

		public DIC(string dic, bool allowDIC16) : this(dic, Type.CYRONIA, allowDIC16)
		{
		}

		internal DIC()
		{
		}

		public DIC(string dic, Type type) : this(dic, type, true)
		{
		}

		public DIC(string dic, Type type, bool allowDIC16)
		{
			parse(dic, type, allowDIC16);
		}

		public virtual short getNamespace()
		{
			return this.nameSpace;
		}

		public virtual void setNameSpace(short value)
		{
			// Passes null so the current type is kept, and the range checks are rerun against the
			// new namespace.
			setIdentity(serialNumber, store, value, null);
		}

		public virtual int getStore()
		{
			return this.store;
		}

		public virtual long getSerialNumber()
		{
			return this.serialNumber;
		}

		internal virtual void setCountry(short country)
		{
			if (country < 1 || country > 999)
			{
				throw new System.ArgumentException("country=" + country);
			}
			this.country = country;
		}

		internal virtual void setArea(short area)
		{
			if (area < 0 || area > 999)
			{
				throw new System.ArgumentException("area=" + area);
			}
			this.area = area;
		}

		internal virtual void setRefundRule(int refundRule)
		{
			if (refundRule < 0)
			{
				throw new System.ArgumentException("refundRule=" + refundRule);
			}
			this.refundRule = refundRule;
		}

		internal virtual void setIdentity(long serialNumber, int store, short nameSpace, Type? chequeType)
		{
			// The new type is applied before the range checks, so it decides which limits apply.
			if (chequeType != null)
			{
				type = (Type) chequeType;
			}

			long maxStore;
			long maxDica;

            // Only namespace 0 with type CYRONIA is capped at 6-digit stores and 8-digit serials.
            // Every other combination only requires non-negative values.
            if ((nameSpace == 0) && (type == Type.CYRONIA))
            {
                maxStore = 999999;
                maxDica = 99999999;
            }
            else
            {
                maxStore = long.MaxValue;
                maxDica = long.MaxValue;
            }

			if (nameSpace < 0)
			{
				throw new System.ArgumentException("nameSpace=" + nameSpace);
			}
			if (store < 0 || store > maxStore)
			{
				throw new System.ArgumentException("store=" + store);
			}
			if (serialNumber < 0 || serialNumber > maxDica)
			{
				throw new System.ArgumentException("serialNumber=" + serialNumber);
			}

			this.store = store;
			this.serialNumber = serialNumber;
			this.nameSpace = nameSpace;
		}

		internal virtual void setRefundMutable(bool bRefundMutable)
		{
			this.bRefundMutable = bRefundMutable;
		}

		internal virtual void setEuro(bool bEuro)
		{
			this.bEuro = bEuro;
		}

		internal virtual void setECB(bool bECB)
		{
			this.bECB = bECB;
		}

		internal virtual void setSTNExpected(bool bSTNExpected)
		{
			this.bSTNExpected = bSTNExpected;
		}

		internal virtual void setUnsafe(bool bUnsafe)
		{
			this.bUnsafe = bUnsafe;
		}

		internal virtual void setVatoffMode(sbyte vatoffMode)
		{
			if (vatoffMode != VATOFF_NO && vatoffMode != VATOFF_MAYBE && vatoffMode != VATOFF_YES)
			{
				throw new System.ArgumentException("vatoffMode=" + vatoffMode);
			}
			this.vatoffMode = vatoffMode;
		}

		internal virtual void setVatEnumerations(sbyte[] vatEnumerations)
		{
			// Null is stored as an empty array, so getVatEnumerations never returns null. A
			// non-null array is kept as given, not copied.
			if (vatEnumerations == null)
			{
				vatEnumerations = new sbyte[0];
			}
			else
			{
				for (int i = 0; i < vatEnumerations.Length; i++)
				{
					if (vatEnumerations[i] != VATENUM_FULL && vatEnumerations[i] != VATENUM_REDUCED && vatEnumerations[i] != VATENUM_SPECIAL1 && vatEnumerations[i] != VATENUM_SPECIAL2)
					{
						throw new System.ArgumentException("vatEnumeration=" + vatEnumerations[i]);
					}
				}
			}
			this.vatEnumerations = vatEnumerations;
		}

		internal virtual void setStoreNumberDigits(short nDigits)
		{
			if (nDigits < 1 || nDigits > 19) {
              throw new System.ArgumentException ("StoreNumberDigits=" + nDigits);
            }
			this.storeNumberDigits = nDigits;
		}

		internal virtual void setSerialNumberDigits(short nDigits)
		{
			if (nDigits < 1 || nDigits > 19) {
              throw new System.ArgumentException ("SerialNumberDigits=" + nDigits);
            }
			this.serialNumberDigits = nDigits;
		}

		internal virtual void setDocumentType(short nType)
		{
			if (nType != DOCTYPE_TAXCHEQUE && nType != DOCTYPE_WARRANT && nType != DOCTYPE_REFUNDABLE_DOCUMENT) {
              throw new System.ArgumentException ("unknown document type=" + nType);
            }
            this.documentType = nType;
		}

		private void parse(string dicString, Type type, bool allowDIC16)
		{
			// remove any dot characters and spaces 
			// AT 3411.12345.678931002 (with dots)
			// AT 34 111 2345 67893 1002 (with spaces)
            dicString = dicString.Replace(".", "").Trim();
			dicString = dicString.Replace(" ", "").Trim();
            // This stored form, with dots and spaces removed, is what ToString returns and
            // getFormatted groups.
            strDic = dicString;
			bool bOK = false;
			DICNotValidException.Error error = DICNotValidException.Error.UNDEFINED;

			// Parsers run in order and the first success wins. On total failure, error holds the
			// code from the last parser tried.
			switch (type)
			{
				case Type.APPROVAL_SLIP:
				    if (!bOK)
				    {
				        bOK = DICParserApprovalSlip.tryParse(this, dicString, out error);
				    }
					break;

				case Type.CONTINGENCY:
				    if (!bOK)
				    {
				        bOK = DICParserItrsContingency.tryParse(this, dicString, out error);
				    }
					break;

				case Type.ITRS:
					if (!bOK)
					{
						bOK = DICParserItrs.tryParse(this, dicString, out error);
					}
				    if (!bOK)
				    {
				        bOK = DICParserItrsContingency.tryParse(this, dicString, out error);
				    }
					break;

				case Type.CYRONIA:
                    if (!bOK)
                    {
                        bOK = DIC20Parser.tryParse(this, dicString, out error);
                    }

				    if (!bOK)
				    {
				        bOK = LegacyDICParser.tryParse(this, dicString, out error);

				        // Checked only after the legacy parser matched, so a string accepted by
				        // DIC20Parser is never rejected as TYPE_DISABLED.
				        if (bOK && !allowDIC16)
				        {
				            throw new DICNotValidException(DICNotValidException.Error.TYPE_DISABLED);
				        }
				    }
					break;

				// ITRS, contingency and approval-slip formats are tried before the CYRONIA ones,
				// so a string matching several formats gets the earlier one.
				case Type.ALL:
					if (!bOK)
					{
						bOK = DICParserItrs.tryParse(this, dicString, out error);
					}
                    if (!bOK)
                    {
                        bOK = DICParserItrsContingency.tryParse(this, dicString, out error);
                    }
				    if (!bOK)
				    {
				        bOK = DICParserApprovalSlip.tryParse(this, dicString, out error);
				    }
				    if (!bOK)
				    {
				        bOK = DIC20Parser.tryParse(this, dicString, out error);
				    }

				    if (!bOK)
				    {
				        bOK = LegacyDICParser.tryParse(this, dicString, out error);

				        if (bOK && !allowDIC16)
				        {
				            throw new DICNotValidException(DICNotValidException.Error.TYPE_DISABLED);
				        }
				    }
					break;
			}

			if (!bOK)
			{
				throw new DICNotValidException(error);
			}
		}

		// getter and setter methods

		public override string ToString()
		{
			return strDic;
		}

		/// <summary>
		/// A 16-character DIC such as "1234567890123456" becomes "123.45678.90123456". A
		/// 20-character one is grouped by its prefix, and unlisted prefixes stay one block. Other
		/// lengths are returned unchanged.
		/// </summary>
		public virtual string getFormatted()
		{
			if (strDic.Length == 16)
			{
				int[] blocks = {3, 5, 8};
				return format(strDic, blocks);
			}
			else if (strDic.Length == 20)
			{
				String country = strDic.Substring(0, 2);
				int[] blocks = {20};
				if (country == "05" || country == "07" || country == "11" || country == "13" || country == "15")
				{
					blocks = new int[] {6, 5, 4, 5};
				}
				if (country == "06" || country == "08" || country == "12" || country == "14" || country == "16")
				{
					blocks = new int[] {5, 6, 4, 5};
				}
				if (country == "20" || country == "21")
				{
					blocks = new int[] {6, 5, 4, 5};
				}
				// Checked last, so a leading "4" overrides any grouping chosen above.
				country = strDic.Substring(0, 1);
				if (country == "4")
				{
					blocks = new int[] {5, 5, 5, 5};
				}
				return format(strDic, blocks);
			}
			return strDic;
		}

		/// <summary>
		/// Joins consecutive pieces of the given lengths with dots and drops the final dot. The
		/// lengths must not sum past s.Length.
		/// </summary>
		private string format(string s, int[] f)
		{
			string res = "";
			int nr = 0;
			foreach (int i in f)
			{
				res = res + s.Substring(nr, i) + ".";
				nr = nr + i;
			}
			return res.Substring(0, res.Length - 1);
		}

		public virtual short getCountry()
		{
			return country;
		}

		public virtual short getArea()
		{
			return area;
		}

		public virtual int getRefundRule()
		{
			return refundRule;
		}

		public virtual bool isRefundMutable()
		{
			return bRefundMutable;
		}

		public virtual bool isEuro()
		{
			return bEuro;
		}

		public virtual bool isECB()
		{
			return bECB;
		}

		public virtual bool isSTNExpected()
		{
			return bSTNExpected;
		}

		public virtual bool isUnsafe()
		{
			return bUnsafe;
		}

		/// <summary>
		/// Returns the VAT-off method
		/// <para/>
		/// <see cref="DIC.VATOFF_NO"/> ... no VAT trough web 
		/// <para/>
		/// <see cref="DIC.VATOFF_YES"/> ... VAT trough web
		/// <para/>
		/// <see cref="DIC.VATOFF_MAYBE"/> ... VAT trough web is only allowed if the cheque contains an refund STN.<para/>
		/// If there is no STN VAT will be calculated per POS.
		/// </summary>
		public virtual sbyte getVatoffMode()
		{
			return vatoffMode;
		}

		/// <summary>
		///Returns an array of VAT-enumeration methods. </summary>
		///<returns> <see cref="DIC.VATENUM_FULL"/> if VAT number expected. 
		///<para/>
		///<see cref="DIC.VATENUM_REDUCED"/> if the VAT number can be omitted. 
		///<para/> 
		///<see cref="DIC.VATENUM_SPECIAL1"/> if customer is required to provide VAT number as issued in another country. 
		///<para/> 
		///<see cref="DIC.VATENUM_SPECIAL2"/> if customer needs an VAT number from another country. </returns>
		public virtual sbyte[] getVatEnumerations()
		{
			return vatEnumerations;
		}

		/// <summary>
		/// Returns the digits used for the counterID (also known as MIZ or StoreID).</summary>
		/// <returns> number of digits used for counter ID</returns>
		public virtual short getStoreNumberDigits()
		{
			return storeNumberDigits;
		}

		/// <summary>
		/// Returns the digits used for serial number.</summary>
		/// <returns> number of digits used for serial number</returns>
		public virtual short getSerialNumberDigits()
		{
			return serialNumberDigits;
		}

		/// <summary>
		/// Returns the document type </summary>
		///<returns> <see cref="DIC.DOCTYPE_TAXCHEQUE"/> a tax cheque
		///<para/>
		///<see cref="DIC.DOCTYPE_WARRANT"/> a refund warrant
		///<para/>
		///<see cref="DIC.DOCTYPE_REFUNDABLE_DOCUMENT"/> any warrant / cheque
		///<para/>
		///</returns>
		public virtual short getDocumentType()
		{
			return documentType;
		}

        public bool isEtfsEnabled()
	    {
	        return this.bETFS;
	    }

        internal void setEtfsEnabled(bool bETFS)
        {
            this.bETFS = bETFS;
        }

        public Type getType()
        {
            return type;
        }

	    internal void setType(Type type)
	    {
	        this.type = type;
	    }

	    internal void setVroNr(short vroNr)
	    {
	        this.vroNr = vroNr;
	    }

        public short getVroNr()
	    {
	        return this.vroNr;
	    }
		
        public VRO getVro()
	    {
	        return getVro(this.vroNr);
	    }

	    public string getVroName()
	    {
	        return getVroName(this.getVro());
	    }

		/// <summary>
		/// UNKNOWN has no number and throws. Every other member returns its enum value.
		/// </summary>
		public static short getVroNr(DIC.VRO vro)
		{
			if (vro == DIC.VRO.UNKNOWN)
			{
				throw new Exception("invalid VRO - VRO.UNKNOWN");
			}
			return (short)vro;
		}

		public static string getVroName(DIC.VRO vro)
		{
			switch (vro)
			{
				case DIC.VRO.CYRONIA:
					return "CyroNia Singapore Pte Ltd";
				case DIC.VRO.DFS:
					return "Duty Free Shopping";
				case DIC.VRO.MUSTAFA:
					return "Mustafa";
				case DIC.VRO.PTF:
					return "Premier Tax Refund";
			}
			// Reached for UNKNOWN, which gets null.
			return null;
		}

		public static VRO getVro(short vroNr)
		{
			// Numbers outside the enum give UNKNOWN rather than an undefined enum value.
			VRO retVal = (VRO)vroNr;
			if (!Enum.IsDefined(typeof(VRO), (DIC.VRO)vroNr))
			{
				return DIC.VRO.UNKNOWN;
			}
			return retVal;
		}

		/// <summary>
		/// Creates a DIC for an ITRS barcode. </summary>
		/// <param name="store"> the numeric store </param>
		/// <param name="serial"> the serial number (as in TH) </param>
		/// <param name="refundrule"> the refund rule </param>
		/// <returns> an instance of DIC Type.ITRS </returns>
		public static DIC createItrsBarcodeGb(long store, long serial, short refundrule)
		{
			// "2001", a 2-digit refund rule, a 5-digit store and an 8-digit serial make 19 digits,
			// plus one check digit. fillStr throws INVALID_LENGTH if a part has too many digits.
			string strRefundRule = fillStr(refundrule, 2);
			string strStoreCode = fillStr(store, 5);
			string strSerial = fillStr(serial, 8);

			string s = "2001" + strRefundRule;
			s += strStoreCode + strSerial;
			// The check digit is computed with a '0' standing in its own position, then appended.
			s += LuhnCheck.getCheckDigit(s + "0");

			return new DIC(s, DIC.Type.ITRS);
		}

		public static DIC personalizeItrsBarcode(DIC dic, int store)
		{
			if (dic.type != DIC.Type.ITRS)
			{
				throw new System.ArgumentException("DIC not of type ITRS");
			}
			// Only a DIC with store 0 may be given a store. The result is a new DIC and the input
			// is left as it was.
			if (dic.getStore() != 0)
			{
				throw new System.ArgumentException("storecode != 0");
			}
			return createItrsBarcodeGb(store, dic.getSerialNumber(), (short)dic.getRefundRule());
		}

		public static DIC createItrsBarcodeCra(short craId, long serial, short refundrule)
		{
			string strCraId = fillStr(craId, 2);
			string strRefundRule = fillStr(refundrule, 2);
			// "20", a 2-digit CRA id, a 2-digit refund rule and a 13-digit serial make 19 digits
			// before the check digit.
			string strSerial = fillStr(serial, 13);

			// DIC = 20 <cra> <refundrule> <serial> <checkdigit>
			String s = "20" + strCraId + strRefundRule;
			s += strSerial;
			s += LuhnCheck.getCheckDigit(s + "0");

			return new DIC(s, DIC.Type.ITRS);
		}

		public static string createApprovalSlipId(short casId, long serial)
		{
			string strCa = fillStr(casId, 3);
			string strSerial = fillStr(serial, 15);

			// "4", a 3-digit id and a 15-digit serial make 19 digits plus the check digit.
			String s = "4" + strCa + strSerial;
			s += LuhnCheck.getCheckDigit(s + "0");

            // Parsed only to validate the result. An unparsable id throws DICNotValidException,
            // and the instance is discarded.
            new DIC(s, Type.APPROVAL_SLIP);

		    return s;
		}

		public static string createContingencyId(long serial)
		{
			return createContingencyId(1, serial);
		}

		internal static string createContingencyId(short vro, long serial)
		{
			// Example: vro 1 and serial 42 give "2101000000000000042" before the check digit.
			string strSerial = fillStr(serial, 7); // max 7 digits
			string strVro = fillStr(vro, 2);

			// MIZ-code not used (yet)
			String s = "21" + strVro + "00000000" + strSerial;
			s += LuhnCheck.getCheckDigit(s + "0");
            
			new DIC(s, Type.CONTINGENCY);

			return s;
		}

		/// <summary>
		/// Left-pads with zeros, so fillStr(42, 5) is "00042". Numbers that are too long throw
		/// instead of being cut.
		/// </summary>
		private static string fillStr(long number, int length)
		{
			string s = number.ToString();
			if (s.Length > length)
			{
				throw new DICNotValidException(DICNotValidException.Error.INVALID_LENGTH);
			}
			return new string('0', length - s.Length) + s;
		}

		/// <summary>
		/// Null until a parser calls setCasId.
		/// </summary>
		public short? getCasId()
		{
			return this.casId;
		}

		internal void setCasId(short casId)
		{
			this.casId = casId;
		}
	}
}
