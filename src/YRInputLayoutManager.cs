/*
 * Switches between the wave-start layout and the left or right gameplay layouts. Awake checks that
 * all three layouts are set, registers with InputManager and shows the start layout, unless
 * testMode is on. The Show methods hide the other layouts and record the shown one in
 * currentLayout, so ShowLastLayout can bring it back after HideAllInputLayout.
 */
using UnityEngine;

public class YRInputLayoutManager : MonoBehaviour
{
    public YRWaveStartInputLayout startLayout;
    public YRGameplayInputLayout leftLayout;
    public YRGameplayInputLayout rightLayout;

    public YRInputlayout currentLayout;

    public GameObject startLeftGroup;
    public GameObject startRightGroup;

    public YRAnalogInputsController analogController;
    
    public bool testMode = false;
	public bool invert = false;
    public bool ignoreWaveSide = false;

	private bool left = false;
	private bool right = false;
	
	private void Awake()
	{
        if (startLayout == null)
        {
            Debug.LogError("Start Layout Null - DESTROY");
            // Destroy removes the component only at the end of the frame, so Awake carries on to
            // the steps below even after a missing layout is logged.
            Object.Destroy(this);
        }

        if (leftLayout == null)
        {
            Debug.LogError("Left Layout Null - DESTROY");
            Object.Destroy(this);
        }

        if (rightLayout == null)
        {
            Debug.LogError("Right Layout Null - DESTROY");
            Object.Destroy(this);
        }

		// Test mode skips both registering with InputManager and the initial layout.
		if (testMode)
		{ 
			return;
		}
		
		AttachToInputManager ();
		
		InitForNewGame ();
	}
	
	protected void AttachToInputManager ()
	{
		InputManager.Instance.inputLayout = this;
	}
	
	public void InitForNewGame()
	{
		left = false;
		right = false;
		
		ShowStartLayout();
	}
	
	public void InitForNewGame(int side)
	{
		left  = false;
		right = false;
		
		// Registers again before showing, so the input manager points at this instance for the new
		// game.
		AttachToInputManager ();
		ShowStartLayout(side);
	}

    public void SetUpLeftSide()
    {
        if (AppParams.Instance.logInputs)
        {
            Debug.Log("INPUT LYT - Set Left");
        }
		left = true;
		right = false;

        ShowLeftLayout();
        //Analog controller side change
        analogController.standardSide = false;
    }

    public void SetUpRightSide()
    {
		if ( AppParams.Instance.logInputs)
        {
            Debug.Log("INPUT LYT - Set Right Test");
        }
		left = true;
		right = false;

        //Normal analog controller layout to avoid mistakes during wave start
        ShowRightLayout();
        analogController.standardSide = false;
    }
	
	public void ShowStartLayout()
	{
        startLayout.Show();
        leftLayout.Hide();
        rightLayout.Hide();
        
        currentLayout = startLayout;
    }

	public void ShowStartLayout(int waveSide)
	{
		startLayout.Show();
		leftLayout.Hide();
		rightLayout.Hide();
        
		currentLayout = startLayout;

		// The overload takes invert, ignoreWaveSide and the side, after the plain Show above.
		startLayout.Show(invert, ignoreWaveSide, waveSide);

        HideLockedStartButtons();
    }

    public void ShowLeftLayout()
    {
        if (AppParams.Instance.logInputs)
        {
            Debug.Log("INPUT LYT - Show left L");
        }
        startLayout.Hide();
        leftLayout.Show();
        rightLayout.Hide();

        TutorialManager.GameplayPostTakeOff();

        currentLayout = leftLayout;

        // Unlock state is refreshed each time a gameplay layout is shown.
        leftLayout.HideLockedGameplayButtons();
    }

	public void ShowRightLayout()
    {
        if (AppParams.Instance.logInputs)
        {
            Debug.Log("INPUT LYT - Show Right L");
        }
        startLayout.Hide();
        leftLayout.Hide();
        rightLayout.Show();

        TutorialManager.GameplayPostTakeOff();

        currentLayout = rightLayout;

        rightLayout.HideLockedGameplayButtons();
    }

    public void HideAllInputLayout()
    {
        if (AppParams.Instance.logInputs)
        {
            Debug.Log("INPUT LYT - Hide Input Layout");
        }

        startLayout.Hide();
        leftLayout.Hide();
        rightLayout.Hide();
    }

    public void ShowLastLayout()
    {
        // Only re-activates the recorded layout without hiding the others; currentLayout changes
        // only in the Show*Layout methods.
        currentLayout.Show();
    }

    private void HideLockedStartButtons()
    {
        if (!Singleton<GameManager>.Instance.UserProfile.IsManeuverUnlocked(YRGameplayManeuverName.BOTTOM_TAKEOFF))
        {
            // The bottom take-off button is hidden while that maneuver is locked.
            startLayout.HideBottom();
        }
    }
}
