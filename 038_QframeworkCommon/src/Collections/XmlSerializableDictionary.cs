using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Qframework.Common.Collections
{
    /// <summary>
    /// A dictionary that the XmlSerializer can write and read: each entry is an item element holding
    /// a key and a value element, each written with the serializer of its type.
    /// </summary>
    [Serializable]
    [XmlRoot("dictionary")]
    public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSerializableDictionary()
        {
        }

        public XmlSerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }

        protected XmlSerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public XmlSchema GetSchema()
        {
            // The XmlSerializer expects null from GetSchema on an IXmlSerializable.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // This must be checked before Read, which moves past the wrapper element. An empty
            // element has no end element to consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;

            reader.MoveToContent();
            // Stopping on None as well ends the loop at the end of input instead of spinning.
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // The indexer is used, so a repeated key keeps its last value instead of throwing.
                this[key] = value;
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Only item elements are written here; the XmlSerializer writes the wrapper element
            // itself.
            foreach (KeyValuePair<TKey, TValue> entry in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, entry.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, entry.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
