/*
 * Builds a flat grid mesh of __nbColumns by __nbLines vertices, keeps it up to date, and answers
 * geometric queries about it. Vertices are stored column by column, so vertex (i, j) sits at index
 * i * __nbLines + j. Awake fills the vertex, triangle, normal and UV arrays once, hands them to a
 * dynamic Mesh, and creates a YRWaveMeshDecoy that borders the grid. Other code moves vertices
 * through setVertice, and each Update pushes the whole __vertices array into the mesh, recomputes
 * normals and refreshes the decoy. The query methods map a world position to a grid cell using
 * only the transform's position and localScale, and return that cell's four corners in world
 * space.
 */
using UnityEngine;
using System;


public class YRWaveMeshCtrl : MonoBehaviour {
	
	private static string TAG = "YRWaveMeshCtrl - ";

	private Transform cachedTransform;

	/// <summary>
	/// Grid size, with columns along local z and lines along local x. Both must stay unchanged
	/// after Awake, because every index computation compares them against arrays sized in Awake.
	/// </summary>
	public int __nbColumns = 40;
	public int __nbLines = 50;

	/// <summary>
	/// Reciprocals set in Awake and used as multipliers in the UV and triangle-id math; they stay
	/// zero until then.
	/// </summary>
	private float INV_NB_COLUMN;
	private float INV_NB_LINE;


	/// <summary>
	/// Local-space vertex positions at index column * __nbLines + line; Update copies this array
	/// into __mesh every frame.
	/// </summary>
	public Vector3[] __vertices;
	public int[] __triangles;
	public Vector3[] __normals;
	/// <summary>
	/// One normal per triangle, in the order of __triangles / 3; createTriNormals allocates it and
	/// updateTriNormals fills it.
	/// </summary>
	public Vector3[] __triNormals;
	public Vector2[] __uvs;

	public Mesh __mesh;
	public MeshCollider __meshCollider;

	/// <summary>
	/// Scratch edge vectors that updateTriNormals overwrites for every triangle.
	/// </summary>
	public Vector3 __u;
	public Vector3 __v;
	private Vector3 tmpVector3;

	public Vector2 __currentTriangle;

	private YRWaveMeshDecoy meshDecoy;
	/// <summary>
	/// Must be assigned before Awake runs, since Awake gives it the decoy's mesh.
	/// </summary>
	public MeshFilter meshDecoyFilter;

	void Awake () {
		cachedTransform = transform;

		// Computed before createUVsForPlan, which multiplies by INV_NB_COLUMN.
		INV_NB_LINE = 1.0f/__nbLines;
		INV_NB_COLUMN = 1.0f/__nbColumns;
		if(AppParams.Instance.logWave) Debug.Log(TAG + "Starting Wave Mesh Control ... ");
		// Creating of the rendered mesh.
		__mesh = new Mesh();
		__mesh.name = "waveMesh";
		__mesh.MarkDynamic();
		GetComponent<MeshFilter>().mesh = __mesh;


		// The arrays are built in this order so that the INV_* values already exist for the UVs,
		// and all four arrays exist before they are handed to the mesh.
		createVerticesWithPlane();
		createTriangles();
		createNormals();
		createUVsForPlan();

		// Vertices are assigned before triangles so that every triangle index refers to an
		// existing vertex when Unity checks it.
		__mesh.vertices = __vertices;
		__mesh.triangles = __triangles;
		__mesh.normals = __normals;
		__mesh.uv = __uvs;

		MeshTools.TangentSolver(__mesh);
		
		__mesh.Optimize();

		// Normals initialisation.
		__u = new Vector3(0.0f,1.0f,0.0f);
		__v = new Vector3(0.0f,1.0f,0.0f);
		__currentTriangle = new Vector2();

		// The decoy reads this component's transform scale and its vertex columns, so it is
		// created only after __vertices exists.
		meshDecoy = new YRWaveMeshDecoy(this);
		meshDecoyFilter.mesh = meshDecoy.decoyMesh;

		if(AppParams.Instance.logWave) Debug.Log(TAG + "Wave Mesh Control Started !");
	}

