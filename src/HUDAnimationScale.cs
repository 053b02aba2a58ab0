using UnityEngine;

/// <summary>
/// This has no behaviour, so attaching it changes nothing.
/// </summary>
public class HUDAnimationScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
