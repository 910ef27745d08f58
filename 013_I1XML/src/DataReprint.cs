/*
 * Turns a reprint request string into a UTF-8 XML reprint response. Reprint creates a DataReprint,
 * hands the request and that instance to a GN_xml parser, then calls RP. RP reads the instance's
 * ConfigFolder and Valid to build an I1UserInterface.SimpleInterface and ask it for a reprint. Any
 * exception from parsing or from RP is caught and becomes a response with code -1 instead of
 * escaping. The constructor records the process working directory, and both exit paths of Reprint
 * put it back.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace I1XML
{
    public class DataReprint
	{
        /// <summary>
        /// Working directory captured at construction; Reprint restores it after the attempt, since
        /// Environment.CurrentDirectory is process-wide.
        /// </summary>
        private string OriginalSystemEnvironment
        {
            get { return OriginalSystemEnvironment1; }
            set { OriginalSystemEnvironment1 = value; }
        }
        private string OriginalSystemEnvironment1;

        /// <summary>
        /// False until set, so a request the parser never marks valid gets code -2003 from RP.
        /// </summary>
        private bool valid;
        
        public bool Valid
        {
            get { return valid; }
            set { valid = value; }
        }
        

		
        private string cfgFolder;

        public string ConfigFolder
        {
            get { return cfgFolder; }
            set { cfgFolder = value; }
        }

        public DataReprint()
        {
            OriginalSystemEnvironment = System.Environment.CurrentDirectory;
        }

        public static string Reprint(string a)
        {
            DataReprint dc = new DataReprint();

            string s = "";
            try
            {
                GN_xml p = new GN_xml();
                p.In_xml = a;

                p.Parser(dc);

                s = RP(dc);
            }
            catch (Exception ex)
            {
                // Failure reply: ResponseCode -1 with the inner exception's message when there is
                // one, else the exception's own, so RP's "Not valid configuration" is returned
                // here as text.
                using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
                {
                    using (XmlWriter writer = XmlWriter.Create(sw))
                    {
                        writer.WriteStartDocument();
                        writer.WriteStartElement("Message");

                        writer.WriteStartElement("ReprintResponse");
                        writer.WriteElementString("ResponseCode", "-1");

                        if (ex.InnerException != null)
                        { writer.WriteElementString("ResponseMessage", ex.InnerException.Message); }
                        else
                        { writer.WriteElementString("ResponseMessage", ex.Message); }

                        writer.WriteEndElement();
                        // WriteEndDocument also closes the still-open Message element.
                        writer.WriteEndDocument();
                    }

                    System.Environment.CurrentDirectory = dc.OriginalSystemEnvironment;

                    return sw.ToString();
                }
            }


            System.Environment.CurrentDirectory = dc.OriginalSystemEnvironment;
            return s;
        }

        public static string RP(DataReprint dc)
        {
            I1UserInterface.SimpleInterface ic;
            // An empty ConfigFolder selects the parameterless constructor; any other value, null
            // included, is passed on.
            if (dc.ConfigFolder == "")
            { ic = new I1UserInterface.SimpleInterface(); }
            else
            { ic = new I1UserInterface.SimpleInterface(dc.ConfigFolder); }

            if (!ic.ValidConfig)
            { throw new Exception("Not valid configuration"); }

            I1UserInterface.SimpleInterface.ResponseReprint resp = new I1UserInterface.SimpleInterface.ResponseReprint();


            // Only a valid request reaches the reprint call; otherwise the default response gets
            // code -2003.
            if (dc.Valid)
            {
                resp = ic.Reprint();
            }
            else
            {
                resp.code = -2003;
                resp.ErrorDescription = "No valid request";
            }

            using (StringWriterWithEncoding sw = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
            {
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("Message");

                    writer.WriteStartElement("ReprintResponse");
                    writer.WriteElementString("ResponseCode", resp.code.ToString());
                    writer.WriteElementString("ResponseMessage", resp.ErrorDescription);

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }

                // Read only after the XmlWriter is disposed, so all of its buffered output is in
                // sw.
                return sw.ToString();
            }
        }
    }

    /// <summary>
    /// StringWriter reports UTF-16 by default, which XmlWriter would put into the XML declaration;
    /// overriding Encoding makes the declaration match the encoding given here.
    /// </summary>
    public sealed class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding encoding;

        public StringWriterWithEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }

        public override Encoding Encoding
        {
            get { return encoding; }
        }
    }
}
