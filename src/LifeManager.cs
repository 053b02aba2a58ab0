/*
 * Regenerates the user's lives over time and formats the countdown to the next life. Start reads
 * the regeneration interval and the life cap from a Swrve resource. It then credits the lives
 * earned since the stored last-life time, sets the countdown and ticks it once per second.
 * Regaining application focus repeats the crediting. The lives themselves live in GameManager's
 * user profile, which this class reads every frame and adds to. ScheduleLocalNotification uses the
 * same numbers to schedule a notification for when the lives will be full.
 */
using UnityEngine;
using System;
using Swrve.ResourceManager;

public class LifeManager : MonoBehaviour {
	private const string Swrve_ResourceName = "life_manager";
	private const string Swrve_AttributeName_LifeEveryXSeconds = "TIME_BETWEEN_LIVES";
	private const string Swrve_AttributeName_MaximumNumberOfLives = "MAX_LIVES";

    
    protected int m_Lives = 0;
    protected int m_TimeToNewLife = 0;    
    
    private int m_CurrentLives = 0;
    private string m_TimeToDisplay;
    
    /// <summary>
    /// Defaults used when Swrve gives no value. Both are static, so every instance and the static
    /// notification method share them.
    /// </summary>
    public static int LifeEveryXSeconds = 100;
    public static int MaximumNumberOfLives = 20;
    
    public int CurrentLives
    {
        get
        {
            return Singleton<GameManager>.Instance.GetUserNbLives();
        }
    }
    public string TimeToDisplay
    {
        get
        {
            return m_TimeToDisplay;
        }
    }

    /// <summary>
    /// Set in Awake, so it points to the most recent instance to awake.
    /// </summary>
    public static LifeManager Instance;
    
