// Plays the host's part that Unity plays for the game: lays out objects and scripts as a scene would, runs the
// frame loop and hands the scripts a player's input, one command a line (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public class ScenePlayer
	{
		private readonly string m_Folder;
		private readonly TextWriter m_Out;

		public ScenePlayer(string folder, TextWriter output)
		{
			m_Folder = folder;
			m_Out = output;
			Host.LevelLoader = LayOutLevel;
		}

		// The level of the first scene, laid out from start.txt, also when the game loads it again.
		private const string StartLevel = "mainScene_SplashLoading";

		// The first scene: `<folder>/start.txt`, or with no folder the game's own start (the splash level).
		public void Start()
		{
			string start = m_Folder == null ? null : Path.Combine(m_Folder, "start.txt");
			Host.StartScene(StartLevel, () =>
			{
				if (start != null) RunFile(start);
				else LayOutDefaultScene();
			});
		}

		private void LayOutDefaultScene()
		{
			Run("add GameManager GameManager");
			Run("add GameManager MainThreadCallbackCaller");
			Run("add LoadSceneOnAwake LoadSceneOnAwake");
		}

		private void LayOutLevel(string level)
		{
			if (m_Folder == null) return;
			string file = Path.Combine(m_Folder, level + ".txt");
			if (!File.Exists(file) && level == StartLevel) file = Path.Combine(m_Folder, "start.txt");
			if (File.Exists(file)) RunFile(file);
		}

		public void RunFile(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.StartsWith("include ")) RunFile(Path.Combine(Path.GetDirectoryName(path), line.Substring(8).Trim()));
				else Run(line);
			}
		}

		public void RunLines(TextReader input)
		{
			string line;
			while ((line = input.ReadLine()) != null)
				Run(line);
		}

		public void Run(string line)
		{
			Host.Call(() => RunCommand(line));
		}

		private void RunCommand(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			string[] w = Words(line);
			try
			{
				switch (w[0])
				{
					case "add":
						AddComponent(Find(w[1], true), w[2]);
						break;
					case "set":
						Set(w[1], w[2], w[3], Rest(line, 4));
						break;
					case "active":
						Find(w[1], true).SetActive(bool.Parse(w[2]));
						break;
					case "asset":
						Host.RegisterAsset(w[1], Find(w[2], true));
						break;
					case "frames":
						Host.RunFrames(int.Parse(w[1]));
						break;
					case "key":
						KeyCode[] keys = Array.ConvertAll(w[1].Split('+'), k => (KeyCode)Enum.Parse(typeof(KeyCode), k));
						foreach (KeyCode key in keys) Host.SetKey(key, true);
						Host.RunFrames(w.Length > 2 ? int.Parse(w[2]) : 1);
						foreach (KeyCode key in keys) Host.SetKey(key, false);
						break;
					case "touch":
						Touch t = new Touch();
						t.fingerId = int.Parse(w[1]);
						t.position = new Vector2(ParseFloat(w[2]), ParseFloat(w[3]));
						t.phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4]);
						Host.AddTouch(t);
						break;
					case "mouse":
						// The mouse at x,y (pixels from the bottom left); with a button, held for n frames (1 by default).
						Vector3 at = new Vector3(ParseFloat(w[1]), ParseFloat(w[2]), 0f);
						int button = w.Length > 3 ? int.Parse(w[3]) : -1;
						Host.SetMouse(at, button, true);
						if (button < 0) break;
						Host.RunFrames(w.Length > 4 ? int.Parse(w[4]) : 1);
						Host.SetMouse(at, button, false);
						break;
					case "click":
						GameObject target = Find(w[1], false);
						target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
						target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
						target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
						break;
					case "send":
						if (Array.IndexOf(s_NguiEvents, w[2]) < 0) throw new ArgumentException("NGUI doesn't send " + w[2]);
						object value = w.Length > 3 ? ParseLoose(Rest(line, 3)) : null;
						Find(w[1], false).SendMessage(w[2], value, SendMessageOptions.DontRequireReceiver);
						break;
					case "call":
						CallStatic(w[1], w[2], w.Length > 3 ? w[3..] : new string[0]);
						break;
					case "print":
						m_Out.WriteLine(w[1] + " " + w[2] + "." + w[3] + " = " + Show(GetMember(Target(w[1], w[2]), w[3])));
						break;
					default:
						m_Out.WriteLine("[Player] unknown command: " + line);
						break;
				}
			}
			catch (Exception e)
			{
				m_Out.WriteLine("[Player] " + line + ": " + e.Message);
			}
		}

		// The messages that NGUI sends to the object under the pointer (UICamera); a button's own function comes from
		// its UIButtonMessage on a `click`.
		private static readonly string[] s_NguiEvents = { "OnHover", "OnPress", "OnSelect", "OnClick", "OnDoubleClick", "OnDrag", "OnDrop", "OnInput", "OnTooltip", "OnScroll", "OnKey" };

		// The end of the word that starts at or after i; a word in double quotes may hold spaces ("A B/C").
		private static int SkipWord(string line, int i)
		{
			while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
			if (i < line.Length && line[i] == '"')
			{
				int end = line.IndexOf('"', i + 1);
				return end < 0 ? line.Length : end + 1;
			}
			while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
			return i;
		}

		private static string[] Words(string line)
		{
			List<string> words = new List<string>();
			for (int i = 0; i < line.Length; )
			{
				int end = SkipWord(line, i);
				string word = line.Substring(i, end - i).Trim();
				if (word.Length > 0) words.Add(word.Trim('"'));
				i = end;
			}
			return words.ToArray();
		}

		private static string Rest(string line, int words)
		{
			int i = 0;
			for (int n = 0; n < words; n++)
				i = SkipWord(line, i);
			return line.Substring(i).Trim();
		}

		// The object at path `A/B/C`, inactive ones included; missing ones are created if asked.
		public static GameObject Find(string path, bool create)
		{
			string[] parts = path.Split('/');
			GameObject current = null;
			foreach (GameObject root in Host.Roots())
				if (root.name == parts[0])
				{
					current = root;
					break;
				}
			if (current == null)
			{
				if (!create) throw new ArgumentException("no object at " + path);
				current = new GameObject(parts[0]);
			}
			for (int i = 1; i < parts.Length; i++)
			{
				Transform child = current.transform.Find(parts[i]);
				if (child == null)
				{
					if (!create) throw new ArgumentException("no object at " + path);
					GameObject go = new GameObject(parts[i]);
					go.transform.parent = current.transform;
					child = go.transform;
				}
				current = child.gameObject;
			}
			return current;
		}

		private static readonly Assembly[] s_Assemblies = { Assembly.Load("Assembly-CSharp"), typeof(GameObject).Assembly };

		public static Type FindType(string name)
		{
			foreach (Assembly a in s_Assemblies)
			{
				Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
				if (t != null) return t;
			}
			return null;
		}

		private static Type RequireType(string name)
		{
			Type t = FindType(name);
			if (t == null) throw new ArgumentException("no type " + name);
			return t;
		}

		private static void AddComponent(GameObject go, string typeName)
		{
			go.AddComponent(RequireType(typeName));
		}

		private static object Target(string path, string typeName)
		{
			GameObject go = Find(path, false);
			if (typeName == "GameObject") return go;
			// `Type#n`: the object's n-th component of that type, in the order they were added.
			int hash = typeName.IndexOf('#');
			if (hash >= 0)
			{
				Component[] all = go.GetComponents(RequireType(typeName.Substring(0, hash)));
				int n = int.Parse(typeName.Substring(hash + 1));
				if (n < 1 || n > all.Length) throw new ArgumentException("no " + typeName + " on " + path);
				return all[n - 1];
			}
			Component c = go.GetComponent(RequireType(typeName));
			if (c == null) throw new ArgumentException("no " + typeName + " on " + path);
			return c;
		}

		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		private static MemberInfo FindMember(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null) return f;
				PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (p != null) return p;
			}
			throw new ArgumentException("no member " + name + " on " + type.Name);
		}

		// A member, or a member of a member with `a.b.c`.
		private static object GetMember(object target, string name)
		{
			int dot = name.IndexOf('.');
			if (dot >= 0)
			{
				object inner = GetMember(target, name.Substring(0, dot));
				return inner == null ? null : GetMember(inner, name.Substring(dot + 1));
			}
			MemberInfo m = FindMember(target.GetType(), name);
			return m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target, null);
		}

		private void Set(string path, string typeName, string member, string text)
		{
			object target = Target(path, typeName);
			MemberInfo m = FindMember(target.GetType(), member);
			// What the Inspector sets: a public or [SerializeField] instance field, a public instance property.
			FieldInfo f = m as FieldInfo;
			MethodInfo setter = f == null ? ((PropertyInfo)m).GetSetMethod() : null;
			if (f != null ? f.IsStatic || f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) : setter == null || setter.IsStatic)
				throw new ArgumentException("the Inspector doesn't set " + member + " on " + target.GetType().Name);
			Type type = f != null ? f.FieldType : ((PropertyInfo)m).PropertyType;
			object value = Parse(text, type);
			if (f != null) f.SetValue(target, value);
			else ((PropertyInfo)m).SetValue(target, value, null);
		}

		// A static method of a game or stand-in type, as the world outside the game calls it (an outside
		// service, the device): the arguments are values as `set` reads them; left-out optional ones keep their
		// default.
		private static void CallStatic(string typeName, string name, string[] args)
		{
			foreach (MethodInfo m in RequireType(typeName).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
			{
				ParameterInfo[] p = m.GetParameters();
				if (m.Name != name || args.Length > p.Length || Array.FindAll(p, q => !q.IsOptional).Length > args.Length) continue;
				object[] values = new object[p.Length];
				for (int i = 0; i < p.Length; i++)
					values[i] = i < args.Length ? Parse(args[i], p[i].ParameterType) : p[i].DefaultValue;
				m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, values, null);
				return;
			}
			throw new ArgumentException("no static method " + name + " on " + typeName + " for " + args.Length + " arguments");
		}

		private static float ParseFloat(string s)
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		// A value as the Inspector gives it: number, true/false, text, enum name, `x,y[,z[,w]]`, `@<path>` for a
		// GameObject, `@<path> <Type>` for a component; a list is values joined by ` | `. A path with spaces is
		// written in double quotes.
		public static object Parse(string text, Type type)
		{
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				string[] items = text.Length == 0 ? new string[0] : text.Split(new string[] { " | " }, StringSplitOptions.None);
				IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Length; i++)
				{
					object v = Parse(items[i].Trim(), element);
					if (type.IsArray) list[i] = v;
					else list.Add(v);
				}
				return list;
			}
			if (text.StartsWith("@"))
			{
				string[] parts = Words(text.Substring(1));
				GameObject go = Find(parts[0], false);
				if (type == typeof(GameObject)) return go;
				if (type == typeof(Transform)) return go.transform;
				return go.GetComponent(parts.Length > 1 ? RequireType(parts[1]) : type);
			}
			if (type == typeof(string)) return text;
			// A [Serializable] class (Inspector data): its fields as JSON, enums by name.
			if (text.StartsWith("{")) return JsonSerializer.Deserialize(text, type, s_Json);
			// An asset (material, texture, ...) by its resource path: a blank placeholder where the art isn't there.
			if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(text, type);
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type == typeof(bool)) return bool.Parse(text);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color) || type == typeof(Quaternion))
			{
				float[] f = Array.ConvertAll(text.Split(','), s => ParseFloat(s.Trim()));
				float x = f[0], y = f.Length > 1 ? f[1] : 0f, z = f.Length > 2 ? f[2] : 0f;
				if (type == typeof(Vector2)) return new Vector2(x, y);
				if (type == typeof(Vector3)) return new Vector3(x, y, z);
				if (type == typeof(Quaternion)) return Quaternion.Euler(x, y, z);
				if (type == typeof(Color)) return new Color(x, y, z, f.Length > 3 ? f[3] : 1f);
				return new Vector4(x, y, z, f.Length > 3 ? f[3] : 0f);
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions
		{
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter(), new AssetConverter() },
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { OnlySerializable } }
		};

		private static void OnlySerializable(JsonTypeInfo info)
		{
			if (info.Kind == JsonTypeInfoKind.Object && !info.Type.IsSerializable)
				throw new ArgumentException(info.Type.Name + " is not [Serializable]");
		}

		// An asset inside JSON (a clip, a texture, ...): its resource path, as in a value of its own.
		private class AssetConverter : JsonConverterFactory
		{
			public override bool CanConvert(Type type) { return typeof(Object).IsAssignableFrom(type); }

			public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options)
			{
				return (JsonConverter)Activator.CreateInstance(typeof(Asset<>).MakeGenericType(type));
			}

			private class Asset<T> : JsonConverter<T> where T : Object
			{
				public override T Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) { return (T)Resources.Load(reader.GetString(), type); }
				public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) { throw new NotSupportedException(); }
			}
		}

		// A message's value when no type is known: true/false, a vector, a number or text.
		private static object ParseLoose(string text)
		{
			bool b;
			float f;
			if (bool.TryParse(text, out b)) return b;
			if (text.Contains(",")) return Parse(text, text.Split(',').Length == 2 ? typeof(Vector2) : typeof(Vector3));
			if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
			return text;
		}

		private static string Show(object value)
		{
			if (value == null) return "null";
			if (value is string) return (string)value;
			if (value is IEnumerable)
			{
				List<string> items = new List<string>();
				foreach (object o in (IEnumerable)value)
					items.Add(Show(o));
				return string.Join(" | ", items);
			}
			if (value is Object) return ((Object)value) ? ((Object)value).name : "null";
			if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
			return value.ToString();
		}
	}
}
