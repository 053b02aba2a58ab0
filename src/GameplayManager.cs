/*
 * Runs one gameplay session on a spot. It reads the current spot's mission from GameManager,
 * derives the three star thresholds, starts tutorials for specific spots and accumulates the
 * score. Update refreshes the engine mission and the challenge display about once per second.
 * StopGameplay ends the run: for a heat session it stores only the score; otherwise it builds a
 * SpotResult and hands it to GameManager. It then destroys the engine, fades out the HUD, loads
 * the world map in the background and shows the game over screen. Instance finds the component in
 * the scene, or creates it.
 */
using UnityEngine;

public class GameplayManager : MonoBehaviour
{    
    static GameplayManager mInstance = null;
    
    /// <summary>
    /// When true, Update adds DEBUG_ScoreToAdd to the score every 20 frames.
    /// </summary>
    public bool DEBUG = false;
    public int DEBUG_ScoreToAdd = 300;
    
    /// <summary>
    /// Frame counter for the debug score, reset to 0 each time it reaches a multiple of 20.
    /// </summary>
    int incr = 0;

    /// <summary>
    /// Lazy lookup: first any existing component in the scene, then a GameObject named after the
    /// type, and otherwise a new GameObject. In the last two cases the component is added.
    /// </summary>
    public static GameplayManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = (GameplayManager)FindObjectOfType(typeof(GameplayManager));
                if (mInstance == null)
                {
                    string objectName = typeof(GameplayManager).ToString();
                    GameObject singleton = GameObject.Find(objectName);                    
                    if (singleton == null)
                    {
                        singleton = new GameObject();
                        singleton.name = objectName;
                    }
                    mInstance = singleton.AddComponent<GameplayManager>();
                }
            }
            return mInstance;
        }
    }
    

    /// <summary>
    /// Destroyed in StopGameplay, followed by a forced garbage collection.
    /// </summary>
    public GameObject EngineToDestroy;
    
    // Current results of the player
    public float m_CurrentScore = 0;
    
    public float CurrentScore
    {
        get
        {
            return m_CurrentScore;
        }
    }
    
    /// <summary>
    /// Set only on the non-competition path of StopGameplay, before the result is built.
    /// </summary>
    public string m_ExitReason;
    
    public string ExitReason
    {
        get
        {
            return m_ExitReason;
        }
    }

    protected Mission m_CurrentMission;    


    
	/// <summary>
	/// Seconds between mission updates in UpdateMission.
	/// </summary>
	private float missionUpdateFrequency = 1.0f;
	private float lastMissionUpdateTime;
	public YRGameplayBoosters gameplayBoosters;
	
	#region Challenges
	public UIChallengesDisplayGameplay m_challengeDisplay;

	#endregion
	
	protected int m_CurrentSpeed;
	public float m_CurrentBalance;
	/// <summary>
	/// Score thresholds for one, two and three stars, set in Awake.
	/// </summary>
	protected int m_ThresholdStar1;
	protected int m_ThresholdStar2;
	protected int m_ThresholdStar3;
    public UIScreen m_GameOverScreen;
    public UIChallengeDisplayer m_GameOverChallengeDisplay;
	
    public int CurrentSpeed
    {
        get
        {
            return m_CurrentSpeed;
        }
        set
        {
            m_CurrentSpeed = value;
        }
    }
    public float CurrentBalance
    {
        get
        {
            return m_CurrentBalance;
        }
        set
        {
            m_CurrentBalance = value;
        }
    }
    public int ThresholdStar1
    {
        get
        {
            return m_ThresholdStar1;
        }
    }
    public int ThresholdStar2
    {
        get
        {
            return m_ThresholdStar2;
        }
    }
    public int ThresholdStar3
    {
        get
        {
            return m_ThresholdStar3;
        }
    }
    

    
    /// <summary>
    /// Found in Awake. It may stay null, which HideControlsAndHUD checks for.
    /// </summary>
    private GameObject buttonsInputs;
   

    
    protected UIScreenTutorial m_TutorialScreen;
    
    private YRRun runInfo;
	
	public YRMission engineMission {get; private set;}

    
   

    
    #region API TO OVERRIDE
	/// <summary>
	/// Returns early when GameManager has no current spot. The thresholds then stay 0,
	/// engineMission stays null and the boosters are not set up.
	/// </summary>
	void Awake()
	{
		Transform _t = transform.Find("ButtonsInputs");
		if(_t == null)
		{
			Debug.LogWarning("[GameplayManager] Can't find ButtonsInput in GUI Gameplay");
		}
		else
		{
			buttonsInputs = _t.gameObject;
		}

		if(Singleton<GameManager>.Instance.CurrentSpot == null)
		{
			Debug.LogError("[GameplayManager] Problem accessing current spot in GameManager : Null exception");
			return;
		}
		m_CurrentMission = Singleton<GameManager>.Instance.CurrentSpot.Mission;

		if(m_CurrentMission != null)
		{
			// When the mission's first challenge is a heat session, the thresholds come from the
			// competition instead: quarters of scoreForMaxPoints. For 1000 points the stars fall
			// at 250, 500 and 750.
			if(m_CurrentMission.m_Challenges[0] != null && m_CurrentMission.m_Challenges[0].challengeType == YRChallengeType.HEAT_SESSION){
				float tmpResult = Singleton<GameManager>.Instance.CurrentCompetition.scoreForMaxPoints;
				this.m_ThresholdStar1 = (int) (tmpResult/4);
				this.m_ThresholdStar2 = (int) (tmpResult/4 * 2);
				this.m_ThresholdStar3 = (int) (tmpResult/4 * 3);
			} else {
				this.m_ThresholdStar1 = m_CurrentMission.ScoreForStar1;
				this.m_ThresholdStar2 = m_CurrentMission.ScoreForStar2;
				this.m_ThresholdStar3 = m_CurrentMission.ScoreForStar3;
			}
			// engineMission is built only when a mission exists. GetResultFromGameplay assumes it
			// is non-null.
			engineMission = new YRMission(m_CurrentMission);
		}
		else
		{
			Debug.LogWarning("[GameplayManager] Problem accessing current spot Mission in GameManager : Null");
		}

		// Falls back to searching child objects when the inspector reference is empty.
		if(m_challengeDisplay == null)
		{
			m_challengeDisplay = gameObject.GetComponentInChildren<UIChallengesDisplayGameplay>();
			if(m_challengeDisplay == null)
			{
				Debug.LogWarning("Please link the UIChallengeDisplayGameplay in inspector !");
			}
		}

		// Instantiate list of gameplay boosters
		gameplayBoosters = new YRGameplayBoosters();
		// Boosters are rebuilt each time the component awakes, from GameManager's current values.
		gameplayBoosters.Init(Singleton<GameManager>.Instance.GetBoostersValues());
	}
	
    // Use this for initialization
    void Start()
    {
        m_CurrentScore = 0;
        // If engineOnly, do not clear stack or remove loading icon
        
        if(!AppParams.Instance.engineOnly)
        {
            Singleton<UIController>.Instance.HideLoadingIcon();
            Singleton<UIController>.Instance.ClearScreenStack();          
        }

        // TUTORIAL
        if (UIScreenTutorial.Instance != null)
        {
            // Tutorials run only while the spot after this one is still locked. The current spot
            // ID chooses the sequence, and IDs not listed start nothing.
            int currentSpotID = Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID;
            
            // Tutorial
            if (Singleton<GameManager>.Instance.UserProfile.IsSpotLocked(currentSpotID + 1))
            {
				switch (currentSpotID) {

				case 0:
                    TutorialManager.StartTutorialSequence ("wave_welcome");
					TutorialManager.ScheduleSequenceForGameplayPostTakeOff ("ingame_intro",1);
					break; 
				case 1:
                    TutorialManager.StartTutorialSequence ("wave_different");
					break; 
				case 2:
                    TutorialManager.StartTutorialSequence ("wave_direction");
					break; 
				case 4:
                    TutorialManager.StartTutorialSequence ("wave_speedcheck");
					TutorialManager.ScheduleSequenceForGameplayPostTakeOff ("ingame_speedcheck",1);
					break; 
				case 9:  
                    TutorialManager.StartTutorialSequence ("wave_cutback");
					TutorialManager.ScheduleSequenceForGameplayPostTakeOff ("ingame_cutback",1);
					break; 
				case 13: 
                    TutorialManager.StartTutorialSequence ("wave_takeoffbottom");
					break; 
				case 100: 
                    TutorialManager.StartTutorialSequence ("wave_barrel");
					TutorialManager.ScheduleSequenceForGameplayPostTakeOff ("ingame_stall",1);
					break; 
				case 102: 
					TutorialManager.ScheduleSequenceForGameplayPostTakeOff ("ingame_camera",1);
					break; 
				case 112: 
					TutorialManager.ScheduleSequenceForGameplayPostTakeOff ("ingame_claim",1);
					break; 
				case 200: 
                    TutorialManager.StartTutorialSequence ("wave_forwardspin");
					TutorialManager.ScheduleSequenceForGameplayPostTakeOff ("ingame_forwardspin",1);
					break; 
				default:
					break;

				}
            }     
        }    

        InitMissionGUI();

        // If engineOnly, do not track analytics (because we don't know where the mission began)
        
        if(!AppParams.Instance.engineOnly)
        {
            AnalyticsManager.NavGameplay(
                Singleton<GameManager>.Instance.CurrentSpot.Region.RegionUniqueID.ToString(), 
                Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID
            );
        }

        if (Singleton<UIController>.Instance != null)
        {
            Singleton<UIController>.Instance.ClearBackground();
        }
        
        // Removes the location challenge screen from the UI stack as the session begins.
        Singleton<UIController>.Instance.RemoveScreenFromStack(Singleton<UIController>.Instance.m_LocationChallenge);
        
    }
    
    // Update is called once per frame
    void Update()
    {
        // With DEBUG on and the default of 300, the score rises by 300 every 20 frames.
        if (DEBUG)
        {
            incr++;
            if (incr % 20 == 0)
            {
                m_CurrentScore += DEBUG_ScoreToAdd;
                incr = 0;
            }            
        }
        UpdateMission();
    } 
    #endregion
    
    /// <summary>
    /// Returns the mission's wave ID, or an empty string when Awake found no mission.
    /// </summary>
    public string GetWaveIDFromSelectedSpot()
    {
        if (m_CurrentMission)
        {
            return m_CurrentMission.m_WaveID;
        }
        
        return string.Empty;
    }
    
    /// <summary>
    /// Throttled by comparing Time.time with the last update. With a frequency of 1.0, the mission
    /// and the challenge display refresh about once per second, not every frame.
    /// </summary>
    private void UpdateMission()
    {        
        if (Time.time - lastMissionUpdateTime > missionUpdateFrequency){
			if (engineMission != null) {
				engineMission.UpdateMission ();
			}
            
			if (m_challengeDisplay != null) {
				m_challengeDisplay.Refresh ();
			}
            lastMissionUpdateTime = Time.time;
        }        
    }
	
	private void InitMissionGUI()
	{
		if(m_challengeDisplay != null)
		{
			m_challengeDisplay.InitChallengeDisplay();
		}
	}
	
	/// <summary>
	/// Requires m_challengeDisplay to be set; it is used without a null check here.
	/// </summary>
	public void UpdateMissionGUI(YRChallenge challenge)
	{
		m_challengeDisplay.UpdateChallengeDisplay(challenge);
	}
	
    /// <summary>
    /// Builds the result for the current spot from the live score. It requires both
    /// m_CurrentMission and engineMission, which Awake creates together.
    /// </summary>
    public SpotResult GetResultFromGameplay()
    {        
        SpotResult sr = new SpotResult(Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID);

        Debug.Log("SpotUniqueID in SpotResult :" + sr.SpotUniqueID);
        Debug.Log("In Current Spot :" + Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID);
        
        sr.Score = (int)m_CurrentScore;
        sr.Stars = m_CurrentMission.StarsEarned((int)m_CurrentScore);
        sr.WaveTime = engineMission.waveTime;
        sr.ExitReason = m_ExitReason;
        // All five challenge slots start true, and the loop overwrites one slot per mission
        // challenge. With three challenges, slots 3 and 4 stay true.
        sr.Challenges[0] = true;
        sr.Challenges[1] = true;
        sr.Challenges[2] = true;
        sr.Challenges[3] = true;
        sr.Challenges[4] = true;
		for(int i = 0; i < m_CurrentMission.m_Challenges.Count; i++)
		{
            // Mission challenge i is matched to engineMission.challengeIds[i] by index, so both
            // lists must be at least as long as the mission's challenge list.
            sr.Challenges[i] = engineMission.challengeIds[i].IsFinalSuccess();
		}        
        return sr;
    }
    
    public void AddToCurrentScore(float score)
    {
        m_CurrentScore += score;
    }

    
    /// <summary>
    /// Order matters: the result is taken before the engine object is destroyed, and the HUD fades
    /// before the game over screen appears.
    /// </summary>
    public void StopGameplay(string exitReason)
    {
        // In a competition only the raw score is stored for the heat session. No SpotResult is
        // built and the exit reason is not recorded.
        if (engineMission != null && engineMission.isCompetition)
        {
            YRCurrentHeatSessionInfo.score = m_CurrentScore;
        }
        else if (engineMission != null)
        {
            m_ExitReason = exitReason;
            SpotResult sr = GetResultFromGameplay();
            Debug.Log("StopGameplay spotID : " + sr.SpotUniqueID.ToString());
            Singleton<GameManager>.Instance.SetLastSpotResult(sr);
        } 
		
		runInfo = YREngineController.Instance.run;
        
        // Destroy game engine // Garbage collect afterwards to prevent mem drop
        if (EngineToDestroy != null)
        {
            Destroy(EngineToDestroy);
            System.GC.Collect();
        }
        HideControlsAndHUD();
        // The world map loads in the background while the game over screen is shown.
        Singleton<BackgroundSceneLoader>.Instance.LoadLevelInBackground(SceneNames.WorldMap, false);
        Instance.ShowGameOver();
    }  

    /// <summary>
    /// Logs only when the logScore parameter is on.
    /// </summary>
    public void ResetScore()
    {
        if (AppParams.Instance.logScore)
        {
            Debug.Log("Reset Score");
        }      
        m_CurrentScore = 0;
    }
    
    public void OnDisable()
    {
        Debug.Log("GamePlay MGR DISABLED");
    }

    #region GUI
    #region DISPLAY
    public void ShowScoreAlert(int score)
    {        
    }
    
    public void ShowActionAlert(string title, string subtitle, Color color)
    {       
    }
    
    public void ShowTubeAlert(string title, string subtitle)
    {
    }
    #endregion
    
    /// <summary>
    /// Hides by fading out rather than deactivating: a UIScreenFadeOut component is added to the
    /// HUD and, if it was found, to the input buttons.
    /// </summary>
    public void HideControlsAndHUD()
    {
        if (AppParams.Instance.logUI)
        {
            Debug.Log("Hide Controls And HUD");        
        }
        
        
        // Hide gameplay HUD
        UIScreenGameplay.Instance.gameObject.AddComponent<UIScreenFadeOut>();
        
        
        // Hide buttons
        if (buttonsInputs != null)
        {
            buttonsInputs.AddComponent<UIScreenFadeOut>();
        }
    }   
    
    public void ShowGameOver()
    {
        // The IsDisplayed check keeps repeated calls from showing the screen or the challenge list
        // a second time.
        if (m_GameOverScreen != null && !m_GameOverScreen.IsDisplayed())
        {
            // Hide gameplay HUD
            UIScreenGameplay.Instance.gameObject.AddComponent<UIScreenFadeOut>();
            
            // Show GameOver screen
            m_GameOverScreen.ShowScreen();
            
            if (m_GameOverChallengeDisplay != null)
            {
                m_GameOverChallengeDisplay.DisplayChallenges(true);
            }
        }
    }
    
    #endregion
}
