using UnityEngine;

public class SpecialInputManager : MonoBehaviour {
	
	protected float touchDelta;
	
	// Touch vectors
	protected Vector2 curDist;
	protected Vector2 prevDist;
	
	//
	private BoxCollider m_WorldMapBounds = null;
	private Transform m_MainCamera = null;
	/// <summary>
	/// Scales pinch deltas by screen density relative to 132 dpi, e.g. 264 dpi gives 2.0.
	/// </summary>
	private float m_DPIFactor;
	
	// Use this for initialization
	void Start ()
	{
		m_WorldMapBounds = transform.GetComponent<BoxCollider>();
		// Requires a camera tagged MainCamera when this starts.
		m_MainCamera = Camera.main.transform;

		// dpi [75, 300]
		if (Screen.dpi != 0.0f)
			m_DPIFactor = Screen.dpi/132.0f;
		// dpi [164]
		else
			m_DPIFactor = 2.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			
			
			// Store both touches.
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);
			
			// If both touches are still on screen...
			if (touchZero.phase == TouchPhase.Moved && touchOne.phase == TouchPhase.Moved)
			{
				// If the camera is not at its max zoom in, and not at its max zoom out		
				if(m_MainCamera.position.y > m_WorldMapBounds.bounds.min.y && m_MainCamera.position.y < m_WorldMapBounds.bounds.max.y)
				{
					curDist = touchZero.position - touchOne.position; //current distance between finger touches
					prevDist = ((touchZero.position - touchZero.deltaPosition) - (touchOne.position - touchOne.deltaPosition)); //difference in previous locations using delta positions
					// Positive when fingers spread, e.g. 200 px apart now against 190 px before
					// gives +10.
					touchDelta = curDist.magnitude - prevDist.magnitude;
					
					UICameraAnimator.Instance.ResizeCameraTouch(touchDelta * m_DPIFactor);
					
					Debug.Log("Touch Delta : " + touchDelta.ToString());

				}						
			}	
		}
		
		

	}
}
