/*
 * Checks eligibility for a credit card, a purchase amount and a country, taking the request as XML
 * and returning an XML EDResponse. EligibilityDetection lets GN_xml parse the request into a new
 * DataEliligibilityDetection and passes it to ED. ED validates the configuration and resolves the
 * country code to a numeric code through VerifyCC. It then sends a RequestED to
 * SimpleInterface.EligibilityDetection and writes only the verdicts for inputs that were supplied.
 * Exceptions become a -1 response, and the working directory captured at construction is restored
 * on both exits.
 */
using System;
using System.Text;
using System.Xml;
using TalviTia.GripsNow;
using TalviTia.GripsNow.Interfaces;
using System.Globalization;

namespace I1XML
{
    public class DataEliligibilityDetection
    {
        private String OriginalSystemEnvironment1;
        private string countryCode;
        private decimal grossAmount;
        private string creditCard;
        private string cfgFolder;
        /// <summary>
        /// Captures the current directory before any processing runs.
        /// </summary>
        public DataEliligibilityDetection()
        {
            this.OriginalSystemEnvironment = System.Environment.CurrentDirectory;
        }
        String OriginalSystemEnvironment
        {
            get { return OriginalSystemEnvironment1; }
            set { OriginalSystemEnvironment1 = value; }
        }

        public string CountryCode
        {
            get { return countryCode; }
            set { countryCode = value; }
        }
        public decimal GrossAmount
        {
            get { return grossAmount; }
            set { grossAmount = value; }
        }
        public string CreditCard
        {
            get { return creditCard; }
            set { creditCard = value; }
        }
        public string ConfigFolder
        {
            get { return cfgFolder; }
            set { cfgFolder = value; }
        }
        /// <summary>
        /// Parses, then evaluates; any exception from either step is returned as an EDResponse with
        /// ResponseCode -1 instead of propagating.
        /// </summary>
        public static string EligibilityDetection(string pStrXML)
        {
            var dataClassED = new DataEliligibilityDetection(); 
            String sReturn = "";

            try
            {
                var newGet_IN_Data = new GN_xml();
                newGet_IN_Data.In_xml = pStrXML;
                newGet_IN_Data.Parser(dataClassED);
                sReturn = ED(dataClassED);
            }
            catch (Exception excp)
            {
                using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
                {
                    using (XmlWriter xmlw = XmlWriter.Create(sw))
                    {
                        xmlw.WriteStartDocument();
                        xmlw.WriteStartElement("Message");
                        xmlw.WriteStartElement("EDResponse");
                        xmlw.WriteElementString("ResponseCode", "-1");
                        if (excp.InnerException != null)
                        {
                            xmlw.WriteElementString("ResponseMessage", excp.InnerException.Message);
                        }
                        else
                        {
                            xmlw.WriteElementString("ResponseMessage", excp.Message);
                        }
                        // The error reply carries fixed CreditCard, CountryCode and isEligible
                        // elements, whose names differ from the elements ED writes on success.
                        xmlw.WriteElementString("CreditCard", "");
                        xmlw.WriteElementString("CountryCode", "0");
                        xmlw.WriteElementString("isEligible", "false");
                        xmlw.WriteEndElement();
                        xmlw.WriteEndDocument();

                    }
                    // Restored here because returning from the catch bypasses the restore below.
                    System.Environment.CurrentDirectory = dataClassED.OriginalSystemEnvironment;
                    return sw.ToString();
                }
            }
            System.Environment.CurrentDirectory = dataClassED.OriginalSystemEnvironment;
            return sReturn;
        }

