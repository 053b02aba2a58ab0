/*
 * Builds and fills one row of a leaderboard grid. The static CreateLeaderboardItem overloads
 * instantiate the "Leaderboard Item" prefab under a grid transform that all rows share, copy name,
 * score, rank and identity into the new component, and call DisplayValues to push those values
 * into the child widgets. The child widgets are looked up in Awake, which runs while the prefab is
 * being instantiated, so they exist before DisplayValues reads them. After each row is added, the
 * grid is told to lay out its children again.
 */
using UnityEngine;

public class LeaderboardItem : MonoBehaviour
{
	#region Members
	// Friend that will be displayed
	protected FacebookFriend 	m_FriendDisplayed;
	protected string			m_Name;
	protected int				m_Score;
	protected int				m_PositionInLeaderboard;
    protected Texture           m_ProfileTexture;
    protected UISprite          m_SelectorSprite;
    /// <summary>
    /// Set to true only when the row's Facebook id equals FB.UserId; DisplayValues turns the
    /// selector sprite on or off from it.
    /// </summary>
    protected bool              m_ShowSelector;
    protected string            FacebookId;
	#endregion

	#region Properties
	public FacebookFriend FriendDisplayed
	{
		get { return m_FriendDisplayed; }
		set { m_FriendDisplayed = value; }
	}
	public string Name
	{
		get { return m_Name; }
		set { m_Name = value; }
	}
	public int Score
	{
		get { return m_Score; }
		set { m_Score = value; }
	}
	public int PositionInLeaderboard
	{
		get { return m_PositionInLeaderboard; }
		set { m_PositionInLeaderboard = value; }
	}
	public Texture ProfileTexture
	{
		get { return m_ProfileTexture; }
		set { m_ProfileTexture = value; }
	}
    public bool ShowSelector
    {
        get { return m_ShowSelector; }
        set { m_ShowSelector = value; }
    }
	#endregion

	#region Methos
    protected UITexture         m_TextureProfileImage;
    protected UILabel           m_LabelScore;
    protected UILabel           m_LabelName;
    protected UILabel           m_LabelPosition;
    /// <summary>
    /// Shared by every item: the grid transform that each new row is parented to and then
    /// repositioned through.
    /// </summary>
    protected static Transform  s_Leaderboard;

	void Awake()
	{
        // Children are found by exact name, so renaming one in the prefab makes Find return null
        // and the lookup throw.
        m_TextureProfileImage = transform.Find("Texture - Photo").GetComponent<UITexture>(); 
        m_LabelScore = transform.Find("Label - Score").GetComponent<UILabel>();
        m_LabelName = transform.Find("Label - Name").GetComponent<UILabel>();
        m_LabelPosition = transform.Find("Label - Position").GetComponent<UILabel>();
        m_SelectorSprite = transform.Find("Sprite - Selector").GetComponent<UISprite>();
	}

    public static Transform Leaderboard
    {
        get
        {
            // The grid is read from UIScreenLeaderboard only while the cached value is null;
            // Unity's null test is also true once the cached object is destroyed.
            if (s_Leaderboard == null)
            {
                s_Leaderboard = UIScreenLeaderboard.s_LeaderboardGrid;
            }
            return s_Leaderboard;
        }
    }


	// Use this for initialization
	void Start () 
	{
	    // Start refreshes the cache unconditionally, so each new item re-reads the grid from the
	    // leaderboard screen.
	    s_Leaderboard = UIScreenLeaderboard.s_LeaderboardGrid;
        if(s_Leaderboard == null)
        {
            Debug.LogError("ERROR");
        }	
	}
	
	// Update is called once per frame
	void Update ()
	{
        
	}

