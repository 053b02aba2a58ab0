/*
 * Runs an ordered list of TutorialStep components, starting one step at a time, and ends after the
 * last one through TutorialManager.TutorialEnded. A start can be immediate or deferred with
 * Invoke. It reports failure back to TutorialManager when there are no steps or the required UI
 * screen is not showing. In gameplay the engine is paused for the tutorial and resumed at its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialSequence : MonoBehaviour
{
    //Id used for loading and unloading tutorials
    public string                           TutorialSequenceId;

    //Tutorial Steps of the sequence. Will be split one by one.
    public List<TutorialStep>               TutorialSteps;

    //To ensure the Tutorial started and check if you are on the right screen for starting the tutorial
    public UIScreen                         RequiredScreenToStart;

    //STEP Mngmt
    private TutorialStep                    CurrentStep;
    private int                             CurrentStepIndex;


    /// <summary>
    /// True from StartTutorialSequenceWithDelay until the deferred start or an end, while no step
    /// is current.
    /// </summary>
    private bool DelayedTutorialSequenceScheduled;




    /*
     * PUBLIC METHODS
     * */
    public bool IsSimpleButtonActive(SimpleButton button)
    {
        if (CurrentStep != null)
        {
            return CurrentStep.IsSimpleButtonActive(button);
        }
        else if (DelayedTutorialSequenceScheduled)
        {
            // Blocks every simple button while a delayed start is pending.
            return false;
        }

        return true;
    }

    public virtual bool IsRegionValid(RegionMap region)
    {
        if (CurrentStep != null)
        {
            return CurrentStep.IsRegionValid(region);
        }

        return false;
    }

    public virtual bool IsSpotValid(Spot spot)
    {
        if (CurrentStep != null)
        {
            return CurrentStep.IsSpotValid(spot);
        }

        return false;
    }

    public virtual bool IsWorldMapButtonActive(WorldMapButton button)
    {
        if (CurrentStep != null)
        {
            Debug.LogWarning("ABOUT TO CHECk WORLDMAP BUTTON");
            return CurrentStep.IsWorldMapButtonActive(button);
        }
        return true;
    }

    public void NextStep()
    {
        if (CurrentStep != null)
            CurrentStep.EndStep();

        // Example: with three steps at index 1, step 2 starts; at index 2 the else branch ends the
        // sequence.
        if (CurrentStepIndex < TutorialSteps.Count - 1)
        {
            CurrentStepIndex++;
            CurrentStep = TutorialSteps[CurrentStepIndex];
            // A step with this message key is never started: the index moves one further and the
            // step after it starts, so that next step has to exist.
            if (CurrentStep.TutorialMessageKey == "tutorial_challenge_star_4")
            {
                Debug.Log("[Tutorial] on évite le classement / Facebook");

                CurrentStepIndex++;
                CurrentStep = TutorialSteps[CurrentStepIndex];
            }
            CurrentStep.StartStep();

            // Reports the index after any skip.
            AnalyticsManager.TutorialStep(TutorialSequenceId, CurrentStepIndex, CurrentStep.TutorialMessageKey);
        }
        else
        {
            // Cleared first because the step was already ended above, so EndTutorialSequence does
            // not end it a second time.
            CurrentStep = null;
            EndTutorialSequence();
        }
    }

    public void StartTutorialSequenceWithDelay(float delay)
    {
        Debug.Log("[TutorialSequence] Starting sequence in : " + delay);
        // Invoke finds the method by its name, so renaming StartTutorialSequenceDelayed breaks
        // both this call and the CancelInvoke in EndTutorialSequence.
        Invoke("StartTutorialSequenceDelayed", delay);
        DelayedTutorialSequenceScheduled = true;
    }

    public void StartTutorialSequenceDelayed()
    {
        DelayedTutorialSequenceScheduled = false;
        StartTutorialSequence();
    }

    public void StartTutorialSequence()
    {
        if (TutorialSteps.Count == 0)
        {
            Debug.LogError("[TutorialSequence] This tutorial has no steps.");
            TutorialManager.TutorialStartFailed(this);
            return;
        }

        if (RequiredScreenToStart != null && Singleton<UIController>.Instance.GetCurrentScreen() != RequiredScreenToStart)
        {
            Debug.LogError("[TutorialSequence] This tutorial can not be started on this screen : " + Singleton<UIController>.Instance.GetCurrentScreen().name);
            TutorialManager.TutorialStartFailed(this);
            return;
        }



        // Fade skipping and pausing happen only in gameplay, which matches the PlayEngine call in
        // EndTutorialSequence.
        if (SceneManager.InGameplay())
        {
            //We skip the Fade In/Outs to continue the pre game sequence improve experiance
            Singleton<UIController>.Instance.SkipFadeInOuts();

            YREngineController.Instance.PauseEngineWithLowDelta();
        }

        CurrentStep = TutorialSteps[0];
        CurrentStepIndex = 0;
        CurrentStep.StartStep();

        AnalyticsManager.TutorialStart(TutorialSequenceId);
    }


    public void EndTutorialSequence()
    {
        // A skipped sequence ends its step here, so that the step's highlights go too.
        if (CurrentStep != null)
            CurrentStep.EndStep();
        CurrentStep = null;

        // Stops a pending delayed start, so a sequence skipped during its delay does not start
        // afterwards.
        CancelInvoke("StartTutorialSequenceDelayed");
        DelayedTutorialSequenceScheduled = false;

        TutorialManager.TutorialEnded();

        AnalyticsManager.TutorialEnd(TutorialSequenceId);

        if (SceneManager.InGameplay())
        {
            YREngineController.Instance.PlayEngine();
        }
    }
}
