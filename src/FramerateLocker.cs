/*
 * Applies the configured target frame rate at Start and on every enable.
 */
using UnityEngine;

public class FramerateLocker : MonoBehaviour {

	public int m_FramerateTarget = 30;

	void Start()
	{
		Application.targetFrameRate = m_FramerateTarget;
	}

	void OnEnable() 
	{
		Application.targetFrameRate = m_FramerateTarget;
	}
}