	void Update () {
		// Re-sends the whole vertex array every frame, so changes made through setVertice appear
		// here; normals are recomputed from the new positions rather than taken from __normals.
		__mesh.vertices = __vertices;
		__mesh.RecalculateNormals();


		// The decoy copies the current first and last columns of __vertices.
		meshDecoy.UpdateMesh();
	}

	/// <summary>
	/// Plain layout: vertex (i, j) sits at x = j, y = 0, z = __nbColumns - i, so column 0 is
	/// farthest along +z; with 40 columns, vertex (0, 3) is (3, 0, 40).
	/// </summary>
	protected void createVertices(){
		if(__vertices != null)
			Array.Clear(__vertices,0,__vertices.Length);	
		__vertices = new Vector3[__nbColumns * __nbLines];

        for (int i = 0; i < __nbColumns; i++)
        {
            for (int j = 0; j < __nbLines; j++)
            {
				int index = i * __nbLines + j;
				Vector3 vertex = new Vector3((float)j,0.0f,(float)(__nbColumns-i));
				__vertices[index] = vertex;
            }
        }
	}

	protected void createVerticesWithPlane(){
		
		__vertices = new Vector3[__nbColumns * __nbLines];

		int index;
		Vector3 vertex;
        for (int i = 0; i < __nbColumns; i++)
        {
			index = i * __nbLines;
			vertex = new Vector3(-2000.0f,0.0f,(float)(__nbColumns-i));
			__vertices[index] = vertex;
            for (int j = 1; j < __nbLines; j++)
            {
				index = i * __nbLines + j;
				vertex = new Vector3((float)j,0.0f,(float)(__nbColumns-i));
				__vertices[index] = vertex;
            }
        }
	}

	/// <summary>
	/// Like createVerticesWithPlane, but every vertex of column 0 is collapsed onto the single
	/// point (0, 0, 200).
	/// </summary>
	protected void createVerticesWithPapillotes(){

	
		__vertices = new Vector3[__nbColumns * __nbLines];

		int index;
		Vector3 vertex;
	
		for (int j = 0; j < __nbLines; j++)
		{
			index = j;
			vertex = new Vector3(0.0f,0.0f,200.0f);
			__vertices[index] = vertex;
		}
		
        for (int i = 1; i < __nbColumns; i++)
        {
			index = i * __nbLines;
			vertex = new Vector3(-2000.0f,0.0f,(float)(__nbColumns-i));
			__vertices[index] = vertex;
            for (int j = 1; j < __nbLines; j++)
            {
				index = i * __nbLines + j;
				vertex = new Vector3((float)j,0.0f,(float)(__nbColumns-i));
				__vertices[index] = vertex;
            }
        }
	}

	/// <summary>
	/// Builds the plane layout, then one more row of __nbLines vertices at z = 3000, stored right
	/// after the grid at index __nbColumns * __nbLines + j with the same x pattern.
	/// </summary>
	protected void createVerticesWithHorizon(){
		__vertices = new Vector3[__nbColumns * __nbLines * 2];

		int index;
		Vector3	vertex;
		
        for (int i = 0; i < __nbColumns; i++)
        {
			index = i * __nbLines;
			vertex = new Vector3(-2000.0f,0.0f,(float)(__nbColumns-i));
			__vertices[index] = vertex;
            for (int j = 1; j < __nbLines; j++)
            {
				index = i * __nbLines + j;
				vertex = new Vector3((float)j,0.0f,(float)(__nbColumns-i));
				__vertices[index] = vertex;
            }
        }
		
		index = __nbColumns * __nbLines;
		vertex = new Vector3(-2000.0f,0.0f, 3000.0f);
		__vertices[index] = vertex;
		for(int j = 1; j < __nbLines; j++)
		{
			index = __nbColumns * __nbLines + j;
			vertex = new Vector3((float)j, 0.0f, 3000.0f);
			__vertices[index] = vertex;
		}
	}


