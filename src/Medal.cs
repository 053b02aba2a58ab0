using UnityEngine;

public class Medal : MonoBehaviour {

	public Transform m_FriendScorePositionTransform;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Copies the tracked transform's world position every frame while one is assigned.
		if (m_FriendScorePositionTransform)
		{
			transform.position = m_FriendScorePositionTransform.position;
		}
	}
}
