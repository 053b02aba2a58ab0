// Stand-in for NGUI 2.x's UITable: places its active children side by side in one row, each as wide as
// its content, their tops on the table's origin. The content's size comes from its widgets (see
// NGUITools.CalculateRelativeWidgetBounds). Runs on Start and on Reposition.
using UnityEngine;

public class UITable : MonoBehaviour
{
	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		float xOffset = 0f;
		foreach (Transform t in NGUITools.GetActiveChildren(transform))
		{
			Bounds b = NGUITools.CalculateRelativeWidgetBounds(t);
			Vector3 pos = t.localPosition;
			pos.x = xOffset - b.min.x;
			pos.y = -b.max.y;
			t.localPosition = pos;
			xOffset += b.size.x;
		}
	}
}
