// Stand-in for NGUI 2.x's NGUITools: AddChild instantiates a prefab under a parent, and
// AddWidgetCollider fits a BoxCollider around an object's widgets. It also holds the stand-in's
// own layout helpers for UIGrid, UITable and AddWidgetCollider.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// A copy of prefab under parent, at the parent's origin with identity rotation and scale, on
	/// the parent's layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Adds a BoxCollider to go if it has none, and sizes it to the bounds of go's widgets (flat in z).
	/// </summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		Bounds b = CalculateRelativeWidgetBounds(go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	/// <summary>
	/// Stand-in helper: the active children of parent, in order.
	/// </summary>
	internal static List<Transform> GetActiveChildren(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	/// <summary>
	/// Stand-in helper: the bounds, in root's local space, of the active widgets at and under root.
	/// A widget covers its relativeSize around its transform's origin (a centred pivot), scaled,
	/// rotated and moved by its transforms up to root.
	/// </summary>
	internal static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(true))
		{
			if (!w.enabled) continue;
			Vector2 size = w.relativeSize;
			for (int c = 0; c < 4; ++c)
			{
				Vector3 p = new Vector3((c % 2 == 0 ? -0.5f : 0.5f) * size.x, (c < 2 ? -0.5f : 0.5f) * size.y, 0f);
				Transform t = w.transform;
				bool active = true;
				while (t != null && t != root)
				{
					if (!t.gameObject.activeSelf) active = false;
					p = t.localPosition + t.localRotation * Vector3.Scale(t.localScale, p);
					t = t.parent;
				}
				if (!active) break;
				if (!any)
				{
					min = p;
					max = p;
					any = true;
				}
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
