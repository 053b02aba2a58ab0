// Stand-in for NGUI 2.x's UIWidget: the base of the widgets; holds the colour (and so the alpha).
// Nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public Transform cachedTransform { get { return transform; } }

	/// <summary>
	/// The widget's size before its transform's scale; a sprite's pixel size is its scale.
	/// </summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// NGUI rebuilds the widget's geometry on the next frame; there is no geometry here.
	/// </summary>
	public virtual void MarkAsChanged() { }
}
