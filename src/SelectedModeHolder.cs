/*
 * Defines a MonoBehaviour component type whose Start and Update run no code.
 */
using UnityEngine;

public class SelectedModeHolder : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
