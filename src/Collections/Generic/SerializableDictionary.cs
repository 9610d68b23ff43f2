/*
 * Extends Dictionary with IXmlSerializable so XmlSerializer can read and write it as a sequence of
 * item elements, each holding a key element and a value element. Each key and value is serialized
 * inside those wrappers by an XmlSerializer for its own type, and ReadXml expects exactly the
 * layout that WriteXml produces.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ixriren.Framework.Collections.Generic
{
    [Serializable]
    [XmlRoot("Dictionary")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors",
        Justification = "un constructeur n'est pas nécessaire tant que MS n'a pas implementé un XmlFormatter (voir SerializableDictionaryTest)")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region Constructeur

        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }

        #endregion

        #region Interface IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            var wasEmpty = reader.IsEmptyElement;

            // Steps past the wrapper's start tag; an empty element has no end tag, so returning
            // here leaves the reader after it and the dictionary unchanged.
            reader.Read();

            if (wasEmpty)
            {
                return;
            }

            // Each pass consumes one item element; the loop stops at the wrapper's end tag, which
            // the final ReadEndElement consumes.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a key that is already present, so duplicate keys in the input make
                // the read fail.
                Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace between items so the loop test sees either the next item or the
                // closing tag.
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            Check.ArgumentNotNull(writer, "writer");

            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // Only the items are written; the wrapper element around them is written by the
            // serializer that calls this method.
            foreach (var key in Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
