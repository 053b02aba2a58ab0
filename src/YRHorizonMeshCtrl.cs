/*
 * Builds and animates a flat grid mesh of __nbColumns by __nbLines points, stored column by column
 * so point (i, j) sits at index i * __nbLines + j, with j along x and i running down z. Awake
 * builds the points, pushes the outer ring out to ±100, fills triangles, normals and UVs in that
 * order and gives them to the mesh. Each frame, Update rewrites the x of points 1 to 3 in every
 * column from the three offset fields and re-uploads the points. The query methods map a world
 * position back to a grid cell and return its four corners.
 */
using UnityEngine;

public class YRHorizonMeshCtrl : MonoBehaviour {

	
	#region ATTRIBUTS STATIQUES DE CLASSE
	/// <summary>
	/// Target x values written each frame into points 1, 2 and 3 of every column by
	/// UpdateSecondLine.
	/// </summary>
	public int decalage1 = 0;
	public int decalage2 = 0;
	public int decalage3 = 0;
	#endregion
	
	
	#region ATTRIBUTS STATIQUES DE CLASSE
	#endregion
	
	
	#region ATTRIBUTS DE CLASSE
	public int __nbColumns = 4;
	public int __nbLines = 4;
	
	public Vector3[] __vertices;
	
	public int[] __triangles;
	
	public Vector3[] __normals;
	
	public Vector3[] __triNormals;
	
	public Vector2[] __uvs;
	
	public Mesh __mesh;
	public MeshCollider __meshCollider;
	#endregion
	
	
	#region PRIVATE & PROTECTED VARS
	private static string TAG = "YRHorizonMeshCtrl - ";
	
	/// <summary>
	/// Reciprocals of the grid sizes, set at the start of Awake so the UV builders that run later
	/// can multiply instead of divide.
	/// </summary>
	private float INV_NB_COLUMN;
	private float INV_NB_LINE;
	
	public Vector3 __u;
	public Vector3 __v;
	private Vector3 tmpVector3;
	#endregion
	
	#region CONSTRUCTORS, SET & GET
	public Vector2 __currentTriangle=new Vector2(0,0);

	#endregion
	
	#region MAIN METHODS AREA
	// Use this for initialization
	private void Awake() {
		
		INV_NB_LINE=1.0f/__nbLines;
		INV_NB_COLUMN=1.0f/__nbColumns;
		
		
		if(AppParams.Instance.logWave) {
			Debug.Log (TAG + "Starting Horizon Mesh Control ... ");
		}
		
		__mesh = new Mesh ();
		__mesh.name = "horizonMesh";
		GetComponent<MeshFilter> ().mesh = __mesh;
		
		// Points must exist before UpdateSecondLine writes into them, and __mesh must already
		// exist because that method uploads the points.
		createVerticesWithPlane ();
		
		
		UpdateSecondLine();
		
		createTriangles ();
		
		createNormals ();
		createTriNormals ();
	
		createUVsForPlan ();
		
		__mesh.vertices = __vertices;
		__mesh.triangles = __triangles;
		__mesh.normals = __normals;
		__mesh.uv = __uvs;
		
		MeshTools.TangentSolver(__mesh);
		
		__u = new Vector3 (0f, 1f, 0);
		__v = new Vector3 (0f, 1f, 0);
		

		
		__currentTriangle = new Vector2 (0, 0);

		if(AppParams.Instance.logWave) {
			Debug.Log (TAG + "Horizon Mesh Control Started !");
		}
	}
	
	private void Update() {
		UpdateSecondLine();
	}
	#endregion
	
	#region MESH INIT METHODS

	protected void createVertices() {
		__vertices = new Vector3[__nbColumns * __nbLines];
		
		for (int i=0; i<__nbColumns; i++) {
			for (int j=0; j<__nbLines; j++) {
				int id = (i * __nbLines) + j;
				Vector3 p = new Vector3 (j, 0, __nbColumns - i);
				__vertices [id] = p;
			}
		}
	}

