/*
 * Base class for step animations: Start runs FirstAnimationStep once, then calls NextAnimationStep
 * right away and every m_AnimationInterval seconds after that, and subclasses override both steps.
 */
using UnityEngine;

public class HUDAnimation : MonoBehaviour {

	public float m_AnimationInterval = 0.3f;
	
	void Start () 
	{
		FirstAnimationStep();
		InvokeRepeating("NextAnimationStep", 0.0f, m_AnimationInterval);	
	}
	
	void Update () 
	{
	
	}

	protected virtual void FirstAnimationStep()
	{
		Debug.LogWarning("First Step Animation. This should be overriden.");
	}

	protected virtual void NextAnimationStep()
	{
		Debug.LogWarning("Next Step Animation. This should be overriden.");		
	}

}
