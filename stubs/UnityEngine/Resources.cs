// Stand-in for UnityEngine.Resources, TextAsset, WWW and WWWForm. Load finds `Resources/<path>.<any extension>`
// beside the build output as a TextAsset, or what the host registered under that path (a prefab); missing art
// comes back as a blank placeholder of the asked type, anything else missing as null. WWW reads file:// addresses;
// any other address ends with an error, as on a device with no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] m_Bytes;

		public TextAsset()
		{
			m_Bytes = new byte[0];
		}

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		private static readonly Type[] s_Art = { typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(Mesh), typeof(Material), typeof(AnimationClip), typeof(Shader) };

		public static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object registered;
			if (s_Registered.TryGetValue(path, out registered) && !registered.m_Destroyed && systemTypeInstance.IsInstanceOfType(registered))
				return registered;
			string file = FindFile(path);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
			if (file != null && systemTypeInstance == typeof(RuntimeAnimatorController))
				return RuntimeAnimatorController.Parse(Path.GetFileName(path), File.ReadAllText(file));
			// Unity returns null for any asset it cannot find, but this stub returns a new, blank
			// object of the requested art type.
			if (Array.IndexOf(s_Art, systemTypeInstance) >= 0)
			{
				Object art = (Object)Activator.CreateInstance(systemTypeInstance);
				art.name = Path.GetFileName(path);
				return art;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string folder = Path.Combine(Folder, path);
			if (Directory.Exists(folder))
				foreach (string file in Directory.GetFiles(folder))
				{
					T asset = Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(file)).Replace('\\', '/'));
					if (asset != null) found.Add(asset);
				}
			return found.ToArray();
		}

		private static string FindFile(string path)
		{
			string full = Path.Combine(Folder, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(file) == name)
					return file;
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.m_Progress = 1f;
			op.m_IsDone = true;
			return op;
		}

	}

	public sealed class WWWForm
	{
		/// <summary>
		/// The field is dropped here, whereas Unity adds it to the form's data.
		/// </summary>
		public void AddField(string fieldName, string value)
		{
		}
	}

	public sealed class WWW
	{
		private readonly string m_Url;
		private readonly byte[] m_Bytes = new byte[0];
		private readonly string m_Error;

		public WWW(string url)
		{
			m_Url = url;
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = Uri.UnescapeDataString(url.Substring("file://".Length));
				try
				{
					m_Bytes = File.ReadAllBytes(path);
				}
				catch (Exception e)
				{
					m_Error = e.Message;
				}
			}
			else
				m_Error = "Could not resolve host: no network";
		}

		/// <summary>
		/// The form is ignored, so no POST is made, unlike Unity's form constructor.
		/// </summary>
		public WWW(string url, WWWForm form) : this(url)
		{
		}

		public string url { get { return m_Url; } }
		/// <summary>
		/// Always true here, whereas in Unity a download runs asynchronously and isDone stays false
		/// until it finishes.
		/// </summary>
		public bool isDone { get { return true; } }
		public string error { get { return m_Error; } }
		public string text { get { return m_Error != null ? "" : new UTF8Encoding(false).GetString(m_Bytes); } }

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.name = Path.GetFileName(m_Url ?? "");
				if (m_Error == null) tex.LoadImage(m_Bytes);
				return tex;
			}
		}
	}
}
