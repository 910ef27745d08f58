/*
 * Reads crypt settings from cryptConfig.xml, a path relative to the current working directory. It
 * then initialises the crypt engine either against a certificate web service or from local key
 * files.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CyroNia.common.crypt
{
    public class FileUtil
    {
        public static void initCryptEngine()
        {
            CryptConfig config = readConfig("cryptConfig.xml");

            // Only the fields for the chosen mode are used; the other pair is ignored.
            if (config.useCryptWebservice)
                Crypt.init(config.wsdlUrl, "scanning");
            else
                Crypt.initLocalKeys(config.certificateFile, config.keystoreDir);
        }

        private static CryptConfig readConfig(string configFile)
        {
            using (TextReader reader = new StreamReader(configFile))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are skipped instead of raising an error, and with no resolver no external
                // resources are fetched while parsing.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof (CryptConfig));
                    return (CryptConfig) deserializer.Deserialize(xmlReader);
                }
            }
        }
    }
}
