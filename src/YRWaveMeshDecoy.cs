/*
 * Builds a 200-vertex mesh of four rows of 50 that borders the wave grid's first and last columns;
 * rows 0-1 and rows 2-3 each form a triangle strip. The constructor lays out vertices, triangles,
 * normals and UVs once. UpdateMesh, called by YRWaveMeshCtrl each frame, copies the grid's edge
 * columns into the inner rows and puts the outer rows 200 units beyond them at height 0. Every
 * index here assumes a grid of 50 lines.
 */
using UnityEngine;
using System;


public class YRWaveMeshDecoy {

	private YRWaveMeshCtrl waveMesh;

	public Mesh decoyMesh;

	private Vector3 scale;

	private Vector3[] vertices;
	private int[] triangles;

	public Vector3[] __normals;
	public Vector3[] __triNormals;

	public Vector2[] __uvs;

	private Vector3[] extremityColumns;

	public YRWaveMeshDecoy ( YRWaveMeshCtrl waveMesh ) {
		this.waveMesh = waveMesh;

		decoyMesh = new Mesh();
		decoyMesh.name = "Decoy";

		// Read once here; UpdateMesh multiplies by it, so later changes to the wave transform's
		// scale are not reflected.
		scale = waveMesh.transform.localScale;

		vertices = new Vector3[200];

		// CreateMesh sets the vertices before ComputeTriangles assigns indices that must refer to
		// them.
		CreateMesh();
		ComputeTriangles();
		CreateNormals();
		CreateUVs();

		decoyMesh.vertices = vertices;
	}

	public void CreateMesh () {
		int nbExtremities = 4;
		int nbLines = 50;
		int index;
		Vector3 vertex;
        for (int i = 0; i < nbExtremities; i++)
        {
			index = i * nbLines;
			vertex = new Vector3(-2000.0f,0.0f,(float)(nbExtremities-i));
			vertices[index] = vertex;
            for (int j = 1; j < nbLines; j++)
            {
				index = i * nbLines + j;
				vertex = new Vector3((float)j,0.0f,(float)(nbExtremities-i));
				vertex.Scale(scale);
				vertices[index] = vertex;
            }
        }

		decoyMesh.vertices = vertices;
	}

	public void ComputeTriangles () {
		// 588 = 2 strips * 49 quads * 2 triangles * 3 indices. Writing count + 2 before count + 1
		// stores quad i as (i, i + 51, i + 50) and (i, i + 1, i + 51).
		triangles = new int[ 588 ];

		int sndLine = 100;
		int count = 0;

		for ( int i = 0; i < 49; i ++ )
		{
			int index = i;
			int index2 = i + 50;
			int index3 = i + 51;

			triangles[count    ] = index;
			triangles[count + 2] = index2;
			triangles[count + 1] = index3;

			count += 3;

			index = i;
			index2 = i + 51;
			index3 = i + 1;

			triangles[count    ] = index;
			triangles[count + 2] = index2;
			triangles[count + 1] = index3;

			count += 3;
		}

		for ( int i = 0; i < 49; i ++ )
		{
			int index = sndLine + i;
			int index2 = sndLine + i + 50;
			int index3 = sndLine + i + 51;

			triangles[count    ] = index;
			triangles[count + 2] = index2;
			triangles[count + 1] = index3;

			count += 3;

			index = sndLine + i;
			index2 = sndLine + i + 51;
			index3 = sndLine + i + 1;

			triangles[count    ] = index;
			triangles[count + 2] = index2;
			triangles[count + 1] = index3;

			count += 3;
		}

		decoyMesh.triangles = triangles;
	}

	public void UpdateMesh () {
		// extremityColumns is null on the first call and allocated by the wave control. It is then
		// refilled each frame, so the in-place Scale below never compounds.
		waveMesh.GetExtremitiesVertices( ref extremityColumns );
		
		for( int i = 0; i < 50; i ++ )
		{
			extremityColumns[i].Scale(scale);
			// Row 0 is column 0 moved 200 along +z and flattened to y = 0; row 1 is column 0
			// itself.
			vertices[i] = extremityColumns[i] + Vector3.forward * 200        ;
			vertices[i].y = 0.0f;
			vertices[i + 50] = extremityColumns[i];
		}

		// Row 2 is the last column, and row 3 is that column moved 200 along -z at y = 0. Writing
		// i + 100 stays inside the 200 vertices only while extremityColumns holds at most 100
		// entries.
		for( int i = 50; i < extremityColumns.Length; i ++ )
		{
			extremityColumns[i].Scale(scale);
			vertices[i + 50] = extremityColumns[i];
			vertices[i + 100] = extremityColumns[i] + Vector3.back * 200        ;
			vertices[i + 100].y = 0.0f;
		}

		decoyMesh.vertices = vertices;

		decoyMesh.RecalculateNormals();
		decoyMesh.RecalculateBounds();
	}

	protected void CreateNormals () {
		if(__normals != null)
			Array.Clear(__normals,0,__normals.Length);	
		__normals = new Vector3[ vertices.Length ];

        for (int i = 0; i < vertices.Length; i++)
        {
			// Up normals of length scale.y, replaced by RecalculateNormals in UpdateMesh.
			__normals[i] = new Vector3( 0.0f, scale.y, 0.0f );
		}

		decoyMesh.normals = __normals;
	}

	/// <summary>
	/// Only rows 0 and 1 are computed, with v = 1 and 0, and each value is copied 100 entries
	/// further so rows 2 and 3 share them. u follows createUVsForPlan with 0.02 = 1/50.
	/// TangentSolver runs last, once vertices, triangles, normals and UVs are on the mesh.
	/// </summary>
	protected void CreateUVs () {
		__uvs = new Vector2[200];
		int nbExtremities = 2;
		int nbLines = 50;
		float iD = 0.02f;
		int index;
		for (int i = 0; i < nbExtremities; i++)
		{
			index = i * nbLines;
			__uvs[index] = new Vector2(Mathf.Log(nbLines)*0.85f,1-i);
			__uvs[index+100] = new Vector2(Mathf.Log(nbLines)*0.85f,1-i);
			for (int j = 1; j < nbLines; j++)
			{
				index = i * nbLines + j;
				__uvs[index] = new Vector2((nbLines-j)*iD,1-i);
				__uvs[index+100] = new Vector2((nbLines-j)*iD,1-i);
			}
		}

		decoyMesh.uv = __uvs;

		MeshTools.TangentSolver(decoyMesh);
	}
}
