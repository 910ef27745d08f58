/*
 * Deserializes an object of type T from XML. It first reads a file named in the application
 * settings and otherwise falls back to an embedded resource of this assembly.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;


namespace CyroNia.common.util.xml
{
	public interface IXmlReader<T>
	{
		T Read();
	}
	internal class XmlReader<T> : IXmlReader<T>
	{
		public T Read()
		{
			try
			{
				// read from c:/... if configured in .config file
				String xmlPath = ConfigurationManager.AppSettings["SharedComponents." + typeof(T).Name];
                // The setting key is "SharedComponents." plus the type name, such as
                // "SharedComponents.Iso3166". A missing or empty value throws only to reach the
                // resource fallback.
                if (String.IsNullOrEmpty(xmlPath))
                {
                    throw new Exception("");
                }
				if (!File.Exists(xmlPath))
				{
					throw new Exception("Customized Country Calling Codes File does not exist.");
				}
				Stream inputStream = File.OpenRead(xmlPath);
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
				T obj = (T) xmlSerializer.Deserialize(inputStream);
				inputStream.Close();
				return obj;
			}
			catch
			{
                // Any failure in the file path, including a missing file or invalid XML, lands
                // here, and its exception message is discarded.
                Assembly asm = this.GetType().Assembly;
                
                // The resource name is built from the type name, e.g.
                // "CyroNia.common.xsd.sharedComponents.Iso3166.xml".
                Stream inputStream = asm.GetManifestResourceStream(String.Format("CyroNia.common.xsd.sharedComponents.{0}.xml", typeof(T).Name));
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                T obj = (T)xmlSerializer.Deserialize(inputStream);
                inputStream.Close();
                return obj;
            }
		}
	}
}
