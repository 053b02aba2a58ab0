// Stand-in for the community ObjImporter script: reads a Wavefront .obj file (v, vt, vn and f
// lines; faces of three or more corners, as v, v/vt, v//vn or v/vt/vn) into a Mesh. Coordinates
// and winding are taken as they are in the file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class ObjImporter
{
	public Mesh ImportFile(string filePath)
	{
		List<Vector3> positions = new List<Vector3>();
		List<Vector2> texCoords = new List<Vector2>();
		List<Vector3> faceNormals = new List<Vector3>();

		// One mesh vertex for each distinct v/vt/vn corner.
		Dictionary<string, int> corners = new Dictionary<string, int>();
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<Vector3> normals = new List<Vector3>();
		List<int> triangles = new List<int>();

		foreach (string line in File.ReadAllLines(filePath))
		{
			string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				continue;
			switch (parts[0])
			{
				case "v":
					positions.Add(new Vector3(Number(parts, 1), Number(parts, 2), Number(parts, 3)));
					break;
				case "vt":
					texCoords.Add(new Vector2(Number(parts, 1), Number(parts, 2)));
					break;
				case "vn":
					faceNormals.Add(new Vector3(Number(parts, 1), Number(parts, 2), Number(parts, 3)));
					break;
				case "f":
					int[] face = new int[parts.Length - 1];
					for (int i = 1; i < parts.Length; i++)
					{
						int index;
						if (!corners.TryGetValue(parts[i], out index))
						{
							string[] ids = parts[i].Split('/');
							index = vertices.Count;
							vertices.Add(positions[Index(ids[0], positions.Count)]);
							if (ids.Length > 1 && ids[1].Length > 0)
								uv.Add(texCoords[Index(ids[1], texCoords.Count)]);
							else
								uv.Add(Vector2.zero);
							if (ids.Length > 2 && ids[2].Length > 0)
								normals.Add(faceNormals[Index(ids[2], faceNormals.Count)]);
							else
								normals.Add(Vector3.zero);
							corners[parts[i]] = index;
						}
						face[i - 1] = index;
					}
					// A quad (or larger face) is split into a fan of triangles.
					for (int i = 1; i + 1 < face.Length; i++)
					{
						triangles.Add(face[0]);
						triangles.Add(face[i]);
						triangles.Add(face[i + 1]);
					}
					break;
			}
		}

		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uv.ToArray();
		mesh.normals = normals.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}

	static float Number(string[] parts, int i)
	{
		return i < parts.Length ? float.Parse(parts[i], CultureInfo.InvariantCulture) : 0f;
	}

	// .obj indices count from 1; negative ones count back from the end of the list so far.
	static int Index(string id, int count)
	{
		int i = int.Parse(id, CultureInfo.InvariantCulture);
		return i < 0 ? count + i : i - 1;
	}
}