	/// <summary>
	/// Each step covers the quad between columns i - 1 and i at lines j and j + 1, producing
	/// triangles 2c and 2c + 1 with c = (i - 1) * (__nbLines - 1) + j. With 50 lines, i = 1 and j =
	/// 0 give index 50, index2 0, index3 1 and index4 51, i.e. triangles (1, 50, 0) and (50, 1,
	/// 51).
	/// </summary>
	protected void createTriangles(){
		__triangles = new int[(__nbColumns-1) * (__nbLines-1) * 2 * 3];
		
		int count = 0;

		int index;
		int index2;
		int index3;
		int index4;
		
		for (int i = 1; i < __nbColumns; i++)
		{
			for (int j = 0; j < __nbLines-1; j++)
			{
				index = i*__nbLines + j;

				index2 = index - __nbLines;
				index3 = index - __nbLines + 1;
				index4 = index + 1;

				//Triangle 1
				__triangles[count] = index3;
				__triangles[count+1] = index;
				__triangles[count+2] = index2;
				count+=3;

				// Triangle 2
				__triangles[count] = index;
				__triangles[count+1] = index3;
				__triangles[count+2] = index4;
				count+=3;
			}
		}
	}

	/// <summary>
	/// Every normal starts straight up, matching the flat y = 0 grid.
	/// </summary>
	protected void createNormals(){
		__normals = new Vector3[__nbColumns * __nbLines];
		for (int i = 0; i < __nbColumns; i++)
		{
			for (int j = 0; j < __nbLines; j++)
			{
				int index = i * __nbLines + j;
				__normals[index] = new Vector3(0.0f,1.0f,0.0f);
			}
		}
	}

	/// <summary>
	/// Allocates one up-pointing normal per triangle; it does nothing if createTriangles has not
	/// run yet.
	/// </summary>
	protected void createTriNormals(){
		if(__triangles != null){
			int triCount = __triangles.Length/3;
			__triNormals = new Vector3[triCount];
			for (int i = 0; i < triCount; i++)
			{
				Vector3 normale = new Vector3(0.0f,1.0f,0.0f);
				__triNormals[i] = normale;
			}
		}
	}

	protected void createUVs(){
		__uvs = new Vector2[__nbColumns * __nbLines];
		for (int i = 0; i < __nbColumns; i++)
		{
			for (int j = 0; j < __nbLines; j++)
			{
				int index = i * __nbLines + j;
				__uvs[index] = new Vector2((__nbLines-j)*INV_NB_LINE,i* INV_NB_COLUMN);
			}
		}
	}

	/// <summary>
	/// Matches createVerticesWithPlane. The stretched x = -2000 vertex of each column gets u =
	/// ln(__nbLines) * 0.85 (about 3.33 for 50 lines) instead of 1. The other lines keep u =
	/// (__nbLines - j) / __nbLines, e.g. 0.98 at j = 1 and 0.02 at j = 49.
	/// </summary>
	protected void createUVsForPlan(){
		__uvs = new Vector2[__nbColumns * __nbLines];
		int index;
		for (int i = 0; i < __nbColumns; i++)
		{
			index = i * __nbLines;
			__uvs[index] = new Vector2(Mathf.Log(__nbLines)*0.85f,i* INV_NB_COLUMN);
			for (int j = 1; j < __nbLines; j++)
			{
				index = i * __nbLines + j;
				__uvs[index] = new Vector2((__nbLines-j)*INV_NB_LINE,i* INV_NB_COLUMN);
			}
		}
	}

	/// <summary>
	/// Writes into __vertices only, and the mesh sees the change at the next Update; _id is a flat
	/// index, column * __nbLines + line.
	/// </summary>
	public void setVertice(int _id, float _x, float _y, float _z){
		tmpVector3.Set(_x, _y, _z);
		__vertices[_id] = tmpVector3;
	}

