/*
 * Static helpers that turn objects into XML with XmlSerializer and back, building the serializer
 * from the object's runtime type or from a given Type. Output can go to a string, a file, a
 * DataSet or an XmlDocument. ConvertToDoc(object) serializes to text and then hands it to the
 * string overload. For a null object the string and DataSet forms return empty results, while
 * SerializeToFile throws.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace TalviTia.GripsNow.UserInterface
{
	public class Serializer
	{
		public static string Serialize(object obj) 
		{
			StringWriter strWriter = new StringWriter();
			// A null object skips serialization, so an empty string comes back.
			if (!object.Equals(obj, null)) 
			{
				XmlSerializer mySer = new XmlSerializer(obj.GetType());
				mySer.Serialize(strWriter, obj);
			}
			return strWriter.ToString();
		}

		public static void SerializeToFile(string fileName, object obj) 
		{
			if (!object.Equals(obj, null)) 
			{
				XmlSerializer mySer = new XmlSerializer(obj.GetType());
				FileInfo fileInfo = new FileInfo(fileName);
				try 
				{
					// FileMode.Create truncates any existing file before writing.
					Stream myFileStream = File.Open(fileInfo.FullName, FileMode.Create);
					mySer.Serialize(myFileStream, obj);
					myFileStream.Close();
				}
				catch (Exception exc)
				{
					// Any failure, including opening the file, is rethrown with the original as
					// inner exception.
					throw new Exception("Unknown error writing XML-File.", exc);
				}
			}
			else 
			{
				throw new Exception("Cannot Serialize: Passed Object is Null!");
			}
		}
		public static DataSet SerializeToDataSet(object obj) 
		{
			StringWriter strWriter = new StringWriter();
			DataSet ds = new DataSet();

			if (!object.Equals(obj, null)) 
			{
				XmlSerializer mySer = new XmlSerializer(obj.GetType());
				mySer.Serialize(strWriter, obj);
				// The DataSet infers its tables from the serialized XML text.
				ds.ReadXml(new StringReader(strWriter.ToString()));
			}
			return ds;
		}
		public static object Deserialize(string strXml, Type objType) 
		{
			XmlSerializer mySer = new XmlSerializer(objType);
			return mySer.Deserialize(new StringReader(strXml));
		}
		public static object DeserializeFromFile(string fileName, Type objType) 
		{
			object obj = null;
			XmlSerializer mySer = new XmlSerializer(objType);
			FileInfo fileInfo = new FileInfo(fileName);
			try 
			{
				// FileShare.ReadWrite lets the read succeed while another handle keeps the file
				// open for writing.
				Stream myFileStream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				obj = mySer.Deserialize(myFileStream);
				myFileStream.Close();
			}
			catch (Exception exc) 
			{
				throw new Exception(UILocals.ExInvalidFile, exc);
			}
			return obj;
		}
		public static XmlDocument ConvertToDoc(object obj) 
		{
			StringWriter strWriter = new StringWriter();
			if (!object.Equals(obj, null)) 
			{
				XmlSerializer mySer = new XmlSerializer(obj.GetType());
				mySer.Serialize(strWriter, obj);
			}
			return ConvertToDoc(strWriter.ToString());
		}
		public static XmlDocument ConvertToDoc(string strXml) 
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(strXml);
			return doc;
		}
	}
}
