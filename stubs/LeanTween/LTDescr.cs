// Stand-in for LeanTween's LTDescr: one running tween (its object, start, end, duration and ease).
using UnityEngine;

public class LTDescr
{
	internal enum Kind { Move, MoveLocal, MoveY, MovePath }

	internal GameObject target;
	internal Kind kind;
	internal Vector3 from;
	internal Vector3 to;
	internal Vector3[] path;
	internal float time;
	internal float passed;
	internal bool started;
	internal bool paused;
	internal LeanTweenType tweenType = LeanTweenType.linear;

	public LTDescr setEase(LeanTweenType easeType)
	{
		tweenType = easeType;
		return this;
	}

	// Moves the object to where the tween is at the given eased ratio (0 to 1).
	internal void Apply(float ratio)
	{
		Transform t = target.transform;
		switch (kind)
		{
			case Kind.Move:
				t.position = from + (to - from) * ratio;
				break;
			case Kind.MoveLocal:
				t.localPosition = from + (to - from) * ratio;
				break;
			case Kind.MoveY:
				Vector3 p = t.position;
				p.y = from.y + (to.y - from.y) * ratio;
				t.position = p;
				break;
			case Kind.MovePath:
				t.position = PointOnPath(ratio);
				break;
		}
	}

	// The path is cubic Bezier curves, four points each (start, handle, handle, end); each curve
	// gets a share of the time in proportion to its length.
	Vector3 PointOnPath(float ratio)
	{
		int count = path.Length / 4;
		if (count == 0)
			return path.Length > 0 ? path[path.Length - 1] : target.transform.position;
		float[] lengths = new float[count];
		float total = 0f;
		for (int i = 0; i < count; i++)
		{
			Vector3 prev = path[i * 4];
			for (int s = 1; s <= 16; s++)
			{
				Vector3 next = Bezier(i, s / 16f);
				lengths[i] += (next - prev).magnitude;
				prev = next;
			}
			total += lengths[i];
		}
		float distance = ratio * total;
		for (int i = 0; i < count; i++)
		{
			if (distance <= lengths[i] || i == count - 1)
				return Bezier(i, lengths[i] > 0f ? Mathf.Clamp01(distance / lengths[i]) : 1f);
			distance -= lengths[i];
		}
		return path[count * 4 - 1];
	}

	Vector3 Bezier(int curve, float t)
	{
		Vector3 p0 = path[curve * 4];
		Vector3 p1 = path[curve * 4 + 1];
		Vector3 p2 = path[curve * 4 + 2];
		Vector3 p3 = path[curve * 4 + 3];
		float u = 1f - t;
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}
