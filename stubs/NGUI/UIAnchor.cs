// Stand-in for NGUI 2.x's UIAnchor: holds its offsets (relative to the screen, and in pixels).
// Nothing is placed on a screen here.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;
}
