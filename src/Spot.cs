/*
 * A map spot pin. Awake caches its locked and unlocked pin parts, star sprites, friend miniatures,
 * highlight and Mission, then hides both pins. Start fills in the spot number and star count and
 * deactivates the spot. SetLock shows the pin for the given state and colours it by comparing
 * against the region's latest unlocked spot. Next-spot actions are passed to the owning RegionMap,
 * and ToJson and InitFromJson carry the name key, position and mission.
 */
using UnityEngine;
 
public class Spot : MonoBehaviour
{

	private Transform cachedTransform;

	public string m_SpotNameKey = "SpotNameDefault"; 

	protected Enumerations.RegionID m_RegionUniqueID;
	protected RegionMap m_Region; 
	
	public int SpotUniqueID;
	protected bool m_IsLocked;
	
	/// <summary>
	/// Number of the spot within its region, shown on the SpotNumber label; SpotUniqueID is the key
	/// used to look up stars in the profile.
	/// </summary>
	protected int m_SpotID; 

	
	protected UILabel m_SpotNumber;
	
	protected GameObject m_SpotLockIcon;
	
	protected Mission m_Mission;
	
	protected UISprite m_PinCircle;
	
	protected UISprite m_Star1; 
	protected UISprite m_Star2; 
	protected UISprite m_Star3; 
	
	public bool isCompetition = false; 
	
	protected GameObject m_PinLocked; 
	
	protected GameObject m_PinUnlocked; 
	
	
	protected FriendRegionMiniature m_Miniature1;
	protected FriendRegionMiniature m_Miniature2;
	protected FriendRegionMiniature m_Miniature3;
	
	protected int m_Stars; 
	
	protected GameObject m_Highlight; 
	public int SpotNumberInRegion
	{
		get {
			return m_SpotID;
		}
		set {
			m_SpotID = value; 
		}
	}
	
	/// <summary>
	/// Reads through m_Region, so Region must be assigned first.
	/// </summary>
	public Enumerations.RegionID RegionUniqueID
	{
		get {
			return m_Region.RegionUniqueID;
		}
	}
	
	public RegionMap Region
	{
		get { return m_Region; }
		set { m_Region = value; }
	}
	
	public Mission Mission
	{
		get { return m_Mission;	}
		set	{ m_Mission = value; }
	}
	
	public int Stars
	{
		get { return m_Stars;	}
	}
	
	private Vector3 realPosition = Vector3.zero;

	void Awake()
	{

		cachedTransform = transform;

		m_PinLocked = cachedTransform.Find("Locked").gameObject;
		m_PinUnlocked = cachedTransform.Find("Unlocked").gameObject;
		
		m_PinCircle = cachedTransform.Find("Unlocked/Image Button/Background").GetComponent<UISprite>();
		
		m_SpotNumber = cachedTransform.Find("SpotNumber").GetComponent<UILabel>();
		
		m_SpotLockIcon = cachedTransform.Find("Locked/Sprite - Lock Icon").gameObject;
		if(m_SpotLockIcon == null) {
			Debug.LogError("[Spot] Missing Sprite Lock Icon "); 
		}
		
		m_Star1 = cachedTransform.Find("Unlocked/Sprite - Star1").GetComponent<UISprite>(); 
		m_Star2 = cachedTransform.Find("Unlocked/Sprite - Star2").GetComponent<UISprite>(); 
		m_Star3 = cachedTransform.Find("Unlocked/Sprite - Star3").GetComponent<UISprite>(); 
		
		m_Mission = cachedTransform.GetComponent<Mission>();
		if(m_Mission == null && AppParams.Instance.logChallenges) 
			Debug.Log("Unable to find mission on spot"); 
		
		// Any exception thrown while finding the miniatures is swallowed, leaving the remaining
		// miniature fields null.
		try {
			if(cachedTransform.Find("Friend Miniatures/Friend Miniature 1") != null) {
				m_Miniature1 = cachedTransform.Find("Friend Miniatures/Friend Miniature 1").GetComponent<FriendRegionMiniature>(); 
			}
			else {
				Debug.LogError("Miniature can't be found on spot : " + gameObject.name + " on region : " + Region.RegionUniqueID); 
			}
			if(cachedTransform.Find("Friend Miniatures/Friend Miniature 2") != null) {

				m_Miniature2 = cachedTransform.Find("Friend Miniatures/Friend Miniature 2").GetComponent<FriendRegionMiniature>();
			}
			else {
				Debug.LogError("Miniature can't be found on spot : " + gameObject.name ); 
			}
			if(cachedTransform.Find("Friend Miniatures/Friend Miniature 3") != null) {
				m_Miniature3 = cachedTransform.Find("Friend Miniatures/Friend Miniature 3").GetComponent<FriendRegionMiniature>();
			}
			else {
				Debug.LogError("Miniature can't be found on spot : " + gameObject.name ); 
				 
			}
		} catch {
		}


		if(cachedTransform.Find("HIGHLIGHT") != null) {
			m_Highlight = cachedTransform.Find("HIGHLIGHT").gameObject;
			HideHighlight(); 
		}
		
		HidePins(); 
	}
	
