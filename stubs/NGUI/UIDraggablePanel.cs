// Stand-in for NGUI 2.x's UIDraggablePanel: holds its momentum; DisableSpring stops the
// SpringPanel on the same object. Dragging itself isn't simulated.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 currentMomentum = Vector3.zero;

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}
}