        /// <summary>
        /// Loads the country table, then searches for the code with modes 0, 1, 2 and 3 in order,
        /// stopping at the first result whose NumericCode is not 999. For example, if mode 0 gives
        /// 999 and mode 1 gives another code, the mode 1 result is returned. The mode 3 result is
        /// returned unchecked, so 999 can come back when no mode matches.
        /// </summary>
        private static I1UserInterface.CountryManager.CountryData VerifyCC(string countryIsoCode)
        {
            I1UserInterface.CountryManager cm = new I1UserInterface.CountryManager();
            // A new CountryManager is created and loaded on every call, so each lookup starts from
            // freshly loaded data.
            cm.CountryLoad();
            I1UserInterface.CountryManager.CountryData res = cm.CountrySearch(countryIsoCode, 0);
            if (res.NumericCode != 999)
            {
                return res;
            }
            res = cm.CountrySearch(countryIsoCode, 1);
            if (res.NumericCode != 999)
            {
                return res;
            }
            res = cm.CountrySearch(countryIsoCode, 2);
            if (res.NumericCode != 999)
            {
                return res;
            }
            res = cm.CountrySearch(countryIsoCode, 3);

            return res;
           
        }

        public static string ED(DataEliligibilityDetection dc)
        {
            
            I1UserInterface.SimpleInterface ComplexCase;
            // Only the empty string picks the parameterless SimpleInterface; every other value is
            // passed as the folder.
            if (dc.ConfigFolder =="")
            {
                ComplexCase = new I1UserInterface.SimpleInterface();
            }
            else
            {
                ComplexCase = new I1UserInterface.SimpleInterface(dc.ConfigFolder);
            }

            if (!ComplexCase.ValidConfig)
            {
                throw new Exception("Not valid configuration");
            }

            I1UserInterface.SimpleInterface.RequestED vr;
                vr = new I1UserInterface.SimpleInterface.RequestED();

                // The card value is copied as parsed; a null or empty card later suppresses
                // CdCIsEligible.
                vr.CdC = dc.creditCard;
                // The country is resolved only when one was supplied. Its trimmed text goes
                // through VerifyCC and the numeric result is stored as a string, so vr.CountryCode
                // holds digits rather than the input text.
                if (dc.countryCode != null)
                {
                    int i = VerifyCC(dc.CountryCode.Trim()).NumericCode;
                    vr.CountryCode = i.ToString();
                }
                // A gross amount of zero later suppresses the amount verdict.
                vr.GrossAmount = dc.GrossAmount;

                I1UserInterface.SimpleInterface.ResponseED vd = new I1UserInterface.SimpleInterface.ResponseED();
                // The result from EligibilityDetection replaces the empty ResponseED created above
                // and supplies every verdict written below.
                vd = ComplexCase.EligibilityDetection(vr);
                I1UserInterface.SICInfo co = new I1UserInterface.SICInfo();
                System.Globalization.CultureInfo nfi = co.GetUICulture();
                using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
                {
                    using (XmlWriter xmlw = XmlWriter.Create(sw))
                    {
                        xmlw.WriteStartDocument();
                        xmlw.WriteStartElement("Message");
                        xmlw.WriteStartElement("EDResponse");
                        xmlw.WriteElementString("ResponseCode", vd.code.ToString());
                        xmlw.WriteElementString("ResponseMessage", vd.ErrorDescription);
                        // Each verdict element appears only when its input was given:
                        // CdCIsEligible for a non-empty card, AmountIsEligible for a non-zero
                        // amount, and CountryIsEligible for a non-empty country code.
                        if (vr.CdC != null && vr.CdC!="")
                        {
                            xmlw.WriteElementString("CdCIsEligible", vd.CdcIsEligible.ToString());
                        }
                        if (vr.GrossAmount!=0)
                        {
                            // AmountIsEligible is written from Threshold. AmountLeft is added only
                            // when ThresholdAmountLeft is greater than -1, formatted with the
                            // culture from GetUICulture.
                            xmlw.WriteElementString("AmountIsEligible", vd.Threshold.ToString());                        
                            if (vd.ThresholdAmountLeft>-1)
                            {
                                xmlw.WriteElementString("AmountLeft", Convert.ToString(vd.ThresholdAmountLeft,nfi));
                            }
                        }
                        if (vr.CountryCode != null && vr.CountryCode != "")
                        {
                            xmlw.WriteElementString("CountryIsEligible", vd.CountryIsEligible.ToString());                        
                        }
                        xmlw.WriteEndElement();
                        xmlw.WriteEndDocument();
                    }

                    return sw.ToString();
                }
                
            
        }
    }
}
