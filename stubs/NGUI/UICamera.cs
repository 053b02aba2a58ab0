// Stand-in for NGUI 2.x's UICamera: the event camera; keeps NGUI's static input state (the object
// under the touch or mouse, and the touch being handled), which the host and callers set.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	public static int currentTouchID = -1;
}
