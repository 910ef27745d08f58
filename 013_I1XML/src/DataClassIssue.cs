/*
 * Turns an XML cheque-issue request into an XML response string. The static ISSUE entry first
 * validates the request. It then lets GN_xml parse the request into a new DataClassIssue and
 * passes that instance to Emissione. Emissione copies the tourist and line-item data into
 * I1UserInterface objects, calls the static issueCheque, and serialises the result as
 * Message/ChequeResponse. Any exception on that path is caught in ISSUE and turned into a response
 * with the same outer shape and ResponseCode -1. Each instance records the current directory when
 * it is built, and ISSUE sets it back on both exits.
 */
using System;
using System.Collections.Generic;
using TalviTia.GripsNow.Interfaces;
using System.Xml;

namespace I1XML
{

    public class DataClassIssue
    {
        /// <summary>
        /// Created in the constructor and read by Emissione as the source of every TouristDetails
        /// field.
        /// </summary>
        private TouristInfo touristinfo;
        /// <summary>
        /// Line items of the request; the list starts empty, and Emissione turns each entry, in
        /// list order, into one SIAmountDetails.
        /// </summary>
        private List<I1XML.DetailedAmount> Amounts;
        private String FreeText;
        private String ShopInvoiceNumber;
        private bool SaveCheque;
        private String FolderCheque;
        private String ConfigFolder;
        private bool IsContingency;
        private String ContingencyDocID;
        private String SalesAssistantCode;
        private DateTime PurchaseDate;
        /// <summary>
        /// Backing store for OriginalSystemEnvironment, the working directory captured when the
        /// instance is created.
        /// </summary>
        private String OriginalSystemEnvironment1;

        internal List<I1XML.DetailedAmount> Amounts1
        {
            get { return Amounts; }
            set { Amounts = value; }
        }

        /// <summary>
        /// Captures the current directory before any parsing or issuing runs, and gives the tourist
        /// data and the amount list non-null starting values.
        /// </summary>
        public DataClassIssue()
        {
            this.OriginalSystemEnvironment = System.Environment.CurrentDirectory;
            this.touristinfo = new TouristInfo();
            this.Amounts = new List<DetailedAmount>();
        }

        /// <summary>
        /// Private, so only this class reads it; ISSUE uses it to put Environment.CurrentDirectory
        /// back after either the success path or the error path.
        /// </summary>
        string OriginalSystemEnvironment
        {
            get { return OriginalSystemEnvironment1; }
            set { OriginalSystemEnvironment1 = value; }
        }

        internal TouristInfo Touristinfo
        {
            get { return touristinfo; }
            set { touristinfo = value; }
        }


        public String FreeText1
        {
            get { return FreeText; }
            set { FreeText = value; }
        }
        public String ShopInvoiceNumber1
        {
            get { return ShopInvoiceNumber; }
            set { ShopInvoiceNumber = value; }
        }
        public bool SaveCheque1
        {
            get { return SaveCheque; }
            set { SaveCheque = value; }
        }
        public bool IsContingency1
        {
            get { return IsContingency; }
            set { IsContingency = value; }
        }
        public String ContingencyDocID1
        {
            get { return ContingencyDocID; }
            set { ContingencyDocID = value; }
        }
        public String FolderCheque1
        {
            get { return FolderCheque; }
            set { FolderCheque = value; }
        }
        public String ConfigFolder1
        {
            get { return ConfigFolder; }
            set { ConfigFolder = value; }
        }
        public DateTime PurchaseDate1
        {
            get { return PurchaseDate; }
            set { PurchaseDate = value; }
        }
        public String SalesAssistantCode1
        {
            get { return SalesAssistantCode; }
            set { SalesAssistantCode = value; }
        }

