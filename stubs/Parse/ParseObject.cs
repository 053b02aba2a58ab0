// Stand-in for the Parse SDK's ParseObject (the game's backend server): a plain service kept in memory for
// one process. SaveAsync stores a copy of the object's values in a table per class; queries read that table.
// Tasks complete at once. A test or the Player may put the server's objects there from a JSON file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		// The "server": class name -> objectId -> the values saved last. Locked, since the game reads
		// it from task continuations on other threads.
		internal static readonly Dictionary<string, Dictionary<string, Dictionary<string, object>>> s_Store =
			new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
		static int s_LastId;

		internal readonly string m_ClassName;
		Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public ParseObject(string className)
		{
			m_ClassName = className;
		}

		public string ObjectId { get; private set; }

		// Missing keys throw KeyNotFoundException, as in Parse.
		public object this[string key]
		{
			get { return m_Values[key]; }
			set { m_Values[key] = value; }
		}

		public T Get<T>(string key)
		{
			return ConvertTo<T>(this[key]);
		}

		public bool TryGetValue<T>(string key, out T result)
		{
			return TryGetValue(m_Values, key, out result);
		}

		public void AddUniqueToList(string key, object value)
		{
			AddRangeUniqueToList(key, new object[] { value });
		}

		public void AddRangeUniqueToList<T>(string key, IEnumerable<T> values)
		{
			object old;
			List<object> list = m_Values.TryGetValue(key, out old) && old is IEnumerable && !(old is string)
				? new List<object>(((IEnumerable)old).Cast<object>())
				: new List<object>();
			foreach (T value in values)
			{
				if (!list.Exists(o => ValuesEqual(o, value)))
					list.Add(value);
			}
			m_Values[key] = list;
		}

		public Task SaveAsync()
		{
			lock (s_Store)
			{
				if (ObjectId == null)
					ObjectId = "o" + Interlocked.Increment(ref s_LastId).ToString("D9");
				Table(m_ClassName)[ObjectId] = new Dictionary<string, object>(m_Values);
			}
			return Task.CompletedTask;
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		// Test-only (not Parse's API): empties the in-memory server.
		public static void ResetStoreForTest()
		{
			lock (s_Store)
				s_Store.Clear();
		}

		// Test-only (not Parse's API): objects put on the server from a JSON file laid out as
		// { "<class>": { "<objectId>": { "<key>": <value>, ... } } }, where
		// { "__type": "Pointer", "className": "<class>", "objectId": "<id>" } points to another object.
		public static void LoadStoreForTest(string path)
		{
			using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(path)))
			{
				lock (s_Store)
				{
					foreach (JsonProperty table in json.RootElement.EnumerateObject())
						foreach (JsonProperty row in table.Value.EnumerateObject())
							Table(table.Name)[row.Name] = (Dictionary<string, object>)FromJson(row.Value);
				}
			}
		}

		internal static object FromJson(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt32(out int i) ? (object)i : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Array: return e.EnumerateArray().Select(FromJson).ToList();
				case JsonValueKind.Object:
					if (e.TryGetProperty("__type", out JsonElement type) && type.GetString() == "Pointer")
					{
						ParseObject pointer = new ParseObject(e.GetProperty("className").GetString());
						pointer.ObjectId = e.GetProperty("objectId").GetString();
						return pointer;
					}
					Dictionary<string, object> map = new Dictionary<string, object>();
					foreach (JsonProperty field in e.EnumerateObject())
						map[field.Name] = FromJson(field.Value);
					return map;
				default: return null;
			}
		}

		internal static Dictionary<string, Dictionary<string, object>> Table(string className)
		{
			Dictionary<string, Dictionary<string, object>> table;
			if (!s_Store.TryGetValue(className, out table))
			{
				table = new Dictionary<string, Dictionary<string, object>>();
				s_Store[className] = table;
			}
			return table;
		}

		// A fresh object holding a saved row, as a query returns it.
		internal static ParseObject FromRow(string className, string objectId, Dictionary<string, object> row)
		{
			ParseObject o = new ParseObject(className);
			o.ObjectId = objectId;
			o.m_Values = new Dictionary<string, object>(row);
			return o;
		}

		// Reads the saved values back over this object's; false when the server has no such object.
		internal bool FetchFromStore()
		{
			lock (s_Store)
			{
				Dictionary<string, object> row;
				if (ObjectId == null || !Table(m_ClassName).TryGetValue(ObjectId, out row))
					return false;
				m_Values = new Dictionary<string, object>(row);
				return true;
			}
		}

		// The value of a key as queries see it; "objectId" is the object's id.
		internal bool TryGetRaw(string key, out object value)
		{
			if (key == "objectId")
			{
				value = ObjectId;
				return ObjectId != null;
			}
			return m_Values.TryGetValue(key, out value);
		}

		// Equality as the server compares values: pointers by class and id, numbers by value.
		internal static bool ValuesEqual(object a, object b)
		{
			ParseObject pa = a as ParseObject;
			ParseObject pb = b as ParseObject;
			if (pa != null || pb != null)
				return pa != null && pb != null && pa.ObjectId != null && pa.ObjectId == pb.ObjectId && pa.m_ClassName == pb.m_ClassName;
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
			return Equals(a, b);
		}

		internal static bool IsNumber(object o)
		{
			return o != null && o.GetType().IsPrimitive && !(o is bool) && !(o is char);
		}

		// The value of key in values as a T; false when it is missing or doesn't convert.
		internal static bool TryGetValue<T>(Dictionary<string, object> values, string key, out T result)
		{
			object value;
			if (values.TryGetValue(key, out value))
			{
				try
				{
					result = ConvertTo<T>(value);
					return true;
				}
				catch (InvalidCastException)
				{
				}
			}
			result = default(T);
			return false;
		}

		// Conversions as Parse makes them: numbers to any number type, enums from numbers, lists to
		// List<object>, maps to Dictionary<string, object>; anything else must already be a T.
		internal static T ConvertTo<T>(object value)
		{
			Type t = typeof(T);
			if (value is T)
				return (T)value;
			if (value == null)
			{
				if (!t.IsValueType)
					return default(T);
				throw new InvalidCastException("Can't convert null to " + t.Name + ".");
			}
			if (t.IsEnum && IsNumber(value))
				return (T)Enum.ToObject(t, value);
			if (IsNumber(value) && t.IsPrimitive)
				return (T)Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
			IDictionary map = value as IDictionary;
			if (map != null && t.IsAssignableFrom(typeof(Dictionary<string, object>)))
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (DictionaryEntry e in map)
					d[e.Key.ToString()] = e.Value;
				return (T)(object)d;
			}
			if (value is IEnumerable && !(value is string) && t.IsAssignableFrom(typeof(List<object>)))
				return (T)(object)new List<object>(((IEnumerable)value).Cast<object>());
			return (T)value;
		}
	}
}
