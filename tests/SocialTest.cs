using System;
using System.Collections.Generic;
using System.Reflection;
using Parse;

// The tests of Facebook and the services around the game, whose memory is reset before and after each test.
public abstract class SocialTest : GameTest, IDisposable
{
	protected const string LocalUser = "100000000000001";

	protected SocialTest()
	{
		Reset();
	}

	// Logged out of Facebook again for the tests that follow.
	void IDisposable.Dispose()
	{
		Reset();
		Dispose();
	}

	// The services' memory and the game's friend caches, which last as long as the process.
	public static void Reset()
	{
		FB.ResetForTest();
		ParseObject.ResetStoreForTest();
		ParseConfig.SetServerValuesForTest(new Dictionary<string, object>());
		foreach (string name in new[] { "m_FacebookFriends", "m_FriendsInCache", "m_FriendsUsersInCache" })
		{
			FieldInfo f = typeof(FriendManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
			f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : new Dictionary<string, FacebookFriend>());
		}
		FriendManager.FriendProfilePictures.Clear();
		ParseQueries.CachedUsersPOFromParse.Clear();
	}
}
