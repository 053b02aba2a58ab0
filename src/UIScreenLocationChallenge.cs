/*
 * Drives the challenge screen in two modes: a presentation before play and a result after it.
 * Awake caches child widgets by hierarchy path. ShowChallengePresentation and ShowChallengeResult
 * both switch between the PRESENTATION and RESULT groups, refresh the spot's name, number and
 * stars from GameManager.Instance.CurrentSpot through UpdateContent, place the BOOSTERS group,
 * then call PushScreen. The result path also reads GameManager.Instance.LastSpotResult in
 * UpdateResult, and the run's star count replaces the spot's. Enabling, disabling and popping this
 * screen show or hide the leaderboard screen along with it.
 */
using UnityEngine;

public class UIScreenLocationChallenge : UIScreen
{
    protected Spot m_SpotDisplayed;
    protected UILocalize m_SpotName;
    protected UILabel m_SpotNumber;
    protected UISprite m_Star1;
    protected UISprite m_Star2;
    protected UISprite m_Star3;

    /// <summary>
    /// Transform.Find returns null when no child has this name, so this field can stay null without
    /// an error, unlike the GetComponent lookups in Awake.
    /// </summary>
    protected Transform m_LeaderboardXMark;

    public Transform LeaderboardXMark
    {
        get { return m_LeaderboardXMark; }
    }

    protected GameObject m_PRESENTATION;
    protected GameObject m_RESULT;

    protected GameObject m_ResultFail;
    protected GameObject m_ResultSuccess;

    protected GameObject m_BOOSTERS;

    protected GameObject m_TIP;
    protected UILabel m_TipRiderName;
    protected UITexture m_TipRiderTexture;

    /// <summary>
    /// Set by UpdateResult to the result it shows, and set to null when GameManager holds no
    /// result.
    /// </summary>
    protected SpotResult pk;

    /// <summary>
    /// Each path must exist under this object, or the chained GetComponent or gameObject access
    /// throws. The score, challenge displayer and high score fields are declared in the result
    /// region but filled here, so both display modes can use them.
    /// </summary>
    void Awake()
    {
        m_SpotName = transform.Find("Label - Level Name").GetComponent<UILocalize>();
        m_SpotNumber = transform.Find("Label - Level Number").GetComponent<UILabel>();
        m_Star1 = transform.Find("Stars/Sprite - Star1").GetComponent<UISprite>();
        m_Star2 = transform.Find("Stars/Sprite - Star2").GetComponent<UISprite>();
        m_Star3 = transform.Find("Stars/Sprite - Star3").GetComponent<UISprite>();
        m_LeaderboardXMark = transform.Find( "LEADERBOARD X MARKER" );

        m_PRESENTATION = transform.Find("PRESENTATION").gameObject;
        m_RESULT = transform.Find("RESULT").gameObject;

        m_ResultFail = transform.Find("RESULT/FAILURE").gameObject;
        m_ResultSuccess = transform.Find("RESULT/SUCCESS").gameObject;
        m_TIP = transform.Find("PRESENTATION/TIP").gameObject;
		m_TipRiderName = transform.Find("PRESENTATION/TIP/Label - Rider Name").GetComponent<UILabel>();
        m_TipRiderTexture = transform.Find("PRESENTATION/TIP/Texture - Rider Texture").GetComponent<UITexture>();
        m_BOOSTERS = transform.Find("BOOSTERS").gameObject;
        m_ScoreToDisplay = transform.Find("RESULT/SCORE/Label - Score").GetComponent<UILabel>();
        m_ChallengeDisplayer = transform.Find("CHALLENGES/Challenge Displayer").GetComponent<UIChallengeDisplayer>();
        m_HighScoreLogo = transform.Find("RESULT/SCORE/HIGH SCORE BADGE").gameObject;
        m_HighScoreLogoText = transform.Find("RESULT/SCORE/HIGH SCORE BADGE/Label - High Score Displayed").GetComponent<UILabel>();
    }

    #region DISPLAY PRESENTATION

