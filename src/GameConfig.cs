using UnityEngine;
using System.IO;

/// <summary>
/// Static settings of the game: platform checks, the Parse config keys, the store's packs and the
/// place of the user's save file.
/// </summary>
public static class GameConfig
{
	// ------------------------------------------------------------------------------
	// APPLICATION
	// ------------------------------------------------------------------------------
	
	public static bool IsDevMode()
	{
		return false;
	}
	
	/// <summary>
	/// The services (Parse, Swrve, Facebook, Adjust, the ad networks) are set up by their own
	/// components and managers, so there is nothing left to start here but the log.
	/// </summary>
	public static void InitThirdPartyTools()
	{
		Debug.Log("[GameConfig] InitThirdPartyTools on " + GetDevicePlatform());
	}
	
	/// <summary>
	/// Stored in the "device" field of the InAppPurchase objects saved on Parse.
	/// </summary>
	public static string GetDevicePlatform()
	{
		if (IsAndroid())
			return "android";
		if (IsIOS())
			return "ios";
		return Application.platform.ToString();
	}
	
	public static bool IsAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}
	
	public static bool IsIOS()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}
	
	public static bool IsWebPlayer()
	{
		return Application.isWebPlayer;
	}
	
	public static bool IsOnline()
	{
		return ConnexionState.IsOnline;
	}
	
	
	// ------------------------------------------------------------------------------
	// PARSE CONFIG KEYS
	// ------------------------------------------------------------------------------
	
	/// <summary>
	/// Int key: the number of the last version of the game (compared with 108 at start).
	/// </summary>
	public static string ParseConfigGetLastVersionNumber()
	{
		return "last_version_number";
	}
	
	/// <summary>
	/// Bool key: whether that last version must be installed before playing.
	/// </summary>
	public static string ParseConfigGetLastVersionMustUpdate()
	{
		return "last_version_must_update";
	}
	
	
	// ------------------------------------------------------------------------------
	// REAL MONEY PACKS (IAP product ids, SB_BuyYRDPack.ProductId)
	// ------------------------------------------------------------------------------
	
	/// <summary>
	/// YR cash given by an in-app purchase; 0 for an unknown product.
	/// </summary>
	public static int IAPGetReward(string _productId)
	{
		switch (_productId)
		{
		case "yrc_pack_small":	return 500;
		case "yrc_pack_medium":	return 1200;
		case "yrc_pack_large":	return 3000;
		}
		return 0;
	}
	
	/// <summary>
	/// Lives given with the YR cash of an in-app purchase; 0 for an unknown product.
	/// </summary>
	public static int IAPGetLiveBonus(string _productId)
	{
		switch (_productId)
		{
		case "yrc_pack_medium":	return 5;
		case "yrc_pack_large":	return 20;
		}
		return 0;
	}
	
	
	// ------------------------------------------------------------------------------
	// LIVES PACKS (bought with YR cash, SB_BuyLivesPack.packId)
	// ------------------------------------------------------------------------------
	
	/// <summary>
	/// Price in YR cash; 0 for an unknown pack, which User.BuyLives refuses.
	/// </summary>
	public static int LivesGetPrice(string _packId)
	{
		switch (_packId)
		{
		case "lives_pack_small":	return 50;
		case "lives_pack_medium":	return 90;
		case "lives_pack_large":	return 160;
		}
		return 0;
	}
	
	public static int LivesGetNbLives(string _packId)
	{
		switch (_packId)
		{
		case "lives_pack_small":	return 5;
		case "lives_pack_medium":	return 10;
		case "lives_pack_large":	return 20;
		}
		return 0;
	}
	
	
	// ------------------------------------------------------------------------------
	// SAVE FILE
	// ------------------------------------------------------------------------------
	
	/// <summary>
	/// The file DebugButton deletes to start again as a new player.
	/// </summary>
	public static string GetUserXMLPath()
	{
		return Path.Combine(Application.persistentDataPath, "user_config.xml");
	}
}
