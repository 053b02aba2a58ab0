/*
 * Controls the gameplay button panel. Awake caches the visual component of each of four special
 * buttons. HideLockedGameplayButtons enables or greys out those buttons from the player's maneuver
 * unlocks, then shows active or disabled ribbons on the trick wheel for each gesture slot. The
 * Hide methods and Resetlayout instead toggle GameObjects on and off.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRGameplayInputLayout : YRInputlayout
{

    public GameObject cameraBtn;
    public GameObject upBtn;
    public GameObject downBtn;
    public GameObject tubeBtn;
    public GameObject cutbackBtn;
    public GameObject stallBtn;

    private YRVisualInputButton cutbackBtn_sprite;
    private YRVisualInputButton tubeBtn_sprite;
    private YRVisualInputButton stallBtn_sprite;
    private YRVisualInputButton cameraBtn_sprite;

    public UITrickWheel trickWheel;

    private void Awake()
    {
        // Caches the visual wrappers once; HideLockedGameplayButtons calls Enable/Disable on these
        // instead of deactivating the objects.
        cutbackBtn_sprite = cutbackBtn.GetComponent<YRVisualInputButton>();
        tubeBtn_sprite = tubeBtn.GetComponent<YRVisualInputButton>();
        stallBtn_sprite = stallBtn.GetComponent<YRVisualInputButton>();
        cameraBtn_sprite = cameraBtn.GetComponent<YRVisualInputButton>();
    }

    public void HideCutbackBtn()
    {
        if (cutbackBtn == null)
        {
            Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Cutback btn");
            return;
        }
            
        // This deactivates the object itself, which Enable/Disable in HideLockedGameplayButtons
        // does not undo; Resetlayout does.
        cutbackBtn.SetActive( false);
    } 

    public void HideTubeBtn()
    {
        if (tubeBtn == null)
        {
            Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Tube btn");
            return;
        }

        tubeBtn.SetActive( false);
    }

    public void HideStallBtn()
    {
        if (stallBtn == null)
        {
            Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Stall btn");
            return;
        }

        stallBtn.SetActive( false);
    }

    public void HideCameraBtn()
    {
        if (cameraBtn == null)
        {
            Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Camera btn");
            return;
        }

        cameraBtn.SetActive(false);
    }

    public void HideLockedGameplayButtons()
    {
        User user = Singleton<GameManager>.Instance.UserProfile;

        // The ignoreLockedTricks setting turns on all four buttons regardless of the profile.
        if (AppParams.Instance.ignoreLockedTricks)
        {
            cutbackBtn_sprite.Enable();
            tubeBtn_sprite.Enable();
            stallBtn_sprite.Enable();
            cameraBtn_sprite.Enable();
        }
        else
        {
            // Special Button
            
            if (user.IsManeuverUnlocked(YRGameplayManeuverName.CUTBACK_SPEEDCHECK))
            {
                cutbackBtn_sprite.Enable();
            }
            else
            {
                cutbackBtn_sprite.Disable();
            }

            if (user.IsManeuverUnlocked(YRGameplayManeuverName.TUBE))
            {
                tubeBtn_sprite.Enable();
            }
            else
            {
                tubeBtn_sprite.Disable();
            }
            
            if (user.IsManeuverUnlocked(YRGameplayManeuverName.STALL))
            {
                stallBtn_sprite.Enable();
            }
            else
            {
                stallBtn_sprite.Disable();
            }
            
            if (user.IsManeuverUnlocked(YRGameplayManeuverName.CAMERA))
            {
                cameraBtn_sprite.Enable();
            }
            else
            {
                cameraBtn_sprite.Disable();
            }


        }

        // Hide Gesture ribbons
        var gestureMapping = YREngineController.Instance.engine.GetGestureSlots();
        bool allLocked = true;
        // Each slot pairs a swipe direction with a trick; an unlocked trick shows the active
        // ribbon and hides the disabled one, and a locked trick does the reverse.
        foreach (KeyValuePair<YRSwipeDirection,YRTrickName> pair in gestureMapping)
        {
            YRSwipeDirection dir = pair.Key;
            YRTrickName trickName = pair.Value;
            if (user.IsTrickUnlocked(trickName))
            {
                trickWheel.ShowActive(dir);
                trickWheel.HideDisabled(dir);
                allLocked = false;
            }
            else
            {
                trickWheel.ShowDisabled(dir);
                trickWheel.HideActive(dir);
            }
        }

        // The wheel is hidden when no slot has an unlocked trick, which includes an empty mapping.
        if (allLocked)
        {
            trickWheel.Hide();
        }
        else
        {
            trickWheel.Show();
        }
    }

    public void Resetlayout()
    {
        // Reactivates all six buttons, including the up and down buttons, which this class never
        // hides itself.
        cameraBtn.SetActive(true);
        upBtn.SetActive(true);
        downBtn.SetActive(true);
        tubeBtn.SetActive(true);
        cutbackBtn.SetActive(true);
        stallBtn.SetActive(true);
    }
}
