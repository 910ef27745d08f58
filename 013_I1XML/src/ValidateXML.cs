/*
 * Checks an XML string against the I1.xsd schema file in the same folder as the assembly
 * containing DataClassIssue. The public Validate builds a schema set from that file, and the
 * private overload reads the whole string through a validating reader. Validation errors surface
 * as an XmlException thrown from the callback; returning normally means the input passed.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace I1XML
{
    public class ValidateXML
    {
        public static void Validate(string XML)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();

            string LibPath = System.Reflection.Assembly.GetAssembly(typeof(DataClassIssue)).Location;

            string CurrentP = Path.GetDirectoryName(LibPath);

            schemaSet.Add(null, string.Format("{0}\\I1.xsd", CurrentP));

            Validate(XML, schemaSet);

        }

        private static void Validate(string XMLstring, XmlSchemaSet schemaSet)
        {
            XmlSchema inst = null;

            // Leaves inst as the last schema the set yields; only that one is given to the reader.
            foreach (XmlSchema schema in schemaSet.Schemas())
            {
                inst = schema;
            }

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.Schemas.Add(inst);
            readerSettings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
            readerSettings.ValidationType = ValidationType.Schema;
            readerSettings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ProcessInlineSchema;
            readerSettings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ProcessSchemaLocation;
            readerSettings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;

            XmlReader reader = XmlReader.Create(new StringReader(XMLstring), readerSettings);

            while (reader.Read()) ;
            reader.Close();

        }

        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // Warnings are only written to the console and do not stop the read.
            if (args.Severity == XmlSeverityType.Warning)
            {
                Console.WriteLine("\tWarning: Matching schema not found.  No validation occurred." + args.Message);
            }
            else
            {
                throw new XmlException(args.Message);
            }
        }

    }
}
