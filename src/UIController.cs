/*
 * Central singleton that tracks the visible UIScreen through a stack whose top is the screen in
 * front. PushScreen and the two PopScreen overloads hide or re-show the neighbouring screen. They
 * play transition sounds, except for the loading icon, and turn the camera blur on or off to match
 * the new top screen. Most Show/Hide pairs check an inspector reference and call that screen's own
 * PushScreen or PopScreen, which route back here, or log an error when the reference is missing.
 * RemoveScreenFromStack cuts a screen out of the middle without animating it, which the purchase
 * flows use so that closed offers do not come back on pop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIController : Singleton<UIController>
{
    public bool HideTutorials;
    
    public UIScreen m_DefaultScreen;
    public UIScreen m_WorldMapInterface;
    public UIScreenLocationChallenge m_LocationChallenge;
    public UIScreen m_UnlockNextRegion;
    public UIScreenLocationResult m_LocationResult;
    public UIScreenLoading m_LoadingScreen;
    public UIScreenCompetitionLoading m_CompetitionLoadingScreen;
    public UIScreen m_NoMoreLives;
    public UIScreen m_LoadingIcon;
    public UIScreen m_LoginScreen;
    public UIScreen m_UpdateVersionScreen;
    public UIScreen m_Popup;
    public UIScreen m_InputLock;
    public UIScreenTutorial m_Tutorial;
    public UIScreenLeaderboard m_Leaderboard;
    public UIScreenRiderTip m_RiderTip;
    public UIScreen m_ComingSoon;
    public UIScreenHelp m_Help;
    public UIScreen m_BuyYRD;
    public UIScreen m_BuyLives;
    public UIScreen m_Keys;
    public UIScreen m_TransitionScreen;
    public UIScreenTricks m_TricksScreen;
    public UIScreenCompetitionHeat m_Competition;
    public UIScreen m_SkipBotWaveScreen;
    public UIScreen m_GameOver;
    public GameObject m_TransitionAnimationGO;
    public GameObject m_RegionBackButton;
    /// <summary>
    /// Read by UIScreen as the duration of every slide-in and slide-out tween.
    /// </summary>
    public float UIScreenTransitionTime = 0.5f;

    protected UIScreen m_LastScreenShown;

    /// <summary>
    /// The top entry is the screen in front; PushScreen removes any existing entry before pushing,
    /// so screens added through it appear only once.
    /// </summary>
    public Stack<UIScreen> m_Screens = new Stack<UIScreen>();
    public float TransitionAnimationDuration = 0.5f;
    private bool m_ZoomLock = false;
	
	public bool OnWorldMap
	{
		get 
		{
			// An empty stack means nothing is shown, so the world map cannot be in front.
			if(m_Screens.Count == 0)
			{
				return false;
			}
			
			return (m_Screens.Peek() == m_WorldMapInterface);
		}
	}

    public bool ZoomLock
    {
        get { return m_ZoomLock; }
    }

    /// <summary>
    /// Only stores the flag read through ZoomLock; nothing in this class acts on it.
    /// </summary>
    public void SetZoomLock(bool isDown)
    {
        m_ZoomLock = isDown;
    }

    void Awake()
    {
        // A second controller destroys its own GameObject so the singleton keeps one instance.
        if (Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
        }

        if (m_RegionBackButton == null)
        {
            Debug.LogWarning("[UIController] Region Back Button public reference not set");
        }

        if (m_Tutorial)
        {
            // Activating once and deactivating straight away lets the tutorial's components run
            // their first-activation Unity callbacks, such as Awake, while it stays hidden.
            m_Tutorial.gameObject.SetActive(true);
            m_Tutorial.gameObject.SetActive(false);
        }

        // A zero duration is replaced by a tiny positive one for the tweens UIScreen starts with
        // this value.
        if (UIScreenTransitionTime == 0)
            UIScreenTransitionTime = 0.001f;
    }

    /// <summary>
    /// Called by PushScreen and both PopScreen overloads to follow the top screen's blur flag; both
    /// background methods do nothing when no CameraManualEffect exists.
    /// </summary>
    public void BlurBackground()
    {
        if (CameraManualEffect.Instance != null)
        {
            CameraManualEffect.Instance.EnableBlur();
        }
    }

    public void ClearBackground()
    {
        if (CameraManualEffect.Instance != null)
        {
            CameraManualEffect.Instance.DisableBlur();
        }
    }

    public void ClearScreenStack()
    {
        // Each screen slides out to the right through HideScreen(); the blur is left as it was.
        foreach (var element in m_Screens)
        {
			element.HideScreen();
        }
        m_Screens.Clear();
    }

    public void ShowDefaultScreen()
    {
        // Only fills an empty stack, so calling it again while screens are shown changes nothing.
        if (m_Screens.Count != 0)
        {
            return;
        }
		
        if (m_DefaultScreen)
        {
            // Shown from the left before being pushed; on an empty stack PushScreen hides nothing
            // and plays no sound, and only pushes and sets the blur.
            m_DefaultScreen.gameObject.SetActive(true);
            m_DefaultScreen.ShowScreen();
            PushScreen(m_DefaultScreen);
        }
    }
	
	public void SetLastScreenShown(UIScreen screen)
	{
		m_LastScreenShown = screen;
	}

    public void PushScreen(UIScreen screen)
    {
        // A screen already in the stack is pulled out first, so it moves to the top instead of
        // appearing twice.
        if (m_Screens.Contains(screen))
        {
            Debug.LogWarning("[UIController] Trying to add a UIScreen already in the stack. Removing first occurence from stack...");
            RemoveScreenFromStack(screen);
        }

        if (m_Screens.Count != 0)
        {
            // A full screen slides the current top out to the right, while a pop-up leaves it
            // visible underneath and only plays the fade-in sound.
            if (!screen.IsPopUp())
            {
                m_Screens.Peek().HideScreen(true);

                // The loading icon changes screens silently.
                if (screen != m_LoadingIcon)
                {
                    SoundManager.Instance.Play(SoundManager.Instance.ScreenTransition);
                }   
            }
            else
            {
                if (screen != m_LoadingIcon)
                {
                    SoundManager.Instance.Play(SoundManager.Instance.ScreenFadeIn);
                }
            }
        }

        // This only records the screen; the caller shows it, as UIScreen.PushScreen does right
        // after this call.
        m_Screens.Push(screen);

        if (screen.GetBlurBackground())
        {
            BlurBackground();
        }
        else
        {
            // A pop-up without blur keeps whatever background the screen under it set, while a
            // full screen without blur clears it.
            if (!screen.IsPopUp())
            {
                ClearBackground();
            }
        }

    }

    public void PopScreen()
    {
        // Pops the top unconditionally, unlike the overload that takes a screen.
        if (m_Screens.Count != 0)
        {
            if (m_Screens.Peek() != m_LoadingIcon)
            {
                SoundManager.Instance.Play(SoundManager.Instance.ScreenFadeOut);
            }

            // The leaving screen slides out to the right.
            m_Screens.Peek().HideScreen(true);
            m_Screens.Pop();
        }
        
        if (m_Screens.Count == 0)
        {
            ClearBackground();
            return;
        }
            
		
		// The new top slides in from the right and its blur flag sets the background. Example:
		// with A below pop-up B, A was never hidden and still sits active at x = 0, so popping B
		// leaves A in place and only adds a fade-in.
		m_Screens.Peek().ShowScreen(true);
		
        if (m_Screens.Peek().GetBlurBackground())
        {
            BlurBackground();
        }
        else
        {
            ClearBackground();
        }

    }

    public void PopScreen(UIScreen toPop)
    {
        // Does nothing unless toPop is on top, so a screen closing itself cannot pop a different
        // screen; an empty stack passes this check.
        if (!(m_Screens.Count == 0))
        {
            if (!m_Screens.Peek().Equals(toPop))
            {
                return;
            }
        }
        
        if (m_Screens.Count != 0)
        {
            // Unlike PopScreen(), this slides the top out to the left and plays no sound.
            m_Screens.Peek().HideScreen(false);
            m_Screens.Pop();
        }
        
        // With nothing left the blur is cleared, which also happens when the stack was empty from
        // the start.
        if (m_Screens.Count == 0)
        {
            ClearBackground();
            return;
        }

        m_Screens.Peek().ShowScreen(true);
        
        if (m_Screens.Peek().GetBlurBackground())
        {
            BlurBackground();
        }
        else
        {
            ClearBackground();
        }
    }

    public UIScreen GetCurrentScreen()
    {
        // Returns null instead of throwing when the stack is empty.
        if (m_Screens.Count > 0)
            return m_Screens.Peek();
        else
            return null;
    }


    public bool StackContainsScreen(UIScreen screen)
    {
        if (m_Screens.Contains(screen))
        {
            return true;
        }
        return false;
    }

    public void RemoveScreenFromStack(UIScreen element)
    {
        // A null or absent screen only logs a warning, so callers can ask to remove screens that
        // may not be stacked.
        if (element == null)
        {
            Debug.LogWarning("[UIController] A screen was not found in the stack");
            return;
        }

        if (!m_Screens.Contains(element))
        {
            Debug.LogWarning("[UIController] The screen was not found in the stack :" + element.name);
            return;
        }

        var remainingScreen = new Stack<UIScreen>();

        // Unwinds down to the target, then pushes the saved screens back in their order.
        while (m_Screens.Peek() != element)
        {
            remainingScreen.Push(m_Screens.Pop());
        }
        // The target is dropped without HideScreen; callers hide it themselves if it is still
        // visible.
        m_Screens.Pop();

        // Enumerating a Stack yields its top first, which is the screen that sat just above the
        // target. Example: A, B, C, D with B removed: D then C go to the temporary stack, B is
        // popped, then C and D are pushed back, giving A, C, D.
        foreach (var screenToRestore in remainingScreen)
        {
            m_Screens.Push(screenToRestore);
        }
    }

    public void SkipFadeInOuts()
    {
        // FindObjectsOfType only finds components on active objects, so only fades on active
        // screens are skipped; fade-ins go first, then fade-outs.
        UIScreenFadeIn[] currentFadeIns = GameObject.FindObjectsOfType(typeof(UIScreenFadeIn)) as UIScreenFadeIn[];

        foreach (var current in currentFadeIns)
        {
            current.Skip();
        }

        UIScreenFadeOut[] currentFadeOuts = GameObject.FindObjectsOfType(typeof(UIScreenFadeOut)) as UIScreenFadeOut[];

        foreach (var current in currentFadeOuts)
        {
            current.Skip();
        }
    }

    public void TransitionAnimation(bool fromTheRight)
    {
        // The overlay starts 3000 units off one side and tweens to 3000 on the other, crossing the
        // whole view; z is kept.
        if (fromTheRight)
        {
            m_TransitionAnimationGO.transform.localPosition = new Vector3(3000f, 0f, m_TransitionAnimationGO.transform.localPosition.z);
            LeanTween.moveLocal(m_TransitionAnimationGO, new Vector3(-3000f, 0f, m_TransitionAnimationGO.transform.localPosition.z), TransitionAnimationDuration);
        }
        else
        {
            m_TransitionAnimationGO.transform.localPosition = new Vector3(-3000f, 0f, m_TransitionAnimationGO.transform.localPosition.z);
            LeanTween.moveLocal(m_TransitionAnimationGO, new Vector3(3000f, 0f, m_TransitionAnimationGO.transform.localPosition.z), TransitionAnimationDuration);
        }
    }

    public void InstantlyShowTransitionScreen()
    {
        // Running sweeps are cancelled first so no tween can move the overlay away from the centre
        // afterwards.
        LeanTween.cancel(m_TransitionAnimationGO);
        m_TransitionAnimationGO.transform.localPosition = new Vector3(0f, 0f, m_TransitionAnimationGO.transform.localPosition.z);
    }

    public void ShowUnlockNextRegion()
    {
        if (m_UnlockNextRegion)
        {
            m_UnlockNextRegion.PushScreen();
        }
    }

    public void ShowNoMoreLives()
    {
        if (m_NoMoreLives)
        {
            m_NoMoreLives.PushScreen();
        }

        // The purchase screens are removed from the stack so popping the no-lives screen does not
        // return to them, and each one not stacked logs a warning. The tutorial and analytics
        // calls run even when the panel reference is missing.
        RemoveScreenFromStack(m_BuyYRD);
        RemoveScreenFromStack(m_BuyLives);
        // Start tutorial for buy lives
        TutorialManager.StartTutorialSequence("lives_welcome");
        AnalyticsManager.NavMoreLives();
    }

    public void ShowLocationChallenge()
    {
        // With zero lives the no-lives flow replaces the challenge.
        if (GameManager.Instance.GetUserNbLives() == 0)
        {
            ShowNoMoreLives();
        }
        else
        {
            if (m_LocationChallenge != null)
            {
                m_LocationChallenge.ShowChallengePresentation();
                // The leaderboard is placed at the challenge panel's LeaderboardXMark for the
                // current spot.
                m_Leaderboard.ShowLeaderBoardAt(m_LocationChallenge.LeaderboardXMark, GameManager.Instance.CurrentSpot);
            }
            else
            {
                Debug.LogError("[UIController] Can'f find Location Challenge Panel. Please check public references.");
            }
        }
    }

    public void ShowLocationResult()
    {
        if (m_LocationChallenge)
        {
            // Uses the same panel as ShowLocationChallenge, but switches it to its result view,
            // refreshes the selected boosters from UIBoosterSelector and calls
            // DisplayBlurInstantly.
            m_LocationChallenge.ShowChallengeResult();
            m_Leaderboard.ShowLeaderBoardAt(m_LocationChallenge.LeaderboardXMark, GameManager.Instance.CurrentSpot);
            UIBoosterSelector.Instance.UpdateGameManagerSelectedBoosterList();
            CameraBlurEffect.Instance.DisplayBlurInstantly();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Location Challenge Panel. Please check public references.");
        }
    }

    public void ShowMainInterface()
    {
        if (m_WorldMapInterface)
        {
            // Pushes the same screen as ShowWorldMapInterface.
            m_WorldMapInterface.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Main Interface Panel. Please check public references.");
        }
    }

    public void HideMainInterface()
    {
        if (m_WorldMapInterface)
        {
            // Only pops when the world map is the top screen.
            m_WorldMapInterface.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Location Challenge Panel. Please check public references.");
        }
    }

    public void ShowLoadingScreen()
    {
        // The blur is requested first, but PushScreen then applies the loading screen's own flag,
        // so a full-screen loading screen with the flag off ends with the blur cleared.
        BlurBackground();

        if (m_LoadingScreen)
        {
            m_LoadingScreen.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Loading Screen Panel. Please check public references.");
        }
    }

    public void ShowCompetitionLoadingScreen()
    {
        BlurBackground();

        if (m_CompetitionLoadingScreen)
        {
            m_CompetitionLoadingScreen.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Competition Loading Screen Panel. Please check public references.");
        }
    }

    public void HideLoadingScreen()
    {
        // The blur is cleared first and set again from the new top if the pop goes through; if the
        // loading screen is not on top nothing is popped and the blur stays cleared.
        ClearBackground();

        if (m_LoadingScreen)
        {
            m_LoadingScreen.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Loading Screen Panel. Please check public references.");
        }
    }

    public void ShowLoadingIcon()
    {
		Debug.Log("SHOW LOADING ICON"); 
        if (UIScreenQuiver.Instance != null)
        {
            UIScreenQuiver.Instance.ShowLoadingIcon();
        }

        // The icon is shown directly rather than pushed, so it never enters the stack or hides the
        // current screen.
        if (m_LoadingIcon)
        {
            m_LoadingIcon.ShowScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Loading Icon Panel. Please check public references.");
        }
    }

    public void HideLoadingIcon()
    {
		Debug.Log("HIDE LOADING ICON"); 
        if (UIScreenQuiver.Instance != null)
        {
            UIScreenQuiver.Instance.HideLoadingIcon();
        }

        if (m_LoadingIcon)
        {
            // Pending fade-ins are removed first so a late fade cannot show the icon again after
            // hiding.
            var fadeInComponents = m_LoadingIcon.gameObject.GetComponents<UIScreenFadeIn>();
            foreach (var current in fadeInComponents)
            {
                Destroy(current);
            }

            m_LoadingIcon.HideScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Loading Icon Panel. Please check public references.");
        }
    }
	
	/// <summary>
	/// Hides only the icon screen, unlike HideLoadingIcon: pending fade-ins stay attached and the
	/// UIScreenQuiver icon is left alone.
	/// </summary>
	public void HideLoadingIconAbsolute()
    {
		Debug.Log("HIDE LOADING ICON ABSOLUTE "); 
        if (m_LoadingIcon)
        {
            m_LoadingIcon.HideScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Loading Icon Panel. Please check public references.");
        }
    }

    public void ShowLoginScreen()
    {
        Debug.Log("Showing Login Screen from : " + gameObject.name);
        if (m_LoginScreen)
        {
            AnalyticsManager.NavSignIn(false);
            m_LoginScreen.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Login Screen Panel. Please check public references.");
        }
    }

    public void HideLoginScreen()
    {
        Debug.Log("HIDING LOGIN SCREEN"); 
        if (m_LoginScreen)
        {
            m_LoginScreen.PopScreen();
            // The loading icon is hidden even when the pop was ignored because the login screen
            // was not on top.
            HideLoadingIconAbsolute();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Login Screen Panel. Please check public references.");
        }
    }

    public void ShowUpdateVersionScreen()
    {
        Debug.Log("Showing Update Version Screen from : " + gameObject.name);
        if (m_UpdateVersionScreen)
        {
            // NavSignIn gets true here and false from ShowLoginScreen.
            AnalyticsManager.NavSignIn(true);
            m_UpdateVersionScreen.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find updateVersion Screen Panel. Please check public references.");
        }
    }

    public void HideUpdateVersionScreen()
    {
        Debug.Log("HIDING Update Version SCREEN"); 
        if (m_UpdateVersionScreen)
        {
            m_UpdateVersionScreen.PopScreen();
            HideLoadingIconAbsolute();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Update Version Screen Panel. Please check public references.");
        }
    }

    public void ShowRegionBackButton()
    {
        // The back button is a plain GameObject switched on and off outside the screen stack.
        if (m_RegionBackButton)
            m_RegionBackButton.SetActive(true);
        else
        {
            Debug.LogError("[UIController] Can'f find Region Back Button Panel. Please check public references.");
        }
    }

    public void HideRegionBackButton()
    {
        Debug.Log("HIDING BACK BUTTON"); 
        if (m_RegionBackButton)
            m_RegionBackButton.SetActive(false);
        else
        {
            Debug.LogError("[UIController] Can'f find Region Back Button Panel. Please check public references.");
        }
    }


    public void ShowPopUp()
    {
        if (m_Popup)
        {
            m_Popup.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Pop Up Panel. Please check public references.");
        }
    }

    public void HidePopUp()
    {
        if (m_Popup)
        {
            m_Popup.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Pop UP Panel. Please check public references.");
        }
    }

    public void ShowInputLock()
    {
        if (m_InputLock)
        {
            m_InputLock.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Input Lock Panel. Please check public references.");
        }
    }

    public void HideInputLock()
    {
        if (m_InputLock)
        {
            m_InputLock.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Input Lock Panel. Please check public references.");
        }
    }

    public void ShowRiderTip()
    {
        if (m_RiderTip)
        {
            if (UIScreenLeaderboard.Instance != null)
            {
                UIScreenLeaderboard.Instance.HideScoreListInstantly();
            }
            m_RiderTip.ShowRiderTip();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Rider Tip Panel. Please check public references.");
        }
    }

    public void HideRiderTip()
    {
        if (m_RiderTip)
        {
            // PopScreen only acts when the tip is the top screen.
            m_RiderTip.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Rider Tip Panel. Please check public references.");
        }
    }

    public void ShowComingSoon()
    {
        if (m_ComingSoon)
        {
            m_ComingSoon.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can'f find Coming Soon Panel. Please check public references.");
        }
    }

    public void ShowWorldMapInterface()
    {
        if (m_WorldMapInterface)
        {
            m_WorldMapInterface.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find World Map Interface Panel. Please check public references.");
        }
    }

    public void HideWorldMapInterface()
    {
        Debug.LogError("Hiding Worldmap");

        if (m_WorldMapInterface)
        {
            m_WorldMapInterface.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find World Map Interface Panel. Please check public references.");
        }
    }

    public void ShowHelp()
    {
        if (m_Help)
        {
            m_Help.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Help Panel. Please check public references.");
        }
    }

    public void HideHelp()
    {
        if (m_Help)
        {
            m_Help.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Help Panel. Please check public references.");
        }
    }

    public void ShowBuyYRD()
    {
        if (m_BuyYRD != null)
        {
            // The no-lives and buy-lives screens are removed from under it so popping BuyYRD does
            // not go back to them; each one not stacked logs a warning.
            m_BuyYRD.PushScreen();
		
			RemoveScreenFromStack(m_NoMoreLives);
            RemoveScreenFromStack(m_BuyLives);
            AnalyticsManager.NavMoreYRC();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Buy YRD Panel. Please check public references.");
        }
    }

    public void HideBuyYRD()
    {
        if (m_BuyYRD)
        {
            m_BuyYRD.PopScreen();
        }
        
        // The pop above only acts when BuyYRD is on top; if it is still stacked further down, it
        // is cut out of the middle with no hide animation.
        if (m_Screens.Contains(m_BuyYRD))
        {
            RemoveScreenFromStack(m_BuyYRD);
        }
        else
        {
            Debug.LogError("[UIController] Can't find Buy YRD Panel. Please check public references.");
        }
    }

    public void ShowBuyLives()
    {
        if (m_BuyLives)
        {
            // A BuyYRD on top is popped with PopScreen(), which plays the fade-out sound and
            // re-shows the screen beneath before buy-lives is pushed.
            if (m_Screens.Peek() == m_BuyYRD)
            {
                PopScreen();
            }
            // Removing an existing entry here keeps PushScreen from logging its duplicate warning.
            if (m_Screens.Contains(m_BuyLives))
            {
                RemoveScreenFromStack(m_BuyLives);
            }
            m_BuyLives.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Buy Lives Panel. Please check public references.");
        }
    }

    public void HideBuyLives()
    {
        if (m_BuyLives)
        {
            m_BuyLives.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Buy Lives Panel. Please check public references.");
        }
    }

    public void ShowKeys()
    {
        if (m_Keys)
        {
            m_Keys.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Keys Panel. Please check public references.");
        }
    }

    public void HideKeys()
    {
        if (m_Keys)
        {
            m_Keys.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Keys Panel. Please check public references.");
        }
    }

    public void ShowTransitionScreen()
    {
        if (m_TransitionScreen)
        {
            m_TransitionScreen.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find TransitionScreen Panel. Please check public references.");
        }
    }

    public void HideTransitionScreen()
    {
        if (m_TransitionScreen)
        {
            m_TransitionScreen.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find TransitionScreen Panel. Please check public references.");
        }
    }

    public void ShowTricksScreen()
    {
        if (m_TricksScreen)
        {
            m_TricksScreen.PushScreen();
            // The tutorial starts only when the panel exists, while the analytics call below
            // always runs.
            TutorialManager.StartTutorialSequence("trick_welcome");
        }
        else
        {
            Debug.LogError("[UIController] Can't find Tricks Panel. Please check public references.");
        }
        AnalyticsManager.NavTricks();
    }

    public void HideTricksScreen()
    {
        if (m_TricksScreen)
        {
            m_TricksScreen.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Tricks Panel. Please check public references.");
        }
    }


    public void ShowCompetitionHeat()
    {
        if (m_Competition)
        {
            m_Competition.PushScreen();

            // The NorCal check comes first, so a profile with both regions unlocked gets
            // boss_welcome2; with neither unlocked no tutorial starts.
            if (GameManager.Instance.UserProfile.IsRegionUnlocked(Enumerations.RegionID.r03_usa_norcal))
            {
                TutorialManager.StartTutorialSequence("boss_welcome2");
            }
            else if (GameManager.Instance.UserProfile.IsRegionUnlocked(Enumerations.RegionID.r02_caribbean))
            {
                TutorialManager.StartTutorialSequence("boss_welcome");
            }

        }
        else
        {
            Debug.LogError("[UIController] Can't find Competition Panel. Please check public references.");
        }
    }

    public void HideCompetitionScreen()
    {
        if (m_Competition)
        {
            m_Competition.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] Can't find Competition Panel. Please check public references.");
        }
    }

    public void ShowSkipBotWaveScreen()
    {
        if (m_SkipBotWaveScreen != null)
        {
            m_SkipBotWaveScreen.PushScreen();
        }
        else
        {
            Debug.LogError("[UIController] SkipBotWave Screen is not set");
        }
    }

    public void HideSkipBotWaveScreen()
    {
        if (m_SkipBotWaveScreen != null)
        {
            m_SkipBotWaveScreen.PopScreen();
        }
        else
        {
            Debug.LogError("[UIController] SkipBotWave Screen is not set");
        }
    }
}
