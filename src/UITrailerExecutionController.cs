/*
 * Pauses by shrinking Time.timeScale to slowDownFactor instead of zero, and resumes at normal
 * speed 1.
 */
using UnityEngine;

public class UITrailerExecutionController : MonoBehaviour {
	public float slowDownFactor = 0.0000000000001f;
	
	public void OnClickPause () {
		Time.timeScale = slowDownFactor;
	}
	
	public void OnClickPlay () {
		Time.timeScale = 1;
	}
}
