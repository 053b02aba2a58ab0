/*
 * Shows a finished run on separate success and failure panels and keeps them in step with
 * GameManager by polling every frame. Awake caches the two panels and the shared header widgets.
 * Start picks the panel from LastSpotSuccess and binds the score labels inside it. Update applies
 * the current spot and last result again whenever Equals reports that they differ from what is
 * shown. Start binds m_Score, so it has to run before SetResultToDisplay.
 */
using UnityEngine;
public class UIScreenLocationResult : UIScreenLocationChallenge
{
    protected UILabel m_Score;
    protected UILabel m_HighScore;

    protected SpotResult m_ResultToDisplay;

    protected GameObject m_SuccessScreen;
    protected GameObject m_FailScreen;

    protected bool m_DisplaySuccess;

    void Awake()
    {
        m_SuccessScreen = transform.Find("SUCCESS").gameObject;
        m_FailScreen = transform.Find("FAILURE").gameObject;

        m_SpotName = transform.Find("Label - Level Name").GetComponent<UILocalize>();
        m_SpotNumber = transform.Find("Label - Level Number").GetComponent<UILabel>();
        m_Star1 = transform.Find("Stars/Sprite - Star1").GetComponent<UISprite>();
        m_Star2 = transform.Find("Stars/Sprite - Star2").GetComponent<UISprite>();
        m_Star3 = transform.Find("Stars/Sprite - Star3").GetComponent<UISprite>();
        m_LeaderboardXMark = transform.Find( "LEADERBOARD X MARKER" );
    }

    /// <summary>
    /// m_HighScore is bound only on success and stays null on failure. SetResultToDisplay touches
    /// it only when m_DisplaySuccess is true.
    /// </summary>
    void Start()
    {
        m_DisplaySuccess = GameManager.Instance.LastSpotSuccess;
        Debug.Log("Location result display success : " + m_DisplaySuccess.ToString());

        if(m_DisplaySuccess)
        {
            m_SuccessScreen.SetActive(true);
            m_FailScreen.SetActive(false);

            m_Score = m_SuccessScreen.transform.Find("Score Result/Label - Score").GetComponent<UILabel>();
            m_HighScore = m_SuccessScreen.transform.Find("Score Result/Label - High Score").GetComponent<UILabel>();
        }
        else
        {
            m_SuccessScreen.SetActive(false);
            m_FailScreen.SetActive(true);

            m_Score = m_FailScreen.transform.Find("Score Result/Label - Score").GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// When Equals reports a different spot or result, that object is shown, so a change in
    /// GameManager appears on the next frame.
    /// </summary>
    void Update()
    {
        if(!GameManager.Instance.CurrentSpot.Equals(m_SpotDisplayed))
        {
            SetSpotDisplayed(GameManager.Instance.CurrentSpot);
        }
        if(!GameManager.Instance.LastSpotResult.Equals(m_ResultToDisplay))
        {
            SetResultToDisplay(GameManager.Instance.LastSpotResult);
        }
    }

    private void SetResultToDisplay(SpotResult lastSpotResult)
    {
        m_ResultToDisplay = lastSpotResult;
        m_Score.text = m_ResultToDisplay.Score.ToString();
        // With a run of 800 and a stored 1000, the high score label shows 1000.
        int bestScore = Mathf.Max(m_ResultToDisplay.Score,
            GameManager.Instance.UserProfile.GetSpotResult(GameManager.Instance.CurrentSpot.SpotUniqueID).Score);

        if(m_DisplaySuccess)
        {
            m_HighScore.text = bestScore.ToString();
            if(m_ResultToDisplay.Score > GameManager.Instance.UserProfile.GetSpotResult(GameManager.Instance.CurrentSpot.SpotUniqueID).Score)
            {
            }
        }

        ShowNumberOfStars(m_ResultToDisplay.Stars);
    }
}
