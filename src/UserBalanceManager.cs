/*
 * Keeps a shared list of balance listeners and notifies them with the YRC cash read from
 * GameManager. It also holds the default purchase list and the error strings used for purchase
 * analytics. Subscribing starts a full notification round at once, so every subscriber, not only
 * the new one, is called with the current balance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UserBalanceManager
{
	/// <summary>
	/// Copied into a fresh offline balance when no saved file can be read.
	/// </summary>
	public static List<string> s_DefaultPurchases = new List<string>(new string[] 
	{
		"wetsuit_youriding_yr_boardshort_boardshort",
		"wetsuit_youriding_yr_tshirt_tshirt",
		"bodyboard_youriding_yr_bodyboard_crescent_tail",
		"bodyboard_fins_youriding_yr_fins_delta_shape"
	}); 


	public static List<Action<int>> CallbackOnBalanceUpdate = new List<Action<int>>();

	public static void SubscribeToCallbacks(Action<int> callback)
	{
		CallbackOnBalanceUpdate.Add(callback);
		CallBalanceUpdateSubscribers();
	}
	public static void UnsubscribeFromCallbacks(Action<int> callback)
	{
		CallbackOnBalanceUpdate.Remove(callback);
	}
	public static void CallBalanceUpdateSubscribers()
	{
		Debug.LogWarning("About to call action list");
		int newbalance = Singleton<GameManager>.Instance.GetUserYRCash();
		// Iterates over a copy so that null entries can be removed from the list inside the loop.
		foreach(Action<int> CallBackAction in CallbackOnBalanceUpdate.ToArray())
		{
			if(CallBackAction == null)
			{
				Debug.LogWarning("Removing callback from Subscribers because it's null");
				CallbackOnBalanceUpdate.Remove(CallBackAction);
			}
			else
			{
				CallBackAction(newbalance);
			}

		}
	}

	public static string NOTENOUGHYRC = "Not enough YRC";
	public static string PENDINGOPERATION = "Another operation in progress";
	public static string CANTFINDPRICE = "Cant find price for item";
}
