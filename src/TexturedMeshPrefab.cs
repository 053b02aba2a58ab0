using UnityEngine;

/// <summary>
/// The plainest MeshPrefab: its texture goes on every renderer under it. QuiverAssetManager puts it on the
/// blank stand-in for a product's model when no prefab was made for it.
/// </summary>
public class TexturedMeshPrefab : MeshPrefab
{
	public override void SetTexture(Texture texture)
	{
		m_MeshTexture = texture;
		foreach (Renderer meshRenderer in GetComponentsInChildren<Renderer>())
		{
			meshRenderer.material.mainTexture = texture;
		}
	}
}
