// Stand-in for NGUI 2.x's UIPanel: holds its alpha and clip range (centre x, y, size x, y).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Vector4 clipRange { get; set; }
}
