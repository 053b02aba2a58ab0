/*
 * Forwards named game events with string parameters to the Unity log and to up to three analytics
 * back ends: Parse, Swrve and Adjust. The public event methods put their arguments, if any, into a
 * fresh string dictionary and pass it to SendCustomEvent. SendCustomEvent logs the event and then
 * calls one sender per back end, and each sender returns at once when its static USE_ flag is
 * false. Adjust needs a per-platform token for each event name, which Adjust_GetEventTokenFromName
 * looks up, and a name with no token is only logged. SendIAPEvent is a separate revenue path that
 * reaches Swrve and Adjust but not Parse.
 */
using UnityEngine;
using System.Collections.Generic;
using Parse;


public class AnalyticsManager : MonoBehaviour 
{
	// === MODES ====================================================================================
	protected static bool USE_PARSE = true;
	/// <summary>
	/// The flag is read on each send, not cached; when false, SendEvent_Swrve, the extra tutorial
	/// sends and the Swrve half of SendIAPEvent are skipped.
	/// </summary>
	protected static bool USE_SWRVE = true;
	/// <summary>
	/// When false, SendEvent_Adjust and the revenue part of SendIAPEvent return before any token
	/// lookup.
	/// </summary>
	protected static bool USE_ADJUST = true;


	// === TYPING ===================================================================================
	public static string PURCHASE_ERROR_NOTENOUGHYRC = "not_enough_yrc";  
	



	// ==============================================================================================
	// === PUBLIC METHODS ===========================================================================
	// ==============================================================================================
	public static void NavSignIn(bool _updateScreen = false)			
	{ 
		// Every parameter value is a string, so booleans become "1" or "0"; NavSignIn(true) sends
		// update_screen=1.
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("update_screen", (_updateScreen ? "1" : "0"));
		SendCustomEvent("nav_signin_show", _params); 
	}

	public static void NavWorldMap()									
	{ 
		// Events without parameters pass a null dictionary, which LogEvent prints without
		// parentheses and each sender receives as null.
		SendCustomEvent("nav_worldmap_show"); 
	}

