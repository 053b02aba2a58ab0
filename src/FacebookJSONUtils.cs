using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Reads the Graph API replies the game asks for: the user's profile, friends and permissions from one
/// "me" reply, and a picture's address from a "&lt;id&gt;/picture" reply.
/// </summary>
public static class FacebookJSONUtils
{
	/// <summary>
	/// The reply's text fields, such as "id" and "first_name".
	/// </summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		Dictionary<string, object> reply = Json.Deserialize(response) as Dictionary<string, object>;
		if (reply == null)
		{
			return profile;
		}
		foreach (KeyValuePair<string, object> field in reply)
		{
			if (field.Value is string)
			{
				profile[field.Key] = (string)field.Value;
			}
		}
		return profile;
	}

	/// <summary>
	/// The entries of "friends"."data", each a Dictionary&lt;string, object&gt; with "id" and "first_name";
	/// empty when the reply has none.
	/// </summary>
	public static List<object> DeserializeJSONFriends(string response)
	{
		return GetData(response, "friends") ?? new List<object>();
	}

	/// <summary>
	/// The entries of "permissions"."data", each with "permission" and "status".
	/// </summary>
	public static List<object> DeserializeJSONPermissions(string response)
	{
		return GetData(response, "permissions") ?? new List<object>();
	}

	/// <summary>
	/// Each permission's name, with true when its status is "granted".
	/// </summary>
	public static Dictionary<string, bool> GetPermissionsFromList(List<object> permissionList)
	{
		Dictionary<string, bool> permissions = new Dictionary<string, bool>();
		foreach (object entry in permissionList)
		{
			Dictionary<string, object> permission = entry as Dictionary<string, object>;
			if (permission != null && permission.ContainsKey("permission"))
			{
				permissions[(string)permission["permission"]] = "granted".Equals(permission["status"]);
			}
		}
		return permissions;
	}

	/// <summary>
	/// The Graph path that answers with the address of the user's picture, at that size or of that type
	/// ("square", "small", "normal", "large") when given.
	/// </summary>
	public static string GetPictureURL(string facebookID, int? width, int? height, string type)
	{
		string url = facebookID + "/picture?redirect=false";
		if (width != null)
		{
			url += "&width=" + width.Value;
		}
		if (height != null)
		{
			url += "&height=" + height.Value;
		}
		if (type != null)
		{
			url += "&type=" + type;
		}
		return url;
	}

	/// <summary>
	/// The address in a picture reply ("data"."url"), or null.
	/// </summary>
	public static string DeserializePictureURLString(string response)
	{
		Dictionary<string, object> reply = Json.Deserialize(response) as Dictionary<string, object>;
		if (reply == null || !reply.ContainsKey("data"))
		{
			return null;
		}
		Dictionary<string, object> picture = reply["data"] as Dictionary<string, object>;
		if (picture == null || !picture.ContainsKey("url"))
		{
			return null;
		}
		return picture["url"] as string;
	}

	public static void LogError(string message)
	{
		Debug.LogError("[Facebook] " + message);
	}

	// The "data" list of one field of the reply, or null.
	private static List<object> GetData(string response, string field)
	{
		Dictionary<string, object> reply = Json.Deserialize(response) as Dictionary<string, object>;
		if (reply == null || !reply.ContainsKey(field))
		{
			return null;
		}
		Dictionary<string, object> fieldObject = reply[field] as Dictionary<string, object>;
		if (fieldObject == null || !fieldObject.ContainsKey("data"))
		{
			return null;
		}
		return fieldObject["data"] as List<object>;
	}
}