        /// <summary>
        /// Returns an XML string in both outcomes. Exceptions from validation, parsing or issuing
        /// become an error response instead of propagating. The steps run in a fixed order
        /// (validate, parse into dataClassIssue, issue), and a failure at any step skips the rest.
        /// </summary>
        public static string ISSUE(string pStrXML)
        {
            // Created before the try so that its captured directory is available to both the catch
            // block and the normal exit.
            var dataClassIssue = new DataClassIssue();
            String sReturn = "";

            try
            {
                // Unlike the reissue, void and eligibility entries, the issue request is checked
                // by ValidateXML before GN_xml parses it.
                ValidateXML.Validate(pStrXML);

                var newGet_IN_Data = new GN_xml();
                newGet_IN_Data.In_xml = pStrXML;

                // Parser receives dataClassIssue and Emissione then reads the instance, so In_xml
                // must be set first and Emissione must come after.
                newGet_IN_Data.Parser(dataClassIssue);

                sReturn = Emissione(dataClassIssue);
            }
            catch (Exception excp)
            {
                using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
                {
                    using (XmlWriter xmlw = XmlWriter.Create(sw))
                    {
                        xmlw.WriteStartDocument();
                        xmlw.WriteStartElement("Message");
                        xmlw.WriteStartElement("ChequeResponse");
                        xmlw.WriteElementString("ResponseCode", "-1");
                        // The inner exception's message is used when present, so a wrapping
                        // exception reports the underlying cause; otherwise the outer message is
                        // used.
                        if (excp.InnerException != null)
                        {
                            xmlw.WriteElementString("ResponseMessage", excp.InnerException.Message);
                        }
                        else
                        {
                            xmlw.WriteElementString("ResponseMessage", excp.Message);
                        }
                        // DocID and every TouristInfo child are written empty so the error reply
                        // keeps the element layout of a success reply. TotalRefundAmount and
                        // OfflineBackup, which the success path can add, are not written.
                        xmlw.WriteElementString("DocID", "");
                        xmlw.WriteStartElement("TouristInfo");
                        xmlw.WriteElementString("Zip", "");
                        xmlw.WriteElementString("PassportNumber", "");
                        xmlw.WriteElementString("LastName", "");
                        xmlw.WriteElementString("FirstName", "");
                        xmlw.WriteElementString("DepartureDate", "");
                        xmlw.WriteElementString("CountryCode", "");
                        xmlw.WriteElementString("City", "");
                        xmlw.WriteElementString("ArrivalDate", "");
                        xmlw.WriteElementString("Address", "");
                        xmlw.WriteElementString("CountryName", "");
                        xmlw.WriteElementString("PassportIssuedBy", "");
                        xmlw.WriteElementString("PassportNumISOCode", "");
                        xmlw.WriteElementString("FinalDestinationCountryCode", "");
                        xmlw.WriteEndElement();
                        xmlw.WriteEndElement();
                        xmlw.WriteEndElement();
                        xmlw.WriteEndDocument();

                    }
                    // Restored before returning from the catch, because this return skips the
                    // restore that follows the try/catch.
                    System.Environment.CurrentDirectory = dataClassIssue.OriginalSystemEnvironment;
                    return sw.ToString();
                }
            }
            System.Environment.CurrentDirectory = dataClassIssue.OriginalSystemEnvironment;
            return sReturn;
        }

