/*
 * Lets a generic Dictionary pass through XmlSerializer, which does not handle dictionaries itself,
 * by writing each entry as item, key and value elements. ReadXml expects exactly the nesting that
 * WriteXml produces, so the two must change together.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// A Dictionary that XmlSerializer can write and read: each entry is an item element holding its
/// key and value, each written by the serializer of its own type.
/// </summary>
[XmlRoot("dictionary")]
public class DictionarySerializable<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
    private const string cItem = "item";
    private const string cKey = "key";
    private const string cValue = "value";

    /// <summary>
    /// Built once per closed generic type and shared by all instances.
    /// </summary>
    private static readonly XmlSerializer sKeySerializer = new XmlSerializer(typeof(TKey));
    private static readonly XmlSerializer sValueSerializer = new XmlSerializer(typeof(TValue));
    /// <summary>
    /// An empty namespace set keeps the serializer from adding xsi and xsd declarations to every
    /// key and value element.
    /// </summary>
    private static readonly XmlSerializerNamespaces sNoNamespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        // Read before Read moves past the start tag: an empty dictionary element has no end tag,
        // so going on to ReadEndElement would fail.
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();
        if (isEmpty)
        {
            return;
        }

        reader.MoveToContent();
        while (reader.NodeType == XmlNodeType.Element)
        {
            reader.ReadStartElement(cItem);
            reader.ReadStartElement(cKey);
            TKey key = (TKey)sKeySerializer.Deserialize(reader);
            reader.ReadEndElement();
            reader.ReadStartElement(cValue);
            TValue value = (TValue)sValueSerializer.Deserialize(reader);
            reader.ReadEndElement();
            reader.ReadEndElement();
            // The indexer, not Add, so a repeated key in the XML keeps its last value instead of
            // throwing.
            this[key] = value;
            reader.MoveToContent();
        }
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        foreach (KeyValuePair<TKey, TValue> entry in this)
        {
            writer.WriteStartElement(cItem);
            writer.WriteStartElement(cKey);
            sKeySerializer.Serialize(writer, entry.Key, sNoNamespaces);
            writer.WriteEndElement();
            writer.WriteStartElement(cValue);
            sValueSerializer.Serialize(writer, entry.Value, sNoNamespaces);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
