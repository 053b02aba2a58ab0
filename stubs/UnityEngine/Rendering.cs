// Stand-in for Unity's rendering types (Camera, Screen, renderers, Material, Shader, Texture, Texture2D, Mesh,
// MeshFilter, Light, LayerMask): plain holders of the values set on them. Nothing is drawn; the camera's point
// conversions and the mesh's normals are worked out for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	/// <summary>
	/// These are assignable fields with fixed starting values; Unity's are read-only and report the
	/// real display.
	/// </summary>
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 132f;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { return pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f; } }

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		private float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (h * aspect) * 0.5f, 0.5f + local.y / h * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return ViewportToWorldPoint(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
		}

	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
		public int width = 2;
		public int height = 2;
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Reads the size of a PNG from its header.
		public bool LoadImage(byte[] data)
		{
			// Only the big-endian width and height after the PNG signature are read, and no pixels
			// are kept. Any non-null array gives true, and other data leaves the size as it was.
			// Unity instead decodes PNG or JPG data and gives false on failure.
			if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return data != null;
		}
	}

	public class Material : Object
	{
		private Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			m_Properties = new Dictionary<string, object>(source.m_Properties);
			name = source.name;
		}

		public Material() : this((Shader)null)
		{
		}

		internal override Object CloneAsset()
		{
			Material copy = (Material)base.CloneAsset();
			copy.m_Properties = new Dictionary<string, object>(m_Properties);
			return copy;
		}

		private T Get<T>(string name, T defaultValue)
		{
			object value;
			return m_Properties.TryGetValue(name, out value) && value is T ? (T)value : defaultValue;
		}

		public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetColor(string propertyName, Color color) { m_Properties[propertyName] = color; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetVector(string propertyName, Vector4 vector) { m_Properties[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetTexture(string propertyName, Texture texture) { m_Properties[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Properties[propertyName + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_Offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Properties[propertyName + "_Scale"] = scale; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		private Material[] m_SharedMaterials = new Material[0];
		private bool m_Instanced;

		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set { m_SharedMaterials = new Material[] { value }; m_Instanced = false; }
		}

		// As in Unity, the first access gives the renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					for (int i = 0; i < m_SharedMaterials.Length; i++)
						if (m_SharedMaterials[i] != null) m_SharedMaterials[i] = new Material(m_SharedMaterials[i]);
					m_Instanced = true;
				}
				return (Material[])m_SharedMaterials.Clone();
			}
		}

		public Material material
		{
			get
			{
				if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[] { new Material() };
				return materials[0];
			}
			set { sharedMaterial = value; m_Instanced = true; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref m_Positions, count); }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}

	public sealed class Mesh : Object
	{
		/// <summary>
		/// The arrays are shared with callers, so writing into one changes the mesh at once.
		/// Unity's getters return copies, and the mesh changes only when an array is assigned back.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		internal override Object CloneAsset()
		{
			Mesh copy = (Mesh)base.CloneAsset();
			copy.vertices = (Vector3[])vertices.Clone();
			copy.normals = (Vector3[])normals.Clone();
			copy.tangents = (Vector4[])tangents.Clone();
			copy.uv = (Vector2[])uv.Clone();
			copy.triangles = (int[])triangles.Clone();
			return copy;
		}

		public void MarkDynamic()
		{
		}

		public void Optimize()
		{
		}

		/// <summary>
		/// This is empty and no bounds are kept here, whereas Unity's recomputes the box around the
		/// vertices.
		/// </summary>
		public void RecalculateBounds()
		{
		}

		// Smooth normals: the normalised sum of the faces' normals around each vertex.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				n[a] += face;
				n[b] += face;
				n[c] += face;
			}
			for (int i = 0; i < n.Length; i++)
				n[i] = n[i].normalized;
			normals = n;
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// As in Unity, the first access gives the filter its own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) sharedMesh = new Mesh();
				else if (!m_Instanced) sharedMesh = (Mesh)sharedMesh.CloneAsset();
				m_Instanced = true;
				return sharedMesh;
			}
			set
			{
				sharedMesh = value;
				m_Instanced = true;
			}
		}

		private bool m_Instanced;
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public struct LayerMask
	{
		/// <summary>
		/// This is a fixed table indexed by layer; Unity reads the names from the project's
		/// settings.
		/// </summary>
		private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "SkyDome", "Rider", "YRUI", "NGUI" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(s_Names, layerName);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds
		{
			// This gives a zero-size box at the object's position, whereas Unity's bounds enclose
			// the collider's shape in world space.
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		// Nothing is simulated: no ray hits.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			// Rotation is ignored, so a turned box keeps its unrotated extents; Unity gives the
			// axis-aligned box around the rotated collider.
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public sealed class SphereCollider : Collider
	{
	}

	public sealed class MeshCollider : Collider
	{
	}
}
