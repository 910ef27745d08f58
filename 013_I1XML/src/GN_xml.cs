/*
 * Turns an XML request string into one of several message objects, chosen by which Parser overload
 * the caller invokes. The caller first sets In_xml (or calls test to load a sample), then passes a
 * DataClassIssue, DataClassVoid, DataClassReissue, DataEliligibilityDetection or DataReprint
 * object to fill. Each overload loads the same in_xml into a fresh XmlDocument and looks elements
 * up by tag name anywhere in the document. It then copies their text onto the message, converting
 * numbers with the UI culture returned by SICInfo where a culture is passed. For issue requests,
 * country codes are normalised through VerifyCC, which queries CountryManager.
 */
using System;
using System.Xml;
using I1UserInterface;
using System.Globalization;

namespace I1XML
{
    public class GN_xml
    {

        /// <summary>
        /// The only state kept between calls; every Parser overload rereads it, so one instance can
        /// parse several messages in sequence.
        /// </summary>
        private string in_xml;
        /// <summary>
        /// Each new instance calls Impostazioni.loadConfig before any parsing; the Impostazioni
        /// object itself is not stored.
        /// </summary>
        public GN_xml()
        {

            Impostazioni CF = new Impostazioni();
            CF.loadConfig();
        }


        /// <summary>
        /// Must hold well-formed XML before any Parser overload runs, since each one passes it
        /// straight to LoadXml, which throws XmlException on malformed text.
        /// </summary>
        public string In_xml
        {
            get { return in_xml; }
            set
            {
                in_xml = value;
            }
        }


