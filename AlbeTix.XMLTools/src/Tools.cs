/*
 * Converts between strings, UTF-8 bytes, memory streams and readers, and builds generic XML
 * serialization on these helpers. SerializeToXML writes an object into a MemoryStream, then
 * rewinds it and reads it back as UTF-8 text. DeSerializeFromXML encodes the string into a new
 * stream and reads the object from it. Both rethrow failures as a plain Exception carrying the
 * inner message.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime;
namespace AlbeTix.XMLTools {
	public class Tools {
		#region "UTF-8 encoding related tools"
		public static MemoryStream StringToMemoryStreamUTF8Encoding(string S) {
			return new MemoryStream(StringToByteArrayUTF8Encoding(S));
		}
		public static string MemoryStreamToStringUTF8Encoding(MemoryStream MS, bool CloseMemoryStream) {
			// Passing true closes the reader, which also closes MS, so MS ends up closed even when
			// CloseMemoryStream is false.
			string r = StreamReaderToString(MemoryStreamToStreamReaderUTF8Encoding(MS), true);
			if (CloseMemoryStream) {
				MS.Close();
			};
			return r;
		}
		public static byte[] StringToByteArrayUTF8Encoding(string str) {
			return new UTF8Encoding().GetBytes(str);
		}
		public static StreamReader MemoryStreamToStreamReaderUTF8Encoding(MemoryStream MS) {
			// Rewinds first, because writing leaves the position at the end and ReadToEnd would
			// otherwise return an empty string.
			MS.Seek(0, SeekOrigin.Begin);
			return new StreamReader(MS, System.Text.Encoding.UTF8);
		}
		public static string StreamReaderToString(StreamReader SR,bool CloseStreamReader) {
			string r = SR.ReadToEnd();
			if (CloseStreamReader) {
				SR.Close();
			};
			return r;
		}
		#endregion
		
		#region "Serializers/DeSerializers functions"
		public static string SerializeToXML<T>(T data) {
			try {
				// Registers the nested types of T as extra types, so derived classes declared
				// inside T can be written.
				XmlSerializer ser = new XmlSerializer(typeof(T), typeof(T).GetNestedTypes());
				ser.UnknownAttribute += delegate(object sender, XmlAttributeEventArgs args) {
					XmlAttribute attr = args.Attr;
					Console.WriteLine("Unknown attribute {0}='{1}'", attr.Name, attr.Value);
				};
				MemoryStream MS = new MemoryStream();
				ser.Serialize(MS, data);
				string s = MemoryStreamToStringUTF8Encoding(MS,true);
				return s;
			}
			catch (Exception ex) {
				throw (new Exception("Cannot serialize the data to XML" + "\r" + ex.Message));
			}
		}
		public static T DeSerializeFromXML<T>(string s) {
			// Needs a public parameterless constructor on T; a successful Deserialize replaces
			// this instance.
			T data = (T)Activator.CreateInstance(typeof(T));
			XmlSerializer ser = new XmlSerializer(typeof(T), typeof(T).GetNestedTypes());
			MemoryStream MS = StringToMemoryStreamUTF8Encoding(s);
			try {
				data = (T)ser.Deserialize(MS);
			}
			catch (Exception ex) {
				throw (new Exception("Cannot deserialize the xml-format information" + "\r" + ex.Message));
			}
			finally { MS.Close(); }
			return data;
		}
		#endregion		
	}
}
