using UnityEngine;

/// <summary>
/// On a region's "Panel": pans the camera inside the region, whose bounds are the panel's collider, from
/// the drags made on the panel or passed on by its spot buttons.
/// </summary>
public class RegionPanelInputManager : MonoBehaviour
{
	/// <summary>
	/// The map follows the finger, so the camera moves the other way; each axis stops at the region's edge.
	/// </summary>
	public void DelegateDrag(Vector2 delta)
	{
		Vector2 move = -delta * (2f * Camera.main.orthographicSize / Screen.height);
		UICameraAnimator.Instance.TranslateMainCamera(move, GetComponent<BoxCollider>().bounds);
	}

	void OnDrag(Vector2 delta)
	{
		DelegateDrag(delta);
	}
}
