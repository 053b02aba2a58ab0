using UnityEngine;

/// <summary>
/// Holds a target reference only; Start, Update and OnClick have no behaviour.
/// </summary>
public class UITrailerButtonItem : MonoBehaviour {
	public GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick () {
    }
}
