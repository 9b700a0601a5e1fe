using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Qframework.Common
{
    /// <summary>
    /// XML (XmlSerializer) and binary (BinaryFormatter) forms of objects, as stored and exchanged.
    /// </summary>
    public static class SerializationUtility
    {
        public static string ObjectToXmlString(object value)
        {
            // Null gives null rather than a document, so ObjectToHash hashes empty text for it.
            if (value == null)
            {
                return null;
            }

            // The runtime type is serialized, not the declared one, so XmlToObject must be given
            // that same type.
            var serializer = new XmlSerializer(value.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The XML text as a document; an empty document for no text.
        /// </summary>
        public static XmlDocument ToDocument(string xml)
        {
            var document = new XmlDocument();
            // Null or empty text gives a document with no root instead of an exception.
            if (!string.IsNullOrEmpty(xml))
                document.LoadXml(xml);
            return document;
        }

        public static XmlDocument ObjectToXml(object value)
        {
            var document = new XmlDocument();
            document.LoadXml(ObjectToXmlString(value));
            return document;
        }

        public static object XmlToObject(string xml, Type type)
        {
            // Null or empty text gives null, so XmlToObject<T> gives null for a reference type.
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        public static object XmlToObject(XmlNode xml, Type type)
        {
            // OuterXml keeps the node's own element, which becomes the root to deserialize.
            return XmlToObject(xml.OuterXml, type);
        }

        public static T XmlToObject<T>(string xml)
        {
            return (T)XmlToObject(xml, typeof(T));
        }

        public static byte[] ObjectToBytes(object value)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }

        public static object BytesToObject(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// A deep copy through the binary form; the type must be serializable.
        /// </summary>
        public static T CloneObject<T>(T value)
        {
            // Null returns default(T) without serializing. Every object reachable from value must
            // be serializable, not only the top one.
            return value == null ? default(T) : (T)BytesToObject(ObjectToBytes(value));
        }

        /// <summary>
        /// The base64 SHA-256 hash of the object's XML form.
        /// </summary>
        public static string ObjectToHash(object value)
        {
            using (var sha = SHA256.Create())
            {
                // Equal objects give equal hashes only while their XML is written the same way.
                // Renaming or reordering members changes every hash.
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(ObjectToXmlString(value) ?? string.Empty)));
            }
        }
    }
}
