// Stand-in for NGUI 2.x's UITable: places its active children in rows of `columns` (0: one row),
// each cell as wide and high as the widest and highest content of its column and row, plus padding
// on each side; sorted by name when sorted is set. The content's size comes from its widgets
// (see NGUITools.CalculateRelativeWidgetBounds). Runs on Start, on Reposition, and on the next
// LateUpdate after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		List<Transform> children = NGUITools.GetChildren(transform, hideInactive, sorted);
		int count = children.Count;
		int perRow = columns > 0 ? columns : Mathf.Max(count, 1);
		int rows = (count + perRow - 1) / perRow;
		Bounds[] bounds = new Bounds[count];
		float[] widths = new float[perRow];
		float[] heights = new float[rows];
		for (int i = 0; i < count; ++i)
		{
			bounds[i] = NGUITools.CalculateRelativeWidgetBounds(children[i]);
			widths[i % perRow] = Mathf.Max(widths[i % perRow], bounds[i].size.x);
			heights[i / perRow] = Mathf.Max(heights[i / perRow], bounds[i].size.y);
		}
		float yOffset = 0f;
		for (int row = 0; row < rows; ++row)
		{
			float xOffset = 0f;
			for (int col = 0; col < perRow && row * perRow + col < count; ++col)
			{
				int i = row * perRow + col;
				Transform t = children[i];
				Vector3 pos = t.localPosition;
				pos.x = xOffset + padding.x - bounds[i].min.x;
				pos.y = -(yOffset + padding.y) - bounds[i].max.y;
				t.localPosition = pos;
				xOffset += widths[col] + padding.x * 2f;
			}
			yOffset += heights[row] + padding.y * 2f;
		}
	}
}
