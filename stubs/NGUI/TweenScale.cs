// Stand-in for NGUI 2.x's TweenScale: moves the local scale from `from` to `to` (see UITweener).
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}
