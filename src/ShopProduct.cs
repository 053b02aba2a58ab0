using UnityEngine;
using System;
using System.Reflection;
using Swrve.ResourceManager;

[Serializable]
public class ShopProduct
{
    public string Id;               // I.e. Unique version of the product (2,99€) 
    public string BrandId;          // I.e. a brand identifier
    public string Type;             // I.e. texture or board or fin...
    public string SubType;          // I.e. A specific texture id (Floral1) or a fin id (Dyna)
    public string Name;             // I.e. A group name that designates a set of textures (Rheia) to display it in the UI

    public int Price;               // Price in canonical form (249) to represent 2,49$
    public int Weight;              // Order of the product in the catalog UI

    public string TextureId;        // Determines which texture to use in ShopManager construction process. 
    public string PrefabId;         // Determines which prefab to load from ressources 

    public ShopProduct()
    {
        // Default weight used until the JSON "Order" field or SWRVE supplies one.
        Weight = -99;
    }

    public void InitFromJson(JSONObject _json)
    {
        _json.GetField(ref Id, "Code");
        _json.GetField(ref BrandId, "Brand");
        _json.GetField(ref Type, "Type");
        _json.GetField(ref SubType, "Subtype");
        _json.GetField(ref Name, "Name");
        _json.GetField(ref Price, "Price");
        _json.GetField(ref Weight, "Order");

        // Init texture and prefab id with subtype
        TextureId = Id;
        PrefabId = SubType;
    }
    
    public void UpdateFromSWRVE(SwrveResource _newInfos)
    {
        // A null resource leaves the values loaded from JSON untouched.
        if (_newInfos == null) {
            return;
        }
        
        Debug.LogWarning("[ShopProduct] updating infos from SWRVE: " + Id);

        // Update price and weight in order to display product in shop menus (even with no SWRVE asset bundle belonging)
        Price = _newInfos.GetAttribute<int>("price", Price);
        Weight = _newInfos.GetAttribute<int>("weight", Weight);
    }
}
