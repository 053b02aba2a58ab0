// Stand-in for NGUI 2.x's UIGrid: places its active children in one line, cellWidth apart, on Start,
// on Reposition, and on the next Update after repositionNow is set.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int x = 0;
		foreach (Transform t in NGUITools.GetActiveChildren(transform))
		{
			t.localPosition = new Vector3(cellWidth * x, 0f, t.localPosition.z);
			++x;
		}
	}
}
