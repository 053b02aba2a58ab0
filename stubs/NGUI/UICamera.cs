// Stand-in for NGUI 2.x's UICamera: the event camera; keeps NGUI's static input state (the object under the touch
// or mouse, and the touch being handled). Each frame, as NGUI's raycast does, it finds the object under each touch
// (its finger becomes currentTouchID), or with no touch under the mouse: the first BoxCollider of its UI (the
// objects under its root) whose bounds hold the point that its Camera sees there. Without a Camera beside it,
// it leaves that state as the callers set it.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	public static int currentTouchID = -1;

	void Update()
	{
		Camera cam = GetComponent<Camera>();
		if (cam == null) return;
		Touch[] touches = Input.touches;
		foreach (Touch touch in touches)
		{
			currentTouchID = touch.fingerId;
			hoveredObject = Raycast(cam, touch.position);
		}
		if (touches.Length == 0) hoveredObject = Raycast(cam, Input.mousePosition);
	}

	GameObject Raycast(Camera cam, Vector3 screen)
	{
		Vector3 p = cam.ScreenToWorldPoint(screen);
		foreach (BoxCollider box in transform.root.GetComponentsInChildren<BoxCollider>())
		{
			Bounds b = box.bounds;
			if (box.enabled && p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y) return box.gameObject;
		}
		return null;
	}
}