    //display the challenge presentation
    public void ShowChallengePresentation()
    {
        gameObject.SetActive(true);

        m_RESULT.SetActive(false);
        m_PRESENTATION.SetActive(true);

        // The presentation passes false here, while the result path passes true.
        m_ChallengeDisplayer.DisplayChallenges(false);

        // Must run before the next line, because it sets m_SpotDisplayed, which is read through
        // Mission.
        UpdateContent();

        bool tipAvailable = m_SpotDisplayed.Mission.HasTip();
        Texture2D riderTexture = UIRider.GetRiderTextureFromID(GameManager.Instance.CurrentSpot.Mission.TipRiderID);

        if(riderTexture == null)
        {
            GameManager.Instance.CurrentSpot.Mission.TipRiderID = "default_rider";
            riderTexture = UIRider.GetRiderTextureFromID(GameManager.Instance.CurrentSpot.Mission.TipRiderID);
        }

        // The tip also counts as missing when localization returns empty text for the key.
        bool missingTipKey = string.IsNullOrEmpty(Localization.instance.Get(m_SpotDisplayed.Mission.TipLocalizationKey));

        // All three conditions are needed. For example, with a tip and a texture but an empty
        // localized text, the tip is hidden and BOOSTERS moves to x 400.
        if(tipAvailable && riderTexture != null && !missingTipKey)
        {
            m_TIP.SetActive(true);
            // Only x changes, and y and z are kept: 620 beside the tip, 400 without it. The result
            // screen always uses 620.
            m_BOOSTERS.transform.localPosition = new Vector3(620, m_BOOSTERS.transform.localPosition.y,
                m_BOOSTERS.transform.localPosition.z);

            var rider = UIRider.CreateRiderFromID(GameManager.Instance.CurrentSpot.Mission.TipRiderID);
            m_TipRiderName.text = rider.RiderName;
                Debug.Log("Rider name = " + rider.RiderName);
                Debug.Log("Sortiee = " + m_TipRiderName.text);
            m_TipRiderTexture.mainTexture = riderTexture;
            m_TipRiderTexture.MarkAsChanged();
        }
		else
		{
			m_TIP.SetActive(false);
			m_BOOSTERS.transform.localPosition = new Vector3(400, m_BOOSTERS.transform.localPosition.y,
                m_BOOSTERS.transform.localPosition.z);
		}

        PushScreen();

        // Tutorials start only while the spot whose ID is one higher is still locked in the
        // profile. For example, on spot 4 with spot 5 locked, the speedcheck sequence starts. An
        // ID not listed below starts nothing.
        if(GameManager.Instance.UserProfile.IsSpotLocked(GameManager.Instance.CurrentSpot.SpotUniqueID + 1))
        {
            switch(GameManager.Instance.CurrentSpot.SpotUniqueID)
            {
                case 0:
                    TutorialManager.StartTutorialSequence("challenge_welcome");
                    break;
                case 3:
                    TutorialManager.StartTutorialSequence("challenge_star");
                    break;
                case 4:
                    TutorialManager.StartTutorialSequence("challenge_speedcheck");
                    break;
                case 5:
                    TutorialManager.StartTutorialSequence("challenge_combo");
                    break;
                case 7:
                    TutorialManager.StartTutorialSequence("challenge_speedcheck2");
                    break;
                case 9:
                    TutorialManager.StartTutorialSequence("challenge_cutback");
                    break;
                case 100:
                    TutorialManager.StartTutorialSequence("challenge_barrel");
                    break;
                case 103:
                    TutorialManager.StartTutorialSequence("challenge_barrel_combo");
                    break;
                case 104:
                    TutorialManager.StartTutorialSequence("challenge_barrel_deep");
                    break;
                case 105:
                    TutorialManager.StartTutorialSequence("challenge_barrel_superdeep");
                    break;
                case 106:
                    TutorialManager.StartTutorialSequence("challenge_duration");
                    break;
                case 112:
                    TutorialManager.StartTutorialSequence("challenge_claim");
                    break;
                case 200:
                    TutorialManager.StartTutorialSequence("challenge_forwardspin");
                    break;
                case 201:
                    TutorialManager.StartTutorialSequence("challenge_spin_combo");
                    break;
                case 205:
                    TutorialManager.StartTutorialSequence("challenge_timing_good");
                    break;
                case 207:
                    TutorialManager.StartTutorialSequence("challenge_timing_amazing");
                    break;
                case 211:
                    TutorialManager.StartTutorialSequence("challenge_spin_barrel");
                    break;
            }
        }
    }

    #endregion
    #region DISPLAY RESULT