	public void HidePins()
	{
		m_PinLocked.SetActive(false);
		m_PinUnlocked.SetActive(false);

	}
	
	
	void Start()
	{
		m_SpotNumber.text = "" + SpotNumberInRegion;
		GetStarsNumber();
		// Spots start inactive; the unlocked region pin activates the region's spots when its
		// selected pin is tapped.
		gameObject.SetActive(false); 
	}
	
	public void SetLock(bool state)
	{
		m_IsLocked = state;
		
		// Everything is switched off first, so only the parts for the new state end up visible.
		m_PinLocked.SetActive(false);
		m_PinUnlocked.SetActive(false);
		
		m_SpotLockIcon.SetActive(false);

		
		if(m_IsLocked) {
			m_PinLocked.SetActive(true); 
			m_SpotLockIcon.SetActive(true);
			m_SpotNumber.gameObject.SetActive(false); 
		}
		else {
			m_SpotNumber.gameObject.SetActive(true); 
			m_PinUnlocked.SetActive(true);			
			// The region's most recently unlocked spot gets its own pin colour.
			if(m_Region.GetLatestUnlockedSpot() == this) {				
				m_PinCircle.color = ColorSet.Instance.LatestSpotColor; 
			}
			else { 
				m_PinCircle.color = ColorSet.Instance.UnlockedSpotColor; 
			}
			// Stars are re-read from the user profile so the display matches saved progress.
			ShowStars(GetStarsNumber()); 

		}

	}
	
	public void KeepInGameplay()
	{
		Singleton<DataSaver>.Instance.Save(gameObject); 
	}
	
	public Spot GetNextSpot()
	{
		return Region.GetNextSpot(this); 
	}
	
	public void UnlockNextSpot()
	{
		Region.UnlockNextSpot(this);
	}
	public void ShowNextSpotLocationChallenge()
	{
		Region.ShowNextSpotLocationChallenge(this); 
	}
	
	/// <summary>
	/// Caches the profile's star count in m_Stars, which the Stars property returns.
	/// </summary>
	private int GetStarsNumber()
	{
		m_Stars = Singleton<GameManager>.Instance.UserProfile.GetStarsInSpot(SpotUniqueID); 
		return m_Stars; 
	}
	
	private void ShowStars(int n)
	{
		m_Star1.enabled = false; 
		m_Star2.enabled = false;
		m_Star3.enabled = false; 
		
		// Any count other than 1, 2 or 3 leaves all three stars hidden; MarkAsChanged makes NGUI
		// redraw the sprites.
		if(n == 1) {
			m_Star1.enabled = true;
		}
		else if(n == 2) {
			m_Star1.enabled = true; 
			m_Star2.enabled = true; 
		}
		else if(n == 3) {
			m_Star1.enabled = true; 
			m_Star2.enabled = true; 
			m_Star3.enabled = true; 
		}
		m_Star1.MarkAsChanged();
		m_Star2.MarkAsChanged();
		m_Star3.MarkAsChanged();
	}
	
	public Vector3 GetPinCenter()
	{
		return m_PinUnlocked.transform.position; 
	}
	
	public void AddMiniature(FacebookFriend f)
	{
		// Fills the first free slot. The second friend shifts all three miniatures 50 left and the
		// third shifts them 50 right, so with three friends they sit back at their authored
		// positions; a fourth friend is ignored.
		if(! m_Miniature1.IsSet) {
			m_Miniature1.SetDisplayedFriend(f); 
		}
		else if(! m_Miniature2.IsSet) {
			m_Miniature2.SetDisplayedFriend(f); 
			m_Miniature1.transform.localPosition += new Vector3(-50, 0f, 0f); 
			m_Miniature2.transform.localPosition += new Vector3(-50, 0f, 0f); 
			m_Miniature3.transform.localPosition += new Vector3(-50, 0f, 0f); 
		}
		else if(! m_Miniature3.IsSet) {
			m_Miniature3.SetDisplayedFriend(f); 
			m_Miniature1.transform.localPosition += new Vector3(50, 0f, 0f); 
			m_Miniature2.transform.localPosition += new Vector3(50, 0f, 0f); 
			m_Miniature3.transform.localPosition += new Vector3(50, 0f, 0f); 
		}
	}
	
