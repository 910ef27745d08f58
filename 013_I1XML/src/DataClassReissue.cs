/*
 * Handles a cheque-reissue request given as XML and returns an XML ReissueResponse. REISSUE lets
 * GN_xml parse the request into a new DataClassReissue and passes it to Riemissione. Riemissione
 * checks the configuration, calls ReissueCheque with the document ID, the gross amount and the
 * save settings, and writes the returned code, message, document ID, amount and action. Exceptions
 * are turned into a response with ResponseCode -1, GrossAmount 0 and Action Reissue. The working
 * directory captured at construction is restored on both exits.
 */
using System;
using System.Text;
using System.Xml;
using TalviTia.GripsNow;
using TalviTia.GripsNow.Interfaces;
using System.Globalization;

namespace I1XML
{
    public class DataClassReissue
    {
        private String OriginalSystemEnvironment1;
        private decimal grossAmount;
        private string docID;
        private bool saveCheque;
        private string folderCheque;
        private string cfgFolder;
        /// <summary>
        /// Captures Environment.CurrentDirectory at creation; REISSUE writes it back before
        /// returning.
        /// </summary>
        public DataClassReissue()
        {
            this.OriginalSystemEnvironment = System.Environment.CurrentDirectory;
        }
        String OriginalSystemEnvironment
        {
            get { return OriginalSystemEnvironment1; }
            set { OriginalSystemEnvironment1 = value; }
        }

        public decimal GrossAmount
        {
            get { return grossAmount; }
            set { grossAmount = value; }
        }
        public string DocID
        {
            get { return docID; }
            set { docID = value; }
        }
        public bool SaveCheque
        {
            get { return saveCheque; }
            set { saveCheque = value; }
        }
        public string FolderCheque
        {
            get { return folderCheque; }
            set { folderCheque = value; }
        }
        public string ConfigFolder
        {
            get { return cfgFolder; }
            set { cfgFolder = value; }
        }
        /// <summary>
        /// Parses, then reissues; if either step throws, the catch builds the error reply instead,
        /// so the caller receives XML in both outcomes. No separate validation runs before parsing
        /// here.
        /// </summary>
        public static string REISSUE(string pStrXML)
        {
            var dataClassReissue = new DataClassReissue();
            String sReturn = "";

            try
            {
                var newGet_IN_Data = new GN_xml();
                newGet_IN_Data.In_xml = pStrXML;

                newGet_IN_Data.Parser(dataClassReissue);

                sReturn = Riemissione(dataClassReissue);
            }
            catch (Exception excp)
            {
                using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
                {
                    using (XmlWriter xmlw = XmlWriter.Create(sw))
                    {
                        xmlw.WriteStartDocument();
                        xmlw.WriteStartElement("Message");
                        xmlw.WriteStartElement("ReissueResponse");
                        xmlw.WriteElementString("ResponseCode", "-1");
                        // An inner exception's message takes precedence over the outer one.
                        if (excp.InnerException != null)
                        {
                            xmlw.WriteElementString("ResponseMessage", excp.InnerException.Message);
                        }
                        else
                        {
                            xmlw.WriteElementString("ResponseMessage", excp.Message);
                        }
                        xmlw.WriteElementString("DocID", "");
                        xmlw.WriteElementString("GrossAmount", "0");
                        xmlw.WriteElementString("Action", "Reissue");
                        xmlw.WriteEndElement();
                        xmlw.WriteEndDocument();

                    }
                    // Needed here because this return leaves before the restore that follows the
                    // try/catch.
                    System.Environment.CurrentDirectory = dataClassReissue.OriginalSystemEnvironment;
                    return sw.ToString();
                }
            }
            System.Environment.CurrentDirectory = dataClassReissue.OriginalSystemEnvironment;
            return sReturn;
        }

        public static string Riemissione(DataClassReissue dc)
        {
            I1UserInterface.SimpleInterface ComplexCase;
            // Only the empty string selects the parameterless SimpleInterface; every other value
            // is passed as the folder.
            if (dc.ConfigFolder == ""){
                ComplexCase = new I1UserInterface.SimpleInterface();
            }
            else
            {
                ComplexCase = new I1UserInterface.SimpleInterface(dc.ConfigFolder);
            }

            // An invalid configuration throws before ReissueCheque is reached, and REISSUE turns
            // that into the -1 reply.
            if(!ComplexCase.ValidConfig)
            {
                throw new Exception("Not valid configuration");
            }
            I1UserInterface.SimpleInterface.ResponseVoidReissue vr;
            vr = new I1UserInterface.SimpleInterface.ResponseVoidReissue();
            // The instance created on the previous line is replaced by ReissueCheque's result,
            // which supplies every field of the response.
            vr = ComplexCase.ReissueCheque(dc.DocID, dc.GrossAmount, dc.SaveCheque, dc.FolderCheque );
            I1UserInterface.SICInfo co = new I1UserInterface.SICInfo();
            // GrossAmount is written with the CultureInfo from GetUICulture, so the decimal
            // separator follows that culture rather than the thread's.
            System.Globalization.CultureInfo nfi = co.GetUICulture();
            using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
            {
                using (XmlWriter xmlw = XmlWriter.Create(sw))
                {
                    xmlw.WriteStartDocument();
                    xmlw.WriteStartElement("Message");
                    xmlw.WriteStartElement("ReissueResponse");
                    xmlw.WriteElementString("ResponseCode", vr.code.ToString());
                    xmlw.WriteElementString("ResponseMessage", vr.ErrorDescription);
                    xmlw.WriteElementString("DocID", vr.DocID);
                    xmlw.WriteElementString("GrossAmount",Convert.ToString(vr.grossAmount,nfi));
                    xmlw.WriteElementString("Action", vr.Action);
                    xmlw.WriteEndElement();
                    xmlw.WriteEndDocument();
                }
                return sw.ToString();
            }
        }

    }
}
