/*
 * Holds left and right rider meshes and a skinned mesh renderer.
 */
using UnityEngine;

public class YRRiderMeshSwitcher : MonoBehaviour {

	public Mesh leftRider;
	public Mesh rightRider;
	public SkinnedMeshRenderer meshRider;
	
	public void SetLeftMesh() {
	}
	
	public void SetRightMesh() {
	}
}
