/*
 * XML serialization helpers built on XmlSerializer: objects to strings, UTF-8 text, files,
 * DataSets and XmlDocuments, and back. Most methods build a new serializer on every call; only the
 * known-types Deserialize overload reuses cached instances. Failures are mostly rethrown as
 * ApplicationException or Exception, with the original as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.SocketClient.Utils
{
    public class SerializerHelper
    {
        /// <summary>
        /// A null object gives an empty string. Because a StringWriter is used, the XML declaration
        /// states utf-16.
        /// </summary>
        public static string Serialize(object obj)
        {
            try
            {
                StringWriter stringwriter = new StringWriter();

                if ((!object.Equals(obj, null)))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                    xmlSerializer.Serialize(stringwriter, obj);
                }

                return stringwriter.ToString();
            }
            catch (Exception ex)
            {
                throw new ApplicationException("SerializerHelper.Serialize", ex);
            }
        }

        /// <summary>
        /// Unlike Serialize, the declaration says utf-8, and the bytes are decoded back to a
        /// string. new UTF8Encoding() writes no byte-order mark, so the string does not begin with
        /// one. A null object fails and is wrapped.
        /// </summary>
        public static string SerializeWithEncodingUTF8(object obj)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                var ms = new MemoryStream();
                var encoding = new UTF8Encoding();
                var xtw = new XmlTextWriter(ms, encoding);
                xmlSerializer.Serialize(xtw, obj);

                Byte[] byteArray = ms.ToArray();
                var messageBody = encoding.GetString(byteArray);

                return messageBody;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("SerializerHelper.SerializeWithEncodingUTF8", ex);
            }
        }

        public static void SerializeToFile(string fileName, object obj)
        {
            if ((!object.Equals(obj, null)))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType()); 
                FileInfo fileInfo = new FileInfo(fileName);
                try
                {
                    // FileMode.Create replaces any existing file of that name.
                    Stream objStream = File.Open(fileInfo.FullName, FileMode.Create);

                    xmlSerializer.Serialize(objStream, obj);
                    objStream.Close();
                }
                catch (Exception ex)
                {
                    throw new Exception("Unknown error writing XML-File.", ex);
                }
            }
            else
            {
                throw new Exception("Cannot Serialize: Passed Object is Null!");
            }
        }

        /// <summary>
        /// A null object gives an empty DataSet. Otherwise ReadXml infers tables and columns from
        /// the serialized XML.
        /// </summary>
        public static DataSet SerializeToDataSet(object obj)
        {
            StringWriter stringWriter = new StringWriter();
            DataSet ds = new DataSet();
            if ((!object.Equals(obj, null)))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                xmlSerializer.Serialize(stringWriter, obj);
                ds.ReadXml(new StringReader(stringWriter.ToString()));
            }
            return ds;
        }

        /// <summary>
        /// Builds a fresh serializer for the type on every call. Malformed or mismatched XML is
        /// wrapped in ApplicationException.
        /// </summary>
        public static object Deserialize(string strXml, Type objType)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(objType);
                return xmlSerializer.Deserialize(new StringReader(strXml));
            }
            catch (Exception ex)
            {
                throw new ApplicationException("SerializerHelper.Deserialize: ", ex);
            }
        }

        /// <summary>
        /// Keyed by the type plus its known types. The framework caches generated serializers only
        /// for the single-type constructor, so the (Type, Type[]) constructor would otherwise
        /// generate a new one on every call.
        /// </summary>
        private static readonly Dictionary<string, XmlSerializer> serializerCache = new Dictionary<string, XmlSerializer>();

        private static XmlSerializer GetSerializer(Type objType, Type[] knownTypes)
        {
            // The key joins assembly-qualified names with '|', for example "A|B" for type A with
            // known type B. Order matters, and a null known type adds an empty segment.
            StringBuilder key = new StringBuilder(objType.AssemblyQualifiedName);
            if (knownTypes != null)
                foreach (Type t in knownTypes)
                    key.Append('|').Append(t == null ? "" : t.AssemblyQualifiedName);
            // The lock makes lookup and insertion atomic, so concurrent callers create at most one
            // serializer per key.
            lock (serializerCache)
            {
                XmlSerializer s;
                if (!serializerCache.TryGetValue(key.ToString(), out s))
                {
                    s = new XmlSerializer(objType, knownTypes);
                    serializerCache[key.ToString()] = s;
                }
                return s;
            }
        }

        public static object Deserialize(string strXml, Type objType, Type[] knownTypes)
        {
            try
            {
                XmlSerializer xmlSerializer = GetSerializer(objType, knownTypes);
                return xmlSerializer.Deserialize(new StringReader(strXml));
            }
            catch (Exception ex)
            {
                throw new ApplicationException("SerializerHelper.Deserialize: ", ex);
            }
        }

        public static object DeserializeFromFile(string fileName, Type objType)
        {
            object o;
            XmlSerializer xmlSerializer = new XmlSerializer(objType);
            FileInfo fileInfo = new FileInfo(fileName);
            try
            {
                // FileShare.ReadWrite allows the file to be read while another process has it open
                // for writing.
                Stream objStream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                o = xmlSerializer.Deserialize(objStream);
                objStream.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("SerializerHelper.DeserializeFromFile", ex);
            }
            return o;
        }

        public static XmlDocument ConvertToDoc(object obj)
        {
            StringWriter stringwriter = new StringWriter();

            // A null object leaves the writer empty, and the string overload then fails on
            // LoadXml.
            if ((!object.Equals(obj, null)))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                xmlSerializer.Serialize(stringwriter, obj);
            }
            return ConvertToDoc(stringwriter.ToString());
        }

        public static XmlDocument ConvertToDoc(string strXml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // External DTDs and entities are not resolved while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(strXml);

            return xmlDoc;
        }
    }
}