	/// <summary>
	/// Lays points at x = j, z = __nbColumns - i, then pushes the ring outward: first column to z =
	/// 100, last column to z = -100, first point of each column to x = -100 and last to x = 100.
	/// E.g. with 4 by 4, point 5 (i=1, j=1) stays at (1, 0, 3) while point 4 becomes (-100, 0, 3).
	/// </summary>
	protected void createVerticesWithPlane() {
		__vertices = new Vector3[__nbColumns * __nbLines];
		int id;
		
		Vector3 p;
		
		for (int i=0; i<__nbColumns; i++) {
			for (int j=0; j<__nbLines; j++) {
				id = (i * __nbLines) + j;
				p = new Vector3 (j,0, __nbColumns - i);
				__vertices [id] = p;
			}
		}
		
		for(int j=0; j<__nbLines; j++) {
			id=j;
			__vertices[id].z=100;
			id=(__nbColumns-1) * __nbLines + j;
			__vertices[id].z=-100;
		}
		
		for(int i=0; i<__nbColumns; i++) {
			id=i*__nbLines;
			__vertices[id].x=-100;
			id=i*__nbLines + (__nbLines-1);
			__vertices[id].x=100;
		}
	}

	/// <summary>
	/// Needs __nbLines of at least 4, since it writes j = 3 in each column; with the default 4 that
	/// is the border point, so decalage3 replaces its x of 100.
	/// </summary>
	private void UpdateSecondLine() {

		for(int i=0; i<__nbColumns; i++) {
			int id=i*__nbLines+1;
			__vertices[id].x=decalage1;
			
			id=i*__nbLines+2;
			__vertices[id].x=decalage2;
			
			id=i*__nbLines+3;
			__vertices[id].x=decalage3;
		}

		__mesh.vertices=__vertices;

	}
	
	/// <summary>
	/// Each cell between columns kI - 1 and kI yields two triangles, so cell (c, r) owns triangles
	/// 2 * (c * (__nbLines - 1) + r) and the next one. The default 4 by 4 grid gives 9 cells, 18
	/// triangles and 54 indices.
	/// </summary>
	protected void createTriangles () {
		__triangles = new int[(__nbColumns - 1) * (__nbLines - 1) * 2 * 3];
		
		int id0;
		int id1;
		int id2;
		int id3;
		
		int index = 0;
		for (int kI = 1; kI < __nbColumns; kI++) {
			for (int kJ = 0; kJ < __nbLines - 1; kJ++) {
				// id1 is the same line in the previous column, id2 the next line in the previous
				// column, id3 the next line in this column.
				id0 = (kI * __nbLines) + kJ;
				
				id1 = id0 - __nbLines;

				
				id2 = id0 - __nbLines + 1;
				
				id3 = id0 + 1;

				
				__triangles [index] = id2;
				__triangles [index + 1] = id0;
				__triangles [index + 2] = id1;
				
				index += 3;

				__triangles [index] = id0;
				__triangles [index + 1] = id2;
				__triangles [index + 2] = id3;
				
				index += 3;
  		    }
		}
	}
	
	protected void createNormals () {
		__normals = new Vector3[__nbColumns * __nbLines];
		Vector3 v = new Vector3 ();
		
		for (int i=0; i<__nbColumns; i++) {
			for (int j=0; j<__nbLines; j++) {
				int id = (i * __nbLines) + j;
				
				__normals [id] = new Vector3 (0, 1f, 0);
			}
		}
	}
	
	/// <summary>
	/// One upward normal per triangle, sized from __triangles; left null if the triangles are not
	/// built yet.
	/// </summary>
	protected void createTriNormals() {
		if (__triangles != null) {
			int nbTriangles = __triangles.Length / 3;
			
			__triNormals = new Vector3[nbTriangles];
			
			for (int i=0; i<nbTriangles; i++) {
				Vector3 normal = new Vector3 (0, 1f, 0);
				__triNormals[i] = normal;
			}
		}
	}
	
	protected void createUVs () {
		__uvs = new Vector2[__nbColumns * __nbLines];
		
		for (int i=0; i<__nbColumns; i++) {
			for (int j=0; j<__nbLines; j++) {
				int id = (i * __nbLines) + j;
				__uvs [id] = new Vector2 ((__nbLines - j) * INV_NB_LINE, i * INV_NB_COLUMN);
			}
		}
	}
	