    /// <summary>
    /// Create a LeaderboardItem based on the value passed in parameter
    /// </summary>
    /// <param name="score"></param>
    /// <param name="position"></param>
    /// <param name="name"></param>
    public static void CreateLeaderboardItem(int score, int position, string name, string FBid)
    {
        ///////////////////////////////////////////////
        // Create Game Object and add script component
        GameObject leaderboardItemGO = NGUITools.AddChild(Leaderboard.gameObject, Resources.Load("Leaderboard Item") as GameObject );
        // The parent was taken from the Leaderboard property, which fills s_Leaderboard, so the
        // repositioning at the end can use the field directly.
        LeaderboardItem li = leaderboardItemGO.GetComponent<LeaderboardItem>();
        if (li == null)
        {
            Debug.LogError("Problem getting Leaderboard Item script of instantiated prefab");
        }

        ///////////////////////////////
        // Set LeaderboardItem Variables
        
        // name, score and position
        li.Name = name;
        li.Score = score;
        li.FacebookId = FBid;
        // FBid must not be null, since Equals is called on it; only the signed-in user's own row
        // gets the selector.
        if (li.FacebookId.Equals(FB.UserId))
        {
            li.ShowSelector = true;
        }

        li.PositionInLeaderboard = position;

        // Displays values in UI
        li.DisplayValues();
        // repositionNow makes UIGrid re-lay out its children, which slots the new row into place.
        s_Leaderboard.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// This overload takes name, id and picture from a friend, and the score for the given spot
    /// from a source that depends on whose row it is.
    /// </summary>
    public static void CreateLeaderboardItem(FacebookFriend friend, Spot spot, int position )
    {
        // Reading Leaderboard fills s_Leaderboard, which the instantiation below uses directly.
        if (Leaderboard == null)
        {
            Debug.LogError("leaderboard null");
        }

        // Create Game Object and add script component
        GameObject leaderboardItemGO = NGUITools.AddChild(s_Leaderboard.gameObject, Resources.Load("Leaderboard Item") as GameObject);
        LeaderboardItem li = leaderboardItemGO.GetComponent<LeaderboardItem>();
        if (li == null)
        {
            Debug.LogError("Problem getting Leaderboard Item script of instantiated prefab");
        }

        // Set LeaderboardItem Variables
        li.FacebookId = friend.FacebookID;
        if (li.FacebookId.Equals(FB.UserId))
        {
            li.ShowSelector = true;
        }

        li.Name = friend.Name;
        // The player's own score comes from GameManager's profile; any other friend's score comes
        // from that friend's profile and spot result.
        if (friend.FacebookID == FB.UserId)
        {
            li.Score = GameManager.Instance.UserProfile.GetScoreInSpot(spot.SpotUniqueID);
        }
        else
        {
            li.Score = friend.UserProfile.GetSpotResult(spot.SpotUniqueID).Score;

        }
        li.PositionInLeaderboard = position;
        li.ProfileTexture = friend.ProfilePicture;
            
            // The picture is also stored in ProfileTexture, so DisplayValues below assigns the
            // same texture again.
            li.m_TextureProfileImage.mainTexture = friend.ProfilePicture;
            li.m_TextureProfileImage.MarkAsChanged();
        

        // Displays values in UI
        li.DisplayValues();
        s_Leaderboard.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Copies the fields into the labels, texture and selector. The texture is marked changed
    /// around the swap so NGUI redraws it. Rows from the score/position/name overload never set
    /// m_ProfileTexture, so their photo is set to null here.
    /// </summary>
    public void DisplayValues()
    {
        m_LabelName.text = m_Name;
        m_LabelScore.text = m_Score.ToString();
        m_LabelPosition.text = m_PositionInLeaderboard.ToString();
        m_TextureProfileImage.MarkAsChanged();
        m_TextureProfileImage.mainTexture = m_ProfileTexture;
        m_TextureProfileImage.MarkAsChanged();
        if (ShowSelector)
        {
            m_SelectorSprite.gameObject.SetActive(true);
        }
        else
        {
            m_SelectorSprite.gameObject.SetActive(false);
        }
    }


	#endregion
}
