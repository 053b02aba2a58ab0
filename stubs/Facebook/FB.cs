// Stand-in for the Facebook Unity SDK 6.x's FB (the sign-in service): a plain service for one local user.
// Init and Login succeed at once; API answers Graph-style JSON from this stand-in's own memory (that user, the
// permissions granted at login, the friends and app requests a test or an AppRequest put there); AppRequest
// and Feed record what they send. Callbacks run at once. A test may have the player cancel a login or the
// network fail a number of API calls.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using Facebook;

public static class FB
{
	// The one local user that Login signs in.
	const string LocalUserId = "100000000000001";
	const string LocalUserFirstName = "Player";

	static bool s_LoggedIn;
	static List<string> s_Permissions = new List<string>();
	static int s_LastRequestId;
	static bool s_CancelNextLogin;
	static int s_FailingApiCalls;
	static readonly List<Dictionary<string, object>> s_Friends = new List<Dictionary<string, object>>();
	static readonly Dictionary<string, string> s_PictureUrls = new Dictionary<string, string>();
	// The app requests sent to the local user, as /me/apprequests lists them.
	static readonly List<Dictionary<string, object>> s_Requests = new List<Dictionary<string, object>>();

	// Stand-in only: the parameters of each AppRequest and Feed dialog sent, in order, for tests to read.
	public static readonly List<Dictionary<string, object>> SentAppRequests = new List<Dictionary<string, object>>();
	public static readonly List<Dictionary<string, object>> SentFeeds = new List<Dictionary<string, object>>();

	public static bool IsLoggedIn
	{
		get { return s_LoggedIn; }
	}

	public static string UserId
	{
		get { return s_LoggedIn ? LocalUserId : ""; }
	}

	public static string AccessToken
	{
		get { return s_LoggedIn ? "local-access-token" : ""; }
	}

	public static DateTime AccessTokenExpiresAt { get; private set; }

	public static string AppId
	{
		get { return "0"; }
	}

	public static void Init(InitDelegate onInitComplete)
	{
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		if (s_CancelNextLogin)
		{
			s_CancelNextLogin = false;
			Answer(callback, Json(new Dictionary<string, object> { { "is_logged_in", false }, { "cancelled", true } }));
			return;
		}
		s_LoggedIn = true;
		s_Permissions = new List<string>();
		foreach (string p in (scope ?? "").Split(','))
		{
			if (p.Trim() != "")
				s_Permissions.Add(p.Trim());
		}
		AccessTokenExpiresAt = DateTime.Now.AddDays(60);
		Answer(callback, Json(new Dictionary<string, object> {
			{ "is_logged_in", true },
			{ "user_id", LocalUserId },
			{ "access_token", AccessToken },
		}));
	}

	public static void Logout()
	{
		s_LoggedIn = false;
		s_Permissions = new List<string>();
	}