    protected UILabel m_ScoreToDisplay;
    protected UIChallengeDisplayer m_ChallengeDisplayer;
    protected GameObject m_HighScoreLogo;
    protected UILabel m_HighScoreLogoText;
    /// <summary>
    /// UpdateContent runs before UpdateResult because UpdateResult reads m_SpotDisplayed.Mission.
    /// Its star call then replaces the spot's stars with this run's stars.
    /// </summary>
    public void ShowChallengeResult()
    {
        gameObject.SetActive(true);

        m_RESULT.SetActive(true);
        m_PRESENTATION.SetActive(false);

        m_ChallengeDisplayer.DisplayChallenges(true);

        UpdateContent();
        UpdateResult();

        m_BOOSTERS.transform.localPosition = new Vector3(620, m_BOOSTERS.transform.localPosition.y,
            m_BOOSTERS.transform.localPosition.z);

        PushScreen();
    }

    #endregion

    /// <summary>
    /// Sets the localization key before calling Localize, so the label shows the new spot's name
    /// and not the previous one.
    /// </summary>
    protected void SetSpotDisplayed(Spot spot)
    {
        m_SpotDisplayed = spot;
        m_SpotName.key = m_SpotDisplayed.m_SpotNameKey;
        m_SpotName.Localize();
        m_SpotNumber.text = m_SpotDisplayed.SpotNumberInRegion.ToString();
        ShowNumberOfStars(m_SpotDisplayed.Stars);
    }

    /// <summary>
    /// All three stars are hidden first, so any n other than 1, 2 or 3 (0, negative or above 3)
    /// shows none. For n = 2, stars 1 and 2 are shown.
    /// </summary>
    protected void ShowNumberOfStars(int n)
    {
        m_Star1.enabled = m_Star2.enabled = m_Star3.enabled = false;
        if(n == 1)
        {
            m_Star1.enabled = true;
        }
        else if(n == 2)
        {
            m_Star1.enabled = true;
            m_Star2.enabled = true;
        }
        else if(n == 3)
        {
            m_Star1.enabled = true;
            m_Star2.enabled = true;
            m_Star3.enabled = true;
        }
    }

    public void UpdateContent()
    {
        SetSpotDisplayed(GameManager.Instance.CurrentSpot);
    }

    public void UpdateResult()
    {
        pk = GameManager.Instance.LastSpotResult;

        // When there is no result, only an error is logged, and the score, badge and panels keep
        // whatever they showed before.
        if(pk == null)
        {
            Debug.LogError("Result to display is null");
            return;
        }
        m_ScoreToDisplay.text = pk.Score.ToString();

        // The best score is the larger of this run and the profile's stored score. With a run of
        // 1200 against a stored 1500, the best is 1500, so the check below fails and the badge is
        // hidden. With a run of 1500 against a stored 1500, equality holds and the badge can still
        // show.
        int bestScore = Mathf.Max(pk.Score,
            GameManager.Instance.UserProfile.GetScoreInSpot(GameManager.Instance.CurrentSpot.SpotUniqueID));

        if(bestScore == pk.Score &&
            m_SpotDisplayed.Mission.IsReached(bestScore) && pk.AllChallengesDone())
        {
            m_HighScoreLogo.SetActive(true);
            m_HighScoreLogoText.text = bestScore.ToString();
        }
        else
        {
            m_HighScoreLogo.SetActive(false);
        }

        // Success or failure comes from GameManager.LastSpotSuccess, not from pk.
        if(GameManager.Instance.LastSpotSuccess)
        {
            Debug.LogWarning("LAST SPOT SUCCESS");
            m_ResultSuccess.SetActive(true);
            m_ResultFail.SetActive(false);
        }
        else
        {
            Debug.LogWarning("LAST SPOT FAILED");
            m_ResultSuccess.SetActive(false);
            m_ResultFail.SetActive(true);
        }

        ShowNumberOfStars(pk.Stars);
    }

    /// <summary>
    /// Hides the leaderboard before the base pop.
    /// </summary>
    public override void PopScreen()
    {
        UIScreenLeaderboard.Instance.HideScreen();
        base.PopScreen();
    }

    /// <summary>
    /// Runs whenever this object is deactivated, so the leaderboard hides with it.
    /// </summary>
    void OnDisable()
    {
        UIScreenLeaderboard.Instance.HideScreen();
    }

    /// <summary>
    /// The Show methods call gameObject.SetActive(true), which brings the leaderboard up here when
    /// the screen was inactive. No leaderboard instance means nothing is shown.
    /// </summary>
    void OnEnable()
    {
        if(UIScreenLeaderboard.Instance != null)
        {
            UIScreenLeaderboard.Instance.ShowScreen();
        }
    }

}