	public static void NavRegionMap(string _regionId)					
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("region_id", _regionId);
		SendCustomEvent("nav_regionmap_show", _params); 
	}

	public static void NavChallenge(string _regionId, int _spotId)		
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("region_id", _regionId);
		// Numbers go through ToString, so spot 3 is sent as "3"; the same region_id and spot_id
		// keys are used by the gameplay and competition events.
		_params.Add("spot_id", _spotId.ToString());
		SendCustomEvent("nav_challenge_show", _params); 
	}

	public static void NavGameplay(string _regionId, int _spotId)		
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("region_id", _regionId);
		_params.Add("spot_id", _spotId.ToString());
		SendCustomEvent("nav_gameplay_show", _params); 
	}

	public static void NavChallengeResult(	string _regionId, 
											int _spotId,
											int _score,
											int _nbStars,
											bool _challengeMade,
											string _normalExit,
											float _waveTime)			
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("region_id", _regionId);
		_params.Add("spot_id", _spotId.ToString());
		_params.Add("score", _score.ToString());
		_params.Add("nb_stars", _nbStars.ToString());
		_params.Add("challenge_made", (_challengeMade ? "1" : "0"));
		// _normalExit is passed through as given, while _challengeMade is reduced to "1" or "0".
		_params.Add("normal_exit", _normalExit);
		// float.ToString follows the current culture, so a time of 12.5 is sent as "12,5" on a
		// device whose locale uses a decimal comma.
		_params.Add("wave_length", _waveTime.ToString());
		SendCustomEvent("nav_challenge_result_show", _params); 
	}

	public static void NavCompetition(string _regionId, int _spotId)		
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("region_id", _regionId);
		_params.Add("spot_id", _spotId.ToString());
		SendCustomEvent("nav_competition_show", _params); 
	}

	public static void NavCompetitionResult( string _regionId, int _spotId, int _score)		
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("region_id", _regionId);
		_params.Add("spot_id", _spotId.ToString());
		_params.Add("score", _score.ToString());
		SendCustomEvent("nav_competition_result_show", _params); 
	}

	public static void NavQuiver()										
	{ 
		SendCustomEvent("nav_quiver_show"); 
	}

	public static void NavQuiverType(string _type)						
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("type_id", _type);
		SendCustomEvent("nav_quiver_type_show", _params); 
	}

	public static void NavQuiverItem(string _itemId)					
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("item_id", _itemId);
		SendCustomEvent("nav_quiver_item_show", _params); 
	}

	public static void NavTricks()										
	{ 
		SendCustomEvent("nav_tricks_show"); 
	}

	public static void NavMoreLives()									
	{ 
		SendCustomEvent("nav_morelives_show"); 
	}

	public static void NavMoreYRC()										
	{ 
		SendCustomEvent("nav_moreyrc_show"); 
	}

	public static void NavMoreYRCItemClicked(string _package) 			
	{
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("package_id", _package);
		SendCustomEvent("nav_moreyrc_item_clicked", _params); 
	}

	public static void FacebookInviteSent() 							
	{ 
		SendCustomEvent("facebook_invite_sent"); 
	}

	public static void FacebookShareScore() 							
	{ 
		SendCustomEvent("facebook_share_score"); 
	}

	public static void FacebookItemAsked(string _itemId) 				
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("item_id", _itemId);
		SendCustomEvent("facebook_item_asked", _params); 
	}

	public static void FacebookItemSent(string _itemId) 				
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("item_id", _itemId);
		SendCustomEvent("facebook_item_sent", _params); 
	}

	public static void YRCPurchaseSuccess(string _productId, int _priceYRC) 				
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("product_id", _productId);
		_params.Add("price_yrc", _priceYRC.ToString());
		// The purchase is also sent to the Swrve SDK's purchase call, with "YRC" as currency, the
		// YRC price as cost and a quantity of 1.
		SendCustomEvent("yrc_purchase_success", _params);

		// - Swrve -
		SwrveComponent.Instance.SDK.Purchase(_productId, "YRC", _priceYRC, 1);
	}

	public static void YRCPurchaseError(string _productId, int _priceYRC, string _error) 	
	{ 
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("product_id", _productId);
		_params.Add("price_yrc", _priceYRC.ToString());
		_params.Add("error", _error);
		// The event name is always yrc_purchase_failure, and the caller's error string, for
		// example PURCHASE_ERROR_NOTENOUGHYRC, goes unchanged under "error".
		SendCustomEvent("yrc_purchase_failure", _params); 
	}

	public static void IncentiveView(string _adNetwork, string _reward)	
	{
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("ad_network_id", _adNetwork);
		_params.Add("reward_id", _reward);
		SendCustomEvent("incentive_view", _params);
	}

	public static void IncentivePayout(string _adNetwork, string _reward, float _payout = 0.02f)	
	{
		Dictionary<string,string> _params = new Dictionary<string,string>();
		_params.Add("ad_network_id", _adNetwork);
		_params.Add("reward_id", _reward);
		_params.Add("payout", _payout.ToString());
		// The payout is then recorded as revenue through SendIAPEvent, with product "incentive_"
		// plus the network id, reward 0 and currency USD. With the default 0.02 and network "x",
		// Swrve gets product incentive_x paid 0.02, and Adjust gets about 2 with price_yrc "0"
		// when an iap_payout token exists.
		SendCustomEvent("incentive_payout", _params);

		// - Swrve, as an IAP -
		SendIAPEvent("incentive_" + _adNetwork, 0, _payout, "USD");
	}

    public static void TutorialStart(string _code)
    {
        Dictionary<string, string> _params = new Dictionary<string, string>();
        _params.Add("tutorial_code", _code);
        SendCustomEvent("tutorial_start", _params);

        // Swrve receives tutorial events twice: once as tutorial_start through SendCustomEvent
        // above, and once here under the dotted name tutorial.start with the same parameters.
        if (USE_SWRVE)
        {
			SwrveEventManager.SendCustomEvent("tutorial.start", _params);
        }
    }

    public static void TutorialStep(string _code, int _step, string _msgKey)
    {
        Dictionary<string, string> _params = new Dictionary<string, string>();
        _params.Add("tutorial_code", _code);
        _params.Add("tutorial_step_index", _step.ToString());
        _params.Add("tutorial_message_key", _msgKey);
        SendCustomEvent("tutorial_step", _params);

        if (USE_SWRVE)
        {
            // The dotted Swrve name embeds the step index, so step 3 is sent as tutorial.3
            // alongside the generic tutorial_step event.
            SwrveEventManager.SendCustomEvent("tutorial." + _step, _params);
        }
    }

    public static void TutorialEnd(string _code)
    {
        Dictionary<string, string> _params = new Dictionary<string, string>();
        _params.Add("tutorial_code", _code);
        SendCustomEvent("tutorial_end", _params);

        if (USE_SWRVE)
        {
			SwrveEventManager.SendCustomEvent("tutorial.end", _params);
        }
    }

    public static void SendCustomEvent(string _eventName, Dictionary<string, string> _parameters = null)
    {
        // Logging comes first, so the event appears in the console even when every back-end flag
        // is off; the same dictionary instance is then handed to the three senders in turn.
        LogEvent(_eventName, _parameters);
        SendEvent_Parse(_eventName, _parameters);
        SendEvent_Swrve(_eventName, _parameters);
        SendEvent_Adjust(_eventName, _parameters);
    }





    // ==============================================================================================
    // === PRIVATE METHODS ==========================================================================
    // ==============================================================================================
    protected static void LogEvent(string _eventName, Dictionary<string, string> _payload = null)
    {
        string message = "---- ANALYTICS ---- SendEvent: " + _eventName;
        if (_payload != null)
        {
            message += " (";
            // i counts the entries already written, so ", " goes before every entry but the first.
            // NavChallenge("r", 3) logs "... SendEvent: nav_challenge_show (region_id=r,
            // spot_id=3)", with pairs in the dictionary's enumeration order, and an empty
            // dictionary gives " ()".
            int i = 0;
            foreach (KeyValuePair<string, string> entry in _payload)
            {
                if (i > 0)
                {
                    message += ", ";
                }
                i++;
                message += entry.Key + "=" + entry.Value;
            }
            message += ")";
        }

        Debug.Log(message);
    }





    // ==============================================================================================
    // === SEND EVENTS - PARSE ======================================================================
    // ==============================================================================================
    protected static void SendEvent_Parse(string _eventName, Dictionary<string, string> _parameters = null)
    {
        if (! USE_PARSE) { return; }
        // The returned task is not awaited, so this method returns before Parse finishes sending
        // and does not see a failure.
        ParseAnalytics.TrackEventAsync(_eventName, _parameters);
    }





    // ==============================================================================================
    // === SEND EVENTS - SWRVE ======================================================================
    // ==============================================================================================
    protected static void SendEvent_Swrve(string _eventName, Dictionary<string,string> _parameters = null)
    {
        if (! USE_SWRVE) { return; }
        SwrveEventManager.SendCustomEvent(_eventName, _parameters);
    }

	public static void SendIAPEvent(string _productId, int _reward, float _totalPaid, string _currency,
	                                string _moreParam1 = "", string _moreParam2 = "", string _moreParam3 = "")
	{
		// The log line is written whatever the flags say, and the three optional extra parameters
		// default to empty strings and reach only Swrve.
		Debug.Log("---- ANALYTICS ---- SENDING IAP EVENT for product: " + _productId);
		if (USE_SWRVE)
		{
        	SwrveEventManager.SendIAPEvent(_productId, _reward, _totalPaid, _currency, _moreParam1, _moreParam2, _moreParam3);
		}

		if (USE_ADJUST)
		{
			string tokenName = "iap_payout";
			// Adjust revenue always uses the one token mapped to iap_payout, whatever product is
			// passed; the product id, reward and currency go along as parameters, with the reward
			// under the key price_yrc.
			string tokenId = Adjust_GetEventTokenFromName(tokenName);
			if (tokenId != string.Empty)
			{
				Dictionary<string,string> eventParams = new Dictionary<string, string>();
				eventParams.Add("product_id", _productId);
				eventParams.Add("price_yrc", _reward.ToString());
				eventParams.Add("currency", _currency);
				// _totalPaid is multiplied by 100 before tracking, so 0.99 becomes about 99.
				Adjust.trackRevenue(_totalPaid * 100, tokenId, eventParams);
			}
			else
			{
				Debug.Log("---- ANALYTICS ---- [ADJUST-ERROR]: can't find token for " + tokenName);
			}
		}
	}






    // ==============================================================================================
    // === SEND EVENTS - ADJUST =====================================================================
    // ==============================================================================================
    protected static void SendEvent_Adjust(string _eventName, Dictionary<string, string> _parameters = null)
    {
        if (! USE_ADJUST) { return; }
		// Adjust can only take events that have a token, so the name is looked up first; an empty
		// result means there is no token for this name on this platform, and the event is only
		// logged.
		string eventToken = Adjust_GetEventTokenFromName(_eventName);
		if (eventToken != string.Empty)
		{
        	Adjust.trackEvent(eventToken, _parameters);
		}
		else
		{
			Debug.Log("---- ANALYTICS ---- [ADJUST-ERROR]: can't find token for " + _eventName);
		}
    }

	protected static string Adjust_GetEventTokenFromName(string _eventName)
	{
		// The map is rebuilt on every call. This first table is kept on platforms other than
		// iPhone and Android, and its keys match none of the event names this class builds. So in
		// the Unity Editor, where the platform value is an editor one, each such lookup returns
		// empty.
		Dictionary<string, string> eventMethodToTokenName = new Dictionary<string, string>() { 
			{"A", "B"},
			{"X", "Y"},
			{"Z", "A"}
		};

		// The iOS and Android tables have the same keys: one per event name this class sends, plus
		// iap_payout for SendIAPEvent.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			eventMethodToTokenName = new Dictionary<string, string>() { 
				{"nav_signin_show", "IOS_TOKEN_NAV_SIGNIN_SHOW"},
				{"nav_worldmap_show", "IOS_TOKEN_NAV_WORLDMAP_SHOW"},
				{"nav_regionmap_show", "IOS_TOKEN_NAV_REGIONMAP_SHOW"},
				{"nav_challenge_show", "IOS_TOKEN_NAV_CHALLENGE_SHOW"},
				{"nav_gameplay_show", "IOS_TOKEN_NAV_GAMEPLAY_SHOW"},
				{"nav_challenge_result_show", "IOS_TOKEN_NAV_CHALLENGE_RESULT_SHOW"},
				{"nav_competition_show", "IOS_TOKEN_NAV_COMPETITION_SHOW"},
				{"nav_competition_result_show", "IOS_TOKEN_NAV_COMPETITION_RESULT_SHOW"},
				{"nav_quiver_show", "IOS_TOKEN_NAV_QUIVER_SHOW"},
				{"nav_quiver_type_show", "IOS_TOKEN_NAV_QUIVER_TYPE_SHOW"},
				{"nav_quiver_item_show", "IOS_TOKEN_NAV_QUIVER_ITEM_SHOW"},
				{"nav_tricks_show", "IOS_TOKEN_NAV_TRICKS_SHOW"},
				{"nav_morelives_show", "IOS_TOKEN_NAV_MORELIVES_SHOW"},
				{"nav_moreyrc_show", "IOS_TOKEN_NAV_MOREYRC_SHOW"},
				{"nav_moreyrc_item_clicked", "IOS_TOKEN_NAV_MOREYRC_ITEM_CLICKED"},
				{"facebook_invite_sent", "IOS_TOKEN_FACEBOOK_INVITE_SENT"},
				{"facebook_share_score", "IOS_TOKEN_FACEBOOK_SHARE_SCORE"},
				{"facebook_item_asked", "IOS_TOKEN_FACEBOOK_ITEM_ASKED"},
				{"facebook_item_sent", "IOS_TOKEN_FACEBOOK_ITEM_SENT"},
				{"yrc_purchase_success", "IOS_TOKEN_YRC_PURCHASE_SUCCESS"},
				{"yrc_purchase_failure", "IOS_TOKEN_YRC_PURCHASE_FAILURE"},
				{"incentive_view", "IOS_TOKEN_INCENTIVE_VIEW"},
				{"incentive_payout", "IOS_TOKEN_INCENTIVE_PAYOUT"},
                {"tutorial_start", "IOS_TOKEN_TUTORIAL_START"},
                {"tutorial_step", "IOS_TOKEN_TUTORIAL_STEP"},
                {"tutorial_end", "IOS_TOKEN_TUTORIAL_END"},
				{"iap_payout", "IOS_TOKEN_IAP_PAYOUT"}
			};
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			eventMethodToTokenName = new Dictionary<string, string>() { 
				{"nav_signin_show", "ANDROID_TOKEN_NAV_SIGNIN_SHOW"},
				{"nav_worldmap_show", "ANDROID_TOKEN_NAV_WORLDMAP_SHOW"},
				{"nav_regionmap_show", "ANDROID_TOKEN_NAV_REGIONMAP_SHOW"},
				{"nav_challenge_show", "ANDROID_TOKEN_NAV_CHALLENGE_SHOW"},
				{"nav_gameplay_show", "ANDROID_TOKEN_NAV_GAMEPLAY_SHOW"},
				{"nav_challenge_result_show", "ANDROID_TOKEN_NAV_CHALLENGE_RESULT_SHOW"},
				{"nav_competition_show", "ANDROID_TOKEN_NAV_COMPETITION_SHOW"},
				{"nav_competition_result_show", "ANDROID_TOKEN_NAV_COMPETITION_RESULT_SHOW"},
				{"nav_quiver_show", "ANDROID_TOKEN_NAV_QUIVER_SHOW"},
				{"nav_quiver_type_show", "ANDROID_TOKEN_NAV_QUIVER_TYPE_SHOW"},
				{"nav_quiver_item_show", "ANDROID_TOKEN_NAV_QUIVER_ITEM_SHOW"},
				{"nav_tricks_show", "ANDROID_TOKEN_NAV_TRICKS_SHOW"},
				{"nav_morelives_show", "ANDROID_TOKEN_NAV_MORELIVES_SHOW"},
				{"nav_moreyrc_show", "ANDROID_TOKEN_NAV_MOREYRC_SHOW"},
				{"nav_moreyrc_item_clicked", "ANDROID_TOKEN_NAV_MOREYRC_ITEM_CLICKED"},
				{"facebook_invite_sent", "ANDROID_TOKEN_FACEBOOK_INVITE_SENT"},
				{"facebook_share_score", "ANDROID_TOKEN_FACEBOOK_SHARE_SCORE"},
				{"facebook_item_asked", "ANDROID_TOKEN_FACEBOOK_ITEM_ASKED"},
				{"facebook_item_sent", "ANDROID_TOKEN_FACEBOOK_ITEM_SENT"},
				{"yrc_purchase_success", "ANDROID_TOKEN_YRC_PURCHASE_SUCCESS"},
				{"yrc_purchase_failure", "ANDROID_TOKEN_YRC_PURCHASE_FAILURE"},
				{"incentive_view", "ANDROID_TOKEN_INCENTIVE_VIEW"},
				{"incentive_payout", "ANDROID_TOKEN_INCENTIVE_PAYOUT"},
                {"tutorial_start", "ANDROID_TOKEN_TUTORIAL_START"},
                {"tutorial_step", "ANDROID_TOKEN_TUTORIAL_STEP"},
                {"tutorial_end", "ANDROID_TOKEN_TUTORIAL_END"},
				{"iap_payout", "ANDROID_TOKEN_IAP_PAYOUT"}
			};
		}

		// ContainsKey guards the indexer, which throws KeyNotFoundException for an unknown name;
		// unknown names give string.Empty, which both callers test for.
		if (eventMethodToTokenName.ContainsKey(_eventName))
		{
			return eventMethodToTokenName[_eventName];
		}

		return string.Empty;
	}
}
