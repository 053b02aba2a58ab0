/*
 * Sets up a scratch scene for checking the mesh math of the YRWaveMeshCtrl on the same object.
 * Start places colored marker spheres under a scene object named "Debug" and works out one normal
 * by hand from three of them. Update fetches the controller lazily. After that, holding M reshapes
 * a band of its vertex array, and releasing L casts a test ray at its collider. A missing "Debug"
 * object makes Start throw at the first parent assignment.
 */
using UnityEngine;

public class YRWaveMeshDebug : MonoBehaviour {

	/// <summary>
	/// Stays null until an Update call finds the controller component. Every other member reads
	/// from it.
	/// </summary>
	protected YRWaveMeshCtrl __ctrl;
	private static string TAG = "YRWaveMeshDebug - ";

	// Use this for initialization
	void Start () {
		// debug object :
		GameObject objDebug = GameObject.Find("Debug");
		
		GameObject goSp0 = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		goSp0.name = "sp0";
		goSp0.transform.parent = objDebug.transform;
		goSp0.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		goSp0.renderer.material.color = Color.white;
		
		GameObject goSpA = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		goSpA.name = "spA";
		goSpA.transform.parent = objDebug.transform;
		goSpA.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		goSpA.renderer.material.color = Color.yellow;
		
		GameObject goSpB = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		goSpB.name = "spB";
		goSpB.transform.parent = objDebug.transform;
		goSpB.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		goSpB.renderer.material.color = Color.red;
		
		GameObject goSpC = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		goSpC.name = "spC";
		goSpC.transform.parent = objDebug.transform;
		goSpC.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		goSpC.renderer.material.color = Color.green;
		
		GameObject goSpD = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		goSpD.name = "spD";
		goSpD.transform.parent = objDebug.transform;
		goSpD.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		goSpD.renderer.material.color = Color.cyan;
		
		GameObject goSpN = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		goSpN.name = "spN";
		goSpN.transform.parent = objDebug.transform;
		goSpN.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		goSpN.renderer.material.color = Color.magenta;
		
		// normal :
		// produit vectoriel v1(x1, y1, z1) ^ v2(x2, y2, z2) = ((y1*z2 – z1*y2), (z1x2 –x1*z2), (x1*y2 – y1*x2))
		goSp0.transform.position = new Vector3( 2.3F, 0.8F, 0.8F);  // 0
		goSpA.transform.position = new Vector3( 3.0F, 0.0F, 0.0F);  // A
		goSpB.transform.position = new Vector3( 2.0F, 0.0F, 0.0F);  // B
		goSpC.transform.position = new Vector3( 2.0F, 1.0F, 1.0F);  // C
		goSpD.transform.position = new Vector3( 3.0F, 1.0F, 1.0F);  // D
		
		// With these markers, v1 = C - D = (-1,0,0) and v2 = A - D = (0,-1,-1).
		Vector3 v1 = goSpC.transform.position - goSpD.transform.position;
		Vector3 v2 = goSpA.transform.position - goSpD.transform.position;
		
		// This is v2 × v1 written out by hand: x = (-1)(0) - (-1)(0) = 0, y = (-1)(-1) - 0 = 1, z
		// = 0 - (-1)(-1) = -1. Normalized, that gives about (0, 0.707, -0.707).
		Vector3 n = new Vector3(v2.y * v1.z - v2.z * v1.y, v2.z * v1.x - v2.x * v1.z, v2.x * v1.y - v2.y * v1.x );
		n.Normalize();
		// The normal is placed as a world position, so spN sits one unit from the origin rather
		// than on the quad.
		goSpN.transform.position = n;
		
		// log :
		Debug.Log(TAG + "normal : " + n.x + ", " + n.y + ", " + n.z);
	}
	
	// Update is called once per frame
	void Update () {
		
		// The frame that fetches the controller returns without reading input. If the component is
		// absent, the fetch is retried every frame.
		if(__ctrl == null) {
			__ctrl = gameObject.GetComponent<YRWaveMeshCtrl>();
			return;
		}
		
		// GetKey fires every frame while M is held. Repeating deform1 changes nothing, since it
		// writes fixed heights.
		if(Input.GetKey(KeyCode.M)) {
			deform1();
		}
		if(Input.GetKeyUp(KeyCode.L)) {
			RaycastHit hit = new RaycastHit();
			// Ray normalizes its direction, so the scaling has no effect and 9999 is the real
			// reach. The ray starts at (1,1,1) and points along +z.
			bool hitDone = __ctrl.__meshCollider.Raycast(new Ray( new Vector3(1.0F,1.0F,1.0F ), new Vector3(0.0F,0.0F,1.0F )*9999.0F ), out hit, 9999.0F);
			Debug.Log(TAG + "collision : " + hitDone);
			if(hitDone) {
				GameObject goTMP = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				goTMP.transform.position = hit.point;
				goTMP.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
				goTMP.renderer.material.color = Color.magenta;
			}	
				
		}
	}
	
	public void deform1() {
		for(int i = 0; i < __ctrl.__nbLines; i++) {
			int index = (__ctrl.__nbColumns/2 - 2) * __ctrl.__nbLines + i;
			__ctrl.__vertices[ index ] = new Vector3(__ctrl.__vertices[index].x, 4F, __ctrl.__nbColumns*0.5F );
			
			index = (__ctrl.__nbColumns/2 - 1) * __ctrl.__nbLines + i;
			__ctrl.__vertices[ index ] = new Vector3(__ctrl.__vertices[index].x, 6F, __ctrl.__vertices[index].z);
			
			index = (__ctrl.__nbColumns/2+0) * __ctrl.__nbLines + i;
			__ctrl.__vertices[ index ] = new Vector3(__ctrl.__vertices[index].x, 6F, __ctrl.__vertices[index].z);
			
			index = (__ctrl.__nbColumns/2 + 1) * __ctrl.__nbLines + i;
			__ctrl.__vertices[ index ] = new Vector3(__ctrl.__vertices[index].x, 4F, __ctrl.__vertices[index].z);
			
			index = (__ctrl.__nbColumns/2 + 2) * __ctrl.__nbLines + i;
			__ctrl.__vertices[ index ] = new Vector3(__ctrl.__vertices[index].x, 2F, __ctrl.__vertices[index].z);
			
		}
	}
	
	public void logNormals() {
		Debug.Log("## LOG NORMALS");
		// Prints one log line per column, using the same column-major indexing.
		for(int i = 0; i < __ctrl.__nbColumns; i++) {
			string debugStr = string.Empty;
			for(int j = 0; j < __ctrl.__nbLines; j++) {
				debugStr += __ctrl.__normals[i * __ctrl.__nbLines + j].ToString() + ", ";
			}
			Debug.Log(debugStr);
		}
		Debug.Log("##############");
	}
	
	
	void OnDrawGizmosSelected() {
		// Draws the same ray as the L test so its path shows in the Scene view.
		Debug.DrawRay(new Vector3(1.0F,1.0F,1.0F ), new Vector3(0.0F,0.0F,1.0F )*9999.0F, Color.red);
	}
}
