/*
 * Holds all tutorial state in static fields, so any code can start, query or end a tutorial
 * without a reference. Awake collects the TutorialSequence components under this object. Start and
 * schedule calls match a key against their ids, skip keys the user profile marks as read, and make
 * the match current. While a sequence is current, the button, region and spot checks defer to it;
 * TutorialEnded, reached from the sequence's end, records the id as finished and hides the
 * tutorial GUI.
 */
using UnityEngine;

/// <summary>
/// Static entry point for tutorials; one sequence at most is current, and the sequences are the
/// child components found in Awake.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    /*
     * STATIC ATTRIBUTES 
     * */
    static private TutorialSequence[]       AvailableSequences;
    /// <summary>
    /// Non-null is what InTutorial reports; it is set before a start and cleared by TutorialEnded
    /// or TutorialStartFailed.
    /// </summary>
    static private TutorialSequence         CurrentSequence;
    /// <summary>
    /// One pending slot with its delay, consumed by GameplayPostTakeOff; a later schedule call
    /// overwrites it.
    /// </summary>
    static private TutorialSequence         SequenceToStartOnGameplayPostTakeOff;
    static private float                    SequenceToStartOnGameplayPostTakeOffDelay;
    /// <summary>
    /// Filled with its delay by ScheduleSequenceForGameplayBeforeTakeOff, which also keeps only the
    /// latest match.
    /// </summary>
    static private TutorialSequence         SequenceToStartOnGameplayDelayed;
    static private float                    SequenceToStartOnGameplayDelay;



    /*
     * PUBLIC METHODS
     * */
    static public void ScheduleSequenceForGameplayBeforeTakeOff(string tutorialKey, float delay)
    {
        Debug.Log("[TutorialManager] Scheduling tutorial with key : " + tutorialKey);
        if (Singleton<GameManager>.Instance.UserProfile.IsTutorialRead(tutorialKey))
        {
            Debug.LogWarning("[TutorialManager] User has already seen this tutorial. Won't show again.");
            return;
        }

        // Ids are compared with exact, case-sensitive string equality, and the first child with a
        // matching id wins.
        foreach (TutorialSequence tuto in AvailableSequences)
        {
            if (tuto.TutorialSequenceId.Equals(tutorialKey))
            {
                SequenceToStartOnGameplayDelayed = tuto;
                SequenceToStartOnGameplayDelay = delay;
                return;
            }
        }

        Debug.LogError("[TutorialManager] There is no Tutorial Sequence available with id : " + tutorialKey);
    }

    static public void ScheduleSequenceForGameplayPostTakeOff(string tutorialKey, float delayAfterTakeOff)
    {
        Debug.Log("[TutorialManager] Scheduling tutorial with key : " + tutorialKey);
        if (Singleton<GameManager>.Instance.UserProfile.IsTutorialRead(tutorialKey))
        {
            Debug.LogWarning("[TutorialManager] User has already seen this tutorial. Won't show again.");
            return;
        }

        foreach (TutorialSequence tuto in AvailableSequences)
        {
            if (tuto.TutorialSequenceId.Equals(tutorialKey))
            {
                SequenceToStartOnGameplayPostTakeOff = tuto;
                SequenceToStartOnGameplayPostTakeOffDelay = delayAfterTakeOff;
                return;
            }
        }

        Debug.LogError("[TutorialManager] There is no Tutorial Sequence available with id : " + tutorialKey);
    }

    static public bool InTutorial()
    {
        if(CurrentSequence == null)
            return false;

        return true;
    }

    static public bool IsRegionValid(RegionMap region)
    {
        if (CurrentSequence != null)
        {
            return CurrentSequence.IsRegionValid(region);
        }

        // With no tutorial, regions and spots are reported invalid, while the two button checks
        // report active.
        return false;
    }

    static public bool IsSimpleButtonActive(SimpleButton button)
    {
        if (InTutorial())
        {
            return CurrentSequence.IsSimpleButtonActive(button);
        }
        return true;
    }

    static public bool IsWorldMapButtonActive(WorldMapButton button)
    {
        if (InTutorial())
        {
            return CurrentSequence.IsWorldMapButtonActive(button);
        }
        return true;
    }

    static public bool IsSpotValid(Spot spot)
    {
        if (CurrentSequence != null)
        {
            return CurrentSequence.IsSpotValid(spot);
        }

        return false;
    }

    static public void TutorialNextStep()
    {
        if (CurrentSequence != null)
        {
            CurrentSequence.NextStep();
        }
        else
            Debug.LogError("[TutorialManager] There is no tutorial in progress");
    }

    static public void TutorialEnded()
    {
        // Requires a current sequence, since its id is read before the field is cleared.
        Singleton<GameManager>.Instance.UserProfile.FinishTutorial(CurrentSequence.TutorialSequenceId);
        CurrentSequence = null;

        TutorialGUIManager.Instance.HideMessage();
        TutorialGUIManager.Instance.HideOKButton();
    }

    static public void ForceStartTutorialSequence(string tutorialKey)
    {
        // Unlike StartTutorialSequence, this ignores whether the user has read the tutorial and
        // replaces any current sequence as it is.
        foreach (TutorialSequence tuto in AvailableSequences)
        {
            if (tuto.TutorialSequenceId.Equals(tutorialKey))
            {
                CurrentSequence = tuto;
                tuto.StartTutorialSequence();
                return;
            }
        }

        Debug.LogError("[TutorialManager] There is no Tutorial Sequence available with id : " + tutorialKey);
    }

    static public void StartTutorialSequence(string tutorialKey)
    {
        if (Singleton<GameManager>.Instance.UserProfile.IsTutorialRead(tutorialKey))
        {
            Debug.LogWarning("[TutorialManager] User has already seen this tutorial. Won't show again : " + tutorialKey);
            return;
        }

        foreach (TutorialSequence tuto in AvailableSequences)
        {
            if (tuto.TutorialSequenceId.Equals(tutorialKey))
            {
                Debug.LogWarning("STARTING TUTORIAL SEQUENCE : " + tutorialKey);

                // Set before StartTutorialSequence, which clears it again if its start fails on
                // screen or steps checks.
                CurrentSequence = tuto;
                tuto.StartTutorialSequence();
                return;
            }
        }

        Debug.LogError("[TutorialManager] There is no Tutorial Sequence available with id : " + tutorialKey);
    }

    /// <summary>
    /// Called by a sequence whose start failed, so that it is not left current with no step.
    /// </summary>
    static public void TutorialStartFailed(TutorialSequence sequence)
    {
        // Checked by reference, so a failed sequence cannot clear a different one that has since
        // become current.
        if (CurrentSequence == sequence)
            CurrentSequence = null;
    }

    static public void GameplayPostTakeOff()
    {
        Debug.Log("[TutorialManager] Post Take off");
        // If a tutorial is already running, the pending one stays scheduled for the next take-off.
        // The current sequence is set at once although its start is delayed, so during the delay
        // InTutorial is true and TutorialSequence blocks simple buttons.
        if (SequenceToStartOnGameplayPostTakeOff != null && CurrentSequence == null)
        {
            CurrentSequence = SequenceToStartOnGameplayPostTakeOff;
            SequenceToStartOnGameplayPostTakeOff.StartTutorialSequenceWithDelay(SequenceToStartOnGameplayPostTakeOffDelay);
            // Cleared so that the scheduled sequence runs at most once.
            SequenceToStartOnGameplayPostTakeOff = null;
        }
    }

    static public void SkipCurrentTutorial()
    {
        // Ends through the sequence, which reaches TutorialEnded, so a skipped tutorial is also
        // recorded as finished in the profile.
        CurrentSequence.EndTutorialSequence();
    }



    void Awake()
    {
        // Default GetComponentsInChildren, so it includes this object and leaves out inactive
        // children; the array is static, so the last TutorialManager to wake sets it.
        AvailableSequences = GetComponentsInChildren<TutorialSequence>();
    }
}