	/// <summary>
	/// The first point of each column gets u = 2 and the last gets u = 0. Interior points get u =
	/// (__nbLines - j) / __nbLines, and every point gets v = i / __nbColumns. E.g. with 4 lines, j
	/// = 1 gives u = 0.75.
	/// </summary>
	protected void createUVsForPlan () {
		__uvs = new Vector2[__nbColumns * __nbLines];
		int id;
		
		for (int i=0; i<__nbColumns; i++) {
			id=i * __nbLines;
			__uvs [id] = new Vector2 (2f, i * INV_NB_COLUMN);
			for (int j=1; j<__nbLines-1; j++) {
				id = (i * __nbLines) + j;
				__uvs [id] = new Vector2 ((__nbLines - j) * INV_NB_LINE, i * INV_NB_COLUMN);
			}
			
			id=i * __nbLines+__nbLines-1;
			__uvs [id] = new Vector2 (0f, i * INV_NB_COLUMN);
		}
	}
	#endregion
	
	#region OPERATORS
	/// <summary>
	/// Only interior points get the normalized sum of six triangle normals, and border entries stay
	/// zero vectors. It reads __triNormals, so updateTriNormals should run first, and the result is
	/// not uploaded to the mesh.
	/// </summary>
	public void updateNormals(bool _debug = false) {
		__normals = new Vector3[__nbColumns*__nbLines];
		
		
		Vector3 v;
		v = new Vector3 ();
		for (int ki = 1; ki < __nbColumns - 1; ki++) {
			for (int kj = 1; kj < __nbLines -1; kj++) {
				v.Set (0, 0, 0);
				int kV = (ki * __nbLines) + kj;
				foreach (int kk in getTriNormalIdsAroundVertices(ki,kj)) {
					v.Set (v.x + __triNormals[kk].x, v.y + __triNormals[kk].y, v.z + __triNormals[kk].z);
				}
				v.Normalize ();
				__normals[kV].Set(v.x, v.y, v.z);
			}
		}
	}

	/// <summary>
	/// For triangle (a, b, c) it takes edges v = a - b and u = c - b and stores the normalized
	/// cross product u × v.
	/// </summary>
	public void updateTriNormals(bool _debug = false) {
		
		if (__triNormals != null) {
			for (int i=0; i<__triNormals.Length; i++) {
				int id0 = i * 3;
				int id1 = __triangles [id0];
				int id2 = __triangles [id0 + 1];
				int id3 = __triangles [id0 + 2];
				
				__v.Set (__vertices [id1].x - __vertices [id2].x, __vertices [id1].y - __vertices [id2].y, __vertices [id1].z - __vertices [id2].z);
				__u.Set (__vertices [id3].x - __vertices [id2].x, __vertices [id3].y - __vertices [id2].y, __vertices [id3].z - __vertices [id2].z);
				
				// Cross product : 
				__triNormals[i].x = __u.y * __v.z - __u.z * __v.y;
				__triNormals[i].y = __u.z * __v.x - __u.x * __v.z;
				__triNormals[i].z = __u.x * __v.y - __u.y * __v.x;
				
					__triNormals[i].Normalize ();
				
			}
		}
	}
	
	protected void UpdateUVs() {
		__uvs = new Vector2[__nbColumns * __nbLines];
		for (int i=0; i<__nbColumns; i++) {
			for (int j=0; j<__nbLines; j++) {
				int id = (i * __nbLines) + j;
				__uvs [id] = new Vector2 ((__nbLines - j) * INV_NB_LINE, i * INV_NB_COLUMN);
			}
		}
	}
	
	public Vector3[] GetVertices() {
		return __vertices;
	}

