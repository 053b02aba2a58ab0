// Stand-in for NGUI 2.x's UITweener: the base of the tweens. While enabled it moves its factor
// toward 1 (forward) or 0 (reverse) by Time.deltaTime / duration each frame, applies it through
// Sample, and disables itself when the factor gets there.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor = 0f;
	bool mForward = true;

	protected void Update()
	{
		if (duration > 0f) mFactor += (mForward ? Time.deltaTime : -Time.deltaTime) / duration;
		else mFactor = mForward ? 1f : 0f;
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor);
		if (mForward ? mFactor >= 1f : mFactor <= 0f) enabled = false;
	}

	/// <summary>
	/// Plays forward (from toward to) or in reverse, from where the tween is.
	/// </summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	/// <summary>
	/// Puts the factor back at the start of the current direction.
	/// </summary>
	public void Reset()
	{
		mFactor = mForward ? 0f : 1f;
	}

	protected abstract void Sample(float factor);
}
