using UnityEngine;

/// <summary>
/// Finds the art of the quiver shop's products under Resources/Shop: a product's model (a new copy of
/// Prefabs/&lt;PrefabId&gt;, or a blank object when there is none), its textures and its brand's logo.
/// </summary>
public static class QuiverAssetManager
{
	private const string PrefabsPath = "Shop/Prefabs/";
	private const string TexturesPath = "Shop/Textures/";
	private const string BrandsPath = "Shop/Brands/";

	/// <summary>
	/// A new object showing the product, with a MeshPrefab to take its texture.
	/// </summary>
	public static GameObject GetPrefabFromProduct(ShopProduct product)
	{
		GameObject prefab = Resources.Load(PrefabsPath + product.PrefabId, typeof(GameObject)) as GameObject;
		if (prefab != null)
		{
			return (GameObject)Object.Instantiate(prefab);
		}

		GameObject blank = new GameObject(product.PrefabId);
		blank.AddComponent<TexturedMeshPrefab>();
		return blank;
	}

	public static Texture GetTextureFromId(string textureId)
	{
		return Resources.Load(TexturesPath + textureId, typeof(Texture)) as Texture;
	}

	public static Texture GetBrandTexture(string brandId)
	{
		return Resources.Load(BrandsPath + brandId, typeof(Texture)) as Texture;
	}
}