    void Awake()
    {
        Instance = this;
    }    
    // Use this for initialization
    void Start()
    {
		SetLivesConstantsFromSwrve();
        Initialize();
        // Calls DecreaseOneSecond after one second, then every second.
        InvokeRepeating("DecreaseOneSecond", 1, 1);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            Initialize();
        }
    }

	/// <summary>
	/// Keeps the defaults when the SDK, its resource manager or the resource is missing. If the
	/// resource exists but lacks an attribute, that attribute keeps its current value.
	/// </summary>
	void SetLivesConstantsFromSwrve()
	{
		SwrveResourceManager swrveManager;

		if (SwrveComponent.Instance != null && SwrveComponent.Instance.SDK != null && SwrveComponent.Instance.SDK.ResourceManager != null) {
			swrveManager = SwrveComponent.Instance.SDK.ResourceManager;
		} else {
            Debug.LogError("[LifeManager] Error getting Swrve Resources Manager");
			return;
		}

		if (swrveManager == null) {
            Debug.LogError("[LifeManager] Error getting Swrve Resources Manager");
			return;
		}

		// Get life manager data
		SwrveResource resource = swrveManager.GetResource (Swrve_ResourceName);

		if (resource != null) {
			LifeEveryXSeconds = resource.GetAttribute <int> (Swrve_AttributeName_LifeEveryXSeconds, LifeEveryXSeconds);
			MaximumNumberOfLives = resource.GetAttribute <int> (Swrve_AttributeName_MaximumNumberOfLives, MaximumNumberOfLives);
		} else {
            Debug.LogWarning("[LifeManager] No Swrve Resource found for : life_manager");
		}
	}

    public static void ScheduleLocalNotification()
    {
        if(Singleton<GameManager>.Instance == null || Singleton<GameManager>.Instance.UserProfile == null)
        {
            Debug.LogWarning("[LifeManager] Can't schedule life notification because Gamemanager is null or has no UserProfile");
            return;
        }
        
        // Returns when the user holds more lives than the cap. At exactly the cap the computed
        // time is zero or less, and the check below skips scheduling.
        if (Singleton<GameManager>.Instance.GetUserNbLives() > MaximumNumberOfLives){
            return;
        }
        
        // Seconds until full equals the missing lives times the interval, minus the time already
        // spent toward the next life. With a cap of 20, 17 lives, an interval of 100 and 50 s
        // elapsed: 3 × 100 − 50 = 250.
        int timeToFull = (MaximumNumberOfLives - Singleton<GameManager>.Instance.GetUserNbLives()) * LifeEveryXSeconds - (int)(System.DateTime.Now - Singleton<GameManager>.Instance.UserProfile.TimeSinceLastLife).TotalSeconds;
        
        if (timeToFull > 1){
            
            string message = Localization.instance.Get("push_notification_lives_txt_alllives");
            LocalNotifier.ScheduleLocalNotification(message, timeToFull);
        }
    }    
    
    /// <summary>
    /// Order matters: lives are credited and the last-life time moved forward before the timer is
    /// computed from that time.
    /// </summary>
    public void Initialize()
    {
        GiveEarnedLives();
        UpdateLives();
        InitializeTimer();
    }    
    
    protected void InitializeTimer()
    {
        m_TimeToNewLife = LifeEveryXSeconds;
        // This is the time left in the current interval. With an interval of 100 and 250 s since
        // the last life: 100 − 250 % 100 = 50.
        m_TimeToNewLife -= (int)(System.DateTime.Now - Singleton<GameManager>.Instance.UserProfile.TimeSinceLastLife).TotalSeconds % LifeEveryXSeconds;
    } 
    
    protected void DecreaseOneSecond()
    {
        // At zero the countdown restarts, and one life is added if the user is below the cap. The
        // decrement that follows sets it to interval − 1, so each cycle lasts interval ticks.
        if (m_TimeToNewLife == 0)
        {
            m_TimeToNewLife = LifeEveryXSeconds;			
            if (Singleton<GameManager>.Instance.GetUserNbLives() < MaximumNumberOfLives)
            {
                Singleton<GameManager>.Instance.UserProfile.AddLives(1, true);	
            }
        }
        m_TimeToNewLife--;
    }
    
    void Update()
    {
        UpdateLives();
        UpdateTimer();
    }
    protected void UpdateLives()
    {
        m_Lives = Singleton<GameManager>.Instance.GetUserNbLives();
    }
    
    protected void UpdateTimer()
    {
        // At or above the cap, the text shows the localized maximum label instead of a countdown.
        if (m_Lives >= MaximumNumberOfLives)
        {
            m_TimeToDisplay = Localization.Localize("worldmap_lives_txt_max");        
        }
        else
        {
            // Clamped to 0 through 5939 seconds so the minutes never exceed 98. For example, 125
            // seconds gives 2 minutes and 5 seconds, shown as 2:05 after padding.
            int timeInSecondsToDisplay = Mathf.Clamp(m_TimeToNewLife, 0, 98 * 60 + 59);
            
            int dispMin = timeInSecondsToDisplay / 60; // get amount of minutes left in integer
            int dispSec = timeInSecondsToDisplay % 60;
            
            string dispSecString = dispSec.ToString();
            if (dispSecString.Length == 1)
                dispSecString = "0" + dispSecString;
            
            m_TimeToDisplay = dispMin.ToString() + ":" + dispSecString;
        }
    }    

    /// <summary>
    /// Credits the smaller of the missing lives and the whole intervals elapsed. It then moves the
    /// stored last-life time forward by all whole intervals elapsed, even when fewer lives are
    /// credited, so the partial interval carries into the timer. Example: 250 s elapsed with an
    /// interval of 100 gives up to 2 lives, and the time advances 200 s, leaving 50 s counted.
    /// </summary>
    private void GiveEarnedLives()
    {
        int nbLivesToGive = MaximumNumberOfLives - Singleton<GameManager>.Instance.GetUserNbLives();
        
        // Nothing changes at or above the cap, including the stored time.
        if (nbLivesToGive <= 0)
            return;
        
        TimeSpan timeSinceLastLifeTaken = DateTime.Now - Singleton<GameManager>.Instance.UserProfile.TimeSinceLastLife;
        
        int timeInSeconds = (int)timeSinceLastLifeTaken.TotalSeconds;
        int division = timeInSeconds / LifeEveryXSeconds;
        int nbLifeEarned = Mathf.Min(nbLivesToGive, division);
        
        int remainder = timeInSeconds % LifeEveryXSeconds;
        DateTime s = Singleton<GameManager>.Instance.UserProfile.TimeSinceLastLife + new TimeSpan(0, 0, (int)(timeSinceLastLifeTaken.TotalSeconds - remainder));
        
        Singleton<GameManager>.Instance.UserProfile.AddLives(nbLifeEarned, true);        
        
        
        Singleton<GameManager>.Instance.UserProfile.SetTimeSinceLastLifeManually(s);
        
    }

}