        /// <summary>
        /// Overwrites in_xml with a fixed issue request. Its amounts use a comma as decimal
        /// separator, so they convert as intended only when the SICInfo culture uses a comma. The
        /// request contains no PurchasePaymentMethods, EmailAddress or Identifier elements.
        /// </summary>
        public void test()
        {
            in_xml = "<?xml version='1.0' encoding='utf-8' ?>\r\n" +
         "            <Message>\r\n" +
         "                <ChequeRequest>\r\n" +
         "                    <ChequeDetails>\r\n" +
         "                        <Amounts>\r\n" +
         "                            <DetailedAmount>\r\n" +
         "                                <VATRate>21,00</VATRate> \r\n" +
         "                                <GrossAmount>205,10</GrossAmount> \r\n" +
         "                                <Quantity>1</Quantity>\r\n" +
         "                                <GoodDescription>OROLOGIO ORO</GoodDescription> \r\n" +
         "                                <DetailedGoodDescription>SN 1234567890123456789</DetailedGoodDescription>\r\n" +
         "                            </DetailedAmount>\r\n" +
         "                            <DetailedAmount>\r\n" +
         "                                <VATRate>21,00</VATRate> \r\n" +
         "                                <GrossAmount>120,55</GrossAmount> \r\n" +
         "                                <Quantity>1</Quantity>\r\n" +
         "                                <GoodDescription>FELPA RED</GoodDescription>\r\n" +
         "                                <DetailedGoodDescription>SN 98765567890123456789</DetailedGoodDescription>\r\n" +
         "                            </DetailedAmount>\r\n" +
         "                        </Amounts>\r\n" +
         "                    </ChequeDetails>\r\n" +
         "                    <TouristInfo>\r\n" +
                        "\t\t\t            <Zip>07100</Zip> \r\n" +
                        "                        <PassportNumber>kjh</PassportNumber> \r\n" +
                        "                        <LastName>giozu</LastName> \r\n" +
                        "                        <FirstName>khjuk</FirstName> \r\n" +
                        "                        <DepartureDate>0001-01-01T00:00:00</DepartureDate> \r\n" +
                        "                        <CountryCode>674</CountryCode> \r\n" +
                        "                        <City /> \r\n" +
                        "                        <ArrivalDate>0001-01-01T00:00:00</ArrivalDate> \r\n" +
                        "                        <Address>sarawra</Address> \r\n" +
                        "                        <CountryName>SAN MARINO</CountryName> \r\n" +
                        "                        <PassportIssuedBy>SAN MARINO</PassportIssuedBy> \r\n" +
                        "                        <PassportNumISOCode>674</PassportNumISOCode> \r\n" +
                        "                        <FinalDestinationCountryCode>0</FinalDestinationCountryCode> \r\n" +
         "                    </TouristInfo>\r\n" +
         "                    <ShopInvoiceNumber>T00000001</ShopInvoiceNumber>\r\n" +
                          "                    <SaveCheque>True</SaveCheque>\r\n" +
                         "                    <FolderCheque>C:\\temp</FolderCheque>\r\n" +
         "                </ChequeRequest>\r\n" +
         "            </Message>";

        }
        /// <summary>
        /// Fills an issue message: line items into msg.Amounts1, tourist fields into
        /// msg.Touristinfo, then header fields on msg. Any failed conversion throws out of the
        /// method, leaving msg partly filled, including any items already added.
        /// </summary>
        public void Parser(DataClassIssue msg){
            XmlDocument xd = new XmlDocument();
            // Setting XmlResolver to null stops LoadXml from fetching external DTDs or entities
            // referenced by the input.
            xd.XmlResolver = null;
            xd.LoadXml(in_xml);
            SICInfo siccf = new SICInfo();
           
            CultureInfo lCulture = siccf.GetUICulture();


            // Only the first PurchasePaymentMethods element is examined, and only its direct
            // PaymentMethod children. If there are several, the last one wins, e.g. children "A"
            // then "B" leave pp as "B".
            XmlNodeList nl = xd.GetElementsByTagName("PurchasePaymentMethods");
            string pp = "";
            if (nl.Count > 0)
            {
                foreach (XmlNode xn in nl.Item(0))
                {
                    if (xn.Name == "PaymentMethod")
                    {
                        pp = xn.InnerText;
                    }
                }
            }

            // Matches DetailedAmount elements at any depth, in document order. Each one becomes a
            // new DetailedAmount appended to msg.Amounts1 in that order, so the sample in test
            // yields two items.
            nl = xd.GetElementsByTagName("DetailedAmount");
         
            foreach (XmlNode xn in nl)
            {
                DetailedAmount da = new DetailedAmount();
                // Child elements with names not listed below are ignored, and missing ones leave
                // the corresponding DetailedAmount property untouched.
                foreach (XmlNode nod in xn.ChildNodes)
                {
                    if (nod != null)
                    {
                        if (nod.Name == "VATRate")
                        {
                            // VATRate goes through double and is rounded to two decimals before
                            // becoming decimal. With a comma-decimal culture, "21,00" gives 21.00
                            // and "21,123" gives 21.12.
                            da.VATRate1 = Convert.ToDecimal(Math.Round(Convert.ToDouble(nod.InnerText,lCulture),2));
                        }
                        else if (nod.Name == "GrossAmount")
                        {
                            // Unlike the void and reissue overloads, the gross amount here is not
                            // rounded.
                            da.GrossAmount1 = Convert.ToDecimal(nod.InnerText, lCulture);
                        }
                        else if (nod.Name == "Quantity")
                        {
                            da.Quantity1 = Convert.ToInt32(nod.InnerText, lCulture);
                        }
                        else if (nod.Name == "GoodDescription")
                        {
                            da.GoodDescription1 = nod.InnerText;
                        }
                        else if (nod.Name == "DetailedGoodDescription")
                        {
                            da.DetailedGoodDescription1 = nod.InnerText;
                        }
                        else if (nod.Name == "ProductCode")
                        {
                            da.ProductCode1 = nod.InnerText;
                        }
                        else if (nod.Name == "ReceiptNumber")
                        {
                            da.ReceiptNumber1 = nod.InnerText;
                        }
                        else if (nod.Name == "ReceiptDate")
                        {
                            // ReceiptDate, IsLuxury, Refundable and GoodID are converted without
                            // lCulture, so dates and numbers follow the current thread culture.
                            // Convert.ToBoolean accepts only "True" or "False" (any case) and
                            // throws on anything else, such as "1".
                            da.ReceiptDate1 = Convert.ToDateTime(nod.InnerText);
                        }
                        else if (nod.Name == "UnitGrossAmount")
                        {
                            da.UnitGrossAmount1 = Convert.ToDecimal(nod.InnerText, lCulture);
                        }
                        else if (nod.Name == "IsLuxury")
                        {
                            da.IsLuxury1 = Convert.ToBoolean(nod.InnerText);
                        }
                        else if (nod.Name == "Refundable")
                        {
                            da.Refundable1 = Convert.ToBoolean(nod.InnerText);
                        }
                        else if (nod.Name == "UnitNetAmount")
                        {
                            da.UnitNetAmount1 = Convert.ToDecimal(nod.InnerText, lCulture);
                        }
                        else if (nod.Name == "UnitVATAmount")
                        {
                            da.UnitVATAmount1 = Convert.ToDecimal(nod.InnerText, lCulture);
                        }
                        else if (nod.Name == "NetAmount")
                        {
                            da.NetAmount1 = Convert.ToDecimal(nod.InnerText, lCulture);
                        }
                        else if (nod.Name == "VATAmount")
                        {
                            da.VATAmount1 = Convert.ToDecimal(nod.InnerText, lCulture);
                        }
                        else if (nod.Name == "Measure")
                        {
                            da.Measure1 = nod.InnerText;
                        }
                        else if (nod.Name == "MeasurementUnit")
                        {
                            da.MeasurementUnit1 = nod.InnerText;
                        }
                        else if (nod.Name == "GoodID")
                        {
                            da.GoodID1 = Convert.ToInt32(nod.InnerText);
                        }
                        else if (nod.Name == "UnitQuantity")
                        {
                            da.UnitQuantity1 = Convert.ToDecimal(nod.InnerText, lCulture);
                        }
                    }
                }
                // The payment method found above is copied onto every line item. When none was
                // found, PurchasePaymentMethod1 is left as DetailedAmount sets it.
                if (pp != "")
                {
                    da.PurchasePaymentMethod1 = pp;
                }
                msg.Amounts1.Add(da);
            }

            
            // From here on each field takes the first element with that tag anywhere in the
            // document. The XmlNodeList indexer returns null for an empty list, which is what the
            // null checks catch. Text is trimmed, so an empty element such as <City /> yields "".
            nl = xd.GetElementsByTagName("Zip");
            if (nl[0] != null)
            {
                msg.Touristinfo.Zip1=nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("PassportNumber");
            if (nl[0] != null)
            {
                msg.Touristinfo.PassportNumber1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("LastName");
            if (nl[0] != null)
            {
                msg.Touristinfo.LastName1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("FirstName");
            if (nl[0] != null)
            {
                msg.Touristinfo.FirstName1 = nl[0].InnerText.Trim();
            }

            // For input "276" the lookup runs on "280"; any other text, e.g. "674", goes through
            // VerifyCC unchanged. A missing element yields 999, the same value VerifyCC returns
            // when nothing matches.
            nl = xd.GetElementsByTagName("CountryCode");
            if (nl[0] != null)
            {
                string CC = "";
                if (nl[0].InnerText.Trim() == "276")    //nella versione precedete la codifca iso della germania veniva restituita col codice nazione tedesco ex 276, in quella attuale viene 280
                {                                        // il disassittente quindi prima della logica di check fa questo controllo
                    CC = "280"; 
                }
                else
                {
                    CC = nl[0].InnerText.Trim();
                }

                msg.Touristinfo.CountryCode1 = VerifyCC(CC).NumericCode;
            }
            else
            {
                msg.Touristinfo.CountryCode1 = 999;
            }

            nl = xd.GetElementsByTagName("City");
            if (nl[0] != null)
            {
                msg.Touristinfo.City1 = nl[0].InnerText.Trim();
            }

            // DateTime.Parse uses the current culture. The ISO form in the sample,
            // "0001-01-01T00:00:00", parses to DateTime.MinValue; unparseable text throws
            // FormatException.
            nl = xd.GetElementsByTagName("ArrivalDate");
            if (nl[0] != null)
            {
                msg.Touristinfo.ArrivalDate1 = DateTime.Parse(nl[0].InnerText.Trim());
            }


            nl = xd.GetElementsByTagName("DepartureDate");
            if (nl[0] != null)
            {
                msg.Touristinfo.DepartureDate1 = DateTime.Parse(nl[0].InnerText.Trim());
            }


            nl = xd.GetElementsByTagName("EmailAddress");
            if (nl[0] != null)
            {
                msg.Touristinfo.EmailAddress1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("Address");
            if (nl[0] != null)
            {
                msg.Touristinfo.Address1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("CountryName");
            if (nl[0] != null)
            {
                msg.Touristinfo.CountryName1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("PassportIssuedBy");
            if (nl[0] != null)
            {
                msg.Touristinfo.PassportIssuedBy1 = nl[0].InnerText.Trim();
            }

            // Stored as a string without VerifyCC, so the fallback here is the text "999" rather
            // than the number.
            nl = xd.GetElementsByTagName("PassportNumISOCode");
            if (nl[0] != null)
            {
                msg.Touristinfo.PassportNumISOCode1 = nl[0].InnerText.Trim();
            }
            else
            {
                msg.Touristinfo.PassportNumISOCode1 = "999";
            }

            nl = xd.GetElementsByTagName("FinalDestinationCountryCode");
            if (nl[0] != null)
            {
                // Here the 276-to-280 substitution is applied to the looked-up numeric result
                // rather than to the raw text, so it also covers alphabetic codes that VerifyCC
                // resolves to 276.
                msg.Touristinfo.FinalDestinationCountryCode1 = VerifyCC(nl[0].InnerText.Trim()).NumericCode;
                if (msg.Touristinfo.FinalDestinationCountryCode1 == 276) //in questo caso (non so il perchè) vuole il codice numerico ex 276
                {
                    msg.Touristinfo.FinalDestinationCountryCode1 = 280;
                }
               
                
            }
            else
            {
                
                msg.Touristinfo.FinalDestinationCountryCode1 = 999;
            }

            nl = xd.GetElementsByTagName("Identifier");
            if (nl[0] != null)
            {
                msg.Touristinfo.Identifier1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("ShopInvoiceNumber");
            if (nl[0] != null)
            {
                msg.ShopInvoiceNumber1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("FreeText");
            if (nl[0] != null)
            {
                msg.FreeText1 = nl[0].InnerText.Trim();
            }

            // Both spellings are read. When both elements exist, the value from SalesAssistantCode
            // is assigned second and is the one kept.
            nl = xd.GetElementsByTagName("SalesAssistanCode");
            if (nl[0] != null)
            {
                msg.SalesAssistantCode1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("SalesAssistantCode");
            if (nl[0] != null)
            {
                msg.SalesAssistantCode1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("IsContingency");
            if (nl[0] != null)
            {
                // Convert.ToBoolean throws on any text other than "True" or "False".
                msg.IsContingency1 = Convert.ToBoolean(nl[0].InnerText.Trim());
            }

            nl = xd.GetElementsByTagName("ContingencyDocID");
            if (nl[0] != null)
            {
                msg.ContingencyDocID1 = nl[0].InnerText.Trim();
            }

            nl = xd.GetElementsByTagName("PurchaseDate");
            if (nl[0] != null)
            {
                // Convert.ToDateTime parses with the current thread culture.
                msg.PurchaseDate1 = Convert.ToDateTime(nl[0].InnerText.Trim());
            }

            // Both branches set SaveCheque1 to false and FolderCheque1 to "". For an issue
            // request, the SaveCheque and FolderCheque elements in the input therefore have no
            // effect on msg.
            nl = xd.GetElementsByTagName("SaveCheque");
            if (nl[0] != null)
            {
                msg.SaveCheque1 = false;
                msg.FolderCheque1 = "";
                
            }else{
            	msg.SaveCheque1 = false;
                msg.FolderCheque1 = "";
            }
            
            nl = xd.GetElementsByTagName("ConfigFolder");
            if (nl[0] != null)
            {
                
                // Not trimmed, unlike most fields above; the raw InnerText is kept. A missing
                // element gives "".
                msg.ConfigFolder1 = nl[0].InnerText;
            }
            else
            {

                msg.ConfigFolder1 = "";
            }
        }
    	/// <summary>
    	/// Resolves a country code string by trying CountrySearch modes 0, 1, 2 and 3 in turn,
    	/// returning the first result whose NumericCode is not 999. If all four miss, the mode-3
    	/// result is returned as is. CountryLoad runs on every call, so the issue parser reloads
    	/// the country data twice.
    	/// </summary>
    	CountryManager.CountryData VerifyCC(string cc)
        {
            //verifica il CC
            CountryManager cm = new CountryManager();
            cm.CountryLoad();
            CountryManager.CountryData cd = cm.CountrySearch(cc, 0); //prova con Countrycode
            if (cd.NumericCode != 999)
            {
                return cd;
            }
            cd = cm.CountrySearch(cc, 1); //prova con ISO3
            if (cd.NumericCode != 999)
            {
                return cd;
            }
            cd = cm.CountrySearch(cc, 2); //prova con ISO2
            if (cd.NumericCode != 999)
            {
                return cd;
            }
            cd = cm.CountrySearch(cc, 3); //prova con ICAO
            return cd;
        }

        /// <summary>
        /// Fills a void message with the first GrossAmount, DocID and ConfigFolder elements found.
        /// Missing GrossAmount or DocID leave those msg properties as they were.
        /// </summary>
        public void Parser(DataClassVoid msg)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(in_xml);
            SICInfo siccf = new SICInfo();
            CultureInfo lCulture = siccf.GetUICulture();

            
            XmlNodeList nl = xd.GetElementsByTagName("GrossAmount"); 
            if (nl[0] != null)
            {
                
                // Math.Round on a decimal uses banker's rounding. With a comma-decimal culture,
                // "10,125" becomes 10.12 and "10,135" becomes 10.14.
                msg.GrossAmount = Math.Round(Convert.ToDecimal(nl[0].InnerText, lCulture), 2);
                
            }

            
            nl = xd.GetElementsByTagName("DocID"); 
            if (nl[0]!=null)
            {
                // DocID and ConfigFolder keep their InnerText untrimmed.
                msg.DocID=nl[0].InnerText;
            }
            
            nl = xd.GetElementsByTagName("ConfigFolder");
            if (nl[0] != null)
            {

                msg.ConfigFolder = nl[0].InnerText;
            }
            else
            {

                msg.ConfigFolder = "";
            }
        
        }
    	/// <summary>
    	/// Same amount and DocID handling as the void overload, plus the cheque-saving flags that
    	/// the issue overload does not honour.
    	/// </summary>
    	public void Parser(DataClassReissue msg)
        {
        XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(in_xml);
            SICInfo siccf = new SICInfo();
            CultureInfo lCulture = siccf.GetUICulture();

            XmlNodeList nl = xd.GetElementsByTagName("GrossAmount");
            if ((nl[0] != null))
            {
                msg.GrossAmount = Math.Round(Convert.ToDecimal(nl[0].InnerText, lCulture), 2);

            }


            nl = xd.GetElementsByTagName("DocID");
            if (nl[0] != null)
            {
                msg.DocID = nl[0].InnerText;
            }

            nl = xd.GetElementsByTagName("SaveCheque");
            if (nl[0] != null)
            {
                // FolderCheque is read whenever SaveCheque is present, even when it is "False". If
                // SaveCheque exists but FolderCheque does not, msg.FolderCheque keeps its previous
                // value.
                msg.SaveCheque = Convert.ToBoolean(nl[0].InnerText);
                nl = xd.GetElementsByTagName("FolderCheque");
                if (nl[0] != null)
                {
                    msg.FolderCheque = nl[0].InnerText;
                }
            }
            else
            {
                // Without a SaveCheque element, saving is off and the folder is cleared.
                msg.SaveCheque = false;
                msg.FolderCheque = "";
            }

            nl = xd.GetElementsByTagName("ConfigFolder");
            if (nl[0] != null)
            {

                msg.ConfigFolder = nl[0].InnerText;
            }
            else
            {

                msg.ConfigFolder = "";
            }
        }
        /// <summary>
        /// Reads CreditCard and CountryCode as raw text. CountryCode goes through neither VerifyCC
        /// nor the 276/280 substitution used for issue requests.
        /// </summary>
        public void Parser(DataEliligibilityDetection msg)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(in_xml);
            
            XmlNodeList nl = xd.GetElementsByTagName("CreditCard");
            if (nl[0] != null)
            {
                msg.CreditCard = nl[0].InnerText;
            }

            nl = xd.GetElementsByTagName("CountryCode");
            if (nl[0] != null)
            {
                msg.CountryCode = nl[0].InnerText;
            }

            nl = xd.GetElementsByTagName("GrossAmount");
            if (nl[0] != null)
            {
                // Like the other overloads, this uses the UI culture from SICInfo, but it does not
                // round. In a comma-decimal culture, "205.10" would be read with "." as a group
                // separator.
                msg.GrossAmount = Convert.ToDecimal(nl[0].InnerText, new SICInfo().GetUICulture());
            }
            
            nl = xd.GetElementsByTagName("ConfigFolder");
            if (nl[0] != null)
            {

                msg.ConfigFolder = nl[0].InnerText;
            }
            else
            {

                msg.ConfigFolder = "";
            }
        }

        /// <summary>
        /// Only the presence of a ReprintRequest element matters; its content is not read.
        /// </summary>
        public void Parser(DataReprint msg)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(in_xml);
            XmlNodeList nl = xd.GetElementsByTagName("ReprintRequest");
            // When the element is absent, msg.Valid is not set to false but left at whatever value
            // it already had.
            if (nl[0] != null)
            {
                msg.Valid = true;
            }

            //Config Path
            nl = xd.GetElementsByTagName("ConfigFolder");
            if (nl[0] != null)
            {

                // As in the other overloads, ConfigFolder falls back to "" when the element is
                // missing.
                msg.ConfigFolder = nl[0].InnerText;
            }
            else
            {

                msg.ConfigFolder = "";
            }
        }
    }
}