	public void OverrideBySwrveResource(Swrve.ResourceManager.SwrveResource resource)
	{
		Debug.LogWarning("Overriding Spot from SWRVE : " + RegionUniqueID + " : " + SpotUniqueID); 
		// A null resource only logs the warning; otherwise the Mission on this object applies the
		// override.
		if(resource != null) {
			cachedTransform.
				GetComponent<Mission>().
				OverrideBySwrveResource(resource); 	
			
		}
	}

	public void Highlight()
	{
		if (m_Highlight != null) {
			m_Highlight.SetActive(true); 
		}
	}
	
	public void HideHighlight()
	{
		if (m_Highlight != null) {
			m_Highlight.SetActive(false); 
		}
	}

#region serialize methods
	/// <summary>
	/// Fills the transform cache when it is empty, so serialization works even if Awake has not
	/// filled it.
	/// </summary>
	void InitImporter()
	{
		if (cachedTransform == null)
		{
			cachedTransform = transform; 
		}
	}
	
	public JSONObject ToJson()
	{
		InitImporter();
		JSONObject jsonObj = new JSONObject();
		jsonObj.AddField("SpotGOName", gameObject.name);
		jsonObj.AddField("SpotNameKey", m_SpotNameKey);
		jsonObj.AddField("Position", JSONTemplates.FromVector3(cachedTransform.localPosition));
		
		jsonObj.AddField("PositionReal", RealPositionToJson());

		// The Mission is fetched again here; a spot without one is exported with no Mission field.
		m_Mission = cachedTransform.GetComponent<Mission>();
		if(m_Mission == null){ 
		 	if(AppParams.Instance.logChallenges) Debug.Log("No mission on spot " + SpotUniqueID);
		}else{
			jsonObj.AddField("Mission", m_Mission.ToJson());
		}
		return jsonObj;
	}
	
	virtual public void InitFromJson(JSONObject spotJson, WorldmapImportHelper importHelper)
	{
		InitImporter();
		spotJson.GetField(ref m_SpotNameKey, "SpotNameKey");
		
		string goName = string.Empty;
		spotJson.GetField(ref goName, "SpotGOName");
		gameObject.name = goName;

		Vector2 localPos = JSONTemplates.ToVector2(spotJson.GetField("Position"));
		Vector2 realPos = JSONTemplates.ToVector2(spotJson.GetField("PositionReal"));
		float zPos = -30;
		
		// Stored positions are doubled. The transform is placed at the real position only to read
		// its world position, then moved to the game position.
		cachedTransform.localPosition = realPos * 2;
		realPosition = cachedTransform.position;
		realPosition.z = zPos;
		
		cachedTransform.localPosition = localPos * 2;
		Vector3 gamePosition = cachedTransform.position;
		gamePosition.z = zPos;
		
		// The distance is doubled, divided by 50 and floored. A gap of 60 gives 2 and draws
		// nothing; a gap of 80 gives 3 and draws a line whose material depends on that value.
		int diff = Mathf.FloorToInt((realPosition - cachedTransform.position).magnitude * 2.0f / 50);
		if(diff > 2){
			LineRenderer diffLine = null;
			diffLine = gameObject.GetComponent<LineRenderer>();
			if(diffLine != null){
				// Explicitly set the position if it changed since export
				diffLine.SetVertexCount(2);
				diffLine.SetPosition(0, realPosition);
				diffLine.SetPosition(1, gamePosition);
				diffLine.SetWidth(25, 25);
				Color c = Color.white;
				c.a = 0.75f;
				diffLine.SetColors(c, c);
				diffLine.sharedMaterial = importHelper.GetLineMaterial(diff);
			}
		}
		
		JSONObject mission = spotJson.GetField("Mission");
		if(mission != null)
		{
			// An existing Mission component is reused; one is added only when the object has none.
			if(m_Mission == null)
			{
				m_Mission = gameObject.GetComponent<Mission>();
				if(m_Mission == null)
				{
					m_Mission = gameObject.AddComponent<Mission>();
				}
			}
			m_Mission.InitFromJson(mission);
		}

	}
	
	private JSONObject RealPositionToJson(){
		return null;
	}
	
	private void RealPositionFromJson(){
	}
	
#endregion
}
