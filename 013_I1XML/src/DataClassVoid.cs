/*
 * Handles a cheque-void request given as XML and returns an XML VoidResponse. VOID lets GN_xml
 * parse the request into a new DataClassVoid and hands it to Annullamento. Annullamento checks the
 * configuration, calls VoidCheque with the document ID and the gross amount, and serialises the
 * result. Any exception becomes a response with ResponseCode -1, an empty DocID, GrossAmount 0 and
 * Action Void. The working directory captured at construction is put back on both exits.
 */
using System;
using System.Text;
using System.Xml;
using TalviTia.GripsNow;
using TalviTia.GripsNow.Interfaces;
using System.Globalization;

namespace I1XML
{
    public class DataClassVoid
    {
        private decimal grossAmount;
        private String OriginalSystemEnvironment1;
        private string docID;
        private string cfgFolder;
        /// <summary>
        /// Records the current directory so VOID can restore it however processing ends.
        /// </summary>
        public DataClassVoid()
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
        public string ConfigFolder
        {
            get { return cfgFolder; }
            set { cfgFolder = value; }
        }
        /// <summary>
        /// Parse and void run in that order inside one try; a failure in either skips the rest and
        /// yields the error reply, so callers get XML rather than an exception.
        /// </summary>
        public static string VOID(string pStrXML)
        {
            var dataClassVoid = new DataClassVoid();
            String sReturn = "";

            try
            {
                var newGet_IN_Data = new GN_xml();
                newGet_IN_Data.In_xml = pStrXML;

                newGet_IN_Data.Parser(dataClassVoid);

                sReturn = Annullamento(dataClassVoid);
            }
            catch (Exception excp)
            {
                using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
                {
                    using (XmlWriter xmlw = XmlWriter.Create(sw))
                    {
                        xmlw.WriteStartDocument();
                        xmlw.WriteStartElement("Message");
                        xmlw.WriteStartElement("VoidResponse");
                        xmlw.WriteElementString("ResponseCode", "-1");
                        // Prefers the inner exception's message, falling back to the outer one.
                        if (excp.InnerException != null)
                        {
                            xmlw.WriteElementString("ResponseMessage", excp.InnerException.Message);
                        }
                        else {
                            xmlw.WriteElementString("ResponseMessage", excp.Message);
                        }
                        xmlw.WriteElementString("DocID", "");
                        xmlw.WriteElementString("GrossAmount", "0");
                        xmlw.WriteElementString("Action", "Void");
                        xmlw.WriteEndElement();
                        xmlw.WriteEndDocument();

                    }
                    // The catch returns directly, so it must restore the directory itself.
                    System.Environment.CurrentDirectory = dataClassVoid.OriginalSystemEnvironment;
                    return sw.ToString();
                }
            }
            System.Environment.CurrentDirectory = dataClassVoid.OriginalSystemEnvironment;
            return sReturn;
        }

        public static string Annullamento(DataClassVoid dc)
        {      
            I1UserInterface.SimpleInterface ComplexCase;
            // A null or empty ConfigFolder uses the parameterless SimpleInterface; otherwise the
            // folder is passed in.
            if ((dc.ConfigFolder == null) || (dc.ConfigFolder == ""))
            {
                ComplexCase = new I1UserInterface.SimpleInterface();
            }
            else
            {
                ComplexCase = new I1UserInterface.SimpleInterface(dc.ConfigFolder);
            }

            // An invalid configuration throws before VoidCheque is called, and VOID turns that
            // into the -1 reply.
            if (!ComplexCase.ValidConfig)
            {
                throw new Exception("Not valid configuration");
            }
            I1UserInterface.SimpleInterface.ResponseVoidReissue vr;
            
            vr = new I1UserInterface.SimpleInterface.ResponseVoidReissue();
            // The result of VoidCheque replaces the empty instance created above and supplies
            // every element of the reply.
            vr = ComplexCase.VoidCheque(dc.DocID,dc.GrossAmount);
            I1UserInterface.SICInfo co = new I1UserInterface.SICInfo();
            // GrossAmount is formatted with the culture returned by GetUICulture; for example, a
            // culture that uses a comma as the decimal separator writes 12.50 as 12,50.
            System.Globalization.CultureInfo nfi = co.GetUICulture();
            using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8)) 
            {
                using (XmlWriter xmlw = XmlWriter.Create(sw))
                {
                    xmlw.WriteStartDocument();
                    xmlw.WriteStartElement("Message");
                    xmlw.WriteStartElement("VoidResponse");
                    xmlw.WriteElementString("ResponseCode", vr.code.ToString());
                    xmlw.WriteElementString("ResponseMessage", vr.ErrorDescription);
                    xmlw.WriteElementString("DocID", vr.DocID);
                    xmlw.WriteElementString("GrossAmount", Convert.ToString(vr.grossAmount,nfi));
                    xmlw.WriteElementString("Action", vr.Action);
                    xmlw.WriteEndElement();
                    xmlw.WriteEndDocument();
                }
                return sw.ToString();
            }          
        }
    }
}
