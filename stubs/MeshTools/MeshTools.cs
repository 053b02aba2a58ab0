// Stand-in for the community MeshTools script: TangentSolver computes per-vertex tangents
// (w is the handedness, +1 or -1) from a mesh's vertices, normals, uv and triangles and sets
// mesh.tangents.
using UnityEngine;

public static class MeshTools
{
	public static void TangentSolver(Mesh mesh)
	{
		Vector3[] vertices = mesh.vertices;
		Vector3[] normals = mesh.normals;
		Vector2[] uv = mesh.uv;
		int[] triangles = mesh.triangles;

		Vector3[] tan1 = new Vector3[vertices.Length];
		Vector3[] tan2 = new Vector3[vertices.Length];
		for (int i = 0; i + 2 < triangles.Length; i += 3)
		{
			int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
			Vector3 e1 = vertices[b] - vertices[a];
			Vector3 e2 = vertices[c] - vertices[a];
			float s1 = uv[b].x - uv[a].x, t1 = uv[b].y - uv[a].y;
			float s2 = uv[c].x - uv[a].x, t2 = uv[c].y - uv[a].y;
			float det = s1 * t2 - s2 * t1;
			// A triangle whose uv has no area gives no direction.
			if (det == 0f)
				continue;
			float r = 1f / det;
			Vector3 sdir = (e1 * t2 - e2 * t1) * r;
			Vector3 tdir = (e2 * s1 - e1 * s2) * r;
			tan1[a] += sdir; tan1[b] += sdir; tan1[c] += sdir;
			tan2[a] += tdir; tan2[b] += tdir; tan2[c] += tdir;
		}

		Vector4[] tangents = new Vector4[vertices.Length];
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 n = normals[i];
			// Gram-Schmidt: the tangent made perpendicular to the normal.
			Vector3 t = (tan1[i] - n * Vector3.Dot(n, tan1[i])).normalized;
			float w = Vector3.Dot(Vector3.Cross(n, t), tan2[i]) < 0f ? -1f : 1f;
			tangents[i] = new Vector4(t.x, t.y, t.z, w);
		}
		mesh.tangents = tangents;
	}
}