        /// <summary>
        /// Builds the issue request from dc, submits it, and serialises the outcome. It throws when
        /// the configuration is invalid, and ISSUE converts that into the -1 response.
        /// </summary>
        public static string Emissione(DataClassIssue dc)
        {
            I1UserInterface.SimpleInterface.ResponseIssue retval;
            retval = new I1UserInterface.SimpleInterface.ResponseIssue();

            TouristInfo dataTouristInfo = dc.touristinfo;
            List<DetailedAmount> dataDetailedAmount = dc.Amounts;

            I1UserInterface.SimpleInterface ComplexCase;
            // A null or empty ConfigFolder1 selects the parameterless SimpleInterface; any other
            // value is passed as the configuration folder.
            if ((dc.ConfigFolder1 == "") || (dc.ConfigFolder1 == null))
            {
                ComplexCase = new I1UserInterface.SimpleInterface();
            }
            else
            {
                ComplexCase = new I1UserInterface.SimpleInterface(dc.ConfigFolder1);
            }

            if (!ComplexCase.ValidConfig)
            {
                throw new Exception("Not valid configuration");
            }

            // Each tourist field is copied one to one from the parsed TouristInfo; nothing is
            // trimmed or converted here.
            ComplexCase.TouristDetails = new I1UserInterface.SITouristDetails();
            ComplexCase.TouristDetails.Address = dataTouristInfo.Address1;
            ComplexCase.TouristDetails.ArrivalDate = dataTouristInfo.ArrivalDate1;
            ComplexCase.TouristDetails.City = dataTouristInfo.City1;
            ComplexCase.TouristDetails.CountryCode = dataTouristInfo.CountryCode1;
            ComplexCase.TouristDetails.CountryName = dataTouristInfo.CountryName1;
            ComplexCase.TouristDetails.DepartureDate = dataTouristInfo.DepartureDate1;
            ComplexCase.TouristDetails.EmailAddress = dataTouristInfo.EmailAddress1;
            ComplexCase.TouristDetails.FinalDestinationCountryCode = dataTouristInfo.FinalDestinationCountryCode1;
            ComplexCase.TouristDetails.FirstName = dataTouristInfo.FirstName1;
            ComplexCase.TouristDetails.LastName = dataTouristInfo.LastName1;
            ComplexCase.TouristDetails.PassportIssuedBy = dataTouristInfo.PassportIssuedBy1;
            ComplexCase.TouristDetails.PassportNumber = dataTouristInfo.PassportNumber1;
            ComplexCase.TouristDetails.PassportNumISOCode = dataTouristInfo.PassportNumISOCode1;
            ComplexCase.TouristDetails.Zip = dataTouristInfo.Zip1;
            ComplexCase.TouristDetails.identifier = dataTouristInfo.Identifier1;

            ComplexCase.InvoiceNumber = dc.ShopInvoiceNumber1;

            // A fresh list is built on every call, so Detail holds exactly one entry per parsed
            // DetailedAmount; an empty Amounts list yields an empty Detail list.
            ComplexCase.Detail = new List<I1UserInterface.SIAmountDetails>();
            foreach (var obj in dataDetailedAmount)
            {
                I1UserInterface.SIAmountDetails sia = new I1UserInterface.SIAmountDetails();
                sia.GoodDescription = obj.GoodDescription1;
                sia.GoodDetailDescription = obj.DetailedGoodDescription1;
                sia.GrossAmount = obj.GrossAmount1;
                sia.VATRate = obj.VATRate1;
                sia.Quantity = obj.Quantity1;
                sia.ReceiptDate = obj.ReceiptDate1;
                sia.ReceiptNumber = obj.ReceiptNumber1;
                sia.ProductCode = obj.ProductCode1;
                sia.UnitGrossAmount = obj.UnitGrossAmount1;
                sia.IsLuxury = obj.IsLuxury1;
                sia.Measure = obj.Measure1;
                sia.MeasurementUnit = obj.MeasurementUnit1;
                sia.NetAmount = obj.NetAmount1;
                sia.Refundable = obj.Refundable1;
                sia.UnitNetAmount = obj.UnitNetAmount1;
                sia.UnitQuantity = obj.UnitQuantity1;
                sia.UnitVATAmount = obj.UnitVATAmount1;
                sia.VATAmount = obj.VATAmount1;
                ComplexCase.Detail.Add(sia);
            }

            // issueCheque is static. Apart from being disposed, ComplexCase is used here only for
            // the configuration check and as the holder of the mapped details. dc.ConfigFolder1 is
            // passed as given, including null or empty.
            retval = I1UserInterface.SimpleInterface.issueCheque(dc.SaveCheque, dc.ConfigFolder1, ComplexCase.Detail, ComplexCase.TouristDetails, ComplexCase.InvoiceNumber, dc.IsContingency1, dc.ContingencyDocID1, dc.FreeText1, dc.PurchaseDate1, dc.SalesAssistantCode1);
            // Disposed once issueCheque has returned and before the response is written, so the
            // response is built from retval alone.
            ComplexCase.Dispose();
            using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
            {
                using (XmlWriter xmlw = XmlWriter.Create(sw))
                {
                    // Before output, the value 280 is replaced with 276 in CountryCode, in the
                    // string PassportNumISOCode and in FinalDestinationCountryCode. For example, a
                    // returned CountryCode of 280 is written as 276, while any other code is
                    // written unchanged.
                    if (retval.TouristInfo.CountryCode == 280)
                    {
                        retval.TouristInfo.CountryCode = 276;
                    }

                    if (retval.TouristInfo.PassportNumISOCode == "280")
                    {
                        retval.TouristInfo.PassportNumISOCode = "276";
                    }
                    if (retval.TouristInfo.FinalDestinationCountryCode == 280)
                    {
                        retval.TouristInfo.FinalDestinationCountryCode = 276;
                    }

                    xmlw.WriteStartDocument();
                    xmlw.WriteStartElement("Message");
                    xmlw.WriteStartElement("ChequeResponse");
                    // ResponseCode and ResponseMessage come straight from retval, so issueCheque's
                    // own code is reported rather than -1.
                    xmlw.WriteElementString("ResponseCode", retval.code.ToString());
                    xmlw.WriteElementString("ResponseMessage", retval.ErrorDescription);
                    xmlw.WriteElementString("DocID", retval.DocID);
                    // TotalRefundAmount is written only when the RefAmnt setting is on;
                    // string.Format with no provider formats the number in the thread's current
                    // culture.
                    if (I1UserInterface.Properties.Settings.Default.RefAmnt)
                    {
                        xmlw.WriteElementString("TotalRefundAmount", string.Format("{0}", retval.refundAmnt));
                    }
                    xmlw.WriteStartElement("TouristInfo");
                    xmlw.WriteElementString("Zip", retval.TouristInfo.Zip);
                    xmlw.WriteElementString("PassportNumber", retval.TouristInfo.PassportNumber);
                    xmlw.WriteElementString("LastName", retval.TouristInfo.LastName);
                    xmlw.WriteElementString("FirstName", retval.TouristInfo.FirstName);
                    // DateTime.ToString without arguments also follows the current culture, so the
                    // date text depends on the machine's settings.
                    xmlw.WriteElementString("DepartureDate", retval.TouristInfo.DepartureDate.ToString());
                    xmlw.WriteElementString("CountryCode", retval.TouristInfo.CountryCode.ToString());
                    xmlw.WriteElementString("City", retval.TouristInfo.City);
                    xmlw.WriteElementString("ArrivalDate", retval.TouristInfo.ArrivalDate.ToString());
                    xmlw.WriteElementString("Address", retval.TouristInfo.Address);
                    xmlw.WriteElementString("CountryName", retval.TouristInfo.CountryName);
                    xmlw.WriteElementString("PassportIssuedBy", retval.TouristInfo.PassportIssuedBy);
                    xmlw.WriteElementString("PassportNumISOCode", retval.TouristInfo.PassportNumISOCode);
                    xmlw.WriteElementString("FinalDestinationCountryCode", retval.TouristInfo.FinalDestinationCountryCode.ToString());
                    xmlw.WriteEndElement();
                    // OfflineBackup is written as True only when the OfflineBackup setting is on
                    // and OfflineApp is null or empty; in every other combination the element is
                    // absent.
                    if (I1UserInterface.Properties.Settings.Default.OfflineBackup)
                    {
                        if ((I1UserInterface.Properties.Settings.Default.OfflineApp == "") || (I1UserInterface.Properties.Settings.Default.OfflineApp == null))
                        {
                            xmlw.WriteElementString("OfflineBackup", "True");
                        }
                    }
                    xmlw.WriteEndElement();
                    xmlw.WriteEndElement();
                    xmlw.WriteEndDocument();
                }
                return sw.ToString();
            }
        }

