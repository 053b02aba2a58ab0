/*
 * Sends and handles Facebook app requests for the game: friend invites, a score post on the news
 * feed, and asking for or sending two gift kinds, a life and a skip of the bot wave. Each gift
 * request carries one of four data keys. When the player's pending requests are fetched,
 * TreatJSONObject switches on that key. A received gift is applied to the profile and saved. An
 * ask opens a yes/no popup whose yes sends the item back to the asker stored in pendingid. Every
 * request it handles is deleted from Facebook afterwards. Each public entry point returns early
 * when no Facebook session is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MiniJSON;

public class FacebookFeaturesManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently woken instance is the one others reach.
	/// </summary>
	public static FacebookFeaturesManager Instance;
	
	/// <summary>
	/// Written by the request callbacks from the length of the "data" list. It is set to 0 when the
	/// list is missing in ReadPendingRequestsCallback, or when TreatFacebookFirstPendingRequest
	/// runs without a session.
	/// </summary>
	public int NumberOfPendingRequests = 0;

	const string OG_Life_ObjectId = "YOUR_OG_LIFE_OBJECT_ID";
	const string OG_SkipBotWave_ObjectId = "YOUR_OG_SKIP_BOT_WAVE_OBJECT_ID";
	const string Facebook_Sharing_ImageUrl = "https://cdn.example/summer/bodyboard/resources/images/fb_share_thumbnail.jpg";
    /// <summary>
    /// AppRequests
    /// </summary>
	const string AppRequest_SendLife = "SEND_LIFE";
	const string AppRequest_AskForLife = "ASK_FOR_LIFE";
	const string AppRequest_SendSkipBotWave = "SEND_SKIP_BOT_WAVE";
	const string AppRequest_AskForSkipBotWave = "ASK_SKIP_BOT_WAVE";

	/// <summary>
	/// Facebook id of the asker most recently handled by TreatJSONObject. It is read by the
	/// ...ToPendingId methods when the player answers yes.
	/// </summary>
	string pendingid;

	void Awake()
	{
		Instance = this;
	}

	public void InviteFriendsToPlay ()
    {
		if(!FB.IsLoggedIn)
			return;

		string title = Localization.instance.Get("social_facebook_invite_title");
		string content = Localization.instance.Get("social_facebook_invite_content");

        // No fixed recipients, filters or exclusions, at most 50 recipients, and an empty data
        // key. If such a request comes back in the pending list, no case of TreatJSONObject's
        // switch matches it.
        FB.AppRequest (
            content,
            null,
            null,
            null,
            50,
            string.Empty,
			title,// Title
            InviteFriendsCallback
        );
    }

	private void InviteFriendsCallback(FBResult result)
    {
		if(!FB.IsLoggedIn)
			return;

		Debug.LogError ("Invited one friend");
		Util.Log("appRequestCallback");

		if (result != null)
		{
			var resultDict = Json.Deserialize(result.Text) as Dictionary<string, object>;
			object obj = 0;
			// A "cancelled" key means the dialog was dismissed. Otherwise a "request" key means
			// the invite went out, and it is reported to analytics.
			if (resultDict.TryGetValue ("cancelled", out obj))
			{
				Util.Log("Request cancelled");
			}
			else if (resultDict.TryGetValue ("request", out obj)) 
			{
				Debug.Log("Request sent");
				AnalyticsManager.FacebookInviteSent();
			}
		}
	}

	public void BragOnNewsFeed(int score, string waveName)
	{
		if(!FB.IsLoggedIn)
			return;

		string title = Localization.instance.Get("social_facebook_share_title");

		string message = Localization.instance.Get("social_facebook_share_content");
		// The localized text holds %S and %N placeholders. For example, "%S points on %N" with
		// 1200 and wave "Reef" becomes "1200 points on Reef".
		message = message.Replace("%S", score.ToString());
		message = message.Replace("%N", waveName);
		string description = message;
        // The link passes the player's Facebook id as challenge_brag.
        FB.Feed(string.Empty,
	            "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
	            title,
	            description,
	            string.Empty,
	            Facebook_Sharing_ImageUrl);
		// Recorded as soon as the feed dialog is opened; FB.Feed is given no callback, so a
		// cancelled post is counted too.
		AnalyticsManager.FacebookShareScore ();
	}

    #region OpenGraph features
    /// <summary>
    /// OPEN GRAPH
    /// </summary>

    /// <summary>
    /// ASK - LIFE
    /// </summary>
	public void AskFriendForLife()
	{
		if(!FB.IsLoggedIn)
		{
			Debug.LogError("User must be logged into Facebook to use this feature.");
			return;
		}
		
		string title = Localization.instance.Get("social_facebook_life_ask_title");
		string content = Localization.instance.Get("social_facebook_life_ask_content");
        // The player may pick up to 100 friends. The ASK_FOR_LIFE key makes TreatJSONObject on
        // each friend's side offer to send a life back.
        FB.AppRequest (content, Facebook.OGActionType.AskFor, OG_Life_ObjectId, null, null, 100, AppRequest_AskForLife, title, AskLifeCallback);
		AnalyticsManager.FacebookItemAsked ("life_x1");
    }

    private void AskLifeCallback(FBResult result)
    {
        Debug.LogError("ASK FOR LIFE CALLBACK");
    }

    /// <summary>
    /// GIVE - LIFE
    /// </summary>
	public void SendALife()
	{
		if(!FB.IsLoggedIn)
			return;
		
		string title = Localization.instance.Get("social_facebook_life_send_title");
		string description = Localization.instance.Get("social_facebook_life_send_description");
		// No fixed recipients, so the player chooses them. The SEND_LIFE key makes the receiver's
		// TreatJSONObject add one life.
		FB.AppRequest (description, Facebook.OGActionType.Send, OG_Life_ObjectId, null, AppRequest_SendLife, title, GiveLifeCallback);
		AnalyticsManager.FacebookItemSent ("life_x1");
	}

    /// <summary>
    /// ASK - SKIPBOTWAVE
    /// </summary>
	public void AskFriendForSkipBotWave()
	{
		if(!FB.IsLoggedIn)
		{
			Debug.LogError("User must be logged into Facebook to use this feature.");
			return;
		}
		
		string title = Localization.instance.Get("social_facebook_botwave_ask_title");
		string content = Localization.instance.Get("social_facebook_botwave_ask_content");
        FB.AppRequest(content, Facebook.OGActionType.AskFor, OG_SkipBotWave_ObjectId, null, null, 100, AppRequest_AskForSkipBotWave, title, AskSkipBotWaveCallback);
		AnalyticsManager.FacebookItemAsked ("boss_bot_wave");
    }

    private void AskSkipBotWaveCallback(FBResult result)
    {
        Debug.LogError("ASK FOR SKIP BOT WAVE CALLBACK");
        // The skip screen is hidden whatever the result, including a cancelled dialog.
        Singleton<UIController>.Instance.HideSkipBotWaveScreen();
    }

    /// <summary>
    /// SOLVE - SKIPBOTWAVE
    /// </summary>
	public void SendASkipBotWave()
	{
		if(!FB.IsLoggedIn)
			return;
		
		string title = Localization.instance.Get("social_facebook_botwave_send_title");
		string description = Localization.instance.Get("social_facebook_botwave_send_description");
		FB.AppRequest (description, Facebook.OGActionType.Send, OG_SkipBotWave_ObjectId, null, AppRequest_SendSkipBotWave, title, GiveSkipBotWaveCallback);
		AnalyticsManager.FacebookItemSent ("boss_bot_wave");
	}

	public void SendASkipBotWaveToPendingId()
	{
		if(!FB.IsLoggedIn)
			return;

		if( string.Equals(pendingid, "UNDEFINED") )
			Debug.LogError("[FacebookFeaturesManager] SendASkipBotWaveToPendingId : Pending Id is undefined");

		// The dialog is addressed to the single asker held in pendingid.
		string[] ids = new string[1];
		ids[0] = pendingid;

		string title = Localization.instance.Get("social_facebook_botwave_send_title");
		string description = Localization.instance.Get("social_facebook_botwave_send_description");
		FB.AppRequest (description, Facebook.OGActionType.Send, OG_SkipBotWave_ObjectId, ids, AppRequest_SendSkipBotWave, title, GiveSkipBotWaveCallback);
		AnalyticsManager.FacebookItemSent ("boss_bot_wave");
	}

	public void SendALifeToPendingId()
	{
		if(!FB.IsLoggedIn)
			return;

		if( string.Equals(pendingid, "UNDEFINED") )
			Debug.LogError("[FacebookFeaturesManager] SendALifePendingId : Pending Id is undefined");

		string[] ids = new string[1];
		ids[0] = pendingid;

        string title = Localization.instance.Get("social_facebook_life_send_title");
		string description = Localization.instance.Get("social_facebook_life_send_description");
		FB.AppRequest (description, Facebook.OGActionType.Send, OG_Life_ObjectId, ids, AppRequest_SendLife, title, GiveLifeCallback);
		AnalyticsManager.FacebookItemSent ("life_x1");
	}

    private void GiveLifeCallback(FBResult result)
    {
        Debug.Log("GIVE LIFE CALLBACK with result : " + result.Text);
    }

    private void GiveSkipBotWaveCallback(FBResult result)
    {
        Debug.Log("GIVE SKIP BOT WAVE CALLBACK with result : " + result.Text);
    }
    #endregion

    #region OpenGraph Gift treatment

    /// <summary>
    /// Fetches every pending app request of the player; ParseFBResultFromRequest handles each one.
    /// </summary>
    public void TreatFacebookPendingRequests()
	{		
		if(!FB.IsLoggedIn)
			return;

		// The access token is appended to the query path, and the empty dictionary adds no form
		// parameters.
		string fqlQuery = "/me/apprequests?access_token=" + FB.AccessToken;
        FB.API(fqlQuery, Facebook.HttpMethod.GET, ParseFBResultFromRequest, new Dictionary<string, string>());
		
	}
    /// <summary>
    /// Handles only the first pending request. Without a session, the count is reset to 0.
    /// </summary>
    public void TreatFacebookFirstPendingRequest()
    {
		if(!FB.IsLoggedIn)
		{
			NumberOfPendingRequests = 0;
			return;
		}

		string fqlQuery = "/me/apprequests?access_token=" + FB.AccessToken;
        FB.API(fqlQuery, Facebook.HttpMethod.GET, ParseFirstFBResultFromRequest, new Dictionary<string, string>());
		
	}

	/// <summary>
	/// Only refreshes NumberOfPendingRequests; nothing is handled or deleted.
	/// </summary>
	public void CountFacebookPendingRequests()
	{		
		if(!FB.IsLoggedIn)
			return;

		string fqlQuery = "/me/apprequests?access_token=" + FB.AccessToken;
		FB.API(fqlQuery, Facebook.HttpMethod.GET, ReadPendingRequestsCallback, new Dictionary<string, string>());		
	}

	/// <summary>
	/// Uses ReadPendingRequestsCallback as well, so the count comes from a "data" list in that
	/// request's answer, or is 0 if there is none.
	/// </summary>
	public void ReadPendingRequest(string requestId)
	{		
		if(!FB.IsLoggedIn)
			return;

		string fqlQuery = requestId + "?access_token=" + FB.AccessToken;
		FB.API(fqlQuery, Facebook.HttpMethod.GET, ReadPendingRequestsCallback, new Dictionary<string, string>());
		
	}
	
	private void ReadPendingRequestsCallback(FBResult result)
	{
		if(!FB.IsLoggedIn)
			return;

		JSONObject dataJSon = JSONObject.Create(result.Text);
		
		if (dataJSon == null)
		{
			Debug.LogError("[FacebookFeaturesManager] RedPendingRequestsCallback : dataJSon is null");
			return;
		}
		
		// A missing "data" field, or one that is not a list, gives a count of 0.
		if(dataJSon != null && dataJSon.GetField("data")!=null && dataJSon.GetField("data").list!=null)
		{
			List<JSONObject> objs = dataJSon.GetField("data").list;
			NumberOfPendingRequests = objs.Count;
		}
		else
			NumberOfPendingRequests = 0;
	}
	
	private void ParseFBResultFromRequest(FBResult result)
	{
		if(!FB.IsLoggedIn)
			return;

		JSONObject dataJSon = JSONObject.Create(result.Text);
		
		if(dataJSon==null)
		{
			Debug.LogError("[FacebookFeaturesManager] RedPendingRequestsCallback : dataJSon is null");
			return;
		}
		
		List<JSONObject> objs = dataJSon.GetField("data").list;
		
		if(objs==null)
		{
			Debug.LogError("[FacebookFeaturesManager] RedPendingRequestsCallback : dataJSon is null");
			return;
		}

		// The count covers every request returned, before any is handled or deleted.
		NumberOfPendingRequests = objs.Count;

		// Requests are handled in list order, so several asks open several popups in one pass.
		foreach (JSONObject request in objs)
		{
			TreatJSONObject(request);
		}
	}

	private void TreatJSONObject(JSONObject request)
	{

		// A field that does not fill its variable leaves this marker in place, and the check below
		// then drops the request.
		string currentAppRequestKey = "UNDEFINED";
		string requestid = "UNDEFINED";
		string fromid = "UNDEFINED";
		string fromName = "UNDEFINED";

		
		// The data field holds the key the sender attached, such as SEND_LIFE.
		request.GetField(ref currentAppRequestKey, "data");
		request.GetField(ref requestid, "id");
		JSONObject fromJson = request.GetField("from");
		
		if (fromJson==null)
		{
			Debug.LogError("[FacebookFeaturesManager] ParseFBResultFromRequest : Can't get 'from' field in Pending Request JSON : " + request.ToString());
			return;
		}
		
		fromJson.GetField(ref fromid, "id");
		fromJson.GetField(ref fromName, "name");

		Debug.LogError("Request is from : " + fromName);

		// A request lacking its key, its id or its sender id returns here without being deleted,
		// so it stays pending on Facebook.
		if (string.Equals(currentAppRequestKey, "UNDEFINED") || string.Equals(requestid, "UNDEFINED") || string.Equals(fromid, "UNDEFINED"))
			return;
		
		// A key that matches no case, such as the empty key of an invite, is neither handled nor
		// deleted.
		switch(currentAppRequestKey)
		{
		// LIFE GIVEN
		case FacebookFeaturesManager.AppRequest_SendLife :
			string title = Localization.instance.Get("social_popup_life_won_title");
			string message = Localization.instance.Get("social_popup_life_won_content");
			message = message.Replace("%N", fromName);

			// The life is added and the profile saved to XML before the request is deleted, so a
			// restart cannot lose the gift.
			Singleton<GameManager>.Instance.UserProfile.AddLives(1, true);
			Singleton<GameManager>.Instance.SaveCurrentUserToXML();
			
			UIScreenPopup.ShowPopupInformation(title, message, "OK");
			
			// Deleting the request keeps the same gift from being applied again on the next fetch.
			DeleteRequest(requestid);
			break;
		
			// LIFE ASKED
		case AppRequest_AskForLife :
			title = Localization.instance.Get("social_popup_life_title");
			message = Localization.instance.Get("social_popup_life_question");
			message = message.Replace("%N", fromName);
			
			// Stored before the popup so that its yes button sends the life to this asker.
			pendingid = fromid;

			System.Action onBtnOk = SendALifeToPendingId;
			// Yes calls SendALifeToPendingId, and no does nothing. The request is deleted right
			// away, whichever answer the player gives later.
			UIScreenPopup.ShowPopupConfirmation(title, message, "NO", null, "YES", onBtnOk);
			
			DeleteRequest(requestid);
			break;
		
		// SKIP BOT WAVE GIVEN
		case AppRequest_SendSkipBotWave :
			// Without a current competition the skip is not applied, but the request is still
			// deleted below.
			if(Singleton<GameManager>.Instance.CurrentCompetition!=null)
			{
				title = Localization.instance.Get("social_popup_botwave_won_title");
				message = Localization.instance.Get("social_popup_botwave_won_content");
				message = message.Replace("%N", fromName);
				Singleton<GameManager>.Instance.CurrentCompetition.SkipBotWaveTime();
				UIScreenPopup.ShowPopupInformation(title, message, "OK");
				Singleton<GameManager>.Instance.Save();
			}
			DeleteRequest(requestid);
			break;
		
			// SKIP BOT WAVE ASKED
		case AppRequest_AskForSkipBotWave :
			pendingid = fromid;

			title = Localization.instance.Get("social_popup_botwave_title");
			message = Localization.instance.Get("social_popup_botwave_question");
			message = message.Replace("%N", fromName);
			onBtnOk = SendASkipBotWaveToPendingId;

			UIScreenPopup.ShowPopupConfirmation(title, message, "NO", null, "YES", onBtnOk);
			DeleteRequest(requestid);
			break;
		}
	}
	
	/// <summary>
	/// Only objs[0] is handled, while the count still covers the whole list.
	/// </summary>
	private void ParseFirstFBResultFromRequest(FBResult result)
	{
		if(!FB.IsLoggedIn)
			return;

		JSONObject dataJSon = JSONObject.Create(result.Text);
		
		if(dataJSon==null)
		{
			Debug.LogError("[FacebookFeaturesManager] RedPendingRequestsCallback : dataJSon is null");
			return;
		}
		
		List<JSONObject> objs = dataJSon.GetField("data").list;
		
		if(objs==null)
		{
			Debug.LogError("[FacebookFeaturesManager] RedPendingRequestsCallback : dataJSon is null");
			return;
		}

		Debug.LogWarning("Data from requests is : " + objs);
        NumberOfPendingRequests = objs.Count;
        if(objs.Count > 0)
        {
		    JSONObject request = objs[0];

            if(request != null)
            {
                TreatJSONObject(request);
            }
        }
	}
	
	/// <summary>
	/// Handles every request in the list, as ParseFBResultFromRequest does, but leaves
	/// NumberOfPendingRequests unchanged.
	/// </summary>
	private void TreatFirstRequestFromRequest(FBResult result)
	{
		if(!FB.IsLoggedIn)
			return;

		JSONObject dataJSon = JSONObject.Create(result.Text);
		
		if(dataJSon==null)
		{
			Debug.LogError("[FacebookFeaturesManager] RedPendingRequestsCallback : dataJSon is null");
			return;
		}
		
		List<JSONObject> objs = dataJSon.GetField("data").list;

		foreach (JSONObject request in objs)
		{
			TreatJSONObject(request);
		}
	}
	
	private void DeleteRequest(string requestId)
	{
		if(!FB.IsLoggedIn)
			return;
		
		string fqlQuery = requestId + "?access_token=" + FB.AccessToken;
        // Sent with no callback, so a failed delete goes unseen here and the request can appear
        // again on the next fetch.
        FB.API(fqlQuery, Facebook.HttpMethod.DELETE);
	}

    #endregion
}
