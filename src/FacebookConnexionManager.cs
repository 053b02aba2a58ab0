/*
 * Drives Facebook login for the game. Awake starts SDK initialisation and keeps the component
 * disabled until SetInit runs. LogIn either opens the SDK login dialog or, when a session already
 * exists, goes straight to OnLoggedIn. OnLoggedIn sends one Graph request for the player's
 * profile, permissions and friends, and APICallback retries it until m_APIMaxTries attempts have
 * been made. A successful answer fills the static profile, friends and permissions that other
 * classes read. The failure paths queue CancelLogin on MainThreadCallbackCaller instead of calling
 * it from inside the SDK callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class FacebookConnexionManager : Singleton<FacebookConnexionManager>
{
	public static float ConnexionTimeoutDelay = 20.0f;
	
	private float m_ConnexionStartedAt;
	private bool LoginStarted;
	
	/// <summary>
	/// FriendManager reads each entry as a dictionary holding "id" and "first_name" strings; it
	/// stays null until the first successful APICallback.
	/// </summary>
	public static List<object> friends;
    public static Dictionary<string, string> profile;
    /// <summary>
    /// Filled only by APICallback, so HasPermission needs the profile request to have succeeded
    /// first.
    /// </summary>
    private static Dictionary<string, bool> permissions;

    protected Parse.ParseObject userFetched;
    protected User fetched = new User();
    protected User m_BackupUserFromFacebook;
    protected Parse.ParseUser m_BackupParseUserFromFacebook;
    public bool FBInitialized;

    /*	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *
     *	    Process stages for Facebook connexion
     *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 */

    protected bool m_ReadyToLoginToParse;
    protected bool m_ReadyToLinkAccounts;
    protected bool m_APISuccess;
    protected bool m_UserReadyToTransfer;
    protected Parse.ParseUser fetchedPU;
    // Set by GameManager.DoLogin: only its login goes on into the game once the profile is in.
    public bool m_GameLoginWaiting;

    /// <summary>
    /// Counts attempts of the profile request, starting at 1 in OnLoggedIn. With m_APIMaxTries at
    /// 10, attempts 1 to 9 each retry on error, and the tenth error queues CancelLogin, so there
    /// are at most ten requests.
    /// </summary>
    protected int m_APITries;
    public int m_APIMaxTries = 10;

    private void Awake()
    {
		DontDestroyOnLoad(this);

        if (!FBInitialized)
        {
            FB.Init(SetInit);
        }
        // Stays disabled until the SDK reports initialisation through SetInit.
        enabled = false;
    }
    protected void SetInit()
    {
        Debug.Log("[FacebookManager] SET INIT FUNCTION");
        FBInitialized = true;
        enabled = true;
    }
    
    // Update is called once per frame
    void Update()
    {
    }
	
    // Useful functions
    public void LogIn(string _permissions)
    {
    	Debug.Log("[FacebookManager] Login with permissions: " + _permissions);

		LoginStarted = true;
		m_ConnexionStartedAt = Time.time;

        if (!FB.IsLoggedIn)
        {
            Debug.Log("[FacebookManager] Real Facebook Login");
			Singleton<UIController>.Instance.ShowLoadingIcon();
			Singleton<UIController>.Instance.ShowInputLock();
            // The loading icon and input lock shown above are hidden in this class only by
            // CancelLogin.
            FB.Login(_permissions, LogIn_callback);
        }
        else if (FB.IsLoggedIn)
        {
            Debug.Log("[FacebookManager] Already logged in");
            OnLoggedIn();
        }
    }
	
    protected void LogIn_callback (FBResult _result)
    {
        Debug.Log("[FacebookManager] Login Callback");
        if (FB.IsLoggedIn)
        {
			OnLoggedIn();
        }
        else
        {
			Debug.LogError("[FacebookManager] Facebook Login Failed (error=" + _result.Error + ", msg=" + _result.Text);

            // Queued so that CancelLogin's UI calls run from MainThreadCallbackCaller rather than
            // inside the SDK callback.
            MainThreadCallbackCaller.Instance.CallbackList.Enqueue(CancelLogin);
        }
    }
	
	protected void CancelLogin()
	{
        Debug.LogWarning("[FacebookManager] Login has been cancelled or failed too many times.");
		
		LoginStarted = false;
		// Puts ConnectedProfileType back to -1, undoing the Facebook value that OnLoggedIn sets.
		Singleton<GameManager>.Instance.ConnectedProfileType = -1;
		
        Singleton<UIController>.Instance.HideLoadingIcon();
		Singleton<UIController>.Instance.HideInputLock();
		UIScreenLogin.Instance.UnlockButtons();
		UIScreenPopup.ShowPopupInformation("login_popup_error_title", "login_popup_error_content", "common_main_btn_ok");
	}

    public void OnLoggedIn()
    {
		Debug.Log("[FacebookManager] OnLogged in. ID: " + FB.UserId);
		Singleton<GameManager>.Instance.ConnectedProfileType = (int)Enumerations.ProfileType.Facebook;
		
        Debug.Log("Facebook profile logged token expiring at : " + FB.AccessTokenExpiresAt.ToString());

        m_ReadyToLoginToParse = true;
        //Retrieve user data from facebook
        m_APITries = 1;
        Debug.Log("OnLoggedIn : Trying FB.API");
        // One call fetches the id, first name, permissions and up to 100 friends, each with first
        // name, id and picture. APICallback parses all three from the same response text.
        FB.API("me?fields=id,first_name,permissions,friends.limit(100).fields(first_name,id,picture)", Facebook.HttpMethod.GET, APICallback);
    }

    void APICallback(FBResult result)
    {
        Debug.Log("APICallback");

        if (result.Error != null)
        {
            if (m_APITries < m_APIMaxTries)
            {
                ++m_APITries;
                Debug.LogError(result.Error);
                FB.API("me?fields=id,first_name,permissions,friends.limit(100).fields(first_name,id,picture)", Facebook.HttpMethod.GET, APICallback);
            }
            else
            {
                MainThreadCallbackCaller.Instance.CallbackList.Enqueue(CancelLogin);
            }
        }
        else
        {
            profile = FacebookJSONUtils.DeserializeJSONProfile(result.Text);
            Debug.Log("[FacebookManager][APICallback] Hello " + profile["first_name"]);

            friends = FacebookJSONUtils.DeserializeJSONFriends(result.Text);

            // Turns the permission list into a map from permission name to a granted flag.
            permissions = FacebookJSONUtils.GetPermissionsFromList(FacebookJSONUtils.DeserializeJSONPermissions(result.Text));
            Debug.Log("[APICallback] Finished adding permissions");

            m_APISuccess = true;
            Debug.Log("[APICallback] Set API Success to true");
            // Only a GameManager.DoLogin that is waiting gets resumed. The flag is cleared either
            // way, so at most one continuation is queued per successful answer.
            if (m_GameLoginWaiting)
                MainThreadCallbackCaller.Instance.CallbackList.Enqueue(() => Singleton<GameManager>.Instance.DoLogin(true));
            m_GameLoginWaiting = false;
        }
    }

    public bool HasPermission(string needPermission)
    {
        // A permission name missing from the map counts as not granted.
        return permissions.ContainsKey(needPermission) ? permissions[needPermission] : false;
    }

}
