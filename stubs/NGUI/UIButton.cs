// Stand-in for NGUI 2.x's UIButton: enabled while its collider is; while enabled, on hover it tints the widget on
// its GameObject with the hover colour, and back to defaultColor after.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);

	Color mDefaultColor = Color.white;
	bool mInitDone;

	/// <summary>
	/// The colour the widget has when nothing hovers it: its colour when first asked.
	/// </summary>
	public Color defaultColor
	{
		get
		{
			if (!mInitDone)
			{
				mInitDone = true;
				UIWidget w = GetComponent<UIWidget>();
				if (w != null) mDefaultColor = w.color;
			}
			return mDefaultColor;
		}
		set { mInitDone = true; mDefaultColor = value; }
	}

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null && col.enabled;
		}
	}

	public void OnHover(bool isOver)
	{
		if (!enabled || !isEnabled) return;
		Color c = defaultColor;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = isOver ? hover : c;
	}
}
