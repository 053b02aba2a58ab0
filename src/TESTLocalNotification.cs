using UnityEngine;

public class TESTLocalNotification : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// NGUI sends OnClick when this object's collider is clicked. It schedules a notification five
	/// seconds out.
	/// </summary>
	void OnClick () {

		LocalNotifier.ScheduleLocalNotification("HELLO WORLD", 5);

	}
}
