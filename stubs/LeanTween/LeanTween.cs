// Stand-in for LeanTween: moves objects over frames. The tweens are run by a hidden object
// "~LeanTween" (kept across levels) whose Update advances each one by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All tweens share one static list; a tween takes its start from the target's position on its
/// first unpaused frame, then each frame applies its eased share of elapsed time and is dropped
/// once finished or once its target is destroyed.
/// </summary>
public class LeanTween : MonoBehaviour
{
	static List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween runner;

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, LTDescr.Kind.Move, to, null, time);
	}

	// A path of cubic Bezier curves: start, handle, handle, end for each curve.
	public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
	{
		return Add(gameObject, LTDescr.Kind.MovePath, Vector3.zero, to, time);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, LTDescr.Kind.MoveLocal, to, null, time);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, LTDescr.Kind.MoveY, new Vector3(0f, to, 0f), null, time);
	}

	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(d => d.target == gameObject);
	}

	public static bool isTweening(GameObject gameObject)
	{
		return tweens.Exists(d => d.target == gameObject);
	}

	public static void pause(GameObject gameObject)
	{
		foreach (LTDescr d in tweens)
			if (d.target == gameObject)
				d.paused = true;
	}

	public static void resume(GameObject gameObject)
	{
		foreach (LTDescr d in tweens)
			if (d.target == gameObject)
				d.paused = false;
	}

	static LTDescr Add(GameObject gameObject, LTDescr.Kind kind, Vector3 to, Vector3[] path, float time)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTween>();
		}
		LTDescr d = new LTDescr();
		d.target = gameObject;
		d.kind = kind;
		d.to = to;
		d.path = path;
		d.time = time;
		tweens.Add(d);
		return d;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		for (int i = 0; i < tweens.Count; i++)
		{
			LTDescr d = tweens[i];
			if (d.target == null)
			{
				tweens.RemoveAt(i--);
				continue;
			}
			if (d.paused)
				continue;
			if (!d.started)
			{
				// The start is where the object is when the tween first runs.
				d.from = d.kind == LTDescr.Kind.MoveLocal ? d.target.transform.localPosition : d.target.transform.position;
				d.started = true;
			}
			d.passed += dt;
			float ratio = d.time > 0f ? Mathf.Clamp01(d.passed / d.time) : 1f;
			d.Apply(Ease(d.tweenType, ratio));
			if (ratio >= 1f)
				tweens.RemoveAt(i--);
		}
	}

	static float Ease(LeanTweenType type, float t)
	{
		switch (type)
		{
			case LeanTweenType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case LeanTweenType.easeInOutCubic:
				return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			default:
				return t;
		}
	}
}
