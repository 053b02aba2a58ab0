using UnityEngine;

public class UIRotateLoadingIcon : MonoBehaviour 
{
    public float m_RotationSpeed = 10.0f;

	// Update is called once per frame
	void Update ()
    {
        // Rotates a fixed amount each frame, so the speed follows frame rate; the minus sign spins
        // it clockwise.
        transform.Rotate(0.0f, 0.0f, -m_RotationSpeed);
	}
}
