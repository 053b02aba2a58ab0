/*
 * Wobbles the object around its z axis, tilting it to alternating sides by a random angle between
 * m_RotationAngleMin and m_RotationAngleMax.
 */
using UnityEngine;

public class HUDAnimationRotation : HUDAnimation {

	public float m_RotationAngleMin;
	private float m_RotationAngle;
	public float m_RotationAngleMax = 20.0f;
	private float m_Side = 1.0f;
	// Use this for initialization
	void Start () 
	{
		FirstAnimationStep();
		InvokeRepeating("NextAnimationStep", 0.0f, m_AnimationInterval);	
	}

	protected override void FirstAnimationStep()
	{
		m_RotationAngle = m_RotationAngleMax;
		transform.Rotate(0, 0, m_RotationAngleMax * m_Side);
	}
		
	protected override void NextAnimationStep()
	{
		m_Side *= -1.0f;
		// Undoes the previous tilt first: with a max of 20 the object goes to +20, back to 0, then
		// to -a for a fresh random a.
		transform.Rotate(0, 0, m_RotationAngle * m_Side);
		m_RotationAngle = Random.Range(m_RotationAngleMin, m_RotationAngleMax);
		transform.Rotate(0, 0, m_RotationAngle * m_Side);
	}

}
