/*
 * Pop-up leaderboard whose panel slides between closed and open marker transforms and lists
 * Facebook friends ranked by their score on one spot. ShowLeaderBoardAt records the spot, the
 * screen beneath and a transform whose x the panel follows every frame. The list opens from the
 * toggle button or a downward drag, which fills it and tweens the panel open. Filling needs a
 * Facebook login and a ready FriendManager; otherwise it shows an offline warning or a loading
 * icon, and Update retries once the friends are ready. Disabling snaps the panel closed and
 * destroys the rows.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class UIScreenLeaderboard:UIScreen 
{
	public static UIScreenLeaderboard Instance;

	protected UIScreen m_UnderScreen;
	protected Transform m_TopCenterPoint;
	public Transform m_MarkToFollow;
	protected GameObject m_MovingParts;
	protected Transform m_ClosedPosition;
 	protected Transform m_OpenPosition;

    public float m_AnimationDuration = 0.2f;

    protected bool m_LeanTweenLock = false;
    protected Vector3 m_LeanTweenTarget;

    protected Dictionary<int, FacebookFriend> m_LeaderboardContent = new Dictionary<int, FacebookFriend>();

    protected UILocalize m_ToggleButtonLocalize;
	protected UILabel m_ScoreLabel;

	protected bool m_IsShowingScoreList = false;
	
	protected Spot m_SpotToDisplay;
    private Spot m_SpotCurrentlyDisplayed;
    public static Transform s_LeaderboardGrid;

    public GameObject m_LeaderboardLoading;
    public GameObject m_OfflineWarning;

    private bool m_ScheduledReposition = false;

    void Awake()
    {
        Instance = this;

        try {
			m_MovingParts = transform.Find("Leaderboard/MOVING PARTS").gameObject;
			m_ClosedPosition = transform.Find("Leaderboard/CLOSED POSITION");
			m_OpenPosition = transform.Find("Leaderboard/OPEN POSITION");
			
			m_ToggleButtonLocalize = transform.Find("Leaderboard/MOVING PARTS/Image Button - Display Leaderboard/Label").GetComponent<UILocalize>();
			m_ScoreLabel = transform.Find("Leaderboard/FIXED PARTS/Label - Score").GetComponent<UILabel>();

            s_LeaderboardGrid = transform.Find("Leaderboard/MOVING PARTS/Scroll View/Items Grid").transform;

            m_LeaderboardLoading = transform.Find("Leaderboard/MOVING PARTS/Loading Icon").gameObject;
            m_OfflineWarning = transform.Find("Leaderboard/MOVING PARTS/Label - Offline Warning").gameObject;

            // Any missing path ends in the exception below, whether Find returned null or a
            // chained call threw.
            if(m_MovingParts==null || m_ClosedPosition==null || m_OpenPosition==null || m_ToggleButtonLocalize==null || m_ScoreLabel==null || s_LeaderboardGrid == null || m_OfflineWarning==null || m_LeaderboardLoading == null){
				throw new System.NullReferenceException("UIScreenLeaderBoard - Unable to find some UIComponents");
			}
		}
		catch{
			throw new System.NullReferenceException("UIScreenLeaderBoard - Unable to find some UIComponents");
		}
	}
	
	void Start()
	{
        m_OfflineWarning.SetActive(false);
	}
    public UIScreen UnderScreen
	{
		get
		{
			return m_UnderScreen;
        }
    }

    private void Update()
    {
        AdjustPosition();
        // Retries a fill that ShowLeaderboardLoading deferred, once the friend data is ready.
        if (m_IsWaitingForFriendManager && FriendManager.Ready)
        {
            FillLeaderboard();
        }
        
        m_ScheduledReposition = false;

        // The grid is laid out again every frame, which also covers rows removed by the deferred
        // Destroy in ClearLeaderboard.
        s_LeaderboardGrid.GetComponent<UIGrid>().Reposition();
    }

    private void ShowOfflineWarning()
    {
        HideLeaderboardLoading();
        m_OfflineWarning.SetActive(true);
    }

    private void HideOfflineWarning()
    {
        m_OfflineWarning.SetActive(false);
    }

    public void FillLeaderboard()
    {
        // Without a Facebook login the offline warning replaces the list; ShowOfflineWarning also
        // hides the loading icon, which clears the waiting flag and stops the Update retries.
        if (!FB.IsLoggedIn)
        {
            ShowOfflineWarning();
            return;
        }
        else
        {
            HideOfflineWarning();
        }

        Debug.Log("FILLING LEADERBOARD");
        if (FriendManager.Ready)
        {
            HideLeaderboardLoading();
            m_SpotCurrentlyDisplayed = m_SpotToDisplay;
            ClearLeaderboard();
            List<FacebookFriend> friends = FriendManager.FacebookFriends.Values.ToList<FacebookFriend>();
            Debug.Log("FRIENDS CONTAINS : " + friends.Count);
            // Walks backwards so that RemoveAt does not shift entries not yet visited. A friend is
            // dropped when the spot is locked for them, when they have zero stars there, or when
            // their score is below the spot's one-star threshold.
            for (int i = friends.Count - 1; i >= 0; i--)
            {
                if (friends[i].UserProfile.IsSpotLocked(m_SpotToDisplay.SpotUniqueID))
                {
                    Debug.Log("Removing friend for this spot : " + friends[i].Name + " because apparently spot id : " + m_SpotToDisplay.SpotUniqueID + " is locked...");
                    friends.RemoveAt(i);
                    continue;
                }
                else if(    friends[i].UserProfile.GetSpotResultFromGMIfPossible(m_SpotToDisplay.SpotUniqueID, friends[i].FacebookID).Stars == 0 ||
                            friends[i].UserProfile.GetSpotResultFromGMIfPossible(m_SpotToDisplay.SpotUniqueID, friends[i].FacebookID).Score < m_SpotToDisplay.Mission.ScoreForStar1)
                {
                    Debug.Log("Removing friend for this spot : " + friends[i].Name + " because apparently spot id : " + m_SpotToDisplay.SpotUniqueID + " has no star or failed challenge(s)");
                    friends.RemoveAt(i);
                    continue;
                }
            }
            Debug.Log("AFTER PASS FRIENDS CONTAINS : " + friends.Count);
            // Sorts by descending score because y is compared to x; for example, kept scores 800
            // and 1200 give 1200 rank 1 and 800 rank 2.
            friends.Sort((FacebookFriend x, FacebookFriend y) => y.UserProfile.GetSpotResultFromGMIfPossible(m_SpotToDisplay.SpotUniqueID, y.FacebookID).Score.CompareTo(x.UserProfile.GetSpotResultFromGMIfPossible(m_SpotToDisplay.SpotUniqueID, x.FacebookID).Score));
            int rank = 1;
            foreach (FacebookFriend friend in friends)
            {
                LeaderboardItem.CreateLeaderboardItem(friend, m_SpotToDisplay, rank);
                rank++;
            }
            ScheduleReposition();
        }
        else
        {
            // Sets the waiting flag, so Update calls FillLeaderboard again when FriendManager
            // becomes ready.
            ShowLeaderboardLoading();
        }

    }

    private void ScheduleReposition()
    {
        m_ScheduledReposition = true;
    }

    private void ClearLeaderboard()
    {
        // Destroy takes effect at the end of the frame, so the Reposition right after still sees
        // the old rows; the per-frame Reposition in Update lays out the emptied grid.
        foreach (Transform t in s_LeaderboardGrid)
        {
            Destroy(t.gameObject);
        }
        s_LeaderboardGrid.GetComponent<UIGrid>().Reposition();
        ScheduleReposition();
    }

    public void SetLeanTweenLock(bool state)
    {
        m_LeanTweenLock = state;
    }
	
	
	public void DropDownScoreList()
	{
		// Tweens only the y coordinate, over m_AnimationDuration seconds.
		LeanTween.moveY(m_MovingParts,m_OpenPosition.position.y,m_AnimationDuration);
		m_ToggleButtonLocalize.key = "challenge_ranking_btn_hide";
		m_IsShowingScoreList = true;
		m_ToggleButtonLocalize.Localize();

        // The SpringPanel is looked up once and cached; when it is found, it is pointed at a fixed
        // local target and enabled so the list scrolls there.
        if (m_SpringPanel == null && transform.Find("Leaderboard/MOVING PARTS/Scroll View").GetComponent<SpringPanel>())
        {
            m_SpringPanel = transform.Find("Leaderboard/MOVING PARTS/Scroll View").GetComponent<SpringPanel>();
        }

        if (m_SpringPanel != null) 
        {
            m_SpringPanel.target = new Vector3(0f, -600f, 0f);
            m_SpringPanel.enabled = true;
        }
	}
	
	public void HideScoreList()
	{
		LeanTween.moveY(m_MovingParts,m_ClosedPosition.position.y,m_AnimationDuration);
		m_ToggleButtonLocalize.key = "challenge_ranking_btn_view";
		m_IsShowingScoreList = false;
		m_ToggleButtonLocalize.Localize();
	}

	public void HideScoreListInstantly()
	{
		// Snaps to the closed position without a tween, and sets the label key without localizing
		// it again.
		m_MovingParts.transform.position = m_ClosedPosition.position;
		m_ToggleButtonLocalize.key = "challenge_ranking_btn_view";
		m_IsShowingScoreList = false;
	}
	
	public void ToggleLeaderboard()
	{
        Debug.Log("TOGGLE");
		if(m_IsShowingScoreList){
			HideScoreList();
		}
		else{
			FillLeaderboard();
			DropDownScoreList();
		}
	}
	
	/// <summary>
	/// The screen that is current before ShowScreen is stored as UnderScreen, and HideLeaderboard
	/// clears it again.
	/// </summary>
	public void ShowLeaderBoardAt(Transform mark, Spot spot)
	{
		m_UnderScreen = Singleton<UIController>.Instance.GetCurrentScreen();
		m_MarkToFollow = mark;

		m_SpotToDisplay = spot;
		
		ShowScreen();
		AdjustPosition();
		UpdateScoreLabel();
	}
	
	public void HideLeaderboard()
	{
		m_UnderScreen = null;
		HideScoreList();
		HideScreen();
	}
	
	protected void AdjustPosition()
	{
		Vector3 adjustedPosition = transform.position;
		// Only x follows the mark; y and z stay where the screen is, and with no mark the position
		// is unchanged.
		if(m_MarkToFollow)
		{
			adjustedPosition.x = m_MarkToFollow.position.x;
		}
        
		transform.position = adjustedPosition;
	}

	protected void UpdateScoreLabel()
	{
		// The score shown is the local user's own, taken from GameManager.
		int score = Singleton<GameManager>.Instance.UserProfile.GetScoreInSpot(m_SpotToDisplay.SpotUniqueID);
		m_ScoreLabel.text = score.ToString();
	}
	
	public override bool IsPopUp()
	{
		return true;
	}
	
	protected bool wasDragged = false;
    private bool lastdragUP;

    SpringPanel m_SpringPanel;

    public void DelegateOnDrag(Vector2 delta)
    {
        wasDragged = true;
        if (delta.y > 0)
            lastdragUP = true;
        else
            lastdragUP = false;

        // A drag step is applied only if the new local y stays between the open (lower) and closed
        // (upper) markers; with closed at 0, open at -300 and the panel at -100, a delta of 150 is
        // ignored while -50 moves the panel to -150.
        if (m_MovingParts.transform.localPosition.y + (delta.y) > (m_ClosedPosition.localPosition.y)
            || m_MovingParts.transform.localPosition.y + (delta.y) < (m_OpenPosition.localPosition.y))
        {

        }
        else
        {
            m_MovingParts.transform.localPosition += new Vector3(0, delta.y, 0);
        }
    }
	
	public void DelegateOnPress(bool isDown)
	{
		if(isDown)
		{
            // Pausing on press keeps a running open or close tween from moving the panel while it
            // is dragged.
            LeanTween.pause(m_MovingParts);
            wasDragged = false;
        }
		else
		{
		    // After a drag, the last drag step decides the result: upward closes the list, and
		    // downward fills it and opens it. A tap without a drag only resumes the tween.
		    if(wasDragged)
            {
                if(lastdragUP)
                    HideScoreList();
                else {
                    FillLeaderboard();
                    DropDownScoreList();
                }
            }
            LeanTween.resume(m_MovingParts);
		}
	}

    private void OnDisable()
    {
        // Leaves the panel closed and empty and forgets the displayed spot before the next show.
        HideScoreListInstantly();
        ClearLeaderboard();
        m_SpotCurrentlyDisplayed = null;
    }
       
    private void ShowLeaderboardLoading()
    {
        Debug.Log("SHOWING LEADERBOARD LOADING");
        m_LeaderboardLoading.SetActive(true);
        m_IsWaitingForFriendManager = true;
    }

    private void HideLeaderboardLoading()
    {
        Debug.Log("HIDING LEADERBOARD LOADING");
        m_LeaderboardLoading.SetActive(false);
        m_IsWaitingForFriendManager = false;
    }
    /// <summary>
    /// True between ShowLeaderboardLoading and HideLeaderboardLoading; Update reads it to retry
    /// filling.
    /// </summary>
    private bool m_IsWaitingForFriendManager { get; set; }
}
