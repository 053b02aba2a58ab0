// Stand-in for the community JSONObject library's JSONTemplates: vectors to and from JSON objects
// with x, y (and z) fields; a missing field reads as 0.
using UnityEngine;

public static class JSONTemplates
{
	public static JSONObject FromVector3(Vector3 v)
	{
		JSONObject o = new JSONObject(JSONObject.Type.OBJECT);
		o.AddField("x", v.x);
		o.AddField("y", v.y);
		o.AddField("z", v.z);
		return o;
	}

	public static Vector3 ToVector3(JSONObject obj)
	{
		Vector3 v = Vector3.zero;
		obj.GetField(ref v.x, "x");
		obj.GetField(ref v.y, "y");
		obj.GetField(ref v.z, "z");
		return v;
	}

	public static Vector2 ToVector2(JSONObject obj)
	{
		Vector2 v = Vector2.zero;
		obj.GetField(ref v.x, "x");
		obj.GetField(ref v.y, "y");
		return v;
	}
}
