// Stand-in for the community JSONObject library's JSONObject: a JSON tree that parses text
// (through System.Text.Json) and prints it back, with numbers in the invariant culture.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public delegate void FieldNotFound(string name);

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public float n;
	public bool b;

	public JSONObject()
	{
	}

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.ARRAY || t == Type.OBJECT)
			list = new List<JSONObject>();
		if (t == Type.OBJECT)
			keys = new List<string>();
	}

	public JSONObject(Dictionary<string, string> dic) : this(Type.OBJECT)
	{
		foreach (KeyValuePair<string, string> kv in dic)
			AddField(kv.Key, kv.Value);
	}

	// Text that isn't JSON gives a NULL object, with a warning.
	public static JSONObject Create(string val)
	{
		if (string.IsNullOrEmpty(val))
			return new JSONObject();
		try
		{
			JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(val, options))
				return FromElement(doc.RootElement);
		}
		catch (JsonException e)
		{
			Debug.LogWarning("JSONObject: improper JSON: " + e.Message);
			return new JSONObject();
		}
	}

	static JSONObject FromElement(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				JSONObject obj = new JSONObject(Type.OBJECT);
				foreach (JsonProperty p in e.EnumerateObject())
					obj.AddField(p.Name, FromElement(p.Value));
				return obj;
			case JsonValueKind.Array:
				JSONObject arr = new JSONObject(Type.ARRAY);
				foreach (JsonElement item in e.EnumerateArray())
					arr.Add(FromElement(item));
				return arr;
			case JsonValueKind.String:
				return StringObject(e.GetString());
			case JsonValueKind.Number:
				return NumberObject((float)e.GetDouble());
			case JsonValueKind.True:
			case JsonValueKind.False:
				JSONObject bo = new JSONObject(Type.BOOL);
				bo.b = e.ValueKind == JsonValueKind.True;
				return bo;
			default:
				return new JSONObject();
		}
	}

	static JSONObject StringObject(string val)
	{
		JSONObject o = new JSONObject(Type.STRING);
		o.str = val;
		return o;
	}

	static JSONObject NumberObject(float val)
	{
		JSONObject o = new JSONObject(Type.NUMBER);
		o.n = val;
		return o;
	}

	public JSONObject this[int index]
	{
		get { return list[index]; }
	}

	// Makes this an array (from NULL or any other type) and appends the element.
	public void Add(JSONObject obj)
	{
		if (type != Type.ARRAY)
		{
			type = Type.ARRAY;
			keys = null;
			if (list == null)
				list = new List<JSONObject>();
		}
		list.Add(obj ?? new JSONObject());
	}

	// Makes this an object (an array's elements are keyed by their index) and appends the field;
	// a null value is a JSON null.
	public void AddField(string name, JSONObject obj)
	{
		if (type != Type.OBJECT)
		{
			keys = new List<string>();
			if (type == Type.ARRAY)
			{
				for (int i = 0; i < list.Count; i++)
					keys.Add(i.ToString(CultureInfo.InvariantCulture));
			}
			else
				list = new List<JSONObject>();
			type = Type.OBJECT;
		}
		keys.Add(name);
		list.Add(obj ?? new JSONObject());
	}

	public void AddField(string name, string val)
	{
		AddField(name, val == null ? null : StringObject(val));
	}

	public void AddField(string name, float val)
	{
		AddField(name, NumberObject(val));
	}

	public void AddField(string name, int val)
	{
		AddField(name, NumberObject(val));
	}

	// The first field of that name, or null when there is none (or this isn't an object).
	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT)
			return null;
		int index = keys.IndexOf(name);
		return index >= 0 ? list[index] : null;
	}

	// Each GetField(ref ...) sets the variable only when the field is there with that kind of
	// value; otherwise it calls fail (if any) and returns false.
	JSONObject Find(string name, Type t, FieldNotFound fail)
	{
		JSONObject o = GetField(name);
		if (o != null && o.type == t)
			return o;
		if (fail != null)
			fail(name);
		return null;
	}

	public bool GetField(ref float field, string name, FieldNotFound fail = null)
	{
		JSONObject o = Find(name, Type.NUMBER, fail);
		if (o != null)
			field = o.n;
		return o != null;
	}

	public bool GetField(ref int field, string name, FieldNotFound fail = null)
	{
		JSONObject o = Find(name, Type.NUMBER, fail);
		if (o != null)
			field = (int)o.n;
		return o != null;
	}

	public bool GetField(ref string field, string name, FieldNotFound fail = null)
	{
		JSONObject o = Find(name, Type.STRING, fail);
		if (o != null)
			field = o.str;
		return o != null;
	}

	// The object's string, number and bool fields as text; null for anything but an object.
	public Dictionary<string, string> ToDictionary()
	{
		if (type != Type.OBJECT)
			return null;
		Dictionary<string, string> result = new Dictionary<string, string>();
		for (int i = 0; i < list.Count; i++)
		{
			JSONObject val = list[i];
			if (val.type == Type.STRING)
				result[keys[i]] = val.str;
			else if (val.type == Type.NUMBER)
				result[keys[i]] = val.n.ToString(CultureInfo.InvariantCulture);
			else if (val.type == Type.BOOL)
				result[keys[i]] = val.b ? "true" : "false";
		}
		return result;
	}

	public string print(bool pretty = false)
	{
		StringBuilder sb = new StringBuilder();
		Print(sb, pretty, 0);
		return sb.ToString();
	}

	public override string ToString()
	{
		return print();
	}

	public string ToString(bool pretty)
	{
		return print(pretty);
	}

	void Print(StringBuilder sb, bool pretty, int depth)
	{
		switch (type)
		{
			case Type.STRING:
				PrintString(sb, str);
				break;
			case Type.NUMBER:
				sb.Append(n.ToString(CultureInfo.InvariantCulture));
				break;
			case Type.BOOL:
				sb.Append(b ? "true" : "false");
				break;
			case Type.OBJECT:
			case Type.ARRAY:
				bool isObject = type == Type.OBJECT;
				sb.Append(isObject ? '{' : '[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0)
						sb.Append(',');
					if (pretty)
						sb.Append('\n').Append('\t', depth + 1);
					if (isObject)
					{
						PrintString(sb, keys[i]);
						sb.Append(pretty ? " : " : ":");
					}
					list[i].Print(sb, pretty, depth + 1);
				}
				if (pretty && list.Count > 0)
					sb.Append('\n').Append('\t', depth);
				sb.Append(isObject ? '}' : ']');
				break;
			default:
				sb.Append("null");
				break;
		}
	}

	static void PrintString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					else
						sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}