	/// <summary>
	/// Changes only __normals; Update recomputes the mesh normals itself and does not read this
	/// array.
	/// </summary>
	public void setNormal(int _id, float _x, float _y, float _z){
		__normals[_id].x = _x;
		__normals[_id].y = _y;
		__normals[_id].z = _z;
	}

	/// <summary>
	/// Sums and normalizes the normals of the six triangles from getTriNormalIdsAroundVertices for
	/// every interior vertex. The array is freshly allocated, so the first and last column and line
	/// keep zero vectors. __triNormals must already be allocated and filled by createTriNormals and
	/// updateTriNormals.
	/// </summary>
	public void updateNormals( bool _debug = false ){
		__normals = new Vector3[__nbColumns * __nbLines];
		Vector3 normal = new Vector3();
		for (int i = 1; i < __nbColumns - 1 ; i++)
		{
			for (int j = 1; j < __nbLines-1; j++)
			{
				normal.Set(0f,0f,0f);
				int index = i * __nbLines + j;
				foreach (int tri in getTriNormalIdsAroundVertices(i,j))
				{
					normal.Set(normal.x + __triNormals[tri].x, normal.y + __triNormals[tri].y, normal.z + __triNormals[tri].z);
				}
				normal.Normalize();
				__normals[index].Set(normal.x, normal.y, normal.z);
			}
		}
	}

	/// <summary>
	/// For triangle (p1, p2, p3), takes v = p1 - p2 and u = p3 - p2 and stores the normalized cross
	/// product u x v. On the flat grid, triangle (index3, index, index2) gives v = (1, 0, 1), u =
	/// (0, 0, 1) and normal (0, 1, 0). Skipped when createTriNormals has not run.
	/// </summary>
	public void updateTriNormals( bool _debug = false ){
		if(__triNormals != null){
			for (int i = 0; i < __triNormals.Length; i++)
			{
				int iSommet = i * 3;
				int id1 = __triangles[iSommet];
				int id2 = __triangles[iSommet+1];
				int id3 = __triangles[iSommet+2];
				
				__v.Set(__vertices[id1].x - __vertices[id2].x, 
						__vertices[id1].y - __vertices[id2].y, 
						__vertices[id1].z - __vertices[id2].z);
				__u.Set(__vertices[id3].x - __vertices[id2].x, 
						__vertices[id3].y - __vertices[id2].y, 
						__vertices[id3].z - __vertices[id2].z);

				__triNormals[i].x = __u.y*__v.z - __u.z*__v.y;
				__triNormals[i].y = __u.z*__v.x - __u.x*__v.z;
				__triNormals[i].z = __u.x*__v.y - __u.y*__v.x;

				__triNormals[i].Normalize();
			}
		}
	}
	

	protected void UpdateUVs () {
		createUVsForPlan();
	}
	

	/*
	 * 	Getters.
	 */

	public Vector3[] GetVertices () {
		return __vertices;
	}

	public Vector3 GetVertice (int _x, int _y) {
		return __vertices[_x * __nbLines + _y];
	}

	public bool HasVertices () {
		return __vertices != null;
	}

	public bool IsMeshEmpty () {
		// Dereferences __vertices, so the array must exist; IsMeshReady also covers null.
		return __vertices.Length <= 0;
	}

	public bool IsMeshReady () {
		return __vertices != null && __vertices.Length > 0;
	}

