/*
 * Builds request XML for the I1 interface and sends it through I1COM. CreateRequest turns records
 * parsed from a fixed-width file into an intermediate document, with a MessageTemp root, one
 * element per record named after its record type, and one child element per field.
 * XSLT_Transformation then applies the stylesheet named in the XSLTFile setting and picks the
 * I1COM call from the request element name found in the result. issueChequeXML sends an XML input
 * file through the same transformation. Both paths set Environment.CurrentDirectory to the I1COM
 * assembly folder, and that change stays in effect for the caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Reflection;
using GBI1COM;
using I1UserInterface;


namespace I1Console
{
    class I1_int  
    {
        #region creazione richiesta da file input
        /// <summary>
        /// Each inner list must be non-empty, because its element name is taken from
        /// fl[0].recordtype. Fields named "Skip" are left out, so a Header list of A="x", Skip,
        /// B="y" becomes &lt;Header&gt;&lt;A&gt;x&lt;/A&gt;&lt;B&gt;y&lt;/B&gt;&lt;/Header&gt;.
        /// </summary>
        public string CreateRequest(System.Collections.Generic.List<System.Collections.Generic.List<Program.Field>> records)
        {
            string resp;
            
            using (var stringWriterWithEncoding = new StringWriterWithEncoding(System.Text.Encoding.UTF8))
            {
                using (XmlWriter xmlwr = XmlWriter.Create(stringWriterWithEncoding))
                {
                    xmlwr.WriteStartDocument();
                    xmlwr.WriteStartElement("MessageTemp");
                    foreach (System.Collections.Generic.List<Program.Field> fl in records)
                    {
                        xmlwr.WriteStartElement(fl[0].recordtype);
                        foreach (Program.Field f in fl)
                        {
                            if (f.Name != "Skip")
                                xmlwr.WriteElementString(f.Name, f.Value);
                        }
                        xmlwr.WriteEndElement();
                    }
                    xmlwr.WriteEndElement();
                    xmlwr.WriteEndDocument();
                }
                // With Debug on, the untransformed XML is saved to debug_Pre_XML.xml in the
                // current directory before the stylesheet runs.
                if (I1UserInterface.Properties.Settings.Default.Debug)
                {
                    StreamWriter swforxml = new StreamWriter("./debug_Pre_XML.xml");
                    swforxml.Write(stringWriterWithEncoding.ToString());
                    swforxml.Close();
                }
                
                StringWriterWithEncoding myXW1 = new StringWriterWithEncoding(System.Text.Encoding.UTF8);
                XmlWriter.Create(myXW1);
                // The finished intermediate XML is read back from the string, and the response
                // string returned by the I1COM call becomes the result.
                XmlReader documentDOM = XmlReader.Create(new StringReader(stringWriterWithEncoding.ToString()));  //XML premessa sovrapromozionale - xml da parsare per tramutarlo nella forma corretta prima di invocare I1Method
                resp = XSLT_Transformation(documentDOM);
                
            }

            return resp;
        }

        /// <summary>
        /// Sets the working directory to the I1COM folder first, so a relative XSLTFile path
        /// resolves there.
        /// </summary>
        private string XSLT_Transformation(XmlReader reader)
        {
            Assembly assemblyLocation = Assembly.GetAssembly(typeof(I1COM));
            string loc = System.IO.Path.GetDirectoryName(assemblyLocation.Location);
            Environment.CurrentDirectory = loc;

            StringWriterWithEncoding stringWriter = new StringWriterWithEncoding(System.Text.Encoding.UTF8);
            XmlWriter tw = XmlWriter.Create(stringWriter);

            var xslt = new XslCompiledTransform();
            xslt.Load(I1UserInterface.Properties.Settings.Default.XSLTFile);

            xslt.Transform(reader, tw);
            if (I1UserInterface.Properties.Settings.Default.Debug)
            {
                StreamWriter swforxml = new StreamWriter("./debugI1Method.xml");
                swforxml.Write(stringWriter.ToString());
                swforxml.Close();
            }

            I1COM i1method = new I1COM();
            XmlReader readerIN = XmlReader.Create(new StringReader(stringWriter.ToString()));  //uso i1_int come C to switch between methods

            // Dispatch is a plain substring test in this order, and the first match wins anywhere
            // in the text, including element values. A result that names none of these requests is
            // sent to IssueCheque.
            if (stringWriter.ToString().Contains("ChequeRequest"))
            {
                return i1method.IssueCheque(stringWriter.ToString());
            }
            else if (stringWriter.ToString().Contains("VoidRequest"))
            {
                return i1method.VoidCheque(stringWriter.ToString());
            }
            else if (stringWriter.ToString().Contains("ReissueRequest"))
            {
                return i1method.ReissueCheque(stringWriter.ToString());
            }
            else if (stringWriter.ToString().Contains("ReprintRequest"))
            {
                return i1method.ReprintLastCheque(stringWriter.ToString());
            }
            else if (stringWriter.ToString().Contains("EDRequest"))
            {
                return i1method.EligibilityDetection(stringWriter.ToString());
            }
            else
            {
                return i1method.IssueCheque(stringWriter.ToString());
            }
        }

        #endregion

        #region nuova gestione della creazione richiesta
        /// <summary>
        /// Returns an empty string when the file does not exist. Otherwise whitespace and comments
        /// are dropped while reading, and the XML goes through the same stylesheet and dispatch as
        /// CreateRequest.
        /// </summary>
        public string issueChequeXML(string inputfile)
        {
            if (File.Exists(inputfile))
            {

                XmlReaderSettings xrs = new XmlReaderSettings();
                xrs.IgnoreWhitespace = true;
                xrs.IgnoreComments = true;

                XmlReader reader = XmlReader.Create(inputfile, xrs);
                string resp = XSLT_Transformation(reader);
                reader.Close();
                return resp;

            }
            else
                return "";
        }
        #endregion

        private string buildAnswerFile()
        {
            return "";
        }
    }
}
