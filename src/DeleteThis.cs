/*
 * Destroys its own GameObject on Awake unless debug is set.
 */
using UnityEngine;

public class DeleteThis : MonoBehaviour {

	public bool debug;
	void Awake()
	{
		if(!debug)DestroyImmediate(gameObject);
	}
}
