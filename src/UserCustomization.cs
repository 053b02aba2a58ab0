using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// The quiver items the rider wears, one per slot. A product is set with its shop type and
/// prefab id (ShopProduct.Type and PrefabId, the prefab id being the subtype); its product id is
/// also the name of its texture. Slots: "bodyboard" and "bodyboard_fins" (the prefab id is then
/// the board or fins model), and for "wetsuit" products "tshirt", "boardshort", and "body" for
/// every suit and top (fullsuit*, springsuit*, top*), which sets the body texture.
/// </summary>
public class UserCustomization : IXmlSerializable
{
	protected const string SLOT_BODY		= "body";
	protected const string SLOT_TSHIRT		= "tshirt";
	protected const string SLOT_BOARDSHORT	= "boardshort";
	protected const string SLOT_BOARD		= "bodyboard";
	protected const string SLOT_FINS		= "bodyboard_fins";
	
	/// <summary>
	/// Prefab id and product id of the product worn in each slot; an empty slot has no key.
	/// </summary>
	protected Dictionary<string, string> __prefabIds = new Dictionary<string, string>();
	protected Dictionary<string, string> __productIds = new Dictionary<string, string>();
	
	public UserCustomization()
	{
	}
	
	protected string GetSlot(string _productType, string _prefabId)
	{
		if (_productType == "wetsuit")
		{
			if (_prefabId == "tshirt" || _prefabId == "boardshort")
				return _prefabId;
			return SLOT_BODY;
		}
		return _productType;
	}
	
	/// <summary>
	/// Wears the product in its slot, in place of the one there. A suit or top and a boardshort
	/// are never worn together: YRRiderOutfitHandler.Equip draws the boardshort over the default
	/// body, so the one put on takes the other off.
	/// </summary>
	public void SetProductIDForProductType(string _productType, string _prefabId, string _productId)
	{
		string slot = GetSlot(_productType, _prefabId);
		__prefabIds[slot] = _prefabId;
		__productIds[slot] = _productId;
		
		if (slot == SLOT_BODY)
			TakeOffSlot(SLOT_BOARDSHORT);
		else if (slot == SLOT_BOARDSHORT)
			TakeOffSlot(SLOT_BODY);
	}
	
	public void TakeOffProduct(string _productType, string _prefabId)
	{
		TakeOffSlot(GetSlot(_productType, _prefabId));
	}
	
	protected void TakeOffSlot(string _slot)
	{
		__prefabIds.Remove(_slot);
		__productIds.Remove(_slot);
	}
	
	public bool IsProductEquipped(string _productId)
	{
		return __productIds.ContainsValue(_productId);
	}
	
	/// <summary>
	/// The slot's product id or prefab id, empty when nothing is worn there (the outfit handler
	/// then clears the texture).
	/// </summary>
	protected string GetProductID(string _slot)
	{
		string productId;
		if (__productIds.TryGetValue(_slot, out productId))
			return productId;
		return string.Empty;
	}
	
	protected string GetPrefabID(string _slot)
	{
		string prefabId;
		if (__prefabIds.TryGetValue(_slot, out prefabId))
			return prefabId;
		return string.Empty;
	}
	
	public string GetBodyTex()
	{
		return GetProductID(SLOT_BODY);
	}
	
	public string GetBoardType()
	{
		return GetPrefabID(SLOT_BOARD);
	}
	
	public string GetBoardTex()
	{
		return GetProductID(SLOT_BOARD);
	}
	
	public string GetFinsType()
	{
		return GetPrefabID(SLOT_FINS);
	}
	
	public string GetFinsTex()
	{
		return GetProductID(SLOT_FINS);
	}
	
	public bool IsTShirtEquipped()
	{
		return __productIds.ContainsKey(SLOT_TSHIRT);
	}
	
	public string GetTShirtTex()
	{
		return GetProductID(SLOT_TSHIRT);
	}
	
	public bool IsBoardshortEquipped()
	{
		return __productIds.ContainsKey(SLOT_BOARDSHORT);
	}
	
	public string GetBoardshortTex()
	{
		return GetProductID(SLOT_BOARDSHORT);
	}
	
	#region IXmlSerializable implementation
	public System.Xml.Schema.XmlSchema GetSchema()
	{
		return null;
	}
	
	/// <summary>
	/// One empty "Product" child a worn slot: slot, prefab_id and product_id attributes.
	/// </summary>
	public void ReadXml(XmlReader _reader)
	{
		__prefabIds.Clear();
		__productIds.Clear();
		
		_reader.MoveToContent();
		bool isEmpty = _reader.IsEmptyElement;
		_reader.ReadStartElement();
		if (isEmpty)
			return;
		
		while (_reader.IsStartElement("Product"))
		{
			string slot = _reader.GetAttribute("slot");
			__prefabIds[slot] = _reader.GetAttribute("prefab_id");
			__productIds[slot] = _reader.GetAttribute("product_id");
			_reader.Skip();
		}
		_reader.ReadEndElement();
	}
	
	public void WriteXml(XmlWriter _writer)
	{
		foreach (KeyValuePair<string, string> product in __productIds)
		{
			_writer.WriteStartElement("Product");
			_writer.WriteAttributeString("slot", product.Key);
			_writer.WriteAttributeString("prefab_id", __prefabIds[product.Key]);
			_writer.WriteAttributeString("product_id", product.Value);
			_writer.WriteEndElement();
		}
	}
	#endregion
}
