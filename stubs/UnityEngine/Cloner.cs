// Stand-in for the copy that Object.Instantiate makes: the object, its children and its components' fields as
// Unity serializes them (public or [SerializeField], serializable types), references inside the copy pointing
// at the copy's own objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			GameObject source = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			Runtime.BeginLayout();
			GameObject copy;
			try
			{
				copy = CopyHierarchy(source, null, map);
				copy.name = source.name + "(Clone)";
				// A copy of a registered prefab is made active here even when the prefab's own
				// activeSelf is false; Unity's Instantiate keeps the prefab's activeSelf, so an
				// inactive prefab gives an inactive copy.
				if (source.m_IsAsset) SetActiveSelf(copy, true);
				foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
			}
			finally
			{
				Runtime.EndLayout();
			}
			return go != null ? (Object)copy : map[comp];
		}

		private static void SetActiveSelf(GameObject go, bool value)
		{
			if (go.activeSelf != value) go.SetActive(value);
		}

		private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component cc = Runtime.CreateComponent(copy, c.GetType(), false);
				if (cc != null) map[c] = cc;
			}
			foreach (Transform child in source.transform.m_Children)
				CopyHierarchy(child.gameObject, copy.transform, map);
			return copy;
		}

		private static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (!engine && !IsSerialized(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		private static bool IsSerialized(FieldInfo f)
		{
			if (f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return IsSerializableType(f.FieldType);
		}

		private static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsGenericType || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsValueType && IsEngineType(t)) return true;
			return t.IsSerializable && t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System.");
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, bool shallow)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map, shallow), i);
				return copy;
			}
			if (value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map, shallow));
				return copy;
			}
			if (shallow || !t.IsSerializable) return value;
			object clone = Activator.CreateInstance(t, true);
			CopyFields(value, clone, map);
			return clone;
		}

		private class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
			public int GetHashCode(Object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
		}
	}
}
