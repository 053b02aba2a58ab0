using UnityEngine;

public class SceneChanger : MonoBehaviour {

	public	string		levelName;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Loads the named scene synchronously on N; levelName must be a scene in the build.
		if (Input.GetKeyDown(KeyCode.N))
			Application.LoadLevel (levelName);	
	}
}
