// Stand-in for NGUI 2.x's TweenRotation: turns the local rotation from the Euler angles `from` to
// `to` (see UITweener).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.zero;

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}
}