	/// <summary>
	/// Returns base + 1, base + 2 and base + 3 for base = ((_i - 1) * (__nbLines - 1) + (_j - 1)) *
	/// 2. It then returns b + 3, b + 2 and b + 1 for b = (_i * (__nbLines - 1) + (_j - 2)) * 2.
	/// With 50 lines, vertex (1, 1) gives 1, 2, 3, 99, 98, 97.
	/// </summary>
	protected int[] getTriNormalIdsAroundVertices(int _i, int _j){
		int[] tr = new int[6];
		int count = 0;
		// getting the normals of triangles counter clockwise
		// 5 4
		// 0 1
		// 2 3
		// Normal id 0
		tr[count] = ((_i-1)*(__nbLines-1)+(_j-1))*2+1;
		tr[count+1] = ((_i-1)*(__nbLines-1)+(_j-1))*2+2;
		tr[count+2] = ((_i-1)*(__nbLines-1)+(_j-1))*2+3;
		count+=3;
		tr[count] = (_i*(__nbLines-1)+(_j-2))*2+3;
		tr[count+1] = (_i*(__nbLines-1)+(_j-2))*2+2;
		tr[count+2] = (_i*(__nbLines-1)+(_j-2))*2+1;
		return tr;
	}

	/// <summary>
	/// For _triangle = (2, 5) with 50 lines this gives 2 * 49 * 2 + 5 = 201; fractions are
	/// truncated only after the sum.
	/// </summary>
	public int getTriangleId(ref Vector2 _triangle){
		// The triangle id is the row times twice the cells of a row, plus the offset within the row.
		return (int)(	_triangle.x*(__nbLines-1)*2 +
				_triangle.y);
	}


	/// <summary>
	/// Sums the current mesh normals at the triangle's three vertices and normalizes the sum.
	/// _normal is left unchanged when __mesh is null, and the id is logged on every call.
	/// </summary>
	public void getTriangleNormal(Vector2 _triangle, ref Vector3 _normal){
		if( __mesh != null ){
			int id = getTriangleId( ref _triangle );
			Debug.Log("Triangle id : "+id);
			int idMeshTri = __triangles[id*3];
			Vector3 normal1 = __mesh.normals[idMeshTri];
			Vector3 normal2 = __mesh.normals[__triangles[id*3+1]];
			Vector3 normal3 = __mesh.normals[__triangles[id*3+2]];
			_normal.x = normal1.x + normal2.x + normal3.x;
			_normal.y = normal1.y + normal2.y + normal3.y;
			_normal.z = normal1.z + normal2.z + normal3.z;
			_normal.Normalize();
		}
	}

	/// <summary>
	/// Converts the triangle normal to two angles in degrees, using 57.29578 = 180 / pi. x is
	/// atan(z / y); y is atan(x / y), negated when y &lt;= 0 and subtracted from 180 otherwise. A
	/// flat normal (0, 1, 0) gives (0, 180).
	/// </summary>
	public void getTriangleInclination(Vector2 _triangle, ref Vector2 _inclination){
		Vector3 normal = new Vector3();
		getTriangleNormal( _triangle, ref normal );
		
		float x = normal.x;
		float z = normal.z;
		float y = normal.y;

		_inclination.x = Mathf.Atan(z/y) * 57.29578f;

		if(y <= 0){
			_inclination.y = -(Mathf.Atan(x/y) * 57.29578f);
		}else{
			_inclination.y = 180.0f - Mathf.Atan(x/y) * 57.29578f;
		}
	}

	/// <summary>
	/// Shared result of WorldToProjectedFace, overwritten on every call.
	/// </summary>
	YRQuadFace3D tmpFace;

	/// <summary>
	/// Returns a new face each call. Its world-space corners are the closest vertex, the next line
	/// in the same column, and those same two lines in the next column.
	/// </summary>
	public YRQuadFace3D WorldToFace( Vector3 worldPosition )
	{
		int verticeIndex = GetClosestVerticeIndex( worldPosition );
		YRQuadFace3D face = new YRQuadFace3D(
			GetVerticePosition(verticeIndex),
			GetVerticePosition(verticeIndex+1),
			GetVerticePosition(verticeIndex+__nbLines),
			GetVerticePosition(verticeIndex+1+__nbLines)
			);
		return face;
	}

