/*
 * Shows the time left in the current competition and, when pressed, starts that competition.
 * OnEnable schedules UpdateTimerDisplay twice a second. Each call hides this GameObject when
 * GameManager has no current competition. Otherwise it shows the object and writes either the
 * formatted remaining seconds or the localized time-up text. A press goes through Action to
 * DisplayCurrentCompetition, which resolves the competition's spot on the world map.
 */
using UnityEngine;

public class UICompetitionTimerWidget : SimpleButton
{
    //
    // Members
    //
    private UILabel m_TimerLabel;
    private GameObject m_SelfGameObject;
    
    //
    // Methods
    //
    void Awake()
    {
        m_TimerLabel = transform.Find("Label - Timer").GetComponent<UILabel>();

        if (m_TimerLabel == null)
        {
            Debug.LogError("[UICompetitionTimerWidget] Can't get UILabel");
        }

        m_SelfGameObject = gameObject;
        if(m_SelfGameObject == null)
        {
            Debug.LogError("[UICompetitionTimerWidget] Can't get self gameobject");
        }

    }
    
	void OnEnable()
	{
		// Refreshes twice a second, starting at once. The repeat keeps running while disabled, so
		// any earlier one is cancelled first to keep a single repeat.
		CancelInvoke("UpdateTimerDisplay");
		InvokeRepeating("UpdateTimerDisplay", 0f, 0.5f);
	}
	
	void OnDisable()
	{
		// nothing to do...
	}

    public void UpdateTimerDisplay()
    {
        if(GameManager.Instance.CurrentCompetition == null)
        {
            m_SelfGameObject.SetActive(false);
            return;
        }
        else
        {
            m_SelfGameObject.SetActive(true);
        }

        int secondsToModerate = GameManager.Instance.CurrentCompetition.GetRemainingTimeForPlayerInSeconds();

        // Zero and negative values both count as time up.
        if (secondsToModerate > 0)
        {
            m_TimerLabel.text = DateTimeToString.GetStringFromSeconds(secondsToModerate);
        }
        else
        {
            m_TimerLabel.text = Localization.instance.Get("worldmap_boss_txt_timeup");
        }

		m_TimerLabel.MarkAsChanged();
	}

    protected override void Action ()
    {
        DisplayCurrentCompetition();
    }

    public void DisplayCurrentCompetition()
    {
        // The explicit cast throws if the spot with that id is some other type; only a missing
        // spot reaches the null branch.
        FullCompetition spot = (FullCompetition) WorldMap.Instance.GetSpotFromID(GameManager.Instance.CurrentCompetition.SpotUniqueId);

        if (spot == null)
        {
            Debug.LogError("[UICompetitionTimerWidget] Couldn't retrieve current competition Spot");
            // A competition whose spot cannot be found is dropped from GameManager, and the change
            // is saved immediately.
            GameManager.Instance.ClearCurrentCompetition();
            GameManager.Instance.Save();
            return;
        }
        
        GameManager.Instance.CurrentSpot = spot;
        GameManager.Instance.StartCompetition(spot);
        UIController.Instance.ShowCompetitionHeat();
    }
}
