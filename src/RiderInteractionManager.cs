using UnityEngine;

/// <summary>
/// On the rider shown in the quiver: a sideways drag on the rider, or on a part selector that passes it on,
/// turns the rider about its vertical axis.
/// </summary>
public class RiderInteractionManager : MonoBehaviour
{
	public static RiderInteractionManager Instance;

	// Degrees turned per pixel dragged
	public float m_RotationSpeed = 0.5f;

	void Awake()
	{
		Instance = this;
	}

	public void DelegateDrag(Vector2 delta)
	{
		transform.Rotate(0f, -delta.x * m_RotationSpeed, 0f);
	}

	void OnDrag(Vector2 delta)
	{
		DelegateDrag(delta);
	}
}
