/*
 * Lets XmlSerializer handle a dictionary by writing each pair as an item element with key and
 * value children, then reading that layout back. WriteXml writes only the items, because
 * XmlSerializer opens and closes the dictionary element itself, while ReadXml must consume that
 * element, start tag and end tag.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GARTARO.C1.Framework.Collections
{
    /// <summary>
    /// A dictionary that XmlSerializer can write and read back, as item elements holding a key and
    /// a value.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so these are built once per
        /// TKey and TValue pair and shared by all instances.
        /// </summary>
        private static readonly XmlSerializer s_keySerializer = new XmlSerializer(typeof(TKey));
        private static readonly XmlSerializer s_valueSerializer = new XmlSerializer(typeof(TValue));

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader argReader)
        {
            // Must be read before ReadStartElement moves past the element; an empty dictionary
            // element has no end tag, so nothing more is read.
            bool isEmpty = argReader.IsEmptyElement;
            argReader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }

            // Skips whitespace so that the loop sees either the next item element or the end tag.
            argReader.MoveToContent();
            while (argReader.NodeType == XmlNodeType.Element)
            {
                argReader.ReadStartElement("item");
                argReader.ReadStartElement("key");
                TKey key = (TKey)s_keySerializer.Deserialize(argReader);
                argReader.ReadEndElement();
                argReader.ReadStartElement("value");
                TValue value = (TValue)s_valueSerializer.Deserialize(argReader);
                argReader.ReadEndElement();
                argReader.ReadEndElement();
                // Add throws on a duplicate key, so XML that repeats a key fails to load.
                Add(key, value);
                argReader.MoveToContent();
            }
            argReader.ReadEndElement();
        }

        public void WriteXml(XmlWriter argWriter)
        {
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                argWriter.WriteStartElement("item");
                argWriter.WriteStartElement("key");
                s_keySerializer.Serialize(argWriter, pair.Key);
                argWriter.WriteEndElement();
                argWriter.WriteStartElement("value");
                s_valueSerializer.Serialize(argWriter, pair.Value);
                argWriter.WriteEndElement();
                argWriter.WriteEndElement();
            }
        }
    }
}
