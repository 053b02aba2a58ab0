// Stand-in for UnityEngine.Object: names, instance ids, Destroy at the end of the frame, DestroyImmediate,
// Instantiate (a copy of the object, its children and its components' fields), Find*OfType, DontDestroyOnLoad,
// and Unity's rule that a destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int s_NextInstanceID;
		private int m_InstanceID;
		private string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DestroyPending;

		public Object()
		{
			m_InstanceID = ++s_NextInstanceID;
		}

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && this == null;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Runtime.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Runtime.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original);
		}

		// Copies a plain asset (material, mesh, texture, scriptable object).
		internal virtual Object CloneAsset()
		{
			Object clone = (Object)MemberwiseClone();
			clone.m_InstanceID = ++s_NextInstanceID;
			return clone;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Runtime.FindObjects(type))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(Runtime.FindObjects(type));
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = found[i];
			return result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}
	}
}
