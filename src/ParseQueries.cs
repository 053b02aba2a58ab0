using Parse;
using System.Threading.Tasks;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// Holds friends' user records fetched from Parse, kept in static fields that outlive any one
/// scene.
/// </summary>
public class ParseQueries : MonoBehaviour {

    public static Dictionary<string, ParseObject> CachedUsersPOFromParse = new Dictionary<string, ParseObject>();
    public static float CachedUsersPOAt = 0;

    /// <summary>
    /// Queries users by their facebookId, which also keys the cache.
    /// </summary>
    public static void GetUsersPOFromParse (List<string> friendsID, Action callback) {
        ParseQuery<ParseObject> queryUsers = new ParseQuery<ParseObject> ("User");
        // Read here on the main thread, as Unity's time API throws in the continuation below.
        float askedAt = Time.realtimeSinceStartup;
        // Runs as a task continuation, so the callback may run off Unity's main thread.
        Task task = queryUsers.WhereContainedIn ("facebookId", friendsID).FindAsync ().ContinueWith (t => {
            // A failed or cancelled query leaves the cache and its time as they were.
            if (t.IsFaulted || t.IsCanceled) {
                callback ();
                return;
            }
            IEnumerable<ParseObject> users = t.Result;
            
            foreach (ParseObject user in users) {
                string fbId = user ["facebookId"].ToString ();
                CachedUsersPOFromParse [fbId] = user;
            }
            
            // Time at which the cache was last filled, on the realtimeSinceStartup clock (when the
            // query was sent).
            CachedUsersPOAt = askedAt;
            callback ();
        });
    }
}
