/*
 * Fetches Facebook friends' scores for one spot from Parse and logs them. It needs a Facebook
 * login and the user_friends permission. Without the permission it starts a login that asks for it
 * and returns, so the call has to be made again afterwards. Friend ids feed a User query nested
 * inside a SpotResult query sorted by descending score. Results arrive asynchronously and are only
 * logged.
 */
using Parse;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardGetter : Singleton<LeaderboardGetter> {

    private void Awake() { }

    public bool IsAvailable()
    {
        return FB.IsLoggedIn;
    }

    public bool HasFriendsPermission()
    {
        return Singleton<FacebookConnexionManager>.Instance.HasPermission("user_friends");
    }

    public void GetAllFriendScoresForSpot(int spotID)
    {
        if (!FB.IsLoggedIn)
            return;

		if (!this.HasFriendsPermission())
		{
			Singleton<FacebookConnexionManager>.Instance.LogIn("user_friends");
			return;
		}

        List<string> _friendsIDs = new List<string>();
        foreach (var item in FacebookConnexionManager.friends)
        {
            // Each friend entry is cast to a dictionary. An entry lacking "id" or "first_name"
            // throws here.
            Dictionary<string, object> _friend = (Dictionary<string, object>)item;
            _friendsIDs.Add(_friend["id"].ToString());

            Debug.Log("Added this friend : " + _friend["first_name"].ToString() + " with ID : " + _friend["id"].ToString());
        }

        // Inner query matches the users whose facebookId belongs to a friend; it is used to filter
        // SpotResult by UserID.
        ParseQuery<ParseObject> _innerQueryInitialiser = ParseObject.GetQuery("User")
            .WhereContainedIn("facebookId", _friendsIDs);

        // Keeps SpotResult rows for this spot whose UserID equals the UserID of a User row
        // returned by the friend query.
        ParseQuery<ParseObject> _innerQueryScore = ParseObject.GetQuery("SpotResult")
                                                              .WhereEqualTo("SpotID", spotID)
                                                              .WhereMatchesKeyInQuery("UserID", "UserID", _innerQueryInitialiser)
                                                              .OrderByDescending("Score");

        _innerQueryScore.FindAsync().ContinueWith(z =>
        {
            // Runs after FindAsync completes. A failed or cancelled query is logged and nothing
            // else happens.
            if (z.IsFaulted || z.IsCanceled)
            {
                Debug.LogError("[LeaderboardGetter] Query fetching failed");
                return;
            }

            IEnumerable<ParseObject> _results = z.Result;
            // Blocks this continuation until every result object has been fetched, before the loop
            // reads them.
            _results.FetchAllAsync().Wait();

            foreach (var item in _results)
            {
                SpotResult _currenSpot = SpotResult.FromParseObject(item);
                Debug.Log("User " + item.Get<string>("UserID") + " made the score : " + _currenSpot.Score + " with stars : " + _currenSpot.Stars + " in spot : " + _currenSpot.SpotUniqueID + " !");
            }
        });
        
    }
}