	private int GetClosestVerticeIndex( Vector3 worldPosition )
	{
		// World-space reference for column 0: the grid runs towards -z from __nbColumns * scale.z,
		// so a column index is the z distance from there divided by scale.z, kept to the columns
		// that have a next one, as the face also reads the next column.
		Vector3 globalOrigin = new Vector3( -cachedTransform.position.x, 0.0f, __nbColumns * cachedTransform.localScale.z + cachedTransform.position.z );
		int columnId = Mathf.Clamp(Mathf.FloorToInt( ( -worldPosition.z + globalOrigin.z) * (1.0F/cachedTransform.localScale.z)), 0, __nbColumns-2);
		int lineId = 0;
		// Offset along x from the transform position; a negative value leaves lineId at 0.
		float px = worldPosition.x + globalOrigin.x;

		if( px >= 0 )
		{
            if( __vertices.Length < __nbLines * columnId )
			{
				Debug.LogError("[YRWaveMeshCtrl] About to look in an empty space in array. Returning 0.");
				return 0;
			}
			float px_vert =  __vertices[__nbLines*columnId].x * cachedTransform.localScale.x;
		
			// Walks down the column until the scaled vertex x reaches px or the last line is hit.
			// With scale 1 on the plane layout, px = 3.4 stops at lineId 4 (x = 4), and the line
			// below steps back to 3, the vertex just before px.
			while( px_vert < px && lineId < __nbLines-1 )
			{
				lineId ++;
				px_vert =  __vertices[columnId*__nbLines+lineId].x * cachedTransform.localScale.x;
			}
		}

		// The line is clamped to [0, __nbLines - 2] so that line + 1 also exists for the face.
		int tmp = columnId*__nbLines + Mathf.Clamp(lineId-1, 0, __nbLines-2);
		
		// An index outside the grid is only logged here.
		if( tmp < 0 || tmp >= __vertices.Length )
		{
			Debug.LogError("ERRRRR : " + tmp );
		}
		
		return tmp;
	}

	/// <summary>
	/// Same search as GetClosestVerticeIndex, but along y and over all columns. It returns -1 as
	/// soon as y drops along the column before reaching py. globalOrigin.y is 0, so py is the world
	/// height itself.
	/// </summary>
	private int GetClosestProjectedVerticeIndex( Vector3 worldPosition )
	{
		Vector3 globalOrigin = new Vector3( -cachedTransform.position.x, 0.0f, __nbColumns * cachedTransform.localScale.z + cachedTransform.position.z );
		int columnId = Mathf.Clamp(Mathf.FloorToInt( ( -worldPosition.z + globalOrigin.z) * (1.0F/cachedTransform.localScale.z)), 0, __nbColumns-1);
		if(columnId < 0)
			columnId = 0;
		int lineId = 0;
		float py = worldPosition.y + globalOrigin.y;

		if( py >= 0 )
		{
            if( __vertices.Length < __nbLines * columnId )
			{
				Debug.LogError("[YRWaveMeshCtrl] About to look in an empty space in array. Returning 0.");
				return 0;
			}
			float py_vert =  __vertices[__nbLines*columnId].y * cachedTransform.localScale.y;
			float tmp;
		
			while( py_vert < py && lineId < __nbLines-1 )
			{
				lineId ++;
				tmp =  __vertices[columnId*__nbLines+lineId].y * cachedTransform.localScale.y;
				if(tmp < py_vert)
					return -1;
				py_vert = tmp;
			}
		}

		int tmp2 = columnId*__nbLines + Mathf.Clamp(lineId-1, 0, __nbLines-2);
		
		if( tmp2 < 0 || tmp2 >= __vertices.Length )
		{
			Debug.LogError("ERRRRR : " + tmp2 );
		}
		

		return tmp2;
	}



