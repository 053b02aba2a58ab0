using UnityEngine;

public class LeaderBoardSelector : MonoBehaviour {

	public Transform m_SelectedFriendScoreTransform;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Follows only the selected score's height and keeps its own x and z.
		if (m_SelectedFriendScoreTransform)
		{
			transform.position = new Vector3(this.transform.position.x, m_SelectedFriendScoreTransform.position.y, this.transform.position.z);
		}
	}
}
