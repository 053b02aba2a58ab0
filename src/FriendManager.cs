/*
 * A static cache of the player's Facebook friends and their game progress from Parse, used to
 * place friend miniatures on the world map. UpdateFacebookFriends spawns the updater prefab,
 * builds the friend list on its first run, and refetches the Parse users once 300 seconds have
 * passed since they were last cached. Ready is true only when both the Facebook list and the Parse
 * progress are in, and SetMiniaturesOnRegionPins does nothing before that. UsersBeingFilled counts
 * the Parse users still expected, and its setter sets the Parse flag to ready exactly when the
 * count is zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class FriendManager : MonoBehaviour {

	public static float TimeBetweenProgressionReCache = 300.0f; // 5 minutes
	public static Dictionary<string, Texture> FriendProfilePictures = new Dictionary<string, Texture>();
	
	private static bool m_Ready = false;
	
	private static Dictionary<string, FacebookFriend> m_FacebookFriends = new Dictionary<string, FacebookFriend>();
	private static bool m_FriendsInCache = false;
	private static bool m_FriendsUsersInCache = false;

	public static Dictionary<string, FacebookFriend> FacebookFriends { 

		get
		{
			return m_FacebookFriends;
		}
	}

	public static bool Ready { 
		get
		{
			return m_FriendsInCache && m_FriendsUsersInCache;
		}
	}

    public static void UpdateFacebookFriends()
    {
        GameObject.Instantiate(Resources.Load("Friend Miniature Updater"));
		// The list is built only while it is empty; both caches start loading here.
		if(m_FacebookFriends.Count == 0)
		{
			Debug.LogWarning ("CACHING Facebook Friends");
            CacheFriendsFromFacebook();
            CacheUsersFromParse ();
		}

        // Recache users to have refreshed progression info for each friend
		if(Time.time > (ParseQueries.CachedUsersPOAt + TimeBetweenProgressionReCache))
		{
			Debug.LogWarning ("CACHING Users From Parse");
			CacheUsersFromParse ();
		}
	}

	private static void SetCacheFriendsReady(bool state)
	{
		m_FriendsInCache = state;
	}

	public static void SetCacheParseUsersReady(bool state)
	{
		m_FriendsUsersInCache = state;
	}

	public static void CacheFriendsFromFacebook()
	{
		if (!FB.IsLoggedIn)
        {
            Debug.LogWarning ("[FriendManager] Can't retrieve friends from Facebook because you're not logged in.");
            return;
        }
        SetCacheFriendsReady(false);
        
		
		// Needs FacebookConnexionManager.friends, which is filled by a successful APICallback.
		foreach(Dictionary<string, object> f in FacebookConnexionManager.friends)
		{
			string facebookId = (string)f["id"];
			
			FacebookFriend friend = new FacebookFriend(facebookId, (string)f["first_name"]);
			friend.SetPictureFromID();
			m_FacebookFriends[facebookId] = friend;
		}
		
        // The player is added as an entry too, named with the first name from the profile, so the
        // player's picture is loaded like a friend's.
        FacebookFriend user = new FacebookFriend(FB.UserId, FacebookConnexionManager.profile["first_name"]);
        user.SetPictureFromID();
        m_FacebookFriends[FB.UserId] = user;
        SetCacheFriendsReady(true);
    }

	public static void CacheUsersFromParse()
	{
		if (!FB.IsLoggedIn)
        {
            Debug.LogWarning ("[FriendManager] Can't retrieve friends from Facebook because you're not logged in.");
            return;
        }
        SetCacheParseUsersReady(false);
		// The id list includes the player. SetFriendUsersFromParseObjects runs once the Parse
		// users are cached.
		ParseQueries.GetUsersPOFromParse(GetFriendsFacebookIDs(), SetFriendUsersFromParseObjects);
	}

	public static List<string> GetFriendsFacebookIDs()
	{
		List<string> l = new List<string>();
		
		if(!FB.IsLoggedIn)
		{
			Debug.LogWarning("[User] GetFriendsFacebookIDs : Not logged into Facebook. Can't retrieve friends ids.");
			return l;
		}

		foreach(Dictionary<string, object> f in FacebookConnexionManager.friends)
		{
			l.Add((string)f["id"]);
		}

		// The player's own id is added after the friends' ids.
		l.Add(FB.UserId);
		
		return l;
	}

	public static int UsersBeingFilled
	{
		get {
			return m_UsersBeingFilled;
		}

		set {
			m_UsersBeingFilled = value;
			if(m_UsersBeingFilled==0)
				SetCacheParseUsersReady(true);
			else
				SetCacheParseUsersReady(false);
		}
	}

	static int m_UsersBeingFilled = 0;
	
	public static void SetFriendUsersFromParseObjects()
	{
		SetCacheParseUsersReady(false);
		// Starts the counter at the number of cached Parse users. This method lowers it only for
		// users that lack a Progression object.
		UsersBeingFilled = ParseQueries.CachedUsersPOFromParse.Count;
		foreach(KeyValuePair<string, FacebookFriend> kvp in m_FacebookFriends)
		{			
			if(ParseQueries.CachedUsersPOFromParse.ContainsKey(kvp.Key))
			{
				Parse.ParseObject progressionPO;
				ParseQueries.CachedUsersPOFromParse[kvp.Key].TryGetValue<Parse.ParseObject>("Progression", out progressionPO);
				if(progressionPO!=null)
				{
					var task = Parse.ParseExtensions.FetchAsync<Parse.ParseObject>(progressionPO);
					// Wait blocks until the fetch and the progression update have finished, so
					// friends are filled one after another on the calling thread.
					task.ContinueWith(t => {
						kvp.Value.UserProfile.SetProgressionFromParseObject(progressionPO);
					}).Wait();
				}
				else
				{
					Debug.LogError("Can't get progression parse object");
					UsersBeingFilled--;
				}
			}
		}
	}

	/// <summary>
	/// CALLED FROM FRIEND MINIATURE UPDATER
	/// </summary>
	public static void SetMiniaturesOnRegionPins()
	{
		if(!Ready)
		{
			return;
		}
		
		foreach(KeyValuePair<string, FacebookFriend> kvp in m_FacebookFriends)
		{
			if(kvp.Key.Equals(FB.UserId))
				break;

			int LastUnlockedRegionID = -1;
			int LastUnlockedSpotID = -1;
			
			if(ParseQueries.CachedUsersPOFromParse.ContainsKey(kvp.Key))
			{
				if(!ParseQueries.CachedUsersPOFromParse[kvp.Key].TryGetValue<int>("LastUnlockedRegionID", out LastUnlockedRegionID))
					LastUnlockedRegionID = -1;
				if(!ParseQueries.CachedUsersPOFromParse[kvp.Key].TryGetValue<int>("LastUnlockedSpotID", out LastUnlockedSpotID))
					LastUnlockedSpotID = -1;
				
				// When no unlocked region or spot is stored, the last played region or spot is
				// used instead.
				if(LastUnlockedRegionID == -1 && !ParseQueries.CachedUsersPOFromParse[kvp.Key].TryGetValue<int>("LastPlayedRegionID", out LastUnlockedRegionID))
					LastUnlockedRegionID = -1;
				
				if(LastUnlockedSpotID == -1 && !ParseQueries.CachedUsersPOFromParse[kvp.Key].TryGetValue<int>("LastPlayedSpotID", out LastUnlockedSpotID))
					LastUnlockedSpotID = -1;
			}
			
			// Friends with no known region get no miniature.
			if(LastUnlockedRegionID==-1)
			{
				continue;
			}
			else
			{
				Enumerations.RegionID rid = (Enumerations.RegionID)LastUnlockedRegionID;
				if(rid!=Enumerations.RegionID.undefined)
				{
					WorldMap.Instance.GetRegionMapFromID(rid).AddMiniature(kvp.Value);
					// A spot miniature is added only when a spot id is known and WorldMap finds
					// that spot.
					if(LastUnlockedSpotID!=-1)
					{
						if(WorldMap.Instance.GetSpotFromID(LastUnlockedSpotID) != null)
							WorldMap.Instance.GetSpotFromID(LastUnlockedSpotID).AddMiniature(kvp.Value);
						else
							Debug.LogWarning("[FriendManager] No region found for id : " + rid);
					}
				}
			}
		}
		
	}
}
