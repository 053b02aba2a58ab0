// Stand-in for NGUI 2.x's UISprite: holds its sprite name, fill amount and colour.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;

	float mFillAmount = 1f;

	/// <summary>
	/// How much of a filled sprite shows, 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
