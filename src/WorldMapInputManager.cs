using UnityEngine;

/// <summary>
/// Pans and zooms the world map camera through UICameraAnimator, from the scrolls, drags and double clicks
/// made on the map or passed on by its pins and overlays. The camera keeps gliding after a drag (inertia)
/// until it slows down or StopInertia is called.
/// </summary>
public class WorldMapInputManager : MonoBehaviour
{
	public static WorldMapInputManager Instance;

	// Share of the glide kept from one frame to the next.
	public float m_InertiaDamping = 0.9f;

	protected Vector2 m_Inertia = Vector2.zero;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (m_Inertia.sqrMagnitude < 0.01f)
		{
			m_Inertia = Vector2.zero;
			return;
		}
		UICameraAnimator.Instance.TranslateMainCamera(m_Inertia);
		m_Inertia *= m_InertiaDamping;
	}

	// Zoom, unless the UI has locked it.
	public void DelegateScroll(float delta)
	{
		if (!UIController.Instance.ZoomLock)
		{
			UICameraAnimator.Instance.ResizeCameraScrollWheel(delta);
		}
	}

	/// <summary>
	/// The map follows the finger, so the camera moves the other way, by the drag in screen pixels turned
	/// into world units at the current zoom.
	/// </summary>
	public void DelegateDrag(Vector2 delta)
	{
		Vector2 move = -delta * (2f * Camera.main.orthographicSize / Screen.height);
		UICameraAnimator.Instance.TranslateMainCamera(move);
		m_Inertia = move;
	}

	public void DelegateDoubleClick()
	{
		UICameraAnimator.Instance.DoubleTapResize();
	}

	public void StopInertia()
	{
		m_Inertia = Vector2.zero;
	}

	// NGUI events on the map itself
	void OnScroll(float delta)
	{
		DelegateScroll(delta);
	}

	void OnDrag(Vector2 delta)
	{
		DelegateDrag(delta);
	}

	void OnDoubleClick()
	{
		DelegateDoubleClick();
	}
}