	// Graph paths answered: me (the user, permissions and friends), me/apprequests, <id>/picture, and a
	// request id (GET reads it, DELETE removes it). Anything else is an error, as is any call while logged out.
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		if (!s_LoggedIn)
		{
			Answer(callback, null, "An active access token must be used to query information about the current user.");
			return;
		}
		if (s_FailingApiCalls > 0)
		{
			s_FailingApiCalls--;
			Answer(callback, null, "Network error");
			return;
		}
		string path = query.Split('?')[0].Trim('/');
		string[] parts = path.Split('/');
		if (parts.Length >= 2 && parts[parts.Length - 1] == "picture")
		{
			Answer(callback, Json(new Dictionary<string, object> { { "data", Picture(parts[parts.Length - 2]) } }));
			return;
		}
		if (method == HttpMethod.GET && path == "me")
		{
			List<object> granted = new List<object>();
			foreach (string p in s_Permissions)
				granted.Add(new Dictionary<string, object> { { "permission", p }, { "status", "granted" } });
			Answer(callback, Json(new Dictionary<string, object> {
				{ "id", LocalUserId },
				{ "first_name", LocalUserFirstName },
				{ "permissions", new Dictionary<string, object> { { "data", granted } } },
				{ "friends", new Dictionary<string, object> { { "data", s_Friends } } },
			}));
			return;
		}
		if (method == HttpMethod.GET && path == "me/apprequests")
		{
			Answer(callback, Json(new Dictionary<string, object> { { "data", s_Requests } }));
			return;
		}
		Dictionary<string, object> request = s_Requests.Find(r => (string)r["id"] == path);
		if (request != null && method == HttpMethod.GET)
		{
			Answer(callback, Json(request));
			return;
		}
		if (request != null && method == HttpMethod.DELETE)
		{
			s_Requests.Remove(request);
			Answer(callback, Json(new Dictionary<string, object> { { "success", true } }));
			return;
		}
		Answer(callback, null, "Unsupported " + method.ToString().ToLowerInvariant() + " request: " + path);
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		SendRequest(message, null, null, to, data, title, callback);
	}

	public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data, string title, FacebookDelegate callback)
	{
		SendRequest(message, actionType.ToString(), objectId, to, data, title, callback);
	}

	public static void AppRequest(string message, OGActionType actionType, string objectId, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		SendRequest(message, actionType.ToString(), objectId, null, data, title, callback);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
	{
		SentFeeds.Add(new Dictionary<string, object> {
			{ "to", toId },
			{ "link", link },
			{ "link_name", linkName },
			{ "link_caption", linkCaption },
			{ "link_description", linkDescription },
			{ "picture", picture },
		});
	}

	// With no recipients given, the dialog's friend picker is taken as picking every friend.
	static void SendRequest(string message, string actionType, string objectId, string[] to, string data, string title, FacebookDelegate callback)
	{
		List<string> recipients = new List<string>();
		if (to != null)
			recipients.AddRange(to);
		else
			s_Friends.ForEach(f => recipients.Add((string)f["id"]));
		string id = (++s_LastRequestId).ToString();
		SentAppRequests.Add(new Dictionary<string, object> {
			{ "request", id },
			{ "message", message },
			{ "to", recipients.ToArray() },
			{ "action_type", actionType },
			{ "object_id", objectId },
			{ "data", data },
			{ "title", title },
		});
		if (recipients.Contains(LocalUserId))
			AddRequest(id, LocalUserId, LocalUserFirstName, data, message);
		Answer(callback, Json(new Dictionary<string, object> { { "request", id }, { "to", recipients } }));
	}

	static void AddRequest(string id, string fromId, string fromName, string data, string message)
	{
		s_Requests.Add(new Dictionary<string, object> {
			{ "id", id },
			{ "from", new Dictionary<string, object> { { "id", fromId }, { "name", fromName } } },
			{ "to", new Dictionary<string, object> { { "id", LocalUserId }, { "name", LocalUserFirstName } } },
			{ "message", message },
			{ "data", data },
		});
	}

	static Dictionary<string, object> Picture(string userId)
	{
		string url;
		if (!s_PictureUrls.TryGetValue(userId, out url))
			url = "https://picture.invalid/" + userId + ".jpg";
		return new Dictionary<string, object> { { "url", url }, { "is_silhouette", false } };
	}

	static string Json(object value)
	{
		return JsonSerializer.Serialize(value, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
	}

	static void Answer(FacebookDelegate callback, string text, string error = null)
	{
		if (callback != null)
			callback(new FBResult(error == null ? text : Json(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", error } } } }), error));
	}

	// Test-only (not the SDK's API): a friend of the local user, as the Graph API would list them, with the
	// address of their picture (by default one that no network reaches).
	public static void AddFriendForTest(string id, string firstName, string pictureUrl = null)
	{
		if (pictureUrl != null)
			s_PictureUrls[id] = pictureUrl;
		s_Friends.Add(new Dictionary<string, object> { { "first_name", firstName }, { "id", id }, { "picture", new Dictionary<string, object> { { "data", Picture(id) } } } });
	}

	// Test-only (not the SDK's API): an app request sent to the local user by fromId; returns its id.
	public static string AddAppRequestForTest(string fromId, string fromName, string data, string message = "")
	{
		string id = (++s_LastRequestId).ToString();
		AddRequest(id, fromId, fromName, data, message);
		return id;
	}

	// Test-only (not the SDK's API): the player cancels the next login dialog.
	public static void CancelNextLoginForTest()
	{
		s_CancelNextLogin = true;
	}

	// Test-only (not the SDK's API): the next count API calls fail, as with no network.
	public static void FailNextApiCallsForTest(int count)
	{
		s_FailingApiCalls = count;
	}

	// Test-only (not the SDK's API): logs out and forgets friends, requests and what was sent.
	public static void ResetForTest()
	{
		s_CancelNextLogin = false;
		s_FailingApiCalls = 0;
		Logout();
		s_Friends.Clear();
		s_PictureUrls.Clear();
		s_Requests.Clear();
		SentAppRequests.Clear();
		SentFeeds.Clear();
	}
}
