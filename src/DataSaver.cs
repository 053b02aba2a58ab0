/*
 * Keeps its own object alive across scene loads and stores other objects by parenting them under
 * it, so they survive too; ClearSavedData destroys every stored child.
 */
using UnityEngine;

public class DataSaver : Singleton<DataSaver> {

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void ClearSavedData()
	{
		foreach (Transform t in transform)
		{
			// Destroy takes effect at the end of the frame, so destroying children while iterating
			// the transform does not disturb the loop.
			Destroy(t.gameObject);
		}
	}

	public void Save(GameObject go)
	{
		go.transform.parent = this.transform;
	}

	public void Save(Transform go)
	{
		go.parent = this.transform;
	}
}
