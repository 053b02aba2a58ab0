/*
 * Each frame, looks up the wave mesh face under this object, draws it and logs "NULL" when none is
 * found, then draws two red rays and resets rotation.
 */
using UnityEngine;

public class DebugSphere : MonoBehaviour {
	private YRWaveCtrl waveCtrl;
	public YRWaveMeshCtrl waveMeshCtrl;

	private Transform myTransform;
	public Vector3 offset;
	public float scale;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// waveMeshCtrl must be assigned in the Inspector; a null quad means no face was found.
		YRQuadFace3D quad = waveMeshCtrl.WorldToProjectedFace(myTransform.position);
		if(quad != null)
		{
			quad.draw();
			quad.GetPositionOnPlane(myTransform.position);
			
			
		}
		else
		{
			Debug.Log("NULL");
		}


		DrawVerticalRay();
		DrawXRay();
		// Runs every frame, so the object stays axis-aligned whatever rotates it.
		myTransform.rotation = Quaternion.identity;
	}


	private void DrawVerticalRay()
	{
		// Rays are 10 units long and last one frame, so Update redraws them.
		Debug.DrawRay(myTransform.position, Vector3.down*10, Color.red);
	}

	private void DrawXRay()
	{
		Debug.DrawRay(myTransform.position, Vector3.right*10f, Color.red);
	}

}