        /// <summary>
        /// Writes the line items first, then the tourist fields and the invoice details, to the
        /// console. Each value is preceded by a newline, so entries are separated by blank lines.
        /// </summary>
        public void ToOutput()
        {
            foreach (DetailedAmount da in Amounts)
            {
                Console.WriteLine("\nVATRate: " + da.VATRate1);
                Console.WriteLine("\nGrossAmount: " + da.GrossAmount1);
                Console.WriteLine("\nQuantity: " + da.Quantity1);
                Console.WriteLine("\nGoodDescription: " + da.GoodDescription1);
                Console.WriteLine("\nDetailedGoodDescription: " + da.DetailedGoodDescription1);
            }
            Console.WriteLine("\nZIP: " + this.touristinfo.Zip1);
            Console.WriteLine("\nLastName: " + this.touristinfo.LastName1);
            Console.WriteLine("\nFirstName: " + this.touristinfo.FirstName1);
            Console.WriteLine("\nDepartureDate: " + this.touristinfo.DepartureDate1);
            Console.WriteLine("\nCountryCode: " + this.touristinfo.CountryCode1);
            Console.WriteLine("\nCity: " + this.touristinfo.City1);
            Console.WriteLine("\nArrivalDate: " + this.touristinfo.ArrivalDate1);
            Console.WriteLine("\nAddress: " + this.touristinfo.Address1);
            Console.WriteLine("\nCountryName: " + this.touristinfo.CountryName1);
            Console.WriteLine("\nPassportIssuedBy: " + this.touristinfo.PassportIssuedBy1);
            Console.WriteLine("\nPassportNumISOCode: " + this.touristinfo.PassportNumISOCode1);
            Console.WriteLine("\nFinalDestinationCountryCode: " + this.touristinfo.FinalDestinationCountryCode1);
            Console.WriteLine("\nPassportIssuedBy: " + this.touristinfo.Zip1);
            Console.WriteLine("\nShopInvoiceNumber: " + this.ShopInvoiceNumber1);
            Console.WriteLine("\nSaveCheque: " + this.SaveCheque1);
            Console.WriteLine("\nFolderCheque: " + this.FolderCheque1);
        }

    }

}