	public Vector3 GetVertice(int _x, int _y) {
		return __vertices[_x * __nbLines + _y];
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
	/// Six triangle indices from two cell bases: base (i - 1, j - 1) plus 1, 2, 3 and base (i, j -
	/// 2) plus 3, 2, 1. E.g. with 4 lines, point (1, 1) gives 1, 2, 3 and 7, 6, 5.
	/// </summary>
	protected int[] getTriNormalIdsAroundVertices(int _i, int _j) {
		
		int[] ids = new int[6];
		
		int kk = 0;
		ids [kk] = ((_i - 1) * (__nbLines - 1) + (_j - 1)) * 2 + 1;
		ids [kk + 1] = ((_i - 1) * (__nbLines - 1) + (_j - 1)) * 2 + 2;
		ids [kk + 2] = ((_i - 1) * (__nbLines - 1) + (_j - 1)) * 2 + 3;
		kk += 3;
		ids [kk] = ((_i) * (__nbLines - 1) + (_j - 2)) * 2 + 3;
		ids [kk + 1] = ((_i) * (__nbLines - 1) + (_j - 2)) * 2 + 2;
		ids [kk + 2] = ((_i) * (__nbLines - 1) + (_j - 2)) * 2 + 1;
		
		return ids;
	}
	
	public void setVertice(int _id, float _x, float _y, float _z) {
		tmpVector3.Set(_x, _y, _z);
		__vertices [_id] = tmpVector3;
	}

	public void setNormal(int _id, float _x, float _y, float _z) {
		__normals [_id].x = _x;
		__normals [_id].y = _y;
		__normals [_id].z = _z;
	}
	
	/// <summary>
	/// Treats x as row and y as triangle within the row; e.g. with 4 points, (1, 3) gives 1 × 3 × 2
	/// + 3 = 9.
	/// </summary>
	public int getTriangleId(ref Vector2 _triangle) {
		return (int)(_triangle.x * (__nbLines - 1) * 2 + _triangle.y);
	}

	/// <summary>
	/// Averages the mesh normals at the triangle's three corners; without a mesh the output is left
	/// untouched.
	/// </summary>
	public void getTriangleNormal(Vector2 _triangle, ref Vector3 _normal) {
		if (__mesh != null) {
		
			int id = getTriangleId(ref _triangle);
			Debug.Log("Triangle id : " + id);
			int id0 = __triangles [id * 3];
			
			Vector3 n0 = __mesh.normals [id0];
			Vector3 n1 = __mesh.normals [__triangles [id * 3 + 1]];
			Vector3 n2 = __mesh.normals [__triangles [id * 3 + 2]];
			
			
			_normal.x = n0.x + n1.x + n2.x;
			_normal.y = n0.y + n1.y + n2.y;
			_normal.z = n0.z + n1.z + n2.z;
			
	
			_normal.Normalize ();
		}
	}

	/// <summary>
	/// Angles in degrees: x from atan(nz / ny), and y from atan(nx / ny), negated, or subtracted
	/// from 180 when ny is positive. E.g. an upward normal (0, 1, 0) gives (0, 180).
	/// </summary>
	public void getTriangleInclination(Vector2 _triangle, ref Vector2 _inclination) {
		Vector3 normal;
		normal = new Vector3 ();
		getTriangleNormal (_triangle, ref normal);
		float normalX = normal.x;
		float normalZ = normal.z;
		float normalY = normal.y;
		
		_inclination.x = Mathf.Atan (normalZ / normalY) * Mathf.Rad2Deg;
		if (normalY <= 0) {
			_inclination.y = -(Mathf.Atan (normalX / normalY) * Mathf.Rad2Deg);
		} else {
			_inclination.y = 180 - Mathf.Atan (normalX / normalY) * Mathf.Rad2Deg;
		}
	}

	/// <summary>
	/// Corners are the found point, the next point in its column, and those two points in the next
	/// column.
	/// </summary>
	public YRQuadFace3D WorldToFace (Vector3 worldPosition) {

		int index = GetClosestVerticeIndex (worldPosition);
		
		YRQuadFace3D face = new YRQuadFace3D (
			
			GetVerticePosition(index),
			GetVerticePosition(index + 1), 
			GetVerticePosition(index + __nbLines), 
			GetVerticePosition(index + 1 + __nbLines)
			
		);
		
		return face;

	}
	
	/// <summary>
	/// Picks the column by z: with scale 1, position at the origin and 4 columns, z = 2.5 gives
	/// floor(4 - 2.5) = 1, the cell between z 3 and 2. It then walks the row until a scaled x
	/// passes the local x and steps back one, clamped so index + 1 and the next column stay in the
	/// grid. Positions left of the local origin keep j = 0.
	/// </summary>
	private int GetClosestVerticeIndex (Vector3 worldPosition) {
		
		Vector3 _origin = new Vector3(-transform.position.x, 0, transform.localScale.z * __nbColumns + transform.position.z);
		
		int i = Mathf.Clamp(Mathf.FloorToInt( (-worldPosition.z + _origin.z) * 1f / transform.localScale.z), 0, __nbColumns - 2);
		
		int j = 0;
		
		float currentX = worldPosition.x + _origin.x;  
		
		if(currentX >= 0) {
			
			float currentVerticeX = __vertices[__nbLines * i].x * transform.localScale.x;
		
			// j stops at the row's last point, so reads stay within the row.
			while(currentVerticeX < currentX && j < __nbLines - 1) {
				j++;
				currentVerticeX = __vertices[i * __nbLines + j].x * transform.localScale.x;
			}
			
		}
		
		int id = i * __nbLines + Mathf.Clamp(j - 1, 0, __nbLines-2);
		
		return id;
	}
	
	
	/// <summary>
	/// Same column choice, but walks the row by height and uses world y directly, since the origin
	/// has no y. It returns -1 when the heights along the row fall before the target height is
	/// reached.
	/// </summary>
	private int GetClosestProjectedVerticeIndex (Vector3 worldPosition) {
		
		Vector3 _origin = new Vector3(-transform.position.x, 0, transform.localScale.z * __nbColumns + transform.position.z);
		
    	int i = Mathf.Clamp(Mathf.FloorToInt( (-worldPosition.z + _origin.z) * 1f / transform.localScale.z), 0, __nbColumns - 2);
		
		int j = 0;
		
		float currentY = worldPosition.y + _origin.y;  
		
		if(currentY >= 0) {
			
			float currentVerticeY = __vertices[__nbLines * i].y * transform.localScale.y;
		
			while(currentVerticeY < currentY && j < __nbLines - 1) {
				j++;
				float verticeY = __vertices[i * __nbLines + j].y * transform.localScale.y;
				
				if(verticeY < currentVerticeY) {
					// ON SORTS DE LA PLAGE COMPRISE ENTRE DEUX ECUMES
					// Donc impossible de trouver une ID de face
					return -1;
				}
				
				currentVerticeY = __vertices[i * __nbLines + j].y * transform.localScale.y;
				
				

			}
			
		}
		
		int id = i * __nbLines + Mathf.Clamp(j - 1, 0, __nbLines-2);
		
		return id;
	}
	
	/// <summary>
	/// Returns null when no rising run of heights reaches the position; an index on the first point
	/// of a column is moved to the second, so this face never starts on the border point.
	/// </summary>
	public YRQuadFace3D WorldToProjectedFace (Vector3 worldPosition) {

		int index = GetClosestProjectedVerticeIndex (worldPosition);
		
		if(index == -1) {
			// Dans la plage on trouve pas de vertexIndex eligible
			return null;
		}
		
		if(index % __nbLines == 0) {
			index++;
		}
		
		YRQuadFace3D face = new YRQuadFace3D (
			
			GetVerticePosition(index),
			GetVerticePosition(index + 1), 
			GetVerticePosition(index + __nbLines), 
			GetVerticePosition(index + 1 + __nbLines)
			
		);
		
		return face;

	}
	
	public Vector3 GetVerticePosition(int x, int y) {
		
		int index = x * __nbLines + y;
		
		return GetVerticePosition(index);
	}
	
	public Vector3 GetVerticePosition(int index) {
		
		Vector3 p = __vertices [index];
		
		p.x *= transform.localScale.x;
		p.y *= transform.localScale.y;
		p.z *= transform.localScale.z;
		
		return p + transform.position;
	}
	
	public int GetTriangleId(int vertexIndex) {
		float colonneFloat = vertexIndex * INV_NB_LINE;
		int colonne = (int)colonneFloat;
		int ligne = (int)((colonneFloat - colonne) * __nbLines - 1);
		
		int id = ((__nbLines - 1) * colonne + ligne) * 2;
		
		return id;
	}
	
	public void DrawVerticeNormal(int x, int y, float size, Color color) {
		int index = x * __nbLines + y;
		DrawVerticeNormal(index, size, color);
	}
	
	public void DrawVerticeNormal(int index, float size, Color color) {
		
		Vector3 p = __vertices [index];
		
		p.x *= transform.localScale.x;
		p.y *= transform.localScale.y;
		p.z *= transform.localScale.z;
		
		Debug.DrawRay (p + transform.position, __normals [index] * size, color);
	}
	
	public void DrawVerticesNormals () {
		
		for(int i=0; i<__vertices.Length; i++) {
			Vector3 p = __vertices[i];
			p.x *= transform.localScale.x;
			p.y *= transform.localScale.y;
			p.z *= transform.localScale.z;
			Debug.DrawRay(p + transform.position, __normals[i] * 0.3f, Color.blue);
		}
	}
	
	/// <summary>
	/// The ray starts at the world origin, not at the triangle.
	/// </summary>
	public void DrawTriangleNormal(int index, float size, Color color) {
		
		Debug.DrawRay (Vector3.zero, __triNormals [index] * size, color);
	}
	#endregion
	
	#region EVENTS HANDLERS AREA
	private void OnDrawGizmosSelected() {
	}
	#endregion
}
