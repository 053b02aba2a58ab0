/*
 * On Awake, gives each of the renderer's materials the queue value at the same index, stopping at
 * the shorter of the two arrays.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	[SerializeField]
	protected int[] m_queues = new int[]{3000};
	
	// Use this for initialization
	protected void Awake () {
		Material[] materials = renderer.materials;
		for(int i = 0; i < materials.Length && i < m_queues.Length; i++)
		{
			materials[i].renderQueue = m_queues[i];
		}
	}
}
