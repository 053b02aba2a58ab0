/*
 * Holds empty Start and Update methods and no state.
 */
using UnityEngine;

public class RunLog {

	void Start () {
	}

	void Update()
	{
	}

}
