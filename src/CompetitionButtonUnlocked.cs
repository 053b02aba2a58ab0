/*
 * A button placed on a competition spot, which resumes the competition in progress, offers a
 * replay, or starts a new run depending on game state. Awake finds the FullCompetition two levels
 * up the hierarchy. Start fills in the competition's region if it is missing and caches that
 * region's panel input manager, so drags on the button reach the panel. The start and resume paths
 * both move the camera to a spot, set it as GameManager's current spot, start its competition and
 * show the heat screen. The popup variants first skip UI fades.
 */
using UnityEngine;

public class CompetitionButtonUnlocked : SpecialButton
{
    protected FullCompetition m_Competition = null;
    protected RegionPanelInputManager m_CorrespondingPanelInputManager = null;

    private void Awake()
    {
        // The button must sit two levels below its FullCompetition. If the component is missing,
        // this only logs an error, and later uses of m_Competition throw.
        m_Competition = transform.parent.parent.GetComponent<FullCompetition>();
        
        if (m_Competition == null)
            Debug.LogError("Can't find FullCompetition");
    }

    private void Start()
    {
        // The fallback takes the region from the object two levels above the competition, the same
        // nesting rule Awake uses for the button.
        if (m_Competition.Region == null)
            m_Competition.Region = m_Competition.transform.parent.parent.GetComponent<RegionMap>();

        if (m_Competition.Region == null)
        {
            Debug.LogWarning("Spot " + m_Competition.name + " region's is null");
            // Returning here leaves m_CorrespondingPanelInputManager null, so OnDrag then forwards
            // nothing.
            return;
        }

        m_CorrespondingPanelInputManager = m_Competition.Region.GetRegionPanelInputManager();
    }

    protected override void Action()
    {
        //If there is ongoing competition
        if (Singleton<GameManager>.Instance.CurrentCompetition != null)
        { 
            // A different spot's competition is running. Confirming the popup resumes that one
            // through FindOngoingCompetitionSpot, not this spot. Declining does nothing, since no
            // callback is passed for "no".
            if (Singleton<GameManager>.Instance.CurrentCompetition.SpotUniqueId != m_Competition.SpotUniqueID)
            {
                Debug.LogError("Current ID : " + Singleton<GameManager>.Instance.CurrentCompetition.SpotUniqueId + " and spot id is : " + m_Competition.SpotUniqueID);

                UIScreenPopup.ShowPopupConfirmation("boss_heat_popup_inprogress_title", "boss_heat_popup_inprogress_content", "common_main_btn_no", null, "common_main_btn_yes", DisplayCurrentCompetitionFromPopup);
            }
            else
                DisplayCurrentCompetition();
        }
        //Ask for replay of competition
        else if (Singleton<GameManager>.Instance.UserProfile.GetStarsInSpot(m_Competition.SpotUniqueID) > 0)
        { 
            // The spot already has stars, so the player is asked before a new run replaces it. The
            // run starts only on "yes".
            System.Action launchCompetitionCB = StartNewCompetitionFromPopup;
            UIScreenPopup.ShowPopupConfirmation("boss_heat_popup_replay_title", "boss_heat_popup_replay_content", "common_main_btn_no", null, "common_main_btn_yes", launchCompetitionCB);
        }
        //Client clicks to start the competition
        else
            StartNewCompetition();

    }

    public void StartNewCompetitionFromPopup()
    {
        Singleton<UIController>.Instance.SkipFadeInOuts();
        StartNewCompetition();
    }

    public void StartNewCompetition()
    {
        // Stored competition state is cleared before this spot's competition is started, so no
        // earlier run carries over.
        Singleton<GameManager>.Instance.ClearCurrentCompetition();

        UICameraAnimator.Instance.GoToSpot(m_Competition);

        Singleton<GameManager>.Instance.CurrentSpot = m_Competition;
        Singleton<GameManager>.Instance.StartCompetition(m_Competition);

        Singleton<UIController>.Instance.ShowCompetitionHeat();
    }

    public void DisplayCurrentCompetitionFromPopup()
    {
        Singleton<UIController>.Instance.SkipFadeInOuts();
        DisplayCurrentCompetition();
    }

    public void DisplayCurrentCompetition()
    {
        FullCompetition spot = FindOngoingCompetitionSpot();
        UICameraAnimator.Instance.GoToSpot(spot);
        Singleton<GameManager>.Instance.CurrentSpot = spot;
        Singleton<GameManager>.Instance.StartCompetition(spot);
        Singleton<UIController>.Instance.ShowCompetitionHeat();
    }

    private FullCompetition FindOngoingCompetitionSpot()
    {
        // If no competition is running, or its id gives no FullCompetition on the world map, this
        // button's own spot is used instead.
        var current = Singleton<GameManager>.Instance.CurrentCompetition;
        if (current != null)
        {
            FullCompetition spot = WorldMap.Instance.GetSpotFromID(current.SpotUniqueId) as FullCompetition;
            if (spot != null)
                return spot;
        }
        return m_Competition;
    }

    /// <summary>
    /// Passes drag deltas on to the region panel, so a drag that starts on the button still reaches
    /// the panel's input handling.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        if (m_CorrespondingPanelInputManager != null)
            m_CorrespondingPanelInputManager.DelegateDrag(delta);
    }

    /// <summary>
    /// During a tutorial, only spots that TutorialManager accepts respond. Otherwise the button
    /// works only while the world map is showing.
    /// </summary>
    public override bool IsActive()
    { 
        if(TutorialManager.InTutorial())
        {
            return TutorialManager.IsSpotValid(m_Competition);
        }

        return Singleton<UIController>.Instance.OnWorldMap; 
    }
}
