using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// A Dictionary that XmlSerializer can write and read back. Each entry is an "item" element
/// holding a "key" and a "value" element, each serialized with XmlSerializer for its type.
/// </summary>
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
	public System.Xml.Schema.XmlSchema GetSchema()
	{
		return null;
	}
	
	/// <summary>
	/// The reader stands on the dictionary's own element; the entries read are added to the ones
	/// already there, a key read twice keeps its last value.
	/// </summary>
	public void ReadXml(XmlReader _reader)
	{
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
		
		_reader.MoveToContent();
		bool isEmpty = _reader.IsEmptyElement;
		_reader.ReadStartElement();
		if (isEmpty)
			return;
		
		while (_reader.IsStartElement("item"))
		{
			_reader.ReadStartElement("item");
			
			_reader.ReadStartElement("key");
			TKey key = (TKey)keySerializer.Deserialize(_reader);
			_reader.ReadEndElement();
			
			_reader.ReadStartElement("value");
			TValue value = (TValue)valueSerializer.Deserialize(_reader);
			_reader.ReadEndElement();
			
			this[key] = value;
			
			_reader.ReadEndElement();
		}
		_reader.ReadEndElement();
	}
	
	public void WriteXml(XmlWriter _writer)
	{
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
		
		foreach (KeyValuePair<TKey, TValue> entry in this)
		{
			_writer.WriteStartElement("item");
			
			_writer.WriteStartElement("key");
			keySerializer.Serialize(_writer, entry.Key);
			_writer.WriteEndElement();
			
			_writer.WriteStartElement("value");
			valueSerializer.Serialize(_writer, entry.Value);
			_writer.WriteEndElement();
			
			_writer.WriteEndElement();
		}
	}
}
