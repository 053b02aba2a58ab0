using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// One change of the user's YR cash, kept in the save file. Types: 1 credit (start, purchase),
/// 2 quiver item, 3 lives pack, 4 boosters, 5 boss wave skip; spendings have a negative amount.
/// </summary>
public class UserTransaction : IXmlSerializable
{
	protected int		__type;
	protected int		__amount;
	protected string	__item = string.Empty;
	
	/// <summary>
	/// Parameterless constructor for XmlSerializer, filled by ReadXml.
	/// </summary>
	public UserTransaction()
	{
	}
	
	public UserTransaction(int _type, int _amount, string _item = "")
	{
		__type = _type;
		__amount = _amount;
		__item = _item;
	}
	
	#region IXmlSerializable implementation
	public System.Xml.Schema.XmlSchema GetSchema()
	{
		return null;
	}
	
	public void ReadXml(XmlReader _reader)
	{
		_reader.MoveToContent();
		__type		= int.Parse(_reader.GetAttribute("type"));
		__amount	= int.Parse(_reader.GetAttribute("amount"));
		__item		= _reader.GetAttribute("item");
		
		// No children: the whole element is skipped.
		_reader.Skip();
	}
	
	public void WriteXml(XmlWriter _writer)
	{
		_writer.WriteAttributeString("type", __type.ToString());
		_writer.WriteAttributeString("amount", __amount.ToString());
		_writer.WriteAttributeString("item", __item);
	}
	#endregion
}
