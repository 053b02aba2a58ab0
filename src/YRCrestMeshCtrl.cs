/*
 * Keeps an array of local crest points and each frame draws them as a red polyline of debug rays
 * between consecutive points. Awake makes sure a MeshFilter exists. CreateCrestMesh must allocate
 * the point array before Update runs, because drawing starts by reading the first point.
 */
using UnityEngine;

public class YRCrestMeshCtrl : MonoBehaviour {
	
	public int __nbVertex;

	public Vector3[] __vertices;
	public Vector3[] __normals;
	public Vector2[] __uvs;

	public MeshFilter __meshFilter;
	public ParticleEmitter __meshPartEmitter;
	public Mesh __mesh;

	#region PRIVATE & PROTECTED VARS
	private static string TAG = "YRWaveMeshCtrl - ";
	#endregion
	
	#region CONSTRUCTORS, SET & GET
	#endregion
	
	#region MAIN METHODS AREA
	// Use this for initialization
	private void Awake() {
		Debug.Log( TAG + " - Awake");
		
		__meshFilter = gameObject.GetComponent<MeshFilter> ();
		
		if(__meshFilter == null) {
			__meshFilter = gameObject.AddComponent<MeshFilter>();
		}
	}
	
	
	// Update is called once per frame
	private void Update () {
		DrawVertices(Color.red);
	}
	
	/// <summary>
	/// Allocates a fresh Mesh and a zeroed point array of the given size; the array is not copied
	/// into the mesh here.
	/// </summary>
	public void CreateCrestMesh(int _nbVertices) {
		
		__mesh = new Mesh();
		__vertices = new Vector3[_nbVertices];
	}
	#endregion
	
	#region OPERATORS
	/// <summary>
	/// Writes straight into the mesh and leaves __vertices, which the getters and drawing read,
	/// unchanged.
	/// </summary>
	public void SetVertices(Vector3[] _vertices) {
		__mesh.vertices = _vertices;
	}

	public Vector3[] GetVertices() {
		return __vertices;
	}

	public Vector3 GetVertice(int _numVertice) {
		return __vertices[_numVertice];
	}

	public bool HasVertices() {
		return (__vertices != null);
	}

	public bool IsMeshEmpty() {
		return (__vertices.Length <= 0);
	}

	public bool IsMeshReady() {
		return (__vertices != null && __vertices.Length > 0);
	}

	/// <summary>
	/// Scratch vector shared by the float overloads; since Vector3 is a struct, each array slot
	/// gets its own copy.
	/// </summary>
	private Vector3 tmpVector3;
	
	public void SetVertice(int _numVertice, float _x, float _y, float _z) {
		tmpVector3.Set (_x, _y, _z);
		SetVertice (_numVertice, tmpVector3);
	}

	public void SetVertice(int _numVertice, Vector3 position) {
		
		__vertices[_numVertice] = position;
	}

	public void setNormal(int _numVertice, float _x, float _y, float _z) {
		tmpVector3.Set (_x, _y, _z);
		__normals[_numVertice] = tmpVector3;
	}

	/// <summary>
	/// Scales each axis, then adds the position, with no rotation; e.g. point (1, 2, 0), scale (2,
	/// 1, 1), position (0, 0, 5) gives (2, 2, 5).
	/// </summary>
	public Vector3 GetVerticePosition(int index) {
		
		Vector3 p = __vertices [index];
		
		p.x *= transform.localScale.x;
		p.y *= transform.localScale.y;
		p.z *= transform.localScale.z;
		
		return p + transform.position;
	}

	public void DrawVerticesNormals() {
		
		for(int i=0; i<__vertices.Length; i++) {
			Vector3 p = __vertices[i];
			p.x *= transform.localScale.x;
			p.y *= transform.localScale.y;
			p.z *= transform.localScale.z;
			Debug.DrawRay(p + transform.position, __normals[i] * 0.3f, Color.blue);
		}
	}

	/// <summary>
	/// Points are drawn as stored, without the scale and offset used by GetVerticePosition; a
	/// single point draws nothing.
	/// </summary>
	public void DrawVertices(Color color) {
		
		Vector3 lastPoint = __vertices[0];
		
		for(int i=1; i< __vertices.Length; i++) {
			Vector3 p = __vertices[i];
			
			Debug.DrawRay(lastPoint, p - lastPoint, color);
			lastPoint = p;
		}
		
	}
	#endregion
	
	#region EVENTS HANDLERS AREA
	private void OnDrawGizmosSelected() {
	}
	#endregion
}