	public YRQuadFace3D WorldToProjectedFace( Vector3 worldPosition )
	{
		int verticeIndex = GetClosestProjectedVerticeIndex( worldPosition );
		if( verticeIndex == -1 )
			return null;
		// The opposite corner has to stay inside the array.
		if( verticeIndex+1+__nbLines >= __vertices.Length )
			return null;

		if( verticeIndex % __nbLines == 0)
			verticeIndex++;

		if( tmpFace == null)
			tmpFace = new YRQuadFace3D();
		tmpFace.Set(
			GetVerticePosition(verticeIndex),
			GetVerticePosition(verticeIndex+1),
			GetVerticePosition(verticeIndex+__nbLines),
			GetVerticePosition(verticeIndex+1+__nbLines)
			);
		return tmpFace;
	}
	
	public Vector3 GetVerticePosition( int x, int y )
	{
		int index = x*__nbLines + y;
		return GetVerticePosition(index);
	}
	
	/// <summary>
	/// Applies only localScale and position, with no rotation, to the stored local vertex.
	/// </summary>
	public Vector3 GetVerticePosition( int index )
	{
		Vector3 tmp = __vertices[index];
		tmp.x *= cachedTransform.localScale.x;
		tmp.y *= cachedTransform.localScale.y;
		tmp.z *= cachedTransform.localScale.z;
		return tmp + cachedTransform.position;
	}

	/// <summary>
	/// Splits a flat vertex index into li = index / __nbLines and col = line - 1, using the
	/// fractional part of index * INV_NB_LINE. It then returns ((__nbLines - 1) * li + col) * 2.
	/// </summary>
	public int GetTriangleId( int vertexIndex )
	{
		float linf = vertexIndex * INV_NB_LINE;
		int li = (int)linf;
		int col = (int)( ( (linf - li) * __nbLines) - 1 );

		return ( ( (__nbLines-1) * li ) + col ) *2;
	}

	public void DrawVerticeNormal( int x, int y, float size, Color color )
	{
		int index = x * __nbLines + y;
		DrawVerticeNormal(index, size, color );
	}

	/// <summary>
	/// Draws in the Scene view from the vertex's world position along its __normals entry scaled by
	/// size.
	/// </summary>
	public void DrawVerticeNormal( int index, float size, Color color )
	{
		Vector3 tmp = __vertices[index];
		tmp.x *= cachedTransform.localScale.x;
		tmp.y *= cachedTransform.localScale.y;
		tmp.z *= cachedTransform.localScale.z;
		Debug.DrawRay( tmp + cachedTransform.position, __normals[index] * size, color	);
	}

	public void DrawVerticesNormals()
	{
		for( int i = 0; i < __vertices.Length; i ++ )
		{
			Vector3 tmp = __vertices[i];
			tmp.x *= cachedTransform.localScale.x;
			tmp.y *= cachedTransform.localScale.y;
			tmp.z *= cachedTransform.localScale.z;
			Debug.DrawRay( tmp + cachedTransform.position, __normals[i] * 0.3f, Color.blue	);
		}
	}

	/// <summary>
	/// The ray starts at the world origin, not at the triangle.
	/// </summary>
	public void DrawTriangleNormal ( int index, float size, Color color )
	{
		Debug.DrawRay( Vector3.zero, __triNormals[index] * size, color );
	}

	void OnDrawGizmosSelected () {
	}

	/// <summary>
	/// Fills the first __nbLines slots with column 0 and the next __nbLines with the last column. A
	/// null array is allocated once and reused on later calls, so a caller's own array needs at
	/// least 2 * __nbLines entries.
	/// </summary>
	public void GetExtremitiesVertices( ref Vector3[] extremities )
	{
		if( extremities == null )
			extremities = new Vector3[ 2 * __nbLines ];
		
		for( int i = 0; i < __nbLines; i ++ )
		{
			extremities[ i           ] = __vertices[ i                         ];
			extremities[ i + __nbLines ] = __vertices[ i + (__nbColumns - 1) * __nbLines ];
		}
	}
}
