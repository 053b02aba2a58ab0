/*
 * Persistent singleton that drives the app from startup to the world map and back from gameplay.
 * Start creates the services, fetches the remote app config, and then shows either the login
 * screen or the forced-update screen; DoLogin then loads or creates the local user and lets the
 * background-loaded scene activate. Before a spot is played, SaveCurrentSpotAndWorldMapState
 * records the camera, region and competition flags. When the world map scene loads again,
 * OnLevelWasLoaded picks competition or standard result handling when a spot result is stored,
 * restores that snapshot once and saves the user. User operations are forwarded to the current
 * User behind null checks, and world-map locks are refreshed after unlocks or life changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Parse;

/// <summary>
/// Awake calls DontDestroyOnLoad, so these fields carry state from the world map into gameplay
/// scenes and back again.
/// </summary>
public class GameManager : Singleton<GameManager> {
	
	/// <summary>
	/// Both services are created in InitApplication and stay null until Start has run.
	/// </summary>
	protected ISCommunity				__isCommunity;
	protected ParseManager				__parseManager;
	
	/// <summary>
	/// Current profile; it stays null until InitUser or SetUserProfile assigns it, which is why the
	/// forwarding methods below test it before use.
	/// </summary>
	protected User						__user;
	
	public Enumerations.RegionID		RegionIDToUnlock;
	public int							SpotIDToUnlock;
	
	/// <summary>
	/// Set when the world map opens with no saved snapshot; Update consumes it on the next frame to
	/// focus the latest unlocked region, then clears it.
	/// </summary>
	private bool						FirstTimeOnWorldMap = false;

	protected User		m_TempUserProfile;
	
	protected Camera 	m_MainCamera;
	
	protected WorldMap				m_WorldMap;
	protected RegionMap				m_CurrentRegionMap;
	public Spot						m_CurrentSpot;
	
	/// <summary>
	/// Raised by ScheduleWorldMapUpdate and handled in the next Update, so the refresh runs in a
	/// later frame rather than inside the caller.
	/// </summary>
	protected bool					m_WorldMapUpdateScheduled;
	
	/// <summary>
	/// Camera and map snapshot written by SaveCurrentSpotAndWorldMapState and applied by
	/// RestoreWorldMapState.
	/// </summary>
	private Vector3 			m_LastCameraTarget {get; set;}
	private Vector3 			m_LastCameraWorldMapPosition {get; set;}
	private float 				m_LastCameraSize {get; set;}
	/// <summary>
	/// Guards the snapshot so RestoreWorldMapState applies it at most once per save; a restore with
	/// no save does nothing.
	/// </summary>
	private bool WorldMapStateSaved = false;
	
	public ISCommunity ISCommunity {
		get {
			return __isCommunity;
		}
	}
	
	public ParseManager ParseManager {
		get {
			return __parseManager;
		}
	}
	
	public WorldMap WorldMap {
		get {
			// Searches the scene on every read, so it returns the world map currently loaded or
			// null; a value assigned through the setter is replaced by the next read.
			m_WorldMap = FindObjectOfType<WorldMap>();
			return m_WorldMap;
		}
		set {
			m_WorldMap = value; 
		}
	}
	
	private Vector3 				m_LastRegionPosition {get;set;}
	public RegionMap CurrentRegionMap {
		get{
			return m_CurrentRegionMap;
		}
		set{
			Debug.Log("CHANGING CURRENT REGION MAP");
			m_CurrentRegionMap = value;
		}
	}
	
	private bool 					m_InRegionMap {get;set;}
	
	public Spot CurrentSpot {
		get {
			return m_CurrentSpot;
		}
		set {
			 m_CurrentSpot = value;
		}
	}
	
	protected Enumerations.RegionID			m_LastRegionID;
	
	protected SpotResult				m_LastSpotResult;
	public SpotResult LastSpotResult {
		get {return m_LastSpotResult;}
		set {m_LastSpotResult = value;}
	}
	
	protected bool						m_LastSpotSuccess = true;
	public bool LastSpotSuccess {
		get {return m_LastSpotSuccess;}
	}
	
	public bool							CompetitionMode = false;
	private bool						CompetitionRetryMode = false;
	protected int						m_CurrentCompetitionSpotId;
	public int CurrentCompetitionSpotId {
		get {return m_CurrentCompetitionSpotId;}
	}
	
	//Competition current heat
	protected YRFullCompetition		m_CurrentCompetition;
	public YRFullCompetition CurrentCompetition {
		get {
			// Lazily copies the competition from the profile on the first read after login or
			// after ClearCurrentCompetition; it stays null while there is no profile.
			if(m_CurrentCompetition == null && UserProfile != null)
			{
				m_CurrentCompetition = UserProfile.CurrentCompetition;
			}
			return m_CurrentCompetition;
		}
	}
	
	/// <summary>
	/// Boosters for the next run; GetBoostersValues sums them, and they are cleared after each
	/// gameplay result is handled.
	/// </summary>
	public List<Booster>				ActiveBoosters = new List<Booster>();
	
	protected Texture					m_ProfilePictureTexture;
	public Texture ProfilePictureTexture
	{
		get {
			return m_ProfilePictureTexture;
		}
		set {
			m_ProfilePictureTexture = value;
			// The new texture is pushed to the world map screen only when one exists in the scene;
			// otherwise it is just stored.
			if (FindObjectOfType<UIScreenWorldMap>() != null) {
				FindObjectOfType<UIScreenWorldMap>().UpdateProfilePictureTexture();
			}
		}
	}
	/// <summary>
	/// Cached copies of the sound settings; the getters below reload them from PlayerPrefs on each
	/// read.
	/// </summary>
	private bool m_AmbianceAndMusicActivated = true;
	private bool m_SoundEffectsActivated = false;
	
	/// <summary>
	/// With no user loaded, these getters return 0 or false instead of failing.
	/// </summary>
	public int GetUserYRCash()
	{
		if (__user == null) {
			return 0;
		}
		return __user.GetYRCash();
	}
	
	public int GetUserNbLives()
	{
		if (__user == null) {
			return 0;
		}
		return __user.GetNbLives();
	}
	
	public bool IsUserOwnsQuiverItem(string _productId)
	{
		if (__user == null) {
			return false;
		}
		return __user.IsQuiverItemOwned(_productId);
	}
	
	public bool IsUserUsesQuiverItem(string _productId)
	{
		if (__user == null) {
			return false;
		}
		return __user.IsQuiverItemUsed(_productId);
	}
	
	/// <summary>
	/// With no user, only _cbOnFailure is invoked; otherwise all callbacks, including the optional
	/// not-enough one, are passed on to the User. The same pattern holds for the other Buy methods.
	/// </summary>
	public void BuyQuiverItem(string _productId, int _price ,System.Action _cbOnSuccess, System.Action _cbOnFailure, System.Action _cbOnNotEnough = null)
	{
		if (__user == null) {
			_cbOnFailure();
		} else {
			__user.BuyQuiverItem(_productId, _price, _cbOnSuccess, _cbOnFailure, _cbOnNotEnough);
		}
	}
	
	public void BuyLives(string _packId ,System.Action _cbOnSuccess, System.Action _cbOnFailure, System.Action _cbOnNotEnough = null)
	{
		if (__user == null) {
			_cbOnFailure();
		} else {
			__user.BuyLives(_packId, _cbOnSuccess, _cbOnFailure, _cbOnNotEnough);
		}
	}
	
	public void BuyBoosters(int _totalPrice ,System.Action _cbOnSuccess, System.Action _cbOnFailure, System.Action _cbOnNotEnough = null)
	{
		if (__user == null) {
			_cbOnFailure();
		} else {
			__user.BuyBoosters(_totalPrice, _cbOnSuccess, _cbOnFailure, _cbOnNotEnough);
		}
	}
	
	public void BuySkipBossRun(int _price ,System.Action _cbOnSuccess, System.Action _cbOnFailure, System.Action _cbOnNotEnough = null)
	{
		if (__user == null) {
			_cbOnFailure();
		} else {
			__user.BuySkipBossRun(_price, _cbOnSuccess, _cbOnFailure, _cbOnNotEnough);
		}
	}
	
	/// <summary>
	/// Equip and take-off calls are silently ignored while no user is loaded.
	/// </summary>
	public void EquipQuiverItem(ShopProduct _item)
	{
		if (__user != null) {
			__user.EquipQuiverItem(_item);
		}
	}
	
	public void TakeOffQuiverItem(ShopProduct _item)
	{
		if (__user != null) {
			__user.TakeOffQuiverItem(_item);
		}
	}
	
	public UserCustomization GetUserCustomization()
	{
		if (__user != null) {
			return __user.GetCustomization();
		}
		return null;
	}
	
	protected void UIStartLoading()
	{
		Singleton<UIController>.Instance.ShowLoadingIcon();
	}
	
	protected void UIStopLoading()
	{
		Singleton<UIController>.Instance.HideLoadingIcon();
	}
	
	/// <summary>
	/// PrepareForLogin_callback passes true when the remote config demands an update, which shows
	/// the update screen instead of the login screen.
	/// </summary>
	protected void UIShowLogin(bool _forceUpdate = false)
	{
		if (_forceUpdate) {
			Singleton<UIController>.Instance.ShowUpdateVersionScreen();
		} else {
			Singleton<UIController>.Instance.ShowLoginScreen();
		}
	}

	private void Start()
	{
		// InitApplication must run first, because PrepareForLogin uses __parseManager.
		InitApplication();
		PrepareForLogin();
	}
	
	protected void InitApplication()
	{
		Debug.Log("INIT APPLICATION");
		
		if (GameConfig.IsDevMode()) {
			Debug.LogWarning(">>>>>>> WARNING: application in DEV MODE <<<<<<<<");
		}
		
		GameConfig.InitThirdPartyTools();
		
		__isCommunity = new ISCommunity(false);
		__parseManager = new ParseManager();
	}
	
	protected void PrepareForLogin()
	{
		Debug.Log("[GameManager] PrepareForLogin...");
		
		UIStartLoading();
		// The request is asynchronous: the loading icon stays up until PrepareForLogin_callback
		// runs.
		__parseManager.GetAppConfig(PrepareForLogin_callback);
	}
	
	protected void PrepareForLogin_callback()
	{
		Debug.Log("[GameManager] PrepareForLogin... Parse config done");
		UIStopLoading();
		
		int lastVersionNumber = __parseManager.GetLastVersionNumber();
		// The same number is passed to the User in InitUser for new and migrated profiles.
		int currentVersionNumber = 108;
		bool isVersionForceUpdate = false;
		
		Debug.Log("[GameManager] PrepareForLogin... CurrentVersion=" + currentVersionNumber + " VS LastVersion=" + lastVersionNumber);
		
		// -1 and -2 are logged as config errors, and the normal login is still shown. Example: a
		// remote 110 against 108 asks the config whether to force the update; a remote 108 or
		// lower counts as up to date.
		if (lastVersionNumber == -1 || lastVersionNumber == -2) {
			Debug.LogError("[GameManager] PrepareForLogin... ERROR: Parse Config number " + lastVersionNumber);
		} else if (lastVersionNumber > currentVersionNumber) {
			isVersionForceUpdate = __parseManager.GetLastVersionForceUpdate();
			Debug.Log("[GameManager] PrepareForLogin... new update available, do we force? " + isVersionForceUpdate);
		} else {
			Debug.Log("[GameManager] PrepareForLogin... Version up-to-date!");
		}
		
		UIShowLogin(isVersionForceUpdate);
	}
	
	public void DoLogin(bool _useFacebook = false)
	{
		Debug.Log("[GameManager] Login with Facebook? " + _useFacebook);
		
		UIStartLoading();
		UIScreenLogin.Instance.LockButtons();
		
		// If Facebook is requested and it is not already the connected profile type, login is
		// handed to the Facebook manager with its waiting flag set. InitUser is not called here,
		// and the buttons stay locked.
		if (_useFacebook && ConnectedProfileType != (int)Enumerations.ProfileType.Facebook)
		{
			Singleton<FacebookConnexionManager>.Instance.m_GameLoginWaiting = true;
			Singleton<FacebookConnexionManager>.Instance.LogIn("public_profile,user_friends");
			return;
		}
		InitUser();
	}
	
	protected void InitUser()
	{
		Debug.Log("[GameManager.InitUser] start");
		
		// A saved profile is migrated and starts a new session; when none is saved, a beginner
		// profile is created.
		__user = User.CreateFromXML();
		if (__user == null)
		{
			Debug.Log("[GameManager.InitUser] new USER");
			__user = new User();
			__user.InitializeBeginner(108);
		} else {
			__user.MigrateConfig(108);
			__user.InitializeNewSession();
		}
		
		AdManager.Instance.InitAdvertisers(string.Empty);
		
		Debug.Log("[GameManager.InitUser] Loading Scene");
		// Lets the scene that has been loading in the background activate; OnLevelWasLoaded then
		// continues the flow.
		BackgroundSceneLoader.Instance.AllowSceneActivation();
		
		Debug.Log("[GameManager.InitUser] end");
	}
	
	private void OnLevelWasLoaded (int _level)
	{
		Debug.Log("[GameManager.OnLevelWasLoaded] start (level=" + _level + ")");
		// Every level change frees unused assets and forces a collection before anything else
		// happens.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		// Re-read on each load because the camera depends on the newly loaded scene; Save and
		// Restore of the world map use it.
		m_MainCamera = Camera.main;
		
		if (SceneManager.InWorldMap())
		{
			Debug.Log("[GameManager.OnLevelWasLoaded] InWorldMap");
			InitWorldMapScene();
		}
		else if (Application.loadedLevelName == SceneNames.Splashscreen)
		{
			// Back on the splash level (ReturnToSplashscreen): the login shows on the level's new screens.
			UIShowLogin();
		}
	}
	
	protected void InitWorldMapScene()
	{
		UIStartLoading();
		
		AnalyticsManager.NavWorldMap();
		WorldMapUpdater.OverrideSpotsFromSwrveResources();
		if (FB.IsLoggedIn)
			FriendManager.UpdateFacebookFriends();
		
		// A stored result means this load follows a gameplay run. ClearDataFromGameplay nulls it,
		// so otherwise this is a first arrival or a return from another screen.
		if (m_LastSpotResult != null) {
			WorldMapFromGameplay();
		} else {
			WorldMapFromSplashScreenorQuiver();
		}
	}
	
	protected void WorldMapFromSplashScreenorQuiver()
	{
		// Restores the camera if a snapshot exists; otherwise Update focuses the latest region on
		// the next frame.
		if (WorldMapStateSaved)
		{
			RestoreWorldMapState();
		}
		else
		{
			FirstTimeOnWorldMap = true;
		}

		Debug.Log("SHOWING WORLD MAP");
		UIStopLoading();
		Singleton<UIController>.Instance.ShowWorldMapInterface();
	}
	
	private void WorldMapFromGameplay()
	{
		if (CompetitionMode) {
			BackOnCompetitionResults();
		} else {
			BackOnStandardResults();
		}
		
		// Boosters are spent by the run. The profile, with its new result, lives or competition
		// score, is then written out, and the loading icon hidden.
		ActiveBoosters.Clear();
		Save();
	}
	
	private void BackOnCompetitionResults()
	{
		RestoreWorldMapState();
		
		Singleton<UIController>.Instance.ShowDefaultScreen();
		Singleton<UIController>.Instance.SkipFadeInOuts();
		
		// Retry mode replaces the lowest stored score instead of submitting an extra one.
		if (CompetitionRetryMode) {
			CurrentCompetition.OverwriteLowestScore(m_LastSpotResult.Score);
		} else {
			CurrentCompetition.SubmitScore(m_LastSpotResult.Score);
		}
		
		Singleton<UIController>.Instance.ShowCompetitionHeat();
		CameraBlurEffect.Instance.DisplayBlurInstantly();
		// Called again after the heat screen is pushed, so that screen also appears without a
		// fade.
		Singleton<UIController>.Instance.SkipFadeInOuts();
		
		AnalyticsManager.NavCompetitionResult(CurrentSpot.Region.RegionUniqueID.ToString(), CurrentSpot.SpotUniqueID, m_LastSpotResult.Score);
	}
	
	private void BackOnStandardResults()
	{
		Debug.Log("On level was loaded spotid : " + m_LastSpotResult.SpotUniqueID);
		RestoreWorldMapState();
		
		Debug.Log("[GameManager] Saving result to user...");
		// A result is stored only when the mission score is reached and every challenge is done.
		if(CurrentSpot.Mission.IsReached(m_LastSpotResult.Score) && m_LastSpotResult.AllChallengesDone())
		{
			SaveLastSpotResultToUser();
		}
		
		Singleton<UIController>.Instance.ShowDefaultScreen();
		Singleton<UIController>.Instance.SkipFadeInOuts();
		
		// Same test as above. Example: the mission is reached but one challenge is missed, so the
		// else branch plays the failure sound, removes one life and marks the spot as failed.
		if(CurrentSpot.Mission.IsReached(m_LastSpotResult.Score) && m_LastSpotResult.AllChallengesDone())
		{
			Spot resultSpot = WorldMap.Instance.GetSpotFromID(CurrentSpot.SpotUniqueID);
			resultSpot.UnlockNextSpot();
			m_LastSpotSuccess = true;
			
			// The star count picks the sound; a count outside 0–3 plays nothing.
			switch (m_LastSpotResult.Stars)
			{
			case 0:
				SoundManager.Instance.Play(SoundManager.Instance.ChallengeFailure);
				break;
			case 1:
				SoundManager.Instance.Play(SoundManager.Instance.ChallengeSuccess1Star);
				break;
			case 2:
				SoundManager.Instance.Play(SoundManager.Instance.ChallengeSuccess2Star);
				break;
			case 3:
				SoundManager.Instance.Play(SoundManager.Instance.ChallengeSuccess3Star);
				break;
			}
		}
		else
		{
			SoundManager.Instance.Play(SoundManager.Instance.ChallengeFailure);
			DecreaseUserLives();
			m_LastSpotSuccess = false;
		}
		
		Singleton<UIController>.Instance.ShowLocationResult();
		Singleton<UIController>.Instance.SkipFadeInOuts();
		
		AnalyticsManager.NavChallengeResult(CurrentSpot.Region.RegionUniqueID.ToString(), CurrentSpot.SpotUniqueID, m_LastSpotResult.Score, m_LastSpotResult.Stars, m_LastSpotResult.AllChallengesDone(), m_LastSpotResult.ExitReason, m_LastSpotResult.WaveTime);
		
		// Tutorials follow the outcome; on success, spots 103 and 202 also refresh the booster
		// details before their own sequences.
		if (LastSpotSuccess)
		{
			TutorialManager.StartTutorialSequence("challenge_success");
			
			if (CurrentSpot.SpotUniqueID == 103)
			{
				UIBoosterSelector.Instance.UpdateUIBoosterDetails();
				TutorialManager.StartTutorialSequence("challenge_boostbarrel");
			}
			if (CurrentSpot.SpotUniqueID == 202)
			{
				UIBoosterSelector.Instance.UpdateUIBoosterDetails();
				TutorialManager.StartTutorialSequence("challenge_boostspin");
			}
		}
		else
		{
			TutorialManager.StartTutorialSequence("challenge_fail");
		}
	}
	
	public User UserProfile
	{
		get {return __user;}
	}
	
	public void StartCompetition(FullCompetition fullCompet)
	{
		// A competition starts only when none is current, including one restored from the profile
		// by CurrentCompetition.
		if (CurrentCompetition == null)
		{	
			AnalyticsManager.NavCompetition(fullCompet.Region.RegionUniqueID.ToString(), fullCompet.SpotUniqueID);
			
			m_CurrentCompetitionSpotId = fullCompet.SpotUniqueID;
			
			fullCompet.StartNewCompetition();
			m_CurrentCompetition = fullCompet.YRFullCompet;
			
			// Stored on the profile and saved right away, so an interrupted competition is found
			// again through CurrentCompetition.
			UserProfile.CurrentCompetition = m_CurrentCompetition;
			
			Save ();
		}
		else
		{
			Debug.LogWarning("Competition already started");
		}
	}
	
	public void ClearCurrentCompetition()
	{
		// Clears both copies and both mode flags; this needs a loaded profile.
		UserProfile.CurrentCompetition = null;
		m_CurrentCompetition = null;
		CompetitionMode = false;
		CompetitionRetryMode = false;
	}
	
	public void SetLastSpotResult(SpotResult result)
	{
		LastSpotResult = result;
	}
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		m_MainCamera = Camera.main;
	}
	
	private void Update()
	{
		if (m_WorldMapUpdateScheduled)
		{
			// The flag is cleared after the refresh, so several schedules within one frame cause a
			// single update.
			UpdateWorldMapAfterUserModification();
			m_WorldMapUpdateScheduled = false;
		}
		
		if (FirstTimeOnWorldMap)
		{
			FirstTimeOnWorldMap = false;
			// On the first world-map frame, deselects and then clicks the latest unlocked region's
			// pin to focus it.
			WorldMap.Instance.GetLatestUnlockedRegion().DeselectRegion();
			WorldMap.Instance.GetLatestUnlockedRegion().RegionPin.ClickButton();
			
			// The welcome tutorial plays only when a tutorial screen exists and spot 2 is still
			// locked.
			if (UIScreenTutorial.Instance && Singleton<GameManager>.Instance.UserProfile.IsSpotLocked(2))
			{
				TutorialManager.StartTutorialSequence("world_welcome");
			}
		}
	}
	
	private void OnApplicationFocus(bool focusStatus){
		// Saves the profile when the app loses focus, but only while the world map scene is
		// active.
		if(! focusStatus && SceneManager.InWorldMap()){
			SaveCurrentUserToXML();
		}
	}
	
	private void OnApplicationQuit(){
		// Logs out of Facebook on quit, so each launch goes through login again.
		if(FB.IsLoggedIn)
		{	
			FB.Logout();
		}
	}
	
	/// <summary>
	/// Does the same bookkeeping as BackOnStandardResults (saving the result, life loss, analytics,
	/// clearing boosters, Save) without restoring the map, UI or sounds, and without unlocking the
	/// next spot.
	/// </summary>
	public void QuickSaveGameplayResult()
	{	
		Debug.Log("[GameManager] Saving result to user...");
		if(CurrentSpot.Mission.IsReached(m_LastSpotResult.Score) && m_LastSpotResult.AllChallengesDone())
		{
			SaveLastSpotResultToUser();
		}
		
		if(CurrentSpot.Mission.IsReached(m_LastSpotResult.Score) && m_LastSpotResult.AllChallengesDone())
		{
			m_LastSpotSuccess = true;
		}
		else
		{
			DecreaseUserLives();
			m_LastSpotSuccess = false;
		}
		
		AnalyticsManager.NavChallengeResult(CurrentSpot.Region.RegionUniqueID.ToString(), CurrentSpot.SpotUniqueID, m_LastSpotResult.Score, m_LastSpotResult.Stars, m_LastSpotResult.AllChallengesDone(), m_LastSpotResult.ExitReason, m_LastSpotResult.WaveTime);
		ActiveBoosters.Clear();
		Save();
	}
	
	public void SaveLastSpotResultToUser()
	{
		if(m_LastSpotResult != null)
		{
			// Keyed by the region recorded in SaveCurrentSpotAndWorldMapState and the current
			// spot's ID, not by the result's own SpotUniqueID.
			__user.SetSpotResult(m_LastRegionID, m_CurrentSpot.SpotUniqueID, LastSpotResult);
			Debug.Log("SaveLastSpotResult spotID : " + LastSpotResult.SpotUniqueID);
		}
	}
	
	public Dictionary<string, float> GetBoostersValues()
	{	
		// Every key starts at 0, so the result always has all nine entries even with no boosters.
		// Each active booster then adds its value; for example, BOOST_TUBE values of 0.1 and 0.2
		// sum to about 0.3.
		Dictionary<string, float> boosterValues = new Dictionary<string, float>();
		
		boosterValues.Add("BOOST_TUBE", 0f);
		boosterValues.Add("BOOST_TRICK", 0f);
		boosterValues.Add("SKILL_TAKEOFF", 0f);
		boosterValues.Add("SKILL_ACCEL", 0f);
		boosterValues.Add("SKILL_PROJECTION", 0f);
		boosterValues.Add("SKILL_TECHNIQUE", 0f);
		boosterValues.Add("SKILL_CONTROL", 0f);
		boosterValues.Add("SKILL_TUBE", 0f);
		boosterValues.Add("SKILL_BALANCE", 0f);
		
		foreach(Booster booster in ActiveBoosters)
		{
			boosterValues["BOOST_TUBE"] += booster.BOOST_TUBE;
			boosterValues["BOOST_TRICK"] += booster.BOOST_TRICK;
			boosterValues["SKILL_TAKEOFF"] += booster.SKILL_TAKEOFF;
			boosterValues["SKILL_ACCEL"] += booster.SKILL_ACCEL;
			boosterValues["SKILL_PROJECTION"] += booster.SKILL_PROJECTION;
			boosterValues["SKILL_TECHNIQUE"] += booster.SKILL_TECHNIQUE;
			boosterValues["SKILL_CONTROL"] += booster.SKILL_CONTROL;
			boosterValues["SKILL_TUBE"] += booster.SKILL_TUBE;
			boosterValues["SKILL_BALANCE"] += booster.SKILL_BALANCE;
		}
		
		return boosterValues;
	}
	
	public void ClearDataFromGameplay()
	{
		// With the result gone, the next world map load takes the non-gameplay path.
		m_LastSpotResult = null;
		
		Singleton<DataSaver>.Instance.ClearSavedData();
	}
	
	public void Logout() 
	{
		// Reset to -1 so a later Facebook DoLogin does not treat Facebook as already connected.
		ConnectedProfileType = -1;
		if (ParseUser.CurrentUser != null) {
			Debug.Log("[GameManager] Loggin out...");
			ParseUser.LogOut();
		}
		Singleton<UIController>.Instance.ShowLoginScreen();
	}
	
	public int ConnectedProfileType = -1;
	
	public void SetUserProfile(User user)
	{
		Debug.Log("SETTING USER PROFILE");
		__user = user;
		GameReady();
	}
	
	/// <summary>
	/// On the web player, activation is queued on MainThreadCallbackCaller's CallbackList;
	/// elsewhere it is requested directly.
	/// </summary>
	public void GameReady()
	{
		if (Application.isWebPlayer) {
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue( BackgroundSceneLoader.Instance.AllowSceneActivation );
		} else {
            Singleton<BackgroundSceneLoader>.Instance.AllowSceneActivation();
        }
    }
	
	public void SetTempUserAsCurrentUser()
	{
		if (m_TempUserProfile == null) {
			Debug.LogError("[GameManager] SetTempUserAsCurrentUser : Temp user is null");
		}
		
		// SetUserProfile already calls GameReady, so activation is requested both there and on the
		// next line.
		SetUserProfile(m_TempUserProfile);
		BackgroundSceneLoader.Instance.AllowSceneActivation();
	}
	
	public void DecreaseUserLives()
	{
		__user.RemoveLives(1);
		// Each life change re-initializes LifeManager and refreshes the map locks.
		UpdateWorldMapAfterUserModification();
	}
	
	public void IncreaseUserLives()
	{
		__user.AddLives(1, true);
		UpdateWorldMapAfterUserModification();
	}

	public void UnlockNextSpot()
	{	
		if(Singleton<GameManager>.Instance.UserProfile == null)
		{
			Debug.LogError("User not yet in Game Manager");
			return;
		}
		
		// Unlocks the spot after the latest unlocked one in the same region. At the end of a
		// region, it unlocks the next region and that region's first spot; if there is no next
		// region, nothing happens.
		Spot spot = WorldMap.Instance.GetLatestUnlockedSpot();
		Spot nextSpot;
		RegionMap region = spot.Region;
		nextSpot = region.GetNextSpot(spot);
	
		if(nextSpot != null)
		{
			Singleton<GameManager>.Instance.UnlockSpot(nextSpot.SpotUniqueID);
		}
		else
		{
			Debug.LogWarning("Last spot of region already unlocked, Unlocking next region");
			RegionMap nextRegion = WorldMap.Instance.GetNextRegion(region);
			
			if (nextRegion != null)
			{
				Singleton<GameManager>.Instance.UnlockRegion(nextRegion.RegionUniqueID);
				Singleton<GameManager>.Instance.UnlockFirstSpotFromRegion(nextRegion.RegionUniqueID);
			}
		}
	}
	
	public void ShowNextSpot()
	{
		// Refetches CurrentSpot from the world map by its IDs before stepping; the camera then
		// goes to the following spot, or to the region's latest unlocked spot when none follows.
		CurrentSpot = WorldMap.GetSpotFromID(CurrentSpot.RegionUniqueID, CurrentSpot.SpotUniqueID);
		Debug.Log("Current Spot : " + CurrentSpot.SpotUniqueID);
		if(CurrentRegionMap.GetNextSpot(CurrentSpot) != null)
		{
			UICameraAnimator.Instance.GoToSpot(CurrentRegionMap.GetNextSpot(CurrentSpot));
		}
		else
		{
			UICameraAnimator.Instance.GoToSpot(CurrentRegionMap.GetLatestUnlockedSpot());
		}
	}
	
	public void SaveCurrentSpotAndWorldMapState(bool competitionMode){
		// The single-flag overload always clears retry mode.
		SaveCurrentSpotAndWorldMapState(competitionMode, false);
	}
	
	/// <summary>
	/// Call before leaving the world map for gameplay; it needs m_MainCamera and the camera
	/// animator. The region fields keep their previous values when no region map is current.
	/// </summary>
	public void SaveCurrentSpotAndWorldMapState(bool competitionMode, bool retryMode)
	{
		if(CurrentSpot != null){
			CurrentSpot.KeepInGameplay();
		}
		m_LastCameraTarget = m_MainCamera.transform.position;
		
		m_LastCameraWorldMapPosition = UICameraAnimator.Instance.LastCameraPosition;
		
		if(CurrentRegionMap != null)
		{
			m_LastRegionID = CurrentRegionMap.RegionUniqueID;
		}
		
		if(CurrentRegionMap != null)
		{
			m_LastRegionPosition = CurrentRegionMap.transform.position;

		}

		m_LastCameraSize = m_MainCamera.orthographicSize;
		m_InRegionMap = UICameraAnimator.Instance.InRegionMap;
		CompetitionMode = competitionMode;
		CompetitionRetryMode = retryMode;
		
		WorldMapStateSaved = true;
	}
	
	public void RestoreWorldMapState()
	{
		if (WorldMapStateSaved)
		{
			// Cleared first, so later calls do nothing until the next save.
			WorldMapStateSaved = false;
			
			// default behaviour
			if (CurrentSpot != null && m_InRegionMap) {
				
				// In competition mode, the camera does not go to the spot when the current region
				// differs from the competition spot's region.
				if (CompetitionMode && CurrentRegionMap.RegionUniqueID != WorldMap.Instance.GetSpotFromID(CurrentCompetition.SpotUniqueId).RegionUniqueID)
				{
					// Do not focus back on the last any spot
				}
				else
				{
					UICameraAnimator.Instance.GoToSpot(CurrentSpot);
					CurrentRegionMap = CurrentSpot.Region;
				}
			}
			// Region selection and the pin click happen only if the player was inside a region map
			// when the state was saved.
			if (m_LastRegionID != Enumerations.RegionID.undefined && m_InRegionMap) {
				CurrentRegionMap = WorldMap.Instance.GetRegionMapFromID(m_LastRegionID);
			}
			if (CurrentRegionMap != null && m_InRegionMap) {
				CurrentRegionMap.SelectRegion();
			}
			if (m_LastRegionID != Enumerations.RegionID.undefined && m_InRegionMap) { 
				WorldMap.GetRegionMapFromID(m_LastRegionID).RegionPin.ClickButton();
			}
			
			// Camera size and position are assigned last, after the camera moves and pin clicks
			// above.
			m_MainCamera.orthographicSize = m_LastCameraSize;
			
			m_MainCamera.transform.position = m_LastCameraTarget;
		}
	}
	
	public void UnlockRegion(Enumerations.RegionID _regionId)
	{
		Debug.Log("Unlocking region...");
		// Unlocking a region also unlocks its first spot; the lock display refreshes only when a
		// world map is present.
		UserProfile.UnlockRegion(_regionId, true);
		// Unity's bool conversion is false when the scene search found no world map.
		if(WorldMap) {
			WorldMap.UpdateRegionLocksForEachRegion();
		}
		UnlockFirstSpotFromRegion(_regionId);
	}
	
	public void UnlockSpot(int SpotID)
	{
		Debug.Log("Unlocking spot...");
		UserProfile.UnlockSpot(SpotID, true);
		if(WorldMap) {
			WorldMap.UpdateSpotLocksForEachRegion();
		}
	}
	
	public void UnlockFirstSpotFromRegion(Enumerations.RegionID regionID)
	{
		Debug.Log("Unlocking spot from region...");
		
		// With no world map in the scene, nothing is unlocked at all, unlike UnlockSpot, which
		// still updates the profile.
		if(WorldMap){
			UserProfile.UnlockSpot(WorldMap.GetRegionMapFromID(regionID).GetFirstSpot().SpotUniqueID, true);
			WorldMap.UpdateSpotLocksForEachRegion();
		}
	}
	
	public void ScheduleWorldMapUpdate()
	{
		m_WorldMapUpdateScheduled = true;
	}
	
	public void UpdateWorldMapAfterUserModification()
	{
		// Re-initializes LifeManager and then refreshes spot and region locks, skipping whichever
		// is missing from the scene.
		if (LifeManager.Instance != null) {
			LifeManager.Instance.Initialize();
		} else {
			Debug.LogError("[GameManager] Can't find LifeManager Instance. There should be one in the worldmap");
		}
		
		if (WorldMap != null)
		{
			WorldMap.UpdateSpotLocksForEachRegion();
			WorldMap.UpdateRegionLocksForEachRegion();
		}
	}
	
	public void ReturnToSplashscreen()
	{
		// The profile is saved before logging out and clearing the current spot and region. The
		// splash level then loads in the background, and OnLevelWasLoaded shows the login on it
		// again.
		SaveCurrentUserToXML();
		ConnectedProfileType = -1;
		if (ParseUser.CurrentUser != null) {
			Debug.Log("[GameManager] Loggin out...");
			ParseUser.LogOut();
		}
		
		CurrentSpot = null;
		CurrentRegionMap = null;
		
		Singleton<UIController>.Instance.ClearScreenStack();
		Singleton<UIController>.Instance.ShowLoginScreen();
		UIScreenLogin.Instance.UnlockButtons();
		BackgroundSceneLoader.Instance.LoadLevelInBackground(SceneNames.Splashscreen, true);
	}
	
	
	#region =============== data manager zone ===============
	
	/// <summary>
	/// Writes the profile, then hides the loading icon.
	/// </summary>
	public void Save()
	{
		SaveCurrentUserToXML();
		Singleton<UIController>.Instance.HideLoadingIcon();
	}
	
	public User GetUserFromXML()
	{
		return User.CreateFromXML();
	}
	
	public void SaveCurrentUserToXML()
	{
		if (__user != null) {
			__user.SaveToXML();
		}
	}

    public void DeleteXML(string fileName)
    {
        // The file is resolved under persistentDataPath; any exception is only logged, so callers
        // never see a failure.
        string filePath = Application.persistentDataPath + "/" + fileName;

        try
        {
            File.Delete(filePath);
            Debug.Log("[GameManager] DeleteXML : File deleted successfully");
        }
        catch (System.Exception e)
        {
            Debug.LogError("[GameManager] DeleteXML : Exception caught");
            Debug.LogError(e.Message);
        }
    }
    
    public bool AmbianceAndMusicActivated
    {
    	get {
    		// Reads PlayerPrefs each time, defaulting to on (1) when the key was never set, and
    		// refreshes the cached field.
    		if (PlayerPrefs.GetInt("AmbianceAndMusicActivated", 1) == 1) {
    			m_AmbianceAndMusicActivated = true;
    		} else {
    			m_AmbianceAndMusicActivated = false;
    		}
    		return m_AmbianceAndMusicActivated;
    	}
    }
	
	public bool SoundEffectsActivated
	{
		get {
    		if (PlayerPrefs.GetInt("SoundEffectsActivated", 1) == 1) {
    			m_SoundEffectsActivated = true;
    		} else {
    			m_SoundEffectsActivated = false;
    		}
    		return m_SoundEffectsActivated;
    	}
	}
    
    public void ToggleMenuSounds()
    {
    	// Flips the cached field, writes 1 or 0 and saves PlayerPrefs at once; the getters refresh
    	// that field from PlayerPrefs.
    	m_AmbianceAndMusicActivated = !m_AmbianceAndMusicActivated;
    	if (m_AmbianceAndMusicActivated) {
    		PlayerPrefs.SetInt("AmbianceAndMusicActivated", 1);
    	} else {
			PlayerPrefs.SetInt("AmbianceAndMusicActivated", 0);
		}
		
		PlayerPrefs.Save();
    }
	
	public void ToggleVoiceOver()
	{
		// Flips the field that backs SoundEffectsActivated and stores it under the same key.
		m_SoundEffectsActivated = !m_SoundEffectsActivated;
		if (m_SoundEffectsActivated) {
			PlayerPrefs.SetInt("SoundEffectsActivated", 1);
		} else {
			PlayerPrefs.SetInt("SoundEffectsActivated", 0);
		}
		
		PlayerPrefs.Save();
	}
	
	#endregion
}
